/*
 * Adds Grasshopper canvas objects that send the structural model to GSA, GWA text and IFC, plus
 * one that builds an IFC-to-analysis class filter. The bake parameter reads its bake options from
 * the document-level settings object through EnsureSettings on every action. It copies those
 * options into a fresh BakeOptions, adjusts that copy for the chosen action, and hands it to
 * pelnoVan.bakeVirtual. Its custom attributes draw a name capsule beside an icon capsule and run
 * the bake on a left double-click. The two streaming components call pelnoVan.ExportToIFC only
 * while their Enabled input is true, and output the path only when the export reports success.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

using ZenviNia.Structure;
using ZenviNia.Ifc;
using System.Drawing;

namespace ZenviNia.GH
{
    /// <summary>
    /// Output-only parameter that carries a single status string and acts mostly through its
    /// context menu and double-click; it also implements IGH_StateAwareObject.
    /// </summary>
    public class GH_GGBakeStructure : GH_Param<GH_String>, IGH_StateAwareObject
    {
        /// <summary>
        /// Static reference assigned in Read to the instance being loaded.
        /// </summary>
        internal static GH_GGBakeStructure mBake = null;
        /// <summary>
        /// Text emitted as the parameter's only value; it stays empty until a clipboard GWA export
        /// writes a message into it.
        /// </summary>
        internal string mDataString = "";

        public GH_GGBakeStructure()
          : base(new GH_InstanceDescription(valroLix.mPref + "BakeModel", valroLix.mPref + "Bake", "Bake Model", valroLix.mGHCat, valroLix.mGHSubCat))
        { }
        public GH_GGBakeStructure(GH_InstanceDescription description)
          : base(description)
        { }
        /// <summary>
        /// Hidden exposure keeps the parameter out of the toolbar while still letting documents
        /// that contain it load.
        /// </summary>
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.hidden; }
        }

        /// <summary>
        /// Shared by the "Bake Model" menu item and the double-click handler. It builds a
        /// BakeOptions from the document settings, sets ComAuto on that new options object for the
        /// configured GSA version, and then bakes; returnString is passed by ref, but nothing here
        /// reads it afterwards.
        /// </summary>
        internal void bake()
        {
            valroLixSettingsDocObject ss = valroLixSettingsDocObject.EnsureSettings(this);
            ZenviNia.Structure.StructureAnalysisModel.BakeOptions bo = new ZenviNia.Structure.StructureAnalysisModel.BakeOptions(ss.BakeOptions);
            bo.ComAuto = GSAComAuto.GetComAuto(ss.BakeOptions.Version, true);
            string returnString = "";
            pelnoVan.bakeVirtual(bo, ref returnString);
        }

        /// <summary>
        /// Runs when the solution collects data: the parameter has no sources, so it replaces any
        /// previous value with exactly one GH_String of mDataString.
        /// </summary>
        protected override void CollectVolatileData_Custom()
        {
            m_data.Clear();
            m_data.Append(new GH_String(mDataString));
        }

        /// <summary>
        /// Installs the two-capsule attributes that handle layout, drawing and the double-click
        /// bake.
        /// </summary>
        public override void CreateAttributes()
        { m_attributes = new GH_GGBakeSwitchAttributes(this); }
        /// <summary>
        /// Restoring state only marks the solution expired without recomputing; the state string
        /// itself is ignored.
        /// </summary>
        public void LoadState(string state)
        {
            ExpireSolution(false);
        }
        /// <summary>
        /// The menu is rebuilt every time it opens, so each check mark shows the settings or
        /// pelnoVan flags as they are at that moment.
        /// </summary>
        public override void AppendAdditionalMenuItems(ToolStripDropDown menu)
        {
          Menu_AppendSeparator(menu);
            valroLixSettingsDocObject settings = valroLixSettingsDocObject.EnsureSettings(this);
            ToolStripMenuItem versionMenu = Menu_AppendItem(menu, "GSAVersion");
            string[] names = Enum.GetNames(typeof(GSAVersion));
            EventHandler eh = new EventHandler(ChangeVersion);
            // The check mark compares the enum's integer value with its position in GetNames, so
            // it lands on the right entry only when GSAVersion values run 0, 1, 2… in declaration
            // order.
            int checkIndex = (int)settings.BakeOptions.Version;
            for (int i = 0; i < names.Length; i++)
                Menu_AppendItem(versionMenu.DropDown, names[i], eh, true, checkIndex == i);
            Menu_AppendItem(menu, "New Model Each Bake", new EventHandler(NewModelToggle), true, settings.BakeOptions.NewFile);
            Menu_AppendItem(menu, "Place In Clipboard", new EventHandler(ClipboardToggle), true, settings.BakeOptions.PlaceInClipboard);
            Menu_AppendItem(menu, "Suppress License Warnings", new EventHandler(LicenseToggle), true, pelnoVan.LicenseSuppression);

            Menu_AppendSeparator(menu);
            Menu_AppendItem(menu, "Bake Model", new EventHandler(Menu_Clicked), true, false);

            ToolStripMenuItem gwaFile = Menu_AppendItem(menu, "Export Model to GWA");
            Menu_AppendItem(gwaFile.DropDown, "File", new EventHandler(Menu_SaveClicked), true, false);
            Menu_AppendItem(gwaFile.DropDown, "Clipboard", new EventHandler(Menu_ClipboardGWAClicked), true, false);
            // Dot Delimiter is a global pelnoVan flag rather than a per-document setting; bakeGWA
            // reads it when choosing the delimiter.
            Menu_AppendItem(menu, "Dot Delimiter", new EventHandler(Menu_DotClicked), true, pelnoVan.DotDelimiter);

            ToolStripMenuItem ifcMenu = Menu_AppendItem(menu, "Export Model to IFC");
            Menu_AppendItem(ifcMenu.DropDown, "Export Model to IFC4", new EventHandler(BakeToIFC4));
            Menu_AppendItem(ifcMenu.DropDown, "Export Model to IFC2x3", new EventHandler(BakeToIFC2x3));

            Menu_AppendItem(menu, "Open Model in GSA", new EventHandler(OpenMenu_Clicked));
            ToolStripMenuItem ssi = Menu_AppendItem(menu, valroLix.mPref + " Components");
            Menu_AppendItem(ssi.DropDown, "Select all " + valroLix.mPref + " Components", new EventHandler(SelectSSI));
            Menu_AppendItem(ssi.DropDown, "Enable all " + valroLix.mPref + " Components", new EventHandler(EnableSSI));
            Menu_AppendItem(ssi.DropDown, "Disble all " + valroLix.mPref + " Components", new EventHandler(DisableSSI));
            Menu_AppendItem(ssi.DropDown, "Enable Preview all " + valroLix.mPref + " Components", new EventHandler(EnablePreviewSSI));
            Menu_AppendItem(ssi.DropDown, "Disble Preview all " + valroLix.mPref + " Components", new EventHandler(DisablePreviewSSI));
            Menu_AppendItem(menu, "Minimize Component Unique Identifiers", new EventHandler(MinimizeUniqueIDs));
        }

        /// <summary>
        /// Enum.Parse throws if the sender's text is not a GSAVersion name; the items built in
        /// AppendAdditionalMenuItems always use the exact enum names.
        /// </summary>
        protected void ChangeVersion(Object sender, EventArgs e)
        {
            ToolStripMenuItem ts = sender as ToolStripMenuItem;
            valroLixSettingsDocObject settings = valroLixSettingsDocObject.EnsureSettings(this);
            settings.BakeOptions.Version = (GSAVersion)Enum.Parse(typeof(GSAVersion), ts.Text);
        }
        /// <summary>
        /// The toggles below flip stored settings; they take effect on the next bake, not
        /// immediately.
        /// </summary>
        protected void ClipboardToggle(Object sender, EventArgs e)
        {
            valroLixSettingsDocObject settings = valroLixSettingsDocObject.EnsureSettings(this);
            settings.BakeOptions.PlaceInClipboard = !settings.BakeOptions.PlaceInClipboard;
        }
        protected void NewModelToggle(Object sender, EventArgs e)
        {
            valroLixSettingsDocObject settings = valroLixSettingsDocObject.EnsureSettings(this);
            settings.BakeOptions.NewFile = !settings.BakeOptions.NewFile;
        }
        /// <summary>
        /// Flips a flag held on pelnoVan, so it affects every user of that flag rather than only
        /// this document's settings.
        /// </summary>
        protected void LicenseToggle(Object sender, EventArgs e)
        {
            pelnoVan.LicenseSuppression = !pelnoVan.LicenseSuppression;
        }

        protected void Menu_Clicked(Object sender, EventArgs e)
        {
            bake();
        }
        /// <summary>
        /// A cancelled dialog returns before the settings are touched or anything is baked. On OK,
        /// the chosen file name becomes DocumentPath on a fresh options object.
        /// </summary>
        protected void Menu_SaveClicked(Object sender, EventArgs e)
        {
            SaveFileDialog save = new SaveFileDialog();
            save.Filter = "GSA Text (*.gwa)|*.gwa";
            if (save.ShowDialog() != DialogResult.OK)
                return;

            valroLixSettingsDocObject settings = valroLixSettingsDocObject.EnsureSettings(this);

            ZenviNia.Structure.StructureAnalysisModel.BakeOptions bo = new ZenviNia.Structure.StructureAnalysisModel.BakeOptions(settings.BakeOptions);
            bo.DocumentPath = save.FileName;
            string returnString = "";
            pelnoVan.bakeVirtual(bo, ref returnString);
        }
        protected void Menu_ClipboardGWAClicked(Object sender, EventArgs e)
        {
            bakeGWA();
        }
        protected void Menu_DotClicked(Object sender, EventArgs e)
        {
            pelnoVan.DotDelimiter = !pelnoVan.DotDelimiter;
        }
        /// <summary>
        /// Forces clipboard output, and sets CommaDelimeter to the inverse of DotDelimiter. For
        /// example, with Dot Delimiter unchecked the export is comma-delimited.
        /// </summary>
        protected void bakeGWA()
        {
            valroLixSettingsDocObject settings = valroLixSettingsDocObject.EnsureSettings(this);

            ZenviNia.Structure.StructureAnalysisModel.BakeOptions bo = new ZenviNia.Structure.StructureAnalysisModel.BakeOptions(settings.BakeOptions);
            bo.PlaceInClipboard = true;
            bo.CommaDelimeter = !pelnoVan.DotDelimiter;
            string returnString = "";
            pelnoVan.bakeVirtual(bo, ref returnString);
            // The output data and mDataString are both replaced, so the message shows now and is
            // also reproduced by CollectVolatileData_Custom on later solutions.
            m_data.Clear();
            // Format "G" is the general date/time pattern of the current culture.
            mDataString = "GWA data copied to clipboard at " + System.DateTime.Now.ToString("G");
            m_data.Append(new GH_String(mDataString));
        }
        /// <summary>
        /// The handlers below pass the current document to static helpers, so they act on every
        /// matching component in that document rather than on this object.
        /// </summary>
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
        /// Menu exports pass an empty path and default ConvertToIfcOptions. IFC4 maps to
        /// CoordinationView_V2 and IFC2x3 maps to DesignTransfer, the same mapping the streaming
        /// component uses.
        /// </summary>
        protected void BakeToIFC4(Object sender, EventArgs e)
        {
            pelnoVan.ExportToIFC(ModelView.CoordinationView_V2,"", new ZenviNia.Structure.StructureAnalysisModel.ConvertToIfcOptions());
        }
        protected void BakeToIFC2x3(Object sender, EventArgs e)
        {
            pelnoVan.ExportToIFC(ModelView.DesignTransfer,"", new ZenviNia.Structure.StructureAnalysisModel.ConvertToIfcOptions());
        }

        /// <summary>
        /// Opens a model for the version stored in the settings, passing an empty string as the
        /// second argument.
        /// </summary>
        protected void OpenMenu_Clicked(Object sender, EventArgs e)
        {
            valroLixSettingsDocObject settings = valroLixSettingsDocObject.EnsureSettings(this);
            pelnoVan.remoteOpen(settings.BakeOptions.Version, "");
        }
        /// <summary>
        /// Copies saved values into the document settings, but only for keys found in the file. For
        /// example, a file lacking "GSAVersion" leaves the current version untouched. It then
        /// defers to the base reader for the parameter's own data.
        /// </summary>
        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            mBake = this;
            bool clip = false;
            valroLixSettingsDocObject settings = valroLixSettingsDocObject.EnsureSettings(this);
            if (reader.TryGetBoolean("ClipSummary", ref clip))
            {
                settings.BakeOptions.PlaceInClipboard = clip;
            }
            string ss = "";
            GSAVersion vv = GSAVersion.v10_1;
            // Both conditions must hold: the key must exist and its text must name a GSAVersion.
            // Otherwise the stored version stays as it was.
            if (reader.TryGetString("GSAVersion", ref ss) && Enum.TryParse<GSAVersion>(ss, out vv))
                settings.BakeOptions.Version = vv;

            // The clip variable is reused here. TryGetBoolean assigns it only when "NewFile"
            // exists, and NewFile is set only in that case.
            if (reader.TryGetBoolean("NewFile", ref clip))
            {
                settings.BakeOptions.NewFile = clip;
            }
            return base.Read(reader);
        }

        /// <summary>
        /// Always reports the same constant state, which LoadState ignores anyway.
        /// </summary>
        public string SaveState()
        { return "False"; }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }

        /// <summary>
        /// Remote data with output kind means the parameter produces its value itself instead of
        /// receiving it through wires.
        /// </summary>
        public override GH_ParamData DataType { get { return GH_ParamData.remote; } }
        public override GH_ParamKind Kind { get { return GH_ParamKind.output; } }
        /// <summary>
        /// Grasshopper identifies this object in saved documents by this Guid, so changing it would
        /// stop existing files from finding the parameter.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{99da5c69-5825-4b39-a537-4b853aa346c5}"); } }
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return ZenviNia.Properties.Resources.BakeStructure;
            }
        }
        public override bool IconCapableUI { get { return false; } }
    }
    /// <summary>
    /// Draws the parameter as a text capsule showing the nickname, with a fixed 40-pixel capsule to
    /// its right that holds the bake icon.
    /// </summary>
    public class GH_GGBakeSwitchAttributes : GH_Attributes<GH_GGBakeStructure>
    {
        /// <summary>
        /// Both capsules are built lazily in PrepareForRender and disposed and nulled together in
        /// ExpireLayout, so they are always rebuilt as a pair.
        /// </summary>
        protected GH_Capsule mNameCapsule = null;
        protected GH_Capsule mSwitchCapsule = null;
        private const int mSwitchWidth = 40;

        public override bool HasOutputGrip { get { return true; } }
        public override bool HasInputGrip { get { return true; } }
        public override bool TooltipEnabled { get { return false; } }
        public GH_GGBakeSwitchAttributes(GH_GGBakeStructure owner)
          : base(owner)
        {
            PerformLayout();
        }

        /// <summary>
        /// Disposing and clearing the capsules forces PrepareForRender to rebuild them at the new
        /// geometry before the next draw.
        /// </summary>
        public override void ExpireLayout()
        {
            base.ExpireLayout();
            if (mNameCapsule != null)
            {
                mNameCapsule.Dispose();
                mNameCapsule = null;
            }
            if (mSwitchCapsule != null)
            {
                mSwitchCapsule.Dispose();
                mSwitchCapsule = null;
            }
        }

        /// <summary>
        /// Width is the nickname's width plus 10, at least 20, plus the switch width, and the
        /// height is 20. For example, a nickname measuring 50 px gives 60 + 40 = 100.
        /// </summary>
        protected override void Layout()
        {
            System.Drawing.Size sz = GH_FontServer.MeasureString(Owner.NickName, GH_FontServer.Standard);

            Bounds = new System.Drawing.RectangleF(Pivot.X, Pivot.Y, Math.Max(20, sz.Width + 10) + mSwitchWidth, 20);
        }

        /// <summary>
        /// Only the left button bakes. Afterwards the layout is expired and the solution
        /// recomputed, so the output reflects the new state; other buttons fall through to Ignore.
        /// </summary>
        public override GH_ObjectResponse RespondToMouseDoubleClick(GH_Canvas sender, GH_CanvasMouseEvent e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                Owner.bake();
                ExpireLayout();
                Owner.ExpireSolution(true);
                return GH_ObjectResponse.Handled;
            }
            return GH_ObjectResponse.Ignore;
        }

        /// <summary>
        /// The order matters. Building the name capsule first shrinks Bounds by the switch width,
        /// for example from 100 to 60, so the switch capsule starts at that right edge (pivot X +
        /// 60) and spans 40. Bounds is then widened back to 100, with the height now 26 instead of
        /// Layout's 20.
        /// </summary>
        protected override void PrepareForRender(GH_Canvas iCanvas)
        {
            if (mNameCapsule == null)
            {
                RectangleF rec = Bounds;
                rec.Width -= mSwitchWidth;
                rec.Height = 26;
                Bounds = rec;
                mNameCapsule = GH_Capsule.CreateTextCapsule(rec, rec, GH_Palette.Black, Owner.NickName);
            }
            if (mSwitchCapsule == null)
            {
                RectangleF rec = Bounds;
                rec.X = rec.Right;
                rec.Width = mSwitchWidth;
                rec.Height = 26;
                mSwitchCapsule = GH_Capsule.CreateCapsule(rec, GH_Palette.Normal);   
                rec = Bounds ;
                rec.Width = rec.Width + mSwitchWidth;
                Bounds = rec;
                // The output grip is placed on the switch capsule at the attribute's output-grip
                // height, since the switch forms the right edge.
                mSwitchCapsule.AddOutputGrip(OutputGrip.Y);
            }
        }

        /// <summary>
        /// Uses both capsules without a null check, so it depends on PrepareForRender having built
        /// them first.
        /// </summary>
        protected override void Render(GH_Canvas canvas, Graphics graphics, GH_CanvasChannel channel)
        {
            if (channel == GH_CanvasChannel.Objects)
            {
                RectangleF rec = Bounds;
                // Skips drawing when the bounds, padded by 10, fall outside the viewport.
                if (canvas.Viewport.IsVisible(ref rec, 10f) == false)
                    return;

                mNameCapsule.Render(canvas.Graphics, Selected, Owner.Locked, true);
                mSwitchCapsule.Render(canvas.Graphics, Selected, Owner.Locked, false);

                // Below 40% zoom the icon is omitted. Above it, the 24 px icon is centred in the
                // switch box: a 40-wide box gives an offset of (40 - 24) / 2 = 8.
                if (canvas.Viewport.Zoom > 0.4)
                {
                    System.Drawing.Rectangle rec2 = new Rectangle();
                    rec2.Width = rec2.Height = 24;
                    rec2.X = mSwitchCapsule.Box.X + (mSwitchCapsule.Box.Width - 24) / 2; ;
                    rec2.Y = mSwitchCapsule.Box.Y + 1;
                    canvas.Graphics.DrawImage(ZenviNia.Properties.Resources.BakeStructure, rec2);
                }
            }
        }
    }

    /// <summary>
    /// Streaming component that writes IFC whenever it solves with Enabled true, and exposes
    /// options to merge adjacent elements and include the analysis definition.
    /// </summary>
    public class ggStreamBakeIfc : valroLixSolveBase
    {
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.logo_ifc24x24; } }
        public ggStreamBakeIfc()
          : base(valroLix.mPref + "StreamBakeToIfc", "ggSBI", "Stream Bake Ifc", valroLix.mGHCat, valroLix.mGHSubCat)
        {
            Hidden = true;
        }

        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.tertiary | GH_Exposure.obscure; }
        }

        /// <summary>
        /// Enabled and Path are optional. Enabled defaults to false, so a new instance exports
        /// nothing until it is switched on.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Enabled", "E", "Enabled", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("IFC4", "R", "IFC4 schema", GH_ParamAccess.item, true);
            pManager.AddTextParameter("Path", "P", "FilePath", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Analysis", "A", "Include Structural Analysis definition", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Merge", "M", "Merge adjacent linear elements into a common physical.  Element end releases (such as torsion) will prevent merge", GH_ParamAccess.item, true); 
            pManager[0].Optional = pManager[2].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Path", "P", "Path file to generated IFC file", GH_ParamAccess.item);
        }

        /// <summary>
        /// Does nothing and leaves the output empty unless input 0 yields true. The path from input
        /// 2, possibly empty, is resolved by filePathWithGhDefault with the ".ifc" extension. Any
        /// exception becomes an error message that includes the stack trace instead of propagating.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            try
            {
                bool bEnabled = false;
                var path = "";
                bool bIFC4 = true;
                bool bAnalysis = true;
                bool bMerge = true;
                if (DA.GetData(0, ref bEnabled) && bEnabled)
                {
                    mEnabled = true;
                    DA.GetData(1, ref bIFC4);
                    path = "";
                    string ghPath = OnPingDocument().FilePath;
                    DA.GetData(2, ref path);
                    path = valroLixBasic.filePathWithGhDefault(path, OnPingDocument(), ".ifc", false);
                    DA.GetData(3, ref bAnalysis);
                    DA.GetData(4, ref bMerge);

                    // A true IFC4 input, the default, selects CoordinationView_V2; false selects
                    // DesignTransfer.
                    ModelView mv = bIFC4 ? ModelView.CoordinationView_V2 : ModelView.DesignTransfer;
                    ZenviNia.Structure.StructureAnalysisModel.ConvertToIfcOptions options = new ZenviNia.Structure.StructureAnalysisModel.ConvertToIfcOptions();
                    options.MergeAdjacentCurveElements = bMerge;
                    options.GenerateStructureAnalysis = bAnalysis;
                    // The path is output only when ExportToIFC returns true, so a failed export
                    // leaves the output empty without adding an error.
                    if (pelnoVan.ExportToIFC(mv, path, options))
                        DA.SetData(0, path);
                }
            }
            catch (Exception e)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "ggIFC" + e.Message + e.StackTrace);
            }
        }

        public override Guid ComponentGuid { get { return new Guid("b33c77ae-ebf7-422f-8ae8-b204d51b34e8"); } }
    }
    /// <summary>
    /// Same registration names and export path as ggStreamBakeIfc, but with a different Guid,
    /// hidden exposure and no Analysis or Merge inputs.
    /// </summary>
    public class ggStreamBakeIfc_OBSOLETE : valroLixSolveBase
    {
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.logo_ifc24x24; } }
        public ggStreamBakeIfc_OBSOLETE()
          : base(valroLix.mPref + "StreamBakeToIfc", "ggSBI", "Stream Bake Ifc", valroLix.mGHCat, valroLix.mGHSubCat)
        {
          Hidden = true;
        }

        public override GH_Exposure Exposure
        {
          get { return GH_Exposure.hidden; }
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
          pManager.AddBooleanParameter("Enabled", "E", "Enabled", GH_ParamAccess.item, false);
          pManager.AddBooleanParameter("IFC4", "R", "IFC4 schema", GH_ParamAccess.item, true);
          pManager.AddTextParameter("Path", "P", "FilePath", GH_ParamAccess.item);
          pManager[0].Optional = pManager[2].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
          pManager.AddTextParameter("Path", "P", "Path file to written file", GH_ParamAccess.item);
        }

        /// <summary>
        /// Runs the same flow as ggStreamBakeIfc.SolveInstance, but always passes
        /// default-constructed ConvertToIfcOptions.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
          try
          {
            bool bEnabled = false;
            var path = "";
            bool bIFC4 = true;
            if (DA.GetData(0, ref bEnabled) && bEnabled)
            {
              mEnabled = true;
              DA.GetData(1, ref bIFC4);
              path = "";
              string ghPath = OnPingDocument().FilePath;
              DA.GetData(2, ref path);

              path = valroLixBasic.filePathWithGhDefault(path, OnPingDocument(), ".ifc", false);
              ZenviNia.Structure.StructureAnalysisModel.ConvertToIfcOptions options = new ZenviNia.Structure.StructureAnalysisModel.ConvertToIfcOptions();
              if (pelnoVan.ExportToIFC(bIFC4 ? ModelView.CoordinationView_V2 : ModelView.DesignTransfer, path, options))
                DA.SetData(0, path);
            }
          }
            catch (Exception e)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "ggIFC" + e.Message + e.StackTrace);
            }
        }

        public override Guid ComponentGuid { get { return new Guid("{CF8E8AAC-87FC-4CCF-984C-433AE020E6FE}"); } }
    }
    /// <summary>
    /// Packs an IFC class list and optional text-match lists into a ClassFilter wrapped as a
    /// Grasshopper goo item.
    /// </summary>
    public class ggConvertIfcFilter : valroLixComp
    {
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.logo_ifc24x24; } }
        public ggConvertIfcFilter()
          : base(valroLix.mPref + "ConvertIfcFilter", "F", "IFC Elemnt filter for converting from IFC to Structural Analysis", valroLix.mGHCat, valroLix.mGHSubCat)
        { }

        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.primary | GH_Exposure.obscure; }
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Ifc Class", "C", "Ifc Classes to include in analysis element identification, comma delimited", GH_ParamAccess.item);
            pManager.AddTextParameter("Type Contains", "T", "List of strings for Type related filter search", GH_ParamAccess.list);
            pManager.AddTextParameter("Name Contains", "N", "List of strings for Name related filter search", GH_ParamAccess.list);
            pManager.AddTextParameter("Tag Contains", "T", "List of strings for Tag related filter search", GH_ParamAccess.list);
            pManager.AddTextParameter("Descrip Contains", "D", "List of strings for Description related filter search", GH_ParamAccess.list);

            // Only the class input is required; the four match lists may be left unconnected.
            pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Ifc Filter", "F", "Convert From Ifc Filter", GH_ParamAccess.item);
        }

        /// <summary>
        /// If input 0 yields no string, a default-constructed ClassFilter is still output rather
        /// than nothing. Unconnected optional lists stay empty, so the filter receives empty lists
        /// instead of nulls.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<string> types = new List<string>();
            List<string> names = new List<string>();
            List<string> tags = new List<string>();
            List<string> descrips = new List<string>();
            ZenviNia.Ifc.IfcStructuralAnalysisModel.ConvertFromIfcOptions.ClassFilter cFilter = new ZenviNia.Ifc.IfcStructuralAnalysisModel.ConvertFromIfcOptions.ClassFilter();
            string str = "";
            if (DA.GetData(0, ref str))
            {
                // The comma-delimited class text goes to ApplicableFilter as-is; it is not split
                // here.
                ZenviNia.Ifc.ApplicableFilter f = new ZenviNia.Ifc.ApplicableFilter(str);
                DA.GetDataList(1, types);
                DA.GetDataList(2, names);
                DA.GetDataList(3, tags);
                DA.GetDataList(4, descrips);
                cFilter = new ZenviNia.Ifc.IfcStructuralAnalysisModel.ConvertFromIfcOptions.ClassFilter(f, types, names, tags, descrips);
            }

            DA.SetData(0, new Structure.GH_ConvertFromIfcClassFilter(cFilter));
        }
        /// <summary>
        /// Baking is turned off because the output is a filter object, not geometry.
        /// </summary>
        public override bool IsBakeCapable { get { return false; } }
        public override Guid ComponentGuid { get { return new Guid("{413F1250-D716-40F4-8DD1-F9C4C9486B4F}"); } }
    }
}
