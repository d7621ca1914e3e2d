/*
 * Collects the string IDs of the supplied analysis cases and requests a weight result query for
 * them through pelnoVan.createResultWeight, emitting the wrapped query as one item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Grasshopper.Kernel;
using ZenviNia.GH;
using ZenviNia.Structure.Results;

namespace ZenviNia.GH.Structure {
    public class ggQueryWeight : GH_Component {
        public ggQueryWeight() : base(valroLix.mPref + "QueryWeight", "ggQueryWeight", "Query Weight", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }
        /// <summary>
        /// Quinary exposure places this component in the same toolbar section as the other query
        /// components here.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager) {
            pManager.AddGenericParameter("Case", "C", "Analysis Case", GH_ParamAccess.list);
            // All branches are merged into one list, giving a single solve and a single query per
            // tree.
            pManager.Param(0).DataMapping = GH_DataMapping.Flatten;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) {
            pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA) {
            List<GH_AnalysisCase> cases = new List<GH_AnalysisCase>();
            if (DA.GetDataList(0, cases)) {
                List<string> CaseIDs = new List<string>(cases.Count);
                for (int i = 0; i < cases.Count; i++) {
                    GH_AnalysisCase gh = cases[i];
                    // Skipping nulls makes the ID list shorter than the input when gaps exist; the
                    // capacity given to the list is only an upper bound.
                    if (gh != null)
                        CaseIDs.Add(gh.Value.ID.ToString());
                }

                DA.SetData(0, new GH_ResultsExtract(pelnoVan.createResultWeight(CaseIDs)));
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) {
            return base.Write(writer);
        }
        /// <summary>
        /// Saved definitions find this component by this GUID, so it must stay the same.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{5bf92e30-7042-4cbe-9654-b08c8e5ffe17}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.NodeAttribute; } }
    }
}
