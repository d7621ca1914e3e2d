/*
 * Edits an element's release flags through six check boxes tied to one GH_ElemRelease held in
 * mArgs. setArgs loads a release and pushes its flags into the boxes. Each CheckedChanged handler
 * writes its box back by building a new value from the current one. getArgs hands out that same
 * object, so callers see later clicks.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZenviNia
{
    /// <summary>
    /// Editor with six check boxes for the translational (x, y, z) and rotational (xx, yy, zz)
    /// releases of an element.
    /// </summary>
    public class BeamReleaseUI : UserControl
    {
        private System.ComponentModel.IContainer components;
        private CheckBox checkBox1;
        private CheckBox checkBox2;
        private CheckBox checkBox3;
        private CheckBox checkBox4;
        private CheckBox checkBox5;
        private CheckBox checkBox6;

        /// <summary>
        /// Starts as a default release until setArgs replaces it. A caller still holding the
        /// earlier instance from getArgs stops seeing edits after that.
        /// </summary>
        internal ZenviNia.GH.Structure.GH_ElemRelease mArgs = new GH.Structure.GH_ElemRelease();

        public BeamReleaseUI()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Returns the live instance that the check boxes edit, not a copy.
        /// </summary>
        internal GH.Structure.GH_ElemRelease getArgs() { return mArgs; }
        internal void setArgs(ZenviNia.GH.Structure.GH_ElemRelease release)
        {
            // The passed release is copied so the caller's object is not changed by later edits.
            // Setting Checked fires the handlers, which rebuild mArgs.Value with the same flags.
            mArgs = new GH.Structure.GH_ElemRelease(release);
            // Assigning Checked raises CheckedChanged only when the state really changes, so a box
            // already matching leaves mArgs alone. For example, ReleaseX true on an unchecked box
            // fires checkBox1_CheckedChanged, which rebuilds Value with ReleaseX true and the
            // other five flags unchanged.
            checkBox1.Checked = mArgs.Value.ReleaseX;
            checkBox2.Checked = mArgs.Value.ReleaseY;
            checkBox3.Checked = mArgs.Value.ReleaseZ;
            checkBox4.Checked = mArgs.Value.ReleaseXx;
            checkBox5.Checked = mArgs.Value.ReleaseYy;
            checkBox6.Checked = mArgs.Value.ReleaseZz;
        }
        /// <summary>
        /// Each handler replaces the whole release value, changing only its own flag, rather than
        /// mutating a field.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e) { mArgs.Value = new Structure.Elements.StructElementRelease(checkBox1.Checked, mArgs.Value.ReleaseY, mArgs.Value.ReleaseZ, mArgs.Value.ReleaseXx, mArgs.Value.ReleaseYy, mArgs.Value.ReleaseZz); }
        /// <summary>
        /// Constructor arguments are positional in the order x, y, z, xx, yy, zz, so swapping two
        /// would move a flag onto the wrong degree of freedom.
        /// </summary>
        private void checkBox2_CheckedChanged(object sender, EventArgs e) { mArgs.Value = new Structure.Elements.StructElementRelease(mArgs.Value.ReleaseX, checkBox2.Checked, mArgs.Value.ReleaseZ, mArgs.Value.ReleaseXx, mArgs.Value.ReleaseYy, mArgs.Value.ReleaseZz); }
        private void checkBox3_CheckedChanged(object sender, EventArgs e) { mArgs.Value = new Structure.Elements.StructElementRelease(mArgs.Value.ReleaseX, mArgs.Value.ReleaseY, checkBox3.Checked, mArgs.Value.ReleaseXx, mArgs.Value.ReleaseYy, mArgs.Value.ReleaseZz);}
        private void checkBox4_CheckedChanged(object sender, EventArgs e) { mArgs.Value = new Structure.Elements.StructElementRelease(mArgs.Value.ReleaseX, mArgs.Value.ReleaseY, mArgs.Value.ReleaseZ, checkBox4.Checked, mArgs.Value.ReleaseYy, mArgs.Value.ReleaseZz); }
        private void checkBox5_CheckedChanged(object sender, EventArgs e) { mArgs.Value = new Structure.Elements.StructElementRelease(mArgs.Value.ReleaseX, mArgs.Value.ReleaseY, mArgs.Value.ReleaseZ, mArgs.Value.ReleaseXx, checkBox5.Checked, mArgs.Value.ReleaseZz); }
        private void checkBox6_CheckedChanged(object sender, EventArgs e) { mArgs.Value = new Structure.Elements.StructElementRelease(mArgs.Value.ReleaseX, mArgs.Value.ReleaseY, mArgs.Value.ReleaseZ, mArgs.Value.ReleaseXx, mArgs.Value.ReleaseYy, checkBox6.Checked); }

        protected override void Dispose(bool disposing)
        {
            // The check boxes are child controls and are disposed by base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Creates the check box fields that setArgs writes to, so it must run before any setArgs
        /// call.
        /// </summary>
        private void InitializeComponent()
        {
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.checkBox5 = new System.Windows.Forms.CheckBox();
            this.checkBox6 = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(18, 16);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(73, 17);
            this.checkBox1.TabIndex = 0;
            this.checkBox1.Text = "x Release";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Location = new System.Drawing.Point(18, 37);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(73, 17);
            this.checkBox2.TabIndex = 1;
            this.checkBox2.Text = "y Release";
            this.checkBox2.UseVisualStyleBackColor = true;
            this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
            // 
            // checkBox3
            // 
            this.checkBox3.AutoSize = true;
            this.checkBox3.Location = new System.Drawing.Point(18, 60);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(73, 17);
            this.checkBox3.TabIndex = 2;
            this.checkBox3.Text = "z Release";
            this.checkBox3.UseVisualStyleBackColor = true;
            this.checkBox3.CheckedChanged += new System.EventHandler(this.checkBox3_CheckedChanged);
            // 
            // checkBox4
            // 
            this.checkBox4.AutoSize = true;
            this.checkBox4.Location = new System.Drawing.Point(18, 83);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new System.Drawing.Size(78, 17);
            this.checkBox4.TabIndex = 3;
            this.checkBox4.Text = "xx Release";
            this.checkBox4.UseVisualStyleBackColor = true;
            this.checkBox4.CheckedChanged += new System.EventHandler(this.checkBox4_CheckedChanged);
            // 
            // checkBox5
            // 
            this.checkBox5.AutoSize = true;
            this.checkBox5.Location = new System.Drawing.Point(18, 106);
            this.checkBox5.Name = "checkBox5";
            this.checkBox5.Size = new System.Drawing.Size(78, 17);
            this.checkBox5.TabIndex = 4;
            this.checkBox5.Text = "yy Release";
            this.checkBox5.UseVisualStyleBackColor = true;
            this.checkBox5.CheckedChanged += new System.EventHandler(this.checkBox5_CheckedChanged);
            // 
            // checkBox6
            // 
            this.checkBox6.AutoSize = true;
            this.checkBox6.Location = new System.Drawing.Point(18, 129);
            this.checkBox6.Name = "checkBox6";
            this.checkBox6.Size = new System.Drawing.Size(78, 17);
            this.checkBox6.TabIndex = 5;
            this.checkBox6.Text = "zz Release";
            this.checkBox6.UseVisualStyleBackColor = true;
            this.checkBox6.CheckedChanged += new System.EventHandler(this.checkBox6_CheckedChanged);
            // 
            // BeamReleaseUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBox6);
            this.Controls.Add(this.checkBox5);
            this.Controls.Add(this.checkBox4);
            this.Controls.Add(this.checkBox3);
            this.Controls.Add(this.checkBox2);
            this.Controls.Add(this.checkBox1);
            this.Name = "BeamReleaseUI";
            this.Size = new System.Drawing.Size(113, 161);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
