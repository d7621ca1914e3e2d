/*
 * Grasshopper persistent parameter that holds structure material type values and is hidden from
 * the toolbar. Its right-click menu embeds a StructureMaterialTypeUI control. Pressing Return
 * replaces the stored data with the control's value, while Escape or Cancel restores a snapshot of
 * the stored data. The snapshot is taken when the menu item is built and again each time its
 * drop-down opens, and it is cleared when the drop-down closes. Both set-value prompts return
 * without asking the user anything.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;

using Grasshopper;
using Grasshopper.GUI;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Expressions;

using ZenviNia.Forms;


using ggStructMatType = ZenviNia.GH.Structure.GH_StructMaterialType;

namespace ZenviNia.GH.Structure
{
    public class ggStructMaterialType : GH_PersistentParam<ggStructMatType>
    {
        /// <summary>
        /// Copies of the persistent data, taken before editing and restored on Escape or Cancel.
        /// </summary>
        protected List<ggStructMatType> m_old_options = new List<ggStructMatType>();
        public ggStructMaterialType() : base(new GH_InstanceDescription("Structure Material Type", "T", "Structure Material Type", valroLix.mGHCat, valroLix.mGHSubCat)) { }
        public override Guid ComponentGuid { get { return new Guid("{926fdeb7-8865-460e-8429-a7291eea49a1}"); } }
        protected override Bitmap Icon { get { return Properties.Resources.NodeRestraint; } }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }

        protected override ToolStripMenuItem Menu_CustomSingleValueItem()
        {
            ToolStripMenuItem item = new ToolStripMenuItem("Material Type");
            StructureMaterialTypeUI custom_control = new StructureMaterialTypeUI();
            // The control shows the stored value only when exactly one exists; with none or
            // several it shows a default material type.
            if (PersistentData.DataCount == 1)
                custom_control.setArgs(PersistentData.get_FirstItem(true).Value);
            else
                custom_control.setArgs(new ggStructMatType().Value);
            // Builds a separate list of new wrappers around each stored value, so clearing
            // PersistentData later leaves the snapshot intact.
            m_old_options = new List<ggStructMatType>();
            foreach (ggStructMatType type in PersistentData)
                m_old_options.Add(new ggStructMatType(type.Value));
            // Routes key presses in the embedded control to Menu_LoftOptionsKeyDown.
            GH_DocumentObject.Menu_AppendCustomItem(item.DropDown, custom_control, Menu_LoftOptionsKeyDown, true, 150, true);
            item.DropDownClosed += Menu_LoftOptionsClosed;
            // Taking the snapshot again on each opening means Escape restores the state from the
            // moment the drop-down last opened.
            item.DropDownOpening += (s, a) => { m_old_options = new List<ggStructMatType>(); foreach (ggStructMatType type in PersistentData) m_old_options.Add(new ggStructMatType(type.Value)); };
            return item;
        }

        protected void Menu_LoftOptionsClosed(Object sender, EventArgs e)
        {
            // After this clear, an Escape that arrives before the next opening has nothing to
            // restore.
            m_old_options.Clear();
        }
        protected override GH_GetterResult Prompt_Plural(ref List<ggStructMatType> values)
        {
            // Accepts without changing the values.
            return GH_GetterResult.accept;
        }

        protected override GH_GetterResult Prompt_Singular(ref ggStructMatType value)
        {
            // Replaces the value with a default material type and reports cancel.
            value = new ggStructMatType();
            return GH_GetterResult.cancel;
        }
        protected void Menu_LoftOptionsKeyDown(GH_MenuCustomControl sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    // Replaces all stored data with the single value read from the control, then
                    // expires the solution so downstream components recompute.
                    PersistentData.Clear();
                    PersistentData.Append(new ggStructMatType(((StructureMaterialTypeUI)sender.Control).getArgs()));
                    ExpireSolution(true);
                    break;
                case Keys.Cancel:
                case Keys.Escape:
                    PersistentData.Clear();
                    // The snapshot is restored as it is; when it is empty, the parameter is left
                    // with no persistent data.
                    if (m_old_options != null)
                        PersistentData.AppendRange(m_old_options);
                    ExpireSolution(true);
                    break;
            }
        }
    }
}
