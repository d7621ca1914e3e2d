/*
 * Builds structural analysis objects for Grasshopper: modal analysis tasks, footfall analysis
 * tasks, and the modal solver option sets that feed them. The options components read their inputs
 * into an AnalysisModalOptions and output it wrapped in GH_AnalysisModalOptions. The modal task
 * component unpacks that wrapper field by field into a StructTaskGss. The footfall component takes
 * the wrapped modal task as its dynamic input and builds a StructTaskGsFootfall. Both task
 * components hand each new task to pelnoVan.allocateAnalysisTask and record its ID in mExistData,
 * and their ClearData releases those IDs before the data is dropped.
 */
using System;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Hidden component that turns a name, ID, mode and frequency settings, and an optional modal
    /// options object into a modal StructTaskGss, and keeps that task allocated in pelnoVan until
    /// the component's data is cleared.
    /// </summary>
    public class ggAnalysisModalSS_OBSOLETE : valroLixComp
    {
       public ggAnalysisModalSS_OBSOLETE()
          : base(valroLix.mPref + "Analysis Modal", "ggMA", "Create Analysis Modal", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
       {        
       }
       public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
       /// <summary>
       /// SolveInstance reads these inputs by index, so the order of the Add calls here fixes the
       /// index of each input there.
       /// </summary>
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
             // Only Analysis Stage, Modal Solver Options and Solver Params may be left
             // unconnected; the other inputs have registered defaults.
             pManager[2].Optional = pManager[8].Optional = pManager[9].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Struct Modal Task", "T", "Struct Modal Task", GH_ParamAccess.item);
        }
      
       protected override void SolveInstance(IGH_DataAccess DA)
       {
          // Name and ID are both required. Returning early leaves the output empty and allocates
          // no task, so nothing is added to mExistData on that pass.
          GH_String ghstring = null;
          if (!DA.GetData(0, ref ghstring))
             return;
          GH_Integer ghid = null;
          if (!DA.GetData(1, ref ghid))
             return;
          // These values match the registered input defaults and are kept whenever the matching
          // read fails.
          GH_Integer ghModes = new GH_Integer(1);
          GH_Integer ghIterations = new GH_Integer(128);
          GH_Integer ghStartMode = new GH_Integer(1);
          DA.GetData(3, ref ghModes);
          DA.GetData(4, ref ghIterations);
          DA.GetData(5, ref ghStartMode);
          GH_Number ghLowFreqCutOff = new GH_Number(0);
          GH_Number ghHighFreqCutOff = new GH_Number(0);
          DA.GetData(6, ref ghLowFreqCutOff);
          DA.GetData(7, ref ghHighFreqCutOff);
          // When no options are connected, the task is built from a default-constructed
          // AnalysisModalOptions, so every option field below is still read from a real object.
          GH_AnalysisModalOptions ghMO = new GH_AnalysisModalOptions(new AnalysisModalOptions());
          DA.GetData(8, ref ghMO);
          // The solver parameter input is read into this variable, but it is not passed to the
          // task constructor below.
          GH_SolveParam ghsolParam = new GH_SolveParam();
          DA.GetData(9, ref ghsolParam);
          // The options are unpacked one field at a time into the constructor in a fixed order, so
          // adding a field to AnalysisModalOptions needs a matching argument here. The task's
          // mResult is then set to a Result built from fourteen fixed flags.
          StructTaskGss mst = new StructTaskGss(ghid.Value, ghstring.Value, 0, ghModes.Value, ghIterations.Value, ghStartMode.Value, ghLowFreqCutOff.Value, ghHighFreqCutOff.Value, ghMO.Value.mRstrnt, ghMO.Value.mMass, ghMO.Value.mMassScl, ghMO.Value.mMassCase, ghMO.Value.mDir, ghMO.Value.mCaseScl, ghMO.Value.mSP, ghMO.Value.mMP, ghMO.Value.mSturm, ghMO.Value.mIgnore, ghMO.Value.mNormDisp, ghMO.Value.mNormScl, ghMO.Value.mJacobi)
          {
             mResult = new Result(true, true, true, false, false, true, false, false, false, true, true, false, false, false)
          };
          // The output is wrapped as GH_AnalysisTaskModal, which is the type the footfall
          // component reads from its Dynamic Task input.
          GH_AnalysisTaskModal ghat = new GH_AnalysisTaskModal(mst);
          DA.SetData(0, ghat);
          // Registration comes after construction, so the ID recorded on the next line is the one
          // the StructTaskGss ends up with.
          pelnoVan.allocateAnalysisTask(mst);
          mExistData.Add(mst.ID);
       }
       public override Guid ComponentGuid { get { return new Guid("{A2EB9EB3-4915-496e-B38F-8884C0733242}"); } }
       protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.TributoryLoad; } }
       /// <summary>
       /// Releases every task ID this component registered, then empties the list so a second call
       /// does not release the same IDs again, and only then lets the base class clear its data.
       /// </summary>
       public override void ClearData()
        {
            for (int a=0; a < mExistData.Count; a++)
                pelnoVan.releaseAnalysisTask(mExistData[a]);
            mExistData.Clear();
            base.ClearData();
        }
        
    }
    /// <summary>
    /// Visible component that builds a modal options object from plain integer, number and boolean
    /// inputs. Integer inputs stand for enum values by position.
    /// </summary>
    public class ggAnalysisModalOptions : GH_Component
    {
       public ggAnalysisModalOptions()
          : base(valroLix.mPref + "Analysis Modal Options", "ggMA", "Create Analysis Modal Options", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
       {
       }
       public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
       /// <summary>
       /// Each enum is listed by name both in the input's description and through
       /// valroLixBasic.setIntParameterWithEnum. The indexes passed there (0, 1 and 4) must match
       /// the positions of the Add calls.
       /// </summary>
       protected override void RegisterInputParams(GH_InputParamManager pManager)
       {
          string[] enumNames = Enum.GetNames(typeof(StructTaskGss.StructTaskGssParam.RESTRAINT));
          pManager.AddIntegerParameter("Solver Restraint", "R", "Solver Restraint " + valroLixBasic.summarizeEnum(enumNames), GH_ParamAccess.item, 0);
          valroLixBasic.setIntParameterWithEnum(pManager[0] as Param_Integer, enumNames);

          // The mass option enum is the one nested in StructTaskInfoBuckling, even though the
          // result is used for modal options.
          enumNames = Enum.GetNames(typeof(StructTaskGss.StructTaskInfoBuckling.MASSOP));
          pManager.AddIntegerParameter("Mass Calculation Option", "M", "Mass Calculation Option " + valroLixBasic.summarizeEnum(enumNames), GH_ParamAccess.item, 1);
          valroLixBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, enumNames);

          pManager.AddNumberParameter("Mass Scale Factor", "S", "Mass Scale Factor", GH_ParamAccess.item, 1.0);
          pManager.AddGenericParameter("Mass Load Case", "C", "Mass Load Case", GH_ParamAccess.item);

          enumNames = Enum.GetNames(typeof(CARTAXIS));
          pManager.AddIntegerParameter("Load Case Mass Direction", "D", "Load Case Mass Direction " + valroLixBasic.summarizeEnum(enumNames), GH_ParamAccess.item, 2);
          valroLixBasic.setIntParameterWithEnum(pManager[4] as Param_Integer, enumNames);

          pManager.AddNumberParameter("Load Case Scale Factor", "F", "Load Case Scale Factor", GH_ParamAccess.item, 0);
          pManager.AddNumberParameter("Stiffness Proportion", "S", "Stiffness Proportion", GH_ParamAccess.item, 0.0);
          pManager.AddNumberParameter("Mass Proportion", "M", "Mass Proportion", GH_ParamAccess.item, 1.0);
          pManager.AddBooleanParameter("Sturm Sequence Check", "S", "Sturm Sequence Check", GH_ParamAccess.item, true);
          pManager.AddBooleanParameter("Ignore Element Offsets", "O", "Ignore Element Offsets", GH_ParamAccess.item, false);
          pManager.AddBooleanParameter("Normalize Displacements", "N", "Normalize Displacements, modal mass is normalized if false", GH_ParamAccess.item, true);
          pManager.AddNumberParameter("Scale factor Normalization", "S", "Scale factor Normalization", GH_ParamAccess.item, 1.0);
          pManager.AddIntegerParameter("Number of Jacobi Iterations", "J", "Number of Jacobi Iterations", GH_ParamAccess.item, 12);
          // Only the mass load case may be left unconnected. Every other input has a default
          // value.
          pManager[3].Optional = true;
       }
       protected override void RegisterOutputParams(GH_OutputParamManager pManager)
       {
          pManager.AddGenericParameter("Modal Options", "O", "Modal Task Options", GH_ParamAccess.item);
       }
       /// <summary>
       /// Each enum local starts at a default (FIXED, DIAG and Z), which is kept if the cast does
       /// not replace it.
       /// </summary>
       protected override void SolveInstance(IGH_DataAccess DA)
       {
          StructTaskGss.StructTaskGssParam.RESTRAINT restraint = StructTaskGss.StructTaskGssParam.RESTRAINT.FIXED;
          StructTaskGss.StructTaskInfoBuckling.MASSOP massOp = StructTaskGss.StructTaskInfoBuckling.MASSOP.DIAG;
          CARTAXIS directionOp = CARTAXIS.Z;
          // One enumIndex is reused for inputs 0, 1 and 4. If a read fails, the cast uses the
          // value left by the previous read. A C# cast from int to an enum does not check the
          // range, so an integer with no named member passes through as that number.
          int enumIndex = 0;
          DA.GetData(0, ref enumIndex);
          try
          {
             restraint = (StructTaskGss.StructTaskGssParam.RESTRAINT)enumIndex;
          }
          catch (Exception) { }
          DA.GetData(1, ref enumIndex);
          try
          {
             massOp = (StructTaskGss.StructTaskInfoBuckling.MASSOP)enumIndex;
          }
          catch (Exception) { }

          // dbllcScale and dblSP start at 1.0 here, while their inputs are registered with a
          // default of 0. The registered default is what normally arrives.
          double dblmassScale = 1.0;
          double dbllcScale = 1.0;
          double dblSP = 1.0;
          double dblMP = 1.0;
          double dblSNS = 1.0;
          // Mass scale is the only input whose failed read stops the solve, which leaves the
          // output empty.
          if (!DA.GetData(2, ref dblmassScale))
               return;
          string loadcase = "";
          IGH_Goo value = null;
          // A connected load case goo becomes the string "L" followed by its ID, so a case with ID
          // 5 gives "L5". Any other goo is turned into text with ToString, and an unconnected
          // input leaves the empty string.
          if (DA.GetData(3, ref value))
          {
              if (value is GH_LoadCase lcvalue)
                  loadcase = "L" + lcvalue.Value.ID;
              else
                  loadcase = value.ToString();
          }
          
          DA.GetData(4, ref enumIndex);
          try
          {
             directionOp = (CARTAXIS)enumIndex;
          }
          catch (Exception) { }

          DA.GetData(5, ref dbllcScale);
          DA.GetData(6, ref dblSP);
          DA.GetData(7, ref dblMP);

          bool sturmSequenceChk = true;
          bool ignoreOffsetElements = false;
          bool normalizedispchk = true;
          DA.GetData(8, ref sturmSequenceChk);
          DA.GetData(9, ref ignoreOffsetElements);
          DA.GetData(10, ref normalizedispchk);
          DA.GetData(11, ref dblSNS);
          int jacobiits = 12;
          DA.GetData(12, ref jacobiits);
          // The thirteen values go into the AnalysisModalOptions constructor in the same order as
          // the input indexes 0 to 12.
          var gt = new GH_AnalysisModalOptions(new AnalysisModalOptions(restraint, massOp, dblmassScale, loadcase,  directionOp, dbllcScale, dblSP, dblMP, sturmSequenceChk, ignoreOffsetElements, normalizedispchk, dblSNS, jacobiits));
          DA.SetData(0, gt);
       }
       public override Guid ComponentGuid { get { return new Guid("{F5D8B571-9615-48B8-99FE-08D827AED8DA}"); } }
       protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.TributoryLoad; } }
    }
    /// <summary>
    /// Hidden options component that uses dedicated parameter types for the restraint, mass option
    /// and axis instead of integer selectors. It outputs the same GH_AnalysisModalOptions type.
    /// </summary>
    public class ggAnalysisModalOptionsSS_OBSOLETE : GH_Component
    {
       public ggAnalysisModalOptionsSS_OBSOLETE()
          : base(valroLix.mPref + "Analysis Modal Options", "ggMA", "Create Analysis Modal Options", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
       {
       }
       public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
       /// <summary>
       /// Each custom parameter gets a default-constructed goo as persistent data, so it still
       /// holds a value when nothing is wired in.
       /// </summary>
       protected override void RegisterInputParams(GH_InputParamManager pManager)
       {
          ParamSolveRestraint p0 = new ParamSolveRestraint();
          p0.SetPersistentData(new GH_StructSolveRestraint());
          pManager.AddParameter(p0, "Solver Restraint", "R", "Solver Restraint", GH_ParamAccess.item);
          ParamSolveMassOpt p1 = new ParamSolveMassOpt();
          p1.SetPersistentData(new GH_StructSolveMassOpt());
          pManager.AddParameter(p1, "Mass Calculation Option", "M", "Mass Calculation Option", GH_ParamAccess.item);
          pManager.AddNumberParameter("Mass Scale Factor", "S", "Mass Scale Factor", GH_ParamAccess.item, 1.0);
          // Here the mass load case is plain text with an empty default, passed on as is with no
          // "L" prefix added.
          pManager.AddTextParameter("Mass Load Case", "C", "Mass Load Case", GH_ParamAccess.item, "");
          ParamAxis p2 = new ParamAxis();
          p2.SetPersistentData(new GH_CartAxis());
          pManager.AddParameter(p2, "Load Case Mass Direction", "D", "Load Case Mass Direction", GH_ParamAccess.item);
          // In this version the load case scale and stiffness proportion default to 1.0.
          pManager.AddNumberParameter("Load Case Scale Factor", "F", "Load Case Scale Factor", GH_ParamAccess.item, 1.0);
          pManager.AddNumberParameter("Stiffness Proportion", "S", "Stiffness Proportion", GH_ParamAccess.item, 1.0);
          pManager.AddNumberParameter("Mass Proportion", "M", "Mass Proportion", GH_ParamAccess.item, 1.0);
          pManager.AddBooleanParameter("Sturm Sequence Check", "S", "Sturm Sequence Check", GH_ParamAccess.item, true);
          pManager.AddBooleanParameter("Ignore Element Offsets", "O", "Ignore Element Offsets", GH_ParamAccess.item, false);
          pManager.AddBooleanParameter("Normalize Displacements", "N", "Normalize Displacements, modal mass is normalized if false", GH_ParamAccess.item, true);
          pManager.AddNumberParameter("Scale factor Normalization", "S", "Scale factor Normalization", GH_ParamAccess.item, 1.0);
          pManager.AddIntegerParameter("Number of Jacobi Iterations", "J", "Number of Jacobi Iterations", GH_ParamAccess.item, 12);
       }
       protected override void RegisterOutputParams(GH_OutputParamManager pManager)
       {
          pManager.AddGenericParameter("Modal Options", "O", "Modal Task Options", GH_ParamAccess.item);
       }
       /// <summary>
       /// Restraint, mass option and mass scale are required, and a failed read of any of them
       /// returns with no output. The remaining inputs fall back to the local defaults.
       /// </summary>
       protected override void SolveInstance(IGH_DataAccess DA)
       {
          GH_StructSolveRestraint ghrstrnt = new GH_StructSolveRestraint();
          if (!DA.GetData(0, ref ghrstrnt))
             return;
          GH_StructSolveMassOpt ghMassOpt = new GH_StructSolveMassOpt();
          if (!DA.GetData(1, ref ghMassOpt))
             return;
          double dblmassScale = 1.0;
          if (!DA.GetData(2, ref dblmassScale))
             return;
          string loadcase = "";
          DA.GetData(3, ref loadcase);
          GH_CartAxis ghDir = new GH_CartAxis();
          DA.GetData(4, ref ghDir);
          double dbllcScale = 1.0;
          DA.GetData(5, ref dbllcScale);
          double dblSP = 1.0;
          double dblMP = 1.0;
          DA.GetData(6, ref dblSP);
          DA.GetData(7, ref dblMP);
          bool sturmSequenceChk = true;
          bool ignoreOffsetElements = false;
          bool normalizedispchk = true;
          DA.GetData(8, ref sturmSequenceChk);
          DA.GetData(9, ref ignoreOffsetElements);
          DA.GetData(10, ref normalizedispchk);
          double dblSNS = 1.0;
          DA.GetData(11, ref dblSNS);
          int jacobiits = 12;
          DA.GetData(12, ref jacobiits);
          // The .Value of each wrapper is passed straight in, so the wrappers' default
          // constructors decide what a default option means.
          GH_AnalysisModalOptions gt = new GH_AnalysisModalOptions(new AnalysisModalOptions(ghrstrnt.Value, ghMassOpt.Value, dblmassScale, loadcase, ghDir.Value, dbllcScale, dblSP, dblMP, sturmSequenceChk, ignoreOffsetElements, normalizedispchk, dblSNS, jacobiits));
          DA.SetData(0, gt);

       }
       public override Guid ComponentGuid { get { return new Guid("{0BA2FD98-B588-496d-9D79-AEC9AB8B36A6}"); } }
       protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.TributoryLoad; } }
    }
   /// <summary>
   /// Component that builds a footfall analysis task on top of a modal task, registers it with
   /// pelnoVan, and releases it through ClearData in the same way as the modal task component.
   /// </summary>
   public class ggAnalysisFootfall : valroLixComp
   {
      public ggAnalysisFootfall()
         : base(valroLix.mPref + "Analysis Footfall", "ggFA", "Create Analysis Footfall", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
      {
      }
      public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
      /// <summary>
      /// The integer parameters at indexes 6, 14, 15 and 16 are tied to their enums by position, so
      /// the order of the Add calls here must stay in step with those indexes and with
      /// SolveInstance.
      /// </summary>
      protected override void RegisterInputParams(GH_InputParamManager pManager)
      {
         pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
         pManager.AddIntegerParameter("ID", "I", "Lowest Acceptable ID", GH_ParamAccess.item, 0);
         pManager.AddGenericParameter("Analysis Stage", "S", "Analysis Stage, not implemented yet, request to Alex", GH_ParamAccess.item);
         pManager.AddGenericParameter("Dynamic Task", "D", "Dynamic Task", GH_ParamAccess.item);
         pManager.AddGenericParameter("Excited Nodes", "E", "Optional Structural List of Excited Nodes (Defaults to all if not Self excited)", GH_ParamAccess.item);
         pManager.AddGenericParameter("Response Nodes", "R", "Response Nodes", GH_ParamAccess.item);
         string[] enumNames = Enum.GetNames(typeof(StructTaskGsFootfall.DAMPING));
         pManager.AddIntegerParameter("Damping Type", "D", "Damping Type" + valroLixBasic.summarizeEnum(enumNames), GH_ParamAccess.item, 0);
         valroLixBasic.setIntParameterWithEnum(pManager[6] as Param_Integer, enumNames);
         pManager.AddGenericParameter("Damping Table", "T", "Damping Table, not implemented yet, request to Alex", GH_ParamAccess.item);
         pManager.AddNumberParameter("Damping", "D", "percentage of critical damping ratio, e.g. 3.0 represents 3.0%", GH_ParamAccess.item, 3.0);
         pManager.AddIntegerParameter("Number of Steps", "S", "Number of Steps", GH_ParamAccess.item, 100);
         pManager.AddNumberParameter("Walker Mass", "M", "Walker Mass (kg)", GH_ParamAccess.item, 76.0);
         pManager.AddNumberParameter("Lower Frequency Cutoff", "L", "The lowest walking frequency to be considered", GH_ParamAccess.item, 1);
         pManager.AddNumberParameter("Higher Frequency Cutoff", "H", "The highest walking frequency to be considered", GH_ParamAccess.item, 3.5);
         pManager.AddIntegerParameter("Frequency Weighting", "W", "Frequency weighting curve to be used, -1 is standard Wb, -2 is standard Wd, -3 is standard Wg, 1, 2, 3 ... are used defined frequency weighting curve", GH_ParamAccess.item, -1);
         enumNames = Enum.GetNames(typeof(CARTAXIS));
         pManager.AddIntegerParameter("Direction", "D", "Response Direction" + valroLixBasic.summarizeEnum(enumNames), GH_ParamAccess.item, 2);
         valroLixBasic.setIntParameterWithEnum(pManager[14] as Param_Integer, enumNames);

         enumNames = Enum.GetNames(typeof(StructTaskGsFootfall.WAKLINGMETHOD));
         pManager.AddIntegerParameter("Walking Method", "W", "Walking Method" + valroLixBasic.summarizeEnum(enumNames) + "**Note: Not all Methods avaliable in all GSA Versions.", GH_ParamAccess.item, 1);
         valroLixBasic.setIntParameterWithEnum(pManager[15] as Param_Integer, enumNames);

         enumNames = Enum.GetNames(typeof(StructTaskGsFootfall.EXCITATIONMETHOD));
         pManager.AddIntegerParameter("Excitation Method", "E", "Excitation Method" + valroLixBasic.summarizeEnum(enumNames), GH_ParamAccess.item, 0);
         valroLixBasic.setIntParameterWithEnum(pManager[16] as Param_Integer, enumNames);
         pManager.AddGenericParameter("Result Store", "R", "Results Store", GH_ParamAccess.item);

         // Analysis Stage, Excited Nodes, Response Nodes, Damping Table and Result Store are
         // optional. Name, ID and Dynamic Task are required by SolveInstance.
         pManager[2].Optional = pManager[4].Optional = pManager[5].Optional = pManager[7].Optional = pManager[17].Optional = true;
      }
      protected override void RegisterOutputParams(GH_OutputParamManager pManager)
      {
         pManager.AddGenericParameter("Footfall Task", "T", "Footfall Task", GH_ParamAccess.item);
      }
      protected override void SolveInstance(IGH_DataAccess DA)
      {
         // Name, ID and the dynamic task are required. A failed read of any one returns before a
         // task is built or allocated.
         string Name = null;
         if (!DA.GetData(0, ref Name))
            return;
         int id = 1;
         if (!DA.GetData(1, ref id))
            return;        
         // The dynamic task input must hold a GH_AnalysisTaskModal, such as the output of the
         // modal task component, or the read fails and the solve stops.
         GH_AnalysisTaskModal gh_ModalTask = null;
         if (!DA.GetData(3, ref gh_ModalTask))
            return;
         GH_List gh_List = null;
         GH_List gh_ListResp = null;
         StructList exciteList = null;
         StructList responseList = null;
         // A node list is kept only if its wrapped value is a StructList. Anything else becomes
         // null, the same as an unconnected input.
         if (DA.GetData(4, ref gh_List))
            exciteList = gh_List.Value as StructList;
         if (DA.GetData(5, ref gh_ListResp))
            responseList = gh_ListResp.Value as StructList;

         // intval is shared by the four enum inputs, but each cast sits inside its own successful
         // read, so a failed read keeps that enum's default instead of an earlier value.
         int intval = 0;
         StructTaskGsFootfall.DAMPING dampType = StructTaskGsFootfall.DAMPING.Corrected;
         if (DA.GetData(6, ref intval))
         {
            try
            {
               dampType = (StructTaskGsFootfall.DAMPING)intval;
            }
            catch (Exception) { }
         }
         // Damping is a percentage of critical damping (3 means 3%). These defaults match the
         // registered ones and are kept if a read fails.
         double dVal = 3;
         double dMass = 76;
         double dFL = 1;
         double dFH = 3.5;
         DA.GetData(8, ref dVal);
         int steps = 100;
         DA.GetData(9, ref steps);
         DA.GetData(10, ref dMass);
         DA.GetData(11, ref dFL);
         DA.GetData(12, ref dFH);
         // The weighting index is passed on unchanged. Negative values pick the standard curves
         // named in the input's description, and positive values pick user-defined curves.
         int iWeight = -1;
         DA.GetData(13, ref iWeight);
         CARTAXIS cDir = CARTAXIS.Z;
         if (DA.GetData(14, ref intval))
         {
            try
            {
               cDir = (CARTAXIS)intval;
            }
            catch (Exception) { }
         }
         StructTaskGsFootfall.WAKLINGMETHOD wlMethod = StructTaskGsFootfall.WAKLINGMETHOD.SPAN;
         if (DA.GetData(15, ref intval))
         {
            try
            {
               wlMethod = (StructTaskGsFootfall.WAKLINGMETHOD)intval;
            }
            catch (Exception) { }
         }
         StructTaskGsFootfall.EXCITATIONMETHOD exMethod = StructTaskGsFootfall.EXCITATIONMETHOD.RESPONSE;
         if (DA.GetData(16, ref intval))
         {
            try
            {
               exMethod = (StructTaskGsFootfall.EXCITATIONMETHOD)intval;
            }
            catch (Exception) { }
         }
         // The results store is optional, and rs stays null when it is not supplied.
         Result rs = null;
         GH_ResultsStore gh_rs = null;
         if (DA.GetData(17, ref gh_rs))
            rs = gh_rs.Value;            
         // The modal task is passed in as its wrapped Value, and the arguments follow the input
         // order apart from the fixed 0 and -1.
         StructTaskGsFootfall ggFootfall_ = new StructTaskGsFootfall(id, Name, 0, gh_ModalTask.Value, exciteList, responseList, dampType, -1, dVal, steps, dMass, dFL, dFH, iWeight, cDir, wlMethod, exMethod, rs);
         GH_AnalysisTask gh_FootTask = new GH_AnalysisTask(ggFootfall_);
         DA.SetData(0, gh_FootTask);
         // Allocation happens after construction so that the ID recorded in mExistData is the
         // task's own ID.
         pelnoVan.allocateAnalysisTask(ggFootfall_);
         mExistData.Add(ggFootfall_.ID);
      }
      public override Guid ComponentGuid { get { return new Guid("{868D407B-8F53-4508-8404-20B33C29DAD6}"); } }
      protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.TributoryLoad; } }

      /// <summary>
      /// Releases each recorded footfall task ID, clears the list so no ID is released twice, and
      /// then runs the base clearing.
      /// </summary>
      public override void ClearData()
      {
         for (int a = 0; a < mExistData.Count; a++)
            pelnoVan.releaseAnalysisTask(mExistData[a]);
         mExistData.Clear();
         base.ClearData();
      }
   }
}
