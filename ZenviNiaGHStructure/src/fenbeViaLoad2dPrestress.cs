/*
 * Grasshopper component that builds a prestress load on a list of 2d structural elements.
 * SolveInstance reads the load case, an element list, a direction and a stress, checks that the
 * list holds elements, and asks pelnoVan.allocateLoad2dPrestress for the load. The ID of the load
 * it makes is kept in mExistData, and ClearData hands those IDs to pelnoVan.clearLoads before
 * emptying the list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Grasshopper.Kernel;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.StructLoads;
using Rhino.Geometry;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class fenbeViaLoad2dPrestress : valroLixComp
    {
        public fenbeViaLoad2dPrestress()
          : base(valroLix.mPref + "Load2dPrestress", "gg2dPS", "Create Load 2d Prestress", valroLix.mGHCat, valroLix.mGHSubCat + "Loads")
        {
        }

        public override GH_Exposure Exposure { get { return GH_Exposure.senary; } }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.TributoryLoad;
            }
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadCase", "C", "Load case or load case ID", GH_ParamAccess.item);
            pManager.AddGenericParameter("Structural 2d Element List", "E", "Structural 2d Element List", GH_ParamAccess.item);
            // The direction parameter gets a default GH_Load2dDir as persistent data, so input D
            // has a value even when nothing is wired in.
            var param = new ParamLoad2dDirection();
            param.SetPersistentData(new GH_Load2dDir());
            pManager.AddParameter(param, "Direction", "D", "Direction", GH_ParamAccess.item);
            // Stress defaults to 0 and reaches the allocator as given, with no unit scaling
            // applied anywhere in SolveInstance.
            pManager.AddNumberParameter("Stress", "S", "Stress N", GH_ParamAccess.item, 0);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Prestress 2d Load", "P", "Prestress 2d Load", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_LoadCase lc = null;
            if (!DA.GetData(0, ref lc))
                return;
            GH_List gL = null;
            if (!DA.GetData(1, ref gL))
                return;
            // A wrapped value that is not a StructList ends the solve silently, with no runtime
            // message and no output.
            StructList list = gL.Value as StructList;
            if (list == null)
                return;
            if (list.Type != StructListType.ELEMENT)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "List type must be of Elements!");
                return;
            }
            GH_Load2dDir direction = null;
            if (!DA.GetData(2, ref direction))
                return;
            GH_Number stress = null;
            if (!DA.GetData(3, ref stress))
                return;
            // Load case, direction and stress are unwrapped to their raw values; a null result
            // sets no output and records no ID.
            StructLoad load = pelnoVan.allocateLoad2dPrestress(list, lc.Value, direction.Value, stress.Value);
            if (load != null)
            {
                mExistData.Add(load.ID);
                DA.SetData(0, new GH_StructLoad(load));
            }
        }

        /// <summary>
        /// Removes created data upon model update
        /// Overrides ggComponentBase.ClearData
        /// </summary>
        public override void ClearData()
        {
            // Loads are deleted through their recorded IDs before the list is emptied; emptying it
            // first would leave this component no handle on the loads it created.
            pelnoVan.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("{8f42fdb5-8527-4f91-819c-2db701100322}"); }
        }
    }

}
