/*
 * Grasshopper component that runs a GSA structural analysis and returns the queried results as a
 * data tree. Each solve reads these inputs: the new-file flag, the close flag, task IDs, result
 * extracts, a save path and the pre-save choice. It builds bake options from the document's
 * settings, applies this run's overrides, and hands everything to pelnoVan.solve together with a
 * results list, which is then converted for output. A solve runs only when the Enabled input is
 * true or the base class's button check reports activation. The mBakeViaGWA flag is passed to the
 * solve and, when set, supplies a default .gwa location if no path was given.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Drawing;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;

using ZenviNia.SolviFen;
using ZenviNia.Ifc;
using ZenviNia.Structure;
using ZenviNia.Structure.Results;

using Rhino.Geometry;
using Rhino.Display;
using Rhino.DocObjects;


namespace ZenviNia.GH.Structure
{
    public class fenbeViaSolve : valroLixButtonComponentSolveBase
    {
        /// <summary>
        /// When true, an empty save path is replaced by a .gwa file beside the Grasshopper document
        /// or in the temp folder, and the flag is passed to the solve; in the code shown only
        /// GwaBakeToggle changes it.
        /// </summary>
        bool mBakeViaGWA;
        public fenbeViaSolve() : base(valroLix.mPref + "Solver", "ggS", "This component will execute Structural Analysis solution process and query results.  Advisable to have only one solver component per model and manage result extraction using list access in Grasshopper.", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        {
        }

        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.primary;
            }
        }
        public override string getButtonText()
        {
            return "Solve GSA";
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Enabled", "E", "Solver Enabled if true.  Component will not compute if false.", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("New Model", "N", "Generate a new model each time the component solves.  If false, the existing model will be revised (not recommended)", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Close Model", "C", "Close model after solving, else project file(s) will remain open", GH_ParamAccess.item, true);
            pManager.AddGenericParameter("Analysis Tasks", "T", "Analysis Tasks to solve", GH_ParamAccess.list);
            pManager.AddGenericParameter("Result Queries", "Q", "Result Queries", GH_ParamAccess.list);
            // Task and query inputs are flattened, so items from every tree branch arrive as one
            // list per solve rather than one list per branch.
            pManager[3].DataMapping = pManager[4].DataMapping = GH_DataMapping.Flatten;
            pManager.AddTextParameter("File Path", "P", "File Path to save model", GH_ParamAccess.item, "");
            pManager.AddBooleanParameter("Pre Save", "S", "Save the model prior to solution (model will be saved without analysis and results which will reduce file size)", GH_ParamAccess.item, false);
            pManager[3].Optional = pManager[5].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Results", "R", "Results", GH_ParamAccess.tree);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool newFile = true;
            bool closeModel = true;
            bool enabled = false;
            bool preSave = false;
            var results = new List<List<object>>();
            // Enabled set to true also sets the base class's mEnabled to true; false leaves
            // mEnabled as it was.
            if ((DA.GetData<bool>(0, ref enabled)) && enabled)
                mEnabled = true;
            // ButtonActivate is only called when Enabled is false, and if neither is true no
            // output is set.
            if (enabled || ButtonActivate())
            {
                try
                {
                    List<string> queries = new List<string>();
                    List<string> querySets = new List<string>();
                    List<string> elementND = new List<string>();
                    List<string> elementResults = new List<string>();
                    // With no task input, the task list stays as a single 0; when tasks are
                    // supplied, it is replaced by their IDs in input order.
                    List<int> tasksIn = new List<int> { 0 };
                    DA.GetData<bool>(1, ref newFile);
                    DA.GetData<bool>(2, ref closeModel);
                    var tasks = new List<GH_AnalysisTask>();
                    if (DA.GetDataList(3, tasks))
                    {
                        tasksIn.Clear();
                        tasksIn = tasks.ConvertAll((x) => x.Value.ID);
                    }
                    var tempResultsIn = new List<GH_ResultsExtract>();
                    DA.GetDataList(4, tempResultsIn);
                    List<ResultsExtract> extracts = tempResultsIn.ConvertAll((x) => x.Value);
                    string path = "";
                    // A non-empty path ending in neither .gwa nor .gwb (compared in any case) gets
                    // .gwb appended, so frame becomes frame.gwb while frame.GWA is kept.
                    if (DA.GetData<string>(5, ref path))
                        if (!String.IsNullOrEmpty(path) && !path.EndsWith(".gwa", StringComparison.OrdinalIgnoreCase) && !path.EndsWith(".gwb", StringComparison.OrdinalIgnoreCase))
                            path += ".gwb";
                    DA.GetData<bool>(6, ref preSave);
                    if (mBakeViaGWA)
                    {
                        // Only an empty path is defaulted: the saved Grasshopper file's name with
                        // a .gwa ending in the same folder (frame.gh gives frame.gwa), or temp.gwa
                        // in the system temp folder if the definition has no file path.
                        if (String.IsNullOrEmpty(path))
                        {
                            path = OnPingDocument().FilePath;
                            if (String.IsNullOrEmpty(path))
                                path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "temp.gwa");
                            else
                                path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(path), System.IO.Path.GetFileNameWithoutExtension(path) + ".gwa");
                        }
                    }
                    // The document-level bake options also give the GSA version used to obtain the
                    // COM automation object; this run's inputs override only NewFile, ComAuto and
                    // DocumentPath.
                    valroLixSettingsDocObject settings = valroLixSettingsDocObject.EnsureSettings(this);
                    // The queries, querySets, elementND and elementResults lists, the int list and
                    // the point list are all passed empty; results is the list converted to the
                    // output tree afterwards.
                    pelnoVan.solve(new StructureAnalysisModel.BakeOptions(settings.BakeOptions) { NewFile = newFile, ComAuto = GSAComAuto.GetComAuto(settings.BakeOptions.Version, true), DocumentPath = path }, closeModel, true, queries, tasksIn,
                        querySets, new List<int> { }, elementND, elementResults, mBakeViaGWA, preSave, new List<Point3d>() , extracts, results);
                }
                catch (Exception ex1)
                {
                    // Any failure reports the message and returns before SetDataTree, so nothing
                    // is written to the Results output for this solve.
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Error in conducting analysis or extracting result.  Troubleshooting is best done by ensuring GSA application is started prior to starting grasshopper, setting C input of this component to false and validating model " + ex1.Message);
                    return;
                }
                DA.SetDataTree(0, GH_ResultsExtract.convert(results));
            }
        }

        public override Guid ComponentGuid
        {
            get
            {
                // Saved definitions find the component by this GUID, so changing it breaks
                // existing files that use it.
                return new Guid("{96E8D966-076D-4C71-A821-9C2763FDEFE8}");
            }
        }
        protected override Bitmap Icon { get { return valroLix.mBeamAtt; } }
        protected void GwaBakeToggle(Object sender, EventArgs e) { mBakeViaGWA = !mBakeViaGWA; }
    }
}
