/*
 * Holds two components for building finite elements. The first packs a tolerance, a quad
 * shape-check level, the lowest node and element IDs and a dummy flag into a FiniteElementOptions
 * value. The second meshes a brep with planar faces into finite elements using a 2D property, a
 * target size, optional extra points and those options. It outputs the new elements and the nodes
 * made while meshing. It also records the element IDs so that ClearData can release them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Forms = System.Windows.Forms;


using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using Rhino.Geometry;

using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Ifc;

namespace ZenviNia.GH.Structure
{
    public class ggFEGenOptions : valroLixCompStructureAttributes
    {
        public ggFEGenOptions() : base(valroLix.mPref + "FiniteElementGenerationOption", "ggFEO", "Options for generation of Finite Element") { Hidden = true; }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // The default of -1 is kept negative here. The mesher sees a negative tolerance and
            // uses the Rhino document tolerance instead.
            pManager.AddNumberParameter("Tolerance", "T", "Tolerance for locating nodes, negative denotes use Rhino Plugin value", GH_ParamAccess.item, -1);
            ggParamShapeCheckLevelFE param = new ggParamShapeCheckLevelFE();
            // Gives the shape-check input a stored default value, so it has data even when nothing
            // is connected.
            param.SetPersistentData(new GH_ShapeCheckLevelFE());
            pManager.AddParameter(param, "Quad Shape Check acceptance", "Q", "Quad Shape Check acceptance, set to All if you wish to ignore, particularly for membrane form finding", GH_ParamAccess.item);
            pManager.AddIntegerParameter("LowNodeID", "N", "Lowest acceptable id for generated nodes", GH_ParamAccess.item, 1);
            pManager.AddIntegerParameter("LowElemID", "E", "Lowest acceptable id for generated elements", GH_ParamAccess.item, 1);
            pManager.AddBooleanParameter("Dummy", "D", "Dummy Element", GH_ParamAccess.item, false);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Finite Element generation options", "O", "Finite Element generation options", GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Holds the tolerance in CAD units. It is multiplied by mScaleFromCAD when the options
            // are built.
            double mm = 0;
            DA.GetData(0, ref mm);
            bool bDummy = false;
            GH_ShapeCheckLevelFE sl = new GH_ShapeCheckLevelFE();
            DA.GetData(1, ref sl);
            int iLowNod = 1;
            int iLowElem = 1;
            DA.GetData(2, ref iLowNod);
            DA.GetData(3, ref iLowElem);
            DA.GetData(4, ref bDummy);
            // The arguments go in this order: shape-check level, scaled tolerance, lowest node ID,
            // lowest element ID and dummy flag.
            FiniteElementOptions feo = new FiniteElementOptions(sl.Value, mm*SolviFen.SolviFen.mScaleFromCAD, iLowNod, iLowElem, bDummy);
            GH_FiniteElemOptions output = new GH_FiniteElemOptions(feo);
            DA.SetData(0, output);
        }
        public override Guid ComponentGuid { get { return new Guid("{a02aac86-427a-4bf1-a96a-92f3c14621dc}"); } }
        protected override Bitmap Icon { get { return valroLix.mGenFE; } }
    }
    public class ggFEMeshBrep : valroLixCompStructureElement
    {
        public ggFEMeshBrep() : base(valroLix.mPref + "BrepConvertFiniteElements", "ggBFE", "Create Structural Finite Elements from brep with plane faces") { Hidden = true; }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
        /// <summary>
        /// Releases every finite element this component created, through pelnoVan.releaseFE, before
        /// the base clears its data.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseFE(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Prop", "P", "Struct 2D Property", GH_ParamAccess.item);
            pManager.AddBrepParameter("Brep", "B", "Brep with planar faces", GH_ParamAccess.item);
            pManager.AddNumberParameter("Size", "S", "Target Mesh edge length", GH_ParamAccess.item);
            pManager.AddPointParameter("Points", "P", "Points to include in mesh", GH_ParamAccess.list);
            pManager.AddGenericParameter("Options", "O", "Finite Element generation Options", GH_ParamAccess.item);
            // The extra points and the options inputs may both be left unconnected.
            pManager[3].Optional = pManager[4].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("Structure Model Finite Elements", "E", "Structural Model FE", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Structure Model Nodes", "N", "Structural Model Nodes", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            Brep b = null;
            GH_Struct2dProp glProp = null;
            // Nothing is output unless a 2D property is read from input 0.
            if (DA.GetData(0, ref glProp))
            {
                // Holds the Size input, the target mesh edge length, which is passed to
                // MeshFacetedBrep.
                double arealimit = 0;
                // A default FiniteElementOptions is used when input 4 is not connected.
                FiniteElementOptions feo = new FiniteElementOptions();
                GH_FiniteElemOptions glOpts = new GH_FiniteElemOptions();
                List<Point3d> pts = new List<Point3d>();
                // This fixed value is passed as the side count in the element attributes.
                int iNumSides = 1;
                if (DA.GetData(1, ref b) && DA.GetData(2, ref arealimit))
                {
                    DA.GetDataList(3, pts);
                    if (DA.GetData(4, ref glOpts))
                    {
                        feo = glOpts.Value;
                    }
                    List<StructNode> newNodes = new List<StructNode>();
                    // Turns the stored metre tolerance back into CAD units. If the stored value is
                    // negative, the active document's ModelAbsoluteTolerance is used instead, or
                    // 0.0001 when no document is open.
                    double tol = feo.mToleranceMetre * SolviFen.SolviFen.mScaleToCAD;
                    if (feo.mToleranceMetre < 0)
                    {
                        Rhino.RhinoDoc doc = Rhino.RhinoDoc.ActiveDoc;
                        if (doc != null)
                            tol = doc.ModelAbsoluteTolerance;
                        else
                            tol = 0.0001;
                    }
                    // Sets the attributes for the generated elements: lowest element ID, empty
                    // name, side count, empty colour, lowest node ID and the tolerance worked out
                    // above.
                    StructElem.StructFiniteElemAtts atts = new StructElem.StructFiniteElemAtts(feo.mLowElem, "", iNumSides, Color.Empty, false, feo.mLowNode, null, null, tol, 0);
                    // Returns the finite elements and, through newNodes, the nodes created while
                    // meshing.
                    List<IStructFiniteElement> csms = pelnoVan.MeshFacetedBrep(glProp.Value.ID, b, atts, pts, arealimit, out newNodes, true);
                    List<GH_FiniteElem> gEs = new List<GH_FiniteElem>(csms.Count);
                    // Null entries are skipped. The ID of each element kept is recorded so that
                    // ClearData can release it.
                    foreach (IStructFiniteElement cfe in csms)
                        if (cfe != null)
                        {
                            mExistData.Add(cfe.ID);
                            gEs.Add(new GH_FiniteElem(cfe));
                        }
                    DA.SetDataList(0, gEs);
                    // Each newly created node is wrapped as a GH_Node for the second output.
                    List<GH_Node> gns = newNodes.ConvertAll(x=>new GH_Node(x));
                    DA.SetDataList(1, gns);
                }
            }
        }
        public override Guid ComponentGuid { get { return new Guid("{d10a0608-329d-4da1-a26d-0c7c6a897878}"); } }
        protected override Bitmap Icon { get { return valroLix.mGenFE; } }
    }
}
