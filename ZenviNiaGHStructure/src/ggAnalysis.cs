/*
 * Grasshopper components that turn input values into structural analysis task objects for static,
 * nonlinear relax, P-Delta, modal buckling and modal runs, plus one component that packages solver
 * tolerances for the "Solver Params" inputs. Each task component reads its inputs by index, builds
 * a StructTaskGss or StructTaskGsRelax, wraps it for output, passes it to
 * pelnoVan.allocateAnalysisTask and records its ID in the inherited mExistData list. Each
 * ClearData override, which Grasshopper calls before recomputing, passes every recorded ID to
 * pelnoVan.releaseAnalysisTask and then empties the list, so allocations from one solve do not
 * pile up into the next. The modal buckling component also allocates one analysis case per mode
 * and tracks those IDs separately in mCases.
 */
using Grasshopper.Kernel;
using ZenviNia.Structure;
using System.Collections.Generic;
using System;
using ZenviNia.GH.Structure;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters;
using System.Linq;
using Rhino.Geometry;
using static ZenviNia.Structure.StructLoads.StructTaskGss;
using static ZenviNia.Structure.StructLoads.StructTaskGss.StructTaskInfoBuckling;
using ZenviNia.Structure.StructLoads;
using StructLoads = ZenviNia.Structure.StructLoads;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Packs the stiffness ratio, the zero-stiffness tolerance and the residual flag into a
    /// GH_SolveParam for the analysis components' "Solver Params" input.
    /// </summary>
    public class ggAnalysisSolverParam : GH_Component
    {
        public ggAnalysisSolverParam() : base(valroLix.mPref + "Analysis Solver Param", "ggSP", "Create Analysis Solver Param", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddNumberParameter("Limiting Stiffness Ratio", "R", "Limiting Stiffness Ratio", GH_ParamAccess.item, 1E-10);
            pManager.AddNumberParameter("Minimum Stiffness distinguished from zero", "M", "Minimum Stiffness distinguished from zero", GH_ParamAccess.item, 1E-16);
            pManager.AddBooleanParameter("Residual Check", "R", "Residual Check", GH_ParamAccess.item, true);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Struct Solver Param", "P", "Struct Solver Param", GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // The locals start at the same values as the registered defaults; because all three
            // inputs carry persistent defaults, GetData normally succeeds even when nothing is
            // wired.
            Grasshopper.Kernel.Types.GH_Number ratio = new GH_Number(1E-10), tol = new GH_Number(1E-16); GH_Boolean resid = new GH_Boolean(true);
            // Output is set only when all three reads succeed; the && short-circuits, so a failed
            // read of input 0 skips inputs 1 and 2 and leaves the output empty.
            if (DA.GetData(0, ref ratio) && DA.GetData(1, ref tol) && DA.GetData(2, ref resid))
            {
                // Argument order ratio, tol, resid must match the StructTaskGssParam constructor;
                // swapping the two numbers would silently exchange the tolerances.
                GH_SolveParam param = new GH_SolveParam(new StructLoads.StructTaskGss.StructTaskGssParam( ratio.Value, tol.Value, resid.Value));
                DA.SetData(0, param);
            }
        }
        /// <summary>
        /// Grasshopper identifies the component in saved definitions by this GUID, so changing it
        /// disconnects existing files.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{751EBE85-8E2E-4a21-AD14-9763B6BAB8E6}"); } }
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return (Properties.Resources.TributoryLoad);
            }
        }
    }

    /// <summary>
    /// Builds a static StructTaskGss, choosing one of three constructor overloads depending on
    /// which solver inputs are connected.
    /// </summary>
    public class ggAnalysisStatic : valroLixComp
    {
        public ggAnalysisStatic() : base(valroLix.mPref + "Analysis Static", "ggSA", "Create Analysis Static", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddIntegerParameter("ID", "I", "ID", GH_ParamAccess.item, 0);
            pManager.AddGenericParameter("Analysis Stage", "S", "Analysis Stage", GH_ParamAccess.item);
            pManager.AddTextParameter("Prestress Case", "P", "Prestress Case", GH_ParamAccess.item, "");
            // ParamSolveFront has no default value, so GetData(4) returns false unless something
            // is wired; SolveInstance uses that to pick its constructor path.
            ParamSolveFront sf = new ParamSolveFront();
            pManager.AddParameter(sf, "Solver Front", "F", "Optional Solver Front", GH_ParamAccess.item);
            pManager.AddVectorParameter("Geometric Front Vector", "V", "Geometric Front Vector", GH_ParamAccess.item, Vector3d.ZAxis);
            ParamSolvePreConditioner sp = new ParamSolvePreConditioner();
            pManager.AddParameter(sp, "Solver PreConditioner", "P", "Optional Solver PreConditioner", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Max Iterations", "M", "Max Iterations used for advanced solvers", GH_ParamAccess.item, 0);
            pManager.AddGenericParameter("Solver Params", "P", "Solver Params", GH_ParamAccess.item);
            // Input indices here must line up with the GetData indices in SolveInstance; inserting
            // a parameter shifts every later index.
            pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = pManager[8].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Struct Static Task", "T", "Struct Static Task", GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "", prestress = ""; 
            // Name and ID are both required; if either read fails, no task is output or allocated.
            if (DA.GetData(0, ref name))
            {
                int id = 0, maxIterations = 0;
                if(DA.GetData(1, ref id))
                {
                    // stageID stays 0 when no Analysis Stage is connected.
                    int stageID = 0; GH_StructStage sg = null; 
                    if (DA.GetData(2, ref sg))
                    {
                        stageID = sg.Value.ID;
                    }
                    DA.GetData(3, ref prestress);
                    // When input 8 is empty, sp stays a newly constructed GH_SolveParam and its
                    // Value is passed on unchanged.
                    GH_SolveParam sp = new GH_SolveParam();
                    DA.GetData(8, ref sp);
                    GH_StructSolveFrontOp sf = new GH_StructSolveFrontOp(); 
                    Vector3d front;

                    GH_AnalysisTask res;
                    // Path choice: front and preconditioner connected uses the full overload;
                    // front only uses the front overload; no front uses the basic overload. A
                    // preconditioner without a front is not used.
                    if (DA.GetData(4, ref sf))
                    {
                        // Seeded with the Z axis, matching input 5's default, and kept if
                        // GetData(5) fails.
                        front = new Vector3d(0,0,1);
                        DA.GetData(5, ref front);
                        GH_StructSolvePreConditioner sc = new GH_StructSolvePreConditioner();
                        if (DA.GetData(6, ref sc))
                        {
                            // Max Iterations is read only on the preconditioner path; otherwise it
                            // is never passed.
                            DA.GetData(7, ref maxIterations);
                            StructTaskGss st = new StructTaskGss(id, name, stageID, sc.Value, maxIterations, sf.Value, front, prestress, sp.Value);
                            res = new GH_AnalysisTask(st);
                            // Each path outputs, allocates and records its task, then returns so
                            // control does not reach the later overloads and allocate a second
                            // task.
                            DA.SetData(0, res); pelnoVan.allocateAnalysisTask(st); mExistData.Add(st.ID);
                            return;
                        }
                        StructTaskGss st2 = new StructTaskGss(id, name, stageID, sf.Value, front, prestress, sp.Value);
                        res = new GH_AnalysisTask(st2);
                        DA.SetData(0, res); pelnoVan.allocateAnalysisTask(st2); mExistData.Add(st2.ID);
                        return;
                    }
                    // Fallback when no solver front is connected: only ID, name, stage, prestress
                    // case and solver params are used.
                    StructTaskGss st3 = new StructTaskGss(id, name, stageID, prestress, sp.Value);
                    res = new GH_AnalysisTask(st3);
                    DA.SetData(0, res); pelnoVan.allocateAnalysisTask(st3); mExistData.Add(st3.ID);
                }
            }            
        }
        public override Guid ComponentGuid { get { return new Guid("{C4D7E203-EE09-4cbc-8859-9FE94C2D770F}"); } }
        protected override System.Drawing.Bitmap Icon { get { return (Properties.Resources.TributoryLoad); } }
        
        /// <summary>
        /// Releases every task ID recorded since the last clear; base.ClearData runs last, after
        /// the IDs have been released.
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
    /// Builds a StructTaskGsRelax from cycle, residual and slenderness settings.
    /// </summary>
    public class ggAnalysisNonLinear : valroLixComp
    {
        public ggAnalysisNonLinear() : base(valroLix.mPref + "Analysis NonLinear Static", "ggNL", "Create Analysis NonLineaer Static", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddIntegerParameter("ID", "I", "ID", GH_ParamAccess.item, 0);
            pManager.AddIntegerParameter("Max Cycles", "C", "Max Cycles", GH_ParamAccess.item, 10000);
            pManager.AddBooleanParameter("Relative Residual", "R", "Relatvie Residual", GH_ParamAccess.item, true);
            pManager.AddNumberParameter("Force Residual", "F", "Force Residual", GH_ParamAccess.item, 0.001);            
            pManager.AddNumberParameter("Moment Residual", "M", "Moment Residual", GH_ParamAccess.item, 0.001);
            pManager.AddGenericParameter("Result Store", "R", "Results Store", GH_ParamAccess.item);
            // Set right after Result Store is registered, so index 6 refers to it; Slenderness is
            // added afterwards at index 7 and stays required with a default.
            pManager[6].Optional = true;
            pManager.AddBooleanParameter("Slenderness", "S", "Member Slenderness", GH_ParamAccess.item, true);

        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Struct Non Linear Task", "T", "Struct Non Linear Task", GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = null; 
            if (DA.GetData(0, ref name))
            {
                int id = 0;
                if (DA.GetData(1, ref id))
                {
                    // Fallback values mirror the registered defaults and are kept if a read fails.
                    int cycles = 10000; DA.GetData(2, ref cycles);
                    bool relative = true, slenderness = true;
                    DA.GetData(3, ref relative);
                    double force=0.001, moment=0.001; DA.GetData(4, ref force); DA.GetData(5, ref moment);
                    // rs stays an empty wrapper when no Result Store is connected, and rs.Value is
                    // passed as is.
                    GH_ResultsStore rs = new GH_ResultsStore();
                    DA.GetData(6, ref rs);
                    DA.GetData(7, ref slenderness);
                    // The stage argument is fixed at 0; the rest follow the input order, with
                    // force and moment residuals before the result store and the slenderness flag.
                    ZenviNia.Structure.StructLoads.StructTaskGsRelax st = new StructLoads.StructTaskGsRelax(id, name, 0, cycles, relative, force, moment, rs.Value, slenderness);
                    GH_AnalysisTask res = new GH_AnalysisTask(st);
                    DA.SetData(0, res); pelnoVan.allocateAnalysisTask(st); mExistData.Add(st.ID);
                }
            }
        }
        public override Guid ComponentGuid { get { return new Guid("{c6fd9267-4bb5-4fde-b5e1-65c8a7a3f359}"); } }
        protected override System.Drawing.Bitmap Icon { get { return (Properties.Resources.TributoryLoad); } }
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseAnalysisTask(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
    }

    /// <summary>
    /// Builds a P-Delta StructTaskGss that carries a buckling option and an exclude string.
    /// </summary>
    public class ggAnalysisPDelta : valroLixComp
    {
        public ggAnalysisPDelta() : base(valroLix.mPref + "Analysis PDelta", "ggSAPD", "Create Analysis PDelta", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddIntegerParameter("ID", "I", "ID", GH_ParamAccess.item, 0);
            pManager.AddGenericParameter("Analysis Stage", "S", "Analysis Stage", GH_ParamAccess.item);
            pManager.AddTextParameter("Prestress Case", "P", "Prestress Case", GH_ParamAccess.item, "");
            pManager.AddGenericParameter("Solver Params", "P", "Solver Params", GH_ParamAccess.item);
            // The BUCKLINGOPT names feed both the description text of the Buckling input and
            // valroLixBasic.setIntParameterWithEnum for pManager[5], the input registered on the
            // next line.
            string[] nms = Enum.GetNames(typeof(StructTaskGss.StructTaskInfoBuckling.BUCKLINGOPT));
            pManager.AddIntegerParameter("Buckling", "B", "Buckling " + valroLixBasic.summarizeEnum(nms), GH_ParamAccess.item,0);
            valroLixBasic.setIntParameterWithEnum(pManager[5] as Param_Integer, nms);
            pManager.AddTextParameter("Exclude", "E", "Exclude", GH_ParamAccess.item, "");
            // Every input after ID is optional; stage, prestress, solver params, buckling and
            // exclude fall back to the locals' initial values.
            pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("StructTask", "T", "Struct PDelta Task", GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "",prestress="";
            if (DA.GetData(0, ref name))
            { 
                int id = 0;
                if (DA.GetData(1, ref id))
                {
                    int stageid = 0, buckling=0; 
                    GH_StructStage ss = null;
                    if (DA.GetData(2, ref ss))
                    {
                        stageid = ss.Value.ID;
                    }
                    DA.GetData(3, ref prestress);
                    GH_SolveParam sp = new GH_SolveParam();
                    DA.GetData(4, ref sp);
                    string exclude = "";
                    // b stays STANDARD unless input 5 yields an integer, which is then cast
                    // directly to BUCKLINGOPT.
                    BUCKLINGOPT b = BUCKLINGOPT.STANDARD;
                    if (DA.GetData(5, ref buckling))
                    {
                        try
                        {
                            b = (BUCKLINGOPT)buckling;
                        }
                        catch (Exception) { }
                    }
                    DA.GetData(6, ref exclude);
                    // This overload takes the buckling option and exclude string after the solver
                    // params, unlike the static component's overloads.
                    ZenviNia.Structure.StructLoads.StructTaskGss st = new StructLoads.StructTaskGss(id, name, stageid, prestress, sp.Value, b, exclude);
                    GH_AnalysisTask res = new GH_AnalysisTask(st);
                    DA.SetData(0, res); pelnoVan.allocateAnalysisTask(st); mExistData.Add(st.ID);
                }
            }
        }
        public override Guid ComponentGuid { get { return new Guid("{801A4B03-7A61-490E-BCD0-0220D8B5F80E}"); } }
        protected override System.Drawing.Bitmap Icon { get { return (Properties.Resources.TributoryLoad); } }
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseAnalysisTask(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
    }

    /// <summary>
    /// Builds a modal buckling StructTaskGss and one analysis case per requested mode, outputting
    /// both the task and the case list.
    /// </summary>
    public class ggAnalysisModalBuckling : valroLixComp
    {
        public ggAnalysisModalBuckling() : base(valroLix.mPref + "AnalysisModalBuckling", "ggMBA", "Create Modal Buckling Analysis", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddIntegerParameter("ID", "I", "ID", GH_ParamAccess.item, 0);
            pManager.AddGenericParameter("Analysis Stage", "S", "Analysis Stage", GH_ParamAccess.item);
            pManager.AddIntegerParameter("NumModes", "N", "Number of Nodes", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Shift", "S", "Shift", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("LowerCutOff", "L", "Lower Factor Cut Off", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("UpperCutOff", "U", "Upper Factor Cut Off", GH_ParamAccess.item, 0);
            pManager.AddGenericParameter("Result Case", "R", "Result Case", GH_ParamAccess.item);
            pManager.AddIntegerParameter("MaxIterations", "M", "Maximum number of Iterations", GH_ParamAccess.item, 128);
            pManager.AddNumberParameter("ConvergenceTol", "C", "Convergence Tolerance", GH_ParamAccess.item, 1E-10);
            pManager[2].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("ModalBucklingTask", "T", "Modal Buckling Task", GH_ParamAccess.item);
            pManager.AddGenericParameter("ModalBucklingCases", "C", "Modal Buckling Task", GH_ParamAccess.list);
        }
        /// <summary>
        /// IDs of the per-mode analysis cases allocated by SolveInstance; ClearData releases them
        /// alongside the task IDs in mExistData.
        /// </summary>
        List<int> mCases = new List<int>();
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            if (DA.GetData(0, ref name))
            {
                int id = 0, stage = 0, num = 1, iterations = 128;
                if (DA.GetData(1, ref id))
                {
                    GH_StructStage sg = null;
                    if (DA.GetData(2, ref sg))
                    {
                        stage = sg.Value.ID;
                    }
                    DA.GetData(3, ref num);
                    double shift = 0, cutoffLower = 0, cutoffUpper = 0;
                    double convTol = 1E-10;
                    DA.GetData(4, ref shift);
                    DA.GetData(5, ref cutoffLower);
                    DA.GetData(6, ref cutoffUpper);
                    IGH_PDeltaCaseCandidate pd = null;
                    // The Result Case input is required; without it neither the task nor any mode
                    // case is created. Its CaseDescription becomes the prestress string for the
                    // task.
                    if(DA.GetData(7,ref pd))
                    {
                        string prestress = pd.CaseDescription;
                        DA.GetData(8, ref iterations);
                        DA.GetData(9, ref convTol);

                        // Arguments follow input order except that the prestress string comes
                        // before the iteration count and convergence tolerance.
                        ZenviNia.Structure.StructLoads.StructTaskGss st = new StructLoads.StructTaskGss(id, name, stage,num,shift,cutoffLower,cutoffUpper,prestress,iterations,convTol);
                        GH_AnalysisTaskModalBuckling res = new GH_AnalysisTaskModalBuckling(st);
                        DA.SetData(0, res); pelnoVan.allocateAnalysisTask(st); mExistData.Add(st.ID);
                        // The list capacity is the requested mode count, so it holds exactly the
                        // cases added below.
                        List<GH_AnalysisCase> cs = new List<GH_AnalysisCase>(num);
                        // One case per mode, numbered from 1; for num = 3 this yields cases M1, M2
                        // and M3, and for num = 0 the output list is empty.
                        for(int m =1;m<=num;m++)
                        {
                            string uniqName = "M" + m.ToString();
                            // The case is created with ID -1 and linked to its task through st.ID;
                            // for m = 2 the title is "Buckling : Mode 2" and the unique name is
                            // "M2".
                            ZenviNia.Structure.StructLoads.StructAnalysisCase sac = new StructAnalysisCase(-1, "Buckling : Mode " + m.ToString(), st.ID, uniqName);
                            GH_AnalysisCase guc = new GH_AnalysisCase(sac);
                            cs.Add(guc);
                            pelnoVan.allocateAnalysisCase(sac);
                            // sac.ID is read after pelnoVan.allocateAnalysisCase has run, and that
                            // value is what ClearData later releases.
                            mCases.Add(sac.ID);
                        }
                        DA.SetDataList(1, cs);
                    }
                }
            }
        }
        public override Guid ComponentGuid { get { return new Guid("{1146F6A1-09AB-4C2C-8287-290FF1CE8480}"); } }
        protected override System.Drawing.Bitmap Icon { get { return (Properties.Resources.TributoryLoad); } }
        /// <summary>
        /// Releases tasks first, then the per-mode cases, before base.ClearData; both lists are
        /// emptied so IDs are not released twice.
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

    /// <summary>
    /// Builds a modal StructTaskGss from mode count, iteration, start mode and frequency cutoff
    /// inputs, unpacked modal options and a result selection.
    /// </summary>
    public class ggAnalysisModal : valroLixComp
    {
        public ggAnalysisModal() : base(valroLix.mPref + "Analysis Modal", "ggMA", "Create Analysis Modal", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddIntegerParameter("ID", "I", "ID", GH_ParamAccess.item, 0);
            pManager.AddGenericParameter("Analysis Stage", "S", "Analysis Stage, not implemented yet, request to Alex", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Number of Modes", "M", "Number of Modes", GH_ParamAccess.item, 1);
            pManager.AddIntegerParameter("Number of Iterations", "N", "Number of Iterations", GH_ParamAccess.item, 128);
            pManager.AddIntegerParameter("Start Mode", "S", "Start Mode", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Lower Frequency Cutoff", "L", "Lower Frequency Cutoff", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Higher Frequency Cutoff", "H", "Higher Frequency Cutoff", GH_ParamAccess.item, 0);
            pManager.AddGenericParameter("Modal Solver Options", "O", "Modal Solver Options", GH_ParamAccess.item);
            pManager.AddGenericParameter("Solver Params", "P", "Solver Params", GH_ParamAccess.item);
            pManager.AddGenericParameter("Result Store", "R", "Results Store", GH_ParamAccess.item);

            // Stage, modal options, solver params and result store are optional; the mode,
            // iteration, start and cutoff inputs rely on their defaults.
            pManager[2].Optional = pManager[8].Optional = pManager[9].Optional = pManager[10].Optional = true;



        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Struct Modal Task", "T", "Struct Modal Task", GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Inputs are read into Goo wrappers, so the task constructor uses their .Value
            // properties.
            GH_String name = null;
            if (DA.GetData(0, ref name))
            {
                GH_Integer id = null;
                if (DA.GetData(1, ref id))
                {
                    // Defaults match the registered ones: 1 mode, 128 iterations, start mode 1.
                    GH_Integer number = new GH_Integer(1), iterations = new GH_Integer(128), start = new GH_Integer(1);
                    DA.GetData(3, ref number); DA.GetData(4, ref iterations); DA.GetData(5, ref start);
                    GH_Number lc = new GH_Number(0.0), hc = new GH_Number(0.0);
                    DA.GetData(6, ref lc);
                    DA.GetData(7, ref hc);
                    // A default AnalysisModalOptions is used when input 8 is empty; every field of
                    // it is unpacked into the constructor below.
                    GH_AnalysisModalOptions mos = new GH_AnalysisModalOptions(new AnalysisModalOptions());
                    DA.GetData(8, ref mos);
                    GH_SolveParam sp = new GH_SolveParam();
                    DA.GetData(9, ref sp);
                    // The stage argument is fixed at 0, so a connected Analysis Stage has no
                    // effect on the task.
                    ZenviNia.Structure.StructLoads.StructTaskGss st = new StructLoads.StructTaskGss(id.Value, name.Value, 0, number.Value, iterations.Value, start.Value,
                        lc.Value, hc.Value, mos.Value.mRstrnt, mos.Value.mMass, mos.Value.mMassScl, mos.Value.mMassCase, mos.Value.mDir, mos.Value.mCaseScl,
                        mos.Value.mSP, mos.Value.mMP, mos.Value.mSturm, mos.Value.mIgnore, mos.Value.mNormDisp, mos.Value.mNormScl, mos.Value.mJacobi);
                    // Default result selection used when no Result Store is connected; the flags
                    // are positional, so their order must match the Result constructor.
                    Result res = new Result(true, true, true, false, false, true, false, false, false, true, true, false, false, false);
                    GH_ResultsStore rs = new GH_ResultsStore();
                    if (DA.GetData(10, ref rs))
                    {
                        res = rs.Value;
                    }
                        // The result selection is assigned after construction, so the task passed
                        // to allocateAnalysisTask already carries it.
                        st.mResult = res;
                    GH_AnalysisTaskModal gha = new GH_AnalysisTaskModal(st);
                    DA.SetData(0, gha); pelnoVan.allocateAnalysisTask(st); mExistData.Add(st.ID);
                }
            }
        }
        public override Guid ComponentGuid { get { return new Guid("{F3E73204-1473-4F1C-B1BB-E8157857F46E}"); } }
        protected override System.Drawing.Bitmap Icon { get { return (Properties.Resources.TributoryLoad); } }
        /// <summary>
        /// Releases this component's modal task IDs before Grasshopper clears its output data.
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
