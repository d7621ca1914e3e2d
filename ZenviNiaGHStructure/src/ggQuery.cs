/*
 * Reads result queries from a tree input and runs each branch through pelnoVan.Query, using the
 * model version held in the document's settings. Each branch is queried on its own. The lists a
 * branch returns are placed in the output tree under that branch's path. Any exception abandons
 * the whole run: an error message is added and the output is left unset.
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
    public class ggQuery : valroLixSolveBase
    {
        public ggQuery() : base(valroLix.mPref + "Query", "ggQ", "This component will extract results from an existing gsa model with saved results," + 
            " use in conjunction with open component.", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        { }

        public override GH_Exposure Exposure { get { return GH_Exposure.primary; } }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Queries", "Q", "Result Queries", GH_ParamAccess.tree);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Results", "R", "Results", GH_ParamAccess.tree); 
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Structure<IGH_Goo> gha = new GH_Structure<IGH_Goo>();

            try
            {
                GH_Structure<IGH_Goo> ghQueries = new GH_Structure<IGH_Goo>();
                DA.GetDataTree(0, out ghQueries);
                for (int q = 0; q < ghQueries.PathCount; q++)
                {
                    List<List<object>> results = new List<List<object>>();
                    GH_Path path = ghQueries.Paths[q];
                    // Each item is cast to GH_ResultsExtract and unwrapped. An item of any other
                    // type yields null, so reading Value throws and the run ends in the catch
                    // below. Query fills the fresh results list made for this branch.
                    pelnoVan.Query(valroLixSettingsDocObject.EnsureSettings(this).BakeOptions.Version, ghQueries.Branches[q].ConvertAll(x => (x as GH_ResultsExtract).Value), results);
                    mEnabled = true;
                    // Result list i goes under the branch path with i appended, so a branch {0;2}
                    // that returns two lists gives {0;2;0} and {0;2;1}.
                    for (int i = 0; i < results.Count; i++)
                        gha.AppendRange(GH_ResultsExtract.convert(results[i]), path.AppendElement(i));
                }
            }
            catch(Exception e)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Error in conducting analysis or extracting result." + 
                    "  Troubleshooting is best done by ensuring GSA application is started prior to starting grasshopper" + 
                    ", setting C input of this component to false and validating model " + e.Message);
                // Returning here skips SetDataTree, so branches already gathered in gha are
                // dropped rather than output.
                return;
            }
            DA.SetDataTree(0, gha);
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }

        public override Guid ComponentGuid { get { return new Guid("FFE0702E-E349-44BC-9B1D-CDFC9AE58494"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mBeamAtt; } }

    }
}
