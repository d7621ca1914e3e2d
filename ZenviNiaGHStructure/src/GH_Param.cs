/*
 * Two hidden Grasshopper parameters store a solve restraint or a mass option as persistent data,
 * and let the user edit it through a picker control placed in the parameter's right-click menu.
 * Building the menu item loads the single stored value into the picker, copies the current
 * persistent data into m_old_options and routes the picker's key presses to a handler. Return
 * replaces the stored data with the picker's value, and Escape or Cancel puts the copy back. Both
 * keys expire the solution so that downstream components recompute. The copy is taken again each
 * time the drop-down opens and is emptied when it closes.
 */
using System;
using System.Collections.Generic;

using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters;

using ZenviNia.Structure.StructLoads;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Persistent parameter holding GH_StructSolveRestraint values, edited only through the custom
    /// menu picker.
    /// </summary>
    public class ParamSolveRestraint : GH_PersistentParam<GH_StructSolveRestraint>
    {
        /// <summary>
        /// Items stored before the current edit. Escape restores exactly this list, and the list
        /// holds the same item objects, not clones.
        /// </summary>
        protected List<GH_StructSolveRestraint> m_old_options = new List<GH_StructSolveRestraint>();

        public ParamSolveRestraint()
            : base(new GH_InstanceDescription("Solve Restraint", "R", "Solve Restraint", valroLix.mGHCat, valroLix.mGHSubCat))
        {
        }

        /// <summary>
        /// Grasshopper uses this fixed identifier to match saved documents to this parameter type,
        /// so changing it stops existing files from loading this parameter.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{A8E42119-15A8-4fe4-8498-63ED1C16FC1F}"); } }
        protected override System.Drawing.Bitmap Icon { get { return global::ZenviNia.Properties.Resources.TributoryLoad; } }
        /// <summary>
        /// Hidden exposure keeps the parameter out of the component tabs.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }

        protected override System.Windows.Forms.ToolStripMenuItem Menu_CustomSingleValueItem()
        {
            System.Windows.Forms.ToolStripMenuItem item = new System.Windows.Forms.ToolStripMenuItem("SolveRestraint");
            Forms.StructSolveRestraintUI ControlOptions = new Forms.StructSolveRestraintUI();
            // The picker can show only one value, so with zero or several stored items it starts
            // from RESTRAINT.NONE.
            if (this.PersistentData.DataCount == 1)
                ControlOptions.setArgs(this.PersistentData.get_FirstItem(true).Value);
            else
                ControlOptions.setArgs(StructTaskGss.StructTaskGssParam.RESTRAINT.NONE);

            // This copy covers the first showing of the menu; the DropDownOpening handler below
            // takes a new copy on each later opening.
            m_old_options = new List<GH_StructSolveRestraint>();
            foreach (GH_StructSolveRestraint option in PersistentData)
                m_old_options.Add(option);

            Grasshopper.GUI.GH_MenuCustomControl.KeyDownEventHandler keyDownEventHandler = new Grasshopper.GUI.GH_MenuCustomControl.KeyDownEventHandler(Menu_LoftOptionsKeyDown);
            // Places the picker in the drop-down and sends its key presses to
            // Menu_LoftOptionsKeyDown.
            GH_DocumentObject.Menu_AppendCustomItem(item.DropDown, ControlOptions, keyDownEventHandler, true, 150, true);
            item.DropDownClosed += Menu_LoftOptionsClosed;
            item.DropDownOpening += (s, a) => { m_old_options = new List<GH_StructSolveRestraint>(); foreach (GH_StructSolveRestraint option in PersistentData) m_old_options.Add(option); };
            return item;
        }
        /// <summary>
        /// Drops the copy once the menu closes; the next opening rebuilds it from PersistentData.
        /// </summary>
        protected void Menu_LoftOptionsClosed(object sender, EventArgs e) { m_old_options.Clear(); }

        /// <summary>
        /// Returning cancel leaves the persistent data untouched when a multiple-value set is
        /// requested.
        /// </summary>
        protected override GH_GetterResult Prompt_Plural(ref List<GH_StructSolveRestraint> values)
        {
            return GH_GetterResult.cancel;
        }
        protected override GH_GetterResult Prompt_Singular(ref GH_StructSolveRestraint value)
        {
            // A single-value set asks the user nothing and stores a default-constructed value.
            value = new GH_StructSolveRestraint();
            return GH_GetterResult.success;
        }

        protected void Menu_LoftOptionsKeyDown(Grasshopper.GUI.GH_MenuCustomControl sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case System.Windows.Forms.Keys.Return:
                    {
                        // Clearing before appending leaves exactly one item: the value the picker
                        // currently shows.
                        PersistentData.Clear();
                        PersistentData.Append(new GH_StructSolveRestraint(((Forms.StructSolveRestraintUI)sender.Control).getArgs()));
                        ExpireSolution(true);
                        break;
                    }
                case System.Windows.Forms.Keys.Cancel:
                case System.Windows.Forms.Keys.Escape:
                    {
                        // Restores the copy taken at opening. If that copy is empty, the parameter
                        // is left with no data.
                        PersistentData.Clear();
                        if (m_old_options != null)
                            PersistentData.AppendRange(m_old_options);
                        ExpireSolution(true);
                        break;
                    }
            }
        }
    }
    /// <summary>
    /// Same editing scheme as ParamSolveRestraint, for mass options. With zero or several stored
    /// items, the picker starts from MASSOP.Local.
    /// </summary>
    public class ParamSolveMassOpt : GH_PersistentParam<GH_StructSolveMassOpt>
    {
        protected List<GH_StructSolveMassOpt> m_old_options = new List<GH_StructSolveMassOpt>();

        public ParamSolveMassOpt()
            : base(new GH_InstanceDescription("Solve MassOpt", "M", "Solve MassOpt", valroLix.mGHCat, valroLix.mGHSubCat))
        {
        }

        public override Guid ComponentGuid { get { return new Guid("{0FC7F28D-FA73-4639-B557-73913CA571BE}"); } }
        protected override System.Drawing.Bitmap Icon { get { return global::ZenviNia.Properties.Resources.TributoryLoad; } }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }

        protected override System.Windows.Forms.ToolStripMenuItem Menu_CustomSingleValueItem()
        {
            System.Windows.Forms.ToolStripMenuItem item = new System.Windows.Forms.ToolStripMenuItem("SolveMassOpt");
            Forms.StructSolveMassOptUI ControlOptions = new Forms.StructSolveMassOptUI();
            if (this.PersistentData.DataCount == 1)
                ControlOptions.setArgs(this.PersistentData.get_FirstItem(true).Value);
            else
                ControlOptions.setArgs(StructTaskGss.StructTaskInfoBuckling.MASSOP.Local);

            m_old_options = new List<GH_StructSolveMassOpt>();
            foreach (GH_StructSolveMassOpt option in PersistentData)
                m_old_options.Add(option);

            Grasshopper.GUI.GH_MenuCustomControl.KeyDownEventHandler keyDownEventHandler = new Grasshopper.GUI.GH_MenuCustomControl.KeyDownEventHandler(Menu_LoftOptionsKeyDown);
            GH_DocumentObject.Menu_AppendCustomItem(item.DropDown, ControlOptions, keyDownEventHandler, true, 150, true);
            item.DropDownClosed += Menu_LoftOptionsClosed;
            item.DropDownOpening += (s, a) => { m_old_options = new List<GH_StructSolveMassOpt>(); foreach (GH_StructSolveMassOpt option in PersistentData) m_old_options.Add(option); };
            return item;
        }
        protected void Menu_LoftOptionsClosed(object sender, EventArgs e) { m_old_options.Clear(); }

        protected override GH_GetterResult Prompt_Plural(ref List<GH_StructSolveMassOpt> values)
        {
            return GH_GetterResult.cancel;
        }
        protected override GH_GetterResult Prompt_Singular(ref GH_StructSolveMassOpt value)
        {
            value = new GH_StructSolveMassOpt();
            return GH_GetterResult.success;
        }

        protected void Menu_LoftOptionsKeyDown(Grasshopper.GUI.GH_MenuCustomControl sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case System.Windows.Forms.Keys.Return:
                    {
                        PersistentData.Clear();
                        PersistentData.Append(new GH_StructSolveMassOpt(((Forms.StructSolveMassOptUI)sender.Control).getArgs()));
                        ExpireSolution(true);
                        break;
                    }
                case System.Windows.Forms.Keys.Cancel:
                case System.Windows.Forms.Keys.Escape:
                    {
                        PersistentData.Clear();
                        if (m_old_options != null)
                            PersistentData.AppendRange(m_old_options);
                        ExpireSolution(true);
                        break;
                    }
            }
        }
    }
}
