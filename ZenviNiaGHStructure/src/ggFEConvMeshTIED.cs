/*
 * Builds structural finite elements from a list of meshes with tied edges and outputs them, along
 * with the tied interface paths as curves. SolveInstance reads its inputs in a nested chain and
 * passes the meshes and tolerances to pelnoVan.MeshGenFE. It then wraps each non-null element it
 * gets back and records that element's id in mExistData. ClearData later hands each recorded id to
 * pelnoVan.releaseFE and empties the list before the base clears the component.
 */
using System;
using System.Collections.Generic;
using Grasshopper.Kernel;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.GSA;
using ZenviNia.Structure.Elements;
using Grasshopper.Kernel.Types;
using System.Drawing;

namespace ZenviNia.GH.Structure
{
    public class ggFEConvMeshTIED : valroLixCompStructureElement
    {
        public ggFEConvMeshTIED() : base(valroLix.mPref + "MeshConvertFiniteElementsTied", "ggMFET", "Create Structural Finite Elements from list of mesh with Tied edges")
        { Hidden = true; }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        public override void ClearData()
        {
            for (int a = 0; a < mExistData.Count; a++) pelnoVan.releaseFE(mExistData[a]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddIntegerParameter("Prop", "P", "Model id of 2D Property", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Group", "G", "Group id of FE", GH_ParamAccess.item, 1);
            pManager[1].Optional = true;
            pManager.AddMeshParameter("Mesh", "M", "Mesh", GH_ParamAccess.list);
            pManager.AddNumberParameter("Tied Distance Tolerance", "T", "Tied Distance Tolerance", GH_ParamAccess.item);
            // The angle tolerance defaults to PI / 4, which is 45 degrees expressed in radians.
            pManager.AddNumberParameter("Split Mesh edges Angle Tolerance", "A", "Exceedence of Angle Tolerance will produce mesh edge split", GH_ParamAccess.item, System.Math.PI / 4);
            pManager.AddBooleanParameter("Triangulate", "T", "Triangulate Quads with warping or aspect ratios, set to False if you wish to ignore, particularly for membrane form finding", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Dummy", "D", "Dummy", GH_ParamAccess.item, false);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("Structure Model Finite Elements", "E", "Structural Model FE", GH_ParamAccess.list);
            pManager.Register_CurveParam("Tied Interface Paths", "C", "Tied Interface Paths");
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Integer idProp = null;
            // Group falls back to 1 both here and when input 1 yields no data.
            GH_Integer idGroup = new GH_Integer(1);

            List<GH_Mesh> inmesh = new List<GH_Mesh>();
            // Nothing is produced unless Prop, the mesh list and the tied tolerance all yield
            // data; if any of them is missing, the solve ends with empty outputs.
            if (DA.GetData(0, ref idProp))
            {
                if (!DA.GetData(1, ref idGroup)) idGroup = new GH_Integer(1);
                if (DA.GetDataList(2, inmesh))
                {
                    GH_Number tolerance = new GH_Number(), angrad = null;
                    if (DA.GetData(3, ref tolerance))
                    {
                        // Angle, Triangulate and Dummy all have defaults, so the results of their
                        // GetData calls are not checked.
                        DA.GetData(4, ref angrad);
                        GH_Boolean triangulate = null;
                        GH_Boolean meshLinks = null;
                        DA.GetData(5, ref triangulate);
                        List<Mesh> meshes = new List<Mesh>(inmesh.Count);
                        DA.GetData(6, ref meshLinks);
                        // Each goo mesh is unwrapped to its Rhino Mesh, in input order, before
                        // generation.
                        for (int a = 0; a < inmesh.Count; a++) meshes.Add(inmesh[a].Value);
                        // MeshGenFE fills tiedIndices and tiedCurves through its ref arguments;
                        // only the curves are output.
                        List<int> tiedIndices = new List<int>();
                        List<PolylineCurve> tiedCurves = new List<PolylineCurve>();
                        // A triangulate value of true maps to ACCEPTABLE and false to ALL, and the
                        // dummy input is passed as the last argument.
                        List<IStructFiniteElement> _elems = pelnoVan.MeshGenFE(idProp.Value, idGroup.Value, meshes, 1, 1, tolerance.Value, angrad.Value, ref tiedIndices, ref tiedCurves, triangulate.Value ? GSA2dElem.ShapeCheckAcceptance.ACCEPTABLE : GSA2dElem.ShapeCheckAcceptance.ALL, null, meshLinks.Value);
                        List<GH_FiniteElem> elems = new List<GH_FiniteElem>(_elems.Count);
                        for (int a = 0; a < _elems.Count; a++)
                        {
                            IStructFiniteElement elem = _elems[a];
                            // Null entries from generation are skipped, so the element output can
                            // be shorter than the generated list: three results with one null give
                            // two elements and two recorded ids.
                            if (elem != null)
                            {
                                mExistData.Add(elem.ID);
                                elems.Add(new GH_FiniteElem(elem));
                            }
                        }
                        DA.SetDataList(0, elems);
                        // The curve output is set only when at least one tied path was found;
                        // otherwise it stays empty.
                        if (tiedCurves.Count > 0)
                        {
                            List<GH_Curve> cs = new List<GH_Curve>();
                            for (int a = 0; a < tiedCurves.Count; a++) cs.Add(new GH_Curve(tiedCurves[a]));
                            DA.SetDataList(1, cs);
                        }
                    }
                }
            }
        }

        public override Guid ComponentGuid => new Guid("{4661c381-1c36-4099-90f2-0d5cf0d30db3}");

        protected override System.Drawing.Bitmap Icon => valroLix.mGenFE;
    }
}
