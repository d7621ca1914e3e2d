namespace ZenviNia
{
    [System.Runtime.InteropServices.Guid("186D39EF-2E99-4a67-99A5-3A1C6785E101")]
    public partial class ggPropDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            updateSelected();
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ggPropDialog));
            this.btnSelect = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.chkCaptions = new System.Windows.Forms.CheckBox();
            this.btnSerialHelp = new System.Windows.Forms.Button();
            this.btnHelpType = new System.Windows.Forms.Button();
            this.cbCardPoint = new System.Windows.Forms.ComboBox();
            this.cbSerial = new System.Windows.Forms.ComboBox();
            this.cbMaterial = new System.Windows.Forms.ComboBox();
            this.cbType = new System.Windows.Forms.ComboBox();
            this.cbRegion = new System.Windows.Forms.ComboBox();
            this.btnHelpProp = new System.Windows.Forms.Button();
            this.btnSecPropBlank = new System.Windows.Forms.Button();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.btnBlankMat = new System.Windows.Forms.Button();
            this.btnMatTest = new System.Windows.Forms.Button();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.btnSpaceW = new System.Windows.Forms.Button();
            this.btnRebarMB = new System.Windows.Forms.Button();
            this.lblSpaW = new System.Windows.Forms.Label();
            this.btnElem = new System.Windows.Forms.Button();
            this.nudChordW = new System.Windows.Forms.NumericUpDown();
            this.btnEG = new System.Windows.Forms.Button();
            this.btnSpaceB = new System.Windows.Forms.Button();
            this.lblSpaB = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cbOrientLocalAxis = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.nudRot = new System.Windows.Forms.NumericUpDown();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.btnPython = new System.Windows.Forms.Button();
            this.lblWarning = new System.Windows.Forms.Label();
            this.btnDefault = new System.Windows.Forms.Button();
            this.btnMilliMeter = new System.Windows.Forms.Button();
            this.btnBlankModel = new System.Windows.Forms.Button();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.chkLinkGrasshopper = new System.Windows.Forms.CheckBox();
            this.chkOption = new System.Windows.Forms.CheckBox();
            this.lblScaleText = new System.Windows.Forms.Label();
            this.txtSizeText = new System.Windows.Forms.TextBox();
            this.grpKeepSize = new System.Windows.Forms.GroupBox();
            this.rbLink = new System.Windows.Forms.RadioButton();
            this.rbCat = new System.Windows.Forms.RadioButton();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.PropFEA = new System.Windows.Forms.DataGridViewImageColumn();
            this.Geometry = new System.Windows.Forms.DataGridViewImageColumn();
            this.update = new System.Windows.Forms.DataGridViewImageColumn();
            this.select = new System.Windows.Forms.DataGridViewImageColumn();
            this.newProp = new System.Windows.Forms.DataGridViewImageColumn();
            this.Number = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RefCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NameCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Level = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Captions = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Flag = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Blank = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.grp = new System.Windows.Forms.GroupBox();
            this.dataGridViewImageColumn1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.Copy = new System.Windows.Forms.DataGridViewImageColumn();
            this.dataGridViewImageColumn2 = new System.Windows.Forms.DataGridViewImageColumn();
            this.blankImage = new System.Windows.Forms.DataGridViewImageColumn();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudChordW)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRot)).BeginInit();
            this.tabPage3.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.grpKeepSize.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.grp.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSelect
            // 
            this.btnSelect.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSelect.Location = new System.Drawing.Point(125, 10);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(87, 24);
            this.btnSelect.TabIndex = 4;
            this.btnSelect.Text = "Select";
            this.toolTip1.SetToolTip(this.btnSelect, "Select in Rhino elements with this Section Property");
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Location = new System.Drawing.Point(6, 3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(240, 159);
            this.tabControl1.TabIndex = 6;
            this.tabControl1.VisibleChanged += new System.EventHandler(this.tabControl1_VisibleChanged);
            this.tabControl1.Enter += new System.EventHandler(this.tabControl1_Enter);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.chkCaptions);
            this.tabPage1.Controls.Add(this.btnSerialHelp);
            this.tabPage1.Controls.Add(this.btnHelpType);
            this.tabPage1.Controls.Add(this.cbCardPoint);
            this.tabPage1.Controls.Add(this.cbSerial);
            this.tabPage1.Controls.Add(this.cbMaterial);
            this.tabPage1.Controls.Add(this.cbType);
            this.tabPage1.Controls.Add(this.cbRegion);
            this.tabPage1.Controls.Add(this.btnHelpProp);
            this.tabPage1.Controls.Add(this.btnSecPropBlank);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(232, 133);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Section";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // chkCaptions
            // 
            this.chkCaptions.AutoSize = true;
            this.chkCaptions.Checked = true;
            this.chkCaptions.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCaptions.Location = new System.Drawing.Point(180, 73);
            this.chkCaptions.Name = "chkCaptions";
            this.chkCaptions.Size = new System.Drawing.Size(45, 17);
            this.chkCaptions.TabIndex = 26;
            this.chkCaptions.Text = "Captions";
            this.toolTip1.SetToolTip(this.chkCaptions, "If checked then option to create captions is enabled");
            this.chkCaptions.UseVisualStyleBackColor = true;
            this.chkCaptions.CheckedChanged += new System.EventHandler(this.chkCaptions_CheckedChanged);
            // 
            // btnSerialHelp
            // 
            this.btnSerialHelp.Enabled = false;
            this.btnSerialHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSerialHelp.Location = new System.Drawing.Point(63, 95);
            this.btnSerialHelp.Name = "btnSerialHelp";
            this.btnSerialHelp.Size = new System.Drawing.Size(24, 25);
            this.btnSerialHelp.TabIndex = 25;
            this.toolTip1.SetToolTip(this.btnSerialHelp, "Serial information / help");
            this.btnSerialHelp.UseVisualStyleBackColor = true;
            // 
            // btnHelpType
            // 
            this.btnHelpType.Enabled = false;
            this.btnHelpType.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnHelpType.Location = new System.Drawing.Point(33, 95);
            this.btnHelpType.Name = "btnHelpType";
            this.btnHelpType.Size = new System.Drawing.Size(24, 25);
            this.btnHelpType.TabIndex = 25;
            this.toolTip1.SetToolTip(this.btnHelpType, "Section profile geometry");
            this.btnHelpType.UseVisualStyleBackColor = true;
            // 
            // cbCardPoint
            // 
            this.cbCardPoint.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCardPoint.FormattingEnabled = true;
            this.cbCardPoint.Location = new System.Drawing.Point(92, 71);
            this.cbCardPoint.Name = "cbCardPoint";
            this.cbCardPoint.Size = new System.Drawing.Size(81, 21);
            this.cbCardPoint.TabIndex = 24;
            this.toolTip1.SetToolTip(this.cbCardPoint, "Profile cardinal location\r\n");
            this.cbCardPoint.SelectedIndexChanged += new System.EventHandler(this.cbCardPoint_SelectedIndexChanged);
            // 
            // cbSerial
            // 
            this.cbSerial.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbSerial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSerial.FormattingEnabled = true;
            this.cbSerial.Location = new System.Drawing.Point(3, 45);
            this.cbSerial.Name = "cbSerial";
            this.cbSerial.Size = new System.Drawing.Size(226, 21);
            this.cbSerial.TabIndex = 7;
            this.cbSerial.SelectedIndexChanged += new System.EventHandler(this.cbSerial_SelectedIndexChanged);
            // 
            // cbMaterial
            // 
            this.cbMaterial.FormattingEnabled = true;
            this.cbMaterial.Location = new System.Drawing.Point(3, 71);
            this.cbMaterial.Name = "cbMaterial";
            this.cbMaterial.Size = new System.Drawing.Size(83, 21);
            this.cbMaterial.TabIndex = 23;
            this.toolTip1.SetToolTip(this.cbMaterial, "Material");
            // 
            // cbType
            // 
            this.cbType.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbType.FormattingEnabled = true;
            this.cbType.Location = new System.Drawing.Point(3, 24);
            this.cbType.Name = "cbType";
            this.cbType.Size = new System.Drawing.Size(226, 21);
            this.cbType.TabIndex = 3;
            this.cbType.SelectedIndexChanged += new System.EventHandler(this.cbType_SelectedIndexChanged);
            // 
            // cbRegion
            // 
            this.cbRegion.AllowDrop = true;
            this.cbRegion.Dock = System.Windows.Forms.DockStyle.Top;
            this.cbRegion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRegion.FormattingEnabled = true;
            this.cbRegion.Location = new System.Drawing.Point(3, 3);
            this.cbRegion.Name = "cbRegion";
            this.cbRegion.Size = new System.Drawing.Size(226, 21);
            this.cbRegion.TabIndex = 2;
            this.cbRegion.SelectedIndexChanged += new System.EventHandler(this.cbRegion_SelectedIndexChanged);
            // 
            // btnHelpProp
            // 
            this.btnHelpProp.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnHelpProp.Location = new System.Drawing.Point(191, 95);
            this.btnHelpProp.Name = "btnHelpProp";
            this.btnHelpProp.Size = new System.Drawing.Size(24, 25);
            this.btnHelpProp.TabIndex = 15;
            this.toolTip1.SetToolTip(this.btnHelpProp, "User information about this section profile if available in the user catalogue");
            this.btnHelpProp.UseVisualStyleBackColor = true;
            this.btnHelpProp.Click += new System.EventHandler(this.btnNewProp_Click);
            this.btnHelpProp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnCreateSecPropBlank_MouseDown);
            // 
            // btnSecPropBlank
            // 
            this.btnSecPropBlank.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSecPropBlank.Location = new System.Drawing.Point(3, 95);
            this.btnSecPropBlank.Name = "btnSecPropBlank";
            this.btnSecPropBlank.Size = new System.Drawing.Size(24, 25);
            this.btnSecPropBlank.TabIndex = 15;
            this.toolTip1.SetToolTip(this.btnSecPropBlank, "Drag onto viewport to create a more faithful rendition of userText");
            this.btnSecPropBlank.UseVisualStyleBackColor = true;
            this.btnSecPropBlank.Click += new System.EventHandler(this.btnNewProp_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.btnSelect);
            this.tabPage2.Controls.Add(this.btnBlankMat);
            this.tabPage2.Controls.Add(this.btnMatTest);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(232, 133);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Material";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // btnBlankMat
            // 
            this.btnBlankMat.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBlankMat.Location = new System.Drawing.Point(125, 40);
            this.btnBlankMat.Name = "btnBlankMat";
            this.btnBlankMat.Size = new System.Drawing.Size(87, 24);
            this.btnBlankMat.TabIndex = 6;
            this.btnBlankMat.Text = "DragToRV";
            this.toolTip1.SetToolTip(this.btnBlankMat, "Dragonto Viewport to create a Blank Material (displays usertext)");
            this.btnBlankMat.UseVisualStyleBackColor = true;
            this.btnBlankMat.Click += new System.EventHandler(this.btnBlankMat_Click);
            // 
            // btnMatTest
            // 
            this.btnMatTest.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMatTest.Location = new System.Drawing.Point(125, 70);
            this.btnMatTest.Name = "btnMatTest";
            this.btnMatTest.Size = new System.Drawing.Size(87, 24);
            this.btnMatTest.TabIndex = 7;
            this.btnMatTest.Text = "Test";
            this.toolTip1.SetToolTip(this.btnMatTest, resources.GetString("btnMatTest.ToolTip"));
            this.btnMatTest.UseVisualStyleBackColor = true;
            this.btnMatTest.Click += new System.EventHandler(this.btnMatTest_Click);
            // 
            // tabPage4
            // 
            this.tabPage4.AllowDrop = true;
            this.tabPage4.Controls.Add(this.btnSpaceW);
            this.tabPage4.Controls.Add(this.btnRebarMB);
            this.tabPage4.Controls.Add(this.lblSpaW);
            this.tabPage4.Controls.Add(this.btnElem);
            this.tabPage4.Controls.Add(this.nudChordW);
            this.tabPage4.Controls.Add(this.btnEG);
            this.tabPage4.Controls.Add(this.btnSpaceB);
            this.tabPage4.Controls.Add(this.lblSpaB);
            this.tabPage4.Controls.Add(this.label1);
            this.tabPage4.Controls.Add(this.cbOrientLocalAxis);
            this.tabPage4.Controls.Add(this.label2);
            this.tabPage4.Controls.Add(this.label3);
            this.tabPage4.Controls.Add(this.nudRot);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(232, 133);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Element";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // btnSpaceW
            // 
            this.btnSpaceW.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSpaceW.Location = new System.Drawing.Point(119, 90);
            this.btnSpaceW.Name = "btnSpaceW";
            this.btnSpaceW.Size = new System.Drawing.Size(55, 24);
            this.btnSpaceW.TabIndex = 30;
            this.btnSpaceW.Text = "SpW";
            this.toolTip1.SetToolTip(this.btnSpaceW, "Spacers for slabs and dowels for walls and columns");
            this.btnSpaceW.UseVisualStyleBackColor = true;
            this.btnSpaceW.Click += new System.EventHandler(this.btnSpaceW_Click);
            // 
            // btnRebarMB
            // 
            this.btnRebarMB.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRebarMB.Location = new System.Drawing.Point(58, 90);
            this.btnRebarMB.Name = "btnRebarMB";
            this.btnRebarMB.Size = new System.Drawing.Size(55, 24);
            this.btnRebarMB.TabIndex = 29;
            this.btnRebarMB.Text = "Rebar";
            this.toolTip1.SetToolTip(this.btnRebarMB, "Spacers for slabs and dowels for walls and columns");
            this.btnRebarMB.UseVisualStyleBackColor = true;
            this.btnRebarMB.Click += new System.EventHandler(this.btnRebarMB_Click);
            // 
            // lblSpaW
            // 
            this.lblSpaW.AutoSize = true;
            this.lblSpaW.Location = new System.Drawing.Point(6, 74);
            this.lblSpaW.Name = "lblSpaW";
            this.lblSpaW.Size = new System.Drawing.Size(96, 13);
            this.lblSpaW.TabIndex = 28;
            this.lblSpaW.Text = "Spacer W1";
            // 
            // btnElem
            // 
            this.btnElem.Location = new System.Drawing.Point(6, 34);
            this.btnElem.Name = "btnElem";
            this.btnElem.Size = new System.Drawing.Size(25, 24);
            this.btnElem.TabIndex = 27;
            this.toolTip1.SetToolTip(this.btnElem, "");
            this.btnElem.UseVisualStyleBackColor = true;
            this.btnElem.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnElem_MouseDown);
            // 
            // nudChordW
            // 
            this.nudChordW.Location = new System.Drawing.Point(182, 19);
            this.nudChordW.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudChordW.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudChordW.Name = "nudChordW";
            this.nudChordW.Size = new System.Drawing.Size(44, 20);
            this.nudChordW.TabIndex = 20;
            this.nudChordW.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // btnEG
            // 
            this.btnEG.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnEG.Location = new System.Drawing.Point(177, 90);
            this.btnEG.Name = "btnEG";
            this.btnEG.Size = new System.Drawing.Size(55, 24);
            this.btnEG.TabIndex = 26;
            this.btnEG.Text = "EG";
            this.toolTip1.SetToolTip(this.btnEG, "Add Eccentricity Geometry to selected bar Elements or Element1D");
            this.btnEG.UseVisualStyleBackColor = true;
            this.btnEG.Click += new System.EventHandler(this.btnEG_Click);
            // 
            // btnSpaceB
            // 
            this.btnSpaceB.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSpaceB.Location = new System.Drawing.Point(0, 90);
            this.btnSpaceB.Name = "btnSpaceB";
            this.btnSpaceB.Size = new System.Drawing.Size(55, 24);
            this.btnSpaceB.TabIndex = 26;
            this.btnSpaceB.Text = "SpB";
            this.toolTip1.SetToolTip(this.btnSpaceB, "Spacers for slabs and dowels for walls and columns");
            this.btnSpaceB.UseVisualStyleBackColor = true;
            this.btnSpaceB.Click += new System.EventHandler(this.btnSpaceB_Click);
            // 
            // lblSpaB
            // 
            this.lblSpaB.AutoSize = true;
            this.lblSpaB.Location = new System.Drawing.Point(179, 3);
            this.lblSpaB.Name = "lblSpaB";
            this.lblSpaB.Size = new System.Drawing.Size(36, 13);
            this.lblSpaB.TabIndex = 21;
            this.lblSpaB.Text = "Beam:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(37, 42);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Local X/Y";
            // 
            // cbOrientLocalAxis
            // 
            this.cbOrientLocalAxis.ForeColor = System.Drawing.Color.Green;
            this.cbOrientLocalAxis.FormattingEnabled = true;
            this.cbOrientLocalAxis.Location = new System.Drawing.Point(99, 39);
            this.cbOrientLocalAxis.Name = "cbOrientLocalAxis";
            this.cbOrientLocalAxis.Size = new System.Drawing.Size(44, 21);
            this.cbOrientLocalAxis.TabIndex = 0;
            this.cbOrientLocalAxis.SelectedIndexChanged += new System.EventHandler(this.cbOrientLocalAxis_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(58, 13);
            this.label2.TabIndex = 21;
            this.label2.Text = "Orientation";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(59, 17);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(34, 13);
            this.label3.TabIndex = 21;
            this.label3.Text = "Angle";
            // 
            // nudRot
            // 
            this.nudRot.Increment = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.nudRot.Location = new System.Drawing.Point(99, 15);
            this.nudRot.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.nudRot.Minimum = new decimal(new int[] {
            360,
            0,
            0,
            -2147483648});
            this.nudRot.Name = "nudRot";
            this.nudRot.Size = new System.Drawing.Size(44, 20);
            this.nudRot.TabIndex = 22;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.btnPython);
            this.tabPage3.Controls.Add(this.lblWarning);
            this.tabPage3.Controls.Add(this.btnDefault);
            this.tabPage3.Controls.Add(this.btnMilliMeter);
            this.tabPage3.Controls.Add(this.btnBlankModel);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(232, 133);
            this.tabPage3.TabIndex = 5;
            this.tabPage3.Text = "Model";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // btnPython
            // 
            this.btnPython.Location = new System.Drawing.Point(9, 39);
            this.btnPython.Name = "btnPython";
            this.btnPython.Size = new System.Drawing.Size(217, 22);
            this.btnPython.TabIndex = 29;
            this.btnPython.Text = "Edit Shortest Catalogue Paths";
            this.btnPython.UseVisualStyleBackColor = true;
            this.btnPython.Click += new System.EventHandler(this.btnPython_Click);
            // 
            // lblWarning
            // 
            this.lblWarning.AutoSize = true;
            this.lblWarning.Location = new System.Drawing.Point(6, 11);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Size = new System.Drawing.Size(51, 13);
            this.lblWarning.TabIndex = 28;
            this.lblWarning.Text = "Warning: ";
            // 
            // btnDefault
            // 
            this.btnDefault.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDefault.Location = new System.Drawing.Point(131, 90);
            this.btnDefault.Name = "btnDefault";
            this.btnDefault.Size = new System.Drawing.Size(81, 24);
            this.btnDefault.TabIndex = 0;
            this.btnDefault.Text = "Global Axis";
            this.toolTip1.SetToolTip(this.btnDefault, "Sets the global axis to Z up. To be used with empty model only");
            this.btnDefault.UseVisualStyleBackColor = true;
            this.btnDefault.Click += new System.EventHandler(this.btnDefault_Click);
            // 
            // btnMilliMeter
            // 
            this.btnMilliMeter.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMilliMeter.Location = new System.Drawing.Point(58, 6);
            this.btnMilliMeter.Name = "btnMilliMeter";
            this.btnMilliMeter.Size = new System.Drawing.Size(81, 24);
            this.btnMilliMeter.TabIndex = 24;
            this.btnMilliMeter.Text = "mm";
            this.toolTip1.SetToolTip(this.btnMilliMeter, "Sets the Length units to millimetre and set the rounding of text to whole number." +
        " To be used with empty models only.\r\nFor working in ");
            this.btnMilliMeter.UseVisualStyleBackColor = true;
            this.btnMilliMeter.Click += new System.EventHandler(this.btnMilliMeter_Click);
            // 
            // btnBlankModel
            // 
            this.btnBlankModel.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBlankModel.Location = new System.Drawing.Point(145, 6);
            this.btnBlankModel.Name = "btnBlankModel";
            this.btnBlankModel.Size = new System.Drawing.Size(81, 24);
            this.btnBlankModel.TabIndex = 25;
            this.btnBlankModel.Text = "New Model";
            this.toolTip1.SetToolTip(this.btnBlankModel, "Creates a new blank model, only to be used before adding items to Rhino model");
            this.btnBlankModel.UseVisualStyleBackColor = true;
            this.btnBlankModel.Click += new System.EventHandler(this.btnBlankModel_Click);
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.chkLinkGrasshopper);
            this.tabPage5.Controls.Add(this.chkOption);
            this.tabPage5.Controls.Add(this.lblScaleText);
            this.tabPage5.Controls.Add(this.txtSizeText);
            this.tabPage5.Controls.Add(this.grpKeepSize);
            this.tabPage5.Location = new System.Drawing.Point(4, 22);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage5.Size = new System.Drawing.Size(232, 133);
            this.tabPage5.TabIndex = 6;
            this.tabPage5.Text = "Draw";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // chkLinkGrasshopper
            // 
            this.chkLinkGrasshopper.AutoSize = true;
            this.chkLinkGrasshopper.Location = new System.Drawing.Point(9, 87);
            this.chkLinkGrasshopper.Name = "chkLinkGrasshopper";
            this.chkLinkGrasshopper.Size = new System.Drawing.Size(216, 17);
            this.chkLinkGrasshopper.TabIndex = 4;
            this.chkLinkGrasshopper.Text = "";
            this.chkLinkGrasshopper.UseVisualStyleBackColor = true;
            this.chkLinkGrasshopper.CheckedChanged += new System.EventHandler(this.chkLinkGrasshopper_CheckedChanged);
            // 
            // chkOption
            // 
            this.chkOption.AutoSize = true;
            this.chkOption.Location = new System.Drawing.Point(9, 110);
            this.chkOption.Name = "chkOption";
            this.chkOption.Size = new System.Drawing.Size(133, 17);
            this.chkOption.TabIndex = 3;
            this.chkOption.Text = "";
            this.chkOption.UseVisualStyleBackColor = true;
            this.chkOption.CheckedChanged += new System.EventHandler(this.chkOption_CheckedChanged);
            // 
            // lblScaleText
            // 
            this.lblScaleText.AutoSize = true;
            this.lblScaleText.Location = new System.Drawing.Point(6, 60);
            this.lblScaleText.Name = "lblScaleText";
            this.lblScaleText.Size = new System.Drawing.Size(101, 13);
            this.lblScaleText.TabIndex = 2;
            this.lblScaleText.Text = "Scale text";
            // 
            // txtSizeText
            // 
            this.txtSizeText.Location = new System.Drawing.Point(113, 57);
            this.txtSizeText.Name = "txtSizeText";
            this.txtSizeText.Size = new System.Drawing.Size(100, 20);
            this.txtSizeText.TabIndex = 1;
            this.txtSizeText.Text = "0.0010";
            this.txtSizeText.TextChanged += new System.EventHandler(this.txtSizeText_TextChanged);
            // 
            // grpKeepSize
            // 
            this.grpKeepSize.Controls.Add(this.rbLink);
            this.grpKeepSize.Controls.Add(this.rbCat);
            this.grpKeepSize.Location = new System.Drawing.Point(6, 14);
            this.grpKeepSize.Name = "grpKeepSize";
            this.grpKeepSize.Size = new System.Drawing.Size(220, 40);
            this.grpKeepSize.TabIndex = 0;
            this.grpKeepSize.TabStop = false;
            this.grpKeepSize.Text = "Keep Section size and rotation";
            // 
            // rbLink
            // 
            this.rbLink.AutoSize = true;
            this.rbLink.Location = new System.Drawing.Point(143, 17);
            this.rbLink.Name = "rbLink";
            this.rbLink.Size = new System.Drawing.Size(71, 17);
            this.rbLink.TabIndex = 1;
            this.rbLink.Text = "Link Elem";
            this.rbLink.UseVisualStyleBackColor = true;
            this.rbLink.CheckedChanged += new System.EventHandler(this.rbLink_CheckedChanged);
            // 
            // rbCat
            // 
            this.rbCat.AutoSize = true;
            this.rbCat.Checked = true;
            this.rbCat.Location = new System.Drawing.Point(18, 17);
            this.rbCat.Name = "rbCat";
            this.rbCat.Size = new System.Drawing.Size(54, 17);
            this.rbCat.TabIndex = 0;
            this.rbCat.TabStop = true;
            this.rbCat.Text = "Catalog";
            this.rbCat.UseVisualStyleBackColor = true;
            this.rbCat.CheckedChanged += new System.EventHandler(this.rbCat_CheckedChanged);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.PropFEA,
            this.Geometry,
            this.update,
            this.select,
            this.newProp,
            this.Number,
            this.RefCol,
            this.NameCol,
            this.Type,
            this.Level,
            this.Captions,
            this.Flag,
            this.Blank});
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dataGridView1.Location = new System.Drawing.Point(0, 46);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dataGridView1.Size = new System.Drawing.Size(252, 297);
            this.dataGridView1.StandardTab = true;
            this.dataGridView1.TabIndex = 19;
            this.dataGridView1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
            this.dataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
            this.dataGridView1.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridView1_CurrentCellDirtyStateChanged);
            this.dataGridView1.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridView1_EditingControlShowing);
            this.dataGridView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridView1_MouseDown);
            // 
            // PropFEA
            // 
            this.PropFEA.Frozen = true;
            this.PropFEA.HeaderText = "2DProp";
            this.PropFEA.Image = ((System.Drawing.Image)(resources.GetObject("PropFEA.Image")));
            this.PropFEA.MinimumWidth = 18;
            this.PropFEA.Name = "PropFEA";
            this.PropFEA.ToolTipText = "Drag and drop on elements/general assemblies to apply and drag onto mesh to genera" +
    "te";
            this.PropFEA.Width = 18;
            // 
            // Geometry
            // 
            this.Geometry.FillWeight = 18F;
            this.Geometry.HeaderText = "Geom";
            this.Geometry.Image = ((System.Drawing.Image)(resources.GetObject("Geometry.Image")));
            this.Geometry.MinimumWidth = 18;
            this.Geometry.Name = "Geometry";
            this.Geometry.ToolTipText = "Display geometry of ip";
            this.Geometry.Width = 18;
            // 
            // update
            // 
            this.update.HeaderText = "Graphic";
            this.update.Image = ((System.Drawing.Image)(resources.GetObject("update.Image")));
            this.update.MinimumWidth = 18;
            this.update.Name = "update";
            this.update.ToolTipText = "Updates geometry as needed and reattaches geometry to elements if lost";
            this.update.Width = 18;
            // 
            // select
            // 
            this.select.HeaderText = "Sel";
            this.select.Image = ((System.Drawing.Image)(resources.GetObject("select.Image")));
            this.select.MinimumWidth = 18;
            this.select.Name = "select";
            this.select.ToolTipText = "Select element in Rhino (if available in current mode)";
            this.select.Width = 18;
            // 
            // newProp
            // 
            this.newProp.FillWeight = 18F;
            this.newProp.HeaderText = "Prop";
            this.newProp.Image = ((System.Drawing.Image)(resources.GetObject("newProp.Image")));
            this.newProp.MinimumWidth = 18;
            this.newProp.Name = "newProp";
            this.newProp.ReadOnly = true;
            this.newProp.ToolTipText = "Create a new  section property";
            this.newProp.Width = 18;
            // 
            // Number
            // 
            this.Number.DataPropertyName = "Number";
            this.Number.HeaderText = "Num";
            this.Number.MinimumWidth = 20;
            this.Number.Name = "Number";
            this.Number.ToolTipText = "Number in GSA model";
            this.Number.Width = 20;
            // 
            // RefCol
            // 
            this.RefCol.DataPropertyName = "Ref";
            this.RefCol.HeaderText = "Ref";
            this.RefCol.MinimumWidth = 50;
            this.RefCol.Name = "RefCol";
            this.RefCol.ToolTipText = "Ref value in GSA which may not be unique";
            this.RefCol.Width = 60;
            // 
            // NameCol
            // 
            this.NameCol.DataPropertyName = "Name";
            this.NameCol.HeaderText = "Name";
            this.NameCol.Name = "NameCol";
            this.NameCol.ToolTipText = "Name of item";
            this.NameCol.Width = 105;
            // 
            // Type
            // 
            this.Type.DataPropertyName = "Type";
            this.Type.HeaderText = "Type";
            this.Type.MinimumWidth = 40;
            this.Type.Name = "Type";
            this.Type.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Type.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Type.ToolTipText = "ToolTip";
            this.Type.Width = 40;
            // 
            // Level
            // 
            this.Level.DataPropertyName = "LevelTag";
            this.Level.HeaderText = "LevelTag";
            this.Level.MinimumWidth = 60;
            this.Level.Name = "Level";
            this.Level.ToolTipText = "Profile cardinal location\r\n";
            this.Level.Width = 60;
            // 
            // Captions
            // 
            this.Captions.DataPropertyName = "Captions";
            this.Captions.HeaderText = "Captions";
            this.Captions.Name = "Captions";
            this.Captions.ToolTipText = "";
            this.Captions.Width = 30;
            // 
            // Flag
            // 
            this.Flag.DataPropertyName = "";
            this.Flag.HeaderText = "";
            this.Flag.Name = "Flag";
            this.Flag.Width = 30;
            // 
            // Blank
            // 
            this.Blank.DataPropertyName = "IsBlank";
            this.Blank.HeaderText = "Blank";
            this.Blank.Name = "Blank";
            this.Blank.Width = 30;
            // 
            // grp
            // 
            this.grp.Controls.Add(this.tabControl1);
            this.grp.Dock = System.Windows.Forms.DockStyle.Top;
            this.grp.Location = new System.Drawing.Point(0, 0);
            this.grp.Name = "grp";
            this.grp.Size = new System.Drawing.Size(252, 168);
            this.grp.TabIndex = 24;
            this.grp.TabStop = false;
            this.grp.EnabledChanged += new System.EventHandler(this.GroupBox1_EnabledChanged);
            this.grp.Enter += new System.EventHandler(this.GroupBox1_Enter);
            // 
            // dataGridViewImageColumn1
            // 
            this.dataGridViewImageColumn1.HeaderText = "2DProp";
            this.dataGridViewImageColumn1.Image = ((System.Drawing.Image)(resources.GetObject("dataGridViewImageColumn1.Image")));
            this.dataGridViewImageColumn1.MinimumWidth = 18;
            this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
            this.dataGridViewImageColumn1.ToolTipText = "";
            this.dataGridViewImageColumn1.Width = 18;
            // 
            // Copy
            // 
            this.Copy.HeaderText = "Dup";
            this.Copy.Image = ((System.Drawing.Image)(resources.GetObject("Copy.Image")));
            this.Copy.MinimumWidth = 18;
            this.Copy.Name = "Copy";
            this.Copy.ToolTipText = "Duplicate section property";
            this.Copy.Width = 18;
            // 
            // dataGridViewImageColumn2
            // 
            this.dataGridViewImageColumn2.FillWeight = 18F;
            this.dataGridViewImageColumn2.HeaderText = "Prop";
            this.dataGridViewImageColumn2.Image = ((System.Drawing.Image)(resources.GetObject("dataGridViewImageColumn2.Image")));
            this.dataGridViewImageColumn2.MinimumWidth = 18;
            this.dataGridViewImageColumn2.Name = "dataGridViewImageColumn2";
            this.dataGridViewImageColumn2.ReadOnly = true;
            this.dataGridViewImageColumn2.Width = 18;
            // 
            // blankImage
            // 
            this.blankImage.FillWeight = 18F;
            this.blankImage.HeaderText = "Prop";
            this.blankImage.Image = ((System.Drawing.Image)(resources.GetObject("blankImage.Image")));
            this.blankImage.MinimumWidth = 18;
            this.blankImage.Name = "blankImage";
            this.blankImage.ReadOnly = true;
            this.blankImage.ToolTipText = "Is there a Blank material assoicated with the section?";
            this.blankImage.Width = 18;
            // 
            // ggPropDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grp);
            this.Controls.Add(this.dataGridView1);
            this.MaximumSize = new System.Drawing.Size(780, 0);
            this.MinimumSize = new System.Drawing.Size(230, 343);
            this.Name = "ggPropDialog";
            this.Size = new System.Drawing.Size(252, 343);
            this.Load += new System.EventHandler(this.UserControl1_Load);
            this.CursorChanged += new System.EventHandler(this.UserControl1_CursorChanged);
            this.VisibleChanged += new System.EventHandler(this.UserControl1_VisibleChanged);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.UserControl1_Layout);
            this.Resize += new System.EventHandler(this.ggPropDialog_Resize);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudChordW)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRot)).EndInit();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.tabPage5.ResumeLayout(false);
            this.tabPage5.PerformLayout();
            this.grpKeepSize.ResumeLayout(false);
            this.grpKeepSize.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.grp.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        public System.Windows.Forms.ComboBox cbSerial;
        public System.Windows.Forms.ComboBox cbType;
        public System.Windows.Forms.ComboBox cbRegion;
        private System.Windows.Forms.Button btnSecPropBlank;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.NumericUpDown nudChordW;
        private System.Windows.Forms.Label lblSpaB;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown nudRot;
        private System.Windows.Forms.ComboBox cbMaterial;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn1;
        private System.Windows.Forms.DataGridViewImageColumn Copy;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Button btnBlankModel;
        private System.Windows.Forms.Button btnMilliMeter;
        private System.Windows.Forms.Button btnDefault;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Button btnSelect;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.Button btnBlankMat;
        private System.Windows.Forms.Button btnMatTest;
        private System.Windows.Forms.Button btnSpaceB;
        private System.Windows.Forms.GroupBox grp;
        private System.Windows.Forms.DataGridViewImageColumn blankImage;
        private System.Windows.Forms.ComboBox cbOrientLocalAxis;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbCardPoint;
        private System.Windows.Forms.Button btnElem;
        private System.Windows.Forms.Button btnEG;
        private System.Windows.Forms.Button btnSerialHelp;
        private System.Windows.Forms.Button btnHelpType;
        private System.Windows.Forms.Button btnHelpProp;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.CheckBox chkCaptions;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label lblSpaW;
        private System.Windows.Forms.Button btnSpaceW;
        private System.Windows.Forms.Button btnRebarMB;
        private System.Windows.Forms.Label lblWarning;
        private System.Windows.Forms.GroupBox grpKeepSize;
        private System.Windows.Forms.RadioButton rbCat;
        private System.Windows.Forms.RadioButton rbLink;
        private System.Windows.Forms.Label lblScaleText;
        private System.Windows.Forms.TextBox txtSizeText;
        private System.Windows.Forms.DataGridViewImageColumn PropFEA;
        private System.Windows.Forms.DataGridViewImageColumn Geometry;
        private System.Windows.Forms.DataGridViewImageColumn update;
        private System.Windows.Forms.DataGridViewImageColumn select;
        private System.Windows.Forms.DataGridViewImageColumn newProp;
        private System.Windows.Forms.DataGridViewTextBoxColumn Number;
        private System.Windows.Forms.DataGridViewTextBoxColumn RefCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn NameCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn Type;
        private System.Windows.Forms.DataGridViewComboBoxColumn Level;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Captions;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Flag;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Blank;
        private System.Windows.Forms.CheckBox chkOption;
        private System.Windows.Forms.CheckBox chkLinkGrasshopper;
        private System.Windows.Forms.Button btnPython;
    }
}
