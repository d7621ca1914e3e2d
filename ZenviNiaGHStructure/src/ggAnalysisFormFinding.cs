/*
 * Grasshopper components that turn form-finding settings into a StructTaskFormFinding, output it
 * wrapped in a GH_AnalysisTask and register it with pelnoVan. Each solve needs both Name and ID;
 * if either is missing, no task is built and nothing is output. Every ID registered is appended to
 * mExistData, and ClearData releases those tasks from pelnoVan before the component's data is
 * cleared. The two _OBSOLETE classes are hidden older input layouts: one takes a stage plus a
 * form-finding parameter object, and the other has no stage and passes stage 0. Neither exposes
 * the element-force or spacer-force save options, and both pass false and SAVESPACERLOAD.Stage
 * instead.
 */
using System;
using System.Drawing;

using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

using ZenviNia.Structure;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Current layout: the form-finding type and the spacer-force option arrive as integers tied to
    /// enum names, and both force-saving options are exposed.
    /// </summary>
    public class ggAnalysisFormFinding : valroLixComp
    {
        public ggAnalysisFormFinding()
            : base(valroLix.mPref + "Analysis Form Find", "ggFF", "Create Analysis Form Find", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        {
        }

        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddIntegerParameter("ID", "I", "ID", GH_ParamAccess.item, 0);
            pManager.AddGenericParameter("Stage", "S", "Stage", GH_ParamAccess.item);
            string[] stageNames = Enum.GetNames(typeof(FORMFINDING));
            // The FORMFINDING names are attached to this input through pManager[3], so inserting
            // an input before it would shift that index.
            pManager.AddIntegerParameter("Form Finding Type", "F", "Form Finding Type" + valroLixBasic.summarizeEnum(stageNames), GH_ParamAccess.item, (int)FORMFINDING.Tension);
            valroLixBasic.setIntParameterWithEnum(pManager[3] as Grasshopper.Kernel.Parameters.Param_Integer, stageNames);
            pManager.AddIntegerParameter("Max Cycles", "C", "Max Cycles", GH_ParamAccess.item, 10000);
            pManager.AddBooleanParameter("Relative Residual", "R", "Relatvie Residual", GH_ParamAccess.item, true);
            pManager.AddNumberParameter("Force Residual", "F", "Force Residual", GH_ParamAccess.item, 0.001);
            pManager.AddNumberParameter("Moment Residual", "M", "Moment Residual", GH_ParamAccess.item, 0.001);
            pManager.AddBooleanParameter("SaveElemForce", "E", "Save Element Forces to new load case", GH_ParamAccess.item, false);
            stageNames = Enum.GetNames(typeof(SAVESPACERLOAD));
            // The default is the raw integer 2, passed without naming an enum member. pManager[9]
            // below refers to this input, and its position must match.
            pManager.AddIntegerParameter("SaveSpacerForce", "S", "Save Space Forces to new load case " + valroLixBasic.summarizeEnum(stageNames), GH_ParamAccess.item, 2);
            valroLixBasic.setIntParameterWithEnum(pManager[9] as Grasshopper.Kernel.Parameters.Param_Integer, stageNames);
            pManager.AddGenericParameter("Result Store", "R", "Results Store", GH_ParamAccess.item);
            // Only Stage (2) and Result Store (10) may be left unwired. Name has no default, so an
            // unwired Name stops the solve.
            pManager[2].Optional = pManager[10].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Struct Form Finding Task", "T", "Struct Form Finding Task", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string Name = null;
            // Without a Name or an ID, no task is created, registered or output.
            if (DA.GetData(0, ref Name))
            {
                int id = 0;
                if (DA.GetData(1, ref id))
                {
                    int stageID = 0;
                    GH_StructStage AnStage = null;
                    // An unwired stage leaves stageID at 0; otherwise the stage's own ID is used.
                    if (DA.GetData(2, ref AnStage))
                        stageID = AnStage.Value.ID;
                    FORMFINDING formFindingOption = FORMFINDING.Tension;
                    int index = 0;
                    // The integer is cast directly to FORMFINDING, so the input's number is taken
                    // as the enum's numeric value.
                    if (DA.GetData(3, ref index))
                        try { formFindingOption = (FORMFINDING)index; }
                        catch (Exception) { }
                    // These fallbacks match the registered defaults, so they apply only if GetData
                    // returns nothing.
                    int MaxCycles = 10000;
                    DA.GetData(4, ref MaxCycles);
                    bool relative = true;
                    bool saveElemForce = false;
                    DA.GetData(5, ref relative);
                    double Res_F = 0.001;
                    double Res_M = 0.001;
                    DA.GetData(6, ref Res_F);
                    DA.GetData(7, ref Res_M);
                    DA.GetData(8, ref saveElemForce);
                    SAVESPACERLOAD saveSpacerForce = SAVESPACERLOAD.Stage;
                    // index is reused from input 3. If input 9 yields nothing, saveSpacerForce
                    // stays Stage and the leftover index is ignored.
                    if (DA.GetData(9, ref index))
                        try { saveSpacerForce = (SAVESPACERLOAD)index; }
                        catch (Exception) { }
                    // An empty GH_ResultsStore is created first, so resultStore is not null when
                    // the optional input 10 is unwired.
                    GH_ResultsStore resultStore = new GH_ResultsStore();
                    DA.GetData(10, ref resultStore);

                    // Argument order must follow the StructTaskFormFinding constructor; the
                    // residuals come force first, then moment.
                    StructTaskFormFinding task = new StructTaskFormFinding(id, Name, stageID, formFindingOption, MaxCycles, relative, Res_F, Res_M, saveElemForce, saveSpacerForce, resultStore.Value);
                    GH_AnalysisTask GH_Task = new GH_AnalysisTask(task);
                    DA.SetData(0, GH_Task);
                    // The task is registered with pelnoVan under its ID, and that ID is kept so
                    // ClearData can release it.
                    pelnoVan.allocateAnalysisTask(task);
                    mExistData.Add(task.ID);
                }
            }
        }

        public override Guid ComponentGuid { get { return new Guid("{A66629CC-79DF-473D-8FF5-095DFE53236A}"); } }
        protected override System.Drawing.Bitmap Icon { get { return global::ZenviNia.Properties.Resources.TributoryLoad; } }
        /// <summary>
        /// Releases every task this component registered, then empties the list so a later clear
        /// does not release the same IDs again. The base clear runs last.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseAnalysisTask(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
    }
    /// <summary>
    /// Hidden older layout: the form-finding type comes from a ParamFormFind object instead of an
    /// integer, and element and spacer forces are never saved.
    /// </summary>
    public class ggAnalysisFormFindingSS2_OBSOLETE : valroLixComp
    {
        public ggAnalysisFormFindingSS2_OBSOLETE()
            : base(valroLix.mPref + "Analysis Form Find", "ggFF", "Create Analysis Form Find", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        {
        }

        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddIntegerParameter("ID", "I", "ID", GH_ParamAccess.item, 0);
            pManager.AddGenericParameter("Stage", "S", "Stage", GH_ParamAccess.item);
            ParamFormFind p = new ParamFormFind();
            // The embedded parameter starts with a default GH_FormFindingType, so input 3 has a
            // value even when nothing is wired to it.
            p.SetPersistentData(new GH_FormFindingType());
            pManager.AddParameter(p, "Form Finding Type", "F", "Form Finding Type", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Max Cycles", "C", "Max Cycles", GH_ParamAccess.item, 10000);
            pManager.AddBooleanParameter("Relative Residual", "R", "Relatvie Residual", GH_ParamAccess.item, true);
            pManager.AddNumberParameter("Force Residual", "F", "Force Residual", GH_ParamAccess.item, 0.001);
            pManager.AddNumberParameter("Moment Residual", "M", "Moment Residual", GH_ParamAccess.item, 0.001);
            pManager.AddGenericParameter("Result Store", "R", "Results Store", GH_ParamAccess.item);
            // Stage (2) and Result Store (8) are optional; the indices here differ from the
            // current layout because the two save inputs are absent.
            pManager[2].Optional = pManager[8].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Struct Form Finding Task", "T", "Struct Form Finding Task", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string Name = null;
            if (DA.GetData(0, ref Name))
            {
                int id = 0;
                if (DA.GetData(1, ref id))
                {
                    int stageID = 0;
                    GH_StructStage AnStage = null;
                    if (DA.GetData(2, ref AnStage))
                        stageID = AnStage.Value.ID;
                    GH_FormFindingType gh_formfindingType = null;
                    // The form-finding type is required here; if it is empty, no task is made.
                    if (DA.GetData(3, ref gh_formfindingType))
                    {
                        int MaxCycles = 10000;
                        DA.GetData(4, ref MaxCycles);
                        bool relative = true;
                        DA.GetData(5, ref relative);
                        double Res_F = 0.001;
                        double Res_M = 0.001;
                        DA.GetData(6, ref Res_F);
                        DA.GetData(7, ref Res_M);
                        GH_ResultsStore resultStore = new GH_ResultsStore();
                        DA.GetData(8, ref resultStore);
                        // The save options are fixed to false and SAVESPACERLOAD.Stage because
                        // this layout has no inputs for them.
                        StructTaskFormFinding task = new StructTaskFormFinding(id, Name, stageID, gh_formfindingType.Value, MaxCycles, relative, Res_F, Res_M, false, SAVESPACERLOAD.Stage, resultStore.Value);
                        GH_AnalysisTask GH_Task = new GH_AnalysisTask(task);
                        DA.SetData(0, GH_Task);
                        pelnoVan.allocateAnalysisTask(task);
                        mExistData.Add(task.ID);
                    }
                }
            }
        }

        public override Guid ComponentGuid { get { return new Guid("{5054AD5E-C18E-455a-95A7-623F072C6021}"); } }
        protected override System.Drawing.Bitmap Icon { get { return global::ZenviNia.Properties.Resources.TributoryLoad; } }
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseAnalysisTask(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
    }
    /// <summary>
    /// Oldest hidden layout, with no Stage input. Every input after ID sits one index lower than in
    /// the SS2 layout.
    /// </summary>
    public class ggAnalysisFormFindingSS_OBSOLETE : valroLixComp
    {
        public ggAnalysisFormFindingSS_OBSOLETE()
            : base(valroLix.mPref + "Analysis Form Find", "ggFF", "Create Analysis Form Find", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        {
        }

        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddIntegerParameter("ID", "I", "ID", GH_ParamAccess.item, 0);
            ParamFormFind p = new ParamFormFind();
            p.SetPersistentData(new GH_FormFindingType());
            pManager.AddParameter(p, "Form Finding Type", "F", "Form Finding Type", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Max Cycles", "C", "Max Cycles", GH_ParamAccess.item, 10000);
            pManager.AddBooleanParameter("Relative Residual", "R", "Relatvie Residual", GH_ParamAccess.item, true);
            pManager.AddNumberParameter("Force Residual", "F", "Force Residual", GH_ParamAccess.item, 0.001);
            pManager.AddNumberParameter("Moment Residual", "M", "Moment Residual", GH_ParamAccess.item, 0.001);
            pManager.AddGenericParameter("Result Store", "R", "Results Store", GH_ParamAccess.item);
            // Only Result Store (7) may be left unwired.
            pManager[7].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Struct Form Finding Task", "T", "Struct Form Finding Task", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string Name = null;
            if (DA.GetData(0, ref Name))
            {
                int id = 0;
                if (DA.GetData(1, ref id))
                {
                    GH_FormFindingType gh_formfindingType = null;
                    if (DA.GetData(2, ref gh_formfindingType))
                    {
                        int MaxCycles = 10000;
                        DA.GetData(3, ref MaxCycles);
                        bool relative = true;
                        DA.GetData(4, ref relative);
                        double Res_F = 0.001;
                        double Res_M = 0.001;
                        DA.GetData(5, ref Res_F);
                        DA.GetData(6, ref Res_M);
                        GH_ResultsStore resultStore = new GH_ResultsStore();
                        DA.GetData(7, ref resultStore);
                        // The stage argument is fixed at 0 because this layout cannot receive a
                        // stage.
                        StructTaskFormFinding task = new StructTaskFormFinding(id, Name, 0, gh_formfindingType.Value, MaxCycles, relative, Res_F, Res_M, false, SAVESPACERLOAD.Stage, resultStore.Value);
                        GH_AnalysisTask GH_Task = new GH_AnalysisTask(task);
                        DA.SetData(0, GH_Task);
                        pelnoVan.allocateAnalysisTask(task);
                        mExistData.Add(task.ID);
                    }
                }
            }
        }

        public override Guid ComponentGuid { get { return new Guid("{e7cced76-3a53-41a8-b2f4-0d896b63de7f}"); } }
        protected override System.Drawing.Bitmap Icon { get { return global::ZenviNia.Properties.Resources.TributoryLoad; } }
        /// <summary>
        /// Same release-then-clear sequence as the other components, run over this component's own
        /// mExistData.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseAnalysisTask(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
    }
}
