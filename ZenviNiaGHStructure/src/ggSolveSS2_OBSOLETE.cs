/*
 * Runs a structural solve through pelnoVan.solve and returns the queried results in the same call.
 * The model-send, new-model and close-model switches, the analysis task IDs and the unwrapped
 * result queries are gathered from the inputs. They are then passed along with bake options copied
 * from the document settings. Exceptions from reading inputs or solving become an error message,
 * and the output is left unset.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using System;
using System.Collections.Generic;

using ZenviNia.Structure;
using ZenviNia.Structure.Results;

namespace ZenviNia.GH.Structure
{
    public class ggSolveSS2_OBSOLETE : valroLixSolveBase
    {
        public ggSolveSS2_OBSOLETE() : base(valroLix.mPref + "Solver", "ggS", "This component will execute Structural Analysis solution process and query results." + 
            "  Advisable to have only one solver component per model and manage result extraction using list access in Grasshopper.", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        { }

        /// <summary>
        /// Hidden exposure keeps the component off the toolbar, while saved definitions that use it
        /// still load.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Send Model Data", "M", "Send Model Data", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("New Model", "N", "New Model", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Close Model", "C", "Close Model", GH_ParamAccess.item, true);
            pManager.AddGenericParameter("Analysis Tasks", "T", "Analysis Tasks", GH_ParamAccess.list);
            pManager[3].Optional = true;
            ggParamNodeRestraint prestr = new ggParamNodeRestraint();
            prestr.SetPersistentData(new GH_NodeRestraint(new StructNodeRestraint(false, false, false, false, false, false)));
            pManager.AddGenericParameter("Result Queries", "Q", "Result Queries", GH_ParamAccess.list);
            // Flatten mapping merges incoming trees on the task and query inputs into one list
            // each, so a single solve receives every task and every query at once.
            pManager[3].DataMapping = pManager[4].DataMapping = GH_DataMapping.Flatten;
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Results", "R", "Results", GH_ParamAccess.list); 
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool bmodel = true;
            bool bnew = true;
            bool bball = true;
            List<List<object>> results = new List<List<object>>();
            try
            {
                List<string> err = new List<string>();
                List<string> num = new List<string>();
                List<string> info = new List<string>();
                List<string> messages = new List<string>();
                List<int> tasks = new List<int>();
                // Task 0 is the fallback when the tasks input supplies nothing. If it does supply
                // tasks, the list is replaced by their IDs, so one task with ID 3 gives [3].
                tasks.Add(0);
                DA.GetData(0, ref bmodel);
                DA.GetData(1, ref bnew);
                DA.GetData(2, ref bball);
                List<GH_AnalysisTask> Tasks = new List<GH_AnalysisTask>();
                if(DA.GetDataList(3, Tasks))
                {
                    tasks.Clear();
                    tasks = Tasks.ConvertAll(x => x.Value.ID);
                }
                List<GH_ResultsExtract> QueriesOrig = new List<GH_ResultsExtract>();
                DA.GetDataList(4, QueriesOrig);
                // The wrappers are unwrapped in order, so Queries[i] is the query held by
                // QueriesOrig[i].
                List<ResultsExtract> Queries = new List<ResultsExtract>(QueriesOrig.Count);
                for (int i = 0; i < QueriesOrig.Count; i++)
                    Queries.Add(QueriesOrig[i].Value);
                valroLixSettingsDocObject setting = valroLixSettingsDocObject.EnsureSettings(this);
                // A new BakeOptions is built from the document's settings, with NewFile taken from
                // the New Model input and a COM object obtained for the settings' version, both
                // set on the new instance. The Close Model and Send Model values follow as the
                // next two arguments, and results is filled by the call.
                pelnoVan.solve(new StructureAnalysisModel.BakeOptions(setting.BakeOptions){ NewFile = bnew, ComAuto = GSAComAuto.GetComAuto(setting.BakeOptions.Version, true) },
                    bball, bmodel, info, tasks, messages, new List<int>(), num, err, false, false, new List<Rhino.Geometry.Point3d>(), Queries, results);
                mEnabled = true;
            }
            catch(Exception e)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Error in conducting analysis or extracting result." +
                    "  Troubleshooting is best done by ensuring GSA application is started prior to starting grasshopper" +
                    ", setting C input of this component to false and validating model " + e.Message);
                return;
            }
            // Reached only when nothing threw; the nested result lists are converted into a tree
            // for the output.
            DA.SetDataTree(0, GH_ResultsExtract.convert(results));
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }

        public override Guid ComponentGuid { get { return new Guid("{e9caad0e-c806-42b1-928a-050be5ae9b71}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mBeamAtt; } }

    }
}
