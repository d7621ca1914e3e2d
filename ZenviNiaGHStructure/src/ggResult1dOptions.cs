/*
 * Builds a Results1DOption from the count of intermediate positions, the interesting-points flag
 * and the absolute-values flag. It wraps the option in GH_Results1dOptions, the type that the
 * optional Options input of the 1d strain energy query reads.
 */
using System;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.GH;
using ZenviNia.Structure.Results;

namespace ZenviNia.GH.Structure {
    public class ggResult1dOptions : GH_Component {
        public ggResult1dOptions() : base(valroLix.mPref + "QueryResult1dOptions", "ggQResult1dOpt", "Query Result 1d options", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager) {
            // Every input carries a default, so the component solves even with nothing connected:
            // 0 positions, no interesting points, floor 0, ceiling 1 and signed values.
            pManager.AddIntegerParameter("Number of Intermediate Positions", "N", "Number of intermediate Positions", GH_ParamAccess.item, 0);
            pManager.AddBooleanParameter("Results at Interesting Points", "I", "Results at Interesting Points", GH_ParamAccess.item, false);
            pManager.AddNumberParameter("Floor for Result Display", "F", "Floor for Result Display - Not Actively used yet", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Ceiling for Result Display", "C", "Ceiling for Result Display - Not Actively used yet", GH_ParamAccess.item, 1);
            pManager.AddBooleanParameter("Absolute Values", "A", "Absolute Values", GH_ParamAccess.item, false);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) {
            pManager.AddGenericParameter("Options 1d Result", "O", "Options 2d Result", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA) {
            GH_Integer gh_num = null;
            // Each GetData call fills a Grasshopper wrapper from the wire or from the default, and
            // the plain values are only unwrapped through .Value when the options object is built.
            DA.GetData(0, ref gh_num);
            GH_Boolean intersting = null;
            DA.GetData(1, ref intersting);
            GH_Boolean abs = null;
            GH_Number lower = null, upper=null;
            DA.GetData(2, ref lower);
            DA.GetData(3, ref upper);
            DA.GetData(4, ref abs);
            // The constructor takes the flags in the order absolute, interesting, count, which
            // differs from the input order; with all defaults this is Results1DOption(false,
            // false, 0).
            GH_Results1dOptions res = new GH_Results1dOptions(new Results1DOption(abs.Value, intersting.Value, gh_num.Value));
            
            DA.SetData(0, res);
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) {
            return base.Write(writer);
        }
        public override Guid ComponentGuid { get { return new Guid("{b7cde0f5-9a2b-44b9-89a0-1cddfce40ec5}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.BeamAttribute; } }
    }
}
