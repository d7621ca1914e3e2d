/*
 * Hidden solver component that sends the model, runs optional GWA command lists before and after
 * solving, and returns their text results plus form-found node points. SolveInstance reads three
 * flags, the two command lists, the task IDs and the node IDs. It then makes one pelnoVan.solve
 * call with a BakeOptions built from the document settings. On success it wraps each returned
 * string as a GH_String. On failure it shows an error with troubleshooting advice and sets no
 * outputs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using System.Linq;
using Rhino.Geometry;
using GH_IO.Serialization;
using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
    public class ggSolveManual : valroLixSolveBase
    {
        public ggSolveManual()
          : base(valroLix.mPref + "Solve", "ggSM", "Solver with opportunity to add additional features. This component will execute Structural Analysis solution process and query results.  Advisable to have only one solver component per model and manage result extraction using list access in Grasshopper.", valroLix.mGHCat,  valroLix.mGHSubCat + "Solver")
        {
        }
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.hidden; }
        }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Send Model Data", "M", "Send Model Data", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("New Model", "N", "New Model", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Close Model", "C", "Close Model", GH_ParamAccess.item, true);
            pManager.AddTextParameter("PreSolve GWA Commands", "P", "Presolve GWA Commands", GH_ParamAccess.list);
            pManager.AddGenericParameter("Structural Analysis Tasks", "T", "Structural Analysis Tasks", GH_ParamAccess.list);
            pManager.AddTextParameter("PostSolve GWA Commands (Results)", "R", "PostSolve GWA Commands (Results)", GH_ParamAccess.list);
            pManager.AddIntegerParameter("Node Locations", "N", "Node Locations resulting from form finding", GH_ParamAccess.list);
            // Inputs 3 to 6 are all optional, so only the three flags are needed to run, and each
            // flag defaults to true. Input 6 is flattened so that node IDs from every branch
            // arrive together.
            IGH_Param gh_param3 = pManager[3], gh_param4 = pManager[4];
            pManager[5].Optional = pManager[6].Optional = true;
            gh_param4.Optional = gh_param3.Optional = true;
            pManager[6].DataMapping = GH_DataMapping.Flatten;

        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("PreSolve GWA Command Results", "P", "PreSolve GWA Command Results", GH_ParamAccess.list);
            pManager.AddTextParameter("PostSolve GWA Command Results", "R", "PostSolve GWA Command Results", GH_ParamAccess.list);
            pManager.Register_PointParam("Form Found Node Locations", "F", "Form Found Node Locations", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool newModel = true;
            bool closeModel = true;
            bool ss_modelData = true;
            DA.GetData(0, ref ss_modelData);
            DA.GetData(1, ref newModel);
            DA.GetData(2, ref closeModel);

            List<string> ss_preSolveCommands = new List<string>();
            List<string> ss_postSolveCommands = new List<string>();

            DA.GetDataList(3, ss_preSolveCommands);
            List<GH_AnalysisTask> gha_tasks = new List<GH_AnalysisTask>();
            List<int> taskids = new List<int>();
            // Each connected task adds its ID in input order. With no tasks, taskids stays empty.
            if (DA.GetDataList(4, gha_tasks))
            {
                taskids.Clear();
                for (int i = 0; i < gha_tasks.Count; i++)
                    taskids.Add(gha_tasks[i].Value.ID);
            }

            DA.GetDataList(5, ss_postSolveCommands);
            List<int> nodeids = new List<int>();
            // Node IDs are read as plain integers and passed straight to solve.
            DA.GetDataList(6, nodeids);

            List<String> psaResults = new List<string>();
            List<String> ssaResults = new List<string>();
            List<Point3d> gh_nodes = new List<Point3d>();

            // Settings are fetched before the try block, so an exception here does not become this
            // component's error message.
            valroLixSettingsDocObject ggSettingsO = valroLixSettingsDocObject.EnsureSettings(this);
            try
            {
                // psaResults, ssaResults and gh_nodes start empty and are read after the call, so
                // anything in them comes from solve. The two false flags and the trailing empty
                // extract and result lists are passed without change.
                pelnoVan.solve(new StructureAnalysisModel.BakeOptions(ggSettingsO.BakeOptions) { NewFile = newModel, ComAuto = GSAComAuto.GetComAuto(ggSettingsO.BakeOptions.Version, true) },
                    closeModel, ss_modelData,ss_preSolveCommands, taskids, ss_postSolveCommands,nodeids, psaResults, ssaResults, false, false, gh_nodes,
                    new List<ZenviNia.Structure.Results.ResultsExtract>(), new List<List<object>>());

                // mEnabled becomes true only after solve returns without throwing.
                mEnabled = true;
            }
            catch (Exception ex)
            {
                // The catch returns before any SetDataList call, so a failed solve leaves all
                // three outputs empty. The exception text is appended to the advice.
                base.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Error in conducting analysis or extracting result.  Troubleshooting is best done by ensuring GSA application is started prior to starting grasshopper, setting C input of this component to false and validating model\r\n" + ex.Message);
                return;
            }

            // Strings are wrapped one for one and keep their order, so two returned strings give
            // two GH_String items.
            List<GH_String> gha_psaResults = new List<GH_String>(psaResults.Count);
            for (int i = 0; i < psaResults.Count; i++)
                gha_psaResults.Add(new GH_String(psaResults[i]));
            DA.SetDataList(0, gha_psaResults);

            List<GH_String> gha_ssaResults = new List<GH_String>(ssaResults.Count);
            for (int i = 0; i < ssaResults.Count; i++)
                gha_ssaResults.Add(new GH_String(ssaResults[i]));
            DA.SetDataList(1, gha_ssaResults);

            // Points are output only when solve returned some.
            if (gh_nodes.Count > 0)
                DA.SetDataList(2, gh_nodes);
        }

        public override bool Write(GH_IWriter writer)
        {
            return base.Write(writer);
        }
        /// <summary>
        /// Grasshopper uses this stable GUID to reload the component from saved files.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{6c3528c0-08b3-418b-8294-a4fa4eebf05f}"); }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get { return valroLix.mBeamAtt; }
        }

    }
}
