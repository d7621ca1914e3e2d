/*
 * Grasshopper component that matches valroLixExportKaramba in name, menu, clipboard setting and
 * Karamba check. It differs in having hidden exposure, no Version input, and its own
 * ComponentGuid, which is how Grasshopper matches instances saved in documents to this class.
 * Solving only checks for Karamba and reports an error when none is found.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using ZenviNia.Structure;

namespace ZenviNia
{
    public class valroLixExportKaramba_OBSOLETE : GH_Component
    { 
        private bool mClipboard = false;
        public bool Clipboard
        {
            get { return mClipboard; }
            set { mClipboard = value; }
        }
        protected override void AppendAdditionalComponentMenuItems(ToolStripDropDown menu)
        {
            base.AppendAdditionalComponentMenuItems(menu);

            Menu_AppendItem(menu, "Set GWA data to Clipboard", Menu_TransformClicked, true, Clipboard);
        }
        /// <summary>
        /// Toggling records an undo step first, then recomputes so the new setting takes effect.
        /// </summary>
        private void Menu_TransformClicked(object sender, EventArgs e) { RecordUndoEvent("Clipboard"); Clipboard = !Clipboard; ExpireSolution(true); }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            writer.SetBoolean("Clipboard", Clipboard);
            return base.Write(writer);
        }
        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            // The key is optional when reading, so the flag stays false for data saved without it.
            if (reader.ItemExists("Clipboard"))
                mClipboard = reader.GetBoolean("Clipboard");
            return base.Read(reader);
        }

        public valroLixExportKaramba_OBSOLETE()
          : base("ggKarambaToGSA", "ggKarambaGSA", "Export Karamba model to GSA", GH.valroLix.mGHCat, ggKarambaDetect.subcategory)
        {
            Hidden = true;
        }
        public override GH_Exposure Exposure
        {
            // GH_Exposure.hidden keeps the component off the toolbar panels, while existing
            // instances still load.
            get { return GH_Exposure.hidden; }
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Enabled", "E", "Enabled", GH_ParamAccess.item, false);
            pManager.AddGenericParameter("Model", "M", "Karamaba Model", GH_ParamAccess.item);
            pManager.AddBooleanParameter("ComBake", "C", "ComBake", GH_ParamAccess.item, false);
            pManager.AddTextParameter("FilePath", "P", "Path to save file", GH_ParamAccess.item, "");
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Log", "L", "Log", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // log is filled by CheckKaramba. Only a None result raises an error, and nothing is
            // written to the Log output.
            string log = "";
            if (ggKarambaDetect.CheckKaramba(ref log) == KarambaReference.None)
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, log);
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{8159D38D-8CC6-4E0D-A142-54176EAAE0FB}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return Properties.Resources.GWAFromFileGSA01; }
        }
    }
}
