/*
 * Drives the section-property panel. It fills the catalogue pickers and the grid from shared
 * plug-in options and the current analysis model. It turns clicks, edits and drags into changes on
 * that model's section properties. Construction only builds and trims the controls; the first time
 * the tab control's visibility changes, updateInterface binds the data, and bSet keeps that
 * binding from running again. Region, type and serial boxes cascade, each collection remembering
 * its last chosen child index, and updateSelected copies the three indices back into the options.
 * Most edits clear a section's cached geometry and then redraw only the affected property ids in
 * the active Rhino document.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Rhino;
using Rhino.Commands;
using ZenviNia.Structure;
using ZenviNia.Structure.GSA;
using ZenviNia.SectionCatalogue;
using ZenviNia.Ifc;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;
using ZenviNia.Gsa;

namespace ZenviNia
{
    public partial class ggPropDialog : UserControl
    {
        #region declarations
        /// <summary>
        /// Assigned once when the type is first used, so every dialog instance reads and writes the
        /// same options object; if GSAPlugIn.s_userOptions is later assigned a new object, this
        /// field still refers to the earlier one.
        /// </summary>
        internal static GeomGymOptions go = GSAPlugIn.s_userOptions;
        /// <summary>
        /// Cardinal point stamped onto new or refreshed section properties; it starts from the
        /// stored default and follows cbCardPoint afterwards.
        /// </summary>
        internal IfcCardinalPointReference mCardPoint = (IfcCardinalPointReference)go.DefaultCardinalPoint;
        internal ORIENTLOCALAXIS mOrient = (ORIENTLOCALAXIS)go.DefaultOrientation;
        /// <summary>
        /// Holds the id given to the most recent property created by btnNewProp_Click.
        /// </summary>
        internal int mNewID = 1;
        /// <summary>
        /// Cleared by setScaleText while it writes the text box, so txtSizeText_TextChanged does
        /// not push the shown value back into the model.
        /// </summary>
        private bool mApplyScaleText = true;
        /// <summary>
        /// Becomes true on the first updateInterface call; it makes the data binding run only once
        /// and keeps the Grasshopper message box from showing while the interface is being filled.
        /// </summary>
        private bool bSet = false;
        #endregion
        #region event handlers - constructor
        public ggPropDialog()
        {
            // The controls must exist before formComponents touches them; model data is not bound
            // here but later, in updateInterface.
            InitializeComponent();
            formComponents();
        }
        private void formComponents()
        {
            btnSecPropBlank.Image = ZenviNia.Properties.Resources.DragSecRV;
            btnHelpType.Image = ZenviNia.Properties.Resources.Menu;
            btnSerialHelp.Image = ZenviNia.Properties.Resources.json_env;
            btnHelpProp.Image = ZenviNia.Properties.Resources.NewProp;

            // The designer declares the columns with DataPropertyName set, so automatic generation
            // is turned off to avoid duplicate columns when the section-property collection is
            // bound.
            dataGridView1.AutoGenerateColumns = false;
            dataGridView1.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
            cbMaterial.Items.AddRange(StructMaterial.getMaterialTypeStrings());
            cbMaterial.SelectedIndex = 0;
            cbOrientLocalAxis.DataSource = Enum.GetValues(typeof(ORIENTLOCALAXIS));
            // Enum.GetValues lists the values sorted by value, so the stored orientation integer
            // is used directly as a list position.
            cbOrientLocalAxis.SelectedIndex = go.DefaultOrientation;
            // Setting Checked raises chkCaptions_CheckedChanged, which writes the same value back
            // to the options.
            chkCaptions.Checked = go.DefaultCreateCaption;

            // Removing these columns from the grid leaves the column fields alive, so handlers can
            // still compare against Type.Name, Level.Name, Captions.Name and Blank.Name.
            dataGridView1.Columns.Remove(Geometry);
            dataGridView1.Columns.Remove(Level);
            dataGridView1.Columns.Remove(Type);
            dataGridView1.Columns.Remove(Captions);
            dataGridView1.Columns.Remove(Blank);

            // These two pages are taken out of the tab control, so their controls are not shown.
            tabControl1.Controls.Remove(tabPage4);
            tabControl1.Controls.Remove(tabPage2);
            cbCardPoint.Enabled = false;

            rbCat.Checked = go.DefaultUseCatalogue;
            this.Controls.Remove(chkOption);
            // The stored scale times mScaleToCAD is shown; txtSizeText_TextChanged applies the
            // inverse conversion.
            txtSizeText.Text = (StructureModel.Defaults.ScaleText * SolviFen.SolviFen.mScaleToCAD).ToString(ggBasic.niDOT);
        }
        /// <summary>
        /// Copies the current region, type and serial positions into the shared options. It runs
        /// from Dispose, so the next updateInterface can restore them; a box with no selection
        /// stores -1, which updateInterface later treats as 0.
        /// </summary>
        internal void updateSelected()
        {
            GeomGymOptions options = go;
            if (options != null)
            {
                go.DefaultSelectRegion.regIndex = cbRegion.SelectedIndex;
                go.DefaultSelectRegion.typeIndex = cbType.SelectedIndex;
                go.DefaultSelectRegion.serialIndex = cbSerial.SelectedIndex;
            }
        }
        private void updateInterface()
        {
            // Set before bSet becomes true, so any CheckedChanged raised here skips the message
            // box.
            chkLinkGrasshopper.Checked = GSAPlugIn.s_userOptions.LinkGrasshopper;
            bSet = true;
            cbCardPoint.DataSource = StructPropSec.findBindingList();
            // The grid binds directly to the model's collection; the handlers map grid row r to
            // SectionProperties[r + 1].
            dataGridView1.DataSource = SolviFenUtil.Instance.AnalysisModel.Analysis.SectionProperties;
            Level.DataSource = StructPropSec.findBindingList();
            cbRegion.DataSource = StructureModel.mCatalogue.structRegions;
            // Each stored index is clamped so that anything negative or past the end falls back to
            // 0; for example, a saved regIndex of 5 with three regions selects region 0.
            int i = go.DefaultSelectRegion.regIndex;
            if (i >= cbRegion.Items.Count || i < 0)
                i = 0;
            cbRegion.SelectedIndex = i;
            // The type and serial lists are rebuilt here from the clamped saved indices rather
            // than from each collection's currIndex, which the SelectedIndexChanged handlers use.
            StructRegCollection src = cbRegion.SelectedItem as StructRegCollection;
            cbType.DataSource = new List<StructPropCollection>(src.profileList.Values);
            i = go.DefaultSelectRegion.typeIndex;
            if (i >= cbType.Items.Count || i < 0)
                i = 0;
            cbType.SelectedIndex = i;
            StructPropCollection catalog = cbType.SelectedItem as StructPropCollection;
            cbSerial.DataSource = new List<StructBaseProperties>(catalog.mSectLib.Values);
            i = go.DefaultSelectRegion.serialIndex;
            if (i >= cbSerial.Items.Count || i < 0)
                i = 0;
            cbSerial.SelectedIndex = i;

            // Only one radio button is set from the stored choice; checking rbLink raises
            // rbLink_CheckedChanged, which writes the same choice back.
            if (go.DefaultUseCatalogue)
                rbCat.Checked = true;
            else
                rbLink.Checked = true;
        }
        private void cbRegion_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebuilds the type list for the new region and restores the type last picked in that
            // region through its currIndex.
            if (cbRegion.SelectedItem is StructRegCollection src)
            {
                cbType.DataSource = new List<StructPropCollection>(src.profileList.Values);
                cbType.SelectedIndex = src.currIndex;
            }
        }
        private void cbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Records the new type position on the region, then rebuilds the serial list and
            // restores that type's own remembered serial.
            StructRegCollection src = cbRegion.SelectedItem as StructRegCollection;
            int index = cbType.SelectedIndex;
            src.currIndex = index;
            StructPropCollection catalog = cbType.SelectedItem as StructPropCollection;
            cbSerial.DataSource = new List<StructBaseProperties>(catalog.mSectLib.Values);
            cbSerial.SelectedIndex = catalog.currIndex;
        }
        private void cbSerial_SelectedIndexChanged(object sender, EventArgs e)
        {
            StructPropCollection catalog = cbType.SelectedItem as StructPropCollection;
            // Remembers the serial chosen within the current type, so returning to that type
            // restores it.
            catalog.currIndex = cbSerial.SelectedIndex;
        }
        private void GroupBox1_Enter(object sender, EventArgs e)
        {
        }
        private void tabControl1_Enter(object sender, EventArgs e)
        {
        }
        private void tabControl1_VisibleChanged(object sender, EventArgs e)
        {
            // Data binding waits until the control is first shown and then happens once;
            // btnDefault_Click calls updateInterface directly to rebind.
            if (!bSet)
                updateInterface();
        }
        private void btnSelect_Click(object sender, EventArgs e) => Command.InCommand();
        private void btnBlankMat_Click(object sender, EventArgs e) => Command.InCommand();
        private void btnMatTest_Click(object sender, EventArgs e) => Command.InCommand();
        #endregion
        #region event handlers for tab 1 (profile section buttons)
        private void btnNewProp_Click(object sender, EventArgs e)
        {
            try
            {
                // Takes the next index from the collection and names the property after it; for
                // example, id 4 gives NEWSET4. Any exception is swallowed. If no type or serial is
                // selected, buildDefString throws before Add, so nothing is added.
                mNewID = SolviFenUtil.Instance.AnalysisModel.Analysis.SectionProperties.NextIndex(1);
                GSASectionProperty sps = new GSASectionProperty(mNewID, "NEWSET" + mNewID.ToString());
                string def = buildDefString(sps);
                sps.Def = def;
                sps.IP = mCardPoint;
                sps.Cap = go.DefaultCreateCaption;
                SolviFenUtil.Instance.AnalysisModel.Analysis.SectionProperties.Add(sps);
                dataGridView1.Refresh();
            }
            catch (Exception)
            {
            }
        }
        private void btnCreateSecPropBlank_MouseDown(object sender, MouseEventArgs e)
        {
            // Starts a copy drag carrying a new StructPropSec with id -1 for a drop target to
            // receive; this handler is wired to btnHelpProp's MouseDown.
            var dragObject = new DataObject();
            StructPropSec spsBlank = new StructPropSec(-1);
            dragObject.SetData(spsBlank);
            DoDragDrop(dragObject, DragDropEffects.Copy);
        }
        private void cbCardPoint_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Affects only properties created or refreshed after this point; existing ones keep
            // their cardinal point.
            mCardPoint = (IfcCardinalPointReference)cbCardPoint.SelectedItem;
        }
        private void chkCaptions_CheckedChanged(object sender, EventArgs e)
        {
            go.DefaultCreateCaption = chkCaptions.Checked;
        }
        private string buildDefString(GSASectionProperty sps)
        {
            StructPropCollection catalog = cbType.SelectedItem as StructPropCollection;
            StructBaseProperties bp = cbSerial.SelectedItem as StructBaseProperties;
            // Joins the catalogue abbreviation and the serial title with one ampersand after
            // doubling any ampersand inside each part, so a lone & occurs only as the separator;
            // for example, abbreviation UB and title A&B give Source: UB&A&&B.
            return "Source: " + catalog.abrev.Replace("&", "&&") + "&" + bp.Title.Replace("&", "&&");
        }
        #endregion
        #region event handlers for tab 3 (Default model settings)
        private void btnMilliMeter_Click(object sender, EventArgs e)
        {
            // Number parsing uses the current culture while clipboard lines are read. The previous
            // format is restored at the end, and because exceptions are swallowed, that restore
            // also runs after a failure.
            NumberFormatInfo previous = ggBasic.ni;
            ggBasic.ni = CultureInfo.CurrentCulture.NumberFormat;
            try
            {
                if (Clipboard.ContainsText())
                {
                    List<int> ids = new List<int>();
                    List<string> lines = TextParsing.ReadClipboardLines();
                    int count = lines.Count;
                    for (int i = 0; i < count; i++)
                    {
                        // Lines that Parse turns into null are skipped, so only successfully
                        // parsed properties are added and their ids collected.
                        GSASectionProperty sps = GSASectionProperty.Parse(lines[i]);
                        if (sps != null)
                        {
                            ids.Add(sps.ID);
                            SolviFenUtil.Instance.AnalysisModel.Analysis.SectionProperties.Add(sps);
                        }
                    }
                    // Only the last argument carries ids; every other list is passed empty, and
                    // the draw call is skipped when nothing was added.
                    if (ids.Count > 0)
                        SolviFenUtil.Instance.AnalysisModel.DrawAnalysisGeometry(RhinoDoc.ActiveDoc, new List<StructNode>(), new List<int>(), new List<int>(), new List<int>(), new List<int>(), new List<int>(), ids);
                    this.Refresh();
                }
                else
                    ggBasic.printMessage("");
            }
            catch (Exception)
            {
            }
            ggBasic.ni = previous;
        }
        private void btnBlankModel_Click(object sender, EventArgs e)
        {
            // Each non-null, non-blank section property is written as one text line, with numbers
            // formatted in the current culture, and the block is copied to the clipboard. When
            // nothing qualifies, the clipboard is left untouched.
            NumberFormatInfo previous = ggBasic.ni;
            ggBasic.ni = CultureInfo.CurrentCulture.NumberFormat;
            try
            {
                string text = "";
                int count = SolviFenUtil.Instance.AnalysisModel.Analysis.SectionProperties.Count;
                // The collection is walked with 1-based indices from 1 to Count.
                for (int i = 1; i <= count; i++)
                {
                    GSASectionProperty sps = SolviFenUtil.Instance.AnalysisModel.Analysis.SectionProperties[i];
                    if (sps != null && !sps.IsBlank)
                        text = text + sps.ToString() + Environment.NewLine;
                }
                if (text != "")
                {
                    Clipboard.SetText(text);
                    ggBasic.printMessage("");
                }
            }
            catch (Exception)
            {
            }
            ggBasic.ni = previous;
        }
        private void btnDefault_Click(object sender, EventArgs e)
        {
            // After the catalogue reset, all pickers are rebound and the saved indices are clamped
            // again, so positions that no longer exist fall back to 0.
            StructureModel.resetCatalogue();
            updateInterface();
        }
        private void btnPython_Click(object sender, EventArgs e)
        {
            string folder = Environment.GetEnvironmentVariable("");
            Process process = new Process();
            process.StartInfo.FileName = folder + "";
            // The user profile directory is passed as one quoted argument, so a path containing
            // spaces stays a single argument.
            process.StartInfo.Arguments = "\"" + StructCatalogueCollection.getUserProfDir() + "\"";
            process.Start();
        }
        #endregion

        #region event handlers for tab 4 (element settings)
        private void btnElem_MouseDown(object sender, MouseEventArgs e)
        {
        }
        private void btnEG_Click(object sender, EventArgs e)
        {
        }
        private void btnSpaceB_Click(object sender, EventArgs e)
        {
        }
        private void btnRebarMB_Click(object sender, EventArgs e)
        {
        }
        private void btnSpaceW_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Green marks AxisY, the default orientation, and blue marks any other choice.
        /// </summary>
        private void cbOrientLocalAxis_SelectedIndexChanged(object sender, EventArgs e)
        {
            ORIENTLOCALAXIS orient = (ORIENTLOCALAXIS)cbOrientLocalAxis.SelectedItem;
            go.DefaultOrientation = (int)orient;
            if (orient == ORIENTLOCALAXIS.AxisY)
                cbOrientLocalAxis.ForeColor = Color.Green;
            else
                cbOrientLocalAxis.ForeColor = Color.Blue;
        }
        #endregion
        #region event handlers for datagridview
        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Ignored while a Rhino command is running. The clicked column is identified by
                // name, and row r maps to the 1-based property r + 1.
                if (Command.InCommand())
                    return;
                string columnName = dataGridView1.Columns[e.ColumnIndex].Name;
                if (string.Compare(columnName, update.Name) == 0)
                {
                    // Graphic column: clears the property's cached section, re-stamps its
                    // definition and cardinal point from the current pickers, and redraws only
                    // that id.
                    GSASectionProperty sps = SolviFenUtil.Instance.AnalysisModel.Analysis.SectionProperties[e.RowIndex + 1];
                    if (sps == null)
                        return;
                    sps.ClearSection();
                    string def = buildDefString(sps);
                    sps.IP = mCardPoint;
                    sps.Def = def;
                    SolviFenUtil.Instance.AnalysisModel.DrawAnalysisGeometry(RhinoDoc.ActiveDoc, new List<StructNode>(), new List<int>(), new List<int>(), new List<int>(), new List<int>(), new List<int>(), new List<int>(new int[] { sps.ID }));
                    RhinoDoc.ActiveDoc.Views.Redraw();
                    this.Refresh();
                }
                if (string.Compare(columnName, newProp.Name) == 0)
                {
                    // Prop column: when the clicked row is the last one (RowIndex + 1 equals
                    // Count), that row is removed; otherwise a property numbered RowIndex + 1 is
                    // added. Either way, that index is redrawn.
                    int index = e.RowIndex + 1;
                    if (index == SolviFenUtil.Instance.AnalysisModel.Analysis.SectionProperties.Count)
                        SolviFenUtil.Instance.AnalysisModel.Analysis.SectionProperties.RemoveAt(e.RowIndex);
                    else
                        SolviFenUtil.Instance.AnalysisModel.Analysis.SectionProperties.Add(new GSASectionProperty(index));
                    SolviFenUtil.Instance.AnalysisModel.DrawAnalysisGeometry(RhinoDoc.ActiveDoc, new List<StructNode>(), new List<int>(), new List<int>(), new List<int>(), new List<int>(), new List<int>(), new List<int>(new int[] { index }));
                }
                if (string.Compare(columnName, select.Name) == 0)
                {
                    int index = e.RowIndex + 1;
                    // findElement returns how many elements were selected, and returns 0 both when
                    // none match and when it fails.
                    int ans = findElement(index, true);
                    if (ans > 0)
                    {
                        ggBasic.printMessage(ans.ToString() + " elements have been processed for ip " + index.ToString());
                        RhinoDoc.ActiveDoc.Views.Redraw();
                    }
                    else
                        ggBasic.printMessage("The IP " + index.ToString() + " was not found to be associated with any GSA element objects in current model");
                }
            }
            catch (Exception ex)
            {
                // Failures here are reported to the user rather than swallowed, and the grid is
                // refreshed afterwards either way.
                ggBasic.printMessage(ex.StackTrace + "\n" + ex.Message);
            }
            this.Refresh();
        }
        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Header cells report index -1 and are ignored, as are Ref and Type edits and the
                // three checkbox columns, which the dirty-state handler covers. Any other edit
                // clears the current row's cached section and redraws that id.
                if (e.RowIndex < 0 || e.ColumnIndex < 0)
                    return;
                if (dataGridView1.Columns[e.ColumnIndex].Name == RefCol.Name)
                    return;
                if (dataGridView1.Columns[e.ColumnIndex].Name == Type.Name)
                    return;
                string columnName = dataGridView1.Columns[dataGridView1.CurrentCell.ColumnIndex].Name;
                if (columnName == Captions.Name || columnName == Flag.Name || columnName == Blank.Name)
                    return;
                StructPropSec sps = SolviFenUtil.Instance.AnalysisModel.Analysis.SectionProperties[dataGridView1.CurrentCell.RowIndex + 1];
                if (sps != null)
                    sps.ClearSection();
                List<int> ids = new List<int>();
                ids.Add(sps.ID);
                SolviFenUtil.Instance.AnalysisModel.DrawAnalysisGeometry(RhinoDoc.ActiveDoc, new List<StructNode>(), new List<int>(), new List<int>(), new List<int>(), new List<int>(), new List<int>(), ids);
            }
            catch (Exception)
            {
            }
        }
        private void dataGridView1_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            string columnName = dataGridView1.Columns[dataGridView1.CurrentCell.ColumnIndex].Name;
            // A checkbox cell normally commits only when focus leaves it, so the edit is committed
            // here at once; this pushes the new value into the bound property before its cached
            // section is cleared.
            if (columnName == Captions.Name || columnName == Flag.Name || columnName == Blank.Name)
            {
                dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);
                StructPropSec sps = SolviFenUtil.Instance.AnalysisModel.Analysis.SectionProperties[dataGridView1.CurrentCell.RowIndex + 1];
                if (sps != null)
                    sps.ClearSection();
            }
        }
        private void dataGridView1_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Only the Level combo column receives the extra SelectedIndexChanged handler.
            if (dataGridView1.Columns[dataGridView1.CurrentCell.ColumnIndex].Name == Level.Name)
                ((ComboBox)e.Control).SelectedIndexChanged += new EventHandler(cbCell_SelectedIndexChanged);
        }
        private void cbCell_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        private void dataGridView1_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (Command.InCommand())
                    return;
                if (e.Button != MouseButtons.Left)
                    return;
                DataGridView.HitTestInfo info = dataGridView1.HitTest(e.X, e.Y);
                if (info.ColumnIndex < 0 || info.RowIndex < 0)
                    return;
                // Left-clicking a PropFEA cell starts a copy drag carrying that row's section
                // property; for example, row 0 drags SectionProperties[1]. Clicks on headers are
                // ignored, and so is every click while a command runs.
                if (string.Compare(dataGridView1.Columns[info.ColumnIndex].Name, PropFEA.Name, true) == 0)
                {
                    DataObject doo = new DataObject();
                    doo.SetData(SolviFenUtil.Instance.AnalysisModel.Analysis.SectionProperties[info.RowIndex + 1]);
                    DoDragDrop(doo, DragDropEffects.Copy);
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion DataGridView
        #region Draw
        private void rbCat_CheckedChanged(object sender, EventArgs e)
        {
        }
        private void rbLink_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio buttons in the group raise CheckedChanged; reading rbLink alone keeps the
            // stored flag equal to the inverse of the link choice.
            GSAPlugIn.s_userOptions.DefaultUseCatalogue = !rbLink.Checked;
        }
        private void chkOption_CheckedChanged(object sender, EventArgs e)
        {
        }
        private void chkLinkGrasshopper_CheckedChanged(object sender, EventArgs e)
        {
            // The option is saved first. The message box appears only after updateInterface has
            // set bSet, and checking the box hands the current analysis model to pelnoVan.
            GSAPlugIn.s_userOptions.LinkGrasshopper = chkLinkGrasshopper.Checked;
            if (bSet)
                MessageBox.Show("");
            if (chkLinkGrasshopper.Checked)
                pelnoVan.AnalysisModel = SolviFenUtil.Instance.AnalysisModel;
        }
        private void txtSizeText_TextChanged(object sender, EventArgs e)
        {
            double dbl = 0.001;
            // Text is read with the dot-decimal format. Invalid text is replaced with the current
            // stored scale, which raises this handler again with parseable text. Valid text is
            // converted with mScaleFromCAD and stored both as the default and on the analysis
            // model, unless setScaleText is writing the box.
            bool bSucc = double.TryParse(txtSizeText.Text, NumberStyles.Any, ggBasic.niDOT, out dbl);
            if (!bSucc)
                txtSizeText.Text = (StructureModel.Defaults.ScaleText * SolviFen.SolviFen.mScaleToCAD).ToString(ggBasic.niDOT);
            else if (mApplyScaleText)
            {
                StructureModel.Defaults.ScaleText = dbl * SolviFen.SolviFen.mScaleFromCAD;
                SolviFenUtil.Instance.AnalysisModel.Analysis.setScaleText(dbl * SolviFen.SolviFen.mScaleFromCAD);
            }
        }
        #endregion
        #region User Interface events
        private void UserControl1_CursorChanged(object sender, EventArgs e)
        {
        }
        private void ggPropDialog_Resize(object sender, EventArgs e)
        {
            // Keeps the grid below the group with a 10-pixel gap; for example, a height of 343
            // with the 168-pixel group gives a 165-pixel grid.
            dataGridView1.Height = Height - grp.Height - 10;
        }
        private void UserControl1_Layout(object sender, LayoutEventArgs e)
        {
        }
        private void UserControl1_Load(object sender, EventArgs e)
        {
        }
        private void UserControl1_VisibleChanged(object sender, EventArgs e)
        {
        }
        private void GroupBox1_EnabledChanged(object sender, EventArgs e)
        {
        }
        #endregion
        #region Helper methods
        private int findElement(int ipIndex, bool select)
        {
            try
            {
                // Walks element slots 1 to Last, skipping empty ones. It selects in the active
                // document each visible element whose Property equals ipIndex and whose Guid still
                // resolves to a document object. It returns the count selected; any exception
                // yields 0, so callers cannot tell a failure from no match.
                int count = 0;
                int last = SolviFenUtil.Instance.AnalysisModel.Analysis.Elements.Last;
                for (int i = 1; i <= last; i++)
                {
                    GSAElement elem = SolviFenUtil.Instance.AnalysisModel.Analysis.Elements[i];
                    if (elem != null && elem.Property == ipIndex && elem.IsVisible() && RhinoDoc.ActiveDoc.Objects.Find(elem.Guid) != null)
                    {
                        RhinoDoc.ActiveDoc.Objects.Select(elem.Guid);
                        count++;
                    }
                }
                RhinoDoc.ActiveDoc.Views.Redraw();
                return count;
            }
            catch (Exception)
            {
                return 0;
            }
        }
        internal void findIP(int i)
        {
            try
            {
                // Selects the elements of one property and discards the count.
                findElement(i, true);
            }
            catch (Exception)
            {
            }
        }
        internal void setScaleText(double d)
        {
            // Shows a model-unit scale in CAD units without feeding it back: the flag is off while
            // the text changes, so txtSizeText_TextChanged skips the model update.
            mApplyScaleText = false;
            double dbl = d * SolviFen.SolviFen.mScaleToCAD;
            txtSizeText.Text = dbl.ToString(ggBasic.niDOT);
            mApplyScaleText = true;
        }
        #endregion
    }
}
