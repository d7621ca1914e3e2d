/*
 * Hidden persistent Grasshopper parameter for GH_RegionElem values, edited through a
 * GSARegionMeshElemUI control placed in its right-click menu. Building the menu item primes the
 * control and copies the current persistent data into m_old_options. Each drop-down opening
 * recopies that data and each closing empties it. In the control, Return swaps all persistent data
 * for one value read from the control, while Escape or Cancel puts the copied items back. Both
 * then expire the solution to trigger recomputation.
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
    public class ggParamRegionElem : GH_PersistentParam<GH_RegionElem>
    {
        protected List<GH_RegionElem> m_old_options = new List<GH_RegionElem>();
        public ggParamRegionElem() : base(new GH_InstanceDescription("Region Elem", "E", "Region Elem", valroLix.mGHCat, valroLix.mGHSubCat))
        {
        }
        public override Guid ComponentGuid => new Guid("{B7D51556-110A-4ba9-A726-D99C98A196AB}");

        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.BakeStructure;
        public override GH_Exposure Exposure => GH_Exposure.hidden;

        protected override ToolStripMenuItem Menu_CustomSingleValueItem()
        {
            var item = new ToolStripMenuItem("Region Mesh Elem");
            ZenviNia.Forms.GSARegionMeshElemUI ui = new ZenviNia.Forms.GSARegionMeshElemUI();
            // With exactly one stored item its value is shown; zero or several stored items leave
            // the control on Triangles.
            if (this.PersistentData.DataCount == 1)
                ui.setArgs(PersistentData.get_FirstItem(true).Value);
            else
                ui.setArgs(ZenviNia.Structure.GSA.MESHGenElem.Triangles);

            m_old_options = new List<GH_RegionElem>();
            foreach (GH_RegionElem cWS in PersistentData)
                m_old_options.Add(cWS);

            GH_DocumentObject.Menu_AppendCustomItem(item.DropDown, ui, Menu_LoftOptionsKeyDown, true, 150, true);
            item.DropDownClosed += Menu_LoftOptionsClosed;
            item.DropDownOpening += (s, a) => { m_old_options = new List<GH_RegionElem>(); foreach (GH_RegionElem cWS in PersistentData) m_old_options.Add(cWS); };
            return item;
        }
        protected void Menu_LoftOptionsClosed(Object sender, EventArgs e)
        {
            m_old_options.Clear();
        }
        /// <summary>
        /// Setting multiple values from the menu is refused by returning cancel, while
        /// Prompt_Singular returns a default-constructed value.
        /// </summary>
        protected override GH_GetterResult Prompt_Plural(ref List<GH_RegionElem> values) => GH_GetterResult.cancel;

        protected override GH_GetterResult Prompt_Singular(ref GH_RegionElem value)
        {
            value = new GH_RegionElem();
            return GH_GetterResult.success;
        }
        protected void Menu_LoftOptionsKeyDown(Grasshopper.GUI.GH_MenuCustomControl sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    PersistentData.Clear();
                    // The as cast assumes the sender hosts the GSARegionMeshElemUI added in
                    // Menu_CustomSingleValueItem; any other control would make this line throw.
                    PersistentData.Append(new GH_RegionElem((sender.Control as ZenviNia.Forms.GSARegionMeshElemUI).getArgs()));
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
