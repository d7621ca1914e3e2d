/*
 * Hidden persistent Grasshopper parameter storing GH_RegionOption values, whose right-click menu
 * hosts a GSARegionMeshOptionUI control instead of a plain prompt. The control starts from the
 * stored value. m_old_options keeps a copy of the persistent data, taken when the menu is built
 * and again whenever the drop-down opens. Key presses in the control drive the edit: Return
 * commits one new value, and Escape or Cancel rolls back to the copy. Either way,
 * ExpireSolution(true) recomputes the solution.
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
    public class ggParamRegionOption : GH_PersistentParam<GH_RegionOption>
    {
        protected List<GH_RegionOption> m_old_options = new List<GH_RegionOption>();
        public ggParamRegionOption() : base(new GH_InstanceDescription("Region Option", "O", "Region Option", valroLix.mGHCat, valroLix.mGHSubCat))
        {
        }
        public override Guid ComponentGuid => new Guid("{A6D9AB57-94AB-4fec-AB0D-ED05D395BACA}");

        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.BakeStructure;
        public override GH_Exposure Exposure => GH_Exposure.hidden;

        protected override ToolStripMenuItem Menu_CustomSingleValueItem()
        {
            var item = new ToolStripMenuItem("Region Mesh Option");
            ZenviNia.Forms.GSARegionMeshOptionUI ui = new ZenviNia.Forms.GSARegionMeshOptionUI();
            if (this.PersistentData.DataCount == 1)
                ui.setArgs(PersistentData.get_FirstItem(true).Value);
            else
                ui.setArgs(ZenviNia.Structure.GSA.MESHINGOPTION.Internal);

            m_old_options = new List<GH_RegionOption>();
            foreach (GH_RegionOption cWS in PersistentData)
                m_old_options.Add(cWS);

            GH_DocumentObject.Menu_AppendCustomItem(item.DropDown, ui, Menu_LoftOptionsKeyDown, true, 150, true);
            item.DropDownClosed += Menu_LoftOptionsClosed;
            item.DropDownOpening += (s, a) => { m_old_options = new List<GH_RegionOption>(); foreach (GH_RegionOption cWS in PersistentData) m_old_options.Add(cWS); };
            return item;
        }
        protected void Menu_LoftOptionsClosed(Object sender, EventArgs e)
        {
            // Emptying the copy on close means a later Escape restores only what the next opening
            // recorded.
            m_old_options.Clear();
        }
        protected override GH_GetterResult Prompt_Plural(ref List<GH_RegionOption> values) => GH_GetterResult.cancel;

        protected override GH_GetterResult Prompt_Singular(ref GH_RegionOption value)
        {
            value = new GH_RegionOption();
            return GH_GetterResult.success;
        }
        protected void Menu_LoftOptionsKeyDown(Grasshopper.GUI.GH_MenuCustomControl sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    // Return discards every stored item, so the parameter ends with exactly the
                    // single value chosen in the control.
                    PersistentData.Clear();
                    PersistentData.Append(new GH_RegionOption((sender.Control as ZenviNia.Forms.GSARegionMeshOptionUI).getArgs()));
                    ExpireSolution(true);
                    break;
                case Keys.Escape:
                case Keys.Cancel:
                    // Clearing first means the restored list replaces the current data rather than
                    // adding to it.
                    PersistentData.Clear();
                    if (m_old_options != null)
                        PersistentData.AppendRange(m_old_options);
                    ExpireSolution(true);
                    break;
            }
        }
    }
}
