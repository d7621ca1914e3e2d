/*
 * Grasshopper component for exporting a Karamba model to a GSA file, with a clipboard option
 * toggled from the context menu and saved with the document. Its inputs are an enable flag, the
 * model, a ComBake flag, a file path and a GSA version. SolveInstance only runs the Karamba check
 * and raises an error when none is found; it reads no inputs and sets no output.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using ZenviNia.Structure;

namespace ZenviNia
{
    public class valroLixExportKaramba : GH_Component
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
        /// Records an undo step before flipping the flag, then expires the solution with recompute
        /// so the component runs again with the new setting.
        /// </summary>
        private void Menu_TransformClicked(object sender, EventArgs e) { RecordUndoEvent("Clipboard"); Clipboard = !Clipboard; ExpireSolution(true); }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            writer.SetBoolean("Clipboard", Clipboard);
            return base.Write(writer);
        }
        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            // Documents saved without this key keep the default of false.
            if (reader.ItemExists("Clipboard"))
                mClipboard = reader.GetBoolean("Clipboard");
            return base.Read(reader);
        }

        public valroLixExportKaramba()
          : base("ggKarambaToGSA", "ggKarambaGSA", "Export Karamba model to GSA", GH.valroLix.mGHCat, ggKarambaDetect.subcategory)
        {
            // Hidden turns off the component's viewport preview.
            Hidden = true;
        }
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.primary; }
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Enabled", "E", "Enabled", GH_ParamAccess.item, false);
            pManager.AddGenericParameter("Model", "M", "Karamaba Model", GH_ParamAccess.item);
            pManager.AddBooleanParameter("ComBake", "C", "ComBake", GH_ParamAccess.item, false);
            pManager.AddTextParameter("FilePath", "P", "Path to save file", GH_ParamAccess.item, "");
            string[] strVersions = Enum.GetNames(typeof(GSAVersion));
            // The Version input is an integer whose description lists the GSAVersion names and
            // whose default is the integer value of v10. pManager[4] is this fifth input, which
            // the helper then ties to those names.
            pManager.AddIntegerParameter("Version", "V", "GSA Version " + GH.valroLixBasic.summarizeEnum(strVersions), GH_ParamAccess.item, (int)GSAVersion.v10);
            GH.valroLixBasic.setIntParameterWithEnum(pManager[4] as Param_Integer, strVersions);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Log", "L", "Log", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string log = "";
            if (ggKarambaDetect.CheckKaramba(ref log) == KarambaReference.None)
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, log);
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{1146EDBC-1940-4C06-AD23-935E33B9A01E}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return Properties.Resources.GWAFromFileGSA01; }
        }
    }
}
