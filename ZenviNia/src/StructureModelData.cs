/*
 * Holds one structural model's typed collections (nodes, elements, lines, members, materials,
 * section properties, loads, stages and more), and keeps two point indexes in step with the
 * GSANode and StructNode collections so a point can be matched to an existing node within a
 * tolerance. The constructor creates the collections and registers them in StructureArrays so
 * Reset can walk them, and the copy constructor fills them from another instance. The add, delete
 * and remove methods update node back-references (connected elements, lines, orientation elements)
 * around the change to the owning collection. New nodes go through AddNode or AddStructNode so
 * each point index and its collection stay consistent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Rhino;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.GSA;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.StructLists;
using StructLoads = ZenviNia.Structure.StructLoads;

internal class StructureModelData
{
  /// <summary>
  /// Not registered in StructureArrays: Reset resets it on its own, and the copy constructor fills
  /// it by enumeration.
  /// </summary>
  internal BindListStructProp<GSASectionProperty> SectionProperties;
  internal StructureArrayAdvanced<Struct2DProp> Properties2D;
  internal StructureAnalysisModel AnalysisModel;
  internal StructureArray<GSAElement> Elements;
  internal StructureArray<StructGridLine> GridLines;
  internal StructureArray<BuildingStory> Stories;
  internal StructureArrayAdvanced<GSANode> GsaNodes;
  internal StructureArray<LineMember> Lines;
  internal StructureArray<StructNode> Nodes;
  internal StructureArray<StructPropSpring> Springs;
  internal StructureArray<StructAxis> Axes;
  internal StructureArray<StructGridPlane> GridPlanes;
  internal StructureArray<GsaArea> Items;
  internal StructureArrayAdvanced<StructMaterial> Materials;
  internal StructureArray<StructGridSurface> GridSurfaces;
  internal StructureArray<StructPropSpacer> Spacers;
  internal StructureArray<GSAConcreteSlabProp> ConcreteSlabProperties;
  internal StructureArray<StructSoapStress1D> SoapStresses1D;
  internal StructureArray<StructSoapStress2D> SoapStresses2D;
  internal StructureArray<StructSpringMatrix> SpringMatrices;
  internal StructureArray<StructMaterialSteel> SteelMaterials;
  internal StructureArray<StructMaterialRebar> RebarMaterials;
  internal StructureArray<StructMaterialTimber> TimberMaterials;
  internal StructureArray<StructMaterialConcrete> ConcreteMaterials;
  internal StructureArray<StructMaterialCurve> CurveMaterials;
  internal StructureArray<StructMaterialFRP> FrpMaterials;
  internal StructureArray<RestraintAssignment> Records;
  internal StructureArray<GsaRegion> Entries;
  internal StructureArray<GsaAssembly> Assemblies;
  internal StructureArray<ExtraRecord> Extras;
  internal StructureArray<ForceDensity1D> ForceDensities;
  internal StructureArray<BrepLoadIntensity> Groups;
  internal StructureArrayAdvanced<StructStage> Stages;
  internal StructureArray<StructStageProp> StageProperties;
  internal StructureArray<StructPropMass> MassProperties;
  internal StructureArray<StructPropLink> LinkProperties;
  internal StructureArray<StructPropDamper> DamperProperties;
  internal StructureArray<GSACableProperty> CableProperties;
  internal StructureArray<MarkerRecord> Markers;
  internal StructureArray<SteelBeamDesign> SteelBeamDesigns;
  internal StructureArray<SteelRestraint> SteelRestraints;
  internal StructureArray<StructMemberEnd> MemberEnds;
  internal StructureArray<GsaInfluenceNode> InfluenceNodes;
  internal StructureArray<GsaInfluenceBeam> InfluenceBeams;
  internal StructureArray<GsaBasicBridgeLoad> BridgeLoads;
  internal StructureArray<ZenviNia.Structure.Alignment> Alignments;
  internal StructureArray<PathVehicle> PathVehicles;
  internal StructureArray<UserVehicle> UserVehicles;
  internal StructureArray<PathLoad> PathLoads;
  internal StructureArray<MovingLoadBridge> MovingLoads;
  internal StructureArray<StructMember> Members;
  internal StructureArray<StructPolyLine> PolyLines;
  internal StructureArray<StructLoads.ResponseSpectra> ResponseSpectra;
  internal StructureArray<StructLoads.StructLoadCase> LoadCases;
  internal StructureArray<StructLoads.StructLoad> Loads;
  internal StructureArrayAdvanced<StructLoads.StructLoadCaseCombination> LoadCombinations;
  internal StructureArray<StructLoads.StructAnalysisCase> AnalysisCases;
  internal StructureArray<StructLoads.StructTask> Tasks;
  internal StructureArray<StructConstraint> Constraints;
  internal StructList.StructListStore ListStore;
  /// <summary>
  /// Point index over Nodes, built with a false flag; it is created lazily by the first StructNode
  /// find or add, and Reset does not rebuild it.
  /// </summary>
  private PointIndex structNodeIndex;
  /// <summary>
  /// Point index over GsaNodes, built with a true flag; it is created lazily by the first find or
  /// add, and Reset replaces it.
  /// </summary>
  private PointIndex gsaNodeIndex;
  /// <summary>
  /// Every collection added here is reset by Reset, in the order the constructor added them.
  /// </summary>
  internal List<IStructureArray> StructureArrays = new List<IStructureArray>();
  internal string Label = "";
  internal string Tag = "";
  /// <summary>
  /// Evaluated once, when the instance is built. With no active Rhino document it is 0.001;
  /// otherwise it is the document's absolute tolerance times SolviFen.mScaleFromCAD, so a later
  /// change to the document tolerance does not reach it.
  /// </summary>
  internal double NodeTolerance = RhinoDoc.ActiveDoc == null ? 0.001 : RhinoDoc.ActiveDoc.ModelAbsoluteTolerance * ZenviNia.SolviFen.SolviFen.mScaleFromCAD;
  /// <summary>
  /// This and the next two lists are rebuilt by RefreshLists, each with an empty first entry.
  /// </summary>
  internal BindingList<string> NodeListNames = new BindingList<string>();
  internal BindingList<string> ElementListNames = new BindingList<string>();
  internal BindingList<string> StageNames = new BindingList<string>();
  internal List<string> Names = new List<string>();
  internal ZenviNia.Units Units = new ZenviNia.Units();
  internal List<MarkerRecord> PendingMarkers = new List<MarkerRecord>();
  /// <summary>
  /// Size of the document's label text in model units.
  /// </summary>
  internal double ScaleText = StructureModel.Defaults.ScaleText;
  /// <summary>
  /// The ids of the model's nodes, for lists that select "all".
  /// </summary>
  internal List<int> NodeKeys { get { return Nodes.Select(n => n.objectId).ToList(); } }

  /// <summary>
  /// Creates each collection for the given model with a starting argument of 0 and registers it, so
  /// Reset reaches it. ListStore is registered as well, so it goes through the same Reset loop.
  /// </summary>
  internal StructureModelData(StructureAnalysisModel model)
  {
    // Assigned first because MemberEnds below is built from AnalysisModel rather than from the
    // parameter.
    AnalysisModel = model;
    StructureArrays.Add(Elements = new StructureArray<GSAElement>(model, 0));
    StructureArrays.Add(GridLines = new StructureArray<StructGridLine>(model, 0));
    StructureArrays.Add(Properties2D = new StructureArrayAdvanced<Struct2DProp>(model, 0));
    // Built outside StructureArrays, so it is reset only by the explicit call at the top of Reset.
    SectionProperties = new BindListStructProp<GSASectionProperty>(model);
    StructureArrays.Add(Stories = new StructureArray<BuildingStory>(model, 0));
    StructureArrays.Add(Elements = new StructureArray<GSAElement>(model, 0));
    StructureArrays.Add(GsaNodes = new StructureArrayAdvanced<GSANode>(model, 0));
    StructureArrays.Add(Lines = new StructureArray<LineMember>(model, 0));
    StructureArrays.Add(Nodes = new StructureArray<StructNode>(model, 0));
    StructureArrays.Add(Springs = new StructureArray<StructPropSpring>(model, 0));
    StructureArrays.Add(Axes = new StructureArray<StructAxis>(model, 0));
    StructureArrays.Add(GridPlanes = new StructureArray<StructGridPlane>(model, 0));
    StructureArrays.Add(Items = new StructureArray<GsaArea>(model, 0));
    StructureArrays.Add(Materials = new StructureArrayAdvanced<StructMaterial>(model, 0));
    StructureArrays.Add(GridSurfaces = new StructureArray<StructGridSurface>(model, 0));
    StructureArrays.Add(Spacers = new StructureArray<StructPropSpacer>(model, 0));
    StructureArrays.Add(ConcreteSlabProperties = new StructureArray<GSAConcreteSlabProp>(model, 0));
    StructureArrays.Add(SoapStresses1D = new StructureArray<StructSoapStress1D>(model, 0));
    StructureArrays.Add(SoapStresses2D = new StructureArray<StructSoapStress2D>(model, 0));
    StructureArrays.Add(SpringMatrices = new StructureArray<StructSpringMatrix>(model, 0));
    StructureArrays.Add(SteelMaterials = new StructureArray<StructMaterialSteel>(model, 0));
    StructureArrays.Add(RebarMaterials = new StructureArray<StructMaterialRebar>(model, 0));
    StructureArrays.Add(TimberMaterials = new StructureArray<StructMaterialTimber>(model, 0));
    StructureArrays.Add(ConcreteMaterials = new StructureArray<StructMaterialConcrete>(model, 0));
    StructureArrays.Add(CurveMaterials = new StructureArray<StructMaterialCurve>(model, 0));
    StructureArrays.Add(FrpMaterials = new StructureArray<StructMaterialFRP>(model, 0));
    StructureArrays.Add(Records = new StructureArray<RestraintAssignment>(model, 0));
    StructureArrays.Add(Entries = new StructureArray<GsaRegion>(model, 0));
    StructureArrays.Add(Assemblies = new StructureArray<GsaAssembly>(model, 0));
    StructureArrays.Add(Extras = new StructureArray<ExtraRecord>(model, 0));
    StructureArrays.Add(ForceDensities = new StructureArray<ForceDensity1D>(model, 0));
    StructureArrays.Add(Groups = new StructureArray<BrepLoadIntensity>(model, 0));
    StructureArrays.Add(Stages = new StructureArrayAdvanced<StructStage>(model, 0));
    StructureArrays.Add(StageProperties = new StructureArray<StructStageProp>(model, 0));
    StructureArrays.Add(MassProperties = new StructureArray<StructPropMass>(model, 0));
    StructureArrays.Add(LinkProperties = new StructureArray<StructPropLink>(model, 0));
    StructureArrays.Add(DamperProperties = new StructureArray<StructPropDamper>(model, 0));
    StructureArrays.Add(CableProperties = new StructureArray<GSACableProperty>(model, 0));
    StructureArrays.Add(Markers = new StructureArray<MarkerRecord>(model, 0));
    StructureArrays.Add(SteelBeamDesigns = new StructureArray<SteelBeamDesign>(model, 0));
    StructureArrays.Add(SteelRestraints = new StructureArray<SteelRestraint>(model, 0));
    StructureArrays.Add(MemberEnds = new StructureArray<StructMemberEnd>(AnalysisModel, 0));
    StructureArrays.Add(InfluenceNodes = new StructureArray<GsaInfluenceNode>(model, 0));
    StructureArrays.Add(InfluenceBeams = new StructureArray<GsaInfluenceBeam>(model, 0));
    StructureArrays.Add(BridgeLoads = new StructureArray<GsaBasicBridgeLoad>(model, 0));
    StructureArrays.Add(Alignments = new StructureArray<ZenviNia.Structure.Alignment>(model, 0));
    StructureArrays.Add(PathVehicles = new StructureArray<PathVehicle>(model, 0));
    StructureArrays.Add(UserVehicles = new StructureArray<UserVehicle>(model, 0));
    StructureArrays.Add(MovingLoads = new StructureArray<MovingLoadBridge>(model, 0));
    StructureArrays.Add(PathLoads = new StructureArray<PathLoad>(model, 0));
    StructureArrays.Add(Constraints = new StructureArray<StructConstraint>(model, 0));
    StructureArrays.Add(Members = new StructureArray<StructMember>(model, 0));
    StructureArrays.Add(PolyLines = new StructureArray<StructPolyLine>(model, 0));
    StructureArrays.Add(ResponseSpectra = new StructureArray<StructLoads.ResponseSpectra>(model, 0));
    StructureArrays.Add(LoadCases = new StructureArray<StructLoads.StructLoadCase>(model, 0));
    StructureArrays.Add(Loads = new StructureArray<StructLoads.StructLoad>(model, 0));
    StructureArrays.Add(LoadCombinations = new StructureArrayAdvanced<StructLoads.StructLoadCaseCombination>(model, 0));
    StructureArrays.Add(AnalysisCases = new StructureArray<StructLoads.StructAnalysisCase>(model, 0));
    StructureArrays.Add(Tasks = new StructureArray<StructLoads.StructTask>(model, 0));
    StructureArrays.Add(ListStore = new StructList.StructListStore(model));
  }

  /// <summary>
  /// Runs the plain constructor first, so every collection exists and belongs to the new model
  /// before CopyFrom fills it from the matching collection of source.
  /// </summary>
  internal StructureModelData(StructureAnalysisModel model, StructureModelData source) : this(model)
  {
    GridLines.CopyFrom(source.GridLines);
    Stories.CopyFrom(source.Stories);
    GsaNodes.CopyFrom(source.GsaNodes);
    Lines.CopyFrom(source.Lines);
    Nodes.CopyFrom(source.Nodes);
    Springs.CopyFrom(source.Springs);
    Axes.CopyFrom(source.Axes);
    GridPlanes.CopyFrom(source.GridPlanes);
    Items.CopyFrom(source.Items);
    Materials.CopyFrom(source.Materials);
    Properties2D.CopyFrom(source.Properties2D);
    // Section properties are filled by adding each object that the source collection yields, not
    // through CopyFrom.
    foreach (GSASectionProperty section in source.SectionProperties)
    {
      SectionProperties.Add(section);
    }
    GridSurfaces.CopyFrom(source.GridSurfaces);
    Spacers.CopyFrom(source.Spacers);
    ConcreteSlabProperties.CopyFrom(source.ConcreteSlabProperties);
    SoapStresses1D.CopyFrom(source.SoapStresses1D);
    SoapStresses2D.CopyFrom(source.SoapStresses2D);
    SpringMatrices.CopyFrom(source.SpringMatrices);
    SteelMaterials.CopyFrom(source.SteelMaterials);
    RebarMaterials.CopyFrom(source.RebarMaterials);
    TimberMaterials.CopyFrom(source.TimberMaterials);
    ConcreteMaterials.CopyFrom(source.ConcreteMaterials);
    CurveMaterials.CopyFrom(source.CurveMaterials);
    Constraints.CopyFrom(source.Constraints);
    FrpMaterials.CopyFrom(source.FrpMaterials);
    Records.CopyFrom(source.Records);
    Entries.CopyFrom(source.Entries);
    Assemblies.CopyFrom(source.Assemblies);
    Extras.CopyFrom(source.Extras);
    ForceDensities.CopyFrom(source.ForceDensities);
    Groups.CopyFrom(source.Groups);
    Stages.CopyFrom(source.Stages);
    StageProperties.CopyFrom(source.StageProperties);
    MassProperties.CopyFrom(source.MassProperties);
    LinkProperties.CopyFrom(source.LinkProperties);
    DamperProperties.CopyFrom(source.DamperProperties);
    CableProperties.CopyFrom(source.CableProperties);
    Markers.CopyFrom(source.Markers);
    SteelBeamDesigns.CopyFrom(source.SteelBeamDesigns);
    SteelRestraints.CopyFrom(source.SteelRestraints);
    MemberEnds.CopyFrom(source.MemberEnds);
    InfluenceNodes.CopyFrom(source.InfluenceNodes);
    InfluenceBeams.CopyFrom(source.InfluenceBeams);
    BridgeLoads.CopyFrom(source.BridgeLoads);
    Alignments.CopyFrom(source.Alignments);
    PathVehicles.CopyFrom(source.PathVehicles);
    UserVehicles.CopyFrom(source.UserVehicles);
    MovingLoads.CopyFrom(source.MovingLoads);
    PathLoads.CopyFrom(source.PathLoads);
    Elements.CopyFrom(source.Elements);
    Members.CopyFrom(source.Members);
    PolyLines.CopyFrom(source.PolyLines);
    ResponseSpectra.CopyFrom(source.ResponseSpectra);
    LoadCases.CopyFrom(source.LoadCases);
    Loads.CopyFrom(source.Loads);
    LoadCombinations.CopyFrom(source.LoadCombinations);
    AnalysisCases.CopyFrom(source.AnalysisCases);
    Tasks.CopyFrom(source.Tasks);
  }

  /// <summary>
  /// Resets SectionProperties with true whatever clear is, then resets every registered collection
  /// with clear. Last, it replaces the GSANode point index.
  /// </summary>
  internal void Reset(bool clear)
  {
    SectionProperties.Reset(AnalysisModel, true);
    foreach (IStructureArray array in StructureArrays)
    {
      array.Reset(AnalysisModel, clear);
    }
    gsaNodeIndex = new PointIndex(this, true);
    // The tolerance is capped at 0.001. A document tolerance of 0.01 gives 0.001, and 0.0001 gives
    // 0.0001. Without an active document it is 0.001.
    gsaNodeIndex.Tolerance = RhinoDoc.ActiveDoc == null ? 0.001 : Math.Min(0.001, RhinoDoc.ActiveDoc.ModelAbsoluteTolerance);
  }

  /// <summary>
  /// Matches within NodeTolerance through FindNode. On a miss, it creates a node whose id comes
  /// from GsaNodes.NextIndex(1) and adds it through AddNode, which also enters it into the point
  /// index.
  /// </summary>
  internal GSANode FindOrCreateNode(Point3d point)
  {
    GSANode node = FindNode(point);
    if (node == null)
    {
      node = new GSANode(GsaNodes.NextIndex(1), point);
      AddNode(node);
    }
    return node;
  }

  /// <summary>
  /// index is a running id hint shared across calls, used only when a node is created. created
  /// tells the caller whether the returned node is new.
  /// </summary>
  internal GSANode FindOrCreateNodeReport(Point3d point, ref int index, out bool created)
  {
    GSANode node = FindNode(point);
    created = false;
    if (node == null)
    {
      created = true;
      node = CreateNode(point, ref index);
    }
    return node;
  }

  /// <summary>
  /// A negative tolerance turns matching off. For example, a tolerance of -1 creates a new node
  /// even when one already sits at the point. A tolerance of zero still searches.
  /// </summary>
  internal GSANode FindOrCreateNodeWithTolerance(Point3d point, ref int index, double tolerance, out bool created)
  {
    if (tolerance < 0)
    {
      created = true;
      return CreateNode(point, ref index);
    }
    GSANode node = FindNodeWithTolerance(point, tolerance);
    created = false;
    if (node == null)
    {
      created = true;
      node = CreateNode(point, ref index);
    }
    return node;
  }

  /// <summary>
  /// index becomes the id that NextIndex picks, and the post-increment leaves it one past that id
  /// for the next call. For example, if NextIndex(5) returns 5, the node gets id 5 and index
  /// becomes 6.
  /// </summary>
  internal GSANode CreateNode(Point3d point, ref int index)
  {
    index = GsaNodes.NextIndex(index);
    GSANode node = new GSANode(index++, point);
    AddNode(node);
    return node;
  }

  /// <summary>
  /// Builds the index lazily with NodeTolerance and searches with NodeTolerance. A found id below 1
  /// counts as no match.
  /// </summary>
  internal GSANode FindNode(Point3d point)
  {
    if (gsaNodeIndex == null)
      gsaNodeIndex = new PointIndex(this, true, NodeTolerance);
    int index = gsaNodeIndex.FindIndex(point, NodeTolerance);
    if (index < 1)
      return null;
    return GsaNodes[index];
  }

  /// <summary>
  /// If the index already exists, the tolerance given to its constructor is ignored. Only the
  /// search below uses the tolerance passed in.
  /// </summary>
  internal GSANode FindNodeWithTolerance(Point3d point, double tolerance)
  {
    if (gsaNodeIndex == null)
      gsaNodeIndex = new PointIndex(this, true, tolerance);
    int index = gsaNodeIndex.FindIndex(point, tolerance);
    if (index < 1)
      return null;
    return GsaNodes[index];
  }

  /// <summary>
  /// Same find-then-create pattern as FindOrCreateNode, applied to Nodes and the StructNode point
  /// index.
  /// </summary>
  internal StructNode FindOrCreateStructNode(Point3d point)
  {
    StructNode node = FindStructNode(point);
    if (node == null)
    {
      node = new StructNode(Nodes.NextIndex(1), point);
      AddStructNode(node);
    }
    return node;
  }

  /// <summary>
  /// A negative tolerance always creates. Otherwise it searches the StructNode index, which is
  /// built lazily, with the given tolerance, and on a miss it takes an id from NextIndex of the
  /// running index.
  /// </summary>
  internal StructNode FindOrCreateStructNodeWithTolerance(Point3d point, ref int index, double tolerance, out bool created)
  {
    if (tolerance < 0)
    {
      created = true;
      return CreateStructNode(point, ref index);
    }
    if (structNodeIndex == null)
      structNodeIndex = new PointIndex(this, false);
    int found = structNodeIndex.FindIndex(point, tolerance);
    StructNode node = found < 1 ? null : Nodes[found];
    created = false;
    if (node == null)
    {
      created = true;
      index = Nodes.NextIndex(index);
      node = new StructNode(index, point);
      index = Nodes.NextIndex(index);
      AddStructNode(node);
    }
    return node;
  }

  /// <summary>
  /// Unlike FindNode, this searches with the index's own Tolerance rather than NodeTolerance, so
  /// SetTolerance on that index changes what matches here.
  /// </summary>
  internal StructNode FindStructNode(Point3d point)
  {
    if (structNodeIndex == null)
      structNodeIndex = new PointIndex(this, false);
    int index = structNodeIndex.FindIndex(point, structNodeIndex.Tolerance);
    if (index < 1)
      return null;
    return Nodes[index];
  }

  /// <summary>
  /// Mirrors CreateNode for StructNodes: index ends one past the id that NextIndex picks.
  /// </summary>
  internal StructNode CreateStructNode(Point3d point, ref int index)
  {
    index = Nodes.NextIndex(index);
    StructNode node = new StructNode(index++, point);
    AddStructNode(node);
    return node;
  }

  /// <summary>
  /// Finds or builds a section property from a name or IFC profile plus a material. A missing
  /// material falls back to one shared default material. An existing section is reused when its
  /// name matches case-insensitively and its material id matches. Otherwise it creates a section,
  /// fills its definition text and properties, and reads up to six section constants from a named
  /// profile property set.
  /// </summary>
  internal StructPropSec CreateSection(string name, ZenviNia.Ifc.IfcProfileDef profile, ZenviNia.Ifc.IfcMaterial material, Guid guid)
  {
    // With no profile the properties are parsed from the name, and the result may be null, which
    // the definition step below handles.
    StructBaseProperties properties = profile == null ? StructBaseProperties.Parse(name) : StructBaseProperties.FromProfile(profile);
    // The profile name is used only when name is empty and a profile exists. When profile is null,
    // name must not be null, because Replace is called on the result.
    string sectionName = string.IsNullOrEmpty(name) && profile != null ? profile.Name : name;
    // Removes every occurrence of one fixed substring from the name.
    sectionName = sectionName.Replace(EncodedStringTable.GetString(6669), "");
    if (string.IsNullOrEmpty(sectionName))
    {
      // An empty name gets a generated one: a fixed prefix plus the next free section index, or a
      // fixed prefix plus the profile's StepId.
      sectionName = profile == null
        ? EncodedStringTable.GetString(6676) + SectionProperties.NextIndex(1).ToString()
        : EncodedStringTable.GetString(6687) + profile.StepId.ToString();
    }

    StructMaterial structMaterial;
    // With no material, a default material is looked up by a fixed name. It is created once,
    // elastic isotropic with all constants zero, so later calls reuse it.
    if (material == null)
    {
      string materialName = EncodedStringTable.GetString(6700);
      structMaterial = Materials.getByName(materialName);
      if (structMaterial == null)
      {
        structMaterial = new StructMaterialElasticIso(Materials.NextIndex(1), EncodedStringTable.GetString(6700), 0, 0, 0, 0, 0, 0);
        Materials.Add(structMaterial);
      }
    }
    else
      structMaterial = material.mStructMaterial;

    // Linear scan over ids 1 to Last inclusive, with empty ids skipped. For example, an existing
    // "IPE200" on material 3 is returned for "ipe200" on material 3, while material 4 creates a
    // new section.
    int count = SectionProperties.Last + 1;
    for (int i = 1; i < count; i++)
    {
      GSASectionProperty existing = SectionProperties[i];
      if (existing != null && string.Compare(existing.Name, sectionName, true) == 0 && existing.mMatIndex == structMaterial.objectId)
        return existing;
    }

    int sectionIndex = SectionProperties.NextIndex(1);
    // Uses the parsed properties' text, or a fixed text when parsing gave null.
    string definition = properties == null ? EncodedStringTable.GetString(6692) : properties.ToString();
    GSASectionProperty section = new GSASectionProperty(sectionIndex, sectionName, structMaterial, definition, StructPropSec.TYPE.NA, 0);
    // The lower-case ASCII form of the name (the profile name when there is a profile) is looked
    // up through NodeLoads.Translate. A result that differs from the input, compared
    // case-insensitively, becomes the definition text.
    string asciiName = ZenviNia.ggBasic.ASCII((profile == null ? sectionName : profile.Name).ToLower());
    string resolvedName = AnalysisModel.NodeLoads.Translate(asciiName);
    if (string.Compare(resolvedName, asciiName, true) != 0)
    {
      section.DefinitionText = resolvedName;
    }
    else if (properties != null && properties.GetType() == typeof(StructBaseProperties))
    {
      section.DefinitionText = EncodedStringTable.GetString(6692);
      section.mIsExplicit = true;
    }
    section.mMatIndex = structMaterial.objectId;
    section.SectionProperties = properties;
    section.DefinitionParseable = false;

    // When a property set whose name matches case-insensitively exists, each constant present as a
    // single value overwrites the value taken from the profile. Values parse with the invariant
    // culture, so "0.5" reads the same in any locale. A non-numeric value throws FormatException
    // out of this method.
    if (profile != null)
    {
      ZenviNia.Ifc.IfcProfileProperties profileProperties = profile.HasProperties
        .FirstOrDefault(p => string.Compare(p.Name, EncodedStringTable.GetString(6959), true) == 0);
      if (profileProperties != null)
      {
        ZenviNia.Ifc.IfcPropertySingleValue value = profileProperties[EncodedStringTable.GetString(6707)] as ZenviNia.Ifc.IfcPropertySingleValue;
        if (value != null)
          section.SectionProperties.A = Convert.ToDouble(value.NominalValue.ValueString, CultureInfo.InvariantCulture);
        value = profileProperties[EncodedStringTable.GetString(6751)] as ZenviNia.Ifc.IfcPropertySingleValue;
        if (value != null)
          section.SectionProperties.Asy = Convert.ToDouble(value.NominalValue.ValueString, CultureInfo.InvariantCulture);
        value = profileProperties[EncodedStringTable.GetString(6760)] as ZenviNia.Ifc.IfcPropertySingleValue;
        if (value != null)
          section.SectionProperties.Asz = Convert.ToDouble(value.NominalValue.ValueString, CultureInfo.InvariantCulture);
        value = profileProperties[EncodedStringTable.GetString(6781)] as ZenviNia.Ifc.IfcPropertySingleValue;
        if (value != null)
          section.SectionProperties.Iyy = Convert.ToDouble(value.NominalValue.ValueString, CultureInfo.InvariantCulture);
        value = profileProperties[EncodedStringTable.GetString(29492)] as ZenviNia.Ifc.IfcPropertySingleValue;
        if (value != null)
          section.SectionProperties.Izz = Convert.ToDouble(value.NominalValue.ValueString, CultureInfo.InvariantCulture);
        value = profileProperties[EncodedStringTable.GetString(29522)] as ZenviNia.Ifc.IfcPropertySingleValue;
        if (value != null)
          section.SectionProperties.It = Convert.ToDouble(value.NominalValue.ValueString, CultureInfo.InvariantCulture);
      }
    }

    // A Guid is applied only when non-empty; otherwise the section keeps whatever its constructor
    // gave it.
    if (guid != Guid.Empty)
      section.Guid = guid;
    // Once the section is added, a later call with the same name and material finds it in the scan
    // above and reuses it.
    SectionProperties.Add(section);
    return section;
  }

  /// <summary>
  /// Returns false for null and adds nothing. Each node id that resolves to a GSANode gets a
  /// back-reference through AttachLine before the line joins Lines, and ids without a node are
  /// skipped.
  /// </summary>
  internal bool AddLine(LineMember line)
  {
    if (line == null)
      return false;
    if (line.NodeIndices != null)
    {
      int upper = line.NodeIndices.GetUpperBound(0);
      for (int i = 0; i <= upper; i++)
      {
        GSANode node = GsaNodes[line.NodeIndices[i]];
        if (node != null)
          node.AttachLine(line);
      }
    }
    return Lines.Add(line);
  }

  /// <summary>
  /// Attaches the member's id to its GSANodes through AttachElement, the same call AddElement uses.
  /// The orientation node, when its id is above 0, records the id only once.
  /// </summary>
  internal bool AddMember(StructMember member)
  {
    if (member == null)
      return false;
    if (member.NodeIndices != null)
    {
      int upper = member.NodeIndices.GetUpperBound(0);
      for (int i = 0; i <= upper; i++)
      {
        GSANode node = GsaNodes[member.NodeIndices[i]];
        if (node != null)
          node.AttachElement(member.objectId);
      }
    }
    int orientationNode = member.OrientationNode;
    if (orientationNode > 0)
    {
      GSANode node = GsaNodes[orientationNode];
      if (node != null && !node.OrientationElements.Contains(member.objectId))
        node.OrientationElements.Add(member.objectId);
    }
    return Members.Add(member);
  }

  /// <summary>
  /// Same steps as AddMember, but for elements stored in Elements. The Contains check keeps
  /// repeated adds from listing an element twice on its orientation node.
  /// </summary>
  internal bool AddElement(GSAElement element)
  {
    if (element == null)
      return false;
    if (element.NodeIndices != null)
    {
      int upper = element.NodeIndices.GetUpperBound(0);
      for (int i = 0; i <= upper; i++)
      {
        GSANode node = GsaNodes[element.NodeIndices[i]];
        if (node != null)
          node.AttachElement(element.objectId);
      }
    }
    int orientationNode = element.OrientationNode;
    if (orientationNode > 0)
    {
      GSANode node = GsaNodes[orientationNode];
      if (node != null && !node.OrientationElements.Contains(element.objectId))
        node.OrientationElements.Add(element.objectId);
    }
    return Elements.Add(element);
  }

  /// <summary>
  /// node must not be null. When a node with the same id exists, the new one inherits its
  /// orientation elements, connected elements and lines. The old node is taken out of the point
  /// index before the new one goes in, so the index never keeps the old position. The insert uses
  /// the index's own Tolerance.
  /// </summary>
  internal bool AddNode(GSANode node)
  {
    if (gsaNodeIndex == null)
      gsaNodeIndex = new PointIndex(this, true);
    GSANode existing = GsaNodes[node.objectId];
    if (existing != null)
    {
      node.OrientationElements.AddRange(existing.OrientationElements);
      node.ConnectedElements.AddRange(existing.ConnectedElements);
      foreach (LineMember line in existing.ConnectedLines)
      {
        node.ConnectedLines.Add(line);
      }
      gsaNodeIndex.Remove(existing);
    }
    node.analysisModel = AnalysisModel;
    gsaNodeIndex.Insert(node, gsaNodeIndex.Tolerance);
    return GsaNodes.Add(node);
  }

  /// <summary>
  /// Same replacement logic as AddNode, applied to Nodes and the StructNode index, without setting
  /// analysisModel.
  /// </summary>
  internal bool AddStructNode(StructNode node)
  {
    if (structNodeIndex == null)
      structNodeIndex = new PointIndex(this, false);
    StructNode existing = Nodes[node.objectId];
    if (existing != null)
    {
      node.OrientationElements.AddRange(existing.OrientationElements);
      node.ConnectedElements.AddRange(existing.ConnectedElements);
      foreach (LineMember line in existing.ConnectedLines)
      {
        node.ConnectedLines.Add(line);
      }
      structNodeIndex.Remove(existing);
    }
    structNodeIndex.Insert(node, structNodeIndex.Tolerance);
    return Nodes.Add(node);
  }

  /// <summary>
  /// The GSANode index must already exist, since it is used without a null check. The node leaves
  /// the point index before RemoveById is called with the flag.
  /// </summary>
  internal bool SetNodeFlag(GSANode node, bool flag)
  {
    gsaNodeIndex.Remove(node);
    GsaNodes.RemoveById(node.objectId, flag);
    return true;
  }

  /// <summary>
  /// Returns false when no node has that id; otherwise it follows the same two steps as
  /// SetNodeFlag.
  /// </summary>
  internal bool SetNodeFlagById(int id, bool flag)
  {
    GSANode node = GsaNodes[id];
    if (node == null)
      return false;
    gsaNodeIndex.Remove(node);
    GsaNodes.RemoveById(node.objectId, flag);
    return true;
  }

  /// <summary>
  /// Mirrors SetNodeFlag for StructNodes. The StructNode index must already exist.
  /// </summary>
  internal bool SetStructNodeFlag(StructNode node, bool flag)
  {
    structNodeIndex.Remove(node);
    Nodes.RemoveById(node.objectId, flag);
    return true;
  }

  /// <summary>
  /// Returns false when no StructNode has that id.
  /// </summary>
  internal bool SetStructNodeFlagById(int id, bool flag)
  {
    StructNode node = Nodes[id];
    if (node == null)
      return false;
    structNodeIndex.Remove(node);
    Nodes.RemoveById(node.objectId, flag);
    return true;
  }

  /// <summary>
  /// Returns false until this instance's GSANode index exists. The new tolerance is written to the
  /// indexes of AnalysisModel.Analysis, and affects later inserts there and FindStructNode
  /// searches.
  /// </summary>
  internal bool SetTolerance(double tolerance)
  {
    if (gsaNodeIndex == null)
      return false;
    AnalysisModel.Analysis.gsaNodeIndex.Tolerance = tolerance;
    if (structNodeIndex != null)
      AnalysisModel.Analysis.structNodeIndex.Tolerance = tolerance;
    return true;
  }

  /// <summary>
  /// Each call lowers ReferenceCount by one. The node is removed only when it has no connected
  /// elements, orientation elements or lines and the count is at most 0. For example, a count of 1
  /// with no links drops to 0 and the node is removed, while a count of 2 leaves it.
  /// </summary>
  internal void RemoveNodeIfUnused(GSANode node)
  {
    if (node == null)
      return;
    node.ReferenceCount = node.ReferenceCount - 1;
    if (node.ConnectedElements.Count == 0 && node.OrientationElements.Count == 0 && node.ConnectedLines.Count == 0 && node.ReferenceCount <= 0)
      SetNodeFlag(node, false);
  }

  /// <summary>
  /// Node ids are copied before DeleteLine detaches the line from its nodes. A missing line id
  /// leaves the list empty, so nothing changes. For example, a node at count 1 drops to 0 here, and
  /// RemoveNodeIfUnused lowers it to -1 before it checks the node's links.
  /// </summary>
  public void RemoveLine(int id)
  {
    LineMember line = Lines[id];
    List<int> nodeIds = new List<int>();
    if (line != null)
    {
      if (line.NodeIndices != null)
        nodeIds.AddRange(line.NodeIndices);
      DeleteLine(line, false);
    }
    for (int i = 0; i < nodeIds.Count; i++)
    {
      GSANode node = GsaNodes[nodeIds[i]];
      if (node == null)
        continue;
      node.ReferenceCount--;
      if (node.ReferenceCount <= 0)
        RemoveNodeIfUnused(node);
    }
  }

  /// <summary>
  /// line must not be null. Nodes are detached first, even when RemoveById then finds nothing and
  /// the method returns false.
  /// </summary>
  internal bool DeleteLine(LineMember line, bool flag)
  {
    if (line.NodeIndices != null)
    {
      int upper = line.NodeIndices.GetUpperBound(0);
      for (int i = 0; i <= upper; i++)
      {
        GSANode node = GsaNodes[line.NodeIndices[i]];
        if (node != null)
          node.DetachLine(line);
      }
    }
    if (Lines.RemoveById(line.objectId, flag) == null)
      return false;
    return true;
  }

  /// <summary>
  /// Scans ids from Last down to 1, so the highest matching id wins. The third node must match
  /// exactly, and the first two may come in either order: nodes [4,7,0] match (4,7,0) and (7,4,0).
  /// Every non-null line must have at least three node indices.
  /// </summary>
  internal LineMember FindLine(StructLine.LINETYPE type, int node1, int node2, int node3)
  {
    int index = Lines.Last;
    while (index > 0)
    {
      StructLine line = Lines[index];
      if (line != null && Lines[index].LineType == type && line.NodeIndices[2] == node3
        && (line.NodeIndices[0] == node1 && line.NodeIndices[1] == node2 || line.NodeIndices[0] == node2 && line.NodeIndices[1] == node1))
        break;
      index--;
    }
    if (index < 1)
      return null;
    return Lines[index];
  }

  internal void setScaleText(double scale)
  {
    ScaleText = scale;
  }

  /// <summary>
  /// The grid plane is always added. Only when it has a non-zero axis index and the axis resolves
  /// does it also become a named construction plane under the plane's name. The origin is scaled to
  /// CAD units and the axis directions are kept, and this branch needs an active document.
  /// </summary>
  internal bool AddGridPlane(StructGridPlane gridPlane)
  {
    GridPlanes.Add(gridPlane);
    if (gridPlane.AxisIndex != 0)
    {
      StructAxis axis = gridPlane.Axis;
      if (axis != null)
      {
        Plane plane = axis.axisPlane;
        RhinoDoc.ActiveDoc.NamedConstructionPlanes.Add(gridPlane.objectName, new Plane(plane.Origin * ZenviNia.SolviFen.SolviFen.mScaleToCAD, plane.XAxis, plane.YAxis));
      }
    }
    return true;
  }

  /// <summary>
  /// Searches GsaNodes and then Elements, ids 1 to Last, and returns the first object whose Guid
  /// matches. A node therefore wins over an element, and other collections are not searched.
  /// </summary>
  internal StructObj FindElementByGuid(Guid guid)
  {
    int last = GsaNodes.Last;
    for (int i = 1; i <= last; i++)
    {
      StructNode node = GsaNodes[i];
      if (node != null && node.Guid == guid)
        return node;
    }
    last = Elements.Last;
    for (int i = 1; i <= last; i++)
    {
      StructElem element = Elements[i];
      if (element != null && element.Guid == guid)
        return element;
    }
    return null;
  }

  /// <summary>
  /// Returns false when the document has no object with the Guid; otherwise it deletes it quietly,
  /// with no message when the delete fails.
  /// </summary>
  internal bool DeleteRhinoObject(RhinoDoc doc, Guid guid)
  {
    Rhino.DocObjects.RhinoObject rhinoObject = doc.Objects.Find(guid);
    if (rhinoObject == null)
      return false;
    doc.Objects.Delete(guid, true);
    return false;
  }

  /// <summary>
  /// Plane is a struct, so the transform to CAD space changes only this local copy and leaves the
  /// axis's own plane as it is. It needs an active document.
  /// </summary>
  internal bool AddAxis(StructAxis axis)
  {
    Axes.Add(axis);
    Plane plane = axis.axisPlane;
    plane.Transform(ZenviNia.SolviFen.SolviFen.mXformToCAD);
    RhinoDoc.ActiveDoc.NamedConstructionPlanes.Add(axis.Name, plane);
    return true;
  }

  /// <summary>
  /// Nodes are detached before removal, and they stay detached even when the element was not in
  /// Elements and false is returned.
  /// </summary>
  internal bool DeleteElement(GSAElement element, bool flag)
  {
    DetachElementFromNodes(element, flag);
    if (Elements.RemoveById(element.objectId, flag) == null)
      return false;
    return true;
  }

  /// <summary>
  /// Follows the same detach-then-remove steps as DeleteElement.
  /// </summary>
  internal bool RemoveElement(GSAElement element, bool flag)
  {
    DetachElementFromNodes(element, flag);
    if (Elements.RemoveById(element.objectId, flag) == null)
      return false;
    return true;
  }

  /// <summary>
  /// A null element does nothing. Each connected node drops the element's id, and the orientation
  /// node, when its id is above 0, drops it from its orientation list.
  /// </summary>
  private void DetachElementFromNodes(StructElem element, bool flag)
  {
    if (element == null)
      return;
    if (element.NodeIndices != null)
    {
      int upper = element.NodeIndices.GetUpperBound(0);
      for (int i = 0; i <= upper; i++)
      {
        GSANode node = GsaNodes[element.NodeIndices[i]];
        if (node != null)
          node.DetachElement(element.objectId);
      }
    }
    if (element.OrientationNode > 0)
    {
      GSANode node = GsaNodes[element.OrientationNode];
      if (node != null)
        node.OrientationElements.Remove(element.objectId);
    }
  }

  /// <summary>
  /// The list is added to AnalysisModel.Analysis.ListStore before the null check. Only a non-null
  /// list whose layer name contains a fixed marker, with an active document, leads to findLayer
  /// with the list layer colour.
  /// </summary>
  internal bool AddList(GSAList list)
  {
    AnalysisModel.Analysis.ListStore.Add(list);
    if (list != null)
    {
      string layerName = list.GetLayerName();
      if (layerName.Contains(EncodedStringTable.GetString(29874)))
      {
        RhinoDoc doc = RhinoDoc.ActiveDoc;
        if (doc != null)
          ZenviNia.SolviFen.SolviFen.findLayer(doc, layerName, StructureModel.Defaults.ListLayerColour, true);
      }
    }
    return true;
  }

  /// <summary>
  /// Looks for the linear element, other than excludeId, that continues from nodeId at point
  /// closest to direction. It only accepts an angle under 45 degrees, and reversed reports whether
  /// the element runs toward the node. For example, direction (1,0,0) and tangent (0.8,0.6,0) give
  /// acos 0.8, about 36.9 degrees, so the element is a candidate. reversed stays as the caller set
  /// it when nothing matches, and an active document is needed.
  /// </summary>
  internal StructElem FindCollinearMember(Vector3d direction, Point3d point, int excludeId, int nodeId, ref bool reversed)
  {
    StructElem result = null;
    double bestAngle = ZenviNia.ggBasic.DEGREES_TO_RADIANS * 45;
    direction.Unitize();
    double tolerance = RhinoDoc.ActiveDoc.ModelAbsoluteTolerance;
    int last = Elements.Last;
    for (int i = 1; i <= last; i++)
    {
      StructElem element = Elements[i];
      if (element == null || !element.IsLinear() || element.objectId == excludeId)
        continue;
      Curve curve = element.CentreLine;
      if (element.NodeIndices[0] == nodeId)
      {
        Point3d start = curve.PointAtStart;
        if (start.DistanceTo(point) < StructureModel.DocOptions.dNodeTol)
        {
          Vector3d tangent = curve.TangentAtStart;
          tangent.Unitize();
          Vector3d difference = tangent - direction;
          // A difference within the document tolerance counts as an exact match: the angle becomes
          // 0 without comparison, so a later exact match replaces an earlier one.
          if (difference.IsTiny(tolerance))
          {
            bestAngle = 0;
            reversed = false;
            result = element;
            continue;
          }
          // A dot product a hair above 1 makes Acos return NaN, and NaN never passes the less-than
          // test, so such an element is not chosen here.
          double angle = Math.Acos(Vector3d.Multiply(direction, tangent));
          if (angle < bestAngle)
          {
            bestAngle = angle;
            reversed = false;
            result = element;
          }
        }
      }
      // Only elements whose second node is nodeId, with their end within the node tolerance of
      // point, go on to the reversed test.
      if (element.NodeIndices[1] != nodeId)
        continue;
      Point3d end = curve.PointAtEnd;
      if (!(end.DistanceTo(point) < StructureModel.DocOptions.dNodeTol))
        continue;
      // For a linear element the chord from end to start points the same way as its reversed
      // tangent, so the chord stands in for it.
      Vector3d backward = curve.PointAtStart - curve.PointAtEnd;
      backward.Unitize();
      if ((backward - direction).IsTiny(tolerance))
      {
        bestAngle = 0;
        reversed = true;
        result = element;
        continue;
      }
      double endAngle = Math.Acos(Vector3d.Multiply(direction, backward) / direction.Length / backward.Length);
      if (endAngle < bestAngle)
      {
        bestAngle = endAngle;
        reversed = true;
        result = element;
      }
    }
    return result;
  }

  /// <summary>
  /// Clears and rebuilds the three name lists. Each starts with an empty entry, so position 0 is a
  /// blank choice. Stages follow id order with empty ids skipped, and list names keep ListStore's
  /// order.
  /// </summary>
  internal void RefreshLists()
  {
    NodeListNames.Clear();
    ElementListNames.Clear();
    StageNames.Clear();
    string[] nodeLists = ListStore.GetNames(StructListType.NODE);
    string[] elementLists = ListStore.GetNames(StructListType.ELEMENT);
    int count = Stages.Last;
    StageNames.Add("");
    for (int i = 1; i <= count; i++)
    {
      StructStage stage = Stages[i];
      if (stage != null)
        StageNames.Add(stage.objectName);
    }
    count = nodeLists.Length;
    NodeListNames.Add("");
    for (int i = 0; i < count; i++)
    {
      NodeListNames.Add(nodeLists[i]);
    }
    count = elementLists.Length;
    ElementListNames.Add("");
    for (int i = 0; i < count; i++)
    {
      ElementListNames.Add(elementLists[i]);
    }
  }
}
