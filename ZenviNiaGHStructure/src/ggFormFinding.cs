/*
 * A solver component that runs a form-finding task, given by the ID of the task on input 3,
 * through pelnoVan.formFind. It passes along the IDs of any associated analysis tasks and the
 * result queries, then returns form-found node locations, prestress loads and query results. When
 * Enabled is false, it reads no further inputs and sets no outputs. An exception from the run
 * becomes an error message on the component, and the message and stack trace are also copied to
 * the clipboard.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

using ZenviNia.Structure;
using ZenviNia.Structure.Results;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.GH.Structure
{
    public class ggFormFinding : valroLixSolveBase
    {
        public ggFormFinding()
            : base(valroLix.mPref + "FormFinding", "ggFF", "Form Finding", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        {
        }

        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Enabled", "E", "Enabled", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("New Model", "N", "New Model", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Close Model", "C", "Close Model", GH_ParamAccess.item, true);

            pManager.AddGenericParameter("Form Finding Task", "F", "Form Finding Tasks", GH_ParamAccess.item);
            pManager.AddGenericParameter("Structural Analysis Tasks", "T", "Structural Analysis Tasks", GH_ParamAccess.list);
            pManager.AddGenericParameter("Result Queries", "Q", "Result Queries", GH_ParamAccess.list);
            // Flattening merges every branch of the task and query inputs into single lists, so
            // one solve sees all of them.
            pManager[4].DataMapping = pManager[5].DataMapping = GH_DataMapping.Flatten;
            pManager[4].Optional = pManager[5].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.Register_PointParam("Form Found Node Locations", "F", "Form Found Node Locations in array by node number, Unset Points in empty locations.");
            pManager.AddGenericParameter("Form Found Prestress Actions", "P", "Form Found Prestress Actions", GH_ParamAccess.list);
            pManager.AddGenericParameter("Results", "R", "Results", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool newFile = true;
            bool closeFile = true;
            bool enabled = true;
            DA.GetData(0, ref enabled);
            if(enabled)
            {
                mEnabled = true;
                DA.GetData(1, ref newFile);
                DA.GetData(2, ref closeFile);
                GH_AnalysisTask gH_AnalysisTask = null;
                int taskID = 0;
                if (DA.GetData(3, ref gH_AnalysisTask))
                {
                    // Only the task's ID reaches formFind; the task object itself is not passed
                    // on.
                    taskID = (gH_AnalysisTask.Value).ID;
                    List<int> AssociateTaskIDs = new List<int>();
                    List< GH_AnalysisTask > associateTasks = new List<GH_AnalysisTask>();
                    // With no associated tasks connected, AssociateTaskIDs stays an empty list
                    // rather than null.
                    if (DA.GetDataList(4, associateTasks))
                    {
                        AssociateTaskIDs.Clear();
                        AssociateTaskIDs = associateTasks.ConvertAll(x => (x.Value).ID);
                    }
                    List<GH_ResultsExtract> gH_ResultsQueries = new List<GH_ResultsExtract>();
                    DA.GetDataList(5, gH_ResultsQueries);
                    // l_fFP and results are passed in empty and read after formFind returns.
                    List<StructLoad> l_fFP = new List<StructLoad>();
                    List<List<object>> results = new List<List<object>>();
                    try
                    {
                        valroLixSettingsDocObject settings = valroLixSettingsDocObject.EnsureSettings(this);

                        // Bake options are copied from the document settings, with NewFile and the
                        // COM automation object set for this run.
                        List<Point3d> nodalLocations = pelnoVan.formFind(new StructureAnalysisModel.BakeOptions(settings.BakeOptions) { NewFile = newFile, ComAuto = GSAComAuto.GetComAuto(settings.BakeOptions.Version, true) },
                            closeFile, taskID, l_fFP, AssociateTaskIDs, gH_ResultsQueries.ConvertAll(x => x.Value), results);
                        // Outputs 0 and 1 are set only when formFind returned something, while the
                        // results output is always set, possibly empty.
                        if (nodalLocations.Count > 0)
                            DA.SetDataList(0, nodalLocations);
                        if (l_fFP.Count > 0)
                            DA.SetDataList(1, l_fFP.ConvertAll(x => new GH_StructLoad(x)));
                        DA.SetDataList(2, GH_ResultsExtract.convert(results).FlattenData());
                    }
                    catch (Exception e)
                    {
                        string msg = e.Message + " " + e.StackTrace;
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, msg);
                        // Copies the message and stack trace to the system clipboard, in addition
                        // to the runtime message.
                        System.Windows.Forms.Clipboard.SetText(msg);
                    }
                }
                else
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized task!");
            }
        }

        /// <summary>
        /// Only delegates to the base Write and adds nothing to the saved data.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }

        public override Guid ComponentGuid { get { return new Guid("{250B2138-C135-474E-8446-8EE143857B5F}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mBeamAtt; } }
    }
}
