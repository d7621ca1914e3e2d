/*
 * Grasshopper components that turn a load case, a set of nodes and force or moment vectors into
 * node loads. SolveInstance reads the inputs and stops when neither vector is set. It then
 * converts the chosen force unit and hands either a node-type StructList or a single node to
 * pelnoVan.allocateLoadNode, wrapping each returned StructLoad for output. The ID of every load
 * produced is kept in mExistData, so ClearData can pass those IDs to pelnoVan.clearLoads before
 * the next solve. The hidden OBSOLETE class follows the same path without the Name input and
 * passes an empty name instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.StructLoads;
using ZenviNia.SolviFen;
using StructList = ZenviNia.Structure.StructLists.StructList;
using Param_Integer = Grasshopper.Kernel.Parameters.Param_Integer;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Current node load component. Its inputs are load case, nodes, force vector, moment vector,
    /// name and unit index, in that order; the input indices used below depend on this order.
    /// </summary>
    public class fenbeViaLoadNode : valroLixComp
    {
        /// <summary>
        /// Shares its display name and nickname with the hidden obsolete class, so the GUID is what
        /// tells the two apart.
        /// </summary>
        public fenbeViaLoadNode() : base(valroLix.mPref + "LoadNode", "ggNL", "Create Node Load", valroLix.mGHCat, valroLix.mGHSubCat + "Loads") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadCase", "C", "Load case", GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Nodes", "N", "Loaded Nodes List or individual nodes", GH_ParamAccess.item);
            pManager.AddVectorParameter("Load Direction and Magnitude", "V", "Load Direction and Magnitude", GH_ParamAccess.item);
            pManager.AddVectorParameter("Moment Direction and Magnitude", "M", "Moment Direction and Magnitude, based on metres or feet", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Load Name", GH_ParamAccess.item);
            // The unit input defaults to pounds when the active Rhino document is imperial and to
            // newtons otherwise. The default is stored as the enum's integer value.
            Units.Force defaultUnit = isActiveRhinoImperial() ? Units.Force.lb : Units.Force.N;

            string[] units = Enum.GetNames(typeof(Units.Force));
            pManager.AddIntegerParameter("Units", "U", "Units" + valroLixBasic.summarizeEnum(units), GH_ParamAccess.item, (int)defaultUnit);
            // Index 5 is the Units parameter just added, so this index must move if inputs are
            // inserted or reordered.
            valroLixBasic.setIntParameterWithEnum(pManager[5] as Param_Integer, units);
            // Force, moment and name may be left unconnected. Load case and nodes have no default,
            // so a missing one ends the solve at the first GetData pair.
            pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Node Loads", "S", "Node Loads", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo goo = null;
            GH_LoadCase ghlc = null;
            // Both reads must succeed, and the && skips reading nodes when no load case arrives.
            // In that case nothing is output and no message is raised here.
            if (DA.GetData(0, ref ghlc) && DA.GetData(1, ref goo))
            {
                // Unset is not valid, so a vector left unconnected stays invalid after GetData and
                // can be told apart from a zero vector the user supplied.
                Vector3d force = Vector3d.Unset;
                Vector3d moment = Vector3d.Unset;
                DA.GetData(2, ref force);
                DA.GetData(3, ref moment);
                // At least one of force and moment is required. A supplied zero vector is valid,
                // so it counts as defined.
                if (!force.IsValid && !moment.IsValid)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Force or moment vector should be defined!");
                    return;
                }
                // Name stays empty when the optional input is unconnected.
                string name = "";
                DA.GetData(4, ref name);

                int index = 0;
                DA.GetData(5, ref index);
                Units.Force unit = Units.Force.N;
                try
                {
                    unit = (Units.Force)index;
                }
                catch (Exception)
                { }
                // Values in kN pass through untouched; any other unit has its force divided by the
                // unit's factor. Moments are divided by the same factor and, for lb and kip, also
                // multiplied by the foot-to-metre scale of 0.3048. For example, a moment of 10
                // with factor f becomes 10 / f × 0.3048.
                if (unit != Units.Force.kN)
                {
                    double factor = Units.getForceUnitFactor(unit);
                    if (force.IsValid)
                        force /= factor;
                    if (moment.IsValid)
                        moment = moment / factor * (unit == Units.Force.lb || unit == Units.Force.kip ? Rhino.RhinoMath.UnitScale(Rhino.UnitSystem.Feet, Rhino.UnitSystem.Meters) : 1);
                }
                // A GH_List holding something other than a StructList does not return in this
                // branch. It falls through to the single-node test and, failing that, to the error
                // message.
                GH_List nodes = goo as GH_List;
                if (nodes != null)
                {
                    StructList list = nodes.Value as StructList;
                    if (list != null)
                    {
                        // Only lists whose Type is NODE are accepted, and any other list type is
                        // rejected before any load is allocated.
                        if (list.Type != StructListType.NODE)
                        {
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Structural List must comprise of nodes");
                            return;
                        }
                        // One allocation call covers the whole list. The output count comes from
                        // the returned loads, not from the list size.
                        List<StructLoad> structLoads = pelnoVan.allocateLoadNode(list, ghlc.Value, force, moment, name);
                        List<GH_StructLoad> l = new List<GH_StructLoad>(structLoads.Count);
                        for (int i = 0; i < structLoads.Count; i++)
                        {
                            // Recording each ID here is what lets ClearData remove these loads
                            // later; a load not added to mExistData would never reach clearLoads.
                            mExistData.Add(structLoads[i].ID);
                            l.Add(new GH_StructLoad(structLoads[i]));
                        }
                        DA.SetDataList(0, l);
                        return;
                    }
                }
                // Single-node path, with the same wrapping and ID bookkeeping as the list path.
                GH_Node gn = goo as GH_Node;
                if (gn != null)
                {
                    List<StructLoad> structLoads = pelnoVan.allocateLoadNode(gn.Value, ghlc.Value, force, moment, name);
                    List<GH_StructLoad> l = new List<GH_StructLoad>(structLoads.Count);
                    for (int i = 0; i < structLoads.Count; i++)
                    {
                        mExistData.Add(structLoads[i].ID);
                        l.Add(new GH_StructLoad(structLoads[i]));
                    }
                    DA.SetDataList(0, l);
                    return;
                }
                // Reached when the nodes input is neither a GH_List holding a node-type StructList
                // nor a GH_Node.
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input must be a structural node or an list of nodes");
            }
        }
        /// <summary>
        /// Order matters here. The recorded loads go to clearLoads before mExistData is emptied,
        /// because emptying first would lose the IDs. base.ClearData runs last.
        /// </summary>
        public override void ClearData()
        {
            pelnoVan.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary>
        /// Grasshopper identifies saved components by this GUID, so changing it stops existing
        /// definitions from finding this component.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{084C9A23-3EB5-47D5-B1C8-E2E12BCC49AF}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
    }


    /// <summary>
    /// Hidden predecessor kept off the toolbar while saved definitions can still open it. With no
    /// Name input, the unit index sits at input 4, and loads are always allocated with an empty
    /// name.
    /// </summary>
    public class fenbeViaLoadNodeSS_OBSOLETE : valroLixComp
    {
        public fenbeViaLoadNodeSS_OBSOLETE() : base(valroLix.mPref + "LoadNode", "ggNL", "Create Node Load", valroLix.mGHCat, valroLix.mGHSubCat + "Loads") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadCase", "C", "Load case", GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Nodes", "N", "Loaded Nodes List or individual nodes", GH_ParamAccess.item);
            pManager.AddVectorParameter("Load Direction and Magnitude", "V", "Load Direction and Magnitude", GH_ParamAccess.item);
            pManager.AddVectorParameter("Moment Direction and Magnitude", "M", "Moment Direction and Magnitude, based on metres or feet", GH_ParamAccess.item);
            Units.Force defaultUnit = isActiveRhinoImperial() ? Units.Force.lb : Units.Force.N;

            string[] units = Enum.GetNames(typeof(Units.Force));
            pManager.AddIntegerParameter("Units", "U", "Units" + valroLixBasic.summarizeEnum(units), GH_ParamAccess.item, (int)defaultUnit);
            // Index 4 is the Units parameter here because this class has one input fewer than the
            // current one.
            valroLixBasic.setIntParameterWithEnum(pManager[4] as Param_Integer, units);
            // Only force and moment are optional in this version.
            pManager[3].Optional = pManager[2].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Node Loads", "S", "Node Loads", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo goo = null;
            GH_LoadCase ghlc = null;
            if (DA.GetData(0, ref ghlc) && DA.GetData(1, ref goo))
            {
                Vector3d force = Vector3d.Unset;
                Vector3d moment = Vector3d.Unset;
                DA.GetData(2, ref force);
                DA.GetData(3, ref moment);
                if(!force.IsValid && !moment.IsValid)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Force or moment vector should be defined!");
                    return;
                }

                int index = 0;
                DA.GetData(4, ref index);
                Units.Force unit = Units.Force.N;
                try
                {
                    unit = (Units.Force)index;
                }
                catch (Exception)
                {}
                // Same conversion as the current component: kN passes unchanged, and other units
                // are divided by the unit factor, with the foot-to-metre scale added to lb and kip
                // moments.
                if (unit != Units.Force.kN)
                {
                    double factor = Units.getForceUnitFactor(unit);
                    if (force.IsValid)
                        force /= factor;
                    if (moment.IsValid)
                        moment = moment/ factor * (unit == Units.Force.lb || unit == Units.Force.kip ? Rhino.RhinoMath.UnitScale(Rhino.UnitSystem.Feet, Rhino.UnitSystem.Meters) : 1);
                }
                GH_List nodes = goo as GH_List;
                if (nodes != null)
                {
                    StructList list = nodes.Value as StructList;
                    if (list != null)
                    {
                        if (list.Type != StructListType.NODE)
                        {
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Structural List must comprise of nodes");
                            return;
                        }
                        // Loads created by this class always carry the empty string as their name.
                        List<StructLoad> structLoads = pelnoVan.allocateLoadNode(list, ghlc.Value, force, moment, "");
                        List<GH_StructLoad> l = new List<GH_StructLoad>(structLoads.Count);
                        for (int i = 0; i < structLoads.Count; i++)
                        {
                            mExistData.Add(structLoads[i].ID);
                            l.Add(new GH_StructLoad(structLoads[i]));
                        }
                        DA.SetDataList(0, l);
                        return;
                    }
                }
                GH_Node gn = goo as GH_Node;
                if (gn != null)
                {
                    List<StructLoad> structLoads = pelnoVan.allocateLoadNode(gn.Value, ghlc.Value, force, moment, "");
                    List<GH_StructLoad> l = new List<GH_StructLoad>(structLoads.Count);
                    for (int i = 0; i < structLoads.Count; i++)
                    {
                        mExistData.Add(structLoads[i].ID);
                        l.Add(new GH_StructLoad(structLoads[i]));
                    }
                    DA.SetDataList(0, l);
                    return;
                }
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input must be a structural node or an list of nodes");
            }
        }
        public override void ClearData()
        {
            pelnoVan.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary>
        /// Distinct GUID from the current component, so both can coexist in one definition.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{B69D1BCF-FA28-4BB9-B99B-7302C43CAA27}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
    }
}
