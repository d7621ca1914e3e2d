/*
 * Represents IFC material definitions: plain materials, layers and layer sets, profiles and
 * profile sets, usages of those sets, and property sets attached to materials. Every kind reports
 * a primary material by following the first layer or profile down to an IfcMaterial, and lazily
 * creates its own material-association relation. Each class writes a STEP argument string and
 * parses the same fields back in order; attributes added in IFC4 are written and read only for
 * that release and later, and attributes not modelled are written as "$" and skipped on read.
 * IfcMaterial also bridges to the structural analysis model, reading measure properties by name to
 * reuse or build an elastic isotropic material and writing mechanical values as new property sets.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
    /// <summary>Anything that can be an object's material (a material, a layer or profile set, their usages).</summary>
    public interface IfcMaterialSelect
    {
        /// <summary>The material that stands for the whole (the first layer's or profile's material).</summary>
        IfcMaterial PrimaryMaterial();
        /// <summary>The relation associating this material with objects (created on first use).</summary>
        IfcRelAssociatesMaterial Associates { get; }
    }
    /// <summary>IfcMaterialDefinition: the association to objects (inverse).</summary>
    [Serializable]
    public abstract class IfcMaterialDefinition : BaseClassIfc, IfcMaterialSelect
    {
        /// <summary>
        /// Created only on the first read of Associates, so a definition that is never associated
        /// gets no relation entity.
        /// </summary>
        internal IfcRelAssociatesMaterial mAssociates = null;
        /// <summary>
        /// Filled by IfcMaterialProperties when it is constructed or parsed, through AddUnique so
        /// one property set is listed once.
        /// </summary>
        internal SET<IfcMaterialProperties> mHasProperties = new SET<IfcMaterialProperties>();
        public IfcRelAssociatesMaterial Associates
        {
            get
            {
                // Repeated reads return the same relation instead of making a new one each time.
                if (mAssociates == null)
                    mAssociates = new IfcRelAssociatesMaterial(this);
                return mAssociates;
            }
        }
        protected IfcMaterialDefinition() : base() { }
        protected IfcMaterialDefinition(DatabaseIfc db) : base(db) { }
        public abstract IfcMaterial PrimaryMaterial();
    }
    /// <summary>IfcMaterial: Name, Description, Category.</summary>
    [Serializable]
    public class IfcMaterial : IfcMaterialDefinition
    {
        internal string mName = "", mDescription = "", mCategory = "";
        /// <summary>The analysis model's material this IFC material was made from or converted to.</summary>
        internal ZenviNia.Structure.StructMaterial mStructMaterial = null;
        public string Name { get { return mName; } set { mName = value ?? ""; } }
        public string Description { get { return mDescription; } set { mDescription = value ?? ""; } }
        public string Category { get { return mCategory; } set { mCategory = value ?? ""; } }
        internal IfcMaterial() : base() { }
        /// <summary>
        /// Copies the three strings and the analysis-material link into db; property sets and the
        /// association are not copied.
        /// </summary>
        internal IfcMaterial(DatabaseIfc db, IfcMaterial m) : base(db)
        {
            mName = m.mName;
            mDescription = m.mDescription;
            mCategory = m.mCategory;
            mStructMaterial = m.mStructMaterial;
        }
        public IfcMaterial(DatabaseIfc db, string name) : base(db) { Name = name; }
        public override IfcMaterial PrimaryMaterial() { return this; }
        /// <summary>The value of a measure property in the material's property sets (0 when missing).</summary>
        internal double PropertyValue(string name)
        {
            foreach (IfcMaterialProperties properties in mHasProperties)
            {
                // Names match case-insensitively and only the first property of that name in each
                // set is tried; if it is not a single value holding a measure, the search moves on
                // to the next set.
                IfcPropertySingleValue value = properties.mProperties.FirstOrDefault(x => string.Compare(x.Name, name, true) == 0) as IfcPropertySingleValue;
                IfcMeasureValue measure = value == null ? null : value.NominalValue as IfcMeasureValue;
                if (measure != null)
                    return measure.Measure;
            }
            // Returning 0 for a missing property means a stored value of 0 and an absent one look
            // the same to callers.
            return 0;
        }
        /// <summary>
        /// The analysis model's material for this one: the one already linked, else the model's
        /// material of the same name, else a new isotropic elastic material from the mechanical
        /// properties.
        /// </summary>
        internal ZenviNia.Structure.StructMaterial GetOrAddStructMaterial(StructureModelData data)
        {
            // Once linked, later calls return the cached material without looking the name up
            // again.
            if (mStructMaterial != null)
                return mStructMaterial;
            // Matching is by name only, so two IFC materials with the same name share one analysis
            // material.
            ZenviNia.Structure.StructMaterial existing = data.Materials.getByName(mName);
            if (existing == null)
            {
                // Each mechanical value comes from PropertyValue, so any property not found enters
                // the new material as 0.
                existing = new ZenviNia.Structure.StructMaterialElasticIso(data.Materials.NextIndex(1), mName, PropertyValue("YoungModulus"), PropertyValue("PoissonRatio"), PropertyValue("ShearModulus"), PropertyValue("MassDensity"), PropertyValue("ThermalExpansionCoefficient"), 0);
                data.Materials.Add(existing);
            }
            // The link is cached whether the material was found or newly created.
            mStructMaterial = existing;
            return existing;
        }
        /// <summary>
        /// Adds the material's Pset_MaterialMechanical (values other than 0) and, for a density
        /// other than 0, its Pset_MaterialCommon mass density; the new entities' ids go to entities.
        /// </summary>
        internal void SetMechanical(double dynamicViscosity, double youngModulus, double shearModulus, double poissonRatio, double thermalExpansion, double massDensity, List<int> entities)
        {
            // The mechanical set is created and its id recorded even when all five values are 0,
            // in which case it ends up with no properties.
            IfcMaterialProperties mechanical = new IfcMaterialProperties("Pset_MaterialMechanical", this);
            entities.Add(mechanical.StepId);
            // SetMeasure drops zero values, so with dynamicViscosity 0 and poissonRatio 0.3 only
            // PoissonRatio is added among these two.
            mechanical.SetMeasure("DynamicViscosity", dynamicViscosity, "IFCDYNAMICVISCOSITYMEASURE", entities);
            mechanical.SetMeasure("YoungModulus", youngModulus, "IFCMODULUSOFELASTICITYMEASURE", entities);
            mechanical.SetMeasure("ShearModulus", shearModulus, "IFCMODULUSOFELASTICITYMEASURE", entities);
            mechanical.SetMeasure("PoissonRatio", poissonRatio, "IFCPOSITIVERATIOMEASURE", entities);
            mechanical.SetMeasure("ThermalExpansionCoefficient", thermalExpansion, "IFCTHERMALEXPANSIONCOEFFICIENTMEASURE", entities);
            // The common set is created only for a non-zero density, so no empty
            // Pset_MaterialCommon is produced.
            if (massDensity != 0)
            {
                IfcMaterialProperties common = new IfcMaterialProperties("Pset_MaterialCommon", this);
                entities.Add(common.StepId);
                common.SetMeasure("MassDensity", massDensity, "IFCMASSDENSITYMEASURE", entities);
            }
        }
        protected override string BuildStringSTEP(ReleaseVersion release)
        {
            // An empty name is written as an explicit empty quoted string; description and
            // category exist only from IFC4.
            return (mName.Length == 0 ? "''" : S(mName)) + (release < ReleaseVersion.IFC4 ? "" : "," + S(mDescription) + "," + S(mCategory));
        }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            mName = pString(str, ref pos, len);
            if (release >= ReleaseVersion.IFC4)
            {
                mDescription = pString(str, ref pos, len);
                mCategory = pString(str, ref pos, len);
            }
        }
    }
    /// <summary>IfcMaterialLayer: Material, LayerThickness, IsVentilated, Name, Description, Category, Priority.</summary>
    [Serializable]
    public class IfcMaterialLayer : IfcMaterialDefinition
    {
        internal IfcMaterial mMaterial = null;
        internal double mLayerThickness = 0;
        internal string mName = "", mDescription = "", mCategory = "";
        public IfcMaterial Material { get { return mMaterial; } set { mMaterial = value; } }
        public double LayerThickness { get { return mLayerThickness; } set { mLayerThickness = value; } }
        public string Name { get { return mName; } set { mName = value ?? ""; } }
        internal IfcMaterialLayer() : base() { }
        public IfcMaterialLayer(IfcMaterial material, double thickness, string name) : base(material.Database)
        {
            mMaterial = material;
            mLayerThickness = thickness;
            Name = name;
        }
        public override IfcMaterial PrimaryMaterial() { return mMaterial; }
        protected override string BuildStringSTEP(ReleaseVersion release)
        {
            // The third attribute is always written as "$"; IFC4 adds name, description and
            // category, then a final "$".
            return L(mMaterial) + "," + ParserSTEP.DoubleToString(mLayerThickness) + ",$" + (release < ReleaseVersion.IFC4 ? "" : "," + S(mName) + "," + S(mDescription) + "," + S(mCategory) + ",$");
        }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            mMaterial = pLink<IfcMaterial>(str, ref pos, len, dictionary);
            mLayerThickness = pDouble(str, ref pos, len);
            // The third attribute's value is skipped and not kept, so writing the layer back gives
            // "$" there.
            pSkip(str, ref pos, len);
            if (release >= ReleaseVersion.IFC4)
            {
                mName = pString(str, ref pos, len);
                mDescription = pString(str, ref pos, len);
                mCategory = pString(str, ref pos, len);
                // The last IFC4 attribute is skipped and not kept, matching the "$" written for
                // it.
                pSkip(str, ref pos, len);
            }
        }
    }
    /// <summary>IfcMaterialLayerSet: MaterialLayers, LayerSetName, Description.</summary>
    [Serializable]
    public class IfcMaterialLayerSet : IfcMaterialDefinition
    {
        internal LIST<IfcMaterialLayer> mMaterialLayers = new LIST<IfcMaterialLayer>();
        internal string mLayerSetName = "", mDescription = "";
        /// <summary>The analysis model's 2D property this layer set was made from.</summary>
        internal ZenviNia.Structure.Props.Struct2DProp mProp = null;
        public LIST<IfcMaterialLayer> MaterialLayers { get { return mMaterialLayers; } }
        public string Name { get { return mLayerSetName; } set { mLayerSetName = value ?? ""; } }
        internal IfcMaterialLayerSet() : base() { }
        public IfcMaterialLayerSet(IfcMaterialLayer layer, string name) : base(layer.Database)
        {
            mMaterialLayers.Add(layer);
            Name = name;
        }
        /// <summary>
        /// The list must hold at least one layer, since the first layer's database is taken.
        /// </summary>
        public IfcMaterialLayerSet(List<IfcMaterialLayer> layers, string name) : base(layers[0].Database)
        {
            mMaterialLayers.AddRange(layers);
            Name = name;
        }
        /// <summary>
        /// Null when the set has no layers or the first layer has no material.
        /// </summary>
        public override IfcMaterial PrimaryMaterial() { IfcMaterialLayer layer = mMaterialLayers.FirstOrDefault(); return layer == null ? null : layer.Material; }
        /// <summary>The sum of the layers' thicknesses.</summary>
        internal double totalThickness() { return mMaterialLayers.Sum(x => x.LayerThickness); }
        /// <summary>The total thickness and the material of the thickest layer.</summary>
        internal void totalThickness(out double thickness, out IfcMaterial material)
        {
            thickness = totalThickness();
            // OrderByDescending keeps the original order for ties, so for layers 0.1 concrete, 0.2
            // insulation, 0.2 brick the total is 0.5 and the material is insulation.
            IfcMaterialLayer thickest = mMaterialLayers.OrderByDescending(x => x.LayerThickness).FirstOrDefault();
            material = thickest == null ? null : thickest.Material;
        }
        /// <summary>The total thickness (the slab offset below its reference surface).</summary>
        internal double TotalThickness { get { return totalThickness(); } }
        /// <summary>
        /// Description is appended only for IFC4 and later.
        /// </summary>
        protected override string BuildStringSTEP(ReleaseVersion release) { return LL(mMaterialLayers) + "," + S(mLayerSetName) + (release < ReleaseVersion.IFC4 ? "" : "," + S(mDescription)); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            mMaterialLayers.AddRange(pList<IfcMaterialLayer>(str, ref pos, len, dictionary));
            mLayerSetName = pString(str, ref pos, len);
            if (release >= ReleaseVersion.IFC4)
                mDescription = pString(str, ref pos, len);
        }
    }
    /// <summary>IfcMaterialUsageDefinition: the association to objects (inverse).</summary>
    [Serializable]
    public abstract class IfcMaterialUsageDefinition : BaseClassIfc, IfcMaterialSelect
    {
        internal IfcRelAssociatesMaterial mAssociates = null;
        public IfcRelAssociatesMaterial Associates
        {
            get
            {
                if (mAssociates == null)
                    mAssociates = new IfcRelAssociatesMaterial(this);
                return mAssociates;
            }
        }
        protected IfcMaterialUsageDefinition() : base() { }
        protected IfcMaterialUsageDefinition(DatabaseIfc db) : base(db) { }
        public abstract IfcMaterial PrimaryMaterial();
    }
    /// <summary>IfcMaterialLayerSetUsage: ForLayerSet, LayerSetDirection, DirectionSense, OffsetFromReferenceLine, ReferenceExtent.</summary>
    [Serializable]
    public class IfcMaterialLayerSetUsage : IfcMaterialUsageDefinition
    {
        internal IfcMaterialLayerSet mForLayerSet = null;
        /// <summary>
        /// These defaults are used by the parameterless constructor and passed to pEnum when
        /// parsing.
        /// </summary>
        internal IfcLayerSetDirectionEnum mLayerSetDirection = IfcLayerSetDirectionEnum.AXIS3;
        internal IfcDirectionSenseEnum mDirectionSense = IfcDirectionSenseEnum.POSITIVE;
        internal double mOffsetFromReferenceLine = 0;
        public IfcMaterialLayerSet ForLayerSet { get { return mForLayerSet; } }
        internal IfcMaterialLayerSetUsage() : base() { }
        public IfcMaterialLayerSetUsage(IfcMaterialLayerSet layerSet, IfcLayerSetDirectionEnum direction, IfcDirectionSenseEnum sense, double offset) : base(layerSet.Database)
        {
            mForLayerSet = layerSet;
            mLayerSetDirection = direction;
            mDirectionSense = sense;
            mOffsetFromReferenceLine = offset;
        }
        /// <summary>
        /// Follows the layer set to its first layer's material; null when no set is linked.
        /// </summary>
        public override IfcMaterial PrimaryMaterial() { return mForLayerSet == null ? null : mForLayerSet.PrimaryMaterial(); }
        /// <summary>
        /// Gives 0 when no layer set is linked.
        /// </summary>
        internal double totalThickness() { return mForLayerSet == null ? 0 : mForLayerSet.totalThickness(); }
        protected override string BuildStringSTEP(ReleaseVersion release)
        {
            // From IFC4 the trailing attribute is written as "$".
            return L(mForLayerSet) + "," + E(mLayerSetDirection) + "," + E(mDirectionSense) + "," + ParserSTEP.DoubleToString(mOffsetFromReferenceLine) + (release < ReleaseVersion.IFC4 ? "" : ",$");
        }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            mForLayerSet = pLink<IfcMaterialLayerSet>(str, ref pos, len, dictionary);
            mLayerSetDirection = pEnum(str, ref pos, len, IfcLayerSetDirectionEnum.AXIS3);
            mDirectionSense = pEnum(str, ref pos, len, IfcDirectionSenseEnum.POSITIVE);
            mOffsetFromReferenceLine = pDouble(str, ref pos, len);
            // The IFC4 trailing attribute is skipped and not kept.
            if (release >= ReleaseVersion.IFC4)
                pSkip(str, ref pos, len);
        }
    }
    /// <summary>IfcMaterialProfile: Name, Description, Material, Profile, Priority, Category.</summary>
    [Serializable]
    public class IfcMaterialProfile : IfcMaterialDefinition
    {
        internal string mName = "", mDescription = "", mCategory = "";
        internal IfcMaterial mMaterial = null;
        internal IfcProfileDef mProfile = null;
        public string Name { get { return mName; } set { mName = value ?? ""; } }
        public string Description { get { return mDescription; } set { mDescription = value ?? ""; } }
        public IfcMaterial Material { get { return mMaterial; } set { mMaterial = value; } }
        public IfcProfileDef Profile { get { return mProfile; } set { mProfile = value; } }
        internal IfcMaterialProfile() : base() { }
        public IfcMaterialProfile(DatabaseIfc db) : base(db) { }
        public override IfcMaterial PrimaryMaterial() { return mMaterial; }
        /// <summary>
        /// The fifth attribute is always "$" and the layout does not depend on the release.
        /// </summary>
        protected override string BuildStringSTEP(ReleaseVersion release) { return S(mName) + "," + S(mDescription) + "," + L(mMaterial) + "," + L(mProfile) + ",$," + S(mCategory); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            mName = pString(str, ref pos, len);
            mDescription = pString(str, ref pos, len);
            mMaterial = pLink<IfcMaterial>(str, ref pos, len, dictionary);
            mProfile = pLink<IfcProfileDef>(str, ref pos, len, dictionary);
            // The fifth attribute is skipped, so its value is not kept.
            pSkip(str, ref pos, len);
            mCategory = pString(str, ref pos, len);
        }
    }
    /// <summary>IfcMaterialProfileSet: Name, Description, MaterialProfiles, CompositeProfile.</summary>
    [Serializable]
    public class IfcMaterialProfileSet : IfcMaterialDefinition
    {
        internal string mName = "", mDescription = "";
        internal LIST<IfcMaterialProfile> mMaterialProfiles = new LIST<IfcMaterialProfile>();
        public string Name { get { return mName; } set { mName = value ?? ""; } }
        public LIST<IfcMaterialProfile> MaterialProfiles { get { return mMaterialProfiles; } }
        internal IfcMaterialProfileSet() : base() { }
        public IfcMaterialProfileSet(string name, IfcMaterialProfile profile) : base(profile.Database)
        {
            Name = name;
            mMaterialProfiles.Add(profile);
        }
        /// <summary>
        /// Null when the set has no profiles or the first profile has no material.
        /// </summary>
        public override IfcMaterial PrimaryMaterial() { IfcMaterialProfile p = mMaterialProfiles.FirstOrDefault(); return p == null ? null : p.Material; }
        /// <summary>
        /// The trailing attribute is always written as "$".
        /// </summary>
        protected override string BuildStringSTEP(ReleaseVersion release) { return S(mName) + "," + S(mDescription) + "," + LL(mMaterialProfiles) + ",$"; }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            mName = pString(str, ref pos, len);
            mDescription = pString(str, ref pos, len);
            mMaterialProfiles.AddRange(pList<IfcMaterialProfile>(str, ref pos, len, dictionary));
            // The trailing attribute is skipped and not kept.
            pSkip(str, ref pos, len);
        }
    }
    /// <summary>IfcMaterialProfileSetUsage: ForProfileSet, CardinalPoint, ReferenceExtent.</summary>
    [Serializable]
    public class IfcMaterialProfileSetUsage : IfcMaterialUsageDefinition
    {
        internal IfcMaterialProfileSet mForProfileSet = null;
        /// <summary>
        /// DEFAULT is written as "$" and is what parse falls back to.
        /// </summary>
        internal IfcCardinalPointReference mCardinalPoint = IfcCardinalPointReference.DEFAULT;
        public IfcMaterialProfileSet ForProfileSet { get { return mForProfileSet; } }
        public IfcCardinalPointReference CardinalPoint { get { return mCardinalPoint; } set { mCardinalPoint = value; } }
        internal IfcMaterialProfileSetUsage() : base() { }
        public IfcMaterialProfileSetUsage(IfcMaterialProfileSet profileSet, IfcCardinalPointReference cardinalPoint) : base(profileSet.Database)
        {
            mForProfileSet = profileSet;
            mCardinalPoint = cardinalPoint;
        }
        public override IfcMaterial PrimaryMaterial() { return mForProfileSet == null ? null : mForProfileSet.PrimaryMaterial(); }
        /// <summary>
        /// A cardinal point other than DEFAULT is written as its integer value, then "$" for the
        /// trailing attribute.
        /// </summary>
        protected override string BuildStringSTEP(ReleaseVersion release) { return L(mForProfileSet) + "," + (mCardinalPoint == IfcCardinalPointReference.DEFAULT ? "$" : ((int)mCardinalPoint).ToString()) + ",$"; }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            mForProfileSet = pLink<IfcMaterialProfileSet>(str, ref pos, len, dictionary);
            int cp = ParserSTEP.StripInt(str, ref pos, len);
            // An integer that is not a member of the enum becomes DEFAULT instead of an undefined
            // enum value.
            mCardinalPoint = Enum.IsDefined(typeof(IfcCardinalPointReference), cp) ? (IfcCardinalPointReference)cp : IfcCardinalPointReference.DEFAULT;
            pSkip(str, ref pos, len);
        }
    }
    /// <summary>IfcMaterialProperties (IfcExtendedProperties: Name, Description, Properties): Material.</summary>
    [Serializable]
    public class IfcMaterialProperties : BaseClassIfc
    {
        internal string mName = "", mDescription = "";
        internal SET<IfcProperty> mProperties = new SET<IfcProperty>();
        internal IfcMaterialDefinition mMaterial = null;
        public string Name { get { return mName; } }
        public SET<IfcProperty> Properties { get { return mProperties; } }
        internal IfcMaterialProperties() : base() { }
        /// <summary>
        /// Registers the set with its material, which lets PropertyValue find it; material must not
        /// be null.
        /// </summary>
        public IfcMaterialProperties(string name, IfcMaterialDefinition material) : base(material.Database)
        {
            mName = name ?? "";
            mMaterial = material;
            material.mHasProperties.AddUnique(this);
        }
        /// <summary>Adds a measure property unless the value is 0.</summary>
        internal void SetMeasure(string name, double value, string keyword, List<int> entities)
        {
            // Zero is never stored as a property, so a zero value cannot be told apart from a
            // missing one.
            if (value == 0)
                return;
            // The property's id goes to entities and the property joins this set.
            IfcPropertySingleValue property = new IfcPropertySingleValue(mDatabase, name, new IfcMeasureValue(value, keyword));
            entities.Add(property.StepId);
            mProperties.Add(property);
        }
        /// <summary>
        /// The material link is written last, after the name, description and property list.
        /// </summary>
        protected override string BuildStringSTEP(ReleaseVersion release) { return S(mName) + "," + S(mDescription) + "," + LL(mProperties) + "," + L(mMaterial); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            mName = pString(str, ref pos, len);
            mDescription = pString(str, ref pos, len);
            mProperties.AddRange(pList<IfcProperty>(str, ref pos, len, dictionary));
            mMaterial = pLink<IfcMaterialDefinition>(str, ref pos, len, dictionary);
            // Rebuilds the material's link back to this set; AddUnique keeps a set registered
            // twice from appearing twice.
            if (mMaterial != null)
                mMaterial.mHasProperties.AddUnique(this);
        }
    }
}
