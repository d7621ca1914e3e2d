/*
 * Runs a structural solve through pelnoVan.solve behind an Enabled switch and returns the queried
 * results as one flat list. Besides tasks and queries, it takes an optional file path. That path
 * gets an extension when needed and is passed on as the bake options' DocumentPath. The argument
 * that the other solvers fill from Send Model Data is fixed to true here. Exceptions become an
 * error message with no output.
 */
using Grasshopper.Kernel;
using System;
using System.Collections.Generic;

using ZenviNia.Structure;
using ZenviNia.Structure.Results;

namespace ZenviNia.GH.Structure
{
    public class ggSolveSS4_OBSOLETE : valroLixSolveBase
    {
        public ggSolveSS4_OBSOLETE() : base(valroLix.mPref + "Solver", "ggS", "This component will execute Structural Analysis solution process and query results." + 
            "  Advisable to have only one solver component per model and manage result extraction using list access in Grasshopper.", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        { }

        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Enabled", "E", "Solver Enabled", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("New Model", "N", "New Model", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Close Model", "C", "Close Model", GH_ParamAccess.item, true);
            pManager.AddGenericParameter("Analysis Tasks", "T", "Analysis Tasks", GH_ParamAccess.list);
            ggParamNodeRestraint prestr = new ggParamNodeRestraint();
            prestr.SetPersistentData(new GH_NodeRestraint(new StructNodeRestraint(false, false, false, false, false, false)));
            pManager.AddGenericParameter("Result Queries", "Q", "Result Queries", GH_ParamAccess.list);
            // Flatten merges any tree on the tasks and queries inputs into one list each, so one
            // solve covers them all.
            pManager[3].DataMapping = pManager[4].DataMapping = GH_DataMapping.Flatten;
            pManager.AddTextParameter("File Path", "P", "File Path to save model", GH_ParamAccess.item, "");
            // Tasks and file path may be left empty; the path's registered default is an empty
            // string.
            pManager[3].Optional = pManager[5].Optional = true;
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Results", "R", "Results", GH_ParamAccess.list); 
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // bbake is read from input 1 (New Model) and ends up as NewFile. bnew is read from
            // input 2 (Close Model) and goes in the argument slot right after the bake options.
            bool bbake = true;
            bool bnew = true;
            bool beng = false;

            List<List<object>> results = new List<List<object>>();
            DA.GetData(0, ref beng);
            if (!beng)
                return;
            try
            {
                List<string> err = new List<string>();
                List<string> num = new List<string>();
                List<string> info = new List<string>();
                List<string> messages = new List<string>();
                List<int> tasks = new List<int>();
                // Task ID 0 is kept unless input 3 supplies tasks, whose IDs then replace it.
                tasks.Add(0);
                DA.GetData(1, ref bbake);
                DA.GetData(2, ref bnew);
                List<GH_AnalysisTask> Tasks = new List<GH_AnalysisTask>();
                if (DA.GetDataList(3, Tasks))
                {
                    tasks.Clear();
                    tasks = Tasks.ConvertAll(x => x.Value.ID);
                }
                List<GH_ResultsExtract> QueriesOrig = new List<GH_ResultsExtract>();
                DA.GetDataList(4, QueriesOrig);
                List<ResultsExtract> Queries = QueriesOrig.ConvertAll(x => x.Value);
                string  path = "";
                // When no path is given, or the path is empty, path stays an empty string and no
                // extension is added.
                if (DA.GetData(5, ref path) && !string.IsNullOrEmpty(path))
                {
                    // A path without a .gwa or .gwb ending gets .gwb added, e.g. "C:\m\frame"
                    // becomes "C:\m\frame.gwb". The check ignores case, so ".GWB" is kept as it
                    // is.
                    if (!path.EndsWith(".gwa", StringComparison.OrdinalIgnoreCase) && !path.EndsWith(".gwb", StringComparison.OrdinalIgnoreCase))
                        path += ".gwb";
                }
                valroLixSettingsDocObject setting = valroLixSettingsDocObject.EnsureSettings(this);
                // BakeOptions is copied from the document settings, and NewFile, a COM object for
                // the settings' version and DocumentPath are set on the new instance. results is
                // filled by the call.
                pelnoVan.solve(new StructureAnalysisModel.BakeOptions(setting.BakeOptions){ NewFile = bbake, ComAuto = GSAComAuto.GetComAuto(setting.BakeOptions.Version, true), DocumentPath = path },
                    bnew, true, info, tasks, messages, new List<int>(), num, err, false, false, new List<Rhino.Geometry.Point3d>(), Queries, results);
            }
            catch(Exception e)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Error in conducting analysis or extracting result." +
                    "  Troubleshooting is best done by ensuring GSA application is started prior to starting grasshopper" +
                    ", setting C input of this component to false and validating model " + e.Message);
                return;
            }
            // FlattenData turns the converted tree into a single list, matching the output's list
            // access. This line is reached only when the solve threw nothing.
            DA.SetDataList(0, GH_ResultsExtract.convert(results).FlattenData());
        }

        public override Guid ComponentGuid { get { return new Guid("{43D68A63-5B70-4C1F-A1EF-C03EB89DFB8D}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mBeamAtt; } }

    }
}
