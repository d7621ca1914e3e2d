/*
 * Bridge load spec components for GSA, in Australian 5100 and Eurocode 1 forms, are built from
 * Grasshopper inputs. Each reads integer inputs as enum values with fallbacks and builds a
 * GsaSpecBridge5100 or GsaSpecBridge_EC1. The hidden variants register that spec through
 * pelnoVan.setSpecBridge and output its text. The visible EC1 component instead passes the spec
 * on, wrapped in GH_SpecBridgeLoad, without registering it. The registering components undo their
 * registration in ClearData by calling pelnoVan.clearBrideSpec after base.ClearData, and the EC1
 * variants differ in whether a country code comes first, which shifts every later input index by
 * one.
 */
using System;

using ZenviNia.Structure;
using ZenviNia.Structure.GSA;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Rhino.Geometry;

namespace ZenviNia.GH.Structure
{
  using Structure = global::ZenviNia.Structure;
  /// <summary>
  /// Hidden Australian 5100 bridge spec component. It outputs the spec as text and also registers
  /// it as the document-wide bridge spec through pelnoVan.setSpecBridge, so only one instance
  /// should exist per document.
  /// </summary>
  public class fenbeViaBridgeSpec5100SS_OBSOLETE : valroLixComp
  {
    public override GH_Exposure Exposure
    {
      get { return GH_Exposure.hidden; }
    }
    public fenbeViaBridgeSpec5100SS_OBSOLETE() : base(valroLix.mPref + "BridgeSpec5100", "ggBS5100",  "GSA BridgeSpec Aus 5100, Only one bridge spec should be generated in each Grasshopper document", valroLix.mGHCat, valroLix.mGHSubCat + "LoadsBridge") { Hidden = true; }
    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      // The index handed to setIntParameterWithEnum is the position of the AddIntegerParameter
      // call just before it (0, 1, 2), so reordering inputs means updating these indices and the
      // GetData indices in SolveInstance.
      string[] names = Enum.GetNames(typeof(GsaWalkLoad));
      pManager.AddIntegerParameter("WalkLoad", "W", "WalkLoad" + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
      valroLixBasic.setIntParameterWithEnum(pManager[0] as Param_Integer, names);
      names = Enum.GetNames(typeof(GsaHeavyLoad));
      pManager.AddIntegerParameter("HeavyLoad", "H", "HeavyLoad" + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
      valroLixBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, names);
      names = Enum.GetNames(typeof(GsaHeavyLoadPos));
      pManager.AddIntegerParameter("HeavyLoadPos", "P", "HeavyLoadPos" + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, (int)GsaHeavyLoadPos.Mid);
      valroLixBasic.setIntParameterWithEnum(pManager[2] as Param_Integer, names);
      pManager.AddNumberParameter("UserDefinedPos", "P", "UserDefined Heavy Load Position", GH_ParamAccess.item, 0);
      pManager.AddNumberParameter("HeavyLoadFactor", "F", "Heavy Load Factor", GH_ParamAccess.item, 1);
      pManager.AddNumberParameter("SMFactor", "S", "SM1600 Factor", GH_ParamAccess.item, 1);
      pManager.AddIntegerParameter("Influence", "I", "Minimum Number of points on influence lines for influence analysis", GH_ParamAccess.item, 100);
      // Input 3, the user-defined heavy load position, is the only optional one; the rest fall
      // back to their persistent defaults.
      pManager[3].Optional = true;
    }
    protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddTextParameter("BridgeSpec", "B", "Bridge Spec", GH_ParamAccess.item); }
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      // One iInput serves all three enum reads. Each assignment is guarded by its own GetData, so
      // an unread input keeps its fallback (Left, HICO_UDL or Mid) rather than the previous
      // input's integer.
      int iInput = 0;
      int nInfluence = 100;
      Structure.GSA.GsaWalkLoad walkLoad = Structure.GSA.GsaWalkLoad.Left;
      if (DA.GetData(0, ref iInput))
        try { walkLoad = (Structure.GSA.GsaWalkLoad)iInput; }
        catch(Exception) { }
      Structure.GSA.GsaHeavyLoad heavyLoad = Structure.GSA.GsaHeavyLoad.HICO_UDL;
      if (DA.GetData(1, ref iInput))
        try { heavyLoad = (Structure.GSA.GsaHeavyLoad)iInput; }
        catch(Exception) { }
      Structure.GSA.GsaHeavyLoadPos lPos = Structure.GSA.GsaHeavyLoadPos.Mid;
      if (DA.GetData(2, ref iInput))
        try { lPos = (Structure.GSA.GsaHeavyLoadPos)iInput; }
        catch (Exception) { }
      // Starting values equal the registered defaults, so unread inputs leave pos 0, both factors
      // 1 and nInfluence 100.
      double pos = 0, heavyLoadFactor = 1, sm1600 = 1;
      DA.GetData(3, ref pos);
      DA.GetData(4, ref heavyLoadFactor);
      DA.GetData(5, ref sm1600);
      DA.GetData(6, ref nInfluence);
      // Only the heavy load position is a length. In an imperial document a position of 10 is
      // passed as 10 * Units.FeetToMetre, and in a metric one it stays 10; the factors and
      // nInfluence are not scaled.
      double scale = isActiveRhinoImperial() ? Units.FeetToMetre : 1;
      GsaSpecBridge5100 bs = new GsaSpecBridge5100(walkLoad, heavyLoad, lPos, pos * scale, heavyLoadFactor, sm1600, nInfluence);
      // Every solve hands the new spec to pelnoVan, and ClearData below withdraws it, so the
      // registration lasts only as long as this component's data.
      pelnoVan.setSpecBridge(bs);
      DA.SetData(0, bs.ToString());
    }
    public override void ClearData()
    {
      base.ClearData();
      pelnoVan.clearBrideSpec();
    }
    /// <summary>
    /// Saved documents find this component by its GUID, so it must stay unchanged for them to load.
    /// </summary>
    public override Guid ComponentGuid { get { return new Guid("{28915D4D-244B-434F-82B1-F27B9DABC153}"); } }
    protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.SSI_IFC_Building; } }
  }

  /// <summary>
  /// Visible EC1 component. Unlike the registering variants, it does not call
  /// pelnoVan.setSpecBridge and has no ClearData override, so the spec reaches the model only
  /// through its GH_SpecBridgeLoad output.
  /// </summary>
  public class fenbeViaBridgeSpec_EC1 : valroLixComp
  {
    public fenbeViaBridgeSpec_EC1() : base(valroLix.mPref + "BridgeSpecEC1 ", "ggBS_EC1 ",  "GSA BridgeSpec EC1, Only one bridge spec should be generated in each Grasshopper document", valroLix.mGHCat, valroLix.mGHSubCat + "LoadsBridge") { Hidden = true; }
    public override GH_Exposure Exposure
    {
      get { return GH_Exposure.primary; }
    }
    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      // Country code is input 0, so the three flags sit at 1 to 3 and Heaviest at 4, which is why
      // pManager[4] is configured with the Gr5Heaviest names.
      string[] names = Enum.GetNames(typeof(GsaSpecBridge_EC1.CODE));
      pManager.AddIntegerParameter("Country Code", "H", "Country Code" + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
      valroLixBasic.setIntParameterWithEnum(pManager[0] as Param_Integer, names);
      pManager.AddBooleanParameter("LC1", "C", "Check characteristic LC1", GH_ParamAccess.item, true);
      pManager.AddBooleanParameter("LC3", "C", "Check combination LC3", GH_ParamAccess.item, true);
      pManager.AddBooleanParameter("LC4", "C", "Check frequent LC4", GH_ParamAccess.item, true);
      names = Enum.GetNames(typeof(GsaSpecBridge_EC1.Gr5Heaviest));
      pManager.AddIntegerParameter("Heaviest", "H", "Heaviest" + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
      valroLixBasic.setIntParameterWithEnum(pManager[4] as Param_Integer, names);
      pManager.AddIntegerParameter("Influence", "I", "Minimum Number of points on influence lines for influence analysis", GH_ParamAccess.item, 100);
    }
    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    { pManager.AddGenericParameter("BridgeSpec", "B", "Bridge Spec", GH_ParamAccess.item); }
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      int iInput = 0;
      int nInfluence = 100;
      // Fallbacks are the base British railway load for Heaviest, all three load checks on, and
      // code EC1; each is used when its input can't be read.
      Structure.GSA.GsaSpecBridge_EC1.Gr5Heaviest heaviest = Structure.GSA.GsaSpecBridge_EC1.Gr5Heaviest.HEAVIEST_BRITISH_RAILWAY_LOAD_BASE;
      bool c1 = true, c3 = true, c4 = true;
      Structure.GSA.GsaSpecBridge_EC1.CODE code = Structure.GSA.GsaSpecBridge_EC1.CODE.EC1;
      // The country code is read outside the flag gate, so it is parsed even on solves where no
      // spec is built.
      if (DA.GetData(0, ref iInput))
        try { code = (Structure.GSA.GsaSpecBridge_EC1.CODE)iInput; }
        catch (Exception) { }
      // All three load-case flags must be read before anything is built. Because &&
      // short-circuits, a missing LC1 stops LC3 and LC4 from being read, and Heaviest and
      // Influence are skipped, leaving the output empty.
      if (DA.GetData(1, ref c1) && DA.GetData(2, ref c3) && DA.GetData(3, ref c4))
      {
        if (DA.GetData(4, ref iInput))
          try { heaviest = (Structure.GSA.GsaSpecBridge_EC1.Gr5Heaviest)iInput; }
          catch (Exception) { }
        // If Influence can't be read, nInfluence keeps 100, the same value as the registered
        // default.
        DA.GetData(5, ref nInfluence);
        GsaSpecBridge_EC1 bs = new GsaSpecBridge_EC1(c1, c3, c4, heaviest, nInfluence, code);
        // The spec object itself is output, wrapped in GH_SpecBridgeLoad, so a downstream
        // component decides what to do with it.
        DA.SetData(0, new GH_SpecBridgeLoad(bs));
      }
    }
    public override Guid ComponentGuid { get { return new Guid("{5AF8F907-918E-41A9-A6F6-5AC285DB6B35}"); } }
    protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.SSI_IFC_Building; } }
  }
  /// <summary>
  /// Hidden Eurocode 1 variant with country code. It is the same as fenbeViaBridgeSpec_EC1, except it
  /// registers the spec globally and outputs it as text.
  /// </summary>
  public class fenbeViaBridgeSpec_EC1SS_OBSOLETE : valroLixComp
  {
    public override GH_Exposure Exposure
    {
      get { return GH_Exposure.hidden; }
    }
    public fenbeViaBridgeSpec_EC1SS_OBSOLETE() : base(valroLix.mPref + "BridgeSpecEC1 ", "ggBS_EC1 ",  "GSA BridgeSpec EC1, Only one bridge spec should be generated in each Grasshopper document", valroLix.mGHCat, valroLix.mGHSubCat + "LoadsBridge") { Hidden = true; }
    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      // Inputs are laid out exactly as in fenbeViaBridgeSpec_EC1, so SolveInstance uses the same
      // indices 0 to 5.
      string[] names = Enum.GetNames(typeof(GsaSpecBridge_EC1.CODE));
      pManager.AddIntegerParameter("Country Code", "H", "Country Code" + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
      valroLixBasic.setIntParameterWithEnum(pManager[0] as Param_Integer, names);
      pManager.AddBooleanParameter("LC1", "C", "Check characteristic LC1", GH_ParamAccess.item, true);
      pManager.AddBooleanParameter("LC3", "C", "Check combination LC3", GH_ParamAccess.item, true);
      pManager.AddBooleanParameter("LC4", "C", "Check frequent LC4", GH_ParamAccess.item, true);
      names = Enum.GetNames(typeof(GsaSpecBridge_EC1.Gr5Heaviest));
      pManager.AddIntegerParameter("Heaviest", "H", "Heaviest" + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
      valroLixBasic.setIntParameterWithEnum(pManager[4] as Param_Integer, names);
      pManager.AddIntegerParameter("Influence", "I", "Minimum Number of points on influence lines for influence analysis", GH_ParamAccess.item, 100);
    }
    protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddTextParameter("BridgeSpec", "B", "Bridge Spec", GH_ParamAccess.item); }
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      int iInput = 0;
      int nInfluence = 100;
      Structure.GSA.GsaSpecBridge_EC1.Gr5Heaviest heaviest = Structure.GSA.GsaSpecBridge_EC1.Gr5Heaviest.HEAVIEST_BRITISH_RAILWAY_LOAD_BASE;
      bool c1 = true, c3 = true, c4 = true;
      Structure.GSA.GsaSpecBridge_EC1.CODE code = Structure.GSA.GsaSpecBridge_EC1.CODE.EC1;
      if (DA.GetData(0, ref iInput))
        try { code = (Structure.GSA.GsaSpecBridge_EC1.CODE)iInput; }
        catch (Exception) { }
      // When any flag can't be read, neither setSpecBridge nor SetData is called on this solve.
      if (DA.GetData(1, ref c1) && DA.GetData(2, ref c3) && DA.GetData(3, ref c4))
      {
        if (DA.GetData(4, ref iInput))
          try { heaviest = (Structure.GSA.GsaSpecBridge_EC1.Gr5Heaviest)iInput; }
          catch(Exception) { }
        DA.GetData(5, ref nInfluence);
        GsaSpecBridge_EC1 bs = new GsaSpecBridge_EC1(c1, c3, c4, heaviest, nInfluence, code);
        // Registering and outputting text both come from the one spec instance, so the text always
        // describes what pelnoVan was given.
        pelnoVan.setSpecBridge(bs);
        DA.SetData(0, bs.ToString());
      }
    }
    public override void ClearData()
    {
      // Base data is cleared first, then the document-wide spec is withdrawn; the next solve
      // registers a fresh one.
      base.ClearData();
      pelnoVan.clearBrideSpec();
    }
    public override Guid ComponentGuid { get { return new Guid("{8D2DCB05-910F-48A7-8B2C-30EFD52DCA00}"); } }
    protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.SSI_IFC_Building; } }
  }

  /// <summary>
  /// UK Eurocode variant: it has the same flags and Heaviest choice but no country code input, so
  /// every index is one lower than in the EC1 components.
  /// </summary>
  public class fenbeViaBridgeSpec_UK_EC1SS_OBSOLETE : valroLixComp
  {
    public override GH_Exposure Exposure
    {
      get { return GH_Exposure.hidden; }
    }
    public fenbeViaBridgeSpec_UK_EC1SS_OBSOLETE() : base(valroLix.mPref + "BridgeSpecUK_EC1 ", "ggBS_UK_EC1 ",  "GSA BridgeSpec UK_EC1 , Only one bridge spec should be generated in each Grasshopper document", valroLix.mGHCat, valroLix.mGHSubCat + "LoadsBridge") { Hidden = true; }
    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddBooleanParameter("LC1", "C", "Check characteristic LC1", GH_ParamAccess.item, true);
      pManager.AddBooleanParameter("LC3", "C", "Check combination LC3", GH_ParamAccess.item, true);
      pManager.AddBooleanParameter("LC4", "C", "Check frequent LC4", GH_ParamAccess.item, true);
      string[] names = Enum.GetNames(typeof(GsaSpecBridge_EC1.Gr5Heaviest));
      pManager.AddIntegerParameter("Heaviest", "H", "Heaviest" + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
      // Heaviest is the fourth input here, so index 3 receives the Gr5Heaviest names instead of 4.
      valroLixBasic.setIntParameterWithEnum(pManager[3] as Param_Integer, names);
      pManager.AddIntegerParameter("Influence", "I", "Minimum Number of points on influence lines for influence analysis", GH_ParamAccess.item, 100);
    }
    protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddTextParameter("BridgeSpec", "B", "Bridge Spec", GH_ParamAccess.item); }
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      int iInput = 0;
      int nInfluence = 100;
      GsaSpecBridge_EC1.Gr5Heaviest heaviest = Structure.GSA.GsaSpecBridge_EC1.Gr5Heaviest.HEAVIEST_BRITISH_RAILWAY_LOAD_BASE;
      bool c1 = true, c3 = true, c4 = true;
      // The same all-flags gate as the EC1 components applies, read from indices 0 to 2.
      if (DA.GetData(0, ref c1) && DA.GetData(1, ref c3) && DA.GetData(2, ref c4))
      {
        if (DA.GetData(3, ref iInput))
          try { heaviest = (Structure.GSA.GsaSpecBridge_EC1.Gr5Heaviest)iInput; }
          catch (Exception) { }
        DA.GetData(4, ref nInfluence);
        // No country code is passed, so this uses the GsaSpecBridge_EC1 constructor without the
        // code argument, and the code comes from whatever that constructor sets.
        GsaSpecBridge_EC1 bs = new GsaSpecBridge_EC1(c1, c3, c4, heaviest, nInfluence);
        pelnoVan.setSpecBridge(bs);
        DA.SetData(0, bs.ToString());
      }
    }
    public override void ClearData()
    {
      base.ClearData();
      // This withdraws the spec registered in SolveInstance, the same pattern as the other hidden
      // variants.
      pelnoVan.clearBrideSpec();
    }
    /// <summary>
    /// This GUID differs from the EC1 variants, so saved documents keep this UK component distinct
    /// from them.
    /// </summary>
    public override Guid ComponentGuid { get { return new Guid("{1A4DE460-5D68-407C-B3E2-3D964CD1B5FA}"); } }
    protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.SSI_IFC_Building; } }
  }
}
