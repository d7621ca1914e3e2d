/*
 * Two Grasshopper components send the structural model to a GSA application through
 * pelnoVan.bakeVirtual. In each solve, the chosen GSA version and other options are written into
 * the BakeOptions of the object returned by valroLixSettingsDocObject.EnsureSettings. A new
 * BakeOptions is then built from them, and only when a trigger fires does the code fetch a COM
 * automation object and bake. ggBakeModel also takes units, project settings and an Enabled input
 * that forces the bake. The hidden ggBakeModelSS_OBSOLETE instead offers a context menu for GWA
 * export to file or clipboard, IFC export, and bulk actions on the plugin's components. Bake logs
 * and exceptions appear as warning messages on the component.
 */
using System;
using System.IO;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using ZenviNia.SolviFen;
using ZenviNia.Ifc;
using ZenviNia.Structure;
using Rhino.Geometry;
using Rhino.Runtime;
using System.Windows.Forms;
using GH_IO.Serialization;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Bakes when the button, the menu or the Enabled input triggers it, and reports the result on
    /// the Succeeded output.
    /// </summary>
    public class ggBakeModel : ggBakeAbstract
    {
        public ggBakeModel() : base()
        {
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            double factor = SolviFen.SolviFen.mScaleToCAD;
            string[] temp = Enum.GetNames(typeof(GSAVersion));
            // The Version default is whatever GSAComAuto.DetectVersion returns when inputs are
            // registered, stored as its int value so it lines up with the enum names.
            GSAVersion gsaVersion = GSAComAuto.DetectVersion();
            pManager.AddIntegerParameter("Version", "V", "GSA Bake Version"+ valroLixBasic.summarizeEnum(temp), GH_ParamAccess.item, (int)gsaVersion);
            valroLixBasic.setIntParameterWithEnum(pManager[0] as Param_Integer, temp);

            pManager.AddGenericParameter("Units", "U", "GSA Project Unit Settings", GH_ParamAccess.item);
            pManager.AddBooleanParameter("New Model", "N", "New Model Each Bake", GH_ParamAccess.item, true);
            pManager.AddGenericParameter("Project Settings", "P", "Project Settings. Set Via the Project Settings Component", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Enabled", "E", "Actively Bake the Structure. If set to true the Button will be overriden to bake the structure.", GH_ParamAccess.item, false);
            // Only Units and Project Settings are optional; Version, New Model and Enabled always
            // have defaults.
            pManager[1].Optional = pManager[3].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddBooleanParameter("Succeeded", "S", "Succeeded", GH_ParamAccess.item);
            pManager.AddGenericParameter("API Object", "M", "The application COM/API Object" + valroLixBasic.NotImplementedMsg(), GH_ParamAccess.item);
            pManager.AddTextParameter("Log", "L", "Log of Bake"+ valroLixBasic.NotImplementedMsg(), GH_ParamAccess.item);
        }
        /// <summary>
        /// Writes the inputs into settings.BakeOptions, builds a new options object from them, and
        /// bakes only if a trigger fires.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string templatePath = "";
            bool overWrite = true;
            // This placeholder is replaced only when the Units input supplies data.
            GH_Units ghUnitSettings = new GH_Units();
            valroLixSettingsDocObject settings = valroLixSettingsDocObject.EnsureSettings(this);
            int i = 0;
            GSAVersion version = GSAVersion.v6;
            DA.GetData(0, ref i);
            // The enum cast does no range check, so an integer with no named member passes
            // through, and Message shows it as a number.
            try
            {
                version = (GSAVersion)i;
            }
            catch (Exception) { }
            Message = "GSA " + version.ToString();
            settings.BakeOptions.Version = version;
            // Units and project settings are written into settings.BakeOptions only when their
            // inputs supply data; otherwise the bake uses whatever that object already holds.
            if (DA.GetData(1, ref ghUnitSettings))
                settings.BakeOptions.UnitSettings = ghUnitSettings.Value;
            DA.GetData(2, ref overWrite);
            settings.BakeOptions.NewFile = overWrite;
            GH_ProjectSettings ghProject = null;
            if (DA.GetData(3, ref ghProject))
                settings.BakeOptions.ProjectSettings = ghProject.Value;
            // TemplatePath and ComAuto are set on this new object, not on settings.BakeOptions.
            StructureAnalysisModel.BakeOptions options = new StructureAnalysisModel.BakeOptions(settings.BakeOptions);
            options.TemplatePath = templatePath;
            bool bake = false;
            // A true Enabled both sets the inherited mEnabled flag and, through bake, triggers
            // this solve directly.
            if (DA.GetData(4, ref bake) && bake)
                mEnabled = true;
            try
            {
                // The || stops at the first true, so if ButtonActivate returns true, MenuActivate
                // is not called in this solve.
                if (ButtonActivate() || MenuActivate() || bake)
                {
                    // A COM object is fetched for each bake, using the version just written into
                    // the settings.
                    options.ComAuto = GSAComAuto.GetComAuto(settings.BakeOptions.Version, true);
                    string log = "";
                    pelnoVan.bakeVirtual(options, ref log);
                    // A non-empty log becomes a warning, but Succeeded is still set to true,
                    // because it only means the bake call returned without an exception.
                    if (!String.IsNullOrEmpty(log))
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, log);
                    DA.SetData(0, true);
                }
                else
                    DA.SetData(0, false);
            }
            catch (Exception e)
            {
                // On an exception no Succeeded value is set; the warning joins the prefix, the
                // message and the stack trace with no separator.
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, valroLix.mPref + e.Message + e.StackTrace);
            }
        }
        public override System.Guid ComponentGuid
        {
            get { return new System.Guid("{3506139C-2F37-4850-A905-1ECBE3057817}"); }
        }
    }


    /// <summary>
    /// Hidden from the toolbar; it bakes on its button or on the Bake Model menu item and offers
    /// the export and component menus.
    /// </summary>
    public class ggBakeModelSS_OBSOLETE : valroLixButtonComponentSolveBase, IGH_StateAwareObject
    {
        /// <summary>
        /// Static, so all instances share it; Read sets it to the instance loaded most recently.
        /// </summary>
        internal static ggBakeModelSS_OBSOLETE mBake = null;
        /// <summary>
        /// One-shot flag: Menu_Clicked sets it and MenuActivate clears it.
        /// </summary>
        bool mActivateByMenu;
        /// <summary>
        /// Returns true once after each menu click and resets the flag, so one click bakes in at
        /// most one solve.
        /// </summary>
        protected bool MenuActivate()
        {
            if (mActivateByMenu)
            {
                mActivateByMenu = false;
                return true;
            }
            else
                return false;
        }

        private static String description = "Bake model to GSA Application.  Start GSA application prior and close opening dialog.  If GSA is not running, the com interface will start a background instance that user can't access (useful for solver situation).  Right click for component context menue with options to copy GWA data to clipboard to paste into GSA Gateway";
        public ggBakeModelSS_OBSOLETE()
            : base(valroLix.mPref + "BakeModel", "ggBS", description, valroLix.mGHCat, valroLix.mGHSubCat)
        { }
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.hidden; }
        }

        public override string getButtonText()
        {
            return "Bake Model";
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            double factor = SolviFen.SolviFen.mScaleToCAD;
            string[] temp = Enum.GetNames(typeof(GSAVersion));
            GSAVersion gsaVersion = GSAComAuto.DetectVersion();
            pManager.AddIntegerParameter("Version", "V", "GSA Bake Version" + valroLixBasic.summarizeEnum(temp), GH_ParamAccess.item, (int)gsaVersion);
            valroLixBasic.setIntParameterWithEnum(pManager[0] as Param_Integer, temp);
            pManager.AddBooleanParameter("New Model", "N", "New Model Each Bake", GH_ParamAccess.item, true);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Log", "L", "Log of Bake" + valroLixBasic.NotImplementedMsg(), GH_ParamAccess.item);
            pManager.AddBooleanParameter("Succeeded", "S", "Succeeded", GH_ParamAccess.item);
            pManager.AddGenericParameter("API Object", "M", "The application COM/API Object" + valroLixBasic.NotImplementedMsg(), GH_ParamAccess.item);
        }
        /// <summary>
        /// Same version handling as ggBakeModel, but with no Units or Project Settings inputs and
        /// no Enabled trigger.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string templatePath = "";
            bool overWrite = true;
            valroLixSettingsDocObject settings = valroLixSettingsDocObject.EnsureSettings(this);
            int i = 0;
            GSAVersion version = GSAVersion.v6;
            DA.GetData(0, ref i);
            try
            {
                version = (GSAVersion)i;
            }
            catch (Exception) { }
            Message = "GSA " + version.ToString();
            settings.BakeOptions.Version = version;
            DA.GetData(1, ref overWrite);
            StructureAnalysisModel.BakeOptions options = new StructureAnalysisModel.BakeOptions(settings.BakeOptions);
            options.TemplatePath = templatePath;

            try
            {
                // If ButtonActivate is true, MenuActivate is not called, so a pending menu flag
                // stays set and fires on a later solve.
                if (ButtonActivate() || MenuActivate())
                {
                    options.ComAuto = GSAComAuto.GetComAuto(settings.BakeOptions.Version, true);
                    string log = "";
                    pelnoVan.bakeVirtual(options, ref log);
                    if (!String.IsNullOrEmpty(log))
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, log);
                }
            }
            catch (Exception e)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, valroLix.mPref + e.Message + e.StackTrace);
            }
        }

        #region Menu

        /// <summary>
        /// Saves no state; LoadState ignores its argument and only expires the solution, without
        /// scheduling a recompute.
        /// </summary>
        public String SaveState()
        {
            return String.Empty;
        }

        public void LoadState(String state)
        {
            this.ExpireSolution(false);
        }

        /// <summary>
        /// The checkmarks for clipboard, license suppression and dot delimiter show the current
        /// values when the menu is built.
        /// </summary>
        public override void AppendAdditionalMenuItems(ToolStripDropDown menu)
        {
            GH_DocumentObject.Menu_AppendSeparator(menu);
            valroLixSettingsDocObject settings = valroLixSettingsDocObject.EnsureSettings(this);
            GH_DocumentObject.Menu_AppendItem(menu, "Place In Clipboard", new EventHandler(ClipboardToggle), true, settings.BakeOptions.PlaceInClipboard);
            GH_DocumentObject.Menu_AppendItem(menu, "Suppress License Warnings", new EventHandler(LicenseToggle), true, pelnoVan.LicenseSuppression);
            GH_DocumentObject.Menu_AppendSeparator(menu);

            GH_DocumentObject.Menu_AppendItem(menu, "Bake Model", new EventHandler(Menu_Clicked));
            ToolStripMenuItem gwaToolStripMenuItem = GH_DocumentObject.Menu_AppendItem(menu, "Export Model to GWA");
            GH_DocumentObject.Menu_AppendItem(gwaToolStripMenuItem.DropDown, "File", new EventHandler(Menu_SaveClicked));
            GH_DocumentObject.Menu_AppendItem(gwaToolStripMenuItem.DropDown, "Clipboard", new EventHandler(Menu_ClipboardGWAClicked));
            GH_DocumentObject.Menu_AppendItem(menu, "Dot Delimiter", new EventHandler(Menu_DotClicked), true, pelnoVan.DotDelimiter);
            ToolStripMenuItem ifcToolStripMenuItem = GH_DocumentObject.Menu_AppendItem(menu, "Export Model to IFC");
            GH_DocumentObject.Menu_AppendItem(ifcToolStripMenuItem.DropDown, "Export Model to IFC4", new EventHandler(BakeToIFC4));
            GH_DocumentObject.Menu_AppendItem(ifcToolStripMenuItem.DropDown, "Export Model to IFC2x3", new EventHandler(BakeToIFC2x3));
            GH_DocumentObject.Menu_AppendItem(menu, "Open Model in " + valroLix.mApplication, new EventHandler(OpenMenu_Clicked));

            ToolStripMenuItem compToolStripMenuItem = GH_DocumentObject.Menu_AppendItem(menu, valroLix.mPref + " Components");
            GH_DocumentObject.Menu_AppendItem(compToolStripMenuItem.DropDown, "Select all " + valroLix.mPref + " Components", new EventHandler(SelectSSI));
            GH_DocumentObject.Menu_AppendItem(compToolStripMenuItem.DropDown, "Enable all " + valroLix.mPref + " Components", new EventHandler(this.EnableSSI));
            GH_DocumentObject.Menu_AppendItem(compToolStripMenuItem.DropDown, "Disble all " + valroLix.mPref + " Components", new EventHandler(this.DisableSSI));
            GH_DocumentObject.Menu_AppendItem(compToolStripMenuItem.DropDown, "Enable Preview all " + valroLix.mPref + " Components", new EventHandler(this.EnablePreviewSSI));
            GH_DocumentObject.Menu_AppendItem(compToolStripMenuItem.DropDown, "Disble Preview all " + valroLix.mPref + " Components", new EventHandler(this.DisablePreviewSSI));
            GH_DocumentObject.Menu_AppendItem(menu, "Minimize Component Unique Identifiers", new EventHandler(this.MinimizeUniqueIDs));

        }
        /// <summary>
        /// Flips PlaceInClipboard in the settings object, which the following bakes copy through
        /// their BakeOptions.
        /// </summary>
        protected void ClipboardToggle(Object sender, EventArgs e)
        {
            valroLixSettingsDocObject settings = valroLixSettingsDocObject.EnsureSettings(this);
            settings.BakeOptions.PlaceInClipboard = !settings.BakeOptions.PlaceInClipboard;
        }
        protected void LicenseToggle(Object sender, EventArgs e)
        {
            pelnoVan.LicenseSuppression = !pelnoVan.LicenseSuppression;
        }
        /// <summary>
        /// ExpireSolution(true) schedules a new solve, and there MenuActivate consumes the flag set
        /// here.
        /// </summary>
        protected void Menu_Clicked(Object sender, EventArgs e)
        {
            mActivateByMenu = true;
            this.ExpireSolution(true);
        }
        /// <summary>
        /// Cancelling the dialog returns before anything is baked; otherwise the bake is written to
        /// the chosen .gwa path and its log is discarded.
        /// </summary>
        protected void Menu_SaveClicked(Object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "GSA Text (*.gwa)|*.gwa";
            if (dialog.ShowDialog() != DialogResult.OK) return;
            valroLixSettingsDocObject settings = valroLixSettingsDocObject.EnsureSettings(this);
            string log = "";
            pelnoVan.bakeVirtual(new StructureAnalysisModel.BakeOptions(settings.BakeOptions) { DocumentPath = dialog.FileName }, ref log);
        }
        protected void Menu_ClipboardGWAClicked(Object sender, EventArgs e)
        {
            bakeGWA();
        }
        /// <summary>
        /// Flips pelnoVan.DotDelimiter, which bakeGWA reads when choosing between comma and dot
        /// delimiters.
        /// </summary>
        protected void Menu_DotClicked(Object sender, EventArgs e)
        {
            pelnoVan.DotDelimiter = !pelnoVan.DotDelimiter;
        }
        /// <summary>
        /// Bakes to the clipboard with CommaDelimeter set to the opposite of DotDelimiter, then
        /// reports the time in the Log output.
        /// </summary>
        protected void bakeGWA()
        {
            valroLixSettingsDocObject settings = valroLixSettingsDocObject.EnsureSettings(this);
            string log = "";
            pelnoVan.bakeVirtual(new StructureAnalysisModel.BakeOptions(settings.BakeOptions) { PlaceInClipboard = true, CommaDelimeter = !pelnoVan.DotDelimiter }, ref log);
            // Writes straight into output 0 (Log) outside a solve, replacing its data with one
            // string at path {0}, index 0; the "G" format gives the general date and time in the
            // current culture.
            Params.Output[0].ClearData();
            string str = "GWA data copied to clipboard at " + DateTime.Now.ToString("G");
            Params.Output[0].AddVolatileData(new Grasshopper.Kernel.Data.GH_Path(0), 0, new GH_String(str));
        }

        protected void SelectSSI(Object sender, EventArgs e)
        {
            valroLixComp.SelectSSI(OnPingDocument());
        }
        protected void DisableSSI(Object sender, EventArgs e)
        {
            valroLixComp.enableSSI(OnPingDocument(), false);
        }
        protected void EnableSSI(Object sender, EventArgs e)
        {
            valroLixComp.enableSSI(OnPingDocument(), true);
        }
        /// <summary>
        /// previewStatusSSI gets true here and false in EnablePreviewSSI, so its flag is the
        /// opposite of enable.
        /// </summary>
        protected void DisablePreviewSSI(Object sender, EventArgs e)
        {
            valroLixComp.previewStatusSSI(OnPingDocument(), true);
        }
        protected void EnablePreviewSSI(Object sender, EventArgs e)
        {
            valroLixComp.previewStatusSSI(OnPingDocument(), false);
        }
        protected void MinimizeUniqueIDs(Object sender, EventArgs e)
        {
            ggGuidComp.MinimizeUniqueIds(OnPingDocument());
        }
        /// <summary>
        /// The IFC4 item uses ModelView.LegacySpaceBoundary and the IFC2x3 item uses
        /// ModelView.Legacy.
        /// </summary>
        protected void BakeToIFC4(Object sender, EventArgs e)
        {
            pelnoVan.ExportToIFC(ModelView.LegacySpaceBoundary);
        }
        protected void BakeToIFC2x3(Object sender, EventArgs e)
        {
            pelnoVan.ExportToIFC(ModelView.Legacy);
        }
        /// <summary>
        /// Opens the application for the version last stored in settings.BakeOptions, which a solve
        /// or a load may have set.
        /// </summary>
        protected void OpenMenu_Clicked(Object sender, EventArgs e)
        {
            valroLixSettingsDocObject settings = valroLixSettingsDocObject.EnsureSettings(this);
            pelnoVan.remoteOpen(settings.BakeOptions.Version, "");
        }
        /// <summary>
        /// Records this instance in mBake, copies a saved ClipSummary flag into PlaceInClipboard
        /// when present, then lets the base class read the rest.
        /// </summary>
        public override bool Read(GH_IReader reader)
        {
            mBake = this;
            bool clipSumamry = false;
            valroLixSettingsDocObject settings = valroLixSettingsDocObject.EnsureSettings(this);
            if (reader.TryGetBoolean("ClipSummary", ref clipSumamry))
                settings.BakeOptions.PlaceInClipboard = clipSumamry;
            return base.Read(reader);
        }
        #endregion

        public override System.Guid ComponentGuid
        {
            get { return new System.Guid("{A7E2C4AA-FA68-446B-BAAB-3E625D3777B8}"); }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get { return ZenviNia.Properties.Resources.BakeStructure; }
        }

    }
}
