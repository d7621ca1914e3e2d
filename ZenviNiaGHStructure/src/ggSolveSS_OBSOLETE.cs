/*
 * Hidden solver component that sends the model, runs pre-solve and post-solve GWA command lists,
 * and outputs each list's text results. It reads three flags and two optional command lists and
 * calls pelnoVan.solve once with a BakeOptions built from the document settings. It then wraps the
 * returned strings as GH_String outputs. Unlike ggSolveManual, it takes no tasks or node IDs and
 * returns no points.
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
    public class ggSolveSS_OBSOLETE : valroLixSolveBase
    {
        public ggSolveSS_OBSOLETE()
          : base(valroLix.mPref + "Solver", "ggS", "Solver", valroLix.mGHCat, valroLix.mGHSubCat)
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
            pManager.AddTextParameter("PreSolve GWA Commands", "G", "Presolve GWA Commands", GH_ParamAccess.list);
            // Both command lists are optional, so the component runs with just the flag defaults,
            // and an unconnected list stays empty.
            pManager[3].Optional = true;
            pManager.AddTextParameter("PostSolve GWA Commands (Results)", "R", "PostSolve GWA Commands (Results)", GH_ParamAccess.list);
            pManager[4].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("PreSolve GWA Command Results", "P", "PreSolve GWA Command Results", GH_ParamAccess.list);
            pManager.AddTextParameter("PostSolve GWA Command Results", "R", "PostSolve GWA Command Results", GH_ParamAccess.list);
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
            DA.GetDataList(3, ss_preSolveCommands);

            List<string> ss_postSolveCommands = new List<string>();
            DA.GetDataList(4, ss_postSolveCommands);

            List<String> psaResults = new List<string>();
            List<String> ssaResults = new List<string>();


            // gh_ints holds no IDs. Its capacity of 1 adds no element, so solve receives an empty
            // task list.
            List<Int32> gh_ints = new List<int>(1);

            try
            {
                // Settings are read inside the try here, so a failure while reading them is also
                // reported by the catch below.
                valroLixSettingsDocObject ggSettingsO = valroLixSettingsDocObject.EnsureSettings(this);
                StructureAnalysisModel.BakeOptions amo = new StructureAnalysisModel.BakeOptions(ggSettingsO.BakeOptions);
                amo.NewFile = newModel;
                amo.ComAuto = GSAComAuto.GetComAuto(ggSettingsO.BakeOptions.Version, true);
                // Empty node-ID, point, extract and result lists are passed, so only the two
                // string lists carry anything back.
                pelnoVan.solve(amo, closeModel, ss_modelData,
                    ss_preSolveCommands, gh_ints, ss_postSolveCommands, new List<int>(),
                    psaResults, ssaResults, false, false, new List<Point3d>(), new List<ZenviNia.Structure.Results.ResultsExtract>(), new List<List<object>>());

                mEnabled = true;
            }
            catch (Exception)
            {
                // The exception is discarded and the message is fixed text. Because of the return,
                // no outputs are set.
                base.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Error in conducting analysis or extracting result.  Troubleshooting is best done by ensuring GSA application is started prior to starting grasshopper, setting C input of this component to false and validating model");
                return;
            }

            // Strings are wrapped in their original order, one GH_String per entry, and the same
            // is done for the post-solve list below.
            List<GH_String> gha_psaResults = new List<GH_String>(psaResults.Count);
            for (int i = 0; i < psaResults.Count; i++)
                gha_psaResults.Add(new GH_String(psaResults[i]));
            DA.SetDataList(0, gha_psaResults);

            List<GH_String> gha_ssaResults = new List<GH_String>(ssaResults.Count);
            for (int i = 0; i < ssaResults.Count; i++)
                gha_ssaResults.Add(new GH_String(ssaResults[i]));
            DA.SetDataList(1, gha_ssaResults);

        }

        /// <summary>
        /// Writes only what the base class writes.
        /// </summary>
        public override bool Write(GH_IWriter writer)
        {
            return base.Write(writer);
        }
        /// <summary>
        /// Grasshopper reloads this component from saved files by this GUID, so the value must not
        /// change.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{fb24b940-07be-45ec-9c04-13d76a92326e}"); }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get { return valroLix.mBeamAtt; }
        }

    }
}
