/*
 * Splits a footfall summary result set into separate outputs. Node IDs, case, result name and unit
 * come first, then the resonant, transient and maximum response factor lists, and finally the
 * overall max and min. Each output copies one field of the ResultSetFootfallSummary held by the
 * input wrapper, with no conversion or calculation.
 */
using System;
using System.Windows.Forms;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.GH;
using ZenviNia.Structure.Results;

namespace ZenviNia.GH.Structure {
    public class ggResultFootfallSummaryDecompose : GH_Component {
        public ggResultFootfallSummaryDecompose() : base(valroLix.mPref + "DecomposeResultSetFootfallSummary ", "ggRDFootfallSummary", "Decompose Footfall Summary Result", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager) {
            pManager.AddGenericParameter("Result Set", "R", "Footall Summary Result Set", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) {
            pManager.AddIntegerParameter("Node IDs", "I", "Node IDs", GH_ParamAccess.list);
            pManager.AddTextParameter("Case", "C", "Case", GH_ParamAccess.item);
            pManager.AddTextParameter("Result", "R", "Result", GH_ParamAccess.item);
            pManager.AddTextParameter("Unit", "U", "Unit", GH_ParamAccess.item);
            // The three factor outputs are flat lists, so entry k of each is read beside entry k
            // of the node ID list whenever the set keeps them aligned.
            pManager.AddNumberParameter("Resonant Response Factor", "R", "Max Resonant Response Factor Result", GH_ParamAccess.list);
            pManager.AddNumberParameter("Transient Response Factor", "T", "Max Transient Response Factor Result", GH_ParamAccess.list);
            pManager.AddNumberParameter("Maximum Response Factor", "M", "Max Response Factor Result", GH_ParamAccess.list);
            // Max and min are single items, kept separate from the three per-node lists.
            pManager.AddNumberParameter("Max", "M", "Max", GH_ParamAccess.item);
            pManager.AddNumberParameter("Min", "M", "Min", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA) {
            GH_ResultSetFootfallSummary gh = null;
            // Without a result set the method writes nothing, leaving every output empty.
            if (DA.GetData(0, ref gh)) {
                ResultSetFootfallSummary rs = gh.Value;
                DA.SetDataList(0, rs.mIDs);
                DA.SetData(1, rs.mCase);
                DA.SetData(2, rs.mResult);
                DA.SetData(3, rs.mUnit);
                DA.SetDataList(4, rs.mResultsResonantResponseFactor);
                DA.SetDataList(5, rs.mResultsTransientResponseFactor);
                DA.SetDataList(6, rs.mResultsMaxResponseFactor);
                DA.SetData(7, rs.mMax);
                DA.SetData(8, rs.mMin);
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) {
            return base.Write(writer);
        }
        /// <summary>
        /// This GUID ties saved definitions to the component and must not change.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{DD4C17D5-14B4-4CAC-BFCB-B84A0E72A23E}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.NodeAttribute; } }
    }
}
