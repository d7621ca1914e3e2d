/*
 * Defines a hidden persistent Grasshopper parameter that holds GH_AreaSupportPattern values and is
 * edited through an AreaSupportPatternUI control placed in the parameter's right-click menu. When
 * the menu is built, and again when its drop-down opens, the current persistent values are saved
 * in m_old_options. Pressing Return in the control replaces the persistent data with the control's
 * arguments, while Escape or Cancel puts the saved values back. Closing the drop-down empties the
 * saved list, and each edit expires the solution so downstream components recompute.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Grasshopper.Kernel;
using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel.Attributes;
using Rhino;

using Rhino.Geometry;
using System.Drawing;

using ZenviNia.Structure;
using ZenviNia.Structure.GSA;
using ZenviNia.Structure.Elements;
using ZenviNia.Forms;

namespace ZenviNia.GH.Structure
{
    public class ggAreaSupportPattern : GH_PersistentParam<GH_AreaSupportPattern>
    {
        /// <summary>
        /// Persistent values saved when the menu was built or its drop-down last opened; Escape
        /// restores these, and the list is emptied when the drop-down closes.
        /// </summary>
        protected List<GH_AreaSupportPattern> m_old_options = new List<GH_AreaSupportPattern>();
        public ggAreaSupportPattern()
          : base(new GH_InstanceDescription("Area Support Pattern", "P", "Area Support Pattern", valroLix.mGHCat, valroLix.mGHSubCat))
        {
        }
        public override Guid ComponentGuid
        {
            get { return new System.Guid("{04FA92FD-4699-4e92-8718-EE15AF41BBA5}"); }
        }
        protected override Bitmap Icon
        {
            get
            {
                return Properties.Resources.NodeRestraint;
            }
        }
        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.hidden;
            }
        }
        protected override ToolStripMenuItem Menu_CustomSingleValueItem()
        {
            ToolStripMenuItem item = new ToolStripMenuItem("Area Support Pattern");
            var ui = new AreaSupportPatternUI();
            // The control starts from the stored value only when exactly one exists; with none or
            // several it starts from a default-constructed pattern's Value.
            if (PersistentData.DataCount == 1)
            {
                ui.setArgs(PersistentData.get_FirstItem(true).Value);
            }
            else
            {
                ui.setArgs(new GH_AreaSupportPattern().Value);
            }

            m_old_options = new List<GH_AreaSupportPattern>();
            foreach (GH_AreaSupportPattern x in PersistentData)
                m_old_options.Add(x);

            // Embeds the control in the drop-down and sends its key presses to
            // Menu_LoftOptionsKeyDown, which is where edits are committed or rolled back.
            GH_DocumentObject.Menu_AppendCustomItem(item.DropDown, ui, Menu_LoftOptionsKeyDown, true, 150, true);
            item.DropDownClosed += Menu_LoftOptionsClosed;
            // Saves the values again each time the drop-down opens, because the close handler
            // clears the list and the persistent data may have changed since the menu was built.
            item.DropDownOpening += (s, a) => { m_old_options = new List<GH_AreaSupportPattern>(); foreach (GH_AreaSupportPattern x in PersistentData) m_old_options.Add(x); };
            return item;
        }
        protected void Menu_LoftOptionsClosed(object sender, EventArgs e)
        {
            m_old_options.Clear();
        }
        /// <summary>
        /// Accepts without prompting and leaves the passed list as it is.
        /// </summary>
        protected override GH_GetterResult Prompt_Plural(ref List<GH_AreaSupportPattern> values)
        {
            return GH_GetterResult.accept;
        }
        /// <summary>
        /// Supplies a default-constructed pattern instead of asking the user, so a singular set
        /// always yields one item.
        /// </summary>
        protected override GH_GetterResult Prompt_Singular(ref GH_AreaSupportPattern value)
        {
            value = new GH_AreaSupportPattern();
            return GH_GetterResult.success;
        }
        protected void Menu_LoftOptionsKeyDown(GH_MenuCustomControl sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    {
                        // Return discards every persisted value and stores a single pattern built
                        // from the control, so several values collapse to one.
                        PersistentData.Clear();
                        PersistentData.Append(new GH_AreaSupportPattern((sender.Control as AreaSupportPatternUI).getArgs()));
                        ExpireSolution(true);
                        break;
                    }
                case Keys.Cancel:
                case Keys.Escape:
                    {
                        // The saved list still holds the values from when the drop-down opened, so
                        // Escape after a Return in the same opening undoes that commit as well.
                        PersistentData.Clear();
                        if (m_old_options != null)
                            PersistentData.AppendRange(m_old_options);
                        ExpireSolution(true);
                        break;
                    }
            }
        }
    }
}
