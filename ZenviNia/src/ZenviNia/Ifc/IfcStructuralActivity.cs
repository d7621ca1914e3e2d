/*
 * Models structural analysis loads and the activities that carry them. An activity refers to one
 * load and says whether its values are in global or local coordinates. An action registers itself
 * with a load case and, when given, connects to an analysis item through
 * IfcRelConnectsStructuralActivity. Load classes keep force, moment and displacement components as
 * doubles, with NaN standing for an unset value, and their public getters read NaN as 0.
 * Serialization chains through base.BuildStringSTEP and base.parse in attribute order, as
 * elsewhere in the model. The duplicating constructors copy fields from a source object into the
 * target database.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;

using ZenviNia.STEP;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.Ifc
{
    /// <summary>Factors from the IFC model's units to SI: forces (mVL), planar forces (mF), moments (mM).</summary>
    internal class act
    {
        /// <summary>
        /// Each factor defaults to 1, which leaves values unscaled.
        /// </summary>
        internal double mF = 1, mVL = 1, mM = 1;
        internal act() { }
        /// <summary>
        /// The parameter order differs from the field declaration order: force goes to mVL,
        /// planarForce to mF and moment to mM. For example, act(1000, 1, 1) gives mVL = 1000, mF =
        /// 1 and mM = 1.
        /// </summary>
        internal act(double force, double planarForce, double moment)
        {
            mVL = force;
            mF = planarForce;
            mM = moment;
        }
    }
    /// <summary>IfcStructuralActivity: AppliedLoad, GlobalOrLocal.</summary>
    [Serializable]
    public abstract class IfcStructuralActivity : IfcProduct
    {
        internal IfcStructuralLoad mAppliedLoad = null;
        internal IfcGlobalOrLocalEnum mGlobalOrLocal = IfcGlobalOrLocalEnum.GLOBAL_COORDS;
        /// <summary>
        /// Read-only here; it is set from the connecting relationship's side.
        /// </summary>
        internal IfcRelConnectsStructuralActivity mAssignedToStructuralItem = null;
        public IfcStructuralLoad AppliedLoad { get { return mAppliedLoad; } set { mAppliedLoad = value; } }
        public IfcGlobalOrLocalEnum GlobalOrLocal { get { return mGlobalOrLocal; } set { mGlobalOrLocal = value; } }
        public IfcRelConnectsStructuralActivity AssignedToStructuralItem { get { return mAssignedToStructuralItem; } }
        protected IfcStructuralActivity() : base() { }
        protected IfcStructuralActivity(DatabaseIfc db, IfcStructuralActivity a, DuplicateOptions options) : base(db, a, options)
        {
            // The load is routed through db.Factory.Duplicate, so the copy refers to the load as
            // the target database holds it, not necessarily the source object.
            mAppliedLoad = db.Factory.Duplicate(a.mAppliedLoad);
            mGlobalOrLocal = a.mGlobalOrLocal;
        }
        /// <summary>
        /// Takes its database from the load, so load must not be null.
        /// </summary>
        protected IfcStructuralActivity(IfcStructuralLoad load, IfcGlobalOrLocalEnum globalOrLocal) : base(load.Database)
        {
            mAppliedLoad = load;
            mGlobalOrLocal = globalOrLocal;
        }
        /// <summary>
        /// AppliedLoad is written as an entity reference, followed by the coordinate enumeration.
        /// </summary>
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + L(mAppliedLoad) + "," + E(mGlobalOrLocal); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            mAppliedLoad = pLink<IfcStructuralLoad>(str, ref pos, len, dictionary);
            // A missing or unrecognised enumeration falls back to GLOBAL_COORDS.
            mGlobalOrLocal = pEnum(str, ref pos, len, IfcGlobalOrLocalEnum.GLOBAL_COORDS);
        }
    }
    /// <summary>IfcStructuralAction: DestabilizingLoad.</summary>
    [Serializable]
    public abstract class IfcStructuralAction : IfcStructuralActivity
    {
        protected IfcStructuralAction() : base() { }
        protected IfcStructuralAction(DatabaseIfc db, IfcStructuralAction a, DuplicateOptions options) : base(db, a, options) { }
        /// <summary>An action of load case lc on item (which may be null), with extent as its shape.</summary>
        protected IfcStructuralAction(IfcStructuralLoadCase lc, IfcStructuralActivityAssignmentSelect item, IfcStructuralLoad load, IfcTopologyRepresentation extent, bool global) : base(load, global ? IfcGlobalOrLocalEnum.GLOBAL_COORDS : IfcGlobalOrLocalEnum.LOCAL_COORDS)
        {
            // Registers with the load case first, so lc must not be null. A null item creates no
            // relationship, and a null extent leaves Representation unset.
            lc.AddRelated(this);
            if (item != null)
                new IfcRelConnectsStructuralActivity(item, this);
            if (extent != null)
                Representation = new IfcProductDefinitionShape(extent);
        }
        /// <summary>
        /// Before IFC4 the action ends with two fields, .F. and $; from IFC4 it ends with one $.
        /// parse skips the same count for each release.
        /// </summary>
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + (release < ReleaseVersion.IFC4 ? ",.F.,$" : ",$"); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            pSkip(str, ref pos, len);
            if (release < ReleaseVersion.IFC4)
                pSkip(str, ref pos, len);
        }
        /// <summary>Adds this action's load to the analysis model's load case lc, scaled by the factors in a.</summary>
        internal virtual void ApplyLoads(StructLoadCase lc, act a) { }
    }
    /// <summary>IfcStructuralCurveAction: ProjectedOrTrue, PredefinedType.</summary>
    [Serializable]
    public class IfcStructuralCurveAction : IfcStructuralAction
    {
        internal IfcProjectedOrTrueLengthEnum mProjectedOrTrue = IfcProjectedOrTrueLengthEnum.TRUE_LENGTH;
        internal IfcStructuralCurveActivityTypeEnum mPredefinedType = IfcStructuralCurveActivityTypeEnum.NOTDEFINED;
        internal IfcStructuralCurveAction() : base() { }
        internal IfcStructuralCurveAction(DatabaseIfc db, IfcStructuralCurveAction a, DuplicateOptions options) : base(db, a, options)
        {
            mProjectedOrTrue = a.mProjectedOrTrue;
            mPredefinedType = a.mPredefinedType;
        }
        /// <summary>
        /// A curve action is tied to a curve member and gets no extent; projected selects
        /// PROJECTED_LENGTH, otherwise TRUE_LENGTH.
        /// </summary>
        public IfcStructuralCurveAction(IfcStructuralLoadCase lc, IfcStructuralCurveMember member, IfcStructuralLoad load, bool global, bool projected, IfcStructuralCurveActivityTypeEnum type) : base(lc, member, load, null, global)
        {
            mProjectedOrTrue = projected ? IfcProjectedOrTrueLengthEnum.PROJECTED_LENGTH : IfcProjectedOrTrueLengthEnum.TRUE_LENGTH;
            mPredefinedType = type;
        }
        /// <summary>
        /// ProjectedOrTrue precedes PredefinedType, in both writing and reading.
        /// </summary>
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + E(mProjectedOrTrue) + "," + E(mPredefinedType); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            mProjectedOrTrue = pEnum(str, ref pos, len, IfcProjectedOrTrueLengthEnum.TRUE_LENGTH);
            mPredefinedType = pEnum(str, ref pos, len, IfcStructuralCurveActivityTypeEnum.NOTDEFINED);
        }
    }
    /// <summary>IfcStructuralSurfaceAction: ProjectedOrTrue, PredefinedType.</summary>
    [Serializable]
    public class IfcStructuralSurfaceAction : IfcStructuralAction
    {
        internal IfcProjectedOrTrueLengthEnum mProjectedOrTrue = IfcProjectedOrTrueLengthEnum.TRUE_LENGTH;
        internal IfcStructuralSurfaceActivityTypeEnum mPredefinedType = IfcStructuralSurfaceActivityTypeEnum.NOTDEFINED;
        internal IfcStructuralSurfaceAction() : base() { }
        internal IfcStructuralSurfaceAction(DatabaseIfc db, IfcStructuralSurfaceAction a, DuplicateOptions options) : base(db, a, options)
        {
            mProjectedOrTrue = a.mProjectedOrTrue;
            mPredefinedType = a.mPredefinedType;
        }
        /// <summary>
        /// Both shorter overloads forward to the full constructor, one without an extent and one
        /// without an item.
        /// </summary>
        public IfcStructuralSurfaceAction(IfcStructuralLoadCase lc, IfcStructuralActivityAssignmentSelect item, IfcStructuralLoad load, bool global, bool projected, IfcStructuralSurfaceActivityTypeEnum type) : this(lc, item, load, null, global, projected, type) { }
        public IfcStructuralSurfaceAction(IfcStructuralLoadCase lc, IfcStructuralLoad load, IfcFaceSurface extent, bool global, bool projected, IfcStructuralSurfaceActivityTypeEnum type) : this(lc, null, load, extent, global, projected, type) { }
        public IfcStructuralSurfaceAction(IfcStructuralLoadCase lc, IfcStructuralActivityAssignmentSelect item, IfcStructuralLoad load, IfcFaceSurface extent, bool global, bool projected, IfcStructuralSurfaceActivityTypeEnum type)
            : base(lc, item, load, extent == null ? null : new IfcTopologyRepresentation(lc.Database.Factory.SubContext(IfcGeometricRepresentationSubContext.SubContextIdentifier.Reference), extent), global)
        {
            mProjectedOrTrue = projected ? IfcProjectedOrTrueLengthEnum.PROJECTED_LENGTH : IfcProjectedOrTrueLengthEnum.TRUE_LENGTH;
            mPredefinedType = type;
        }
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + E(mProjectedOrTrue) + "," + E(mPredefinedType); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            mProjectedOrTrue = pEnum(str, ref pos, len, IfcProjectedOrTrueLengthEnum.TRUE_LENGTH);
            mPredefinedType = pEnum(str, ref pos, len, IfcStructuralSurfaceActivityTypeEnum.NOTDEFINED);
        }
    }
    /// <summary>IfcStructuralReaction.</summary>
    [Serializable]
    public abstract class IfcStructuralReaction : IfcStructuralActivity
    {
        protected IfcStructuralReaction() : base() { }
        protected IfcStructuralReaction(DatabaseIfc db, IfcStructuralReaction r, DuplicateOptions options) : base(db, r, options) { }
        protected IfcStructuralReaction(IfcStructuralLoad load, IfcGlobalOrLocalEnum globalOrLocal) : base(load, globalOrLocal) { }
    }

    /// <summary>IfcStructuralLoad: Name.</summary>
    [Serializable]
    public abstract class IfcStructuralLoad : BaseClassIfc
    {
        internal string mName = "";
        public string Name { get { return mName; } set { mName = value ?? ""; } }
        protected IfcStructuralLoad() : base() { }
        protected IfcStructuralLoad(DatabaseIfc db) : base(db) { }
        protected IfcStructuralLoad(DatabaseIfc db, IfcStructuralLoad l) : base(db, l) { mName = l.mName; }
        /// <summary>
        /// Name is the first attribute of every load record and starts the text; nothing comes from
        /// the base class.
        /// </summary>
        protected override string BuildStringSTEP(ReleaseVersion release) { return S(mName); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            mName = pString(str, ref pos, len);
        }
    }
    [Serializable]
    public abstract class IfcStructuralLoadOrResult : IfcStructuralLoad
    {
        protected IfcStructuralLoadOrResult() : base() { }
        protected IfcStructuralLoadOrResult(DatabaseIfc db) : base(db) { }
        protected IfcStructuralLoadOrResult(DatabaseIfc db, IfcStructuralLoadOrResult l) : base(db, l) { }
    }
    /// <summary>IfcStructuralLoadSingleForce: ForceX, ForceY, ForceZ, MomentX, MomentY, MomentZ.</summary>
    [Serializable]
    public class IfcStructuralLoadSingleForce : IfcStructuralLoadStatic
    {
        /// <summary>
        /// NaN marks an unset component; the six fields are written in this order.
        /// </summary>
        internal double mForceX = double.NaN, mForceY = double.NaN, mForceZ = double.NaN, mMomentX = double.NaN, mMomentY = double.NaN, mMomentZ = double.NaN;
        /// <summary>
        /// Maps an unset component to 0 for the public getters.
        /// </summary>
        private static double v(double d) { return double.IsNaN(d) ? 0 : d; }
        public double ForceX { get { return v(mForceX); } set { mForceX = value; } }
        public double ForceY { get { return v(mForceY); } set { mForceY = value; } }
        public double ForceZ { get { return v(mForceZ); } set { mForceZ = value; } }
        public double MomentX { get { return v(mMomentX); } set { mMomentX = value; } }
        public double MomentY { get { return v(mMomentY); } set { mMomentY = value; } }
        public double MomentZ { get { return v(mMomentZ); } set { mMomentZ = value; } }
        /// <summary>
        /// Setting Force stores all three components, so a component that was unset becomes an
        /// explicit number, possibly 0, from then on.
        /// </summary>
        public Vector3d Force { get { return new Vector3d(ForceX, ForceY, ForceZ); } set { mForceX = value.X; mForceY = value.Y; mForceZ = value.Z; } }
        public Vector3d Moment { get { return new Vector3d(MomentX, MomentY, MomentZ); } set { mMomentX = value.X; mMomentY = value.Y; mMomentZ = value.Z; } }
        internal IfcStructuralLoadSingleForce() : base() { }
        internal IfcStructuralLoadSingleForce(DatabaseIfc db, IfcStructuralLoadSingleForce f) : base(db, f)
        {
            mForceX = f.mForceX; mForceY = f.mForceY; mForceZ = f.mForceZ;
            mMomentX = f.mMomentX; mMomentY = f.mMomentY; mMomentZ = f.mMomentZ;
        }
        public IfcStructuralLoadSingleForce(DatabaseIfc db) : base(db) { }
        protected override string BuildStringSTEP(ReleaseVersion release)
        {
            // Writes the raw fields, so unset components reach D as NaN and are not written as the
            // 0 that the getters report.
            return base.BuildStringSTEP(release) + "," + D(mForceX) + "," + D(mForceY) + "," + D(mForceZ) + "," + D(mMomentX) + "," + D(mMomentY) + "," + D(mMomentZ);
        }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            mForceX = pDouble(str, ref pos, len); mForceY = pDouble(str, ref pos, len); mForceZ = pDouble(str, ref pos, len);
            mMomentX = pDouble(str, ref pos, len); mMomentY = pDouble(str, ref pos, len); mMomentZ = pDouble(str, ref pos, len);
        }
    }
    /// <summary>IfcStructuralLoadLinearForce: LinearForceX, Y, Z, LinearMomentX, Y, Z.</summary>
    [Serializable]
    public class IfcStructuralLoadLinearForce : IfcStructuralLoadStatic
    {
        /// <summary>
        /// Indices 0 to 2 hold the linear forces and 3 to 5 the linear moments, in STEP attribute
        /// order.
        /// </summary>
        internal double[] mValues = new double[] { double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN };
        /// <summary>
        /// Reads an unset value at index i as 0.
        /// </summary>
        private double v(int i) { return double.IsNaN(mValues[i]) ? 0 : mValues[i]; }
        public double LinearForceX { get { return v(0); } set { mValues[0] = value; } }
        public double LinearForceY { get { return v(1); } set { mValues[1] = value; } }
        public double LinearForceZ { get { return v(2); } set { mValues[2] = value; } }
        public double LinearMomentX { get { return v(3); } set { mValues[3] = value; } }
        public double LinearMomentY { get { return v(4); } set { mValues[4] = value; } }
        public double LinearMomentZ { get { return v(5); } set { mValues[5] = value; } }
        public Vector3d LinearForce { get { return new Vector3d(v(0), v(1), v(2)); } set { mValues[0] = value.X; mValues[1] = value.Y; mValues[2] = value.Z; } }
        public Vector3d LinearMoment { get { return new Vector3d(v(3), v(4), v(5)); } set { mValues[3] = value.X; mValues[4] = value.Y; mValues[5] = value.Z; } }
        internal IfcStructuralLoadLinearForce() : base() { }
        /// <summary>
        /// Clones the array so the copy and the source do not share component storage.
        /// </summary>
        internal IfcStructuralLoadLinearForce(DatabaseIfc db, IfcStructuralLoadLinearForce l) : base(db, l) { mValues = (double[])l.mValues.Clone(); }
        public IfcStructuralLoadLinearForce(DatabaseIfc db) : base(db) { }
        /// <summary>
        /// All six values are written in index order.
        /// </summary>
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + string.Join(",", mValues.Select(x => D(x))); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            // Reads exactly six values into the existing array, by index.
            for (int i = 0; i < 6; i++)
                mValues[i] = pDouble(str, ref pos, len);
        }
    }
    /// <summary>IfcStructuralLoadPlanarForce: PlanarForceX, Y, Z.</summary>
    [Serializable]
    public class IfcStructuralLoadPlanarForce : IfcStructuralLoadStatic
    {
        internal double mPlanarForceX = double.NaN, mPlanarForceY = double.NaN, mPlanarForceZ = double.NaN;
        private static double v(double d) { return double.IsNaN(d) ? 0 : d; }
        public double PlanarForceX { get { return v(mPlanarForceX); } set { mPlanarForceX = value; } }
        public double PlanarForceY { get { return v(mPlanarForceY); } set { mPlanarForceY = value; } }
        public double PlanarForceZ { get { return v(mPlanarForceZ); } set { mPlanarForceZ = value; } }
        public Vector3d PlanarForce { get { return new Vector3d(PlanarForceX, PlanarForceY, PlanarForceZ); } set { mPlanarForceX = value.X; mPlanarForceY = value.Y; mPlanarForceZ = value.Z; } }
        internal IfcStructuralLoadPlanarForce() : base() { }
        internal IfcStructuralLoadPlanarForce(DatabaseIfc db, IfcStructuralLoadPlanarForce l) : base(db, l)
        {
            mPlanarForceX = l.mPlanarForceX; mPlanarForceY = l.mPlanarForceY; mPlanarForceZ = l.mPlanarForceZ;
        }
        public IfcStructuralLoadPlanarForce(DatabaseIfc db) : base(db) { }
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + D(mPlanarForceX) + "," + D(mPlanarForceY) + "," + D(mPlanarForceZ); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            mPlanarForceX = pDouble(str, ref pos, len); mPlanarForceY = pDouble(str, ref pos, len); mPlanarForceZ = pDouble(str, ref pos, len);
        }
    }
    /// <summary>IfcStructuralLoadSingleDisplacement: DisplacementX, Y, Z, RotationalDisplacementRX, RY, RZ.</summary>
    [Serializable]
    public class IfcStructuralLoadSingleDisplacement : IfcStructuralLoadStatic
    {
        /// <summary>
        /// Indices 0 to 2 hold the translational and 3 to 5 the rotational displacements; no
        /// accessors are defined, so they are reached only through this array.
        /// </summary>
        internal double[] mValues = new double[] { double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, double.NaN };
        internal IfcStructuralLoadSingleDisplacement() : base() { }
        internal IfcStructuralLoadSingleDisplacement(DatabaseIfc db, IfcStructuralLoadSingleDisplacement l) : base(db, l) { mValues = (double[])l.mValues.Clone(); }
        public IfcStructuralLoadSingleDisplacement(DatabaseIfc db) : base(db) { }
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + string.Join(",", mValues.Select(x => D(x))); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            for (int i = 0; i < 6; i++)
                mValues[i] = pDouble(str, ref pos, len);
        }
    }
    /// <summary>IfcStructuralLoadConfiguration: Values, Locations (a load given at positions along a member).</summary>
    [Serializable]
    public class IfcStructuralLoadConfiguration : IfcStructuralLoad
    {
        /// <summary>
        /// Values and Locations are parallel lists: entry i of one belongs to entry i of the other.
        /// </summary>
        internal LIST<IfcStructuralLoadOrResult> mValues = new LIST<IfcStructuralLoadOrResult>();
        /// <summary>
        /// Positions along the member, one per value in Values.
        /// </summary>
        internal List<double> mLocations = new List<double>();
        public LIST<IfcStructuralLoadOrResult> Values { get { return mValues; } }
        public List<double> Locations { get { return mLocations; } }
        internal IfcStructuralLoadConfiguration() : base() { }
        public IfcStructuralLoadConfiguration(IfcStructuralLoadOrResult load, double location) : base(load.Database)
        {
            mValues.Add(load);
            mLocations.Add(location);
        }
        /// <summary>
        /// A null end gives a single-entry configuration, with endLocation ignored.
        /// </summary>
        public IfcStructuralLoadConfiguration(IfcStructuralLoadOrResult start, double startLocation, IfcStructuralLoadOrResult end, double endLocation) : this(start, startLocation)
        {
            if (end != null)
            {
                mValues.Add(end);
                mLocations.Add(endLocation);
            }
        }
        protected override string BuildStringSTEP(ReleaseVersion release)
        {
            // Each location is wrapped in its own one-element list, so two locations a and b are
            // written as ((a),(b)).
            return base.BuildStringSTEP(release) + "," + LL(mValues) + ",(" + string.Join(",", mLocations.Select(x => "(" + ParserSTEP.DoubleToString(x) + ")")) + ")";
        }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            // Appends the parsed references to any values already held.
            mValues.AddRange(pList<IfcStructuralLoadOrResult>(str, ref pos, len, dictionary));
            // Undoes the nesting written by BuildStringSTEP: each outer entry is split again.
            foreach (string field in ParserSTEP.SplitList(ParserSTEP.StripField(str, ref pos, len)))
            {
                List<string> inner = ParserSTEP.SplitList(field);
                // Uses the first inner value, or the whole entry when splitting yields nothing, so
                // a bare number is also accepted.
                mLocations.Add(ParserSTEP.ParseDouble(inner.Count > 0 ? inner[0] : field));
            }
        }
    }
}
