/*
 * Builds structural analysis tasks inside Grasshopper and provides two persistent parameters for
 * picking solver options. The two components read their inputs by position and build a
 * StructTaskGsResponseSpectrum or StructTaskBridge. They wrap the task in a GH_AnalysisTask for
 * output and pass it to pelnoVan.allocateAnalysisTask. They keep the task ID, plus for the
 * response spectrum the IDs of the cases it creates, so ClearData can hand them to the matching
 * release methods. The two parameter classes share one menu pattern: a hosted control edits a
 * single stored value, Return commits it and recomputes, and Escape or Cancel restores a snapshot
 * of the stored data.
 */
using System;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters;
using System.Drawing;
using Grasshopper.GUI;
using ZenviNia.Forms;
using System.Collections.Generic;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLoads;
using ZenviNia.Structure.GSA;
using System.Windows.Forms;

namespace ZenviNia.GH.Structure
{

    /// <summary>
    /// Grasshopper component that outputs a response spectrum task together with the analysis cases
    /// that carry its directional or combined results.
    /// </summary>
    public class ggAnalysisResponseSpectrum : valroLixComp
    {
        /// <summary>
        /// IDs of the analysis cases allocated by earlier solves; ClearData releases each one and
        /// empties the list, alongside the task IDs held in the inherited mExistData.
        /// </summary>
        List<int> mCases = new List<int>();
        public ggAnalysisResponseSpectrum() : base(valroLix.mPref + "Analysis ResponseSpectrum", "ggRS", "Create Response Spectrum Analysis Task", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        /// <summary>
        /// Input order is fixed because SolveInstance and the setIntParameterWithEnum calls below
        /// address inputs by index (5, 12, 16, 17). Inserting or reordering an input shifts every
        /// later index, so both places must change together.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddIntegerParameter("ID", "I", "Lowest Acceptable ID", GH_ParamAccess.item, 1);
            pManager.AddGenericParameter("Analysis Stage", "S", "Analysis Stage" + valroLixBasic.NotImplementedMsg(), GH_ParamAccess.item);
            pManager.AddGenericParameter("Modal Analysis Task", "M", "Modal Analysis Task", GH_ParamAccess.item);
            pManager.AddGenericParameter("Response Spectra", "S", "Response Spectra to be used for Response Spectrum Analysis. Only One response spectrum can be applied currently. Please contact support@vendor.example for further implementation", GH_ParamAccess.item);

            // The enum names are added to the description through summarizeEnum and attached to
            // input 5 through setIntParameterWithEnum; SolveInstance later casts the integer read
            // from that input straight to the enum.
            string[] combinationMethods = Enum.GetNames(typeof(StructTaskGsResponseSpectrum.COMBINATIONMETHOD));
            pManager.AddIntegerParameter("Combination Method", "C", "Combination Method for Response Spectrum" + valroLixBasic.summarizeEnum(combinationMethods), GH_ParamAccess.item, 0);
            valroLixBasic.setIntParameterWithEnum(pManager[5] as Param_Integer, combinationMethods);

            pManager.AddGenericParameter("Axis", "A", "Axis for output. Default to Global" + valroLixBasic.NotImplementedMsg(), GH_ParamAccess.item);
            pManager.AddNumberParameter("CQC3 Factor", "F", "CQC3 Combination Factor. Only applicatioin to combination method CQC3" + valroLixBasic.summarizeEnum(combinationMethods), GH_ParamAccess.item, 0.85);
            pManager.AddBooleanParameter("Include X", "X", "Include X direction in Response Spectrum. Provides a selection default to all modes. Not required for CQC3 Response Spectrum", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Include Y", "Y", "Include Y direction in Response Spectrum. Provides a selection default to all modes. Not required for CQC3 Response Spectrum", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Include Z", "Y", "Include Y direction in Response Spectrum. Provides a selection default to all modes. Not required for CQC3 Response Spectrum", GH_ParamAccess.item, false);

            pManager.AddBooleanParameter("Rigourous", "R", "Perform Rigourous Analysis opposed to Fast Analysis. False by Default", GH_ParamAccess.item, false);
            string[] strings = Enum.GetNames(typeof(StructTaskGsResponseSpectrum.RIGID));
            pManager.AddIntegerParameter("Rigid", "R", "Rigid method to be used for Analysis" + valroLixBasic.summarizeEnum(strings), GH_ParamAccess.item, 0);
            valroLixBasic.setIntParameterWithEnum(pManager[12] as Param_Integer, strings);

            pManager.AddNumberParameter("fr", "F", "Rigid Frequency", GH_ParamAccess.item, 33);
            pManager.AddNumberParameter("f1", "f1", "Lower transition frequency", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("f2", "f2", "Upper transition frequency", GH_ParamAccess.item, 0);

            strings = Enum.GetNames(typeof(StructTaskGsResponseSpectrum.DAMPING));
            pManager.AddIntegerParameter("Damping Calc", "D", "Damping Calc" + valroLixBasic.summarizeEnum(strings), GH_ParamAccess.item, 0);
            valroLixBasic.setIntParameterWithEnum(pManager[16] as Param_Integer, strings);
            strings = Enum.GetNames(typeof(StructTaskGsResponseSpectrum.DAMPINGSCALE));
            pManager.AddIntegerParameter("Damping Scale", "D", "Damping Scale" + valroLixBasic.summarizeEnum(strings), GH_ParamAccess.item, 0);
            valroLixBasic.setIntParameterWithEnum(pManager[17] as Param_Integer, strings);
            pManager.AddNumberParameter("Damping", "D", "Damping ratio for constant", GH_ParamAccess.item, 0.02);

            pManager.AddGenericParameter("Storey Drifts Forces", "D", "Lift of Drift Postions for Drift and Force Calculations." + valroLixBasic.NotImplementedMsg(), GH_ParamAccess.list);
            pManager.AddGenericParameter("Relative Nodal Displacements", "N", "Relative Nodal placements displacements." + valroLixBasic.NotImplementedMsg(), GH_ParamAccess.list);
            pManager.AddIntegerParameter("Source", "S", "Source associated with task", GH_ParamAccess.item, 1);
            pManager.AddGenericParameter("Result Store", "R", "Results Store", GH_ParamAccess.item);
            // Inputs 1 through 10 are made optional here; inputs 11 to 18 and 21 carry registered
            // defaults, and 19, 20 and 22 are made optional on the next line.
            for (int i = 1; i < 11; i++)
                pManager[i].Optional = true;
            pManager[19].Optional = pManager[20].Optional = pManager[22].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("ResponseSpectrumTask", "T", "Response Spectrum Task", GH_ParamAccess.item);
            pManager.AddGenericParameter("ResponseSpectrumCases", "C", "Response Spectrum Task", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // The name is required: without it the solve stops before any task is built or
            // allocated, and both outputs stay empty.
            string name = null;
            if (!DA.GetData(0, ref name))
                return;
            int id = 0, forceID = 1, combMethodIndex = 0;
            // These locals are fallbacks that stay in place only when an input supplies nothing;
            // otherwise GetData overwrites them with the input's value or its registered default.
            double forceFactor = 0.85, fr = 33, f1 = 0, f2 = 0, dampingRatio = 2;
            bool includeX = false, includeY = false, includeZ = false, rigourous = false;
            int sourceID = 1;
            // Input 1 fills forceID, which becomes the constructor's first argument; id stays 0
            // and is passed further along the argument list.
            if (!DA.GetData(1, ref forceID))
                return;
            GH_AnalysisTaskModal tM = null;
            GH_ResponseSpectra rsGoo = null;
            object rs = null;
            // Both the modal task and the response spectra are needed to build the task, so a
            // missing value at input 3 or 4 ends the solve with nothing output or allocated.
            if (!DA.GetData(3, ref tM))
                return;
            if (!DA.GetData(4, ref rsGoo))
                return;
            rs = rsGoo.Value;

            // ABSSUM is kept when input 5 supplies nothing; otherwise the integer is cast
            // directly, so an input of 3 selects the COMBINATIONMETHOD member whose underlying
            // value is 3.
            StructTaskGsResponseSpectrum.COMBINATIONMETHOD cm = StructTaskGsResponseSpectrum.COMBINATIONMETHOD.ABSSUM;
            if (DA.GetData(5, ref combMethodIndex))
            {
                try
                {
                    cm = (StructTaskGsResponseSpectrum.COMBINATIONMETHOD)combMethodIndex;
                }
                catch (Exception) { }
            }
            // Inputs 7 to 11 overwrite their locals only when data arrives, leaving the declared
            // fallbacks otherwise.
            DA.GetData(7, ref forceFactor);
            DA.GetData(8, ref includeX);
            DA.GetData(9, ref includeY);
            DA.GetData(10, ref includeZ);
            DA.GetData(11, ref rigourous);

            StructTaskGsResponseSpectrum.RIGID rigid = StructTaskGsResponseSpectrum.RIGID.STATIC;
            // combMethodIndex is reused as scratch for each enum input; every read is cast
            // immediately, so each value is used before the next GetData overwrites it.
            if (DA.GetData(12, ref combMethodIndex))
            {
                try
                {
                    rigid = (StructTaskGsResponseSpectrum.RIGID)combMethodIndex;
                }
                catch (Exception) { }
            }
            DA.GetData(13, ref fr);
            DA.GetData(14, ref f1);
            DA.GetData(15, ref f2);

            // Same read-and-cast pattern as the combination method: FROMTASK stays when input 16
            // supplies nothing, and NONE stays for the damping scale at input 17.
            StructTaskGsResponseSpectrum.DAMPING damping = StructTaskGsResponseSpectrum.DAMPING.FROMTASK;
            if (DA.GetData(16, ref combMethodIndex))
            {
                try
                {
                    damping = (StructTaskGsResponseSpectrum.DAMPING)combMethodIndex;
                }
                catch (Exception) { }
            }
            StructTaskGsResponseSpectrum.DAMPINGSCALE dampingScale = StructTaskGsResponseSpectrum.DAMPINGSCALE.NONE;
            if (DA.GetData(17, ref combMethodIndex))
            {
                try
                {
                    dampingScale = (StructTaskGsResponseSpectrum.DAMPINGSCALE)combMethodIndex;
                }
                catch (Exception) { }
            }
            DA.GetData(18, ref dampingRatio);
            DA.GetData(21, ref sourceID);
            // The results store is optional; with input 22 empty, r stays null and the task
            // receives null.
            Result r = null;
            GH_ResultsStore grs = null;
            if (DA.GetData(22, ref grs))
                r = grs.Value;
            // `rs as GSAResponseSpectra` yields null when the spectra value is of another type, so
            // the constructor receives null instead of an exception being raised here.
            StructTaskGsResponseSpectrum task = new StructTaskGsResponseSpectrum(forceID, name, 0, tM.Value, rs as GSAResponseSpectra, cm, id, forceFactor, includeX, includeY, includeZ, rigourous, rigid, fr, f1, f2, damping, dampingScale, dampingRatio, r, sourceID);
            GH_AnalysisTask gh = new GH_AnalysisTask(task);
            DA.SetData(0, gh);
            // task.ID is read after the allocate call and stored in mExistData; ClearData later
            // releases whatever ID it held at that point.
            pelnoVan.allocateAnalysisTask(task);
            mExistData.Add(task.ID);
            List<StructAnalysisCase> resCases = new List<StructAnalysisCase>();
            StructAnalysisCase resCase = new StructAnalysisCase();
            // CQC3 yields a single combined case labelled RC and ignores the direction flags. Any
            // other method yields one case per enabled direction: R1 for X, R2 for Y and R3 for Z.
            // For example, ABSSUM with X and Z enabled gives two cases, R1 and R3, and with no
            // flag set it gives an empty case list.
            if (cm == StructTaskGsResponseSpectrum.COMBINATIONMETHOD.CQC3)
            {
                resCase = new StructAnalysisCase(-1, "Combined Response", task.ID, "RC");
                resCases.Add(resCase);
            }
            else
            {
                if (includeX)
                    resCases.Add(new StructAnalysisCase(-1, "Response in X", task.ID, "R1"));
                if (includeY)
                    resCases.Add(new StructAnalysisCase(-1, "Response in Y", task.ID, "R2"));
                if (includeZ)
                    resCases.Add(new StructAnalysisCase(-1, "Response in Z", task.ID, "R3"));
            }
            List<GH_AnalysisCase> outItems = new List<GH_AnalysisCase>();
            // Each case is wrapped for output and passed to pelnoVan.allocateAnalysisCase. Its ID
            // is then read into mCases, so ClearData releases the cases created by this
            // component's solves.
            for (int i = 0; i < resCases.Count; i++)
            {
                StructAnalysisCase x = resCases[i];
                GH_AnalysisCase y = new GH_AnalysisCase(x);
                outItems.Add(y);
                pelnoVan.allocateAnalysisCase(x);
                mCases.Add(x.ID);
            }
            DA.SetDataList(1, outItems);
        }

        /// <summary>
        /// The GUID identifies the component in saved documents; changing it breaks the link
        /// between existing files and this component.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{CA7B11FE-8CAE-4F18-A980-9851AC55E60C}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
        /// <summary>
        /// Releases every task and case ID recorded by earlier solves before the base clearing
        /// runs, so allocations do not accumulate across recomputes. Each list is emptied after its
        /// loop so no ID is released twice.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseAnalysisTask(mExistData[i]);
            mExistData.Clear();
            for (int i = 0; i < mCases.Count; i++)
                pelnoVan.releaseAnalysisCase(mCases[i]);
            mCases.Clear();
            base.ClearData();
        }
    }
    #region Bridge
    /// <summary>
    /// Grasshopper component that outputs a StructTaskBridge built from a name, an ID, an optional
    /// stage, a start case, an end case, five option flags and a results store.
    /// </summary>
    public class ggAnalysisBridge : valroLixComp
    {
        public ggAnalysisBridge() : base(valroLix.mPref + "Analysis Bridge", "ggBA", "Create Analysis Bridge", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddIntegerParameter("ID", "I", "ID", GH_ParamAccess.item, 0);
            pManager.AddGenericParameter("Stage", "S", "Analysis Stage", GH_ParamAccess.item);
            pManager.AddGenericParameter("Start Case", "SC", "Start Analysis Case or Case ID", GH_ParamAccess.item);
            pManager.AddGenericParameter("End Case", "EC", "End Analysis Case or Case ID", GH_ParamAccess.item);

            pManager.AddBooleanParameter("Influence Analysis", "M", "Conduct Influence Analysis", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Optimize Loads", "L", "Optimise Loads", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Expand Loads", "E", "Expand Bridge Loads", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Static", "S", "Perform Static Analysis", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Retain Influence Only", "I", "Conduct Influence Analysis", GH_ParamAccess.item, false);
            pManager.AddGenericParameter("Result Store", "R", "Results Store", GH_ParamAccess.item);
            // Start case, end case and results store are optional. When they are empty,
            // SolveInstance uses case 1 for each and a default-constructed results store.
            pManager[3].Optional = pManager[4].Optional = pManager[10].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Struct Non Linear Task", "T", "Struct Non Linear Task", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = null;
            if (!DA.GetData(0, ref name))
                return;
            // Unlike the response spectrum component, the ID read here is passed straight to the
            // task constructor as its first argument.
            int id = 0;
            if (!DA.GetData(1, ref id))
                return;
            // stageID stays 0 unless a stage arrives, in which case that stage's own ID is used.
            int stageID = 0;
            GH_StructStage tS = null;
            if (DA.GetData(2, ref tS))
                stageID = tS.Value.ID;
            // Both cases default to 1. Each case input takes a number or an analysis case:
            // GH_Convert.ToInt32 is tried first with primary and secondary conversions, so the
            // number 12 gives case 12. Only when conversion fails is the value checked for
            // GH_AnalysisCase, whose ID is then used; anything else adds an error message, and the
            // task is still built.
            int startCase = 1;
            int endCase = 1;
            IGH_Goo goo1 = null;
            IGH_Goo goo2 = null;
            if (DA.GetData(3, ref goo1))
            {
                if (!GH_Convert.ToInt32(goo1, out startCase, GH_Conversion.Both))
                {
                    if (goo1 is GH_AnalysisCase)
                        startCase = ((GH_AnalysisCase)goo1).Value.ID;
                    else
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "XXX Provide Valid Analysis Case or ID");
                }
            }
            if (DA.GetData(4, ref goo2))
            {
                if (!GH_Convert.ToInt32(goo2, out endCase, GH_Conversion.Both))
                {
                    if (goo2 is GH_AnalysisCase)
                        endCase = ((GH_AnalysisCase)goo2).Value.ID;
                    else
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "XXX Provide Valid Analysis Case or ID");
                }
            }
            // The flags start at the same values as the input defaults, so they agree whether or
            // not GetData supplies data.
            bool influenceAnalysis = true;
            bool optimize = false;
            bool expand = false;
            bool staticAnalysis = false;
            bool retainInfluenceOnly = false;
            DA.GetData(5, ref influenceAnalysis);
            DA.GetData(6, ref optimize);
            DA.GetData(7, ref expand);
            DA.GetData(8, ref staticAnalysis);
            DA.GetData(9, ref retainInfluenceOnly);
            // A store is created before reading input 10, so grs is not null when its Value
            // reaches the constructor, even with that input empty.
            GH_ResultsStore grs = new GH_ResultsStore();
            DA.GetData(10, ref grs);
            StructTaskBridge task = new StructTaskBridge(id, name, stageID, startCase, endCase, influenceAnalysis, optimize, expand, staticAnalysis, retainInfluenceOnly, grs.Value);
            DA.SetData(0, new GH_AnalysisTask(task));
            // The task is allocated and its ID recorded in the same way as the response spectrum
            // task, so ClearData below can release it.
            pelnoVan.allocateAnalysisTask(task);
            mExistData.Add(task.ID);
        }

