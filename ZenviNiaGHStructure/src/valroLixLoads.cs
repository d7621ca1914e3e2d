/*
 * Grasshopper components that work on a structural model held by pelnoVan: two create loads on
 * curve elements, one builds analysis cases, and four build node result queries. Each component
 * reads its inputs in a fixed order, converts them to IDs or model objects, and asks pelnoVan to
 * allocate loads or cases or to create result queries, then wraps what comes back in a GH_ wrapper
 * for output. The load and analysis-case components derive from valroLixComp and record the IDs
 * they allocate in the inherited mExistData list. Their ClearData hands those IDs back to pelnoVan
 * before Grasshopper clears its data. The query components derive from GH_Component and keep no
 * such list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Attributes;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Special;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.StructLoads;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.Results;
using GH_IO.Serialization;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Creates one prestress load for a list of elements, a single beam or a section property,
    /// scaling the entered force by the chosen unit.
    /// </summary>
    public class ggLoadBeamPrestress : valroLixComp
    {
        public ggLoadBeamPrestress() : base(valroLix.mPref + "LoadCrvPrestress", "ggCP", "Create Prestress Load for Curve Elements", valroLix.mGHCat, valroLix.mGHSubCat + "Loads")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }

        /// <summary>
        /// Input order is fixed: SolveInstance reads case, elements, force and unit at indices 0 to
        /// 3.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadCase", "C", "Load case or load case ID", GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Elements", "E", "Loaded Element or List of Elements", GH_ParamAccess.item);
            pManager.AddNumberParameter("Prestress Force", "P", "Prestress Force", GH_ParamAccess.item);
            // The unit input holds an integer that SolveInstance casts to Units.Force. Its
            // persistent value 1 is used when nothing is wired in, and the enum names are handed
            // to valroLixBasic.setIntParameterWithEnum.
            ParameterForceUnit unitParameter = new ParameterForceUnit();
            unitParameter.SetPersistentData(new GH_Integer(1));
            valroLixBasic.setIntParameterWithEnum(unitParameter, Enum.GetNames(typeof(Units.Force)));
            pManager.AddParameter(unitParameter, "Load Units", "U", "Load Unit", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Curve Element Prestress Loads", "L", "Curve Element Prestress Loads", GH_ParamAccess.item);
        }
        /// <summary>
        /// The load case, the elements and the force are all required; if any is missing, nothing
        /// is output and no message is raised.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo elems = null;
            GH_LoadCase gh0 = null;
            if (DA.GetData(0, ref gh0) && DA.GetData(1, ref elems))
            {
                GH_Number gh2 = null;
                if (DA.GetData(2, ref gh2))
                {
                    Units.Force forceUnit = Units.Force.kN;
                    int lUnit = 0;
                    // The factor stays 1 when the unit input is missing or resolves to
                    // Units.Force.Default, so the force is then used as entered.
                    double factor = 1;
                    // The unit is read only when input 3 yields data; otherwise forceUnit stays kN
                    // but is not used, because the factor stays 1.
                    if (DA.GetData(3, ref lUnit))
                    {
                        try
                        {
                            forceUnit = (Units.Force)lUnit;
                        }
                        catch (Exception)
                        {
                        }
                        // The entered force is divided by the unit's factor. For example, if
                        // getForceUnitFactor returned 1000 for the chosen unit, an entered 50
                        // would reach the allocation as 0.05.
                        if (forceUnit != Units.Force.Default)
                            factor = 1 / Units.getForceUnitFactor(forceUnit);
                    }
                    // A GH_List whose value is not a StructList skips this branch and is tested as
                    // a beam and then as a section property, ending at the error below if neither
                    // matches.
                    GH_List ghl = elems as GH_List;
                    if (ghl != null)
                    {
                        StructList list = ghl.Value as StructList;
                        if (list != null)
                        {
                            // Only element lists are accepted; a list of another type stops the
                            // solve with an error and allocates nothing.
                            if (list.Type != StructListType.ELEMENT)
                            {
                                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "List must comprise of elements");
                                return;
                            }
                            StructLoad sl = pelnoVan.allocateLoadBeamPrestress(list, gh0.Value, factor * gh2.Value);
                            // The new load's ID is kept so ClearData can release the load on the
                            // next recompute.
                            mExistData.Add(sl.ID);
                            GH_StructLoad GH_sl = new GH_StructLoad(sl);
                            DA.SetData(0, GH_sl);
                            return;
                        }
                    }
                    // The element branches are tried in turn: list, then beam, then section
                    // property. Each successful branch allocates one load and returns.
                    GH_Beam ghElem = elems as GH_Beam;
                    if (ghElem != null && ghElem.IsValid)
                    {
                        StructLoad sl = pelnoVan.allocateLoadBeamPrestress(ghElem.Value, gh0.Value, factor * gh2.Value);
                        GH_StructLoad GH_sl = new GH_StructLoad(sl);
                        mExistData.Add(sl.ID);
                        DA.SetData(0, GH_sl);
                        return;
                    }
                    // A section property is cast to StructPropSec before allocation, so the load
                    // is created for that section rather than for a single element.
                    GH_StructPropSec ghProp = elems as GH_StructPropSec;
                    if (ghProp != null && ghProp.IsValid)
                    {
                        StructLoad sl =  pelnoVan.allocateLoadBeamPrestress((StructPropSec)ghProp.Value, gh0.Value, factor * gh2.Value);
                        GH_StructLoad GH_sl = new GH_StructLoad(sl);
                        mExistData.Add(sl.ID);
                        DA.SetData(0, GH_sl);
                        return;
                    }
                    // Reached when E is none of the accepted kinds, so no load is allocated or
                    // output.
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input E  must be of type Element List or Element");
                }
            }
        }
        /// <summary>
        /// Loads are released through pelnoVan before mExistData is emptied; clearing first would
        /// lose the IDs needed for the release.
        /// </summary>
        public override void ClearData()
        {
            pelnoVan.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        public override System.Guid ComponentGuid { get { return new System.Guid("{6be3246c-e197-4bc3-977f-c1a57f4efa8b}"); } }
    }
    /// <summary>
    /// Same flow as the prestress component, but without a unit input or a section-property branch:
    /// the strain value goes to allocation unscaled.
    /// </summary>
    public class ggLoadBeamStrain : valroLixComp
    {
        public ggLoadBeamStrain() : base(valroLix.mPref + "LoadCrvStrain", "ggCS", "Create Strain Load for Curve Elements", valroLix.mGHCat, valroLix.mGHSubCat + "Loads")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadCase", "C", "Load case or load case ID", GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Elements", "E", "Loaded Element or List of Elements", GH_ParamAccess.item);
            pManager.AddNumberParameter("Strain", "P", "Strain", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Curve Element Strain Loads", "L", "Curve Element Strain Loads", GH_ParamAccess.list);
        }
        /// <summary>
        /// Requires the load case, the elements and the strain; a missing input ends the solve
        /// silently.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo elems = null;
            GH_LoadCase gh0 = null;
            if (DA.GetData(0, ref gh0) && DA.GetData(1, ref elems))
            {
                GH_Number gh2 = null;
                if (DA.GetData(2, ref gh2))
                {
                    // Only a GH_List holding an element StructList takes the list path; anything
                    // else falls through to the beam test.
                    GH_List ghl = elems as GH_List;
                    if (ghl != null)
                    {
                        StructList list = ghl.Value as StructList;
                        if (list != null)
                        {
                            if (list.Type != StructListType.ELEMENT)
                            {
                                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "List must comprise of elements");
                                return;
                            }
                            StructLoad sl = pelnoVan.allocateLoadBeamStrain(list, gh0.Value, gh2.Value);
                            mExistData.Add(sl.ID);
                            GH_StructLoad GH_sl = new GH_StructLoad(sl);
                            DA.SetData(0, GH_sl);
                            return;
                        }
                    }
                    // A single valid beam gets its own strain load, whose ID is recorded for
                    // ClearData.
                    GH_Beam ghElem = elems as GH_Beam;
                    if (ghElem != null && ghElem.IsValid)
                    {
                        StructLoad sl = pelnoVan.allocateLoadBeamStrain(ghElem.Value, gh0.Value, gh2.Value);
                        GH_StructLoad GH_sl = new GH_StructLoad(sl);
                        mExistData.Add(sl.ID);
                        DA.SetData(0, GH_sl);
                        return;
                    }
                    // Inputs that are neither an element list nor a valid beam produce this error
                    // and no output.
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input E  must be of type Element List or Element");
                }
            }
        }
        public override void ClearData()
        {
            pelnoVan.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        public override System.Guid ComponentGuid { get { return new System.Guid("{8766b5aa-9748-437b-9126-c8cb9e6e0323}"); } }
    }
    /// <summary>
    /// Builds analysis cases. A modal or buckling task gives one case per mode; any other task
    /// gives one case whose load string combines the given load cases with optional factors.
    /// </summary>
    public class ggAnalysisCase : valroLixComp
    {
        public ggAnalysisCase() : base(valroLix.mPref + "Analysis Case", "ggAC", "Create Analysis Case", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        {
        }
        public override GH_Exposure Exposure => GH_Exposure.primary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            // The ID defaults to 1 and is passed unchanged to every StructAnalysisCase built in
            // one solve.
            pManager.AddIntegerParameter("ID", "I", "Lowest acceptable ID", GH_ParamAccess.item, 1);
            pManager.AddGenericParameter("Struct Analysis Task", "T", "Struct Analysis Task", GH_ParamAccess.item);
            pManager.AddGenericParameter("Struct Load Case", "C", "Struct Load Case", GH_ParamAccess.list);
            pManager.AddNumberParameter("Load Factors", "F", "Load Case Factors", GH_ParamAccess.list);
            // Load cases and factors are optional because modal and buckling tasks never read
            // them.
            pManager[3].Optional = pManager[4].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Struct Analysis Case", "A", "Struct Analysis Case", GH_ParamAccess.list);
        }
        /// <summary>
        /// Name, ID and task must all be supplied; if any is missing, nothing is allocated or
        /// output.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            if (DA.GetData<string>(0, ref name))
            {
                int ID = 0;
                if (DA.GetData<int>(1, ref ID))
                {
                    GH_AnalysisTask task = null;
                    if(DA.GetData<GH_AnalysisTask>(2, ref task))
                    {
                        List<GH_AnalysisCase> items = new List<GH_AnalysisCase>();
                        string loads = "none";
                        // For a modal task the name input is not used; cases are named from the
                        // mode number instead.
                        if (task is GH_AnalysisTaskModal)
                        {
                            StructTaskGss stask = task.Value as StructTaskGss;
                            // Modes are numbered from 1 to mNumModes inclusive. With mNumModes of
                            // 3, the load strings are M1, M2 and M3; with 0, an empty list is
                            // output.
                            for(int i = 1; i <= stask.mNumModes; i++)
                            {
                                loads = "M" + i.ToString();
                                // Every mode case is built with the same requested ID and with the
                                // task's ID, so each is tied to that task.
                                StructAnalysisCase ac = new StructAnalysisCase(ID, "Dynamic : Mode " + i.ToString(), task.Value.ID, loads);
                                GH_AnalysisCase gH_ac = new GH_AnalysisCase(ac);
                                items.Add(gH_ac);
                                // Each case is allocated as it is made, and its ID is recorded for
                                // release in ClearData.
                                pelnoVan.allocateAnalysisCase(ac);
                                mExistData.Add(ac.ID);
                            }
                            DA.SetDataList(0, items);
                            return;
                        }
                        // Buckling tasks follow the same per-mode scheme, differing only in the
                        // case names.
                        if (task is GH_AnalysisTaskModalBuckling)
                        {
                            StructTaskGss stask = task.Value as StructTaskGss;
                            for (int i = 1; i <= stask.mNumModes; i++)
                            {
                                loads = "M" + i.ToString();
                                StructAnalysisCase ac = new StructAnalysisCase(ID, "Buckling : Mode " + i.ToString(), task.Value.ID, loads);
                                GH_AnalysisCase gH_ac = new GH_AnalysisCase(ac);
                                items.Add(gH_ac);
                                pelnoVan.allocateAnalysisCase(ac);
                                mExistData.Add(ac.ID);
                            }
                            DA.SetDataList(0, items);
                            return;
                        }

                        // If no load cases are wired in, loads keeps the value "none" and one case
                        // is still created with that string.
                        List<GH_LoadCase> cases = new List<GH_LoadCase>();
                        if (DA.GetDataList<GH_LoadCase>(3, cases))
                        {
                            // Once cases are present, loads is built up from empty as a sum of
                            // terms of the form factor then L then the case ID.
                            loads = "";
                            // Factors within 0.0001 of 1 are treated as exactly 1 and left out of
                            // the string.
                            double t = 0.0001;
                            List<double> factors = new List<double>();
                            DA.GetDataList<double>(4, factors);
                            // The i-th factor pairs with the i-th case. Cases beyond the end of
                            // the factor list get no prefix, which means a factor of 1.
                            if (factors.Count > 0)
                            {
                                // Example: case IDs 1, 2 and 3 with factors 1.35 and 1 give
                                // "1.35L1 + L2 + L3". A factor of 1.00005 would also print as
                                // plain "L1".
                                loads = (Math.Abs(factors[0] - 1) > t ? factors[0].ToString(ggBasic.niDOT) : "") + "L" + cases[0].Value.ID;
                                int count = cases.Count;
                                // The loop runs over the number of cases, so extra factors past
                                // the last case are ignored.
                                for (int i = 1; i < count; i++)
                                    loads += " + " + (i >= factors.Count ? "" : (Math.Abs(factors[i] - 1) > t ? factors[i].ToString(ggBasic.niDOT) : "")) + "L" + cases[i].Value.ID;
                            }
                            else if (cases.Count > 0)
                            {
                                // Without factors, every case enters with factor 1, e.g. case IDs
                                // 4 and 7 give "L4 + L7".
                                loads = "L" + cases[0].Value.ID;
                                for (int i = 1; i < cases.Count; i++)
                                    loads += " + L" + cases[i].Value.ID;
                            }
                        }
                        // The single non-modal case uses the user's name and the assembled load
                        // string.
                        StructAnalysisCase sac = new StructAnalysisCase(ID, name, task.Value.ID, loads);
                        GH_AnalysisCase ac_ = new GH_AnalysisCase(sac);
                        items.Add(ac_);
                        DA.SetDataList(0, items);
                        // Allocation comes after the output is set; the recorded ID lets ClearData
                        // release the case.
                        pelnoVan.allocateAnalysisCase(sac);
                        mExistData.Add(sac.ID);
                    }
                }
            }
        }
        public override Guid ComponentGuid => new Guid("{2a92649d-65f4-467b-a028-8ce5b11b0cdc}");
        protected override Bitmap Icon => Properties.Resources.TributoryLoad;

        /// <summary>
        /// Each recorded analysis case is released one at a time before the list is emptied and
        /// base clearing runs.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseAnalysisCase(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
    }
    /// <summary>
    /// Builds a query for node displacements from node IDs and case identifiers; the result comes
    /// from pelnoVan, wrapped for output.
    /// </summary>
    public class ggQueryNodeDisp : GH_Component
    {
        public ggQueryNodeDisp() : base(valroLix.mPref + "QueryNodeDisplacements", "ggQNodeDisp", "Query Node Displacements", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        { }
        public override GH_Exposure Exposure => GH_Exposure.quinary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Nodes", "N", "Nodes", GH_ParamAccess.list);
            // Flattening merges every branch of the node input into one list, so one query covers
            // all the nodes.
            pManager[0].DataMapping = GH_DataMapping.Flatten;
            pManager.AddGenericParameter("Case", "C", "Analysis Case, Load Case or Combination", GH_ParamAccess.list);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.item);
        }

        /// <summary>
        /// Both the nodes and the cases are required; if either list is missing, no query is
        /// produced.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess da)
        {
            List<GH_Node> nodes = new List<GH_Node>();
            if (da.GetDataList(0, nodes))
            {
                List<IGH_Goo> cases = new List<IGH_Goo>();
                if (da.GetDataList(1, cases))
                {
                    List<int> nodeIDs = new List<int>(nodes.Count);
                    for (int i = 0; i < nodes.Count; i++)
                        nodeIDs.Add(nodes[i].Value.ID);
                    // GH_ResultsExtract.getCase turns the mixed case inputs (analysis case, load
                    // case or combination) into string identifiers for the query.
                    List<string> caseIDs = GH_ResultsExtract.getCase(cases);
                    // Exactly one query object is output, holding all node IDs and all case
                    // identifiers together.
                    da.SetData(0, new GH_ResultsExtract(pelnoVan.createResultNodeDisp(nodeIDs, caseIDs)));
                }
            }
        }
        public override Guid ComponentGuid => new Guid("{3d940826-cebd-4396-a0ea-4e185e0f757b}");
        protected override Bitmap Icon => Properties.Resources.NodeAttribute;
    }
    /// <summary>
    /// Same flow as the displacement query, but it asks pelnoVan for a node reaction-force query.
    /// </summary>
    public class ggQueryNodeReactF : GH_Component
    {
        public ggQueryNodeReactF() : base(valroLix.mPref + "QueryNodeReactionForce", "ggQNodeReactF", "Query Node Reaction Force", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        { }
        public override GH_Exposure Exposure => GH_Exposure.quinary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Nodes", "N", "Nodes", GH_ParamAccess.list);
            pManager[0].DataMapping = GH_DataMapping.Flatten;
            pManager.AddGenericParameter("Case", "C", "Analysis Case, Load Case or Combination", GH_ParamAccess.list);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess da)
        {
            List<GH_Node> nodes = new List<GH_Node>();
            if (da.GetDataList(0, nodes))
            {
                List<IGH_Goo> cases = new List<IGH_Goo>();
                if (da.GetDataList(1, cases))
                {
                    // Every input must be a GH_Node, because each element is read through its
                    // Value.ID.
                    List<int> nodeIDs = nodes.ConvertAll(x => x.Value.ID);
                    List<string> caseIDs = GH_ResultsExtract.getCase(cases);
                    da.SetData(0, new GH_ResultsExtract(pelnoVan.createResultNodeReactionF(nodeIDs, caseIDs)));
                }
            }
        }
        /// <summary>
        /// Adds nothing to base serialization; the component writes only what GH_Component writes.
        /// </summary>
        public override bool Write(GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid => new Guid("{02cd8460-87d4-4bf7-aa17-b299edf7c2bf}");
        protected override Bitmap Icon => Properties.Resources.NodeAttribute;
    }
    /// <summary>
    /// Same flow as the reaction-force query, but it asks pelnoVan for a node reaction-moment
    /// query.
    /// </summary>
    public class ggQueryNodeReactM : GH_Component
    {
        public ggQueryNodeReactM() : base(valroLix.mPref + "QueryNodeReactionMoment", "ggQNodeReactM", "Query Node Reaction Moment", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        { }
        public override GH_Exposure Exposure => GH_Exposure.quinary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Nodes", "N", "Nodes", GH_ParamAccess.list);
            pManager[0].DataMapping = GH_DataMapping.Flatten;
            pManager.AddGenericParameter("Case", "C", "Analysis Case, Load Case or Combination", GH_ParamAccess.list);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess da)
        {
            List<GH_Node> nodes = new List<GH_Node>();
            if (da.GetDataList(0, nodes))
            {
                List<IGH_Goo> cases = new List<IGH_Goo>();
                if (da.GetDataList(1, cases))
                {
                    List<int> nodeIDs = nodes.ConvertAll(x => x.Value.ID);
                    List<string> caseIDs = GH_ResultsExtract.getCase(cases);
                    da.SetData(0, new GH_ResultsExtract(pelnoVan.createResultNodeReactionM(nodeIDs, caseIDs)));
                }
            }
        }

        public override bool Write(GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid => new Guid("{7bfba82c-a7e9-4a5c-9b25-c51d648bca45}");
        protected override Bitmap Icon => Properties.Resources.NodeAttribute;
    }
    /// <summary>
    /// Node mass query that, unlike the other queries, also accepts StructLists of nodes and
    /// expands them into IDs.
    /// </summary>
    public class ggQueryNodeMass : GH_Component
    {
        public ggQueryNodeMass() : base(valroLix.mPref + "QueryNodeMass", "ggQNodeMass", "Query Node Mass", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        { }
        public override GH_Exposure Exposure => GH_Exposure.quinary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Nodes", "N", "Nodes", GH_ParamAccess.list);
            pManager[0].DataMapping = GH_DataMapping.Flatten;
            pManager.AddGenericParameter("Case", "C", "Analysis Case, Load Case or Combination", GH_ParamAccess.list);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.item);
        }
        /// <summary>
        /// Items are read as generic goo so that nodes and node lists can be mixed in one input.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess da)
        {
            List<IGH_Goo> items = new List<IGH_Goo>();
            if (da.GetDataList(0, items))
            {
                List<IGH_Goo> cases = new List<IGH_Goo>();
                if (da.GetDataList(1, cases))
                {
                    List<int> nodeIDs = new List<int>();
                    // The order of node IDs follows the input order, with each list's expansion
                    // put in place of that list.
                    foreach (IGH_Goo item in items)
                    {
                        GH_Node node = item as GH_Node;
                        if (node != null)
                            nodeIDs.Add(node.Value.ID);
                        else
                        {
                            GH_List list = item as GH_List;
                            if (list != null)
                            {
                                ZenviNia.Structure.StructLists.StructList structList = list.Value as ZenviNia.Structure.StructLists.StructList;
                                if (structList != null)
                                {
                                    // A StructList of any type other than NODE throws, so no query
                                    // is created for that solve.
                                    if (structList.Type != StructListType.NODE)
                                        throw new Exception("XXX Invalid List Type");                                   
                                    // pelnoVan.expandList supplies the node IDs a list refers to;
                                    // continue then skips the throw below.
                                    nodeIDs.AddRange(pelnoVan.expandList(structList));
                                    continue;
                                }
                            }
                            // Reached for items that are neither a GH_Node nor a GH_List holding a
                            // StructList.
                            throw new Exception("XXX Not recognized as node or list of nodes");
                        }
                    }
                    // The case identifiers are resolved only after every item has been accepted as
                    // a node or a node list.
                    List<string> caseIDs = GH_ResultsExtract.getCase(cases);
                    da.SetData(0, new GH_ResultsExtract(pelnoVan.createResultNodeMass(nodeIDs, caseIDs)));
                }
            }
        }
        public override bool Write(GH_IWriter writer)
        {
            return base.Write(writer);
        }

        public override Guid ComponentGuid => new Guid("{38BDCB1F-8DDA-481C-B88D-84432B637A8B}");
        protected override Bitmap Icon => Properties.Resources.NodeAttribute;
    }
}
