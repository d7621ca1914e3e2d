/*
 * Supplies the single-value enum pickers that the parameters' right-click menus embed. A generic
 * UserControl shows every member name of one enum, and the host sets the starting value with
 * setArgs and reads the choice back with getArgs when it commits. Values cross the control as
 * member names, going out through Enum.GetName and back through Enum.Parse. The empty subclasses
 * at the end each bind the picker to one enum.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ZenviNia.Structure;
using ZenviNia.Structure.GSA;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.Forms
{
    /// <summary>
    /// Picker for one value of an enum: a drop-down list of the enum's names. setArgs selects a
    /// value and getArgs returns the selected one. Keys pressed in the list are passed on as the
    /// control's own KeyDown, so the menu that hosts it sees Return and Escape.
    /// </summary>
    public class EnumPickerUI<T> : UserControl where T : struct, Enum
    {
        private ComboBox comboBox1;

        public EnumPickerUI()
        {
            comboBox1 = new ComboBox();
            // DropDownList prevents free typing, so SelectedItem is either null or one of the
            // listed names, and getArgs can parse it without meeting unknown text.
            comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox1.Dock = DockStyle.Fill;
            // Items are the enum's names, not its values, so setArgs must select by the name
            // string for the match to succeed.
            comboBox1.Items.AddRange(Enum.GetNames(typeof(T)));
            comboBox1.KeyDown += (sender, e) => OnKeyDown(e);
            Controls.Add(comboBox1);
            // The width of 150 agrees with the width the parameters pass to Menu_AppendCustomItem;
            // the height follows the combo box.
            Size = new Size(150, comboBox1.Height);
        }

        public void setArgs(T value)
        {
            comboBox1.SelectedItem = Enum.GetName(typeof(T), value);
        }

        /// <summary>
        /// With nothing selected the enum's default value is returned.
        /// </summary>
        public T getArgs()
        {
            string name = comboBox1.SelectedItem as string;
            // A name read back from the list always parses, because every entry came from
            // Enum.GetNames of the same type.
            return name == null ? default(T) : (T)Enum.Parse(typeof(T), name);
        }
    }

    /// <summary>
    /// Each subclass fixes the type argument, so that menu code can create a picker by a plain type
    /// name, as ParamSolveRestraint does.
    /// </summary>
    public class StructSolveRestraintUI : EnumPickerUI<StructTaskGss.StructTaskGssParam.RESTRAINT> { }
    public class StructSolveMassOptUI : EnumPickerUI<StructTaskGss.StructTaskInfoBuckling.MASSOP> { }
    public class StructSolveFrontOpUI : EnumPickerUI<StructTaskGss.FRONTOP> { }
    public class StructSolvePreConditionerUI : EnumPickerUI<StructTaskGss.StructTaskGssParam.PRECONDITIONER> { }
    public class StructFormFindTypeUI : EnumPickerUI<FORMFINDING> { }
    public class StructLoad2dDirectionUI : EnumPickerUI<DIRECTION2d> { }
    public class LoadTempBeamTypeUI : EnumPickerUI<StructLoadBeamTemp.TYPE> { }
    public class AreaSupportPatternUI : EnumPickerUI<Struct2dPropLoad.SUPPORTPATTERN> { }
    public class LinkTypeUI : EnumPickerUI<StructPropLink.TYPE> { }
    public class CartAxisUI : EnumPickerUI<CARTAXIS> { }
    public class StructureMaterialTypeUI : EnumPickerUI<StructMaterial.MaterialTypes> { }
    public class PropSecTypeUI : EnumPickerUI<StructPropSec.TYPE> { }
    public class GSAAreaTypeUI : EnumPickerUI<AREATYPE> { }
    public class PropSpacerTypeUI : EnumPickerUI<SPACERTYPE> { }
    public class PropSpacerTypeLengthUI : EnumPickerUI<SPACERLENGTHTYPE> { }
    public class BeamTypeUI : EnumPickerUI<ELEMTYPE> { }
    public class GSARegionTypeUI : EnumPickerUI<REGIONTYPE> { }
    public class GSARegionMeshOptionUI : EnumPickerUI<MESHINGOPTION> { }
    public class GSARegionMeshStepUI : EnumPickerUI<MESHGENSTEP> { }
    public class GSARegionMeshSpeedUI : EnumPickerUI<MESHGENSPEED> { }
    public class GSARegionMeshElemUI : EnumPickerUI<MESHGenElem> { }
    public class GSARegionMeshDensityUI : EnumPickerUI<MESHGENDENSITY> { }
    public class GSAShapeCheckAcceptanceFEUI : EnumPickerUI<GSA2dElem.ShapeCheckAcceptance> { }
    public class Result2dLayerUI : EnumPickerUI<ZenviNia.Structure.GSA.Results.Result2dLayer> { }
}