        public override Guid ComponentGuid { get { return new Guid("{0A6334DA-A935-4404-9FAA-EE85C38290F4}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
        /// <summary>
        /// Releases each task ID allocated by earlier solves, then empties the list before the base
        /// clearing runs.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseAnalysisTask(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
    }
    #endregion
    /// <summary>
    /// Persistent parameter holding solve-front option values, edited through a
    /// StructSolveFrontOpUI control placed in the parameter's menu.
    /// </summary>
    public class ParamSolveFront : GH_PersistentParam<GH_StructSolveFrontOp>
    {
        /// <summary>
        /// Snapshot of the stored values that Escape or Cancel puts back into the persistent data.
        /// </summary>
        protected List<GH_StructSolveFrontOp> m_old_options = new List<GH_StructSolveFrontOp>();
        public ParamSolveFront() : base(new GH_InstanceDescription("Solve Front", "F", "Solve Front", valroLix.mGHCat, valroLix.mGHSubCat))
        {
        }
        public override Guid ComponentGuid => new Guid("{8AFFB893-764F-4691-8B4E-E9FE0BDC7FC4}");
        protected override Bitmap Icon => Properties.Resources.TributoryLoad;
        public override GH_Exposure Exposure => GH_Exposure.hidden;
        /// <summary>
        /// The control starts from the stored value only when exactly one value is stored; with
        /// zero or several values it starts from FRONTOP.FORCE.
        /// </summary>
        protected override ToolStripMenuItem Menu_CustomSingleValueItem()
        {
            ToolStripMenuItem item = new ToolStripMenuItem("SolveFront");
            StructSolveFrontOpUI control = new StructSolveFrontOpUI();
            if (PersistentDataCount == 1)
                control.setArgs(PersistentData.get_FirstItem(true).Value);
            else
                control.setArgs(StructTaskGss.FRONTOP.FORCE);
            // Taking the snapshot here lets Escape restore the data that existed when the menu was
            // built.
            m_old_options = new List<GH_StructSolveFrontOp>();
            foreach (GH_StructSolveFrontOp option in PersistentData)
                m_old_options.Add(option);
            // Keystrokes in the hosted control go to Menu_LoftOptionsKeyDown, which either commits
            // the control's value or restores the snapshot.
            GH_DocumentObject.Menu_AppendCustomItem(item.DropDown, control, Menu_LoftOptionsKeyDown, true);
            // Closing the dropdown discards the snapshot; reopening it takes the snapshot again.
            item.DropDownClosed += Menu_LoftOptionsClosed;
            item.DropDownOpening += (s, a) => { m_old_options = new List<GH_StructSolveFrontOp>(); foreach (GH_StructSolveFrontOp option in PersistentData) m_old_options.Add(option); };
            return item;
        }
        protected void Menu_LoftOptionsClosed(object sender, EventArgs e)
        {
            m_old_options.Clear();
        }
        /// <summary>
        /// Prompting for several values is not offered, so the plural prompt returns cancel
        /// unconditionally.
        /// </summary>
        protected override GH_GetterResult Prompt_Plural(ref List<GH_StructSolveFrontOp> values)
        {
            return GH_GetterResult.cancel;
        }
        /// <summary>
        /// The singular prompt supplies a new default value without asking the user and reports
        /// success.
        /// </summary>
        protected override GH_GetterResult Prompt_Singular(ref GH_StructSolveFrontOp value)
        {
            value = new GH_StructSolveFrontOp();
            return GH_GetterResult.success;
        }
        protected void Menu_LoftOptionsKeyDown(GH_MenuCustomControl sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Return replaces all stored data with one value built from the control's arguments
            // and recomputes. Escape or Cancel puts the snapshot back and recomputes. Any other
            // key falls through and changes nothing.
            switch (e.KeyCode)
            {
                case Keys.Return:
                    PersistentData.Clear();
                    PersistentData.Append(new GH_StructSolveFrontOp(((StructSolveFrontOpUI)sender.Control).getArgs()));
                    ExpireSolution(true);
                    break;
                case Keys.Cancel:
                case Keys.Escape:
                    PersistentData.Clear();
                    if (m_old_options != null)
                        PersistentData.AppendRange(m_old_options);
                    ExpireSolution(true);
                    break;
            }
        }
    }
    /// <summary>
    /// Persistent parameter holding preconditioner option values; it follows the same menu pattern
    /// as ParamSolveFront, with a StructSolvePreConditionerUI control.
    /// </summary>
    public class ParamSolvePreConditioner : GH_PersistentParam<GH_StructSolvePreConditioner>
    {
        protected List<GH_StructSolvePreConditioner> m_old_options = new List<GH_StructSolvePreConditioner>();
        public ParamSolvePreConditioner() : base(new GH_InstanceDescription("Solve PreConditioner", "P", "Solve PreConditioner", valroLix.mGHCat, valroLix.mGHSubCat))
        {
        }
        public override Guid ComponentGuid => new Guid("{11A38B59-6006-4e1b-A95E-DEB67EBDED40}");
        protected override Bitmap Icon => Properties.Resources.TributoryLoad;
        public override GH_Exposure Exposure => GH_Exposure.hidden;
        protected override ToolStripMenuItem Menu_CustomSingleValueItem()
        {
            ToolStripMenuItem item = new ToolStripMenuItem("SolveFront");
            StructSolvePreConditionerUI control = new StructSolvePreConditionerUI();
            // The control starts from the stored value only when exactly one is stored; otherwise
            // it starts from PRECONDITIONER.PRE_DIRECT.
            if (PersistentDataCount == 1)
                control.setArgs(PersistentData.get_FirstItem(true).Value);
            else
                control.setArgs(StructTaskGss.StructTaskGssParam.PRECONDITIONER.PRE_DIRECT);
            // The snapshot used by Escape/Cancel is taken when the menu is built or the dropdown
            // reopens, and cleared when the dropdown closes.
            m_old_options = new List<GH_StructSolvePreConditioner>();
            foreach (GH_StructSolvePreConditioner option in PersistentData)
                m_old_options.Add(option);
            // Key handling goes to Menu_LoftOptionsKeyDown below, with the same commit and restore
            // behaviour as ParamSolveFront.
            GH_DocumentObject.Menu_AppendCustomItem(item.DropDown, control, Menu_LoftOptionsKeyDown, true);
            item.DropDownClosed += Menu_LoftOptionsClosed;
            item.DropDownOpening += (s, a) => { m_old_options = new List<GH_StructSolvePreConditioner>(); foreach (GH_StructSolvePreConditioner option in PersistentData) m_old_options.Add(option); };
            return item;
        }
        protected void Menu_LoftOptionsClosed(object sender, EventArgs e)
        {
            m_old_options.Clear();
        }
        /// <summary>
        /// Prompting for several values is not offered, so this prompt returns cancel
        /// unconditionally.
        /// </summary>
        protected override GH_GetterResult Prompt_Plural(ref List<GH_StructSolvePreConditioner> values)
        {
            return GH_GetterResult.cancel;
        }
        /// <summary>
        /// Supplies a new default preconditioner value without asking the user and reports success.
        /// </summary>
        protected override GH_GetterResult Prompt_Singular(ref GH_StructSolvePreConditioner value)
        {
            value = new GH_StructSolvePreConditioner();
            return GH_GetterResult.success;
        }
        protected void Menu_LoftOptionsKeyDown(GH_MenuCustomControl sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // Return discards any earlier stored values and keeps one value built from the
                // control's current arguments, then expires the solution so the parameter and
                // downstream objects recompute.
                case Keys.Return:
                    PersistentData.Clear();
                    PersistentData.Append(new GH_StructSolvePreConditioner(((StructSolvePreConditionerUI)sender.Control).getArgs()));
                    ExpireSolution(true);
                    break;
                case Keys.Cancel:
                case Keys.Escape:
                    // The stored data is restored from the snapshot taken when the dropdown opened.
                    PersistentData.Clear();
                    if (m_old_options != null)
                        PersistentData.AppendRange(m_old_options);
                    // Both branches call ExpireSolution(true), so the parameter recomputes whether
                    // the edit was committed or rolled back.
                    ExpireSolution(true);
                    break;
            }
        }
    }
}
