/*
 * Three Grasshopper components feed bridge load data into pelnoVan for GSA analysis. The hidden
 * 5100 spec component turns integer and number inputs into a GsaSpecBridge5100. Each solve passes
 * that spec to pelnoVan.setSpecBridge, and ClearData withdraws it again. The alignment point
 * component wraps raw chainage and radius values. The alignment component reads a list of those
 * points, converts their units once, asks pelnoVan to allocate the alignment, and keeps each
 * returned ID so that ClearData can release them.
 */
using System;
using System.Collections.Generic;

using ZenviNia.Structure;
using ZenviNia.Structure.GSA;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Rhino.Geometry;

namespace ZenviNia.GH.Structure
{
  using Structure = global::ZenviNia.Structure;
  /// <summary>
  /// Australian 5100 bridge spec component, kept off the toolbar through GH_Exposure.hidden. Its
  /// text output and the spec registered with pelnoVan come from the same object built in
  /// SolveInstance.
  /// </summary>
  public class fenbeViaBridgeSpecSS_OBSOLETE : valroLixComp
  {
    public override GH_Exposure Exposure
    {
      get { return GH_Exposure.hidden; }
    }
    public fenbeViaBridgeSpecSS_OBSOLETE() : base(valroLix.mPref + "BridgeSpec5100", "ggBS5100",  "GSA BridgeSpec Aus 5100, Only one bridge spec should be generated in each Grasshopper document", valroLix.mGHCat, valroLix.mGHSubCat + "LoadsBridge") { Hidden = true; }
    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      // Each integer parameter is added first and then configured through pManager[i], so the
      // index given to setIntParameterWithEnum must match the order of the AddIntegerParameter
      // calls (0, 1, 2).
      string[] names = Enum.GetNames(typeof(GsaWalkLoad));
      pManager.AddIntegerParameter("WalkLoad", "W", "WalkLoad" + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
      valroLixBasic.setIntParameterWithEnum(pManager[0] as Param_Integer, names);
      names = Enum.GetNames(typeof(GsaHeavyLoad));
      pManager.AddIntegerParameter("HeavyLoad", "H", "HeavyLoad" + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
      valroLixBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, names);
      names = Enum.GetNames(typeof(GsaHeavyLoadPos));
      // HeavyLoadPos defaults to the integer value of GsaHeavyLoadPos.Mid, which matches the
      // fallback used in SolveInstance.
      pManager.AddIntegerParameter("HeavyLoadPos", "P", "HeavyLoadPos" + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, (int)GsaHeavyLoadPos.Mid);
      valroLixBasic.setIntParameterWithEnum(pManager[2] as Param_Integer, names);
      pManager.AddNumberParameter("UserDefinedPos", "P", "UserDefined Heavy Load Position", GH_ParamAccess.item, 0);
      pManager.AddNumberParameter("HeavyLoadFactor", "F", "Heavy Load Factor", GH_ParamAccess.item, 1);
      pManager.AddNumberParameter("SMFactor", "S", "SM1600 Factor", GH_ParamAccess.item, 1);
      pManager.AddIntegerParameter("Influence", "I", "Minimum Number of points on influence lines for influence analysis", GH_ParamAccess.item, 100);
      // Only UserDefinedPos is marked optional; the other inputs carry persistent defaults, so
      // they still supply a value when nothing is wired in.
      pManager[3].Optional = true;
    }
    protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddTextParameter("BridgeSpec", "B", "Bridge Spec", GH_ParamAccess.item); }
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      // iInput is reused for all three enum inputs. Each cast runs only when its own GetData
      // succeeded, so a stale integer from an earlier input never reaches a later enum.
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
      // These start at the same values as the registered defaults, so an unread input leaves pos
      // at 0, both factors at 1 and nInfluence at 100.
      double pos = 0, heavyLoadFactor = 1, sm1600 = 1;
      DA.GetData(3, ref pos);
      DA.GetData(4, ref heavyLoadFactor);
      DA.GetData(5, ref sm1600);
      DA.GetData(6, ref nInfluence);
      // Only the position is a length, so only pos is scaled. In an imperial document a position
      // of 10 becomes 10 * Units.FeetToMetre; in a metric one scale is 1 and 10 stays 10. The
      // factors and the point count pass through unchanged.
      double scale = isActiveRhinoImperial() ? Units.FeetToMetre : 1;
      GsaSpecBridge5100 bs = new GsaSpecBridge5100(walkLoad, heavyLoad, lPos, pos * scale, heavyLoadFactor, sm1600, nInfluence);
      pelnoVan.setSpecBridge(bs);
      // Downstream components receive the spec's ToString text, not the spec object.
      DA.SetData(0, bs.ToString());
    }
    public override void ClearData()
    {
      // The registered spec is withdrawn whenever data is cleared, so pelnoVan holds this
      // component's spec again only after the next SolveInstance.
      base.ClearData();
      pelnoVan.clearBrideSpec();
    }
    /// <summary>
    /// Grasshopper identifies saved components by this GUID, so changing it stops existing
    /// documents from loading this component.
    /// </summary>
    public override Guid ComponentGuid { get { return new Guid("{96E18173-54AB-444D-BDFF-1D5BAC27B9F0}"); } }
    protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.SSI_IFC_Building; } }
  }

  /// <summary>
  /// Builds one chainage and radius pair. No unit conversion happens here; fenbeViaAlignment scales
  /// the values when it builds the alignment, so converting here too would scale twice.
  /// </summary>
  public class fenbeViaAlignmentPoint : valroLixComp
  {
    public fenbeViaAlignmentPoint() : base(valroLix.mPref + "AlignmentPoint", "ggAP",  "GSA Alignment Point", valroLix.mGHCat, valroLix.mGHSubCat + "LoadsBridge") { Hidden = true; }
    public override GH_Exposure Exposure
    {
      get { return GH_Exposure.secondary; }
    }
    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddNumberParameter("Chainage", "C", "Chainage, Feet or Metres based on Rhino document units", GH_ParamAccess.item);
      pManager.AddNumberParameter("Radius", "R", "Radius, Feet or Metres based on Rhino document units", GH_ParamAccess.item);
    }
    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    { pManager.AddGenericParameter("Point", "P", "Point", GH_ParamAccess.item); }
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      double chainage = 0, radius = 0;
      // Neither input has a default, so if either is missing no point is output. Values go into
      // AlignmentPoint unscaled, in document units.
      if (DA.GetData(0, ref chainage) && DA.GetData(1, ref radius))
      {
        DA.SetData(0, new GH_StructAlignPoint(new AlignmentPoint(chainage, radius)));
      }
    }
    public override Guid ComponentGuid { get { return new Guid("{9A70581D-5DAA-4733-8D98-0DB7682B785B}"); } }
    protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.rhPoint; } }
  }

  /// <summary>
  /// Allocates a named alignment through pelnoVan and records its ID so the allocation can be
  /// released when this component's data is cleared.
  /// </summary>
  public class fenbeViaAlignment : valroLixComp
  {
    public fenbeViaAlignment() : base(valroLix.mPref + "Alignment", "ggA",  "GSA Alignment", valroLix.mGHCat, valroLix.mGHSubCat + "LoadsBridge") { Hidden = true; }
    public override GH_Exposure Exposure
    {
      get { return GH_Exposure.secondary; }
    }
    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
      pManager.AddGenericParameter("GridPlane", "G", "Structural Grid Plane", GH_ParamAccess.item);
      pManager.AddGenericParameter("Points", "P", "Points", GH_ParamAccess.list);
    }
    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    { pManager.AddGenericParameter("Alignment", "A", "Alignment", GH_ParamAccess.item); }
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      string name = "";
      // Name, grid plane and point list must all be read. A missing input at any level ends the
      // solve with no output and nothing allocated in pelnoVan.
      if (DA.GetData(0, ref name))
      {
        GH_StructGridPlane ggp = null;
        if (DA.GetData(1, ref ggp))
        {
          List<GH_StructAlignPoint> pts = new List<GH_StructAlignPoint>();
          if (DA.GetDataList(2, pts))
          {
            // Each point is rebuilt as a new AlignmentPoint with chainage and radius multiplied by
            // the same scale. A point at chainage 100 and radius 500 passes as 100 and 500 in a
            // metric document, and as 100 and 500 times Units.FeetToMetre in an imperial one.
            double scale = isActiveRhinoImperial() ? Units.FeetToMetre : 1;
            Alignment ug = pelnoVan.allocateAlignment(name, ggp.Value, pts.ConvertAll(x => new AlignmentPoint(x.Value.Chainage * scale, x.Value.Radius * scale)));
            // Every successful solve appends one ID, so a component solved over several data items
            // holds one ID per allocated alignment until ClearData.
            mExistData.Add(ug.ID);
            DA.SetData(0, new GH_StructAlignment(ug));
          }
        }
      }
    }
    public override void ClearData()
    {
      // IDs are released before the list is cleared; clearing first would lose them and leave
      // those alignments allocated in pelnoVan.
      pelnoVan.releaseAlignments(mExistData);
      mExistData.Clear();
      base.ClearData();
    }
    public override Guid ComponentGuid { get { return new Guid("{6E6F87CA-8773-4E22-BA01-3F7D5F6FF324}"); } }
    protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.rhCurve; } }
  }
}
