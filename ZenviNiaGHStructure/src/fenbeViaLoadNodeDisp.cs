/*
 * Grasshopper components that create prescribed node displacement loads. Each SolveInstance reads
 * a load case and either a GH_List holding a StructList or a single GH_Node. It then scales
 * translation by SolviFen.mScaleFromCAD and calls pelnoVan.allocateLoadNodeDisplacement. The
 * vector form outputs one load per returned item, while the scalar forms output a single load for
 * a chosen axis and direction. Every load ID produced goes into mExistData, and ClearData hands
 * those IDs to pelnoVan.clearLoads before emptying the list. The hidden OBSOLETE class takes a
 * Global boolean instead of an axis integer and maps it to 0 or -1.
 */
using System;
using System.Collections.Generic;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLoads;
using Rhino.Geometry;
using ZenviNia.SolviFen;
using StructList = ZenviNia.Structure.StructLists.StructList;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Vector form: one displacement vector with no axis or direction inputs, and a list of loads
    /// as output.
    /// </summary>
    public class fenbeViaLoadNodeDisp : valroLixComp
    {
        public fenbeViaLoadNodeDisp() : base(valroLix.mPref + "LoadNodeDisplacmentVector", "ggNDLV", "Create Node Displacement Load, use settlement if node has restraint in applied direction", valroLix.mGHCat, valroLix.mGHSubCat + "Loads") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadCase", "C", "Load case or load case ID", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node", "N", "Unrestrained Node or Nodes List", GH_ParamAccess.item);
            // Displacement is required. Without it, SolveInstance outputs nothing and raises no
            // message of its own.
            pManager.AddVectorParameter("Displacement", "D", "Vector representing Displacement Direction and Magnitude", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Displacement Loads", "D", "Displacement Loads", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo res = null;
            GH_LoadCase loadCase = null;
            if (DA.GetData(0, ref loadCase) && DA.GetData(1, ref res))
            {
                // Zero is only a starting value, since the code goes on only when GetData
                // succeeds.
                Vector3d disp = Vector3d.Zero;
                if (DA.GetData(2, ref disp))
                {
                    // Every component of the vector is scaled alike before allocation. For
                    // example, with scale s the vector (0, 0, -5) becomes (0, 0, -5s).
                    disp *= SolviFen.SolviFen.mScaleFromCAD;
                    // A GH_List whose Value is not a StructList skips this branch and reaches the
                    // GH_Node test and then the error message.
                    if (res is GH_List)
                    {
                        StructList sl = ((GH_List)res).Value as StructList;
                        if (sl != null)
                        {
                            // The number of returned loads sets the output count, and each load's
                            // ID is recorded for ClearData.
                            List<StructLoad> loads = pelnoVan.allocateLoadNodeDisplacement(sl, loadCase.Value, disp);
                            int nNodes = loads.Count;
                            List<GH_StructLoad> lst = new List<GH_StructLoad>(nNodes);
                            for (int i = 0; i < nNodes; i++)
                            {
                                mExistData.Add(loads[i].ID);
                                lst.Add(new GH_StructLoad(loads[i]));
                            }
                            DA.SetDataList(0, lst);
                            return;
                        }
                    }
                    if (res is GH_Node)
                    {
                        List<StructLoad> loads = pelnoVan.allocateLoadNodeDisplacement(((GH_Node)res).Value, loadCase.Value, disp);
                        int nNodes = loads.Count;
                        List<GH_StructLoad> lst = new List<GH_StructLoad>(nNodes);
                        for (int i = 0; i < nNodes; i++)
                        {
                            mExistData.Add(loads[i].ID);
                            lst.Add(new GH_StructLoad(loads[i]));
                        }
                        DA.SetDataList(0, lst);
                        return;
                    }
                    // Reached when the input is neither a GH_List with a StructList nor a GH_Node.
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input must be a node or list of nodes");
                }
            }
        }
        /// <summary>
        /// The recorded loads are handed to clearLoads before mExistData is emptied, so no ID is
        /// lost. base.ClearData runs last.
        /// </summary>
        public override void ClearData()
        {
            pelnoVan.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary>
        /// Grasshopper matches saved components by this GUID, so it must stay fixed.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{366f4e3a-b13c-4573-a070-5b0e12530a10}"); } }
    }
    /// <summary>
    /// Scalar form: a single value along one DIRECTION in a chosen axis system, output as one load
    /// for the whole node or list.
    /// </summary>
    public class fenbeViaLoadNodeDisplacement : valroLixComp
    {
        public fenbeViaLoadNodeDisplacement() : base(valroLix.mPref + "LoadNodeDisplacment", "ggNDL", "Create Node Displacement Load, use settlement if node has restraint in applied direction", valroLix.mGHCat, valroLix.mGHSubCat + "Loads") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadCase", "C", "Load case or load case ID", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node", "N", "Unrestrained Node or Nodes List", GH_ParamAccess.item);
            // Axis defaults to 0. The integer is passed on unchanged, and the input description
            // names 0 as global and -1 as local.
            pManager.AddIntegerParameter("Axis", "A", "Axis, 0 for global, -1 for local or user axis index", GH_ParamAccess.item, 0);
            string[] directions = Enum.GetNames(typeof(DIRECTION));
            // Direction defaults to Z, stored as its integer value. pManager[3] is this parameter,
            // so that index must follow the input order.
            pManager.AddIntegerParameter("Direction", "D", "GSA Direction" + valroLixBasic.summarizeEnum(directions), GH_ParamAccess.item, (int)DIRECTION.Z);
            valroLixBasic.setIntParameterWithEnum(pManager[3] as Grasshopper.Kernel.Parameters.Param_Integer, directions);
            // Displacement has no default and is not optional, so a missing value ends the solve
            // with no output.
            pManager.AddNumberParameter("Displacement", "D", "Displacement, rhino document units for translation, radians for rotation", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // Item access: one load is returned even when a list of nodes is given.
            pManager.AddGenericParameter("Displacement Loads", "D", "Displacement Loads", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo res = null;
            GH_LoadCase loadCase = null;
            if (DA.GetData(0, ref loadCase) && DA.GetData(1, ref res))
            {
                int axis = 0;
                DA.GetData(2, ref axis);
                DIRECTION direction = DIRECTION.Z;
                int index = 0;
                // Z is kept when no direction index is read.
                if (DA.GetData(3, ref index))
                {
                    try
                    {
                        direction = (DIRECTION)index;
                    }
                    catch (Exception)
                    {
                        direction = DIRECTION.Z;
                    }
                }
                double disp = 0;
                if (DA.GetData(4, ref disp))
                {
                    // Only X, Y and Z are scaled by mScaleFromCAD; any other direction's value
                    // goes through unchanged, matching the input note that rotations are in
                    // radians. For example, 0.01 along Z becomes 0.01 × s, while 0.01 along any
                    // other member stays 0.01.
                    if (direction == DIRECTION.X || direction == DIRECTION.Y || direction == DIRECTION.Z)
                        disp *= SolviFen.SolviFen.mScaleFromCAD;
                    if (res is GH_List)
                    {
                        StructList sl = ((GH_List)res).Value as StructList;
                        if (sl != null)
                        {
                            // One allocation call returns a single load covering the list, and
                            // only its ID is recorded.
                            StructLoad load = pelnoVan.allocateLoadNodeDisplacement(sl, loadCase.Value, axis, direction, disp);
                            mExistData.Add(load.ID);
                            DA.SetData(0, new GH_StructLoad(load));
                            return;
                        }
                    }
                    if (res is GH_Node)
                    {
                        StructLoad load = pelnoVan.allocateLoadNodeDisplacement(((GH_Node)res).Value, loadCase.Value, axis, direction, disp);
                        mExistData.Add(load.ID);
                        DA.SetData(0, new GH_StructLoad(load));
                        return;
                    }
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input must be a node or list of nodes");
                }
            }
        }
        /// <summary>
        /// Recorded loads are cleared before mExistData is emptied, and base.ClearData runs last.
        /// </summary>
        public override void ClearData()
        {
            pelnoVan.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary>
        /// Fixed GUID that saved definitions use to find this component.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{E0306935-1037-4543-AEE3-382271CE27D4}"); } }
    }
    /// <summary>
    /// Hidden predecessor of the scalar form. It shares the name and nickname, differs by GUID, and
    /// takes a Global boolean in place of the axis index.
    /// </summary>
    public class fenbeViaLoadNodeDisplacement_OBSOLETE : valroLixComp
    {
        public fenbeViaLoadNodeDisplacement_OBSOLETE() : base(valroLix.mPref + "LoadNodeDisplacment", "ggNDL", "Create Node Displacement Load, use settlement if node has restraint in applied direction", valroLix.mGHCat, valroLix.mGHSubCat + "Loads") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadCase", "C", "Load case or load case ID", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node", "N", "Unrestrained Node or Nodes List", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Global", "G", "Global Axis", GH_ParamAccess.item, true);
            string[] directions = Enum.GetNames(typeof(DIRECTION));
            pManager.AddIntegerParameter("Direction", "D", "GSA Direction" + valroLixBasic.summarizeEnum(directions), GH_ParamAccess.item, (int)DIRECTION.Z);
            valroLixBasic.setIntParameterWithEnum(pManager[3] as Grasshopper.Kernel.Parameters.Param_Integer, directions);
            pManager.AddNumberParameter("Displacement", "D", "Displacement, rhino document units for translation, radians for rotation", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Displacement Loads", "D", "Displacement Loads", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo res = null;
            GH_LoadCase loadCase = null;
            if (DA.GetData(0, ref loadCase) && DA.GetData(1, ref res))
            {
                bool global = true;
                DA.GetData(2, ref global);
                DIRECTION direction = DIRECTION.Z;
                int index = 0;
                // True maps to axis 0 and false to -1, the same values the current component takes
                // as its Axis input. With no Global data, the default of true gives 0.
                int sys = global ? 0 : -1;
                if (DA.GetData(3, ref index))
                {
                    try
                    {
                        direction = (DIRECTION)index;
                    }
                    catch (Exception)
                    {
                        direction = DIRECTION.Z;
                    }
                }
                double disp = 0;
                if (DA.GetData(4, ref disp))
                {
                    // Same rule as the current component: only X, Y and Z are scaled, and other
                    // directions pass unchanged.
                    if (direction == DIRECTION.X || direction == DIRECTION.Y || direction == DIRECTION.Z)
                        disp *= SolviFen.SolviFen.mScaleFromCAD;
                    if (res is GH_List)
                    {
                        StructList sl = ((GH_List)res).Value as StructList;
                        if (sl != null)
                        {
                            StructLoad load = pelnoVan.allocateLoadNodeDisplacement(sl, loadCase.Value, sys, direction, disp);
                            mExistData.Add(load.ID);
                            DA.SetData(0, new GH_StructLoad(load));
                            return;
                        }
                    }
                    if (res is GH_Node)
                    {
                        StructLoad load = pelnoVan.allocateLoadNodeDisplacement(((GH_Node)res).Value, loadCase.Value, sys, direction, disp);
                        mExistData.Add(load.ID);
                        DA.SetData(0, new GH_StructLoad(load));
                        return;
                    }
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input must be a node or list of nodes");
                }
            }
        }
        public override void ClearData()
        {
            pelnoVan.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary>
        /// Distinct GUID from the current scalar component, which lets the two coexist.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{D012BEAB-C453-4ED1-BD63-92CF7765A688}"); } }
    }
}
