/*
 * Two hidden Grasshopper components that run form finding through pelnoVan.formFind and output the
 * resulting node points. Each reads the New Model and Close Model flags and one task, builds a
 * BakeOptions from the document settings, and makes one formFind call. An exception is shown as a
 * runtime error and is also copied to the clipboard. ggFormFindingSS2_OBSOLETE also passes further
 * task IDs and result extracts, and outputs the loads and result rows found in its lists after the
 * call. ggFormFindingSS_OBSOLETE passes empty lists and outputs only points. Both classes share a
 * name and nickname, so only their GUIDs tell them apart.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using ZenviNia.Structure;
using GH_IO.Serialization;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Form-finding component with extra analysis tasks and result queries. Its outputs are the
    /// node points, the loads left in the load list and the converted result rows.
    /// </summary>
    public class ggFormFindingSS2_OBSOLETE : valroLixSolveBase
    {
        public ggFormFindingSS2_OBSOLETE()
          : base(valroLix.mPref + "FormFinding", "ggFF", "Form Finding",
            valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        {
        }
        /// <summary>
        /// Hidden exposure keeps the component off the toolbar, while definitions that already
        /// contain it still load.
        /// </summary>
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.hidden; }
        }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("New Model", "N", "New Model", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Close Model", "C", "Close Model", GH_ParamAccess.item, true);
            pManager.AddGenericParameter("Form Finding Task", "F", "Form Finding Tasks", GH_ParamAccess.item);
            pManager.AddGenericParameter("Structural Analysis Tasks", "T", "Structural Analysis Tasks", GH_ParamAccess.list);
            pManager.AddGenericParameter("Result Queries", "Q", "Result Queries", GH_ParamAccess.list);
            // Inputs 3 and 4 are flattened, so every task and extract in a tree reaches a single
            // SolveInstance call as one list. Both inputs are optional, so an unconnected input
            // just yields an empty list.
            pManager[3].DataMapping = pManager[4].DataMapping = GH_DataMapping.Flatten;
            pManager[3].Optional = pManager[4].Optional = true;
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.Register_PointParam("Form Found Node Locations", "F", "Form Found Node Locations in array by node number, Unset Points in empty locations.");
            pManager.AddGenericParameter("Form Found Prestress Actions", "P", "Form Found Prestress Actions", GH_ParamAccess.list);
            pManager.AddGenericParameter("Results", "R", "Results", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool newModel = true;
            bool closeModel = true;
            DA.GetData(0, ref newModel);
            DA.GetData(1, ref closeModel);

            // Input 2 has no default and is not optional. Without a task the method returns before
            // any settings or model work, and all outputs stay empty.
            GH_AnalysisTask gh_AnalysisTask = null;
            int taskid = 0;
            if (DA.GetData(2, ref gh_AnalysisTask))
            {
                taskid = gh_AnalysisTask.Value.ID;
            }
            else
            {
                return;
            }

            List<int> taskids = new List<int>();
            List<GH_AnalysisTask> gha_tasks = new List<GH_AnalysisTask>();

            // GetDataList returns false when nothing was collected, and taskids then stays empty.
            // Otherwise each task is reduced to its ID, so tasks with IDs 2 and 5 give [2, 5].
            if (DA.GetDataList(3, gha_tasks))
            {
                taskids.Clear();
                taskids = gha_tasks.ConvertAll(x => x.Value.ID);
            }
            List<GH_ResultsExtract> gha_ges = new List<GH_ResultsExtract>();
            DA.GetDataList(4, gha_ges);

            // loads and results start empty, so anything they hold after formFind came from that
            // call.
            List<ZenviNia.Structure.StructLoads.StructLoad> loads = new List<ZenviNia.Structure.StructLoads.StructLoad>();
            List<List<object>> results = new List<List<object>>();
            try
            {
                mEnabled = true;
                // A new BakeOptions is built from the document settings and then given NewFile
                // from input N and a ComAuto for the configured version. The settings object
                // itself is not assigned to here.
                valroLixSettingsDocObject ggSettingsO = valroLixSettingsDocObject.EnsureSettings(this);
                StructureAnalysisModel.BakeOptions amo = new StructureAnalysisModel.BakeOptions(ggSettingsO.BakeOptions);
                amo.NewFile = newModel;
                amo.ComAuto = GSAComAuto.GetComAuto(ggSettingsO.BakeOptions.Version, true);
                List<Point3d> gh_nodes = pelnoVan.formFind(amo,
                    closeModel, taskid, loads, taskids, gha_ges.ConvertAll(x => x.Value), results);
                
                // Outputs 0 and 1 are set only when formFind produced items. Output 2 is set every
                // time, even when there are no result rows.
                if (gh_nodes.Count > 0)
                    DA.SetDataList(0, gh_nodes);
                    
                if (loads.Count > 0)
                    DA.SetDataList(1, loads.ConvertAll(x => new GH_StructLoad(x)));

                DA.SetDataList(2, GH_ResultsExtract.convert(results).FlattenData());

            }
            catch (Exception ex)
            {
                // The message and stack trace go both to the component's error balloon and to the
                // clipboard. Any outputs set before the throw remain set.
                string sMessage = ex.Message + " " + ex.StackTrace;
                base.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, sMessage);
                Clipboard.SetText(sMessage);
                return;
            }
        }

        /// <summary>
        /// Adds nothing beyond the base serialization.
        /// </summary>
        public override bool Write(GH_IWriter writer)
        {
            return base.Write(writer);
        }
        /// <summary>
        /// Grasshopper matches saved components by this GUID. Changing it would stop existing files
        /// from finding this class.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{9C3AAE90-0BC2-4e0c-88FC-3ACFA08D0A04}"); }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get { return valroLix.mBeamAtt; }
        }
    }
    /// <summary>
    /// Narrower variant that takes one task and outputs only node points.
    /// </summary>
    public class ggFormFindingSS_OBSOLETE : valroLixSolveBase
    {
        public ggFormFindingSS_OBSOLETE()
          : base(valroLix.mPref + "FormFinding", "ggFF", "Form Finding",
            valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        {
        }
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.hidden; }
        }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("New Model", "N", "New Model", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Close Model", "C", "Close Model", GH_ParamAccess.item, true);
            pManager.AddGenericParameter("Form Finding Task", "T", "Form Finding Tasks", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.Register_PointParam("Form Found Node Locations", "F", "Form Found Node Locations in array by node number, Unset Points in empty locations.");
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool newModel = true;
            bool closeModel = true;
            DA.GetData(0, ref newModel);
            DA.GetData(1, ref closeModel);

            GH_AnalysisTask gh_AnalysisTask = null;
            int taskid = 0;
            if (DA.GetData(2, ref gh_AnalysisTask))
            {
                taskid = gh_AnalysisTask.Value.ID;
            }
            else
            {
                return;
            }

            List<ZenviNia.Structure.StructLoads.StructLoad> loads = new List<ZenviNia.Structure.StructLoads.StructLoad>();

            try
            {
                // mEnabled is set before the call, so it is true even when formFind throws.
                mEnabled = true;
                valroLixSettingsDocObject ggSettingsO = valroLixSettingsDocObject.EnsureSettings(this);
                StructureAnalysisModel.BakeOptions amo = new StructureAnalysisModel.BakeOptions(ggSettingsO.BakeOptions);
                amo.NewFile = newModel;
                amo.ComAuto = GSAComAuto.GetComAuto(ggSettingsO.BakeOptions.Version, true);
                // Empty task-ID, extract and result lists are passed, and the loads list is never
                // read afterwards, so node points are the only output.
                List<Point3d> gh_nodes = pelnoVan.formFind(amo,
                    closeModel, taskid, loads, new List<int>(),new List<ZenviNia.Structure.Results.ResultsExtract>(), new List<List<object>>());

                if (gh_nodes.Count > 0)
                    DA.SetDataList(0, gh_nodes);
            }
            catch (Exception ex)
            {
                string sMessage = ex.Message + " " + ex.StackTrace;
                base.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, sMessage);
                Clipboard.SetText(sMessage);
                return;
            }
         }

        /// <summary>
        /// This GUID is the only thing that separates the class from ggFormFindingSS2_OBSOLETE,
        /// which has the same name and nickname.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{e2cb5ec1-a55d-45a0-ba85-f67c92df3899}"); }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get { return valroLix.mBeamAtt; }
        }
    }
}
