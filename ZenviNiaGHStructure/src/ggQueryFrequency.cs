/*
 * Builds a frequency result query. The IDs of all non-null analysis cases on the flattened input
 * are collected as strings and given to pelnoVan.createResultFrequency, and the result leaves
 * wrapped in GH_ResultsExtract as one item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Grasshopper.Kernel;
using ZenviNia.GH;
using ZenviNia.Structure;

namespace ZenviNia.GH.Structure {
    public class ggQueryFrequency : GH_Component {
        public ggQueryFrequency() : base(valroLix.mPref + "QueryFrequency", "ggQueryFrequency", "Query Frequency", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager) {
            pManager.AddGenericParameter("Case", "C", "Analysis Case", GH_ParamAccess.list);
            // Flattening folds the whole input tree into one list, so one query covers every case
            // supplied.
            pManager.Param(0).DataMapping = GH_DataMapping.Flatten;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) {
            pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA) {
            List<GH_AnalysisCase> cases = new List<GH_AnalysisCase>();
            // When no case arrives, GetDataList returns false and the output stays empty.
            if (DA.GetDataList(0, cases)) {
                List<string> CaseIDs = new List<string>(cases.Count);
                for (int i = 0; i < cases.Count; i++) {
                    GH_AnalysisCase gh = cases[i];
                    // A null slot is dropped rather than written as a blank ID, so three inputs
                    // with one null give two IDs.
                    if (gh != null)
                        CaseIDs.Add(gh.Value.ID.ToString());
                }

                DA.SetData(0, new GH_ResultsExtract(pelnoVan.createResultFrequency(CaseIDs)));
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) {
            return base.Write(writer);
        }
        public override Guid ComponentGuid { get { return new Guid("{A6270378-6EB3-431C-9E71-5DC0152E9A85}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.NodeAttribute; } }
    }
}
