/*
 * Defines a hidden persistent parameter for form finding types, edited through a custom panel in
 * its context menu. The current persistent data is copied into m_old_options when the menu item is
 * built and again when its drop-down opens. In the panel, Return replaces the data with the
 * panel's single choice, and Escape or Cancel puts the copy back. Either key expires the solution,
 * so the components downstream recompute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using ZenviNia.Structure;
using StructLoads = ZenviNia.Structure.StructLoads;
using Grasshopper.GUI;
using Grasshopper.GUI.Gradient;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Rhino.Geometry;
namespace ZenviNia.GH.Structure
{
    public class ParamFormFind : GH_PersistentParam<GH_FormFindingType>
    {
        /// <summary>
        /// Holds the values to restore if an edit is cancelled. A new snapshot replaces the list
        /// rather than clearing it.
        /// </summary>
        protected List<GH_FormFindingType> m_old_options = new List<GH_FormFindingType>();
        public ParamFormFind() : base(new GH_InstanceDescription("FormFind", "F", "FormFind", valroLix.mGHCat, valroLix.mGHSubCat)) { }
        public override Guid ComponentGuid => new Guid("{8A74D81A-347B-42bb-896A-896D1E57E40E}");

        protected override System.Drawing.Bitmap Icon => Properties.Resources.TributoryLoad;

        public override GH_Exposure Exposure => GH_Exposure.hidden;

        protected override ToolStripMenuItem Menu_CustomSingleValueItem()
        {
            ToolStripMenuItem item = new ToolStripMenuItem("FormFindNature");

            Forms.StructFormFindTypeUI panel = new Forms.StructFormFindTypeUI();
            // The panel starts from the stored value only when exactly one is stored; with none or
            // several it starts from NONE.
            if (PersistentData.DataCount == 1)
                panel.setArgs(PersistentData.get_FirstItem(true).Value);
            else
                panel.setArgs(StructLoads.FORMFINDING.NONE);
            m_old_options = new List<GH_FormFindingType>();
            foreach (GH_FormFindingType v in PersistentData)
                m_old_options.Add(v);
            GH_DocumentObject.Menu_AppendCustomItem(item.DropDown, panel, Menu_LoftOptionsKeyDown, true, 150, true);
            item.DropDownClosed += Menu_LoftOptionsClosed;
            item.DropDownOpening += (s, a) => { m_old_options = new List<GH_FormFindingType>(); foreach (GH_FormFindingType v in PersistentData) m_old_options.Add(v); };

            return item;

        }

        /// <summary>
        /// The snapshot is dropped once the drop-down closes and taken again when it reopens.
        /// </summary>
        protected void Menu_LoftOptionsClosed(object sender, EventArgs e)
        {
            m_old_options.Clear();
        }
        protected override GH_GetterResult Prompt_Plural(ref List<GH_FormFindingType> values)
        {
            // Several values cannot be entered through a prompt; returning cancel ends the prompt
            // without any values.
            return GH_GetterResult.cancel;
        }

        protected override GH_GetterResult Prompt_Singular(ref GH_FormFindingType value)
        {
            // A singular prompt succeeds at once with a default-constructed form finding type and
            // never asks the user.
            value = new GH_FormFindingType();
            return GH_GetterResult.success;
        }

        protected void Menu_LoftOptionsKeyDown(GH_MenuCustomControl sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    // Clearing first leaves exactly one value, the one read from the panel,
                    // whatever was stored before.
                    PersistentData.Clear();
                    StructLoads.FORMFINDING data = ((Forms.StructFormFindTypeUI)sender.Control).getArgs();
                    PersistentData.Append(new GH_FormFindingType(data));
                    ExpireSolution(true);
                    break;
                case Keys.Escape:
                case Keys.Cancel:
                    PersistentData.Clear();
                    // The null check guards the restore; an empty snapshot leaves the parameter
                    // with no data.
                    if (m_old_options != null)
                        PersistentData.AppendRange(m_old_options);
                    ExpireSolution(true);
                    break;
            }
        }
    }
}
