/*
 * Adds one or two clickable buttons below a Grasshopper component's body, and defines a bake
 * component that uses one of them. Two abstract bases, one built on GH_Component and one on
 * valroLixSolveBase, both attach the same attributes class. That class lays out and draws the
 * buttons, and turns a left press and release over a button into pressed flags and a solution
 * expiry. Derived components read those flags during their solve through ButtonActivate and
 * ButtonTwoActivate. The bake component adds a context menu whose items toggle shared settings,
 * call pelnoVan export and open routines, or set a one-shot flag and expire the solution.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Attributes;
using Grasshopper.Kernel.Types;
using Grasshopper.GUI.Canvas;
using Grasshopper.GUI;
using Rhino.Geometry;
using GH_IO.Serialization;
using ZenviNia.Ifc;
using ZenviNia.Structure;

namespace ZenviNia.GH
{
    /// <summary>
    /// Static header values shared across the GH namespace: icon bitmaps loaded once from the
    /// resources, and the category, prefix and label strings used to name and describe components.
    /// </summary>
    internal class valroLix
    {
        #region Header
        internal static System.Drawing.Bitmap mAddNode = Properties.Resources.NodeCreate;
        internal static System.Drawing.Bitmap mAddBeam = Properties.Resources.BeamCreate;
        internal static System.Drawing.Bitmap mAddFE = Properties.Resources.FEpoints;
        internal static System.Drawing.Bitmap mGenFE = Properties.Resources.FEmesh;
        internal static System.Drawing.Bitmap mNodeAtt = Properties.Resources.NodeAttribute;
        internal static System.Drawing.Bitmap mNodeRestraint = Properties.Resources.NodeRestraint;
        internal static System.Drawing.Bitmap mNodeSupport = Properties.Resources.NodeSupport;
        internal static System.Drawing.Bitmap mCreateList = Properties.Resources.ListCreate;
        internal static System.Drawing.Bitmap mBeamAtt = Properties.Resources.BeamAttribute;
        internal static System.Drawing.Bitmap mBeamRel = Properties.Resources.BeamRelease;
        internal static System.Drawing.Bitmap mBeamType = Properties.Resources.BeamType;
        internal static System.Drawing.Bitmap mBake = Properties.Resources.BakeStructure;
        internal static System.Drawing.Bitmap mTribLoad = Properties.Resources.TributoryLoad;
        internal static string mGHCat = "MelmeBexAnalysis";
        internal static string mGHCatShortName = "SA";
        internal static string mApplication = "GSA";
        /// <summary>
        /// Prefix joined to component names such as the bake component's "BakeModel" and to the
        /// bake menu's component-group item texts.
        /// </summary>
        internal static string mPref = "fenbeVia";
        internal static string mGHSubCat = "GSA";
        internal static string mLabelBeam = "Beam";
        internal static string mLabelNode = "Node";
        internal static string mLabelLoadCase = "Case";
        internal static string mLabelLoadCaseAbr = "C";
        internal static string mGH_Member = "Member";
        #endregion
    }
    /// <summary>
    /// Base for button components that derive directly from GH_Component. It uses the same button
    /// attributes as valroLixButtonComponentSolveBase.
    /// </summary>
    public abstract class valroLixButtonComponentNonSolve : GH_Component
    {
        public abstract string getButtonText();
        public virtual string getButtonTextTwo() { return ""; }
        /// <summary>
        /// Placeholder names for the parameterless constructor; real components pass their own
        /// through the five-argument overload.
        /// </summary>
        public valroLixButtonComponentNonSolve() : base("ABlank", "Agg", "ANot to be used", "A", "A") { }
        public valroLixButtonComponentNonSolve(string sName, string sAbbreviation, string sDescription, string sCategory, string sSubCategory) : base(sName, sAbbreviation, sDescription, sCategory, sSubCategory) { }
        /// <summary>
        /// The button texts are read here, when the attributes are created, so overrides of
        /// getButtonText and getButtonTextTwo must be ready by then. The default empty second text
        /// produces a single-button layout.
        /// </summary>
        public override void CreateAttributes()
        {
            this.m_attributes = new valroLixButtonComponent_Attributes(this, getButtonText(), getButtonTextTwo());
        }
        /// <summary>
        /// Reports whether button one is currently held down. It returns false when the attributes
        /// are not the button attributes type, for example before CreateAttributes has run.
        /// </summary>
        protected bool ButtonActivate()
        {
            return (this.m_attributes as valroLixButtonComponent_Attributes)?.Activate ?? false;
        }
        protected bool ButtonTwoActivate()
        {
            return (this.m_attributes as valroLixButtonComponent_Attributes)?.Activate2 ?? false;
        }
    }
    /// <summary>
    /// Same button handling as valroLixButtonComponentNonSolve, but built on valroLixSolveBase.
    /// </summary>
    public abstract class valroLixButtonComponentSolveBase : valroLixSolveBase
    {
        public abstract string getButtonText();
        public virtual string getButtonTextTwo() { return ""; }
        public valroLixButtonComponentSolveBase() : base("ABlank", "Agg", "ANot to be used", "A", "A") { }
        public valroLixButtonComponentSolveBase(string sName, string sAbbreviation, string sDescription, string sCategory, string sSubCategory) : base(sName, sAbbreviation, sDescription, sCategory, sSubCategory) { }
        /// <summary>
        /// Mirrors the NonSolve base, so either base gives derived components the same button
        /// behaviour.
        /// </summary>
        public override void CreateAttributes()
        {
            this.m_attributes = new valroLixButtonComponent_Attributes(this, getButtonText(), getButtonTextTwo());
        }
        protected bool ButtonActivate()
        {
            return (this.m_attributes as valroLixButtonComponent_Attributes)?.Activate ?? false;
        }
        protected bool ButtonTwoActivate()
        {
            return (this.m_attributes as valroLixButtonComponent_Attributes)?.Activate2 ?? false;
        }
    }
    #region Button Attribute
    /// <summary>
    /// Component attributes that add up to two full-width buttons under the normal component body.
    /// The public Activate and Activate2 flags record which button is pressed between mouse down
    /// and mouse up.
    /// </summary>
    public class valroLixButtonComponent_Attributes : GH_ComponentAttributes
    {
        private Rectangle ButtonOneBounds { get; set; }
        private Rectangle ButtonTwoBounds { get; set; }
        private string ButtonTextOne;
        private string ButtonTextTwo;
        /// <summary>
        /// Set only when a non-empty second text is given; it controls the extra layout height, the
        /// second capsule and the second button's bounds.
        /// </summary>
        private bool InitButtonTwo = false;

        public bool Activate = false;
        public bool Activate2 = false;
        public valroLixButtonComponent_Attributes(GH_Component owner, string buttonText1, string buttonText2) : base(owner)
        {
            ButtonTextOne = buttonText1;
            if (!string.IsNullOrEmpty(buttonText2))
            {
                InitButtonTwo = true;
                ButtonTextTwo = buttonText2;
            }
        }

        /// <summary>
        /// Lets the base lay out the body first and then extends the bounds downward by 22 units
        /// per button. With two buttons the height grows by 44: button one starts 44 above the new
        /// bottom and button two 22 above it. Each is then shrunk by 2 on every side, leaving an
        /// 18-unit-high capsule.
        /// </summary>
        protected override void Layout()
        {
            base.Layout();
            Rectangle componentBounds = GH_Convert.ToRectangle(Bounds);
            int buttonNumber = InitButtonTwo ? 2 : 1;
            componentBounds.Height += 22 * buttonNumber;

            Rectangle buttonOneBounds = componentBounds;
            buttonOneBounds.Y = buttonOneBounds.Bottom - 22 * buttonNumber;
            buttonOneBounds.Height = 22;
            buttonOneBounds.Inflate(-2, -2);

            // With a single button, ButtonTwoBounds keeps its default empty rectangle, which
            // contains no point, so the second button's hit test in the mouse handlers never
            // matches.
            if (InitButtonTwo)
            {
                Rectangle buttonTwoBounds = componentBounds;
                buttonTwoBounds.Y = buttonTwoBounds.Bottom - 22;
                buttonTwoBounds.Height = 22;
                buttonTwoBounds.Inflate(-2, -2);
                ButtonTwoBounds = buttonTwoBounds;
            }


            // Bounds must be widened so the canvas treats clicks in the button strip as hits on
            // this object and draws it there.
            Bounds = componentBounds;
            ButtonOneBounds = buttonOneBounds;
        }

        protected override void Render(GH_Canvas canvas, System.Drawing.Graphics graphics, GH_CanvasChannel channel)
        {
            base.Render(canvas, graphics, channel);

            // Buttons are drawn only on the Objects channel, after the base has drawn the body. A
            // pressed button is drawn grey and an unpressed one black.
            if (channel == GH_CanvasChannel.Objects)
            {
                GH_Capsule button = Activate == false
                    ? GH_Capsule.CreateTextCapsule(ButtonOneBounds, ButtonOneBounds, GH_Palette.Black, ButtonTextOne, 2, 0)
                    : GH_Capsule.CreateTextCapsule(ButtonOneBounds, ButtonOneBounds, GH_Palette.Grey, ButtonTextOne, 2, 0);

                button.Render(graphics, Selected, Owner.Locked, false);
                // Each capsule is created fresh on every render and disposed straight after
                // drawing.
                button.Dispose();

                if (InitButtonTwo)
                {
                    GH_Capsule buttonTwo = Activate2 == false
                   ? GH_Capsule.CreateTextCapsule(ButtonTwoBounds, ButtonTwoBounds, GH_Palette.Black, ButtonTextTwo, 2, 0)
                   : GH_Capsule.CreateTextCapsule(ButtonTwoBounds, ButtonTwoBounds, GH_Palette.Grey, ButtonTextTwo, 2, 0);

                    buttonTwo.Render(graphics, Selected, Owner.Locked, false);
                    buttonTwo.Dispose();
                }                
            }
        }

        /// <summary>
        /// A left release over a button expires the owner's solution before clearing that button's
        /// flag. The solve run from that expiry can therefore still see the pressed state through
        /// ButtonActivate. Button one is tested first.
        /// </summary>
        public override GH_ObjectResponse RespondToMouseUp(GH_Canvas sender, GH_CanvasMouseEvent e)
        {
            if (e.Button == MouseButtons.Left)
            {
                RectangleF buttonOneBounds = ButtonOneBounds;
                RectangleF buttonTwoBounds = ButtonTwoBounds;

                if (buttonOneBounds.Contains(e.CanvasLocation))
                {
                    Owner.ExpireSolution(true);
                    Activate = false;
                    sender.Refresh();
                    return GH_ObjectResponse.Release;
                }
                if (buttonTwoBounds.Contains(e.CanvasLocation))
                {
                    Owner.ExpireSolution(true);
                    Activate2 = false;
                    sender.Refresh();
                    return GH_ObjectResponse.Release;
                }
                // A release outside both buttons after a press cancels it: the flags are cleared
                // and the view is redrawn without recomputing.
                if (Activate || Activate2)
                {
                    Activate = false;
                    Activate2 = false;
                    sender.Refresh();
                    return GH_ObjectResponse.Release;
                }
            }

            return base.RespondToMouseUp(sender, e);
        }

        /// <summary>
        /// A left press over a button sets its flag and returns Capture so the canvas routes the
        /// matching mouse up back here, even if the pointer has moved off the button.
        /// </summary>
        public override GH_ObjectResponse RespondToMouseDown(GH_Canvas sender, GH_CanvasMouseEvent e)
        {
            if (e.Button == MouseButtons.Left)
            {
                RectangleF buttonOneBounds = ButtonOneBounds;
                RectangleF buttonTwoBounds = ButtonTwoBounds;

                if (buttonOneBounds.Contains(e.CanvasLocation))
                {
                    Activate = true;
                    sender.Refresh();
                    return GH_ObjectResponse.Capture;
                }
                if (buttonTwoBounds.Contains(e.CanvasLocation))
                {
                    Activate2 = true;
                    sender.Refresh();
                    return GH_ObjectResponse.Capture;
                }
            }

            return base.RespondToMouseDown(sender, e);
        }
    }
    #endregion
    #region Bake
    /// <summary>
    /// Bake component with a button and a context menu for exporting and opening the model and
    /// managing the prefixed components. It implements IGH_StateAwareObject so that loading a state
    /// triggers recomputation.
    /// </summary>
    public abstract class ggBakeAbstract : valroLixButtonComponentSolveBase, IGH_StateAwareObject
    {
        /// <summary>
        /// Static reference to the instance most recently deserialised through Read, shared by
        /// every bake component.
        /// </summary>
        internal static ggBakeAbstract mBake = null;
        /// <summary>
        /// One-shot request set by the "Bake Model" menu item. MenuActivate returns true once and
        /// then resets it.
        /// </summary>
        internal bool mActivateByMenu = false;
        public ggBakeAbstract() : base(valroLix.mPref + "BakeModel", "ggBS", description, valroLix.mGHCat, valroLix.mGHSubCat)
        { }
        protected bool MenuActivate() { if (mActivateByMenu) { mActivateByMenu = false; return true; } return false; }
        /// <summary>
        /// Hidden and obscure, so the component does not appear on the toolbar panels.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden | GH_Exposure.obscure; } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.BakeStructure; } }
        private static string description = "Bake model to GSA Application.  Start GSA application prior and close opening dialog.  If GSA is not running, the com interface will start a background instance that user can't access (useful for solver situation).  Right click for component context menu with options to copy GWA data to clipboard to paste into GSA Gateway";
        public override string getButtonText() { return "Bake Model"; }
        /// <summary>
        /// No state is stored; LoadState only expires the solution without recomputing at once.
        /// </summary>
        public string SaveState() { return ""; }
        public void LoadState(string state) { ExpireSolution(false); }
        public override void AppendAdditionalMenuItems(ToolStripDropDown menu)
        {
            Menu_AppendSeparator(menu);
            valroLixSettingsDocObject set = valroLixSettingsDocObject.EnsureSettings(this);
            // The checked states come from the document's settings object and from pelnoVan's
            // static flags, so the menu shows current values each time it opens.
            Menu_AppendItem(menu, "Place In Clipboard", ClipboardToggle, true, set.BakeOptions.PlaceInClipboard);
            Menu_AppendItem(menu, "Suppress License Warnings", LicenseToggle, true, pelnoVan.LicenseSuppression);
            Menu_AppendSeparator(menu);
            // Sets mActivateByMenu and expires the solution, so the following solve can treat the
            // menu click like a button press through MenuActivate.
            Menu_AppendItem(menu, "Bake Model", new EventHandler(Menu_Clicked), true, false);
            ToolStripMenuItem debug = (Menu_AppendItem(menu, "Export Model to GWA"));
            Menu_AppendItem(debug.DropDown, "File", new EventHandler(Menu_SaveClicked), true, false);
            Menu_AppendItem(debug.DropDown, "Clipboard", new EventHandler(Menu_ClipboardGWAClicked), true, false);
            Menu_AppendItem(menu, "Dot Delimiter", Menu_DotClicked, true, pelnoVan.DotDelimiter);
            ToolStripMenuItem bakeToIfc = (Menu_AppendItem(menu, "Export Model to IFC"));
            Menu_AppendItem(bakeToIfc.DropDown, "Export Model to IFC4", BakeToIFC4);
            Menu_AppendItem(bakeToIfc.DropDown, "Export Model to IFC2x3", BakeToIFC2x3);
            Menu_AppendItem(menu, "Open Model in " + valroLix.mApplication, OpenMenu_Clicked);
            ToolStripMenuItem selComp = Menu_AppendItem(menu, valroLix.mPref + " Components");
            Menu_AppendItem(selComp.DropDown, "Select all " + valroLix.mPref + " Components", this.SelectSSI);
            Menu_AppendItem(selComp.DropDown, "Enable all " + valroLix.mPref + " Components", this.EnableSSI);
            Menu_AppendItem(selComp.DropDown, "Disble all " + valroLix.mPref + " Components", this.DisableSSI);
            Menu_AppendItem(selComp.DropDown, "Enable Preview all " + valroLix.mPref + " Components", this.EnablePreviewSSI);
            Menu_AppendItem(selComp.DropDown, "Disble Preview all " + valroLix.mPref + " Components", this.DisablePreviewSSI);
            Menu_AppendItem(menu, "Minimize Component Unique Identifiers", this.MinimizeUniqueIDs);
        }
        protected void ClipboardToggle(object sender, EventArgs e)
        {
            valroLixSettingsDocObject set = valroLixSettingsDocObject.EnsureSettings(this);
            // Flips the clipboard option held in the document settings object rather than a field
            // on this component.
            set.BakeOptions.PlaceInClipboard = !set.BakeOptions.PlaceInClipboard;
        }
        protected void LicenseToggle(object sender, EventArgs e)
        {
            pelnoVan.LicenseSuppression = !pelnoVan.LicenseSuppression;
        }
        /// <summary>
        /// The flag must be set before ExpireSolution so the solve started by that call can read
        /// it.
        /// </summary>
        protected void Menu_Clicked(object sender, EventArgs e)
        {
            mActivateByMenu = true;
            this.ExpireSolution(true);
        }
        protected void SelectSSI(object sender, EventArgs e)
        {
            valroLixComp.SelectSSI(OnPingDocument());
        }
        protected void DisableSSI(object sender, EventArgs e)
        {
            valroLixComp.enableSSI(OnPingDocument(), false);
        }
        protected void EnableSSI(object sender, EventArgs e)
        {
            valroLixComp.enableSSI(OnPingDocument(), true);
        }
        protected void DisablePreviewSSI(object sender, EventArgs e)
        {
            valroLixComp.previewStatusSSI(OnPingDocument(), true);
        }
        protected void EnablePreviewSSI(object sender, EventArgs e)
        {
            valroLixComp.previewStatusSSI(OnPingDocument(), false);
        }
        protected void MinimizeUniqueIDs(object sender, EventArgs e)
        {
            ggGuidComp.MinimizeUniqueIds(OnPingDocument());
        }
        /// <summary>
        /// Nothing is exported if the dialog is not confirmed. Otherwise a copy of the document's
        /// bake options, with DocumentPath set to the chosen file, is passed to bakeVirtual.
        /// </summary>
        protected void Menu_SaveClicked(object sender, EventArgs e)
        {            
            System.Windows.Forms.SaveFileDialog dlg = new System.Windows.Forms.SaveFileDialog();
            dlg.Filter = "GSA Text (*.gwa)|*.gwa";
            if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

            valroLixSettingsDocObject set = valroLixSettingsDocObject.EnsureSettings(this);
            string uri = "";
            pelnoVan.bakeVirtual(new StructureAnalysisModel.BakeOptions(set.BakeOptions) { DocumentPath = dlg.FileName }, ref uri);
        }
        protected void Menu_ClipboardGWAClicked(object sender, EventArgs e) { bakeGWA(); }
        protected void Menu_DotClicked(object sender, EventArgs e) { pelnoVan.DotDelimiter = !pelnoVan.DotDelimiter; }
        /// <summary>
        /// Bakes to the clipboard with a copy of the document options. The comma delimiter is on
        /// exactly when the dot delimiter is off. A timestamped message then replaces whatever is
        /// in the third output.
        /// </summary>
        protected void bakeGWA()
        {
            valroLixSettingsDocObject set = valroLixSettingsDocObject.EnsureSettings(this);
            string uri = "";
            pelnoVan.bakeVirtual(new StructureAnalysisModel.BakeOptions(set.BakeOptions) { PlaceInClipboard = true, CommaDelimeter = !pelnoVan.DotDelimiter }, ref uri);
            // Assumes the component has at least three outputs. The data is cleared first so the
            // output holds only the single message, at path {0}, index 0.
            Params.Output[2].ClearData();
            string msg = "GWA data copied to clipboard at " + DateTime.Now.ToString("G");
            Params.Output[2].AddVolatileData(new Grasshopper.Kernel.Data.GH_Path(0), 0, new GH_String(msg));
        }
        /// <summary>
        /// Both IFC exports pass an empty string and default conversion options and differ only in
        /// the model view.
        /// </summary>
        protected void BakeToIFC4(object sender, EventArgs e)
        {
            pelnoVan.ExportToIFC(ModelView.DesignTransfer, "", new StructureAnalysisModel.ConvertToIfcOptions());
        }
        protected void BakeToIFC2x3(object sender, EventArgs e)
        {
            pelnoVan.ExportToIFC(ModelView.Ifc2x3DesignTransfer, "", new StructureAnalysisModel.ConvertToIfcOptions());
        }
        protected void OpenMenu_Clicked(object sender, EventArgs e)
        {
            valroLixSettingsDocObject set = valroLixSettingsDocObject.EnsureSettings(this);
            // Opens the model in the application using the version stored in the document's bake
            // options.
            pelnoVan.remoteOpen(set.BakeOptions.Version, "");
        }
        /// <summary>
        /// Records this instance in the static mBake and applies the saved "ClipSummary" flag to
        /// the document settings only when the key is present. Otherwise the current setting is
        /// left as it is.
        /// </summary>
        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            mBake = this;
            bool isTrue = false;
            valroLixSettingsDocObject set = valroLixSettingsDocObject.EnsureSettings(this);
            if (reader.TryGetBoolean("ClipSummary", ref isTrue))
            {
                set.BakeOptions.PlaceInClipboard = isTrue;
            }
            // Base reading still runs after the custom key so the standard component data is
            // restored.
            return base.Read(reader);
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
    }
    #endregion
}
