/*
 * Builds a 1d strain energy query from curve elements, cases and an optional options object. The
 * case entries become ID strings via GH_ResultsExtract.getCase, and element IDs come from elements
 * with a non-null Value. pelnoVan.createResultStrainEnergy1d receives both lists together with the
 * options value, and the result is wrapped for output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using ZenviNia.GH;
using ZenviNia.Structure.Results;
using ZenviNia.Structure.Elements;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure {
    public class ggResult1dStrainEnergy : GH_Component {
        public ggResult1dStrainEnergy() : base(valroLix.mPref + "Query1dElementStrainEnergy", "ggQ1dElemStrnEnrgy", "Query Curve Element StrainEnergy", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager) {
            pManager.AddGenericParameter("Curve Elements", "E", "Curve Elements", GH_ParamAccess.list);
            pManager.Param(0).DataMapping = GH_DataMapping.Flatten;
            pManager.AddGenericParameter("Case", "C", "Analysis Case, Load Case or Combination", GH_ParamAccess.list);
            // Item access means one options object applies to the whole element and case lists of
            // a solve.
            pManager.AddGenericParameter("Options", "O", "Options", GH_ParamAccess.item);
            // Marking the options input optional lets the component solve when nothing is wired to
            // it.
            pManager.Param(2).Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) {
            pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA) {
            List<GH_Beam> elements = new List<GH_Beam>();
            if (DA.GetDataList(0, elements)) {
                List<IGH_Goo> cases = new List<IGH_Goo>();
                if (DA.GetDataList(1, cases)) {
                    List<string> CaseIDs = GH_ResultsExtract.getCase(cases);
                    // The wrapper is created before reading so that, when the optional input is
                    // empty and GetData returns false, a default-constructed options object is
                    // still passed on instead of null.
                    GH_Results1dOptions gh_opt = new GH_Results1dOptions();
                    DA.GetData(2, ref gh_opt);
                    List<int> elemIDs = new List<int>(elements.Count);
                    for (int i = 0; i < elements.Count; i++) {
                        // Null element values are dropped, so the ID list may be shorter than the
                        // element list.
                        if (elements[i].Value != null)
                            elemIDs.Add(elements[i].Value.ID);
                    }

                    DA.SetData(0, new GH_ResultsExtract(pelnoVan.createResultStrainEnergy1d(elemIDs, CaseIDs, gh_opt.Value)));
                }
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) {
            return base.Write(writer);
        }
        public override Guid ComponentGuid { get { return new Guid("{72E6A82E-8500-47DF-A3EB-A50B35DDEF78}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.BeamAttribute; } }
    }
}
