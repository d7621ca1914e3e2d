/*
 * Models IFC property and profile entities. Each class writes its attributes as a comma-separated
 * STEP fragment in BuildStringSTEP and reads them back in parse in the same order, so the two
 * methods must change together. Subclasses call the base method first in both directions, so
 * inherited attributes lead the record and pos is left at the subclass's first field.
 * IfcProfileProperties keeps a back link by adding itself to its profile's mHasProperties, both
 * when constructed and when parsed. Pset_ProfileMechanical wraps one IfcProfileProperties and
 * turns each setter into a single-value measure property through SetMeasure, replacing any earlier
 * entry of the same name.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
    /// <summary>IfcProperty: Name, Description.</summary>
    [Serializable]
    public abstract class IfcProperty : BaseClassIfc
    {
        /// <summary>
        /// Both fields start empty and Name's setter maps null to empty, so BuildStringSTEP can
        /// read mName.Length without a null check.
        /// </summary>
        internal string mName = "", mDescription = "";
        public string Name { get { return mName; } set { mName = value ?? ""; } }
        protected IfcProperty() : base() { }
        protected IfcProperty(DatabaseIfc db, string name) : base(db) { Name = name; }
        /// <summary>
        /// An empty name is written as the literal '' instead of going through S, while the
        /// description always goes through S; the fragment is Name then Description, with no
        /// trailing comma.
        /// </summary>
        protected override string BuildStringSTEP(ReleaseVersion release) { return (mName.Length == 0 ? "''" : S(mName)) + "," + S(mDescription); }
        /// <summary>
        /// Reads Name then Description in the order BuildStringSTEP writes them; pos is advanced
        /// past both so a subclass's parse continues at its own first attribute.
        /// </summary>
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            mName = pString(str, ref pos, len);
            mDescription = pString(str, ref pos, len);
        }
    }
    /// <summary>IfcPropertySingleValue: NominalValue, Unit.</summary>
    [Serializable]
    public class IfcPropertySingleValue : IfcProperty
    {
        internal IfcValue mNominalValue = null;
        public IfcValue NominalValue { get { return mNominalValue; } set { mNominalValue = value; } }
        internal IfcPropertySingleValue() : base() { }
        public IfcPropertySingleValue(DatabaseIfc db, string name, IfcValue value) : base(db, name) { mNominalValue = value; }
        public IfcPropertySingleValue(DatabaseIfc db, string name, string value) : this(db, name, new IfcLabel(value)) { }
        /// <summary>
        /// After the base fields this appends the nominal value's ToString, or $ when no value is
        /// set, and then a fixed $ for Unit. A property named Width with no value therefore ends in
        /// ",$,$".
        /// </summary>
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + (mNominalValue == null ? "$" : mNominalValue.ToString()) + ",$"; }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            // The nominal value is an inline typed value rather than an entity reference, so its
            // raw field text is stripped and handed to IfcValue.Parse instead of being resolved
            // through the dictionary.
            mNominalValue = IfcValue.Parse(ParserSTEP.StripField(str, ref pos, len));
            // Skips the Unit field, which this class neither stores nor writes except as $.
            pSkip(str, ref pos, len);
        }
    }
    /// <summary>IfcPropertySetDefinition: a named set of properties (IfcRoot attributes).</summary>
    [Serializable]
    public abstract class IfcPropertySetDefinition : IfcRoot, IfcDefinitionSelect
    {
        protected IfcPropertySetDefinition() : base() { }
        protected IfcPropertySetDefinition(DatabaseIfc db, string name) : base(db) { Name = name; }
    }
    /// <summary>IfcPropertySet: HasProperties.</summary>
    [Serializable]
    public class IfcPropertySet : IfcPropertySetDefinition
    {
        internal SET<IfcProperty> mHasProperties = new SET<IfcProperty>();
        public SET<IfcProperty> HasProperties { get { return mHasProperties; } }
        internal IfcPropertySet() : base() { }
        public IfcPropertySet(DatabaseIfc db, string name) : base(db, name) { }
        /// <summary>Creates the set on obj (IfcRelDefinesByProperties).</summary>
        public IfcPropertySet(IfcObject obj, string name) : base(obj.Database, name) { new IfcRelDefinesByProperties(obj, this); }
        public IfcProperty FindProperty(string name)
        {
            // string.Compare with ignoreCase true makes "width" match "Width". It returns the
            // first match in set order, or null when none matches.
            return mHasProperties.FirstOrDefault(x => string.Compare(x.Name, name, true) == 0);
        }
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + LL(mHasProperties); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            // Property references are resolved through the dictionary by pList and appended, so
            // any entries already in the set are kept.
            mHasProperties.AddRange(pList<IfcProperty>(str, ref pos, len, dictionary));
        }
    }
    /// <summary>IfcProfileProperties (IfcExtendedProperties: Name, Description, Properties): ProfileDefinition.</summary>
    [Serializable]
    public class IfcProfileProperties : BaseClassIfc
    {
        internal string mName = "", mDescription = "";
        internal SET<IfcProperty> mProperties = new SET<IfcProperty>();
        internal IfcProfileDef mProfileDefinition = null;
        public string Name { get { return mName; } set { mName = value ?? ""; } }
        public SET<IfcProperty> Properties { get { return mProperties; } }
        internal IfcProfileProperties() : base() { }
        /// <summary>
        /// profile must be non-null because its Database is read before the body runs; the new
        /// properties entity goes into the same database as the profile.
        /// </summary>
        public IfcProfileProperties(string name, IfcProfileDef profile) : base(profile.Database)
        {
            Name = name;
            mProfileDefinition = profile;
            // Registers the inverse link on the profile. AddUnique keeps the entry single if the
            // same object is registered again.
            profile.mHasProperties.AddUnique(this);
        }
        /// <summary>The property of that name (case-insensitive), or null.</summary>
        public IfcProperty this[string name]
        {
            get { return mProperties.FirstOrDefault(x => string.Compare(x.Name, name, true) == 0); }
        }
        /// <summary>Sets a measure property, replacing one of the same name.</summary>
        internal void SetMeasure(string name, double value, string keyword)
        {
            // Lookup uses the case-insensitive indexer. Removing the match before adding means
            // that setting CrossSectionArea to 10 and then 12 leaves one property holding 12
            // rather than two entries.
            IfcProperty existing = this[name];
            if (existing != null)
                mProperties.Remove(existing);
            mProperties.Add(new IfcPropertySingleValue(mDatabase, name, new IfcMeasureValue(value, keyword)));
        }
        /// <summary>
        /// Written as Name, Description, property list, then profile link; unlike IfcProperty, an
        /// empty name here goes through S.
        /// </summary>
        protected override string BuildStringSTEP(ReleaseVersion release) { return S(mName) + "," + S(mDescription) + "," + LL(mProperties) + "," + L(mProfileDefinition); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            mName = pString(str, ref pos, len);
            mDescription = pString(str, ref pos, len);
            mProperties.AddRange(pList<IfcProperty>(str, ref pos, len, dictionary));
            mProfileDefinition = pLink<IfcProfileDef>(str, ref pos, len, dictionary);
            // Rebuilds the same back link the public constructor creates, but only when the
            // profile reference resolved to an object.
            if (mProfileDefinition != null)
                mProfileDefinition.mHasProperties.AddUnique(this);
        }
    }
    /// <summary>The Pset_ProfileMechanical properties of a profile, each written when set.</summary>
    public class Pset_ProfileMechanical
    {
        /// <summary>
        /// The only state: every value set below is stored in this entity and reaches output
        /// through it, not through this wrapper.
        /// </summary>
        private IfcProfileProperties mProperties;
        public Pset_ProfileMechanical(IfcProfileDef profile)
        {
            // Each wrapper creates its own IfcProfileProperties on the profile under the fixed
            // name Pset_ProfileMechanical.
            mProperties = new IfcProfileProperties("Pset_ProfileMechanical", profile);
        }
        /// <summary>
        /// Each setter is write-only and forwards to SetMeasure with a measure keyword. For
        /// example, CrossSectionArea = 0.005 stores a single value named CrossSectionArea holding
        /// IfcMeasureValue(0.005, "IFCAREAMEASURE"). TorsionalConstantX uses the moment-of-inertia
        /// keyword, as the two MomentOfInertia setters do.
        /// </summary>
        public double CrossSectionArea { set { mProperties.SetMeasure("CrossSectionArea", value, "IFCAREAMEASURE"); } }
        public double MomentOfInertiaY { set { mProperties.SetMeasure("MomentOfInertiaY", value, "IFCMOMENTOFINERTIAMEASURE"); } }
        public double MomentOfInertiaZ { set { mProperties.SetMeasure("MomentOfInertiaZ", value, "IFCMOMENTOFINERTIAMEASURE"); } }
        public double TorsionalConstantX { set { mProperties.SetMeasure("TorsionalConstantX", value, "IFCMOMENTOFINERTIAMEASURE"); } }
        public double MassPerLength { set { mProperties.SetMeasure("MassPerLength", value, "IFCMASSPERLENGTHMEASURE"); } }
        public double ShearAreaY { set { mProperties.SetMeasure("ShearAreaY", value, "IFCAREAMEASURE"); } }
        public double ShearAreaZ { set { mProperties.SetMeasure("ShearAreaZ", value, "IFCAREAMEASURE"); } }
    }

    /// <summary>IfcProfileDef: ProfileType, ProfileName.</summary>
    [Serializable]
    public class IfcProfileDef : BaseClassIfc
    {
        /// <summary>
        /// AREA is both the default and the fallback given to pEnum when parsing.
        /// </summary>
        internal IfcProfileTypeEnum mProfileType = IfcProfileTypeEnum.AREA;
        internal string mProfileName = "";
        internal SET<IfcProfileProperties> mHasProperties = new SET<IfcProfileProperties>();
        public string Name { get { return mProfileName; } set { mProfileName = value ?? ""; } }
        public SET<IfcProfileProperties> HasProperties { get { return mHasProperties; } }
        internal IfcProfileDef() : base() { }
        /// <summary>A named profile with no geometry (IfcProfileDef is instantiable from IFC4 on).</summary>
        public IfcProfileDef(DatabaseIfc db, string name) : base(db) { Name = name; }
        /// <summary>
        /// mHasProperties is not written. The relation is stored in IfcProfileProperties' profile
        /// link, and that class's parse refills this set.
        /// </summary>
        protected override string BuildStringSTEP(ReleaseVersion release) { return E(mProfileType) + "," + S(mProfileName); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            mProfileType = pEnum(str, ref pos, len, IfcProfileTypeEnum.AREA);
            mProfileName = pString(str, ref pos, len);
        }
    }
    /// <summary>IfcParameterizedProfileDef: Position.</summary>
    [Serializable]
    public abstract class IfcParameterizedProfileDef : IfcProfileDef
    {
        internal IfcAxis2Placement2D mPosition = null;
        public IfcAxis2Placement2D Position { get { return mPosition; } set { mPosition = value; } }
        protected IfcParameterizedProfileDef() : base() { }
        protected IfcParameterizedProfileDef(DatabaseIfc db, string name) : base(db, name) { }
        /// <summary>
        /// The Position link follows the base ProfileType and ProfileName fields, matching the
        /// order parse reads them.
        /// </summary>
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + L(mPosition); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            mPosition = pLink<IfcAxis2Placement2D>(str, ref pos, len, dictionary);
        }
    }
    /// <summary>IfcRectangleProfileDef: XDim, YDim.</summary>
    [Serializable]
    public class IfcRectangleProfileDef : IfcParameterizedProfileDef
    {
        /// <summary>
        /// Both dimensions have getters only, so they are set just by the public constructor or by
        /// parse.
        /// </summary>
        internal double mXDim = 0, mYDim = 0;
        public double XDim { get { return mXDim; } }
        public double YDim { get { return mYDim; } }
        internal IfcRectangleProfileDef() : base() { }
        public IfcRectangleProfileDef(DatabaseIfc db, string name, double xDim, double yDim) : base(db, name)
        {
            mXDim = xDim;
            mYDim = yDim;
        }
        /// <summary>
        /// The dimensions are formatted with ParserSTEP.DoubleToString and placed after Position in
        /// the same order parse reads them back.
        /// </summary>
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + ParserSTEP.DoubleToString(mXDim) + "," + ParserSTEP.DoubleToString(mYDim); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            mXDim = pDouble(str, ref pos, len);
            mYDim = pDouble(str, ref pos, len);
        }
    }
    /// <summary>IfcCompositeProfileDef: Profiles, Label.</summary>
    [Serializable]
    public class IfcCompositeProfileDef : IfcProfileDef
    {
        internal SET<IfcProfileDef> mProfiles = new SET<IfcProfileDef>();
        internal string mLabel = "";
        public SET<IfcProfileDef> Profiles { get { return mProfiles; } }
        internal IfcCompositeProfileDef() : base() { }
        /// <summary>
        /// The database is taken from profiles[0], so the list must hold at least one profile; an
        /// empty list makes the List indexer throw ArgumentOutOfRangeException before any set is
        /// filled.
        /// </summary>
        public IfcCompositeProfileDef(string name, List<IfcProfileDef> profiles) : base(profiles[0].Database, name) { mProfiles.AddRange(profiles); }
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + LL(mProfiles) + "," + S(mLabel); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            mProfiles.AddRange(pList<IfcProfileDef>(str, ref pos, len, dictionary));
            // Label is read after the profile list, matching the write order; mLabel has no public
            // setter here, so parsing is what sets it.
            mLabel = pString(str, ref pos, len);
        }
    }
}
