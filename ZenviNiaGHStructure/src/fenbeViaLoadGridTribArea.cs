/*
 * Produces linear distributed loads on sorted element lists from a single load intensity through
 * pelnoVan.radialGridLoads. It outputs those loads together with the resultant vector that call
 * accumulates. Input lists are filtered to element-type StructLists, and the direction may be a
 * vector or a structural load direction, defaulting to global Z. radialGridLoads receives
 * mExistData by reference; this is the same list ClearData passes to pelnoVan.clearLoads.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Expressions;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLists;
using StructLoads = ZenviNia.Structure.StructLoads;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class fenbeViaLoadGridTribArea : valroLixComp
    {
        public fenbeViaLoadGridTribArea()
            : base(valroLix.mPref + "LoadGridLinear", "ggGLL", "Create linear loads for Adjacent Grids", valroLix.mGHCat, valroLix.mGHSubCat + "Loads")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
        protected override System.Drawing.Bitmap Icon
        {
            get { return Properties.Resources.TributoryLoad; }
        }
        /// <summary>
        /// SolveInstance reads these by position: 0 element lists, 1 intensity, 2 direction
        /// (optional), 3 load case, 4 projected.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Sorted Linear Element Lists", "E", "Sorted Linear Element Lists", GH_ParamAccess.list);
            pManager.AddNumberParameter("Load Intensity Value or Brep", "I", "Load Intensity Value or Brep", GH_ParamAccess.item);
            pManager.AddGenericParameter("Load Direction", "D", "Load direction defined by Vector or Structural Load Direction", GH_ParamAccess.item);
            pManager[2].Optional = true;
            pManager.AddIntegerParameter("LoadCase", "C", "Load Case", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Projected", "P", "Projected Loads", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Closed", "B", "Radial Closing Grid", GH_ParamAccess.item, false);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Linear Distributed Loads", "L", "Linear Distributed Loads", GH_ParamAccess.list);
            pManager.AddVectorParameter("Resultant Load", "R", "Resultant Load", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<GH_List> l_iElements = new List<GH_List>();
            if (DA.GetDataList<GH_List>(0, l_iElements))
            {
                // Only lists whose Type is ELEMENT are kept, and other list types are dropped
                // without a message. If none qualify, an empty list is still passed to
                // radialGridLoads.
                List<StructList> Elements = l_iElements.Select(x => x.Value as StructList).Where(x => x.Type == StructListType.ELEMENT).ToList();
                double dLoad = 0;
                if (DA.GetData<double>(1, ref dLoad))
                {
                    IGH_Goo gDir = null;
                    GH_Integer loadCase = null;
                    DA.GetData<IGH_Goo>(2, ref gDir);
                    GH_Vector ghVector = gDir as GH_Vector;
                    // Direction is resolved three ways. A vector sets direction and leaves
                    // iLoadDir at global Z. A GH_LoadDir replaces iLoadDir and leaves direction as
                    // Unset. Any other type stops with an error. With no input, both defaults
                    // stay.
                    Vector3d direction = Vector3d.Unset;
                    StructLoads.StructLoadDirection iLoadDir = new StructLoads.StructLoadDirection(StructLoads.AxisReference.GLOBAL, DIRECTION.Z);
                    if (ghVector == null && gDir != null)
                    {
                        GH_LoadDir ghLoadDir = gDir as GH_LoadDir;
                        if (ghLoadDir == null)
                        {
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Incorrect direction");
                            return;
                        }
                        iLoadDir = ghLoadDir.Value;
                    }
                    else if (ghVector != null)
                        direction = ghVector.Value;
                    if (DA.GetData<GH_Integer>(3, ref loadCase))
                    {
                        GH_Boolean gBProject = null;
                        DA.GetData<GH_Boolean>(4, ref gBProject);
                        // The resultant starts at zero and is filled through the ref argument of
                        // radialGridLoads.
                        Vector3d vectorR = new Vector3d();
                        // The offset argument is fixed at 0 and the plane at WorldXY; only the
                        // inputs read above vary between solves.
                        List<StructLoads.IStructDistributedLoad> radialGridLoads = pelnoVan.radialGridLoads(Elements, dLoad, 0, Plane.WorldXY, direction, iLoadDir, loadCase.Value, gBProject.Value, ref vectorR, ref mExistData);
                        int countLoads = radialGridLoads.Count;
                        // Each distributed load is wrapped in GH_DistLoad, keeping the order
                        // radialGridLoads returned.
                        List<GH_DistLoad> loads = new List<GH_DistLoad>(countLoads);
                        for (int iLoad = 0; iLoad < countLoads; iLoad++)
                            loads.Add(new GH_DistLoad(radialGridLoads[iLoad]));
                        DA.SetDataList(0, loads);
                        DA.SetData(1, new GH_Vector(vectorR));
                    }
                }
            }
        }
        /// <summary>
        /// The load IDs gathered through the ref list are released through pelnoVan, then the list
        /// is emptied before the base clear.
        /// </summary>
        public override void ClearData()
        {
            pelnoVan.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{726d9cfb-abe3-485a-8220-d7fa1c811924}"); }
        }
    }
}
