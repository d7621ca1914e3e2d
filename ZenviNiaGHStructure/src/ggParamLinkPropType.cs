/*
 * Defines a hidden persistent Grasshopper parameter for GH_LinkPropType values, edited through a
 * LinkTypeUI control placed in its right-click menu. Whenever the menu is built or its drop-down
 * opens, each persisted value is wrapped in a new GH_LinkPropType and kept in m_old_options.
 * Return in the control commits its arguments as the only persisted value, while Escape or Cancel
 * restores the saved values, and both expire the solution. Closing the drop-down empties the saved
 * list.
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
    public class ggParamLinkPropType : GH_PersistentParam<GH_LinkPropType>
    {
        /// <summary>
        /// Saved values that Escape rolls back to; the list is emptied each time the drop-down
        /// closes and refilled when it opens.
        /// </summary>
        protected List<GH_LinkPropType> m_old_options = new List<GH_LinkPropType>();
        public ggParamLinkPropType()
          : base(new GH_InstanceDescription("Link Prop Type", "T", "Link Prop Type", valroLix.mGHCat, valroLix.mGHSubCat))
        {
        }
        public override Guid ComponentGuid
        {
            get { return new System.Guid("{8E0D68E1-C81E-4fb9-944E-3AD9BDD8F340}"); }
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
            ToolStripMenuItem item = new ToolStripMenuItem("Link Type");
            var ui = new LinkTypeUI();
            // With exactly one stored value the control starts from it; otherwise it starts from a
            // default GH_LinkPropType.
            if (PersistentData.DataCount == 1)
            {
                ui.setArgs(PersistentData.get_FirstItem(true).Value);
            }
            else
            {
                ui.setArgs(new GH_LinkPropType().Value);
            }

            m_old_options = new List<GH_LinkPropType>();
            foreach (GH_LinkPropType x in PersistentData)
                m_old_options.Add(new GH_LinkPropType(x));

            GH_DocumentObject.Menu_AppendCustomItem(item.DropDown, ui, Menu_LoftOptionsKeyDown, true, 150, true);
            item.DropDownClosed += Menu_LoftOptionsClosed;
            // Saves the values again on each opening, because the close handler clears the list.
            item.DropDownOpening += (s, a) => { m_old_options = new List<GH_LinkPropType>(); foreach (GH_LinkPropType x in PersistentData) m_old_options.Add(new GH_LinkPropType(x)); };
            return item;
        }
        protected void Menu_LoftOptionsClosed(object sender, EventArgs e)
        {
            m_old_options.Clear();
        }
        protected override GH_GetterResult Prompt_Plural(ref List<GH_LinkPropType> values)
        {
            return GH_GetterResult.accept;
        }
        /// <summary>
        /// Returns a default value without prompting.
        /// </summary>
        protected override GH_GetterResult Prompt_Singular(ref GH_LinkPropType value)
        {
            value = new GH_LinkPropType();
            return GH_GetterResult.success;
        }
        protected void Menu_LoftOptionsKeyDown(GH_MenuCustomControl sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    {
                        // Replaces all persisted values with a single one built from the control's
                        // getArgs result.
                        PersistentData.Clear();
                        PersistentData.Append(new GH_LinkPropType((sender.Control as LinkTypeUI).getArgs()));
                        ExpireSolution(true);
                        break;
                    }
                case Keys.Cancel:
                case Keys.Escape:
                    {
                        // Rolls back to the values saved at the last opening, which also undoes a
                        // Return made during that opening.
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
