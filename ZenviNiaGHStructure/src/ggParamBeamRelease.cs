using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Grasshopper.GUI;
using Grasshopper.Kernel;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Persistent parameter holding element end releases, edited in the context menu through the
    /// six check boxes of BeamReleaseUI.
    /// </summary>
    public class ggParamBeamRelease : GH_PersistentParam<GH_ElemRelease>
    {
        /// <summary>
        /// Snapshot of the stored values taken when the menu is built, so that Escape can put them
        /// back.
        /// </summary>
        protected List<GH_ElemRelease> m_old_options = new List<GH_ElemRelease>();
        public ggParamBeamRelease()
          : base(new GH_InstanceDescription("Beam Release", "R", "Beam Release", valroLix.mGHCat, valroLix.mGHSubCat))
        {
        }
        public override Guid ComponentGuid { get { return new Guid("{07814DED-14AC-4E24-AD73-867797731AD4}"); } }
        protected override Bitmap Icon { get { return Properties.Resources.BeamRelease; } }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override ToolStripMenuItem Menu_CustomSingleValueItem()
        {
            ToolStripMenuItem item = new ToolStripMenuItem("Release");
            BeamReleaseUI ui = new BeamReleaseUI();
            // The control shows the stored release only when exactly one is held; otherwise it
            // starts with no releases.
            if (PersistentData.DataCount == 1)
                ui.setArgs(PersistentData.get_FirstItem(true));
            else
                ui.setArgs(new GH_ElemRelease());
            m_old_options = new List<GH_ElemRelease>();
            foreach (GH_ElemRelease release in PersistentData)
                m_old_options.Add(release);
            GH_DocumentObject.Menu_AppendCustomItem(item.DropDown, ui, Menu_LoftOptionsKeyDown, true, 150, true);
            item.DropDownClosed += Menu_LoftOptionsClosed;
            item.DropDownOpening += (s, a) => { m_old_options = new List<GH_ElemRelease>(); foreach (GH_ElemRelease release in PersistentData) m_old_options.Add(release); };
            return item;
        }
        protected void Menu_LoftOptionsClosed(object sender, EventArgs e)
        {
            m_old_options.Clear();
        }
        protected override GH_GetterResult Prompt_Plural(ref List<GH_ElemRelease> values) { return GH_GetterResult.cancel; }
        protected override GH_GetterResult Prompt_Singular(ref GH_ElemRelease value)
        {
            value = new GH_ElemRelease();
            return GH_GetterResult.success;
        }
        /// <summary>
        /// Return replaces the stored data with the release shown in the control; Escape or Cancel
        /// puts back the values held when the menu opened. Both recompute.
        /// </summary>
        protected void Menu_LoftOptionsKeyDown(GH_MenuCustomControl sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    PersistentData.Clear();
                    PersistentData.Append(new GH_ElemRelease((sender.Control as BeamReleaseUI).getArgs()));
                    ExpireSolution(true);
                    break;
                case Keys.Escape:
                case Keys.Cancel:
                    PersistentData.Clear();
                    if (m_old_options != null)
                        PersistentData.AppendRange(m_old_options);
                    ExpireSolution(true);
                    break;
            }
        }
    }
}
