/*
 * Grasshopper components here turn a row of inputs into one Struct2DProp.Parameters value, wrapped
 * in GH_Struct2dPropParams, and three persistent parameters let the user pick an enum value from a
 * custom control in the right-click menu. SolveInstance reads each input by its position,
 * multiplies any modifier flagged as not a percentage (and the surface offset) by
 * SolviFen.mScaleFromCAD, and writes the result to output 0. The two hidden component variants
 * keep older input layouts loadable. Each parameter class keeps a copy of its persistent data
 * while its menu is open: Return replaces the data with the control's choice, Escape or Cancel
 * puts the copy back, and closing the drop-down empties the copy.
 */
using Grasshopper.GUI;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using ZenviNia.SolviFen;
using ZenviNia.Structure;
using ZenviNia.Structure.Props;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace ZenviNia.GH.Structure
{
  /// <summary>
  /// Current two-dimensional property component; it shares its name and nickname with both hidden
  /// variants below, and only ComponentGuid tells them apart.
  /// </summary>
  public class fenbeViaProp2dParameters : valroLixCompStructureAttributes
  {
    public fenbeViaProp2dParameters() : base(valroLix.mPref + "Prop2dParams", "ggSP2dP", "Structural Property 2d Parameters") { }
    public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      // SolveInstance reads inputs by index, so the order of these registrations is the index map
      // (0 id, 1 type, 2 axis, 3 offset, 4 mass, 5–12 value and percentage-flag pairs, 13 colour);
      // inserting or reordering one shifts every read after it.
      pManager.AddIntegerParameter("Low Prop ID", "I", "Generated property id lowest number", GH_ParamAccess.item, 1);
      // The area type is an integer parameter whose persistent default is 2; SolveInstance casts
      // it straight to PROP2DTYPE.
      Param_Integer paramtype = new ggAreaType();
      paramtype.SetPersistentData(2);
      // Enum.GetNames returns the names in declaration order, and the same list is used to set up
      // the parameter and to build its description text.
      string[] enumList = Enum.GetNames(typeof(Struct2DProp.PROP2DTYPE));
      valroLixBasic.setIntParameterWithEnum(paramtype, enumList);
      pManager.AddParameter(paramtype, "Area Element Type", "T", "Area Element Type " + valroLixBasic.summarizeEnum(enumList), GH_ParamAccess.item);
      pManager.AddBooleanParameter("Global Axis", "A", "Global Axis, local if false", GH_ParamAccess.item, true);
      pManager.AddNumberParameter("Surface Offset", "O", "Surface Offset", GH_ParamAccess.item, 0);
      pManager.AddNumberParameter("Additional Mass", "M", "Additional Mass (kg/m2)", GH_ParamAccess.item, 0);
      pManager.AddNumberParameter("Bending Thickness", "B", "Bending Thickness", GH_ParamAccess.item, 100);
      pManager.AddBooleanParameter("Bending Thickness is Percentage", "%", "Bending Thickness is Percentage", GH_ParamAccess.item, true);
      pManager.AddNumberParameter("InPlane Thickness", "P", "In Plane Thickness", GH_ParamAccess.item, 100);
      pManager.AddBooleanParameter("InPlane Thickness is Percentage", "%", "Inplane Thickness is Percentage", GH_ParamAccess.item, true);
      pManager.AddNumberParameter("Shear", "S", "Shear Modifier", GH_ParamAccess.item, 100);
      pManager.AddBooleanParameter("Shear is Percentage", "%", "Shear is Percentage", GH_ParamAccess.item, true);
      pManager.AddNumberParameter("Volume", "V", "Volume Modifier", GH_ParamAccess.item, 100);
      pManager.AddBooleanParameter("Volume is Percentage", "%", "Volume is Percentage", GH_ParamAccess.item, true);
      pManager.AddColourParameter("Colour", "C", "Colour", GH_ParamAccess.item);
      // Only the colour input is optional; with nothing connected, GetData(13) fails and ghcol
      // keeps Color.Empty.
      pManager[13].Optional = true;
    }
    protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Area Prop Params", "P", "Area Property Parameters", GH_ParamAccess.item); }
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      // These initial values take effect only for an input whose GetData call returns false; the
      // registered inputs carry their own defaults.
      int prop = 1, paramTypeInt = 0;
      Struct2DProp.PROP2DTYPE paramType = Struct2DProp.PROP2DTYPE.WALL;
      bool axis = true, bAdditionalIsPercent = true, bBendingIsPercent = true, bInPlaneIsPercent = true, bVolumeIsPercent = true;
      double additional = 0, bendingPercent = 100, inPlanePercent = 100, shearPercent = 100, volumePercent = 100;
      GH_Colour ghcol = new GH_Colour(Color.Empty);
      double offset = 0;
      // Both the id and the area type must be read; if either read fails nothing is written to the
      // output and every later input is skipped.
      if (DA.GetData(0, ref prop) && DA.GetData(1, ref paramTypeInt))
      {
        // A cast from int to an enum does not range-check, so an integer outside PROP2DTYPE is
        // kept as that raw value.
        try { paramType = (Struct2DProp.PROP2DTYPE)paramTypeInt; }
        catch (Exception) { }
        DA.GetData(2, ref axis);
        DA.GetData(3, ref offset);
        DA.GetData(4, ref additional);
        // Each modifier is read together with its percentage flag; the pair decides the scaling
        // done when the parameters are built.
        DA.GetData(5, ref bendingPercent); DA.GetData(6, ref bBendingIsPercent);
        DA.GetData(7, ref inPlanePercent); DA.GetData(8, ref bInPlaneIsPercent);
        // Index 10 is the shear percentage flag, stored in bAdditionalIsPercent, and that variable
        // is used only for the shear value below.
        DA.GetData(9, ref shearPercent); DA.GetData(10, ref bAdditionalIsPercent);
        DA.GetData(11, ref volumePercent);DA.GetData(12, ref bVolumeIsPercent);
        // Left as Color.Empty when no colour is supplied, and passed on as that value.
        DA.GetData(13, ref ghcol);
        // A value flagged as a percentage is passed unchanged; otherwise it is multiplied by
        // mScaleFromCAD. For example, bending 100 with the flag true gives 100, and bending 200
        // with the flag false gives 200 × mScaleFromCAD. The flag is passed along as well, so the
        // receiver knows how to read the number.
        GH_Struct2dPropParams goo = new GH_Struct2dPropParams(new Struct2DProp.Parameters(prop, paramType, axis, additional, bendingPercent * (bBendingIsPercent ? 1 : SolviFen.SolviFen.mScaleFromCAD), bBendingIsPercent,
          inPlanePercent * (bInPlaneIsPercent ? 1 : SolviFen.SolviFen.mScaleFromCAD), bInPlaneIsPercent, shearPercent * (bAdditionalIsPercent ? 1 : SolviFen.SolviFen.mScaleFromCAD), bAdditionalIsPercent, volumePercent * (bVolumeIsPercent ? 1 : SolviFen.SolviFen.mScaleFromCAD), bVolumeIsPercent, ghcol.Value)
            { mOffsetReference = offset * SolviFen.SolviFen.mScaleFromCAD });
        // Output 0 receives a single item, matching the item access registered for it.
        DA.SetData(0, goo);
      }
    }
    /// <summary>
    /// Grasshopper uses this GUID to find the component again when a saved definition is opened, so
    /// changing it stops older files from loading this component.
    /// </summary>
    public override Guid ComponentGuid { get { return new Guid("{B284D8D1-2F48-4D69-ADD8-1FEB2EACFA2A}"); } }
    protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.props; } }
  }
  /// <summary>
  /// Hidden from the toolbar but still loadable. Same inputs as fenbeViaProp2dParameters without the
  /// surface offset, so every index after Global Axis is one lower.
  /// </summary>
  public class fenbeViaProp2dParametersSS2_OBSOLETE : valroLixCompStructureAttributes
  {
    /// <summary>
    /// Same name and nickname as the current component; it differs only in its GUID and input
    /// layout.
    /// </summary>
    public fenbeViaProp2dParametersSS2_OBSOLETE() : base(valroLix.mPref + "Prop2dParams", "ggSP2dP", "Structural Property 2d Parameters") { }
    /// <summary>
    /// A hidden exposure keeps the component off the toolbar while older definitions that contain
    /// it still load.
    /// </summary>
    public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddIntegerParameter("Low Prop ID", "I", "Generated property id lowest number", GH_ParamAccess.item, 1);
      Param_Integer paramtype = new ggAreaType();
      paramtype.SetPersistentData(2);
      string[] enumList = Enum.GetNames(typeof(Struct2DProp.PROP2DTYPE));
      valroLixBasic.setIntParameterWithEnum(paramtype, enumList);
      pManager.AddParameter(paramtype, "Area Element Type", "T", "Area Element Type " + valroLixBasic.summarizeEnum(enumList), GH_ParamAccess.item);
      pManager.AddBooleanParameter("Global Axis", "A", "Global Axis, local if false", GH_ParamAccess.item, true);
      pManager.AddNumberParameter("Additional Mass", "M", "Additional Mass (kg/m2)", GH_ParamAccess.item, 0);
      pManager.AddNumberParameter("Bending Thickness", "B", "Bending Thickness", GH_ParamAccess.item, 100);
      pManager.AddBooleanParameter("Bending Thickness is Percentage", "%", "Bending Thickness is Percentage", GH_ParamAccess.item, true);
      pManager.AddNumberParameter("InPlane Thickness", "P", "In Plane Thickness", GH_ParamAccess.item, 100);
      pManager.AddBooleanParameter("InPlane Thickness is Percentage", "%", "Inplane Thickness is Percentage", GH_ParamAccess.item, true);
      pManager.AddNumberParameter("Shear", "S", "Shear Modifier", GH_ParamAccess.item, 100);
      pManager.AddBooleanParameter("Shear is Percentage", "%", "Shear is Percentage", GH_ParamAccess.item, true);
      pManager.AddNumberParameter("Volume", "V", "Volume Modifier", GH_ParamAccess.item, 100);
      pManager.AddBooleanParameter("Volume is Percentage", "%", "Volume is Percentage", GH_ParamAccess.item, true);
      pManager.AddColourParameter("Colour", "C", "Colour", GH_ParamAccess.item);
      // Index 12 is the colour here because this layout has no offset input.
      pManager[12].Optional = true;
    }
    protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Area Prop Params", "P", "Area Property Parameters", GH_ParamAccess.item); }
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      int prop = 1, paramTypeInt = 0;
      Struct2DProp.PROP2DTYPE paramType = Struct2DProp.PROP2DTYPE.WALL;
      bool axis = true, bAdditionalIsPercent = true, bBendingIsPercent = true, bInPlaneIsPercent = true, bVolumeIsPercent = true;
      double additional = 0, bendingPercent = 100, inPlanePercent = 100, shearPercent = 100, volumePercent = 100;
      GH_Colour ghcol = new GH_Colour(Color.Empty);
      // Same rule as the current component: no id or area type, no output.
      if (DA.GetData(0, ref prop) && DA.GetData(1, ref paramTypeInt))
      {
        try { paramType = (Struct2DProp.PROP2DTYPE)paramTypeInt; }
        catch (Exception) { }
        // With no offset input, mOffsetReference is never set on the parameters built below.
        DA.GetData(2, ref axis);
        DA.GetData(3, ref additional);
        DA.GetData(4, ref bendingPercent); DA.GetData(5, ref bBendingIsPercent);
        DA.GetData(6, ref inPlanePercent); DA.GetData(7, ref bInPlaneIsPercent);
        // As above, the shear flag at index 9 goes into bAdditionalIsPercent and applies only to
        // the shear value.
        DA.GetData(8, ref shearPercent); DA.GetData(9, ref bAdditionalIsPercent);
        DA.GetData(10, ref volumePercent); DA.GetData(11, ref bVolumeIsPercent);
        DA.GetData(12, ref ghcol);
        // Same scaling rule as the current component: a value not flagged as a percentage is
        // multiplied by mScaleFromCAD.
        GH_Struct2dPropParams goo = new GH_Struct2dPropParams(new Struct2DProp.Parameters(prop, paramType, axis, additional, bendingPercent * (bBendingIsPercent ? 1 : SolviFen.SolviFen.mScaleFromCAD), bBendingIsPercent,
          inPlanePercent * (bInPlaneIsPercent ? 1 : SolviFen.SolviFen.mScaleFromCAD), bInPlaneIsPercent, shearPercent * (bAdditionalIsPercent ? 1 : SolviFen.SolviFen.mScaleFromCAD), bAdditionalIsPercent, volumePercent * (bVolumeIsPercent ? 1 : SolviFen.SolviFen.mScaleFromCAD), bVolumeIsPercent, ghcol.Value));
        DA.SetData(0, goo);
      }
    }
    /// <summary>
    /// This GUID, not the class name, connects saved definitions to this layout.
    /// </summary>
    public override Guid ComponentGuid { get { return new Guid("{2F6FFD54-10BC-45AB-9C8B-2CFFC5579A6B}"); } }
    protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.props; } }
  }
  /// <summary>
  /// Oldest input layout: id, type, axis, mass, bending and in-plane pairs, and colour; it has no
  /// shear, volume or offset inputs.
  /// </summary>
  public class fenbeViaProp2dParametersSS_OBSOLETE : valroLixCompStructureAttributes
  {
    public fenbeViaProp2dParametersSS_OBSOLETE() : base(valroLix.mPref + "Prop2dParams", "ggSP2dP", "Structural Property 2d Parameters") { }
    public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddIntegerParameter("Low Prop ID", "I", "Generated property id lowest number", GH_ParamAccess.item, 1);
      Param_Integer paramtype = new ggAreaType();
      paramtype.SetPersistentData(2);
      string[] enumList = Enum.GetNames(typeof(Struct2DProp.PROP2DTYPE));
      valroLixBasic.setIntParameterWithEnum(paramtype, enumList);
      pManager.AddParameter(paramtype, "Area Element Type", "T", "Area Element Type " + valroLixBasic.summarizeEnum(enumList), GH_ParamAccess.item);
      pManager.AddBooleanParameter("Global Axis", "A", "Global Axis, local if false", GH_ParamAccess.item, true);
      pManager.AddNumberParameter("Additional Mass", "M", "Additional Mass (kg/m2)", GH_ParamAccess.item, 0);
      pManager.AddNumberParameter("Bending Thickness", "B", "Bending Thickness", GH_ParamAccess.item, 100.0);
      pManager.AddBooleanParameter("Bending Thickness is Percentage", "%", "Bending Thickness is Percentage", GH_ParamAccess.item, true);
      pManager.AddNumberParameter("InPlane Thickness", "P", "In Plane Thickness", GH_ParamAccess.item, 100.0);
      pManager.AddBooleanParameter("InPlane Thickness is Percentage", "%", "Inplane Thickness is Percentage", GH_ParamAccess.item, true);
      pManager.AddColourParameter("Colour", "C", "Colour", GH_ParamAccess.item);
      // Index 8 is the colour and the only optional input in this layout.
      pManager[8].Optional = true;
    }
    protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("AreaPropParams", "P", "Area Property Parameters", GH_ParamAccess.item); }
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      int prop = 1, paramTypeInt = 0;
      Struct2DProp.PROP2DTYPE paramType = Struct2DProp.PROP2DTYPE.WALL;
      // Inputs are read into Grasshopper goo wrappers, and their .Value is taken when the
      // parameters are built.
      GH_Boolean axis = new GH_Boolean(true), bBendingIsPercent = new GH_Boolean(true), bInPlaneIsPercent = new GH_Boolean(true);
      GH_Number additional = new GH_Number(0), bendingPercent = new GH_Number(100), inPlanePercent = new GH_Number(100);
      GH_Colour ghcol = new GH_Colour(Color.Empty);
      if (DA.GetData(0, ref prop) && DA.GetData(1, ref paramTypeInt))
      {
        try { paramType = (Struct2DProp.PROP2DTYPE)paramTypeInt; }
        catch (Exception) { }
        DA.GetData(2, ref axis);
        DA.GetData(3, ref additional);
        // Indices 4–7 hold the two value and flag pairs this layout supports.
        DA.GetData(4, ref bendingPercent); DA.GetData(5, ref bBendingIsPercent);
        DA.GetData(6, ref inPlanePercent); DA.GetData(7, ref bInPlaneIsPercent);
        DA.GetData(8, ref ghcol);
        // Bending and in-plane values follow the same scaling rule as the other components.
        GH_Struct2dPropParams goo = new GH_Struct2dPropParams(new Struct2DProp.Parameters(prop, paramType, axis.Value, additional.Value, bendingPercent.Value * (bBendingIsPercent.Value ? 1 : SolviFen.SolviFen.mScaleFromCAD), bBendingIsPercent.Value,
          inPlanePercent.Value * (bInPlaneIsPercent.Value ? 1 : SolviFen.SolviFen.mScaleFromCAD), bInPlaneIsPercent.Value, 100.0, true, 100.0, true, ghcol.Value));
        DA.SetData(0, goo);
      }
    }
    /// <summary>
    /// Must stay fixed so definitions saved with this layout keep resolving to it.
    /// </summary>
    public override Guid ComponentGuid { get { return new Guid("{7F68B834-E0BE-4794-B86B-CC150D8E4CDA}"); } }
    protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.props; } }
  }

  /// <summary>
  /// Persistent parameter that holds a section-type value and lets the user set it from a custom
  /// control in its context menu instead of the standard prompts.
  /// </summary>
  public class ggParamPropSecType : GH_PersistentParam<GH_PropSecType>
  {
    /// <summary>
    /// Copy of the persistent data taken when the menu is built or opened; Escape restores from it
    /// and closing the drop-down empties it.
    /// </summary>
    protected List<GH_PropSecType> m_old_options = new List<GH_PropSecType>();

    public ggParamPropSecType() : base(new GH_InstanceDescription("Property Section Type", "T", "Property Section Type", valroLix.mGHCat, valroLix.mGHSubCat)) { }

    public override Guid ComponentGuid { get { return new Guid("{6C7457FD-DF03-4c9f-97D6-B062F893647B}"); } }
    protected override Bitmap Icon { get { return Properties.Resources.BakeStructure; } }
    public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
    /// <summary>
    /// Builds the custom menu entry. The control starts at the stored value when there is exactly
    /// one, otherwise at GENERIC.
    /// </summary>
    protected override System.Windows.Forms.ToolStripMenuItem Menu_CustomSingleValueItem()
    {
      System.Windows.Forms.ToolStripMenuItem item = new System.Windows.Forms.ToolStripMenuItem("Property Section Type");
      Forms.PropSecTypeUI ui = new Forms.PropSecTypeUI();
      // With zero or several stored values there is no single value to show, so the default is
      // used.
      if (PersistentData.DataCount == 1)
        ui.setArgs(PersistentData.get_FirstItem(true).Value);
      else
        ui.setArgs(ZenviNia.Structure.Props.StructPropSec.TYPE.GENERIC);
      // A first copy is taken here, and the DropDownOpening handler takes a fresh one each time
      // the drop-down opens, so Escape goes back to the state at opening time.
      m_old_options = new List<GH_PropSecType>();
      foreach (GH_PropSecType pm in PersistentData)
        m_old_options.Add(pm);
      // Key presses in the embedded control are sent to Menu_LoftOptionsKeyDown, which commits or
      // rolls back the persistent data.
      Menu_AppendCustomItem(item.DropDown, ui, Menu_LoftOptionsKeyDown, true, 150, true);

      // The copy is emptied once the drop-down closes, so a later restore finds an empty list
      // until the next opening refills it.
      item.DropDownClosed += new EventHandler(Menu_LoftOptionsClosed);
      // Runs before each opening, replacing the list rather than clearing it, which keeps the copy
      // separate from any earlier one.
      item.DropDownOpening += (s, a) => { m_old_options = new List<GH_PropSecType>(); foreach (GH_PropSecType pm in PersistentData) m_old_options.Add(pm); };
      return item;
    }
    /// <summary>
    /// Clears the copy but does not set it to null; the restore path then appends nothing.
    /// </summary>
    protected void Menu_LoftOptionsClosed(object sender, EventArgs e)
    {
      m_old_options.Clear();
    }
    /// <summary>
    /// Setting several values at once is refused; only a single value can be set.
    /// </summary>
    protected override Grasshopper.Kernel.GH_GetterResult Prompt_Plural(ref List<GH_PropSecType> values) { return GH_GetterResult.cancel; }
    protected override Grasshopper.Kernel.GH_GetterResult Prompt_Singular(ref GH_PropSecType value)
    {
      // Setting a single value through the prompt stores a default-constructed value and reports
      // success without showing a dialog.
      value = new GH_PropSecType(); return GH_GetterResult.success;
    }
    /// <summary>
    /// Return commits the control's current choice; Escape or Cancel puts back the copy; any other
    /// key is ignored.
    /// </summary>
    protected void Menu_LoftOptionsKeyDown(GH_MenuCustomControl sender, System.Windows.Forms.KeyEventArgs e)
    {
      switch (e.KeyCode)
      {
        case System.Windows.Forms.Keys.Return:
          Forms.PropSecTypeUI ui = sender.Control as Forms.PropSecTypeUI;
          // Clearing first makes the persistent data hold exactly one value after the append.
          PersistentData.Clear();
          PersistentData.Append(new GH_PropSecType(ui.getArgs()));
          // Expiring the solution makes Grasshopper recompute with the new value and pass it
          // downstream.
          ExpireSolution(true);
          break;
        case System.Windows.Forms.Keys.Cancel:
        case System.Windows.Forms.Keys.Escape:
          // Restores whatever the copy held when the drop-down opened, which can be several values
          // or none.
          PersistentData.Clear();
          if (m_old_options != null)
            PersistentData.AppendRange(m_old_options);
          ExpireSolution(true);
          break;
      }
    }
  }
  /// <summary>
  /// Area-type counterpart of the section-type parameter, with the same menu, copy and key-handling
  /// rules; its default is GSA.AREATYPE.AREA.
  /// </summary>
  public class ggParamAreaType : GH_PersistentParam<GH_AreaType>
  {
    protected List<GH_AreaType> m_old_options = new List<GH_AreaType>();

    public ggParamAreaType() : base(new GH_InstanceDescription("Area Type", "T", "Structural Area type for Analysis Behaviour", valroLix.mGHCat, valroLix.mGHSubCat)) { }

    public override Guid ComponentGuid { get { return new Guid("{baf3e179-315a-452b-8956-1a27bf02f77e}"); } }
    protected override Bitmap Icon { get { return Properties.Resources.BeamAttribute; } }
    public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
    protected override System.Windows.Forms.ToolStripMenuItem Menu_CustomSingleValueItem()
    {
      System.Windows.Forms.ToolStripMenuItem item = new System.Windows.Forms.ToolStripMenuItem("Area Type");
      Forms.GSAAreaTypeUI ui = new Forms.GSAAreaTypeUI();
      // The stored value is shown only when exactly one exists; otherwise the control starts at
      // AREA.
      if (PersistentData.DataCount == 1)
        ui.setArgs(PersistentData.get_FirstItem(true).Value);
      else
        ui.setArgs(ZenviNia.Structure.GSA.AREATYPE.AREA);
      m_old_options = new List<GH_AreaType>();
      foreach (GH_AreaType pm in PersistentData)
        m_old_options.Add(pm);
      Menu_AppendCustomItem(item.DropDown, ui, Menu_LoftOptionsKeyDown, true, 150, true);

      item.DropDownClosed += new EventHandler(Menu_LoftOptionsClosed);
      // Refreshes the copy at each opening so Escape restores the state from that moment.
      item.DropDownOpening += (s, a) => { m_old_options = new List<GH_AreaType>(); foreach (GH_AreaType pm in PersistentData) m_old_options.Add(pm); };
      return item;
    }
    protected void Menu_LoftOptionsClosed(object sender, EventArgs e)
    {
      // After this, Escape appends nothing until the next opening refills the copy.
      m_old_options.Clear();
    }
    /// <summary>
    /// Setting several area types at once is refused.
    /// </summary>
    protected override Grasshopper.Kernel.GH_GetterResult Prompt_Plural(ref List<GH_AreaType> values) { return GH_GetterResult.cancel; }
    protected override Grasshopper.Kernel.GH_GetterResult Prompt_Singular(ref GH_AreaType value)
    {
      // A single area type is set without a dialog, to a default-constructed value.
      value = new GH_AreaType(); return GH_GetterResult.success;
    }
    protected void Menu_LoftOptionsKeyDown(GH_MenuCustomControl sender, System.Windows.Forms.KeyEventArgs e)
    {
      switch (e.KeyCode)
      {
        case System.Windows.Forms.Keys.Return:
          // The data is cleared before the control is read, and the single chosen value is
          // appended right after.
          PersistentData.Clear();
          Forms.GSAAreaTypeUI ui = sender.Control as Forms.GSAAreaTypeUI;
          ZenviNia.Structure.GSA.AREATYPE axis = ui.getArgs();
          PersistentData.Append(new GH_AreaType(axis));
          ExpireSolution(true);
          break;
        case System.Windows.Forms.Keys.Cancel:
        case System.Windows.Forms.Keys.Escape:
          // Roll-back path: the data is replaced by the copy taken when the drop-down opened.
          PersistentData.Clear();
          if (m_old_options != null)
            PersistentData.AppendRange(m_old_options);
          // Recomputes the solution so the restored value reaches downstream components.
          ExpireSolution(true);
          break;
      }
    }
  }
  /// <summary>
  /// Spacer-type counterpart of the same pattern; the control starts at GSA.SPACERTYPE.GENERIC
  /// unless exactly one value is stored.
  /// </summary>
  public class ggParamSpacerType : GH_PersistentParam<GH_SpacerType>
  {
    protected List<GH_SpacerType> m_old_options = new List<GH_SpacerType>();
    public ggParamSpacerType() : base(new GH_InstanceDescription("Spacer Type", "T", "Spacer Type", valroLix.mGHCat, valroLix.mGHSubCat)) { }
    public override Guid ComponentGuid { get { return new Guid("{E5832B33-67B1-4ff7-AF19-DD553EAA2F8D}"); } }
    protected override Bitmap Icon { get { return Properties.Resources.BakeStructure; } }
    public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
    protected override System.Windows.Forms.ToolStripMenuItem Menu_CustomSingleValueItem()
    {
      System.Windows.Forms.ToolStripMenuItem item = new System.Windows.Forms.ToolStripMenuItem("Spacer Type");
      Forms.PropSpacerTypeUI ui = new Forms.PropSpacerTypeUI();
      if (PersistentData.DataCount == 1)
        ui.setArgs(PersistentData.get_FirstItem(true).Value);
      else
        ui.setArgs(ZenviNia.Structure.GSA.SPACERTYPE.GENERIC);
      // First copy of the persistent data, taken while the menu item is built.
      m_old_options = new List<GH_SpacerType>();
      foreach (GH_SpacerType pm in PersistentData)
        m_old_options.Add(pm);
      Menu_AppendCustomItem(item.DropDown, ui, Menu_LoftOptionsKeyDown, true, 150, true);

      item.DropDownClosed += new EventHandler(Menu_LoftOptionsClosed);
      // Takes a fresh copy at each opening, which becomes the target for Escape and Cancel.
      item.DropDownOpening += (s, a) => { m_old_options = new List<GH_SpacerType>(); foreach (GH_SpacerType pm in PersistentData) m_old_options.Add(pm); };
      return item;
    }
    protected void Menu_LoftOptionsClosed(object sender, EventArgs e)
    {
      m_old_options.Clear();
    }
    /// <summary>
    /// Setting several spacer types at once is refused.
    /// </summary>
    protected override Grasshopper.Kernel.GH_GetterResult Prompt_Plural(ref List<GH_SpacerType> values) { return GH_GetterResult.cancel; }
    protected override Grasshopper.Kernel.GH_GetterResult Prompt_Singular(ref GH_SpacerType value)
    {
      // Stores a default-constructed spacer type and reports success without a dialog.
      value = new GH_SpacerType(); return GH_GetterResult.success;
    }
    protected void Menu_LoftOptionsKeyDown(GH_MenuCustomControl sender, System.Windows.Forms.KeyEventArgs e)
    {
      switch (e.KeyCode)
      {
        case System.Windows.Forms.Keys.Return:
          Forms.PropSpacerTypeUI ui = sender.Control as Forms.PropSpacerTypeUI;
          // Clearing before the append leaves one value, the control's current choice.
          PersistentData.Clear();
          PersistentData.Append(new GH_SpacerType(ui.getArgs()));
          ExpireSolution(true);
          break;
        case System.Windows.Forms.Keys.Cancel:
        case System.Windows.Forms.Keys.Escape:
          // Replaces the data with the copy from the last opening and then recomputes.
          PersistentData.Clear();
          if (m_old_options != null)
            PersistentData.AppendRange(m_old_options);
          ExpireSolution(true);
          break;
      }
    }
  }
}
