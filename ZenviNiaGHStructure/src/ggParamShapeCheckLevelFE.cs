/*
 * Hidden persistent Grasshopper parameter holding GH_ShapeCheckLevelFE values, whose right-click
 * menu embeds a GSAShapeCheckAcceptanceFEUI control for choosing the level. m_old_options keeps a
 * copy of the persistent data, taken when the menu is built and again each time the drop-down
 * opens, and emptied when it closes. In the control, Return reads the chosen ShapeCheckAcceptance
 * and makes it the only stored item, while Escape or Cancel restores the copy. Both branches
 * expire the solution to trigger recomputation.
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
    public class ggParamShapeCheckLevelFE : GH_PersistentParam<GH_ShapeCheckLevelFE>
    {
        /// <summary>
        /// Copy of the items present when the drop-down last opened, used to undo edits on Escape
        /// or Cancel.
        /// </summary>
        protected List<GH_ShapeCheckLevelFE> m_old_options = new List<GH_ShapeCheckLevelFE>();
        public ggParamShapeCheckLevelFE() : base(new GH_InstanceDescription("FE Shape Check Acceptance", "T", "FE Shape Check Acceptance", valroLix.mGHCat, valroLix.mGHSubCat))
        {
        }
        public override Guid ComponentGuid => new Guid("{4fe92803-758c-4c3b-9085-0b56edb7f37b}");

        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.BeamAttribute;
        public override GH_Exposure Exposure => GH_Exposure.hidden;

        protected override ToolStripMenuItem Menu_CustomSingleValueItem()
        {
            var item = new ToolStripMenuItem("FE Shape Acceptance");
            ZenviNia.Forms.GSAShapeCheckAcceptanceFEUI ui = new ZenviNia.Forms.GSAShapeCheckAcceptanceFEUI();
            // A single stored level is shown as is; with none or several the control starts at
            // WARNING.
            if (this.PersistentData.DataCount == 1)
                ui.setArgs(PersistentData.get_FirstItem(true).Value);
            else
                ui.setArgs(ZenviNia.Structure.GSA.GSA2dElem.ShapeCheckAcceptance.WARNING);

            m_old_options = new List<GH_ShapeCheckLevelFE>();
            foreach (GH_ShapeCheckLevelFE cWS in PersistentData)
                m_old_options.Add(cWS);

            GH_DocumentObject.Menu_AppendCustomItem(item.DropDown, ui, Menu_LoftOptionsKeyDown, true, 150, true);
            item.DropDownClosed += Menu_LoftOptionsClosed;
            item.DropDownOpening += (s, a) => { m_old_options = new List<GH_ShapeCheckLevelFE>(); foreach (GH_ShapeCheckLevelFE cWS in PersistentData) m_old_options.Add(cWS); };
            return item;
        }
        protected void Menu_LoftOptionsClosed(Object sender, EventArgs e)
        {
            m_old_options.Clear();
        }
        /// <summary>
        /// The multiple-value prompt is refused with cancel; Prompt_Singular hands back a
        /// default-constructed level and reports success.
        /// </summary>
        protected override GH_GetterResult Prompt_Plural(ref List<GH_ShapeCheckLevelFE> values) => GH_GetterResult.cancel;

        protected override GH_GetterResult Prompt_Singular(ref GH_ShapeCheckLevelFE value)
        {
            value = new GH_ShapeCheckLevelFE();
            return GH_GetterResult.success;
        }
        protected void Menu_LoftOptionsKeyDown(Grasshopper.GUI.GH_MenuCustomControl sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    PersistentData.Clear();
                    // The cast assumes the sender hosts the GSAShapeCheckAcceptanceFEUI created in
                    // Menu_CustomSingleValueItem. The level is read into a local before being
                    // wrapped in a new GH_ShapeCheckLevelFE.
                    ZenviNia.Structure.GSA.GSA2dElem.ShapeCheckAcceptance shape = (sender.Control as ZenviNia.Forms.GSAShapeCheckAcceptanceFEUI).getArgs();
                    PersistentData.Append(new GH_ShapeCheckLevelFE(shape));
                    ExpireSolution(true);
                    break;
                case Keys.Escape:
                case Keys.Cancel:
                    PersistentData.Clear();
                    // After the clear, only the copied items come back; if the copy was emptied,
                    // the parameter is left with no data.
                    if (m_old_options != null)
                        PersistentData.AppendRange(m_old_options);
                    ExpireSolution(true);
                    break;
            }
        }
    }
}
