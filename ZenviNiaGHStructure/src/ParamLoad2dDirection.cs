/*
 * Defines a hidden persistent parameter holding a 2D load direction, edited from its context menu
 * through a custom panel. The current values are copied into m_old_options when the menu item is
 * built and each time its drop-down opens, and that list is emptied when the drop-down closes. In
 * the panel, Return stores the chosen direction as the only value, and Escape or Cancel puts the
 * snapshot back. Both are followed by ExpireSolution(true), which triggers a recompute.
 */
using System;
using System.Collections.Generic;
using Grasshopper.GUI;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;

using ZenviNia.Structure;
using StructLoads = ZenviNia.Structure.StructLoads;
namespace ZenviNia.GH.Structure
{
    public class ParamLoad2dDirection : GH_PersistentParam<GH_Load2dDir>
    {
        /// <summary>
        /// Holds the values to put back if the edit is cancelled. Taking a new snapshot assigns a
        /// fresh list instead of clearing this one.
        /// </summary>
        protected List<GH_Load2dDir> m_old_options = new List<GH_Load2dDir>();
        public ParamLoad2dDirection() : base(new GH_InstanceDescription("Load 2d Direction", "D", "Load 2d Direction", valroLix.mGHCat, valroLix.mGHSubCat)) { }
        public override Guid ComponentGuid => new Guid("{552F7FA0-6D9D-4297-A61C-F1A3ECFCF1F5}");

        protected override System.Drawing.Bitmap Icon => Properties.Resources.TributoryLoad;

        public override GH_Exposure Exposure => GH_Exposure.hidden;

        protected override System.Windows.Forms.ToolStripMenuItem Menu_CustomSingleValueItem()
        {
            System.Windows.Forms.ToolStripMenuItem item = new System.Windows.Forms.ToolStripMenuItem("Load 2d Direction");

            Forms.StructLoad2dDirectionUI panel = new Forms.StructLoad2dDirectionUI();
            // With exactly one stored direction the panel starts from it; with none, or more than
            // one, it starts from X.
            if (PersistentData.DataCount == 1)
                panel.setArgs(PersistentData.get_FirstItem(true).Value);
            else
                panel.setArgs(StructLoads.DIRECTION2d.X);
            m_old_options = new List<GH_Load2dDir>();
            foreach (GH_Load2dDir v in PersistentData)
                m_old_options.Add(v);
            GH_DocumentObject.Menu_AppendCustomItem(item.DropDown, panel, Menu_LoftOptionsKeyDown, true, 150, true);
            item.DropDownClosed += Menu_LoftOptionsClosed;
            // Reopening the drop-down takes the snapshot again, so a cancel restores the data as
            // it was at that opening, not as it was when the menu was built.
            item.DropDownOpening += (s, a) => { m_old_options = new List<GH_Load2dDir>(); foreach (GH_Load2dDir v in PersistentData) m_old_options.Add(v); };

            return item;

        }

        /// <summary>
        /// The snapshot is dropped once the drop-down closes and taken again when it reopens.
        /// </summary>
        protected void Menu_LoftOptionsClosed(object sender, EventArgs e)
        {
            m_old_options.Clear();
        }
        protected override GH_GetterResult Prompt_Plural(ref List<GH_Load2dDir> values)
        {
            return GH_GetterResult.cancel;
        }

        protected override GH_GetterResult Prompt_Singular(ref GH_Load2dDir value)
        {
            // The singular prompt returns a default direction with success and shows no dialog,
            // while the plural prompt always returns cancel.
            value = new GH_Load2dDir();
            return GH_GetterResult.success;
        }

        protected void Menu_LoftOptionsKeyDown(GH_MenuCustomControl sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case System.Windows.Forms.Keys.Return:
                    // Clearing before the append leaves a single value: two stored directions, for
                    // example, are replaced by the one read from the panel.
                    PersistentData.Clear();
                    StructLoads.DIRECTION2d data = ((Forms.StructLoad2dDirectionUI)sender.Control).getArgs();
                    PersistentData.Append(new GH_Load2dDir(data));
                    ExpireSolution(true);
                    break;
                case System.Windows.Forms.Keys.Escape:
                case System.Windows.Forms.Keys.Cancel:
                    PersistentData.Clear();
                    // If the snapshot is empty, the parameter ends up with no data after the
                    // restore.
                    if (m_old_options != null)
                        PersistentData.AppendRange(m_old_options);
                    ExpireSolution(true);
                    break;
            }
        }
    }
}
