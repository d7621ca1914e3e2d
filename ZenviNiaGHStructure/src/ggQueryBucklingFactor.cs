/*
 * Reads analysis cases from one flattened input, turns each non-null case's ID into text, and
 * passes that string list to pelnoVan.createResultBucklingFactor. The returned query is wrapped in
 * GH_ResultsExtract and sent out as a single item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Grasshopper.Kernel;
using ZenviNia.GH;
using ZenviNia.Structure.Results;

namespace ZenviNia.GH.Structure {
    /// <summary>
    /// Builds a buckling factor query from analysis cases only. The query itself comes from
    /// pelnoVan and is wrapped so downstream result components can take it.
    /// </summary>
    public class ggQueryBucklingFactor : GH_Component {
        public ggQueryBucklingFactor() : base(valroLix.mPref + "QueryBucklingFactor", "ggQueryBucklingFactor", "Query Buckling Factor", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager) {
            pManager.AddGenericParameter("Case", "C", "Analysis Case", GH_ParamAccess.list);
            // Flattening merges every incoming branch into one list, so a whole case tree yields
            // one solve and one query rather than one per branch.
            pManager.Param(0).DataMapping = GH_DataMapping.Flatten;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) {
            pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA) {
            List<GH_AnalysisCase> cases = new List<GH_AnalysisCase>();
            // GetDataList returns false when the input holds nothing, and in that case no query is
            // output at all.
            if (DA.GetDataList(0, cases)) {
                List<string> CaseIDs = new List<string>(cases.Count);
                for (int i = 0; i < cases.Count; i++) {
                    GH_AnalysisCase gh = cases[i];
                    // Null entries are skipped, so cases with IDs 1, null and 4 give the strings
                    // "1" and "4".
                    if (gh != null)
                        CaseIDs.Add(gh.Value.ID.ToString());
                }

                DA.SetData(0, new GH_ResultsExtract(pelnoVan.createResultBucklingFactor(CaseIDs)));
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) {
            return base.Write(writer);
        }
        /// <summary>
        /// The GUID identifies the component in saved definitions, so changing it breaks files that
        /// already contain it.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{2B3DF5F5-6348-4CF2-8573-E71368C232DF}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.NodeAttribute; } }
    }
}
