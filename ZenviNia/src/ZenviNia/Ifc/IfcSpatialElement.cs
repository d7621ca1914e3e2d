/*
 * Models the spatial and physical side of an IFC building model: sites, buildings, storeys, built
 * elements such as slabs, beams and walls, and the type objects that elements share. Each class
 * writes its own attributes by appending to base.BuildStringSTEP, and reads them in parse after
 * calling base.parse, so both chains run from root to leaf in STEP attribute order. The two
 * methods must stay mirror images, or every later attribute of a record shifts by one.
 * Constructors that take a host link the new object into the model. A spatial element is
 * aggregated under its host, while an element is contained when its host is spatial and aggregated
 * otherwise. Some attributes are always written as $ and skipped on read.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;

using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
    /// <summary>IfcSpatialElement: LongName; holds products through IfcRelContainedInSpatialStructure.</summary>
    [Serializable]
    public abstract class IfcSpatialElement : IfcProduct
    {
        /// <summary>
        /// LongName is never null: the setter turns null into an empty string, which S writes as
        /// the attribute value.
        /// </summary>
        internal string mLongName = "";
        /// <summary>
        /// Holds the containment relationships that point at this element; AddElement puts every
        /// product into the first of them and creates one only when the set is empty.
        /// </summary>
        internal SET<IfcRelContainedInSpatialStructure> mContainsElements = new SET<IfcRelContainedInSpatialStructure>();
        internal SET<IfcRelServicesBuildings> mServicedBySystems = new SET<IfcRelServicesBuildings>();
        public string LongName { get { return mLongName; } set { mLongName = value ?? ""; } }

        protected IfcSpatialElement() : base() { }
        protected IfcSpatialElement(DatabaseIfc db) : base(db) { }
        /// <summary>A spatial element aggregated under host, placed relative to it when no placement is given.</summary>
        protected IfcSpatialElement(IfcObjectDefinition host, IfcObjectPlacement placement, IfcProductDefinitionShape shape) : base(host.Database)
        {
            IfcProduct hostProduct = host as IfcProduct;
            // With no explicit placement, the element sits at the origin of its host's placement.
            // A host that is not a product, such as a project, gives a placement with no parent.
            ObjectPlacement = placement ?? new IfcLocalPlacement(hostProduct == null ? null : hostProduct.ObjectPlacement, new IfcAxis2Placement3D(new IfcCartesianPoint(mDatabase, 0, 0, 0)));
            Representation = shape;
            // A spatial element joins its host by aggregation (decomposition), not containment, so
            // it appears in the host's IsDecomposedBy side rather than as a contained product.
            host.AddAggregated(this);
        }
        /// <summary>
        /// LongName is the first attribute after the inherited product attributes.
        /// </summary>
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + S(mLongName); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            // Must read exactly what BuildStringSTEP wrote, in the same position.
            mLongName = pString(str, ref pos, len);
        }
        /// <summary>The products contained in this element and the objects it aggregates.</summary>
        public IEnumerable<IfcObjectDefinition> Contains
        {
            // Joins two sources: the elements of every containment relationship and the objects of
            // every decomposition of this element. The Cast widens the products so the two
            // sequences can be concatenated. An object listed under both appears twice.
            get { return mContainsElements.SelectMany(x => x.RelatedElements).Cast<IfcObjectDefinition>().Concat(mIsDecomposedBy.SelectMany(x => x.RelatedObjects)); }
        }
        /// <summary>Places product in this spatial element (IfcRelContainedInSpatialStructure).</summary>
        internal void AddElement(IfcProduct product)
        {
            // Reuses the first existing relationship, so repeated calls add products to one
            // relationship instead of creating one per product.
            IfcRelContainedInSpatialStructure rel = mContainsElements.FirstOrDefault();
            if (rel == null)
                rel = new IfcRelContainedInSpatialStructure(this);
            rel.addRelated(product);
        }
    }
    /// <summary>IfcSpatialStructureElement: CompositionType.</summary>
    [Serializable]
    public abstract class IfcSpatialStructureElement : IfcSpatialElement
    {
        protected IfcSpatialStructureElement() : base() { }
        protected IfcSpatialStructureElement(DatabaseIfc db) : base(db) { }
        protected IfcSpatialStructureElement(IfcObjectDefinition host, IfcObjectPlacement placement, IfcProductDefinitionShape shape) : base(host, placement, shape) { }
        /// <summary>
        /// Defaults to ELEMENT; an empty string is allowed and written as $.
        /// </summary>
        internal string mCompositionType = "ELEMENT";
        /// <summary>
        /// Written as a STEP enumeration, for example "ELEMENT" becomes ",.ELEMENT." and "" becomes
        /// ",$".
        /// </summary>
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + (mCompositionType.Length == 0 ? ",$" : ",." + mCompositionType + "."); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            // The stripped enumeration text is stored as it was read, so any value round-trips
            // unchanged.
            mCompositionType = ParserSTEP.StripEnum(str, ref pos, len);
        }
    }
    /// <summary>
    /// IfcSite: RefLatitude, RefLongitude, RefElevation, LandTitleNumber, SiteAddress (kept as
    /// read, so that a site at the root of a model read from a file is found and written back).
    /// </summary>
    [Serializable]
    public class IfcSite : IfcSpatialStructureElement
    {
        /// <summary>
        /// The five IfcSite attributes are kept as raw STEP text rather than parsed values, so they
        /// are written back exactly as read; a new site writes all five as $.
        /// </summary>
        internal string[] mSiteFields = new string[] { "$", "$", "$", "$", "$" };
        internal IfcSite() : base() { }
        /// <summary>
        /// Joined verbatim, so a site with default fields ends its record with ",$,$,$,$,$".
        /// </summary>
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + string.Join(",", mSiteFields); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            for (int i = 0; i < mSiteFields.Length; i++)
            {
                string field = ParserSTEP.StripField(str, ref pos, len);
                // The address is a reference to an entity this library does not read.
                mSiteFields[i] = i == 4 || field.Length == 0 ? "$" : field;
            }
        }
    }
    /// <summary>IfcFacility (IFC4X3): the supertype of IfcBuilding; adds no attributes.</summary>
    [Serializable]
    public abstract class IfcFacility : IfcSpatialStructureElement
    {
        protected IfcFacility() : base() { }
        protected IfcFacility(DatabaseIfc db) : base(db) { }
    }
    /// <summary>IfcBuilding: ElevationOfRefHeight, ElevationOfTerrain, BuildingAddress.</summary>
    [Serializable]
    public class IfcBuilding : IfcFacility
    {
        /// <summary>
        /// NaN marks an elevation that was not set.
        /// </summary>
        internal double mElevationOfRefHeight = double.NaN, mElevationOfTerrain = double.NaN;
        internal IfcBuilding() : base() { }
        /// <summary>A building at the origin, with no host yet (a project aggregates it).</summary>
        public IfcBuilding(DatabaseIfc db, string name) : base(db)
        {
            Name = name;
            // The placement has no parent, so the building sits at the absolute origin until a
            // project aggregates it.
            ObjectPlacement = new IfcLocalPlacement(null, new IfcAxis2Placement3D(new IfcCartesianPoint(db, 0, 0, 0)));
        }
        /// <summary>
        /// BuildingAddress is always written as $; parse skips the matching field so the two stay
        /// aligned.
        /// </summary>
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + D(mElevationOfRefHeight) + "," + D(mElevationOfTerrain) + ",$"; }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            mElevationOfRefHeight = pDouble(str, ref pos, len);
            mElevationOfTerrain = pDouble(str, ref pos, len);
            // Skips BuildingAddress without reading it.
            pSkip(str, ref pos, len);
        }
    }
    /// <summary>IfcBuildingStorey: Elevation.</summary>
    [Serializable]
    public class IfcBuildingStorey : IfcSpatialStructureElement
    {
        /// <summary>
        /// NaN means the elevation was never set; BuildStringSTEP writes this raw field, not the
        /// Elevation property.
        /// </summary>
        internal double mElevation = double.NaN;
        /// <summary>
        /// Reads an unset elevation as 0, so callers never see NaN.
        /// </summary>
        public double Elevation { get { return double.IsNaN(mElevation) ? 0 : mElevation; } set { mElevation = value; } }
        internal IfcBuildingStorey() : base() { }
        public IfcBuildingStorey(IfcObjectDefinition host, IfcObjectPlacement placement, IfcProductDefinitionShape shape) : base(host, placement, shape) { }
        /// <summary>A storey of the building at the given elevation.</summary>
        public IfcBuildingStorey(IfcFacility host, string name, double elevation) : base(host, new IfcLocalPlacement(host.ObjectPlacement, new IfcAxis2Placement3D(new IfcCartesianPoint(host.Database, 0, 0, elevation))), null)
        {
            Name = name;
            mElevation = elevation;
        }
        /// <summary>The horizontal plane at the storey's elevation.</summary>
        internal Plane ElevationPlane()
        {
            // Built from Elevation alone, not from ObjectPlacement. Elevation 3.0 gives a plane
            // through (0,0,3) with normal +Z; an unset elevation gives the plane through the
            // origin.
            Point3d origin = new Point3d(0, 0, Elevation);
            return new Plane(origin, Vector3d.ZAxis);
        }
        /// <summary>
        /// Writes the raw field, so an unset elevation is passed to D as NaN.
        /// </summary>
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + D(mElevation); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            mElevation = pDouble(str, ref pos, len);
        }
    }

    /// <summary>IfcElement: Tag; structural members through IfcRelAssignsToProduct (IfcRelConnectsStructuralElement in IFC2x3).</summary>
    [Serializable]
    public abstract class IfcElement : IfcProduct
    {
        /// <summary>
        /// Tag is never null: the setter maps null to an empty string.
        /// </summary>
        internal string mTag = "";
        internal SET<IfcRelConnectsStructuralElement> mHasStructuralMember = new SET<IfcRelConnectsStructuralElement>();
        public string Tag { get { return mTag; } set { mTag = value ?? ""; } }
        protected IfcElement() : base() { }
        protected IfcElement(DatabaseIfc db) : base(db) { }
        /// <summary>An element in host (contained when host is spatial, else aggregated).</summary>
        protected IfcElement(IfcObjectDefinition host, IfcObjectPlacement placement, IfcProductDefinitionShape shape) : base(host.Database)
        {
            IfcProduct hostProduct = host as IfcProduct;
            // Unlike a spatial element, an element whose host is not a product and that has no
            // placement gets no ObjectPlacement at all.
            ObjectPlacement = placement ?? (hostProduct == null ? null : new IfcLocalPlacement(hostProduct.ObjectPlacement, new IfcAxis2Placement3D(new IfcCartesianPoint(mDatabase, 0, 0, 0))));
            Representation = shape;
            // A spatial host takes the element through containment via AddElement; any other host
            // aggregates it.
            IfcSpatialElement spatial = host as IfcSpatialElement;
            if (spatial != null)
                spatial.AddElement(this);
            else
                host.AddAggregated(this);
        }
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + S(mTag); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            mTag = pString(str, ref pos, len);
        }
        /// <summary>The element's material, or its type's when it has none.</summary>
        public IfcMaterialSelect MaterialSelect()
        {
            // The element's own material wins. The type's material is used only when the element
            // has none and a typing relationship with a relating type exists. The result is null
            // when neither is found.
            IfcMaterialSelect result = GetMaterialSelect();
            if (result == null && mIsTypedBy != null && mIsTypedBy.RelatingType != null)
                result = mIsTypedBy.RelatingType.GetMaterialSelect();
            return result;
        }
        /// <summary>Links an analysis member to this physical element.</summary>
        public void AddMember(IfcStructuralMember member)
        {
            // Before IFC4, each call creates a new IfcRelConnectsStructuralElement. From IFC4, and
            // whenever there is no database, members go into the first IfcRelAssignsToProduct that
            // references this element, and one is created only if none exists.
            if (mDatabase != null && mDatabase.Release < ReleaseVersion.IFC4)
                new IfcRelConnectsStructuralElement(this, member);
            else
            {
                IfcRelAssignsToProduct rel = mReferencedBy.FirstOrDefault();
                if (rel == null)
                    new IfcRelAssignsToProduct(this, member);
                else
                    rel.addRelated(member);
            }
        }
        /// <summary>The element's material profile (from a profile set, its usage, or a single profile).</summary>
        internal IfcMaterialProfile GetMaterialProfile()
        {
            // Resolves the material in order: a profile set usage gives its profile set, a profile
            // set is used directly, and otherwise the material itself is taken as a single
            // profile.
            IfcMaterialSelect ms = MaterialSelect();
            IfcMaterialProfileSetUsage usage = ms as IfcMaterialProfileSetUsage;
            IfcMaterialProfileSet set = usage != null ? usage.ForProfileSet : ms as IfcMaterialProfileSet;
            if (set != null)
                return set.MaterialProfiles.FirstOrDefault();
            // Null when the material is neither a set, a usage nor a single profile, or when there
            // is no material.
            return ms as IfcMaterialProfile;
        }
        /// <summary>The element's local Z axis in world coordinates (the orientation given to its analysis member).</summary>
        internal Vector3d LocalZAxis()
        {
            Vector3d axis = Vector3d.ZAxis;
            // A Rhino vector is transformed without the translation part, so only the placement's
            // rotation turns the world Z axis into the element's local Z.
            axis.Transform(PlacementTransform());
            return axis;
        }
    }
    /// <summary>IfcBuiltElement (IfcBuildingElement before IFC4X3): no attributes of its own.</summary>
    [Serializable]
    public abstract class IfcBuiltElement : IfcElement
    {
        protected IfcBuiltElement() : base() { }
        protected IfcBuiltElement(DatabaseIfc db) : base(db) { }
        protected IfcBuiltElement(IfcObjectDefinition host, IfcObjectPlacement placement, IfcProductDefinitionShape shape) : base(host, placement, shape) { }
    }
    /// <summary>IfcSlab: PredefinedType.</summary>
    [Serializable]
    public class IfcSlab : IfcBuiltElement
    {
        internal IfcSlabTypeEnum mPredefinedType = IfcSlabTypeEnum.NOTDEFINED;
        public IfcSlabTypeEnum PredefinedType { get { return mPredefinedType; } set { mPredefinedType = value; } }
        internal IfcSlab() : base() { }
        /// <summary>
        /// A slab of the given type in host, shaped by the faces of brep (a surface model). The
        /// type's layer set is used with its offset from the reference surface.
        /// </summary>
        public IfcSlab(IfcObjectDefinition host, IfcSlabType type, Brep brep, double offset, bool sameSense, List<Plane> planes, IfcRepresentationItem.ConvertCurveOptions options, List<int> entities) : base(host, null, null)
        {
            if (type != null)
            {
                mPredefinedType = type.PredefinedType;
                type.addRelated(this);
            }
            IfcMaterialLayerSet layerSet = type == null ? null : type.GetMaterialLayerSet();
            // The layer set usage runs along AXIS3. sameSense selects the POSITIVE or NEGATIVE
            // direction, and offset is measured from the reference surface; a type without a layer
            // set leaves the slab with no material.
            if (layerSet != null)
                SetMaterialSelect(new IfcMaterialLayerSetUsage(layerSet, IfcLayerSetDirectionEnum.AXIS3, sameSense ? IfcDirectionSenseEnum.POSITIVE : IfcDirectionSenseEnum.NEGATIVE, offset));
            List<IfcFace> faces = IfcConnectedFaceSet.fromBrep(mDatabase, brep, entities).ToList();
            // A brep that yields no faces leaves the slab without a representation.
            if (faces.Count > 0)
            {
                IfcConnectedFaceSet cfs = new IfcConnectedFaceSet(faces);
                // The faces become a single connected face set, shown as a SurfaceModel in the
                // Body subcontext.
                IfcShapeRepresentation sr = new IfcShapeRepresentation(mDatabase.Factory.SubContext(IfcGeometricRepresentationSubContext.SubContextIdentifier.Body), cfs, "SurfaceModel");
                Representation = new IfcProductDefinitionShape(sr);
                entities.Add(Representation.StepId);
            }
            entities.Add(StepId);
        }
        /// <summary>
        /// PredefinedType exists only from IFC4 onward; earlier releases write nothing, and parse
        /// reads nothing, for it.
        /// </summary>
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + (release < ReleaseVersion.IFC4 ? "" : "," + E(mPredefinedType)); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            if (release >= ReleaseVersion.IFC4)
                mPredefinedType = pEnum(str, ref pos, len, IfcSlabTypeEnum.NOTDEFINED);
        }
    }
    /// <summary>IfcBeam: PredefinedType.</summary>
    [Serializable]
    public class IfcBeam : IfcBuiltElement
    {
        /// <summary>
        /// Kept as enumeration text rather than an enum, and written as ".TEXT." from IFC4.
        /// </summary>
        internal string mPredefinedType = "NOTDEFINED";
        internal IfcBeam() : base() { }
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + (release < ReleaseVersion.IFC4 ? "" : ",." + mPredefinedType + "."); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            if (release >= ReleaseVersion.IFC4)
                mPredefinedType = ParserSTEP.StripEnum(str, ref pos, len);
        }
    }
    /// <summary>IfcWall: PredefinedType.</summary>
    [Serializable]
    public class IfcWall : IfcBuiltElement
    {
        /// <summary>
        /// Same scheme as IfcBeam: text written as an enumeration literal, and only from IFC4.
        /// </summary>
        internal string mPredefinedType = "NOTDEFINED";
        internal IfcWall() : base() { }
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + (release < ReleaseVersion.IFC4 ? "" : ",." + mPredefinedType + "."); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            if (release >= ReleaseVersion.IFC4)
                mPredefinedType = ParserSTEP.StripEnum(str, ref pos, len);
        }
    }

    /// <summary>IfcTypeObject: ApplicableOccurrence, HasPropertySets.</summary>
    [Serializable]
    public abstract class IfcTypeObject : IfcObjectDefinition
    {
        internal string mApplicableOccurrence = "";
        internal SET<IfcPropertySetDefinition> mHasPropertySets = new SET<IfcPropertySetDefinition>();
        /// <summary>
        /// Set by the IfcRelDefinesByType relationship; addRelated relies on it being set once that
        /// relationship is constructed.
        /// </summary>
        internal IfcRelDefinesByType mTypes = null;
        protected IfcTypeObject() : base() { }
        protected IfcTypeObject(DatabaseIfc db) : base(db) { }
        /// <summary>
        /// An empty property set list is written as $ rather than as an empty list.
        /// </summary>
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + S(mApplicableOccurrence) + "," + (mHasPropertySets.Count == 0 ? "$" : LL(mHasPropertySets)); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            mApplicableOccurrence = pString(str, ref pos, len);
            // Appends to the set rather than replacing it.
            mHasPropertySets.AddRange(pList<IfcPropertySetDefinition>(str, ref pos, len, dictionary));
        }
        public IfcPropertySetDefinition FindPropertySet(string name)
        {
            // Compares names case-insensitively and returns the first match, or null if none
            // matches.
            return mHasPropertySets.FirstOrDefault(x => string.Compare(x.Name, name, true) == 0);
        }
        internal void addRelated(IfcObject o)
        {
            // The first call creates the typing relationship. The next line reads it back through
            // mTypes, so the relationship's constructor must assign it here.
            if (mTypes == null)
                new IfcRelDefinesByType(this);
            mTypes.addRelated(o);
        }
    }
    /// <summary>IfcTypeProduct: RepresentationMaps, Tag.</summary>
    [Serializable]
    public abstract class IfcTypeProduct : IfcTypeObject
    {
        internal string mTag = "";
        protected IfcTypeProduct() : base() { }
        protected IfcTypeProduct(DatabaseIfc db) : base(db) { }
        /// <summary>
        /// RepresentationMaps is always written as $, followed by Tag; parse skips the map field to
        /// stay aligned.
        /// </summary>
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + ",$," + S(mTag); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            pSkip(str, ref pos, len);
            mTag = pString(str, ref pos, len);
        }
    }
    /// <summary>IfcElementType: ElementType.</summary>
    [Serializable]
    public abstract class IfcElementType : IfcTypeProduct
    {
        /// <summary>
        /// ElementType is the last IfcElementType attribute, written after Tag.
        /// </summary>
        internal string mElementType = "";
        protected IfcElementType() : base() { }
        protected IfcElementType(DatabaseIfc db) : base(db) { }
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + S(mElementType); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            mElementType = pString(str, ref pos, len);
        }
    }
    /// <summary>
    /// Adds no attributes, so its STEP text is exactly that of IfcElementType.
    /// </summary>
    [Serializable]
    public abstract class IfcBuiltElementType : IfcElementType
    {
        protected IfcBuiltElementType() : base() { }
        protected IfcBuiltElementType(DatabaseIfc db) : base(db) { }
    }
    /// <summary>A type whose predefined type is written as an enumeration (IfcBeamType, IfcColumnType...).</summary>
    [Serializable]
    public abstract class IfcBuiltElementTypeWithEnum : IfcBuiltElementType
    {
        /// <summary>
        /// Stored as text so subclasses without their own enum can still round-trip any predefined
        /// type; always written as an enumeration literal, never $.
        /// </summary>
        internal string mPredefinedTypeText = "NOTDEFINED";
        protected IfcBuiltElementTypeWithEnum() : base() { }
        protected IfcBuiltElementTypeWithEnum(DatabaseIfc db) : base(db) { }
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + ",." + mPredefinedTypeText + "."; }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            mPredefinedTypeText = ParserSTEP.StripEnum(str, ref pos, len);
        }
    }
    /// <summary>IfcSlabType: PredefinedType; its material is a layer set.</summary>
    [Serializable]
    public class IfcSlabType : IfcBuiltElementTypeWithEnum
    {
        public IfcSlabTypeEnum PredefinedType
        {
            // Enum.TryParse here is case-sensitive, and text that matches no member reads as
            // NOTDEFINED. The stored text itself is left unchanged, so it is still written back as
            // read.
            get { IfcSlabTypeEnum result; return Enum.TryParse(mPredefinedTypeText, out result) ? result : IfcSlabTypeEnum.NOTDEFINED; }
            set { mPredefinedTypeText = value.ToString(); }
        }
        internal IfcSlabType() : base() { }
        /// <summary>
        /// The database comes from layerSet, so layerSet must not be null.
        /// </summary>
        public IfcSlabType(string name, IfcMaterialLayerSet layerSet, IfcSlabTypeEnum type) : base(layerSet.Database)
        {
            Name = name;
            PredefinedType = type;
            SetMaterialSelect(layerSet);
        }
        /// <summary>The type's material layer set.</summary>
        internal IfcMaterialLayerSet GetMaterialLayerSet()
        {
            IfcMaterialSelect ms = GetMaterialSelect();
            IfcMaterialLayerSetUsage usage = ms as IfcMaterialLayerSetUsage;
            // A usage yields the layer set it refers to, a layer set is returned directly, and
            // anything else gives null.
            return usage != null ? usage.ForLayerSet : ms as IfcMaterialLayerSet;
        }
    }
    [Serializable]
    public class IfcWallType : IfcBuiltElementTypeWithEnum
    {
        internal IfcWallType() : base() { }
    }
    [Serializable]
    public class IfcColumnType : IfcBuiltElementTypeWithEnum
    {
        internal IfcColumnType() : base() { }
    }
    [Serializable]
    public class IfcBeamType : IfcBuiltElementTypeWithEnum
    {
        internal IfcBeamType() : base() { }
    }
    [Serializable]
    public class IfcMemberType : IfcBuiltElementTypeWithEnum
    {
        internal IfcMemberType() : base() { }
    }
}
