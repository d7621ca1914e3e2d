/*
 * Runs a structural solve through pelnoVan.solve and returns the queried results. An Enabled
 * switch at input 0 gates the work and moves every other input up by one index. When Enabled
 * yields true, the remaining switches, the task IDs and the unwrapped queries are gathered and
 * passed with bake options copied from the document settings. When it does not, nothing else is
 * read and nothing is output. Exceptions become an error message with no output.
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
    public class ggSolveSS3_OBSOLETE : valroLixSolveBase
    {
        public ggSolveSS3_OBSOLETE() : base(valroLix.mPref + "Solver", "ggS", "This component will execute Structural Analysis solution process and query results." + 
            "  Advisable to have only one solver component per model and manage result extraction using list access in Grasshopper.", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        { }

        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // Input 0 gates the whole solve. The other inputs follow at indices 1 to 5, so the
            // GetData and GetDataList calls below must use these shifted indices.
            pManager.AddBooleanParameter("Enabled", "E", "Solver Enabled", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Send Model Data", "M", "Send Model Data", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("New Model", "N", "New Model", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Close Model", "C", "Close Model", GH_ParamAccess.item, true);
            pManager.AddGenericParameter("Analysis Tasks", "T", "Analysis Tasks", GH_ParamAccess.list);
            pManager[4].Optional = true;
            ggParamNodeRestraint prestr = new ggParamNodeRestraint();
            prestr.SetPersistentData(new GH_NodeRestraint(new StructNodeRestraint(false, false, false, false, false, false)));
            pManager.AddGenericParameter("Result Queries", "Q", "Result Queries", GH_ParamAccess.list);
            // Flatten on tasks and queries turns any incoming tree into one list each before
            // SolveInstance sees it.
            pManager[4].DataMapping = pManager[5].DataMapping = GH_DataMapping.Flatten;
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
            // beng starts false, so if input 0 supplies no value the method returns as if the
            // component were disabled.
            bool beng = false;
            List<List<object>> results = new List<List<object>>();
            DA.GetData(0, ref beng);
            // Returning before the try sets no output and adds no message, so a disabled component
            // simply shows no results.
            if(!beng)
                return;
            try
            {
                List<string> err = new List<string>();
                List<string> num = new List<string>();
                List<string> info = new List<string>();
                List<string> messages = new List<string>();
                List<int> tasks = new List<int>();
                // Task ID 0 is used unless input 4 supplies tasks, in which case their IDs replace
                // it in input order.
                tasks.Add(0);
                DA.GetData(1, ref bmodel);
                DA.GetData(2, ref bnew);
                DA.GetData(3, ref bball);
                List<GH_AnalysisTask> Tasks = new List<GH_AnalysisTask>();
                if(DA.GetDataList(4, Tasks))
                {
                    tasks.Clear();
                    tasks = Tasks.ConvertAll(x => x.Value.ID);
                }
                List<GH_ResultsExtract> QueriesOrig = new List<GH_ResultsExtract>();
                DA.GetDataList(5, QueriesOrig);
                List<ResultsExtract> Queries = new List<ResultsExtract>(QueriesOrig.Count);
                for (int i = 0; i < QueriesOrig.Count; i++)
                    Queries.Add(QueriesOrig[i].Value);
                valroLixSettingsDocObject setting = valroLixSettingsDocObject.EnsureSettings(this);
                // BakeOptions is copied from the document settings, with NewFile set from input 2
                // and a COM object obtained for the settings' version. The Close Model and Send
                // Model values from inputs 3 and 1 follow as the next two arguments, and results
                // is filled by the call.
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
            // Reached only after a solve that threw nothing; the nested result lists become the
            // output tree.
            DA.SetDataTree(0, GH_ResultsExtract.convert(results));
        }

        public override Guid ComponentGuid { get { return new Guid("{CFD099D2-5EB1-4f61-A547-897E33465B24}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mBeamAtt; } }

    }
}
