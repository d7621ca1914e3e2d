/*
 * Hidden persistent Grasshopper parameter carrying GH_RegionType values, edited with a
 * GSARegionTypeUI control embedded in its context menu. Menu_CustomSingleValueItem seeds the
 * control from the stored value and records the stored items in m_old_options. That record is
 * redone when the drop-down opens and cleared when it closes. Within the control, Return
 * overwrites the data with one value, and Escape or Cancel reverts to the record. Either branch
 * then expires the solution so downstream components recompute.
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
    public class ggParamRegionType : GH_PersistentParam<GH_RegionType>
    {
        protected List<GH_RegionType> m_old_options = new List<GH_RegionType>();
        public ggParamRegionType() : base(new GH_InstanceDescription("Region Type", "T", "Region Type", valroLix.mGHCat, valroLix.mGHSubCat))
        {
        }
        public override Guid ComponentGuid => new Guid("{BB3C1B6F-C79B-41ad-80F0-38B47CF1F75A}");
        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.BakeStructure;
        public override GH_Exposure Exposure => GH_Exposure.hidden;
        protected override ToolStripMenuItem Menu_CustomSingleValueItem()
        {
            var item = new ToolStripMenuItem("Region Type");
            ZenviNia.Forms.GSARegionTypeUI ui = new ZenviNia.Forms.GSARegionTypeUI();
            // Exactly one stored item seeds the control; with none or several the control starts
            // at Internal.
            if (this.PersistentData.DataCount == 1)
                ui.setArgs(PersistentData.get_FirstItem(true).Value);
            else
                ui.setArgs(ZenviNia.Structure.GSA.REGIONTYPE.Internal);

            m_old_options = new List<GH_RegionType>();
            foreach (GH_RegionType cWS in PersistentData)
                m_old_options.Add(cWS);

            GH_DocumentObject.Menu_AppendCustomItem(item.DropDown, ui, Menu_LoftOptionsKeyDown, true, 150, true);
            item.DropDownClosed += Menu_LoftOptionsClosed;
            // Re-recording on opening is needed because closing empties the list, so a second
            // opening would otherwise revert to nothing.
            item.DropDownOpening += (s, a) => { m_old_options = new List<GH_RegionType>(); foreach (GH_RegionType cWS in PersistentData) m_old_options.Add(cWS); };
            return item;
        }
        protected void Menu_LoftOptionsClosed(Object sender, EventArgs e)
        {
            m_old_options.Clear();
        }
        protected override GH_GetterResult Prompt_Plural(ref List<GH_RegionType> values) => GH_GetterResult.cancel;

        /// <summary>
        /// Returns a default-constructed GH_RegionType as the single value, without asking the
        /// user.
        /// </summary>
        protected override GH_GetterResult Prompt_Singular(ref GH_RegionType value)
        {
            value = new GH_RegionType();
            return GH_GetterResult.success;
        }
        protected void Menu_LoftOptionsKeyDown(Grasshopper.GUI.GH_MenuCustomControl sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    PersistentData.Clear();
                    // Clearing before appending leaves exactly one item, the value read from the
                    // control.
                    PersistentData.Append(new GH_RegionType((sender.Control as ZenviNia.Forms.GSARegionTypeUI).getArgs()));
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
