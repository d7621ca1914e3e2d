/*
 * Builds a 1d element strain query. Case entries are turned into ID strings by
 * GH_ResultsExtract.getCase, and the IDs of the curve elements that carry a value are collected.
 * Both lists go to pelnoVan.createResultStrain1d, whose result is wrapped in GH_ResultsExtract.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using ZenviNia.GH;
using ZenviNia.Structure.Results;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure {
    public class ggResult1dStrain : GH_Component {
        public ggResult1dStrain() : base(valroLix.mPref + "Query1dElementStrain", "ggQ1dElemStrain", "Query 1d (Curve) Element Strain", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager) {
            pManager.AddGenericParameter("Curve Elements", "E", "Curve Elements", GH_ParamAccess.list);
            // Only the element input is flattened; the case input keeps its branches, so a case
            // tree with several branches produces one query per branch over the same elements.
            pManager.Param(0).DataMapping = GH_DataMapping.Flatten;
            pManager.AddGenericParameter("Case", "C", "Analysis Case, Load Case or Combination", GH_ParamAccess.list);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) {
            pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA) {
            List<GH_Beam> elements = new List<GH_Beam>();
            if (DA.GetDataList(0, elements)) {
                List<IGH_Goo> cases = new List<IGH_Goo>();
                if (DA.GetDataList(1, cases)) {
                    // Cases are resolved before elements, but neither list depends on the other.
                    List<string> CaseIDs = GH_ResultsExtract.getCase(cases);
                    List<int> elemIDs = new List<int>(elements.Count);
                    for (int i = 0; i < elements.Count; i++) {
                        // Elements whose Value is null are left out, so inputs with IDs 3, null
                        // and 7 send [3, 7].
                        if (elements[i].Value != null)
                            elemIDs.Add(elements[i].Value.ID);
                    }

                    DA.SetData(0, new GH_ResultsExtract(pelnoVan.createResultStrain1d(elemIDs, CaseIDs)));
                }
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) {
            return base.Write(writer);
        }
        public override Guid ComponentGuid { get { return new Guid("{BFBCF16A-1C92-4130-9A27-8606026D06CE}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.BeamAttribute; } }
    }
}
