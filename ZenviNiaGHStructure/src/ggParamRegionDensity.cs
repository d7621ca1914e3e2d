/*
 * Hidden persistent Grasshopper parameter that holds GH_RegionDensity values, which are set
 * through a custom control embedded in its right-click menu. Menu_CustomSingleValueItem builds
 * that menu item, primes the control from the stored value and snapshots the current persistent
 * data into m_old_options. Pressing Return in the control replaces all persistent data with the
 * control's single choice, and Escape or Cancel restores the snapshot. Both paths expire the
 * solution so downstream components recompute. Closing the drop-down empties the snapshot, and
 * opening it again takes a fresh one.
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
    public class ggParamRegionDensity : GH_PersistentParam<GH_RegionDensity>
    {
        /// <summary>
        /// Snapshot of the persistent data from when the menu drop-down opened. Escape or Cancel
        /// uses it to undo edits, and it is emptied when the drop-down closes.
        /// </summary>
        protected List<GH_RegionDensity> m_old_options = new List<GH_RegionDensity>();
        public ggParamRegionDensity() : base(new GH_InstanceDescription("Region Density", "D", "Region Density", valroLix.mGHCat, valroLix.mGHSubCat))
        {
        }
        public override Guid ComponentGuid => new Guid("{2DBB4D20-FDB9-4a76-988E-97D43D1D259C}");

        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.BakeStructure;
        public override GH_Exposure Exposure => GH_Exposure.hidden;

        protected override ToolStripMenuItem Menu_CustomSingleValueItem()
        {
            var item = new ToolStripMenuItem("Region Mesh Density");
            ZenviNia.Forms.GSARegionMeshDensityUI ui = new ZenviNia.Forms.GSARegionMeshDensityUI();
            // The control is primed from the stored value only when exactly one item is stored;
            // with none or several it starts at Medium.
            if (this.PersistentData.DataCount == 1)
                ui.setArgs(PersistentData.get_FirstItem(true).Value);
            else
                ui.setArgs(ZenviNia.Structure.GSA.MESHGENDENSITY.Medium);

            m_old_options = new List<GH_RegionDensity>();
            foreach (GH_RegionDensity cWS in PersistentData)
                m_old_options.Add(cWS);

            GH_DocumentObject.Menu_AppendCustomItem(item.DropDown, ui, Menu_LoftOptionsKeyDown, true, 150, true);
            item.DropDownClosed += Menu_LoftOptionsClosed;
            // Retakes the snapshot on each opening, because Menu_LoftOptionsClosed empties the
            // list when the drop-down closes.
            item.DropDownOpening += (s, a) => { m_old_options = new List<GH_RegionDensity>(); foreach (GH_RegionDensity cWS in PersistentData) m_old_options.Add(cWS); };
            return item;
        }
        protected void Menu_LoftOptionsClosed(Object sender, EventArgs e)
        {
            m_old_options.Clear();
        }
        protected override GH_GetterResult Prompt_Plural(ref List<GH_RegionDensity> values) => GH_GetterResult.cancel;

        protected override GH_GetterResult Prompt_Singular(ref GH_RegionDensity value)
        {
            value = new GH_RegionDensity();
            return GH_GetterResult.success;
        }
        protected void Menu_LoftOptionsKeyDown(Grasshopper.GUI.GH_MenuCustomControl sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    PersistentData.Clear();
                    PersistentData.Append(new GH_RegionDensity((sender.Control as ZenviNia.Forms.GSARegionMeshDensityUI).getArgs()));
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
