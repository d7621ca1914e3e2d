/*
 * Hidden persistent Grasshopper parameter for GH_RegionSpeed values, which are chosen in a
 * GSARegionMeshSpeedUI control embedded in the right-click menu. Menu_CustomSingleValueItem wires
 * the control to Menu_LoftOptionsKeyDown. It also hooks the drop-down's close and open events to
 * maintain m_old_options, a copy of the persistent data. Menu_LoftOptionsKeyDown commits the
 * control's value on Return and restores the copy on Escape or Cancel. It then expires the
 * solution so the new or restored data flows downstream.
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
    public class ggParamRegionSpeed : GH_PersistentParam<GH_RegionSpeed>
    {
        /// <summary>
        /// Holds the data present when the drop-down last opened, so that Escape can undo changes
        /// made since.
        /// </summary>
        protected List<GH_RegionSpeed> m_old_options = new List<GH_RegionSpeed>();
        public ggParamRegionSpeed() : base(new GH_InstanceDescription("Region Speed", "S", "Region Speed", valroLix.mGHCat, valroLix.mGHSubCat))
        {
        }
        public override Guid ComponentGuid => new Guid("{96041246-E49C-4ade-9103-286B621AB954}");

        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.BakeStructure;
        public override GH_Exposure Exposure => GH_Exposure.hidden;

        protected override ToolStripMenuItem Menu_CustomSingleValueItem()
        {
            var item = new ToolStripMenuItem("Region Mesh Speed");
            ZenviNia.Forms.GSARegionMeshSpeedUI ui = new ZenviNia.Forms.GSARegionMeshSpeedUI();
            // A single stored item seeds the control; otherwise it opens on Automatic, for example
            // when the parameter has no data yet.
            if (this.PersistentData.DataCount == 1)
                ui.setArgs(PersistentData.get_FirstItem(true).Value);
            else
                ui.setArgs(ZenviNia.Structure.GSA.MESHGENSPEED.Automatic);

            m_old_options = new List<GH_RegionSpeed>();
            foreach (GH_RegionSpeed cWS in PersistentData)
                m_old_options.Add(cWS);

            GH_DocumentObject.Menu_AppendCustomItem(item.DropDown, ui, Menu_LoftOptionsKeyDown, true, 150, true);
            item.DropDownClosed += Menu_LoftOptionsClosed;
            item.DropDownOpening += (s, a) => { m_old_options = new List<GH_RegionSpeed>(); foreach (GH_RegionSpeed cWS in PersistentData) m_old_options.Add(cWS); };
            return item;
        }
        protected void Menu_LoftOptionsClosed(Object sender, EventArgs e)
        {
            m_old_options.Clear();
        }
        protected override GH_GetterResult Prompt_Plural(ref List<GH_RegionSpeed> values) => GH_GetterResult.cancel;

        /// <summary>
        /// Called for the single-value prompt; it supplies a default-constructed GH_RegionSpeed and
        /// reports success without asking the user.
        /// </summary>
        protected override GH_GetterResult Prompt_Singular(ref GH_RegionSpeed value)
        {
            value = new GH_RegionSpeed();
            return GH_GetterResult.success;
        }
        protected void Menu_LoftOptionsKeyDown(Grasshopper.GUI.GH_MenuCustomControl sender, KeyEventArgs e)
        {
            // Only Return, Escape and Cancel act; any other key leaves the persistent data and the
            // solution untouched.
            switch (e.KeyCode)
            {
                case Keys.Return:
                    PersistentData.Clear();
                    PersistentData.Append(new GH_RegionSpeed((sender.Control as ZenviNia.Forms.GSARegionMeshSpeedUI).getArgs()));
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
