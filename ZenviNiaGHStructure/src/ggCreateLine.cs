/*
 * Grasshopper components that create and inspect structural model elements through pelnoVan.
 * ggCreateLine and ggCreateLineSS resolve their first two inputs into a curve, node ids or points.
 * They pass these with line attributes to pelnoVan.allocateLine and keep the returned object's ID
 * in mExistData. ClearData can then hand every allocated line back through pelnoVan.releaseCurve
 * when Grasshopper clears the component. ggCreateLineSS also writes a segment count and a step
 * size into the attributes, while ggDecomposeElement allocates nothing and only copies a
 * GSA2dElem's property, group, nodes, orientation, name and Guid to its outputs.
 */
using System;
using System.Windows.Forms;
using Grasshopper.Kernel;
using Rhino;
using Rhino.Collections;
using Rhino.Geometry;
using System.Drawing;

using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.GH.Structure;
using System.Runtime.InteropServices;
using ZenviNia.SolviFen;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure.GSA;
using Rhino.Display;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Representation of a Line
    /// </summary>
    public class ggCreateLine : valroLixCompStructureElement
    {
        public ggCreateLine()
          : base(valroLix.mPref + "CreateLine", "ggLine", "Create Structural Line")
        {
        }
        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.senary;
            }
        }
        /// <summary>
        /// Releases each line ID recorded by SolveInstance, then empties the list before the base
        /// clear, so an ID is not released twice.
        /// </summary>
        public override void ClearData()
        {
            for (int a = 0; a < mExistData.Count; a++)
                pelnoVan.releaseCurve(mExistData[a]);
            mExistData.Clear();
            base.ClearData();
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Node/CL", "NCL", "First Node or Line", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node 2", "N2", "Second Node", GH_ParamAccess.item);
            pManager.AddGenericParameter("Line Attributes", "A", "Line Attributes", GH_ParamAccess.item);
            // Only the first input is required; the second is read only when the first is not a
            // curve, and missing attributes fall back to a default GH_LineAtts.
            pManager[1].Optional = pManager[2].Optional = true;
        }
        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        /// <param name="pManager"></param>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("StructureLine", "L", "Structural Model Line", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo goo = null, goo2 = null;
            Point3d pt = Point3d.Unset, pt2 = Point3d.Unset;
            // Fallbacks kept when an endpoint is given as a point rather than by id; when an id is
            // used instead, the matching point stays Point3d.Unset.
            int nodeid = -1, nodeid2 = -2;
            Curve cv = null;
            if (DA.GetData(0, ref goo))
            {
                // A curve takes priority; only if conversion fails is the input read as an integer
                // id, a GH_Node's ID, or a point, in that order, and anything else ends the solve
                // with no output. For example, a GH_Integer holding 3 that does not convert to a
                // curve sets nodeid to 3 and leaves pt unset.
                if (GH_Convert.ToCurve(goo, ref cv, GH_Conversion.Both) == false)
                {
                    if (goo is GH_Integer)
                        nodeid = (goo as GH_Integer).Value;
                    else if (goo is GH_Node)
                        nodeid = (goo as GH_Node).Value.ID;
                    else if (!GH_Convert.ToPoint3d(goo, ref pt, GH_Conversion.Both))
                        return;
                }
                // A curve already defines both ends, so the second input is needed only without
                // one; if it is missing or unreadable nothing is output.
                if (cv == null)
                {
                    if (!DA.GetData(1, ref goo2))
                        return;
                    if (goo2 is GH_Integer)
                        nodeid2 = (goo2 as GH_Integer).Value;
                    else if (goo2 is GH_Node)
                        nodeid2 = (goo2 as GH_Node).Value.ID;
                    else if (!GH_Convert.ToPoint3d(goo2, ref pt2, GH_Conversion.Both))
                        return;
                }
                GH_LineAtts glatts = new GH_LineAtts();
                // If input A is empty, the default attributes created just above are used.
                DA.GetData(2, ref glatts);
                LineAttributes latts = glatts.Value;
                // allocateLine receives every candidate at once: the curve, both ids and both
                // points, with the unused ones left at their fallbacks.
                IStructLine line = pelnoVan.allocateLine(nodeid, nodeid2, pt, pt2, cv, latts);
                // A null result records no ID and leaves the output empty, so ClearData has
                // nothing to release for it.
                if (line != null)
                {
                    GH_StructLine p = new GH_StructLine(line);
                    mExistData.Add((line as IStructObj).ID);
                    DA.SetData(0, p);
                }
            }
        }
        public override Guid ComponentGuid
        {
            get { return new System.Guid("{32486FA7-D035-4E2A-A134-E2C897E01B9B}"); }
        }
        protected override Bitmap Icon
        {
            get
            {
                return valroLix.mAddBeam;
            }
        }
    }
    /// <summary>
    /// Representation of a Line
    /// </summary>
    public class ggCreateLineSS : valroLixCompStructureElement
    {
        /// <summary>
        /// Shares its name and nickname with ggCreateLine but has its own ComponentGuid, is hidden
        /// from the toolbar and adds step-size and segment-count inputs.
        /// </summary>
        public ggCreateLineSS()
          : base(valroLix.mPref + "CreateLine", "ggLine", "Create Structural Line")
        {
        }
        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.hidden;
            }
        }
        public override void ClearData()
        {
            for (int a = 0; a < mExistData.Count; a++)
                pelnoVan.releaseCurve(mExistData[a]);
            mExistData.Clear();
            base.ClearData();
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Node/CL", "NCL", "First Node or Line", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node 2", "N2", "Second Node", GH_ParamAccess.item);
            pManager.AddNumberParameter("Step Size", "S", "Step Size", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Num Segments", "N", "Number of segments if stepsize is zero", GH_ParamAccess.item, 5);
            pManager.AddGenericParameter("Line Attributes", "A", "Line Attributes", GH_ParamAccess.item);
            // Step size has no default, so an empty S leaves the step at zero, while N falls back
            // to its registered default of 5.
            pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = true;
        }
        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        /// <param name="pManager"></param>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("StructureLine", "L", "Structural Model Line", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo goo = null, goo2 = null;
            Point3d pt = Point3d.Unset, pt2 = Point3d.Unset;
            int nodeid = -1, nodeid2 = -2;
            Curve cv = null;
            if (DA.GetData(0, ref goo))
            {
                if (GH_Convert.ToCurve(goo, ref cv, GH_Conversion.Both) == false)
                {
                    if (goo is GH_Integer)
                        nodeid = (goo as GH_Integer).Value;
                    else if (goo is GH_Node)
                        nodeid = (goo as GH_Node).Value.ID;
                    else if (!GH_Convert.ToPoint3d(goo, ref pt, GH_Conversion.Both))
                        return;
                }
                if (cv == null)
                {
                    if (!DA.GetData(1, ref goo2))
                        return;
                    if (goo2 is GH_Integer)
                        nodeid2 = (goo2 as GH_Integer).Value;
                    else if (goo2 is GH_Node)
                        nodeid2 = (goo2 as GH_Node).Value.ID;
                    else if (!GH_Convert.ToPoint3d(goo2, ref pt2, GH_Conversion.Both))
                        return;
                }
                // Local fallbacks that match the inputs: a step of 0 and 5 segments.
                GH_Number ghstep = new GH_Number(0);
                GH_Integer ghnumsegs = new GH_Integer(5);
                DA.GetData(2, ref ghstep);
                DA.GetData(3, ref ghnumsegs);
                GH_LineAtts glatts = new GH_LineAtts();
                DA.GetData(4, ref glatts);
                LineAttributes latts = glatts.Value;
                // Both values overwrite whatever the attributes from input A carried, even when S
                // and N are left empty.
                latts.mNumElements = ghnumsegs.Value;
                // The same step is used for both ends and is scaled by mScaleFromCAD; for
                // instance, a step of 0.25 with a factor of 2 gives 0.5 at the start and at the
                // end.
                latts.mElemLenEnd = latts.mElemLenStart = ghstep.Value * SolviFen.SolviFen.mScaleFromCAD;
                IStructLine line = pelnoVan.allocateLine(nodeid, nodeid2, pt, pt2, cv, latts);
                if (line != null)
                {
                    GH_StructLine p = new GH_StructLine(line);
                    mExistData.Add((line as IStructObj).ID);
                    DA.SetData(0, p);
                }
            }
        }
        public override Guid ComponentGuid
        {
            get { return new System.Guid("{22c35c0d-5ab1-4576-9650-ea4c52425841}"); }
        }
        protected override Bitmap Icon
        {
            get
            {
                return valroLix.mAddBeam;
            }
        }
    }

    /// <summary>
    /// Reads a finite element back out without allocating anything, so it keeps no IDs and does not
    /// override ClearData.
    /// </summary>
    public class ggDecomposeElement : valroLixCompStructureElement
    {
        public ggDecomposeElement()
          : base(valroLix.mPref + "DecomposeFE", "ggDFE", "Decompose Structural Finite Element")
        {
        }
        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.quinary;
            }
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGeometryParameter("Structure Final Element", "E", "Structural Final Element", GH_ParamAccess.item);
        }
        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        /// <param name="pManager"></param>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Prop", "P", "Model id of Section Property", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Group", "G", "Group", GH_ParamAccess.item);
            pManager.AddGeometryParameter("Nodes", "N", "Nodes", GH_ParamAccess.tree);
            pManager.AddPlaneParameter("Orientation", "O", "Orientation Vector", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddTextParameter("Id", "I", "Unique Identifier", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_FiniteElem ghe = null;
            if (DA.GetData(0, ref ghe))
            {
                // The element value is read as a GSA2dElem, and each of its fields goes to the
                // output at the matching position.
                GSA2dElem elem = ghe.Value as GSA2dElem;
                DA.SetData(0, elem.PropID);
                DA.SetData(1, elem.GroupID);
                // Each GSANode is wrapped in a GH_Node, the type the line components above accept
                // and read through Value.ID.
                DA.SetDataList(2, elem.Nodes.ConvertAll(new Converter<GSANode, GH_Node>(x => new GH_Node(x))));
                DA.SetData(3, elem.OrientationPlane());
                DA.SetData(4, elem.Name);
                // The Guid is output as text.
                DA.SetData(5, elem.Guid.ToString());
            }
        }
        public override Guid ComponentGuid
        {
            get { return new System.Guid("{EBA246C8-7BF2-46F1-89E2-D5DC6F9A8843}"); }
        }
        protected override Bitmap Icon
        {
            get
            {
                return valroLix.mAddFE;
            }
        }
    }
}
