using System;

namespace ZenviNia.Forms
{
    partial class formLists
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cbStageNames = new System.Windows.Forms.ComboBox();
            this.udStage = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cbElemListNames = new System.Windows.Forms.ComboBox();
            this.cbNodeListNames = new System.Windows.Forms.ComboBox();
            this.udElems = new System.Windows.Forms.NumericUpDown();
            this.udNodes = new System.Windows.Forms.NumericUpDown();
            this.btGetNodeList = new System.Windows.Forms.Button();
            this.btGetElemList = new System.Windows.Forms.Button();
            this.selHiNode = new System.Windows.Forms.Button();
            this.selHiElem = new System.Windows.Forms.Button();
            this.selLowNode = new System.Windows.Forms.Button();
            this.selLoElem = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btClearLists = new System.Windows.Forms.Button();
            this.rbApply = new System.Windows.Forms.RadioButton();
            this.rbSelect = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.udStage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udElems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udNodes)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbStageNames
            // 
            this.cbStageNames.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cbStageNames.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbStageNames.FormattingEnabled = true;
            this.cbStageNames.Location = new System.Drawing.Point(8, 126);
            this.cbStageNames.Name = "cbStageNames";
            this.cbStageNames.Size = new System.Drawing.Size(207, 21);
            this.cbStageNames.TabIndex = 0;
            this.cbStageNames.Leave += new System.EventHandler(this.cbStageNames_Leave);
            this.cbStageNames.SelectedValueChanged += new System.EventHandler(this.cbStageNames_SelectedValueChanged);
            this.cbStageNames.DropDownClosed += new System.EventHandler(this.stageList_DropDownClosed);
            // 
            // udStage
            // 
            this.udStage.Location = new System.Drawing.Point(221, 126);
            this.udStage.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.udStage.Name = "udStage";
            this.udStage.Size = new System.Drawing.Size(20, 20);
            this.udStage.TabIndex = 1;
            this.udStage.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 102);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(43, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Stages";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(45, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Node List";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(14, 52);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(43, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Elem List";
            // 
            // cbElemListNames
            // 
            this.cbElemListNames.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cbElemListNames.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbElemListNames.FormattingEnabled = true;
            this.cbElemListNames.Location = new System.Drawing.Point(8, 78);
            this.cbElemListNames.Name = "cbElemListNames";
            this.cbElemListNames.Size = new System.Drawing.Size(207, 21);
            this.cbElemListNames.TabIndex = 6;
            this.cbElemListNames.Leave += new System.EventHandler(this.cbElemListNames_Leave);
            this.cbElemListNames.SelectedValueChanged += new System.EventHandler(this.cbElemListNames_SelectedValueChanged);
            // 
            // cbNodeListNames
            // 
            this.cbNodeListNames.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cbNodeListNames.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbNodeListNames.FormattingEnabled = true;
            this.cbNodeListNames.Location = new System.Drawing.Point(8, 29);
            this.cbNodeListNames.Name = "cbNodeListNames";
            this.cbNodeListNames.Size = new System.Drawing.Size(207, 21);
            this.cbNodeListNames.TabIndex = 7;
            this.cbNodeListNames.SelectedIndexChanged += new System.EventHandler(this.cbNodeListNames_SelectedIndexChanged);
            this.cbNodeListNames.Leave += new System.EventHandler(this.cbNodeListNames_Leave);
            this.cbNodeListNames.SelectedValueChanged += new System.EventHandler(this.cbNodeListNames_SelectedValueChanged);
            // 
            // udElems
            // 
            this.udElems.Location = new System.Drawing.Point(221, 79);
            this.udElems.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.udElems.Name = "udElems";
            this.udElems.Size = new System.Drawing.Size(20, 20);
            this.udElems.TabIndex = 8;
            this.udElems.ValueChanged += new System.EventHandler(this.udElems_ValueChanged);
            // 
            // udNodes
            // 
            this.udNodes.Location = new System.Drawing.Point(221, 29);
            this.udNodes.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.udNodes.Name = "udNodes";
            this.udNodes.Size = new System.Drawing.Size(20, 20);
            this.udNodes.TabIndex = 9;
            this.udNodes.ValueChanged += new System.EventHandler(this.udNodes_ValueChanged);
            // 
            // btGetNodeList
            // 
            this.btGetNodeList.Enabled = false;
            this.btGetNodeList.Location = new System.Drawing.Point(70, 3);
            this.btGetNodeList.Name = "btGetNodeList";
            this.btGetNodeList.Size = new System.Drawing.Size(23, 23);
            this.btGetNodeList.TabIndex = 23;
            this.btGetNodeList.UseVisualStyleBackColor = true;
            // 
            // btGetElemList
            // 
            this.btGetElemList.Enabled = false;
            this.btGetElemList.Location = new System.Drawing.Point(70, 52);
            this.btGetElemList.Name = "btGetElemList";
            this.btGetElemList.Size = new System.Drawing.Size(23, 23);
            this.btGetElemList.TabIndex = 22;
            this.toolTip1.SetToolTip(this.btGetElemList, "Get elements list from selected objects");
            this.btGetElemList.UseVisualStyleBackColor = true;
            // 
            // selHiNode
            // 
            this.selHiNode.Location = new System.Drawing.Point(192, 3);
            this.selHiNode.Name = "selHiNode";
            this.selHiNode.Size = new System.Drawing.Size(21, 21);
            this.selHiNode.TabIndex = 20;
            this.toolTip1.SetToolTip(this.selHiNode, "Select node with highest index");
            this.selHiNode.UseVisualStyleBackColor = true;
            this.selHiNode.Click += new System.EventHandler(this.selHiNode_Click);
            // 
            // selHiElem
            // 
            this.selHiElem.Location = new System.Drawing.Point(192, 53);
            this.selHiElem.Name = "selHiElem";
            this.selHiElem.Size = new System.Drawing.Size(21, 21);
            this.selHiElem.TabIndex = 19;
            this.toolTip1.SetToolTip(this.selHiElem, "Select element with highest index");
            this.selHiElem.UseVisualStyleBackColor = true;
            this.selHiElem.Click += new System.EventHandler(this.selHiElem_Click);
            // 
            // selLowNode
            // 
            this.selLowNode.Location = new System.Drawing.Point(165, 3);
            this.selLowNode.Name = "selLowNode";
            this.selLowNode.Size = new System.Drawing.Size(21, 21);
            this.selLowNode.TabIndex = 17;
            this.toolTip1.SetToolTip(this.selLowNode, "Select node with lowest index");
            this.selLowNode.UseVisualStyleBackColor = true;
            this.selLowNode.Click += new System.EventHandler(this.button4_Click);
            // 
            // selLoElem
            // 
            this.selLoElem.Location = new System.Drawing.Point(165, 53);
            this.selLoElem.Name = "selLoElem";
            this.selLoElem.Size = new System.Drawing.Size(21, 21);
            this.selLoElem.TabIndex = 16;
            this.toolTip1.SetToolTip(this.selLoElem, "Select element with lowest index");
            this.selLoElem.UseVisualStyleBackColor = true;
            this.selLoElem.Click += new System.EventHandler(this.selLoElem_Click);
            // 
            // btClearLists
            // 
            this.btClearLists.Location = new System.Drawing.Point(221, 166);
            this.btClearLists.Name = "btClearLists";
            this.btClearLists.Size = new System.Drawing.Size(23, 23);
            this.btClearLists.TabIndex = 27;
            this.toolTip1.SetToolTip(this.btClearLists, "Clear lists");
            this.btClearLists.UseVisualStyleBackColor = true;
            this.btClearLists.Click += new System.EventHandler(this.btClearLists_Click);
            // 
            // rbApply
            // 
            this.rbApply.AutoSize = true;
            this.rbApply.Checked = true;
            this.rbApply.Location = new System.Drawing.Point(15, 10);
            this.rbApply.Name = "rbApply";
            this.rbApply.Size = new System.Drawing.Size(70, 17);
            this.rbApply.TabIndex = 24;
            this.rbApply.TabStop = true;
            this.rbApply.Text = "To Apply";
            this.rbApply.UseVisualStyleBackColor = true;
            // 
            // rbSelect
            // 
            this.rbSelect.AutoSize = true;
            this.rbSelect.Location = new System.Drawing.Point(91, 10);
            this.rbSelect.Name = "rbSelect";
            this.rbSelect.Size = new System.Drawing.Size(74, 17);
            this.rbSelect.TabIndex = 25;
            this.rbSelect.Text = "Select";
            this.rbSelect.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbApply);
            this.groupBox1.Controls.Add(this.rbSelect);
            this.groupBox1.Location = new System.Drawing.Point(8, 153);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(207, 36);
            this.groupBox1.TabIndex = 26;
            this.groupBox1.TabStop = false;
            // 
            // formLists
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btClearLists);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btGetNodeList);
            this.Controls.Add(this.btGetElemList);
            this.Controls.Add(this.selHiNode);
            this.Controls.Add(this.selHiElem);
            this.Controls.Add(this.selLowNode);
            this.Controls.Add(this.selLoElem);
            this.Controls.Add(this.udNodes);
            this.Controls.Add(this.udElems);
            this.Controls.Add(this.cbNodeListNames);
            this.Controls.Add(this.cbElemListNames);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.udStage);
            this.Controls.Add(this.cbStageNames);
            this.MinimumSize = new System.Drawing.Size(250, 105);
            this.Name = "formLists";
            this.Size = new System.Drawing.Size(250, 199);
            this.toolTip1.SetToolTip(this, "Biased to first list applied otherwise last selection");
            ((System.ComponentModel.ISupportInitialize)(this.udStage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udElems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udNodes)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private System.Windows.Forms.ComboBox cbStageNames;
        private System.Windows.Forms.NumericUpDown udStage;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cbElemListNames;
        private System.Windows.Forms.ComboBox cbNodeListNames;
        private System.Windows.Forms.NumericUpDown udElems;
        private System.Windows.Forms.NumericUpDown udNodes;
        private System.Windows.Forms.Button selHiNode;
        private System.Windows.Forms.Button selHiElem;
        private System.Windows.Forms.Button selLowNode;
        private System.Windows.Forms.Button selLoElem;
        private System.Windows.Forms.Button btGetNodeList;
        private System.Windows.Forms.Button btGetElemList;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.RadioButton rbApply;
        private System.Windows.Forms.RadioButton rbSelect;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btClearLists;
    }
}
