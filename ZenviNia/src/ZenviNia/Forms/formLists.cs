/*
 * Hosts a panel for choosing named node lists, element lists and stages from the shared analysis
 * model, applying the chosen one, and finding the lowest- or highest-numbered node or element in
 * the Rhino document. Each combo box is paired with a spinner, and the two mirror each other's
 * index; mFlagInternal stops that mirroring from bouncing back and forth. Choosing, leaving or
 * pressing Enter in a combo runs nodeList, elemList or setStage. Each of these passes the name to
 * ssiUtilListApply and then resets the other two selectors, so one source is active at a time.
 * Escape and the clear button reset all three.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZenviNia.Structure;
using ZenviNia.Structure.GSA;
using Rhino.Geometry;

namespace ZenviNia.Forms
{
    public partial class formLists : UserControl
    {
        /// <summary>
        /// Static, so every instance of this control shares one identifier.
        /// </summary>
        public static Guid mListDockBarGUID = new Guid("00000000-0000-0000-0000-000000000000");

        /// <summary>
        /// Sets button images and binds each combo box to the matching name collection of the
        /// current analysis model, so the boxes show whatever lists that model holds when the
        /// control is built.
        /// </summary>
        public formLists()
        {
            InitializeComponent();
            btGetNodeList.Image = Properties.Resources.qvb;
            btGetElemList.Image = Properties.Resources.qvb;
            selHiNode.Image = Properties.Resources.quy;
            selHiElem.Image = Properties.Resources.quy;
            selLowNode.Image = Properties.Resources.quz;
            selLoElem.Image = Properties.Resources.quz;
            btClearLists.Image = Properties.Resources.qva;
            cbNodeListNames.DataSource = SolviFenUtil.Instance.AnalysisModel.Analysis.NodeListNames;
            cbElemListNames.DataSource = SolviFenUtil.Instance.AnalysisModel.Analysis.ElementListNames;
            cbStageNames.DataSource = SolviFenUtil.Instance.AnalysisModel.Analysis.StageNames;
        }
        /// <summary>
        /// No-op handler; nothing in the designer binds it.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        { }
        private void stageList_DropDownClosed(object sender, EventArgs e)
        { }

        /// <summary>
        /// Bound in the designer to selLowNode's Click, so despite its name it selects the node
        /// with the lowest ID.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            selItem(true, false);
        }



        /// <summary>
        /// Scans visible document objects of one kind, parses the analysis record stored in each
        /// object's user string, and selects the object whose parsed ID is the extreme. Points are
        /// read as nodes and curves as elements. The result and the chosen ID are reported through
        /// ggBasic.printMessage.
        /// </summary>
        private void selItem(bool nodes, bool highest)
        {
            // Does nothing while a Rhino command is running, so the selection is not changed in
            // the middle of a command.
            if (Rhino.Commands.Command.InCommand())
                return;

            string test = "";

            GSANode lowNode = null;
            GSAElement element = null;
            Rhino.DocObjects.RhinoObject testRhinoObj = null;
            Rhino.DocObjects.ObjectEnumeratorSettings settings = new Rhino.DocObjects.ObjectEnumeratorSettings();
            settings.VisibleFilter = true;
            // Node records are looked for only on point objects, element records only on curves;
            // hidden objects are excluded by the visibility filter above.
            if (nodes)
            {
                settings.ObjectTypeFilter = Rhino.DocObjects.ObjectType.Point;
                Rhino.DocObjects.RhinoObject[] ros = Rhino.RhinoDoc.ActiveDoc.Objects.FindByFilter(settings);
                if (highest)
                {
                    // Starting at 0 means only IDs above zero can win. If no object has a positive
                    // ID, the else branch reports that none were found.
                    int i = 0;
                    foreach (Rhino.DocObjects.RhinoObject obj in ros)
                    {
                        test = obj.Attributes.GetUserString(StructureAnalysisModel.UserStringKey);
                        if (!string.IsNullOrEmpty(test))
                        {
                            lowNode = GSANode.Parse(SolviFenUtil.Instance.AnalysisModel, test);
                            // Strict comparison keeps the first object met for a tied ID; with IDs
                            // 3, 7, 7 the first object with 7 is selected.
                            if (lowNode != null && lowNode.ID > i)
                            {
                                i = lowNode.ID;
                                testRhinoObj = obj;
                            }
                        }
                    }
                    // A value still at 0 means no object qualified, so testRhinoObj is only
                    // dereferenced after a match has set it.
                    if (i > 0)
                    {
                        ggBasic.printMessage("Highest node index found: " + i.ToString() + ". Object selected");
                        Rhino.RhinoDoc.ActiveDoc.Objects.Select(testRhinoObj.Id);
                        Rhino.RhinoDoc.ActiveDoc.Views.Redraw();
                    }
                    else
                        ggBasic.printMessage("No valid node indices found");
                }
                else
                {
                    // The int.MaxValue sentinel lets any parsed ID replace it. The check below
                    // tells "found" from "none found"; an object whose ID really is int.MaxValue
                    // would not count.
                    int i = int.MaxValue;
                    foreach (Rhino.DocObjects.RhinoObject obj in ros)
                    {
                        test = obj.Attributes.GetUserString(StructureAnalysisModel.UserStringKey);
                        if (!string.IsNullOrEmpty(test))
                        {
                            lowNode = GSANode.Parse(SolviFenUtil.Instance.AnalysisModel, test);
                            if (lowNode != null && lowNode.ID < i)
                            {
                                i = lowNode.ID;
                                testRhinoObj = obj;
                            }
                        }
                    }
                    if (i < int.MaxValue)
                    {
                        ggBasic.printMessage("Lowest node index found: " + i.ToString() + ". Object selected");
                        Rhino.RhinoDoc.ActiveDoc.Objects.Select(testRhinoObj.Id);
                        Rhino.RhinoDoc.ActiveDoc.Views.Redraw();
                    }
                    else
                        ggBasic.printMessage("No valid node indices found");
                }
            }
            else
            {
                // Element branch: same scan as for nodes, but over curve objects and parsed with
                // GSAElement.Parse, which takes the string first and the model second.
                settings.ObjectTypeFilter = Rhino.DocObjects.ObjectType.Curve;
                Rhino.DocObjects.RhinoObject[] ros = Rhino.RhinoDoc.ActiveDoc.Objects.FindByFilter(settings);
                if (highest)
                {
                    int i = 0;
                    foreach (Rhino.DocObjects.RhinoObject obj in ros)
                    {
                        test = obj.Attributes.GetUserString(StructureAnalysisModel.UserStringKey);
                        if (!string.IsNullOrEmpty(test))
                        {
                            element = GSAElement.Parse(test, SolviFenUtil.Instance.AnalysisModel);
                            if (element != null && element.ID > i)
                            {
                                i = element.ID;
                                testRhinoObj = obj;
                            }
                        }
                    }
                    if (i > 0)
                    {
                        ggBasic.printMessage("Highest element index found: " + i.ToString() + ". Object selected");
                        Rhino.RhinoDoc.ActiveDoc.Objects.Select(testRhinoObj.Id);
                        Rhino.RhinoDoc.ActiveDoc.Views.Redraw();
                    }
                    else
                        ggBasic.printMessage("No valid element indices found");

                }
                else
                {
                    int i = int.MaxValue;
                    foreach (Rhino.DocObjects.RhinoObject obj in ros)
                    {
                        test = obj.Attributes.GetUserString(StructureAnalysisModel.UserStringKey);
                        if (!string.IsNullOrEmpty(test))
                        {
                            element = GSAElement.Parse(test, SolviFenUtil.Instance.AnalysisModel);
                            if (element != null && element.ID < i)
                            {
                                i = element.ID;
                                testRhinoObj = obj;
                            }
                        }
                    }
                    if (i < int.MaxValue)
                    {
                        ggBasic.printMessage("Lowest element index found: " + i.ToString() + ". Object selected");
                        Rhino.RhinoDoc.ActiveDoc.Objects.Select(testRhinoObj.Id);
                        Rhino.RhinoDoc.ActiveDoc.Views.Redraw();
                    }
                    else
                        ggBasic.printMessage("No valid element indices found");
                }

            }
        }

        private void selHiNode_Click(object sender, EventArgs e)
        {
            selItem(true, true);
        }

        private void selLoElem_Click(object sender, EventArgs e)
        {
            selItem(false, false);
        }

        private void selHiElem_Click(object sender, EventArgs e)
        {
            selItem(false, true);
        }

        /// <summary>
        /// Applies node lists with an empty name, using rbSelect to choose between selecting and
        /// applying.
        /// </summary>
        private void btApNodes_Click(object sender, EventArgs e)
        {
            ssiUtilListApply.applyListCmd(true, rbSelect.Checked, "");
        }

        /// <summary>
        /// Master gate. disable clears it and enable sets it; while it is false the combo and
        /// spinner handlers that check it return at once.
        /// </summary>
        internal bool mFlagEnable = true;

        /// <summary>
        /// Copies the combo index into the spinner. The internal flag stops udNodes_ValueChanged
        /// from writing the index back to the combo.
        /// </summary>
        private void cbNodeListNames_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!mFlagEnable)
                return;

            if (mFlagInternal)
                return;

            mFlagInternal = true;
            udNodes.Value = cbNodeListNames.SelectedIndex;
            mFlagInternal = false;
        }

        private void cbBElemListNames_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!mFlagEnable)
                return;

            if (mFlagInternal)
                return;

            mFlagInternal = true;
            udElems.Value = cbElemListNames.SelectedIndex;
            mFlagInternal = false;
        }

        private void stageList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!mFlagEnable)
                return;

            if (mFlagInternal)
                return;

            mFlagInternal = true;
            udStage.Value = cbStageNames.SelectedIndex;
            mFlagInternal = false;
        }

        /// <summary>
        /// Re-entry guard. It is set while one control of a combo/spinner pair updates the other,
        /// so the partner's change event returns instead of echoing.
        /// </summary>
        private bool mFlagInternal = false;

        /// <summary>
        /// Treats the spinner as a wrapping index into the element list names, where index 0 is
        /// never reached. With 5 names, stepping up to 5 wraps to 1, and stepping down to 0 or -1
        /// wraps to 4. The clamped value is written back to the spinner before the combo is moved.
        /// </summary>
        private void udElems_ValueChanged(object sender, EventArgs e)
        {
            if (!mFlagEnable)
                return;

            if (mFlagInternal)
                return;

            mFlagInternal = true;
            int index = (int)udElems.Value;

            if (index >= SolviFenUtil.Instance.AnalysisModel.Analysis.ElementListNames.Count)
            {
                index = 1;
                udElems.Value = 1;
            }
            else if (index < 1)
            {
                index = SolviFenUtil.Instance.AnalysisModel.Analysis.ElementListNames.Count - 1;
                udElems.Value = index;
            }

            cbElemListNames.SelectedIndex = index;
            mFlagInternal = false;
        }

        /// <summary>
        /// Same wrapping as the element spinner, applied to node list names.
        /// </summary>
        private void udNodes_ValueChanged(object sender, EventArgs e)
        {
            if (!mFlagEnable)
                return;

            if (mFlagInternal)
                return;

            mFlagInternal = true;
            int index = (int)udNodes.Value;
            if (index >= SolviFenUtil.Instance.AnalysisModel.Analysis.NodeListNames.Count)
            {
                index = 1;
                udNodes.Value = 1;
            }
            else if (index < 1)
            {
                index = SolviFenUtil.Instance.AnalysisModel.Analysis.NodeListNames.Count - 1;
                udNodes.Value = index;
            }

            cbNodeListNames.SelectedIndex = index;
            mFlagInternal = false;
        }

        /// <summary>
        /// Stage spinner handler, bound to udStage. Unlike the node and element spinners it has no
        /// mFlagEnable check, so it still syncs the stage combo while the control is disabled.
        /// </summary>
        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            if (mFlagInternal)
                return;

            mFlagInternal = true;
            int index = (int)udStage.Value;
            if (index >= SolviFenUtil.Instance.AnalysisModel.Analysis.StageNames.Count)
            {
                index = 1;
                udStage.Value = 1;
            }
            else if (index < 1)
            {
                index = SolviFenUtil.Instance.AnalysisModel.Analysis.StageNames.Count - 1;
                udStage.Value = index;
            }

            cbStageNames.SelectedIndex = index;
            mFlagInternal = false;
        }

        private void cbBElemListNames_SelectedValueChanged(object sender, EventArgs e)
        {
            if (mFlagInternal)
                return;

            elemList();
        }

        /// <summary>
        /// Applies the chosen stage unless the change came from the spinner sync.
        /// </summary>
        private void cbStageNames_SelectedValueChanged(object sender, EventArgs e)
        {
            if (mFlagInternal)
                return;

            setStage(SolviFenUtil.Instance.AnalysisModel);
        }

        /// <summary>
        /// Clears all three selections before raising mFlagEnable. Because the gate is still down
        /// at that point, the node and element spinner handlers return early if the control had
        /// been disabled. Each chained assignment gives the spinner the same -1 as the combo index.
        /// </summary>
        internal bool enable()
        {
            udElems.Value = cbElemListNames.SelectedIndex = -1;
            udNodes.Value = cbNodeListNames.SelectedIndex = -1;
            udStage.Value = cbStageNames.SelectedIndex = -1;
            mFlagEnable = true;
            this.Enabled = true;
            return true;
        }

        /// <summary>
        /// Turns off input and the handler gate.
        /// </summary>
        internal bool disable()
        {
            this.Enabled = false;
            mFlagEnable = false;
            return true;
        }

        private void btClearLists_Click(object sender, EventArgs e)
        {
            clearLists();
        }

        /// <summary>
        /// Clears the applied list first, then resets every combo and spinner to -1 with the
        /// internal flag raised, so the paired handlers skip their mirroring.
        /// </summary>
        private void clearLists()
        {
            ssiUtilListApply.clearListCmd();
            mFlagInternal = true;
            udElems.Value = cbElemListNames.SelectedIndex = -1;
            udNodes.Value = cbNodeListNames.SelectedIndex = -1;
            udStage.Value = cbStageNames.SelectedIndex = -1;
            mFlagInternal = false;
        }

        private void cbElemListNames_Leave(object sender, EventArgs e)
        {
            elemList();
        }

        /// <summary>
        /// Applies the typed or chosen node list name. An empty name clears the current list
        /// instead. The control is disabled during the call so it cannot take more input while the
        /// list is applied.
        /// </summary>
        private void nodeList()
        {
            if (!mFlagEnable)
            return;

            this.Enabled = false;
            if (cbNodeListNames.Text == "")
                ssiUtilListApply.clearListCmd();
            else
                ssiUtilListApply.applyListCmd(true, rbSelect.Checked, cbNodeListNames.Text);

            // Resets the element and stage selectors so the node list is the only one shown as
            // active.
            udElems.Value = cbElemListNames.SelectedIndex = -1;
            udStage.Value = cbStageNames.SelectedIndex = -1;
            mFlagInternal = false;
            this.Enabled = true;
        }
        /// <summary>
        /// Element counterpart of nodeList: it applies cbElemListNames.Text, then resets the node
        /// and stage selectors.
        /// </summary>
        private void elemList()
        {
            if (!mFlagEnable)
                return;

            this.Enabled = false;
            if (cbElemListNames.Text == "")
                ssiUtilListApply.clearListCmd();
            else
                ssiUtilListApply.applyListCmd(false, rbSelect.Checked, cbElemListNames.Text);

            udNodes.Value = cbNodeListNames.SelectedIndex = -1;
            udStage.Value = cbStageNames.SelectedIndex = -1;
            mFlagInternal = false;
            this.Enabled = true;
        }
        /// <summary>
        /// Looks up the stage by its name and applies that stage's ListDefinition as an element
        /// list. An empty name or an unknown stage clears the current list instead.
        /// </summary>
        private void setStage(StructureAnalysisModel model)
        {
            if (!mFlagEnable)
                return;

            this.Enabled = false;
            if (cbStageNames.Text == "")
                ssiUtilListApply.clearListCmd();
            else
            {
                StructStage ss = model.Analysis.Stages.getByName(cbStageNames.Text);
                if (ss != null)
                    ssiUtilListApply.applyListCmd(false, rbSelect.Checked, ss.ListDefinition);
                else
                    ssiUtilListApply.clearListCmd();
            }

            // Resets the element and node selectors after a stage is applied.
            udElems.Value = cbElemListNames.SelectedIndex = -1;
            udNodes.Value = cbNodeListNames.SelectedIndex = -1;
            mFlagInternal = false;
            this.Enabled = true;
        }

        /// <summary>
        /// Handles keys for the whole panel before the child controls get them. Enter applies
        /// whichever combo has focus, and Escape clears all lists. The key is always passed on to
        /// the base class afterwards, so normal handling still runs.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            Keys e = keyData;
            const int Enter = (int)Keys.Enter;
            // The whole keyData value is compared, so Enter counts only when pressed without a
            // modifier.
            switch ((int)e)
            {
                case Enter:
                    if (keyData == Keys.Return && cbNodeListNames.Focused)
                        nodeList();

                    if (keyData == Keys.Return && cbStageNames.Focused)
                        setStage(SolviFenUtil.Instance.AnalysisModel);

                    if (cbElemListNames.Focused)
                        elemList();

                    break;
                default:
                    break;
            }

            // Escape resets every selector and clears the applied list.
            switch (keyData)
            {
                case Keys.Escape:
                    clearLists();
                    break;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Bound to the element combo in the designer. It has no internal-flag check, so every
        /// change of selected value runs elemList.
        /// </summary>
        private void cbElemListNames_SelectedValueChanged(object sender, EventArgs e)
        {
            elemList();
        }

        private void cbNodeListNames_Leave(object sender, EventArgs e)
        {
            nodeList();
        }

        private void cbStageNames_Leave(object sender, EventArgs e)
        {
            setStage(SolviFenUtil.Instance.AnalysisModel);
        }

        /// <summary>
        /// Any change of selected node list value applies it through nodeList.
        /// </summary>
        private void cbNodeListNames_SelectedValueChanged(object sender, EventArgs e)
        {
            nodeList();
        }
    }
}
