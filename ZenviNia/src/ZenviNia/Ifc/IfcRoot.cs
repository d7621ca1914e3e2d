/*
 * Gives IFC objects their identity and relations: a 22-character GlobalId made from a new GUID,
 * names, aggregation, group and material associations, property set lookup, placement and shape
 * links, and the structural analysis model a product belongs to. Each class appends its own
 * attributes to its base class's STEP string, and each parse reads the base arguments first, so
 * write and read keep the same order along the inheritance chain. Setters and helpers update the
 * inverse link on the other object, such as mPlacesObject and mShapeOfProduct. ParserIfc converts
 * between GUIDs and GlobalIds with a big-integer base-64 encoding.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;

using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
    /// <summary>IfcRoot: GlobalId, OwnerHistory, Name, Description.</summary>
    [Serializable]
    public abstract class IfcRoot : BaseClassIfc
    {
        /// <summary>
        /// Each new object gets a fresh random GUID encoded as a GlobalId; parse and the copy
        /// constructor overwrite it.
        /// </summary>
        internal string mGlobalId = ParserIfc.EncodeGuid(System.Guid.NewGuid());
        internal string mName = "";
        internal string mDescription = "";
        public string GlobalId { get { return mGlobalId; } set { mGlobalId = value; } }
        /// <summary>
        /// Decoded on every read; a GlobalId that is not 22 alphabet characters yields Guid.Empty
        /// rather than an error.
        /// </summary>
        public Guid Guid { get { return ParserIfc.DecodeGuid(mGlobalId); } set { mGlobalId = ParserIfc.EncodeGuid(value); } }
        /// <summary>
        /// Null is stored as an empty string, so these setters never leave a null name or
        /// description.
        /// </summary>
        public string Name { get { return mName; } set { mName = value ?? ""; } }
        public string Description { get { return mDescription; } set { mDescription = value ?? ""; } }

        protected IfcRoot() : base() { }
        protected IfcRoot(DatabaseIfc db) : base(db) { }
        protected IfcRoot(DatabaseIfc db, IfcRoot r) : base(db, r)
        {
            // The copy keeps the source's GlobalId, so original and duplicate carry the same
            // identifier.
            mGlobalId = r.mGlobalId;
            mName = r.mName;
            mDescription = r.mDescription;
        }
        /// <summary>
        /// The GlobalId is quoted directly rather than through S(), and $ is written in the owner
        /// history position.
        /// </summary>
        protected override string BuildStringSTEP(ReleaseVersion release)
        {
            // Owner history is not generated; it is optional from IFC4 on.
            return "'" + mGlobalId + "',$," + S(mName) + "," + S(mDescription);
        }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            mGlobalId = pString(str, ref pos, len);
            // Skips the owner history argument, so an owner history in a file is read past and not
            // kept.
            pSkip(str, ref pos, len);
            mName = pString(str, ref pos, len);
            mDescription = pString(str, ref pos, len);
        }
    }
    /// <summary>IfcObjectDefinition: no attributes of its own; holds the inverse relations.</summary>
    [Serializable]
    public abstract class IfcObjectDefinition : IfcRoot, IfcDefinitionSelect
    {
        /// <summary>
        /// Inverse relations of this object; mDecomposes and mHasContext hold at most one relation
        /// each, the others are sets.
        /// </summary>
        internal SET<IfcRelAssigns> mHasAssignments = new SET<IfcRelAssigns>();
        internal IfcRelAggregates mDecomposes = null;
        internal SET<IfcRelAggregates> mIsDecomposedBy = new SET<IfcRelAggregates>();
        internal SET<IfcRelAssociates> mHasAssociations = new SET<IfcRelAssociates>();
        internal IfcRelDeclares mHasContext = null;
        public SET<IfcRelAssigns> HasAssignments { get { return mHasAssignments; } }
        public IfcRelAggregates Decomposes { get { return mDecomposes; } }
        public SET<IfcRelAggregates> IsDecomposedBy { get { return mIsDecomposedBy; } }
        public SET<IfcRelAssociates> HasAssociations { get { return mHasAssociations; } }

        protected IfcObjectDefinition() : base() { }
        protected IfcObjectDefinition(DatabaseIfc db) : base(db) { }
        protected IfcObjectDefinition(DatabaseIfc db, IfcObjectDefinition o) : base(db, o) { }

        /// <summary>Aggregates child under this object (IfcRelAggregates), reusing the existing relation.</summary>
        internal void AddAggregated(IfcObjectDefinition child)
        {
            // When the object already has an aggregation relation, the child joins the first one;
            // otherwise a new IfcRelAggregates from this object to the child is created.
            IfcRelAggregates rel = mIsDecomposedBy.FirstOrDefault();
            if (rel == null)
                rel = new IfcRelAggregates(this, child);
            else
                rel.addRelated(child);
        }
        internal IfcMaterialSelect GetMaterialSelect()
        {
            // Only the first material association counts; with none the result is null.
            IfcRelAssociatesMaterial rel = mHasAssociations.OfType<IfcRelAssociatesMaterial>().FirstOrDefault();
            return rel == null ? null : rel.RelatingMaterial;
        }
        internal void SetMaterialSelect(IfcMaterialSelect material)
        {
            // Detaches this object from each current material association; ToList takes a snapshot
            // so the loop does not enumerate mHasAssociations while removeRelated runs. A null
            // material leaves the object with no material.
            foreach (IfcRelAssociatesMaterial rel in mHasAssociations.OfType<IfcRelAssociatesMaterial>().ToList())
                rel.removeRelated(this);
            if (material != null)
                material.Associates.addRelated(this);
        }
    }
    /// <summary>IfcObject: ObjectType; property sets through IsDefinedBy.</summary>
    [Serializable]
    public abstract class IfcObject : IfcObjectDefinition
    {
        internal string mObjectType = "";
        public string ObjectType { get { return mObjectType; } set { mObjectType = value ?? ""; } }
        internal SET<IfcRelDefinesByProperties> mIsDefinedBy = new SET<IfcRelDefinesByProperties>();
        /// <summary>
        /// The type relation consulted when FindPropertySet is asked to include the type.
        /// </summary>
        internal IfcRelDefinesByType mIsTypedBy = null;
        public SET<IfcRelDefinesByProperties> IsDefinedBy { get { return mIsDefinedBy; } }

        protected IfcObject() : base() { }
        protected IfcObject(DatabaseIfc db) : base(db) { }
        protected IfcObject(DatabaseIfc db, IfcObject o) : base(db, o) { mObjectType = o.mObjectType; }
        /// <summary>
        /// ObjectType follows the four IfcRoot arguments; parse reads them in the same order.
        /// </summary>
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + S(mObjectType); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            mObjectType = pString(str, ref pos, len);
        }
        /// <summary>The property set of that name, from the object or else from its type (when includeType).</summary>
        public IfcPropertySetDefinition FindPropertySet(string name, bool includeType)
        {
            foreach (IfcRelDefinesByProperties rel in mIsDefinedBy)
            {
                IfcPropertySetDefinition pset = rel.RelatingPropertyDefinition;
                // Names match case-insensitively, so 'pset_wallcommon' finds 'Pset_WallCommon';
                // the first match in set order wins, and the object's own sets are tried before
                // the type's.
                if (pset != null && string.Compare(pset.Name, name, true) == 0)
                    return pset;
            }
            // Falls back to the type only when includeType is set and a type is related; null when
            // nothing matches.
            if (includeType && mIsTypedBy != null && mIsTypedBy.RelatingType != null)
                return mIsTypedBy.RelatingType.FindPropertySet(name);
            return null;
        }
    }
    /// <summary>IfcProduct: ObjectPlacement, Representation.</summary>
    [Serializable]
    public abstract class IfcProduct : IfcObject
    {
        /// <summary>
        /// Backing fields for the properties below; constructors and parse assign through the
        /// properties so the inverse lists are updated.
        /// </summary>
        internal IfcObjectPlacement mObjectPlacement = null;
        internal IfcProductDefinitionShape mRepresentation = null;
        internal SET<IfcRelAssignsToProduct> mReferencedBy = new SET<IfcRelAssignsToProduct>();
        internal IfcRelContainedInSpatialStructure mContainedInStructure = null;
        public IfcObjectPlacement ObjectPlacement
        {
            get { return mObjectPlacement; }
            set
            {
                // Detaches from the old placement before linking the new one, so the old placement
                // stops listing this product; assigning the same placement removes and then
                // re-adds it.
                if (mObjectPlacement != null)
                    mObjectPlacement.mPlacesObject.Remove(this);
                mObjectPlacement = value;
                if (value != null)
                    value.mPlacesObject.AddUnique(this);
            }
        }
        public IfcProductDefinitionShape Representation
        {
            get { return mRepresentation; }
            set
            {
                // Same pattern as ObjectPlacement, on the shape's mShapeOfProduct list; null
                // clears the link.
                if (mRepresentation != null)
                    mRepresentation.mShapeOfProduct.Remove(this);
                mRepresentation = value;
                if (value != null)
                    value.mShapeOfProduct.AddUnique(this);
            }
        }

        protected IfcProduct() : base() { }
        protected IfcProduct(DatabaseIfc db) : base(db) { }
        protected IfcProduct(DatabaseIfc db, IfcProduct p, DuplicateOptions options) : base(db, p)
        {
            // Placement and shape are duplicated into the target database and assigned through the
            // properties so the copies get their back-links.
            ObjectPlacement = db.Factory.Duplicate(p.mObjectPlacement, options);
            Representation = db.Factory.Duplicate(p.mRepresentation, options);
        }
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + L(mObjectPlacement) + "," + L(mRepresentation); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            // Uses the properties, not the fields, so parsed links register this product on its
            // placement and shape.
            ObjectPlacement = pLink<IfcObjectPlacement>(str, ref pos, len, dictionary);
            Representation = pLink<IfcProductDefinitionShape>(str, ref pos, len, dictionary);
        }
        /// <summary>The representation items of type T in the product's shape, including nested items.</summary>
        public List<T> Extract<T>() where T : IfcRepresentationItem
        {
            // With no shape the result is an empty list, not null.
            return mRepresentation == null ? new List<T>() : mRepresentation.Extract<T>();
        }
        /// <summary>The placement as a transform to the world coordinate system (identity when none).</summary>
        internal Transform PlacementTransform()
        {
            // Without a placement the identity is used, so coordinates stay as given.
            return mObjectPlacement == null ? Transform.Identity : mObjectPlacement.Transform();
        }
        /// <summary>
        /// The structural analysis model this product belongs to: the group it is assigned to, the
        /// model servicing it (a building), or, unless strict, one found in the spatial elements
        /// and products it aggregates or contains.
        /// </summary>
        public IfcStructuralAnalysisModel FindStructAnalysisModel(bool strict)
        {
            // Search order: group assignments first, then for spatial elements the systems
            // servicing them, then, unless strict, the contained objects; the first model found is
            // returned.
            foreach (IfcRelAssignsToGroup rel in mHasAssignments.OfType<IfcRelAssignsToGroup>())
            {
                IfcStructuralAnalysisModel model = rel.RelatingGroup as IfcStructuralAnalysisModel;
                if (model != null)
                    return model;
            }
            IfcSpatialElement spatial = this as IfcSpatialElement;
            if (spatial != null)
            {
                foreach (IfcRelServicesBuildings rel in spatial.mServicedBySystems)
                {
                    IfcStructuralAnalysisModel model = rel.RelatingSystem as IfcStructuralAnalysisModel;
                    if (model != null)
                        return model;
                }
                if (!strict)
                {
                    // Descends with strict false at every level, so the whole containment tree
                    // below is searched depth-first; a contained model is returned at once, and
                    // objects that are not products are not descended.
                    foreach (IfcObjectDefinition child in spatial.Contains)
                    {
                        IfcStructuralAnalysisModel model = child as IfcStructuralAnalysisModel;
                        if (model == null && child is IfcProduct)
                            model = ((IfcProduct)child).FindStructAnalysisModel(false);
                        if (model != null)
                            return model;
                    }
                }
            }
            // Null when no path yields a model, for example a non-spatial product with no group
            // assignment to one.
            return null;
        }
    }
    /// <summary>IfcContext: ObjectType, LongName, Phase, RepresentationContexts, UnitsInContext.</summary>
    [Serializable]
    public abstract class IfcContext : IfcObjectDefinition
    {
        /// <summary>
        /// IfcContext is not an IfcObject, so it carries its own ObjectType field, written right
        /// after the IfcRoot arguments.
        /// </summary>
        internal string mObjectType = "", mLongName = "", mPhase = "";
        internal SET<IfcRepresentationContext> mRepresentationContexts = new SET<IfcRepresentationContext>();
        internal IfcUnitAssignment mUnitsInContext = null;
        internal SET<IfcRelDeclares> mDeclares = new SET<IfcRelDeclares>();
        public string LongName { get { return mLongName; } set { mLongName = value ?? ""; } }
        public string Phase { get { return mPhase; } set { mPhase = value ?? ""; } }
        public SET<IfcRepresentationContext> RepresentationContexts { get { return mRepresentationContexts; } }
        public IfcUnitAssignment UnitsInContext { get { return mUnitsInContext; } set { mUnitsInContext = value; } }
        public SET<IfcRelDeclares> Declares { get { return mDeclares; } }

        protected IfcContext() : base() { }
        protected IfcContext(DatabaseIfc db) : base(db) { }
        protected override string BuildStringSTEP(ReleaseVersion release)
        {
            // Order: ObjectType, LongName, Phase, the set of representation contexts, then the
            // unit assignment link.
            return base.BuildStringSTEP(release) + "," + S(mObjectType) + "," + S(mLongName) + "," + S(mPhase) + "," + LL(mRepresentationContexts) + "," + L(mUnitsInContext);
        }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            mObjectType = pString(str, ref pos, len);
            mLongName = pString(str, ref pos, len);
            mPhase = pString(str, ref pos, len);
            // Parsed contexts are added to any already present rather than replacing them.
            mRepresentationContexts.AddRange(pList<IfcRepresentationContext>(str, ref pos, len, dictionary));
            mUnitsInContext = pLink<IfcUnitAssignment>(str, ref pos, len, dictionary);
        }
        /// <summary>The first spatial element the context aggregates (the site or building at the root).</summary>
        public IfcSpatialElement RootElement()
        {
            // Looks through the related objects of every aggregation relation in order and returns
            // the first spatial element, or null when there is none.
            return mIsDecomposedBy.SelectMany(x => x.RelatedObjects).OfType<IfcSpatialElement>().FirstOrDefault();
        }
    }
    /// <summary>IfcProject.</summary>
    [Serializable]
    public partial class IfcProject : IfcContext
    {
        internal IfcProject() : base() { }
        /// <summary>A project in the spatial element's database, aggregating it, with SI units of the given length unit.</summary>
        public IfcProject(IfcSpatialElement root, string name, IfcUnitAssignment.Length length) : base(root.Database)
        {
            // Creates the units from the requested length unit, makes this project the database's
            // context, replacing any earlier one, adds the factory's geometric context, and
            // finally aggregates the root under the project.
            Name = name;
            UnitsInContext = new IfcUnitAssignment(mDatabase, length);
            mDatabase.mContext = this;
            mRepresentationContexts.AddUnique(mDatabase.Factory.GeometricRepresentationContext());
            AddAggregated(root);
        }
    }
    /// <summary>IfcGroup: members through IsGroupedBy (IfcRelAssignsToGroup).</summary>
    [Serializable]
    public abstract class IfcGroup : IfcObject
    {
        internal SET<IfcRelAssignsToGroup> mIsGroupedBy = new SET<IfcRelAssignsToGroup>();
        public SET<IfcRelAssignsToGroup> IsGroupedBy { get { return mIsGroupedBy; } }
        protected IfcGroup() : base() { }
        protected IfcGroup(DatabaseIfc db) : base(db) { }
        protected IfcGroup(DatabaseIfc db, IfcGroup g) : base(db, g) { }
        /// <summary>Assigns the object to this group, reusing the group's existing relation.</summary>
        public void AddRelated(IfcObjectDefinition o)
        {
            // As with aggregation, only the group's first relation is reused; a new
            // IfcRelAssignsToGroup is created when there is none.
            IfcRelAssignsToGroup rel = mIsGroupedBy.FirstOrDefault();
            if (rel == null)
                new IfcRelAssignsToGroup(this, o);
            else
                rel.addRelated(o);
        }
        /// <summary>
        /// SelectMany is deferred, so each enumeration flattens the related objects of all group
        /// relations as they are at that time.
        /// </summary>
        public IEnumerable<IfcObjectDefinition> Members { get { return mIsGroupedBy.SelectMany(x => x.RelatedObjects); } }
    }
    /// <summary>IfcSystem: buildings serviced through IfcRelServicesBuildings.</summary>
    [Serializable]
    public abstract class IfcSystem : IfcGroup
    {
        /// <summary>
        /// Buildings serviced, seen from the system side of IfcRelServicesBuildings.
        /// </summary>
        internal SET<IfcRelServicesBuildings> mServicesBuildings = new SET<IfcRelServicesBuildings>();
        protected IfcSystem() : base() { }
        protected IfcSystem(DatabaseIfc db) : base(db) { }
    }
    /// <summary>Conversions between GUIDs and IFC GlobalIds (22 characters, 64-character alphabet).</summary>
    internal static class ParserIfc
    {
        /// <summary>
        /// A character's index is its digit value, so '0' is 0 and '$' is 63.
        /// </summary>
        private const string sChars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz_$";
        internal static string EncodeGuid(Guid guid)
        {
            // ToByteArray stores the first three GUID fields little-endian; the reordering puts
            // the 16 bytes in the order the GUID is written as text, most significant first.
            byte[] b = guid.ToByteArray();
            // The GUID's 128 bits, most significant first, in the canonical text order.
            byte[] bytes = new byte[] { b[3], b[2], b[1], b[0], b[5], b[4], b[7], b[6], b[8], b[9], b[10], b[11], b[12], b[13], b[14], b[15] };
            // BigInteger reads little-endian two's complement, so the bytes are reversed and a
            // zero byte appended to keep the value non-negative when the top bit is set.
            System.Numerics.BigInteger value = new System.Numerics.BigInteger(Enumerable.Reverse(bytes).Concat(new byte[] { 0 }).ToArray());
            char[] result = new char[22];
            // Digits fill from the right, least significant first; 22 digits hold 132 bits, so a
            // 128-bit value always gives a first character from '0' to '3', and Guid.Empty gives
            // 22 '0' characters.
            for (int i = 21; i >= 0; i--)
            {
                result[i] = sChars[(int)(value % 64)];
                value /= 64;
            }
            return new string(result);
        }
        internal static Guid DecodeGuid(string globalId)
        {
            // A null or empty string, a wrong length, or any character outside the alphabet gives
            // Guid.Empty.
            if (string.IsNullOrEmpty(globalId) || globalId.Length != 22)
                return Guid.Empty;
            System.Numerics.BigInteger value = 0;
            foreach (char c in globalId)
            {
                int index = sChars.IndexOf(c);
                if (index < 0)
                    return Guid.Empty;
                // Most significant digit first: value = value*64 + digit, so '10' would give 64.
                value = value * 64 + index;
            }
            // ToByteArray is little-endian and may add a sign byte, or exceed 16 bytes when the
            // first character is above '3'; only the low 16 bytes are copied, reversed into
            // most-significant-first order, and a shorter array leaves the high bytes zero.
            byte[] little = value.ToByteArray();
            byte[] bytes = new byte[16];
            for (int i = 0; i < 16 && i < little.Length; i++)
                bytes[15 - i] = little[i];
            // The byte swap from EncodeGuid is its own inverse, so applying it again restores
            // Guid's field layout.
            return new Guid(new byte[] { bytes[3], bytes[2], bytes[1], bytes[0], bytes[5], bytes[4], bytes[7], bytes[6], bytes[8], bytes[9], bytes[10], bytes[11], bytes[12], bytes[13], bytes[14], bytes[15] });
        }
    }
}
