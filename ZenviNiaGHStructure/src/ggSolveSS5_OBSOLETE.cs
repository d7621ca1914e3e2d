/*
 * Runs a structural analysis and returns its results as a tree. The Enabled flag gates everything;
 * then the new-model and close flags, task IDs, result extracts and a save path are read, and the
 * path's extension is normalised. When mBakeViaGWA is set and no path is given, a .gwa path is
 * derived from the document. Bake options copied from the document's settings, with these values
 * overriding some fields, go to pelnoVan.solve, which fills the shared results list that becomes
 * the output. Any exception is reported and leaves the output unset.
 */
using System;
using System.Collections.Generic;

using System.Drawing;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using Grasshopper.Kernel.Data;

using ZenviNia.SolviFen;
using ZenviNia.Ifc;
using ZenviNia.Structure;
using ZenviNia.Structure.Results;

using Rhino.Geometry;
using Rhino.DocObjects;
using Rhino.Runtime;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Hidden solver kept so existing definitions still load; it has no button and no pre-save
    /// input.
    /// </summary>
    public class ggSolveSS5_OBSOLETE : valroLixSolveBase
    {
        /// <summary>
        /// Starts false. It is read by SolveInstance both to pick a default GWA path and as a solve
        /// argument, and GwaBakeToggle flips it.
        /// </summary>
        bool mBakeViaGWA;
        public ggSolveSS5_OBSOLETE() : base(valroLix.mPref + "Solver", "ggS", "This component will execute Structural Analysis solution process and query results.  Advisable to have only one solver component per model and manage result extraction using list access in Grasshopper.", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        {
        }

        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.hidden;
            }
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Enabled defaults to true here, so a newly placed component solves straight away.
            pManager.AddBooleanParameter("Enabled", "E", "Solver Enabled", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("New Model", "N", "New Model", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Close Model", "C", "Close Model", GH_ParamAccess.item, true);
            pManager.AddGenericParameter("Analysis Tasks", "T", "Analysis Tasks", GH_ParamAccess.list);
            // This creates a restraint parameter that is never registered, so input indices stay 0
            // to 5.
            new ggParamNodeRestraint().SetPersistentData(new GH_NodeRestraint(new StructNodeRestraint(false, false, false, false, false, false)));
            pManager.AddGenericParameter("Result Queries", "Q", "Result Queries", GH_ParamAccess.list);
            // Tasks and queries are flattened so every branch arrives as one list in a single
            // solve.
            pManager[3].DataMapping = pManager[4].DataMapping = GH_DataMapping.Flatten;
            pManager.AddTextParameter("File Path", "P", "File Path to save model", GH_ParamAccess.item, "");
            // Only the task list and file path may be left unconnected.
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
            var results = new List<List<object>>();
            DA.GetData<bool>(0, ref enabled);
            // A false or unreadable Enabled input returns without setting the Results output.
            if (!enabled)
                return;
            mEnabled = true;
            try
            {
                List<string> queries = new List<string>();
                List<string> querySets = new List<string>();
                List<string> elementND = new List<string>();
                List<string> elementResults = new List<string>();
                // With no tasks connected the solve runs task ID 0; connected tasks replace this
                // with their own IDs.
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
                DA.GetData<string>(5, ref path);
                // The extension check runs even if GetData fails, since path starts as an empty
                // string, which is left as it is.
                if (!String.IsNullOrEmpty(path) && !path.EndsWith(".gwa", StringComparison.OrdinalIgnoreCase) && !path.EndsWith(".gwb", StringComparison.OrdinalIgnoreCase))
                    path += ".gwb";
                // A path the user gave is kept as is even here, so a name ending in .gwb stays
                // .gwb.
                if (mBakeViaGWA)
                {
                    if (String.IsNullOrEmpty(path))
                    {
                        // With the document saved as model.gh the path becomes model.gwa in the
                        // same folder; an unsaved document gives temp.gwa in the system temp
                        // folder.
                        path = OnPingDocument().FilePath;
                        if (String.IsNullOrEmpty(path))
                            path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "temp.gwa");
                        else
                            path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(path), System.IO.Path.GetFileNameWithoutExtension(path) + ".gwa");
                    }
                }
                // The settings object for this component's document supplies the base bake
                // options; NewFile, ComAuto for the configured version and DocumentPath are
                // overridden per solve.
                valroLixSettingsDocObject settings = valroLixSettingsDocObject.EnsureSettings(this);
                // The query, query-set and element lists passed here stay empty because no input
                // fills them; results is the list that solve fills.
                pelnoVan.solve(new StructureAnalysisModel.BakeOptions(settings.BakeOptions) { NewFile = newFile, ComAuto = GSAComAuto.GetComAuto(settings.BakeOptions.Version, true), DocumentPath = path }, closeModel, true, queries, tasksIn,
                    querySets, new List<int> { }, elementND, elementResults, mBakeViaGWA, false, new List<Point3d>(), extracts, results);
            }
            catch (Exception ex1)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Error in conducting analysis or extracting result.  Troubleshooting is best done by ensuring GSA application is started prior to starting grasshopper, setting C input of this component to false and validating model " + ex1.Message);
                return;
            }
            // Reached only when solve returned without throwing, so the nested lists it filled are
            // converted into the output tree.
            DA.SetDataTree(0, GH_ResultsExtract.convert(results));
        }

        public override Guid ComponentGuid
        {
            get
            {
                return new Guid("{AB5C41D2-EAAD-494E-A204-8FF0AD3017EC}");
            }
        }
        protected override Bitmap Icon { get { return valroLix.mBeamAtt; } }
        /// <summary>
        /// Each call switches which path branch and bake mode the next solve uses.
        /// </summary>
        protected void GwaBakeToggle(Object sender, EventArgs e) { mBakeViaGWA = !mBakeViaGWA; }
    }
}
