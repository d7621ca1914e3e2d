/*
 * Hidden persistent Grasshopper parameter for GH_RegionStep values, exposing a GSARegionMeshStepUI
 * control inside its right-click menu rather than a prompt. The control is initialised from the
 * current data, and m_old_options captures that data so edits can be undone. Return stores the
 * control's choice as the only item, Escape or Cancel reinstates the captured items, and both
 * expire the solution. The capture is refreshed on each drop-down opening and emptied on each
 * closing.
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
    public class ggParamRegionStep : GH_PersistentParam<GH_RegionStep>
    {
        protected List<GH_RegionStep> m_old_options = new List<GH_RegionStep>();
        public ggParamRegionStep() : base(new GH_InstanceDescription("Region Step", "S", "Region Step", valroLix.mGHCat, valroLix.mGHSubCat))
        {
        }
        public override Guid ComponentGuid => new Guid("{B304A3C3-8C5D-4395-8E6C-5A63AD98E1F9}");

        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.BakeStructure;
        public override GH_Exposure Exposure => GH_Exposure.hidden;

        protected override ToolStripMenuItem Menu_CustomSingleValueItem()
        {
            var item = new ToolStripMenuItem("Region Mesh Step");
            ZenviNia.Forms.GSARegionMeshStepUI ui = new ZenviNia.Forms.GSARegionMeshStepUI();
            // Only one stored item can be shown in the control; with zero or several, Medium is
            // shown instead.
            if (this.PersistentData.DataCount == 1)
                ui.setArgs(PersistentData.get_FirstItem(true).Value);
            else
                ui.setArgs(ZenviNia.Structure.GSA.MESHGENSTEP.Medium);

            m_old_options = new List<GH_RegionStep>();
            foreach (GH_RegionStep cWS in PersistentData)
                m_old_options.Add(cWS);

            GH_DocumentObject.Menu_AppendCustomItem(item.DropDown, ui, Menu_LoftOptionsKeyDown, true, 150, true);
            item.DropDownClosed += Menu_LoftOptionsClosed;
            item.DropDownOpening += (s, a) => { m_old_options = new List<GH_RegionStep>(); foreach (GH_RegionStep cWS in PersistentData) m_old_options.Add(cWS); };
            return item;
        }
        protected void Menu_LoftOptionsClosed(Object sender, EventArgs e)
        {
            m_old_options.Clear();
        }
        /// <summary>
        /// The multiple-value prompt always reports cancel, so values can only be set one at a
        /// time, through the menu or Prompt_Singular.
        /// </summary>
        protected override GH_GetterResult Prompt_Plural(ref List<GH_RegionStep> values) => GH_GetterResult.cancel;

        protected override GH_GetterResult Prompt_Singular(ref GH_RegionStep value)
        {
            value = new GH_RegionStep();
            return GH_GetterResult.success;
        }
        protected void Menu_LoftOptionsKeyDown(Grasshopper.GUI.GH_MenuCustomControl sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    PersistentData.Clear();
                    // The cast assumes the sender hosts the GSARegionMeshStepUI created in
                    // Menu_CustomSingleValueItem.
                    PersistentData.Append(new GH_RegionStep((sender.Control as ZenviNia.Forms.GSARegionMeshStepUI).getArgs()));
                    ExpireSolution(true);
                    break;
                case Keys.Escape:
                case Keys.Cancel:
                    PersistentData.Clear();
                    // Reinstates the items captured at the last drop-down opening; an empty
                    // capture leaves the parameter with no data.
                    if (m_old_options != null)
                        PersistentData.AppendRange(m_old_options);
                    ExpireSolution(true);
                    break;
            }
        }
    }
}
