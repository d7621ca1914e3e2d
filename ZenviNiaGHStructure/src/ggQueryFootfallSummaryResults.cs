/*
 * Pairs a flattened list of nodes with a list of cases and builds a footfall summary query from
 * their IDs. Node IDs are read straight from each node's Value, and case entries are converted to
 * ID strings by GH_ResultsExtract.getCase. Both lists then go to
 * pelnoVan.createResultFootfallSummary, and the result is wrapped in GH_ResultsExtract.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Grasshopper.Kernel;
using ZenviNia.GH;
using ZenviNia.Structure.Results;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure {
    public class ggQueryFootfallSummaryResults : GH_Component {
        public ggQueryFootfallSummaryResults() : base(valroLix.mPref+"QueryFootfallSummaryResults", "ggQueryFF", "Query Footfall Analysis Results for a give node and loadscase", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager) {
            pManager.AddGenericParameter("Nodes", "N", "Nodes", GH_ParamAccess.list);
            pManager.Param(0).DataMapping = GH_DataMapping.Flatten;
            // Unlike the node input, this one is not flattened, so each case branch gets its own
            // solve and its own query, each reusing the same flattened node list.
            pManager.AddGenericParameter("Case", "C", "Analysis Case, Load Case or Combination", GH_ParamAccess.list);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) {
            pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA) {
            List<GH_Node> nodes = new List<GH_Node>();
            // Both inputs must yield data; if either is empty, the method returns before anything
            // is output.
            if (DA.GetDataList(0, nodes)) {
                List<IGH_Goo> cases = new List<IGH_Goo>();
                if (DA.GetDataList(1, cases)) {
                    List<int> nodeIDs = new List<int>(nodes.Count);
                    for (int i = 0; i < nodes.Count; i++)
                        nodeIDs.Add(nodes[i].Value.ID);

                    // Case entries stay as generic goo so that an analysis case, load case or
                    // combination can be passed, leaving the conversion to ID strings to getCase.
                    List<string> CaseIDs = GH_ResultsExtract.getCase(cases);
                    DA.SetData(0, new GH_ResultsExtract(pelnoVan.createResultFootfallSummary(nodeIDs, CaseIDs)));
                }
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) {
            return base.Write(writer);
        }
        public override Guid ComponentGuid { get { return new Guid("{AF174D70-6496-4807-8F44-1A2199EFD41D}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.NodeAttribute; } }
    }
}
