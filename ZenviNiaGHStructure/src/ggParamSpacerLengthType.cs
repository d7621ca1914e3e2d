/*
 * Hidden persistent Grasshopper parameter for GH_SpacerTypeLength values, chosen through a
 * PropSpacerTypeLengthUI control embedded in its right-click menu. The menu item seeds the control
 * from the stored value. It keeps m_old_options as a copy of the persistent data, refreshed on
 * each drop-down opening and emptied on each closing. Return in the control makes the control's
 * value the single stored item, Escape or Cancel brings back the copy, and both expire the
 * solution.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using Grasshopper;
using Grasshopper.GUI.Canvas;
using Grasshopper.GUI;
using Grasshopper.GUI.Gradient;
using Grasshopper.Kernel;
using Rhino.Geometry;
using System.Drawing;

namespace ZenviNia.GH.Structure
{
    public class ggParamSpacerLengthType : GH_PersistentParam<GH_SpacerTypeLength>
    {
        protected List<GH_SpacerTypeLength> m_old_options = new List<GH_SpacerTypeLength>();
        public ggParamSpacerLengthType() : base(new GH_InstanceDescription("Spacer Length Type", "T", "Spacer Length Type", valroLix.mGHCat, valroLix.mGHSubCat))
        {
        }
        public override Guid ComponentGuid => new Guid("{788F30A4-4ABD-4abb-8E18-B2B17A6A2948}");

        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.BakeStructure;
        public override GH_Exposure Exposure => GH_Exposure.hidden;

        protected override ToolStripMenuItem Menu_CustomSingleValueItem()
        {
            var item = new ToolStripMenuItem("Spacer Length Type");
            ZenviNia.Forms.PropSpacerTypeLengthUI ui = new ZenviNia.Forms.PropSpacerTypeLengthUI();
            // The control reflects the stored value only when exactly one item is stored;
            // otherwise it starts at Clear.
            if (this.PersistentData.DataCount == 1)
                ui.setArgs(PersistentData.get_FirstItem(true).Value);
            else
                ui.setArgs(ZenviNia.Structure.GSA.SPACERLENGTHTYPE.Clear);

            m_old_options = new List<GH_SpacerTypeLength>();
            foreach (GH_SpacerTypeLength cWS in PersistentData)
                m_old_options.Add(cWS);
            
            GH_DocumentObject.Menu_AppendCustomItem(item.DropDown, ui, Menu_LoftOptionsKeyDown, true, 150, true);
            item.DropDownClosed += Menu_LoftOptionsClosed;
            // The snapshot is retaken on each opening, since Menu_LoftOptionsClosed empties it
            // when the drop-down closes.
            item.DropDownOpening += (s, a) => { m_old_options = new List<GH_SpacerTypeLength>(); foreach (GH_SpacerTypeLength cWS in PersistentData) m_old_options.Add(cWS); };
            return item;
        }
        protected void Menu_LoftOptionsClosed(Object sender, EventArgs e)
        {
            m_old_options.Clear();
        }
        protected override GH_GetterResult Prompt_Plural(ref List<GH_SpacerTypeLength> values) => GH_GetterResult.cancel;

        /// <summary>
        /// This prompt does not assign value, so the value passed in by reference comes back
        /// unchanged along with success.
        /// </summary>
        protected override GH_GetterResult Prompt_Singular(ref GH_SpacerTypeLength value)
        {
            return GH_GetterResult.success;
        }
        protected void Menu_LoftOptionsKeyDown(Grasshopper.GUI.GH_MenuCustomControl sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // Return replaces whatever is stored, one item or many, with a single value read
                // from the control.
                case Keys.Return:
                    PersistentData.Clear();
                    PersistentData.Append(new GH_SpacerTypeLength((sender.Control as ZenviNia.Forms.PropSpacerTypeLengthUI).getArgs()));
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
