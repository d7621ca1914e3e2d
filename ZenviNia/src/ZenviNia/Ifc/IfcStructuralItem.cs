/*
 * Models the structural-analysis side of an IFC file: analysis items and connections, boundary and
 * connection conditions, eccentricity geometry, and the relations that join members to connections
 * and activities to items. Each class writes its attributes as STEP text in BuildStringSTEP,
 * adding them after the base class's attributes, and parse reads them back in the same order. The
 * relation setters and the link method keep the inverse sets on the joined objects up to date, so
 * a member or connection lists the relations that point to it. A boundary node condition holds six
 * stiffness values, where infinity means fixed and zero means free, and turns them into element
 * releases or node restraints for the analysis model.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;

using ZenviNia.STEP;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.GSA;

namespace ZenviNia.Ifc
{
    /// <summary>What an activity (load or reaction) can act on.</summary>
    public interface IfcStructuralActivityAssignmentSelect { }

    /// <summary>IfcStructuralItem: a member or connection of an analysis model, with its number in the analysis model (ID).</summary>
    [Serializable]
    public abstract class IfcStructuralItem : IfcProduct, IfcStructuralActivityAssignmentSelect
    {
        /// <summary>The number of the node or element this item became (0 when none).</summary>
        public int ID { get; set; } = 0;
        /// <summary>
        /// Inverse of IfcRelConnectsStructuralActivity.RelatingElement.
        /// IfcRelConnectsStructuralActivity.link fills it, both when a relation is built in code
        /// and when one is parsed, and AddUnique keeps a relation from being listed twice.
        /// </summary>
        internal SET<IfcRelConnectsStructuralActivity> mAssignedStructuralActivity = new SET<IfcRelConnectsStructuralActivity>();
        public SET<IfcRelConnectsStructuralActivity> AssignedStructuralActivity { get { return mAssignedStructuralActivity; } }
        protected IfcStructuralItem() : base() { }
        /// <summary>
        /// The duplicate keeps the source's analysis number, so both map to the same node or
        /// element number.
        /// </summary>
        protected IfcStructuralItem(DatabaseIfc db, IfcStructuralItem i, DuplicateOptions options) : base(db, i, options) { ID = i.ID; }
        /// <summary>A new item of the analysis model sm (assigned to it as a group member).</summary>
        protected IfcStructuralItem(IfcStructuralAnalysisModel sm, int id) : base(sm.Database)
        {
            ID = id;
            sm.AddRelated(this);
        }
        /// <summary>
        /// The analysis model's section for a material profile (or profile set, or its usage):
        /// found by the profile's name and material, else created. Null without a profile.
        /// </summary>
        internal static ZenviNia.Structure.Props.StructPropSec detectProp(IfcMaterialSelect ms, StructureAnalysisModel model)
        {
            // The material select is resolved step by step. A usage gives its ForProfileSet. A set
            // gives only its first profile, so a set with two profiles is read as the first alone.
            // Any other select is cast to IfcMaterialProfile. For a plain IfcMaterial that cast is
            // null, and the method returns null.
            IfcMaterialProfileSetUsage usage = ms as IfcMaterialProfileSetUsage;
            IfcMaterialProfileSet set = usage != null ? usage.ForProfileSet : ms as IfcMaterialProfileSet;
            IfcMaterialProfile profile = set != null ? set.MaterialProfiles.FirstOrDefault() : ms as IfcMaterialProfile;
            if (profile == null || profile.Profile == null)
                return null;
            IfcMaterial material = profile.Material;
            // This call runs for its side effect on model.Analysis; its result is not kept, and
            // CreateSection still receives the IFC material.
            if (material != null)
                material.GetOrAddStructMaterial(model.Analysis);
            return model.Analysis.CreateSection(profile.Name, profile.Profile, material, Guid.Empty);
        }
        /// <summary>The physical element this analysis item stands for (IfcRelAssignsToProduct), or null.</summary>
        internal virtual IfcElement GetParentElement()
        {
            // Only IfcRelAssignsToProduct assignments are checked, in set order. The first one
            // whose RelatingProduct is an IfcElement is returned, and assignments to other product
            // kinds are skipped.
            foreach (IfcRelAssignsToProduct rel in mHasAssignments.OfType<IfcRelAssignsToProduct>())
            {
                IfcElement element = rel.RelatingProduct as IfcElement;
                if (element != null)
                    return element;
            }
            return null;
        }
    }
    /// <summary>IfcStructuralConnection: AppliedCondition.</summary>
    [Serializable]
    public abstract class IfcStructuralConnection : IfcStructuralItem
    {
        /// <summary>
        /// Null is allowed and is written as an empty link.
        /// </summary>
        internal IfcBoundaryCondition mAppliedCondition = null;
        /// <summary>
        /// Inverse of IfcRelConnectsStructuralMember.RelatedStructuralConnection; that setter adds
        /// and removes entries here.
        /// </summary>
        internal SET<IfcRelConnectsStructuralMember> mConnectsStructuralMembers = new SET<IfcRelConnectsStructuralMember>();
        public IfcBoundaryCondition AppliedCondition { get { return mAppliedCondition; } set { mAppliedCondition = value; } }
        public SET<IfcRelConnectsStructuralMember> ConnectsStructuralMembers { get { return mConnectsStructuralMembers; } }
        protected IfcStructuralConnection() : base() { }
        /// <summary>
        /// Only the applied condition is copied. The relations in ConnectsStructuralMembers come
        /// back when each relation is duplicated, because its constructor goes through the
        /// RelatedStructuralConnection setter.
        /// </summary>
        protected IfcStructuralConnection(DatabaseIfc db, IfcStructuralConnection c, DuplicateOptions options) : base(db, c, options) { mAppliedCondition = db.Factory.Duplicate(c.mAppliedCondition); }
        /// <summary>
        /// An ID of 0 marks a connection that has no analysis number yet.
        /// </summary>
        protected IfcStructuralConnection(IfcStructuralAnalysisModel sm) : base(sm, 0) { }
        protected IfcStructuralConnection(IfcStructuralAnalysisModel sm, int id) : base(sm, id) { }
        /// <summary>
        /// AppliedCondition follows the inherited attributes, and parse reads it at the same
        /// position.
        /// </summary>
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + L(mAppliedCondition); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            mAppliedCondition = pLink<IfcBoundaryCondition>(str, ref pos, len, dictionary);
        }
    }
    /// <summary>IfcBoundaryCondition: Name.</summary>
    [Serializable]
    public abstract class IfcBoundaryCondition : BaseClassIfc
    {
        internal string mName = "";
        /// <summary>
        /// A null is stored as an empty string, so S(mName) always receives a string.
        /// </summary>
        public string Name { get { return mName; } set { mName = value ?? ""; } }
        protected IfcBoundaryCondition() : base() { }
        protected IfcBoundaryCondition(DatabaseIfc db) : base(db) { }
        /// <summary>
        /// Name is the first attribute, so nothing from the base class is written before it.
        /// </summary>
        protected override string BuildStringSTEP(ReleaseVersion release) { return S(mName); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            mName = pString(str, ref pos, len);
        }
    }
    /// <summary>
    /// IfcBoundaryNodeCondition: TranslationalStiffnessX, Y, Z, RotationalStiffnessX, Y, Z. Each is
    /// fixed (TRUE, kept as infinity), free (FALSE, 0), a stiffness, or unset (NaN).
    /// </summary>
    [Serializable]
    public class IfcBoundaryNodeCondition : IfcBoundaryCondition
    {
        /// <summary>
        /// Indices 0 to 2 hold the translational X, Y and Z values and indices 3 to 5 the
        /// rotational ones. NaN stands for unset, +infinity for fixed, 0 for free, and any other
        /// value is a spring stiffness.
        /// </summary>
        internal double[] mStiffness = new double[] { double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN };
        internal IfcBoundaryNodeCondition() : base() { }
        /// <summary>
        /// The array is cloned so that the copy and the source do not share stiffness values.
        /// </summary>
        internal IfcBoundaryNodeCondition(DatabaseIfc db, IfcBoundaryNodeCondition c) : base(db) { mName = c.mName; mStiffness = (double[])c.mStiffness.Clone(); }
        /// <summary>A condition fixing (true) or freeing (false) each of the six directions.</summary>
        public IfcBoundaryNodeCondition(DatabaseIfc db, string name, bool x, bool y, bool z, bool xx, bool yy, bool zz) : base(db)
        {
            Name = name;
            bool[] fixity = new bool[] { x, y, z, xx, yy, zz };
            for (int i = 0; i < 6; i++)
                mStiffness[i] = fixity[i] ? double.PositiveInfinity : 0;
        }
        /// <summary>
        /// Only +infinity counts as fixed, so a large finite stiffness is still treated as a
        /// spring.
        /// </summary>
        internal bool IsFixed(int direction) { return double.IsPositiveInfinity(mStiffness[direction]); }
        /// <summary>The end release of an element: every direction that is not fixed is released, with its stiffness when one is given.</summary>
        internal StructElementRelease ElementRelease()
        {
            // A direction is released whenever it is not fixed, which covers free, spring and
            // unset (NaN) directions alike.
            StructElementRelease release = new StructElementRelease(!IsFixed(0), !IsFixed(1), !IsFixed(2), !IsFixed(3), !IsFixed(4), !IsFixed(5));
            // Infinity and 0 become NaN, so only true spring values reach the release. For
            // example, stiffnesses {inf, 0, 5000, NaN, NaN, NaN} give flags false, true, true,
            // true, true, true with Sx = NaN, Sy = NaN and Sz = 5000.
            double[] s = mStiffness.Select(x => double.IsInfinity(x) || x == 0 ? double.NaN : x).ToArray();
            release.Sx = s[0];
            release.Sy = s[1];
            release.Sz = s[2];
            release.Sxx = s[3];
            release.Syy = s[4];
            release.Szz = s[5];
            return release;
        }
        /// <summary>Restrains the node in each fixed direction.</summary>
        internal void addRestraint(GSANode node)
        {
            // Only infinite stiffness restrains a node; springs, free directions and unset
            // directions are all left unrestrained.
            node.Restraint = new StructNodeRestraint(IsFixed(0), IsFixed(1), IsFixed(2), IsFixed(3), IsFixed(4), IsFixed(5));
        }
        /// <summary>
        /// This is the inverse of parseStiffness. The keyword names the measure type used for
        /// finite values. For example, 2500 in a rotational slot is written as
        /// IFCROTATIONALSTIFFNESSMEASURE(2500), with the number formatted by DoubleToString.
        /// </summary>
        private static string stiffnessToString(double d, string keyword)
        {
            if (double.IsNaN(d))
                return "$";
            if (double.IsPositiveInfinity(d))
                return "IFCBOOLEAN(.T.)";
            if (d == 0)
                return "IFCBOOLEAN(.F.)";
            return keyword + "(" + ParserSTEP.DoubleToString(d) + ")";
        }
        private static double parseStiffness(string field)
        {
            string keyword = ParserSTEP.TypeOfValue(field);
            string inner = field.Trim();
            // Both a typed IFCBOOLEAN(...) and a bare .T. or .F. are read as booleans. A .T.
            // anywhere in the field gives +infinity, and anything else in this branch gives 0.
            if (keyword == "IFCBOOLEAN" || inner == ".T." || inner == ".F.")
                return inner.Contains(".T.") ? double.PositiveInfinity : 0;
            return ParserSTEP.ParseDouble(field);
        }
        protected override string BuildStringSTEP(ReleaseVersion release)
        {
            string result = base.BuildStringSTEP(release);
            // The first three slots use the linear measure keyword and the last three the
            // rotational one.
            for (int i = 0; i < 6; i++)
                result += "," + stiffnessToString(mStiffness[i], i < 3 ? "IFCLINEARSTIFFNESSMEASURE" : "IFCROTATIONALSTIFFNESSMEASURE");
            return result;
        }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            for (int i = 0; i < 6; i++)
                mStiffness[i] = parseStiffness(ParserSTEP.StripField(str, ref pos, len));
        }
    }
    /// <summary>IfcStructuralConnectionCondition: Name.</summary>
    [Serializable]
    public abstract class IfcStructuralConnectionCondition : BaseClassIfc
    {
        internal string mName = "";
        public string Name { get { return mName; } set { mName = value ?? ""; } }
        protected IfcStructuralConnectionCondition() : base() { }
        protected IfcStructuralConnectionCondition(DatabaseIfc db) : base(db) { }
        /// <summary>
        /// As in IfcBoundaryCondition, Name is the only attribute and nothing from the base class
        /// comes before it.
        /// </summary>
        protected override string BuildStringSTEP(ReleaseVersion release) { return S(mName); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            mName = pString(str, ref pos, len);
        }
    }
    /// <summary>IfcConnectionGeometry.</summary>
    [Serializable]
    public abstract class IfcConnectionGeometry : BaseClassIfc
    {
        protected IfcConnectionGeometry() : base() { }
        protected IfcConnectionGeometry(DatabaseIfc db) : base(db) { }
    }
    /// <summary>IfcConnectionPointEccentricity: PointOnRelatingElement, PointOnRelatedElement, EccentricityInX, Y, Z.</summary>
    [Serializable]
    public class IfcConnectionPointEccentricity : IfcConnectionGeometry
    {
        internal IfcPointOrVertexPoint mPointOnRelatingElement = null, mPointOnRelatedElement = null;
        /// <summary>
        /// NaN marks an eccentricity component that was not given.
        /// </summary>
        internal double mEccentricityInX = double.NaN, mEccentricityInY = double.NaN, mEccentricityInZ = double.NaN;
        public IfcPointOrVertexPoint PointOnRelatingElement { get { return mPointOnRelatingElement; } }
        internal IfcConnectionPointEccentricity() : base() { }
        public IfcConnectionPointEccentricity(DatabaseIfc db, IfcPointOrVertexPoint point, double x, double y, double z) : base(db)
        {
            mPointOnRelatingElement = point;
            mEccentricityInX = x;
            mEccentricityInY = y;
            mEccentricityInZ = z;
        }
        /// <summary>The eccentricity vector; invalid when no component is given.</summary>
        internal Vector3d EccentricityVector
        {
            get
            {
                // When all three components are NaN, the result is Vector3d.Unset, so callers can
                // tell "no eccentricity" apart from a zero offset.
                if (double.IsNaN(mEccentricityInX) && double.IsNaN(mEccentricityInY) && double.IsNaN(mEccentricityInZ))
                    return Vector3d.Unset;
                // Missing components count as 0. For example, (NaN, 0.1, NaN) gives (0, 0.1, 0).
                return new Vector3d(double.IsNaN(mEccentricityInX) ? 0 : mEccentricityInX, double.IsNaN(mEccentricityInY) ? 0 : mEccentricityInY, double.IsNaN(mEccentricityInZ) ? 0 : mEccentricityInZ);
            }
        }
        protected override string BuildStringSTEP(ReleaseVersion release)
        {
            // The points are cast to BaseClassIfc because the field type is an interface, and L
            // takes a BaseClassIfc.
            return L(mPointOnRelatingElement as BaseClassIfc) + "," + L(mPointOnRelatedElement as BaseClassIfc) + "," + D(mEccentricityInX) + "," + D(mEccentricityInY) + "," + D(mEccentricityInZ);
        }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            mPointOnRelatingElement = pLink<IfcPointOrVertexPoint>(str, ref pos, len, dictionary);
            mPointOnRelatedElement = pLink<IfcPointOrVertexPoint>(str, ref pos, len, dictionary);
            mEccentricityInX = pDouble(str, ref pos, len);
            mEccentricityInY = pDouble(str, ref pos, len);
            mEccentricityInZ = pDouble(str, ref pos, len);
        }
    }
    /// <summary>
    /// IfcRelConnectsStructuralMember: RelatingStructuralMember, RelatedStructuralConnection,
    /// AppliedCondition, AdditionalConditions, SupportedLength, ConditionCoordinateSystem.
    /// </summary>
    [Serializable]
    public class IfcRelConnectsStructuralMember : IfcRelConnects
    {
        internal const string sType = "IfcRelConnectsStructuralMember";
        internal IfcStructuralMember mRelatingStructuralMember = null;
        internal IfcStructuralConnection mRelatedStructuralConnection = null;
        internal IfcBoundaryCondition mAppliedCondition = null;
        internal IfcStructuralConnectionCondition mAdditionalConditions = null;
        internal double mSupportedLength = double.NaN;
        internal IfcAxis2Placement3D mConditionCoordinateSystem = null;
        public IfcStructuralMember RelatingStructuralMember
        {
            get { return mRelatingStructuralMember; }
            set
            {
                // The relation is removed from the old member's inverse set before it is added to
                // the new one. AddUnique prevents duplicates when the same member is assigned
                // again, and assigning null only detaches.
                if (mRelatingStructuralMember != null)
                    mRelatingStructuralMember.ConnectionRelations.Remove(this);
                mRelatingStructuralMember = value;
                if (value != null)
                    value.ConnectionRelations.AddUnique(this);
            }
        }
        public IfcStructuralConnection RelatedStructuralConnection
        {
            get { return mRelatedStructuralConnection; }
            set
            {
                // Works like the member setter, but on the connection's mConnectsStructuralMembers
                // set.
                if (mRelatedStructuralConnection != null)
                    mRelatedStructuralConnection.mConnectsStructuralMembers.Remove(this);
                mRelatedStructuralConnection = value;
                if (value != null)
                    value.mConnectsStructuralMembers.AddUnique(this);
            }
        }
        public IfcBoundaryCondition AppliedCondition { get { return mAppliedCondition; } set { mAppliedCondition = value; } }
        internal IfcRelConnectsStructuralMember() : base() { }
        internal IfcRelConnectsStructuralMember(DatabaseIfc db, IfcRelConnectsStructuralMember r, DuplicateOptions options) : base(db, r)
        {
            // Goes through the setter so the duplicated connection's inverse set gains this
            // relation.
            RelatedStructuralConnection = db.Factory.Duplicate(r.mRelatedStructuralConnection, options);
            mAppliedCondition = db.Factory.Duplicate(r.mAppliedCondition);
            mSupportedLength = r.mSupportedLength;
            mConditionCoordinateSystem = db.Factory.Duplicate(r.mConditionCoordinateSystem);
        }
        protected IfcRelConnectsStructuralMember(IfcStructuralMember member, IfcStructuralConnection connection) : base(member.Database)
        {
            // Assigning through the setters rather than the fields registers the relation on both
            // the member and the connection.
            RelatingStructuralMember = member;
            RelatedStructuralConnection = connection;
        }
        /// <summary>
        /// Connects member to connection at its start or end, with the extremity's boundary and
        /// connection conditions, supported length and placement. An eccentricity gives an
        /// IfcRelConnectsWithEccentricity.
        /// </summary>
        internal static IfcRelConnectsStructuralMember Create(IfcStructuralMember member, IfcStructuralConnection connection, bool isStart, IfcStructuralCurveMember.ExtremityAttributes attributes)
        {
            IfcRelConnectsStructuralMember rel;
            // An eccentricity tuple becomes an IfcRelConnectsWithEccentricity whose
            // IfcConnectionPointEccentricity has no point, only the X, Y and Z offsets.
            if (attributes != null && attributes.Eccentricity != null)
            {
                Tuple<double, double, double> e = attributes.Eccentricity;
                rel = new IfcRelConnectsWithEccentricity(member, connection, new IfcConnectionPointEccentricity(member.Database, null, e.Item1, e.Item2, e.Item3));
            }
            else
                rel = new IfcRelConnectsStructuralMember(member, connection);
            // The relation's Name records which end of the member it joins.
            rel.Name = isStart ? "Start" : "End";
            if (attributes != null)
            {
                rel.mAppliedCondition = attributes.BoundaryCondition;
                rel.mAdditionalConditions = attributes.StructuralConnectionCondition;
                // A supported length of 0 or less leaves the field at NaN, so it is written as
                // unset.
                if (attributes.SupportedLength > 0)
                    rel.mSupportedLength = attributes.SupportedLength;
                rel.mConditionCoordinateSystem = attributes.Placement;
            }
            return rel;
        }
        protected override string BuildStringSTEP(ReleaseVersion release)
        {
            // The attribute order here must match the sequence of reads in parse.
            return base.BuildStringSTEP(release) + "," + L(mRelatingStructuralMember) + "," + L(mRelatedStructuralConnection) + "," + L(mAppliedCondition) + "," + L(mAdditionalConditions) + "," + D(mSupportedLength) + "," + L(mConditionCoordinateSystem);
        }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            // parse also goes through the setters, so reading a file rebuilds the member and
            // connection inverse sets.
            RelatingStructuralMember = pLink<IfcStructuralMember>(str, ref pos, len, dictionary);
            RelatedStructuralConnection = pLink<IfcStructuralConnection>(str, ref pos, len, dictionary);
            mAppliedCondition = pLink<IfcBoundaryCondition>(str, ref pos, len, dictionary);
            mAdditionalConditions = pLink<IfcStructuralConnectionCondition>(str, ref pos, len, dictionary);
            mSupportedLength = pDouble(str, ref pos, len);
            mConditionCoordinateSystem = pLink<IfcAxis2Placement3D>(str, ref pos, len, dictionary);
        }
        protected override bool DisposeWorker(bool children)
        {
            // Clearing both ends first removes this relation from the member's and the
            // connection's inverse sets before the base disposal runs.
            RelatingStructuralMember = null;
            RelatedStructuralConnection = null;
            return base.DisposeWorker(children);
        }
    }
    /// <summary>IfcRelConnectsWithEccentricity: ConnectionConstraint.</summary>
    [Serializable]
    public class IfcRelConnectsWithEccentricity : IfcRelConnectsStructuralMember
    {
        internal IfcConnectionGeometry mConnectionConstraint = null;
        public IfcConnectionGeometry ConnectionConstraint { get { return mConnectionConstraint; } }
        internal IfcRelConnectsWithEccentricity() : base() { }
        internal IfcRelConnectsWithEccentricity(DatabaseIfc db, IfcRelConnectsWithEccentricity r, DuplicateOptions options) : base(db, r, options) { mConnectionConstraint = db.Factory.Duplicate(r.mConnectionConstraint); }
        /// <summary>
        /// The constraint can be any IfcConnectionGeometry; Create passes an
        /// IfcConnectionPointEccentricity.
        /// </summary>
        public IfcRelConnectsWithEccentricity(IfcStructuralMember member, IfcStructuralConnection connection, IfcConnectionGeometry constraint) : base(member, connection) { mConnectionConstraint = constraint; }
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + L(mConnectionConstraint); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            mConnectionConstraint = pLink<IfcConnectionGeometry>(str, ref pos, len, dictionary);
        }
    }
    /// <summary>IfcRelConnectsStructuralActivity: RelatingElement, RelatedStructuralActivity.</summary>
    [Serializable]
    public class IfcRelConnectsStructuralActivity : IfcRelConnects
    {
        internal IfcStructuralActivityAssignmentSelect mRelatingElement = null;
        internal IfcStructuralActivity mRelatedStructuralActivity = null;
        public IfcStructuralActivityAssignmentSelect RelatingElement { get { return mRelatingElement; } }
        public IfcStructuralActivity RelatedStructuralActivity { get { return mRelatedStructuralActivity; } }
        internal IfcRelConnectsStructuralActivity() : base() { }
        public IfcRelConnectsStructuralActivity(IfcStructuralActivityAssignmentSelect item, IfcStructuralActivity activity) : base(activity.Database)
        {
            // The constructor and parse both go through link, so the back references are set the
            // same way in either case.
            link(item, activity);
        }
        private void link(IfcStructuralActivityAssignmentSelect item, IfcStructuralActivity activity)
        {
            mRelatingElement = item;
            mRelatedStructuralActivity = activity;
            // Only an IfcStructuralItem has an inverse set here; other select types are stored on
            // this relation alone.
            IfcStructuralItem si = item as IfcStructuralItem;
            if (si != null)
                si.mAssignedStructuralActivity.AddUnique(this);
            // The activity holds a single back reference, so linking it again overwrites the
            // earlier relation. A null activity is accepted.
            if (activity != null)
                activity.mAssignedToStructuralItem = this;
        }
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + L(mRelatingElement as BaseClassIfc) + "," + L(mRelatedStructuralActivity); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            // The item is read before the activity, matching the order in BuildStringSTEP.
            IfcStructuralActivityAssignmentSelect item = pLink<IfcStructuralActivityAssignmentSelect>(str, ref pos, len, dictionary);
            link(item, pLink<IfcStructuralActivity>(str, ref pos, len, dictionary));
        }
    }
}
