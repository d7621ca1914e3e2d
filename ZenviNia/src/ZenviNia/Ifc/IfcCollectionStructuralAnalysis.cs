/*
 * Defines IFC structural entities: a single force with a warping moment, static and temperature
 * loads, structural members, planar and point actions, point connections and point reactions. Each
 * entity has a copy constructor that duplicates it into a database. It writes its STEP attributes
 * by appending them to its base class's string, and parses them back in the same order after the
 * base parse. Members and point connections also round-trip JSON. Planar and point actions turn
 * their IFC loads into analysis-model loads in ApplyLoads, scaling them by factors taken from the
 * act argument. Point connections join the analysis model's point list and octree when built with
 * an id, and become GSA nodes through AddToAnalysisModel.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Converters;

using Rhino.Geometry;
using Rhino.Display;
using Rhino.DocObjects;
using Rhino.Collections;

using ZenviNia.Structure;
using ZenviNia.Structure.GSA;
using ZenviNia.Structure.StructLoads;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
    /// <summary>
    /// Extends the single force with one extra STEP attribute, the warping moment, which is always
    /// written and read after all inherited attributes.
    /// </summary>
    [Serializable()]
    public class IfcStructuralLoadSingleForceWarping : IfcStructuralLoadSingleForce
    {
        /// <summary>
        /// Unlike the temperature fields below it has no NaN initializer, so an unset warping
        /// moment holds 0.
        /// </summary>
        internal double mWarpingMoment;// : 1 OPTIONAL IfcTorqueMeasure;
        public double WarpingMoment { get { return mWarpingMoment; } set { mWarpingMoment = value; } }
        internal IfcStructuralLoadSingleForceWarping() : base() { }
        internal IfcStructuralLoadSingleForceWarping(DatabaseIfc db, IfcStructuralLoadSingleForceWarping s) : base(db, s)
        {
            mWarpingMoment = s.mWarpingMoment;
        }
        public IfcStructuralLoadSingleForceWarping(DatabaseIfc m) : base(m) { }
        /// <summary>
        /// The comma and value go after the base string, so the attribute order is the one parse
        /// reads back.
        /// </summary>
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + ParserSTEP.DoubleOptionalToString(mWarpingMoment); }
        internal override void parse(string str, ref int pos, ReleaseVersion schema, int index, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, schema, index, dictionary);
            // Must run after base.parse, because pos has to sit past the inherited attributes
            // before the warping moment is read.
            mWarpingMoment = ParserSTEP.StripDouble(str, ref pos, index);
        }
    }
    /// <summary>
    /// Adds no attributes of its own; its constructors only forward to IfcStructuralLoadOrResult.
    /// </summary>
    [Serializable()]
    public abstract class IfcStructuralLoadStatic : IfcStructuralLoadOrResult
    {
        protected IfcStructuralLoadStatic() : base() { }
        protected IfcStructuralLoadStatic(DatabaseIfc db) : base(db) { }
        protected IfcStructuralLoadStatic(DatabaseIfc db, IfcStructuralLoadStatic l) : base(db, l)
        { }
    }
    /// <summary>
    /// Holds three optional temperature differences, written and parsed in the order constant, Y,
    /// Z.
    /// </summary>
    [Serializable()]
    public class IfcStructuralLoadTemperature : IfcStructuralLoadStatic
    {
        /// <summary>
        /// NaN is the initial value for all three deltas and marks a value that was not supplied.
        /// </summary>
        internal double mDeltaT_Constant = double.NaN;// :	OPTIONAL IfcThermodynamicTemperatureMeasure;
        public double DeltaT_Constant { get { return mDeltaT_Constant; } set { mDeltaT_Constant = value; } }
        internal double mDeltaT_Y = double.NaN;// :	OPTIONAL IfcThermodynamicTemperatureMeasure;
        public double DeltaT_Y { get { return mDeltaT_Y; } set { mDeltaT_Y = value; } }
        internal double mDeltaT_Z = double.NaN;// :	OPTIONAL IfcThermodynamicTemperatureMeasure;
        public double DeltaT_Z { get { return mDeltaT_Z; } set { mDeltaT_Z = value; } }
        internal IfcStructuralLoadTemperature() : base() { }
        internal IfcStructuralLoadTemperature(DatabaseIfc db, IfcStructuralLoadTemperature t) : base(db, t)
        {
            mDeltaT_Constant = t.mDeltaT_Constant;
            mDeltaT_Y = t.mDeltaT_Y;
            mDeltaT_Z = t.mDeltaT_Z;
        }
        public IfcStructuralLoadTemperature(DatabaseIfc db) : base(db) { }
        /// <summary>
        /// Assigns the arguments in order: T to the constant delta, TY to Y and TZ to Z.
        /// </summary>
        public IfcStructuralLoadTemperature(DatabaseIfc db, double T, double TY, double TZ) : base(db)
        {
            mDeltaT_Constant = T;
            mDeltaT_Y = TY;
            mDeltaT_Z = TZ;
        }
        /// <summary>
        /// The order constant, Y, Z here must match the three StripDouble calls in parse.
        /// </summary>
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + ParserSTEP.DoubleOptionalToString(mDeltaT_Constant) + "," + ParserSTEP.DoubleOptionalToString(mDeltaT_Y) + "," + ParserSTEP.DoubleOptionalToString(mDeltaT_Z); }
        internal override void parse(string str, ref int pos, ReleaseVersion schema, int index, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, schema, index, dictionary);
            mDeltaT_Constant = ParserSTEP.StripDouble(str, ref pos, index);
            mDeltaT_Y = ParserSTEP.StripDouble(str, ref pos, index);
            mDeltaT_Z = ParserSTEP.StripDouble(str, ref pos, index);
        }
    }
    [Serializable()]
    public abstract class IfcStructuralMember : IfcStructuralItem
    {
        /// <summary>
        /// Relations connecting this member to structural connections, exposed read-only as
        /// ConnectedBy and walked by JSON writing, duplication and disposal.
        /// </summary>
        internal SET<IfcRelConnectsStructuralMember> ConnectionRelations = new SET<IfcRelConnectsStructuralMember>();
        public SET<IfcRelConnectsStructuralMember> ConnectedBy { get { return ConnectionRelations; } }
        /// <summary>
        /// Used only for IFC2x3 in GetParentElement, and disposed together with the member.
        /// </summary>
        internal IfcRelConnectsStructuralElement StructuralElementRelation = null;//0:1 Inverse
        protected IfcStructuralMember() : base() { }
        /// <summary>
        /// Each connection relation is duplicated into the target database and repointed at this
        /// new member, so the copy keeps its connections.
        /// </summary>
        protected IfcStructuralMember(DatabaseIfc db, IfcStructuralMember m, DuplicateOptions options) : base(db, m, options)
        {
            foreach (IfcRelConnectsStructuralMember r in m.ConnectionRelations)
                db.Factory.Duplicate(r).RelatingStructuralMember = this;

        }
        protected IfcStructuralMember(IfcStructuralAnalysisModel sm, IfcMaterialSelect ms, int id) : base(sm, id) { MaterialSelect = ms; }
        public IfcMaterialSelect MaterialSelect { get { return GetMaterialSelect(); } set { SetMaterialSelect(value); } }
        internal override void ReadJson(JObject obj)
        {
            base.ReadJson(obj);
            // Every relation parsed from the JSON array gets this member as its relating member.
            foreach (IfcRelConnectsStructuralMember r in mDatabase.ParseJsonArray<IfcRelConnectsStructuralMember>(obj[IfcRelConnectsStructuralMember.sType] as JArray))
                r.RelatingStructuralMember = this;
        }
        protected override void setJSON(JObject obj, BaseClassIfc host, SetJsonOptions options)
        {
            base.setJSON(obj, host, options);
            // Relations whose connection is the host object are skipped, so a member written
            // nested inside connection #45 does not write its relation to #45 back into that
            // connection.
            JArray subObj = new JArray();
            foreach (IfcRelConnectsStructuralMember r in ConnectionRelations)
            {
                IfcStructuralConnection c = r.RelatedStructuralConnection;
                if (host != null && c.StepId == host.StepId)
                    continue;
                subObj.Add(r.getJson(this, options));
            }

            // The key is only written when at least one relation is left after skipping the host.
            if (subObj.Count > 0) obj[IfcRelConnectsStructuralMember.sType] = subObj;
        }
        /// <summary>
        /// Returns null with no material select, the material itself when the select is an
        /// IfcMaterial, and otherwise the select's primary material.
        /// </summary>
        public IfcMaterial Material
        {
            get
            {
                IfcMaterialSelect ms = MaterialSelect;
                switch (ms)
                {
                    case null: return null;
                    case IfcMaterial mat: return mat;
                    default: return ms.PrimaryMaterial();
                }
            }
        }
        protected override bool DisposeWorker(Boolean children)
        {
            // Loops over a ToList snapshot, so the live set is not enumerated while each relation
            // is disposed.
            foreach (IfcRelConnectsStructuralMember v in ConnectionRelations.ToList())
                v.Dispose(true);
            if (StructuralElementRelation != null)
                StructuralElementRelation.Dispose(children);
            return base.DisposeWorker(children);
        }
        internal override IfcElement GetParentElement()
        {
            // Only IFC2x3 files resolve the parent through StructuralElementRelation; other
            // releases, or a null relation, fall back to the base lookup.
            switch (mDatabase.mRelease)
            {
                case ReleaseVersion.IFC2x3: if (StructuralElementRelation != null) return StructuralElementRelation.RelatingElement as IfcElement; break;
                default: break;
            }
            return base.GetParentElement();
        }
        /// <summary>
        /// Per-element holder: Line starts as Line.Unset, Storeys starts empty and IsActive starts
        /// true.
        /// </summary>
        internal class ElementSpatialInfo { internal IfcBuiltElement BuiltElement; internal Curve Curve; internal Line Line = Line.Unset; internal HashSet<IfcBuildingStorey> Storeys = new HashSet<IfcBuildingStorey>(); internal bool IsActive = true; internal ElementSpatialInfo(IfcBuiltElement e) { BuiltElement = e; } }
    }
    /// <summary>
    /// Every constructor passes CONST as the surface activity type.
    /// </summary>
    [Serializable()]
    public class IfcStructuralPlanarAction : IfcStructuralSurfaceAction
    {
        internal IfcStructuralPlanarAction() : base() { }
        internal IfcStructuralPlanarAction(DatabaseIfc db, IfcStructuralPlanarAction a, DuplicateOptions options) : base(db, a, options) { }
        public IfcStructuralPlanarAction(IfcStructuralLoadCase lc, IfcStructuralActivityAssignmentSelect item, IfcStructuralLoadPlanarForce load, bool global, bool projected) : base(lc, item, load, global, projected, IfcStructuralSurfaceActivityTypeEnum.CONST) { }
        public IfcStructuralPlanarAction(IfcStructuralLoadCase lc, IfcStructuralActivityAssignmentSelect item, IfcStructuralLoadTemperature load, bool global, bool projected) : base(lc, item, load, global, projected, IfcStructuralSurfaceActivityTypeEnum.CONST) { }
        public IfcStructuralPlanarAction(IfcStructuralLoadCase lc, IfcStructuralLoadPlanarForce load, IfcFaceSurface extent, bool global, bool projected) : base(lc, load, extent, global, projected, IfcStructuralSurfaceActivityTypeEnum.CONST) { }
        public IfcStructuralPlanarAction(IfcStructuralLoadCase lc, IfcStructuralActivityAssignmentSelect item, IfcStructuralLoadPlanarForce load, IfcFaceSurface extent, bool global, bool projected) : base(lc, item, load, extent, global, projected, IfcStructuralSurfaceActivityTypeEnum.CONST) { }
        /// <summary>
        /// Loads are only produced when the action is assigned to a surface member and the applied
        /// load is a planar force; base.ApplyLoads runs in every case.
        /// </summary>
        internal override void ApplyLoads(StructLoadCase lc, act a)
        {
            IfcRelConnectsStructuralActivity rcsa = AssignedToStructuralItem;
            if (rcsa != null)
            {
                IfcStructuralActivityAssignmentSelect o = rcsa.RelatingElement;
                if (o is IfcStructuralSurfaceMember m && AppliedLoad is IfcStructuralLoadPlanarForce l)
                {
                    // Projected length maps to true, true length to false, and the result is
                    // passed to each uniform load.
                    bool projected = mProjectedOrTrue == IfcProjectedOrTrueLengthEnum.PROJECTED_LENGTH;
                    AxisReference axis = GlobalOrLocal == IfcGlobalOrLocalEnum.GLOBAL_COORDS ? AxisReference.GLOBAL : AxisReference.LOCAL;
                    // The default label becomes an empty string, so unnamed actions get no load
                    // name.
                    string name = Name == IfcLabel.sDefault ? "" : Name;
                    // Each component at or below the tolerance is skipped; with PlanarForceZ -2.5,
                    // X and Y 0 and tolerance 0.001, one Z load of -2.5 times a.mF is created on
                    // the member's ID.
                    if (Math.Abs(l.PlanarForceX) > mDatabase.Tolerance)
                        lc.createOrAddUniform(name, m.ID.ToString(), axis, projected, CARTAXIS.X, l.PlanarForceX * a.mF);
                    if (Math.Abs(l.PlanarForceY) > mDatabase.Tolerance)
                        lc.createOrAddUniform(name, m.ID.ToString(), axis, projected, CARTAXIS.Y, l.PlanarForceY * a.mF);
                    if (Math.Abs(l.PlanarForceZ) > mDatabase.Tolerance)
                        lc.createOrAddUniform(name, m.ID.ToString(), axis, projected, CARTAXIS.Z, l.PlanarForceZ * a.mF);
                }
            }
            base.ApplyLoads(lc, a);
        }
    }
    [Serializable()]
    public class IfcStructuralPointAction : IfcStructuralAction
    {
        internal IfcStructuralPointAction() : base() { }
        internal IfcStructuralPointAction(DatabaseIfc db, IfcStructuralPointAction a, DuplicateOptions options) : base(db, a, options) { }
        public IfcStructuralPointAction(IfcStructuralLoadCase lc, IfcStructuralPointConnection point, IfcStructuralLoadSingleForce l, bool global) : base(lc, point, l, null as IfcTopologyRepresentation, global) { }
        public IfcStructuralPointAction(IfcStructuralLoadCase lc, IfcStructuralPointConnection point, IfcStructuralLoadSingleDisplacement l, bool global) : base(lc, point, l, null as IfcTopologyRepresentation, global) { }
        /// <summary>
        /// Only single-force loads are converted; a displacement load or an unassigned action adds
        /// nothing, and the base ApplyLoads is not called.
        /// </summary>
        internal override void ApplyLoads(StructLoadCase lc, act a)
        {
            IfcUnitAssignment ua = mDatabase.Context.UnitsInContext;
            if (AppliedLoad is IfcStructuralLoadSingleForce l1)
            {
                IfcRelConnectsStructuralActivity rcsa = AssignedToStructuralItem;
                // Returns when there is no activity relation or its relating element is null.
                if (!(rcsa?.RelatingElement is IfcStructuralActivityAssignmentSelect o))
                    return;
                string name = Name;
                if (o is IfcStructuralPointConnection connection)
                {
                    // A connection with a non-positive ID is skipped; AddToAnalysisModel gives
                    // connections positive IDs.
                    if (connection.ID <= 0)
                        return;
                    // Forces are scaled by a.mVL and moments by a.mM, and each component above the
                    // tolerance becomes its own point load at the connection.
                    if (Math.Abs(l1.ForceX) > mDatabase.Tolerance)
                        lc.createOrAddPointLoad(name, connection.ID.ToString(), 0, DIRECTION.X, l1.ForceX * a.mVL);
                    if (Math.Abs(l1.ForceY) > mDatabase.Tolerance)
                        lc.createOrAddPointLoad(name, connection.ID.ToString(), 0, DIRECTION.Y, l1.ForceY * a.mVL);
                    if (Math.Abs(l1.ForceZ) > mDatabase.Tolerance)
                        lc.createOrAddPointLoad(name, connection.ID.ToString(), 0, DIRECTION.Z, l1.ForceZ * a.mVL);
                    if (Math.Abs(l1.MomentX) > mDatabase.Tolerance)
                        lc.createOrAddPointLoad(name, connection.ID.ToString(), 0, DIRECTION.XX, l1.MomentX * a.mM);
                    if (Math.Abs(l1.MomentY) > mDatabase.Tolerance)
                        lc.createOrAddPointLoad(name, connection.ID.ToString(), 0, DIRECTION.YY, l1.MomentY * a.mM);
                    if (Math.Abs(l1.MomentZ) > mDatabase.Tolerance)
                        lc.createOrAddPointLoad(name, connection.ID.ToString(), 0, DIRECTION.ZZ, l1.MomentZ * a.mM);
                    return;
                }
                // On a curve member the load becomes beam point loads at a position along the
                // member's axis line.
                if (o is IfcStructuralCurveMember cm)
                {
                    // Position stays 0 when the axis line is invalid or the action has no vertex
                    // point.
                    double place = 0;
                    Line l = cm.GetAxisLine(mDatabase.Tolerance);
                    if (l.IsValid)
                    {
                        foreach (IfcRepresentationItem ri in Extract<IfcRepresentationItem>())
                        {
                            if (ri is IfcVertexPoint pt)
                            {
                                // The vertex location is scaled by ScaleSI before it is projected
                                // onto the axis line.
                                Point3d location = pt.Location * mDatabase.ScaleSI;
                                // The closest parameter is clamped to the range 0 to l.Length; for
                                // example a parameter of -0.2 becomes 0.
                                place = Math.Max(0, Math.Min(l.ClosestParameter(location), l.Length));
                                break;
                            }
                        }
                    }
                    // Each component is added straight to the analysis loads in global axes, not
                    // projected, with an ID from NextIndex(1).
                    if (Math.Abs(l1.ForceX) > mDatabase.Tolerance)
                        lc.analysisModel.Analysis.Loads.Add(new StructLoadBeamPoint(cm.ID.ToString(), lc.ID, AxisReference.GLOBAL, false, DIRECTION.X, place, l1.ForceX * a.mVL) { ID = lc.analysisModel.Analysis.Loads.NextIndex(1) });
                    if (Math.Abs(l1.ForceY) > mDatabase.Tolerance)
                        lc.analysisModel.Analysis.Loads.Add(new StructLoadBeamPoint(cm.ID.ToString(), lc.ID, AxisReference.GLOBAL, false, DIRECTION.Y, place, l1.ForceY * a.mVL) { ID = lc.analysisModel.Analysis.Loads.NextIndex(1) });
                    if (Math.Abs(l1.ForceZ) > mDatabase.Tolerance)
                        lc.analysisModel.Analysis.Loads.Add(new StructLoadBeamPoint(cm.ID.ToString(), lc.ID, AxisReference.GLOBAL, false, DIRECTION.Z, place, l1.ForceZ * a.mVL) { ID = lc.analysisModel.Analysis.Loads.NextIndex(1) });
                    if (Math.Abs(l1.MomentX) > mDatabase.Tolerance)
                        lc.analysisModel.Analysis.Loads.Add(new StructLoadBeamPoint(cm.ID.ToString(), lc.ID, AxisReference.GLOBAL, false, DIRECTION.XX, place, l1.MomentX * a.mM) { ID = lc.analysisModel.Analysis.Loads.NextIndex(1) });
                    if (Math.Abs(l1.MomentY) > mDatabase.Tolerance)
                        lc.analysisModel.Analysis.Loads.Add(new StructLoadBeamPoint(cm.ID.ToString(), lc.ID, AxisReference.GLOBAL, false, DIRECTION.YY, place, l1.MomentY * a.mM) { ID = lc.analysisModel.Analysis.Loads.NextIndex(1) });
                    if (Math.Abs(l1.MomentZ) > mDatabase.Tolerance)
                        lc.analysisModel.Analysis.Loads.Add(new StructLoadBeamPoint(cm.ID.ToString(), lc.ID, AxisReference.GLOBAL, false, DIRECTION.ZZ, place, l1.MomentZ * a.mM) { ID = lc.analysisModel.Analysis.Loads.NextIndex(1) });
                }
            }
        }
    }
    [Serializable()]
    public class IfcStructuralPointConnection : IfcStructuralConnection
    {
        private IfcAxis2Placement3D mConditionCoordinateSystem = null;// : OPTIONAL IfcAxis2Placement3D; // applicable for boundary conditions
        /// <summary>
        /// Handle returned by the octree when the id constructor registers this point;
        /// DisposeWorker passes it back for removal.
        /// </summary>
        private ZenviNia.Geometry.TreeNode<int, ZenviNia.Geometry.PointLocation> mTreeNode = null;
        public IfcAxis2Placement3D ConditionCoordinateSystem { get { return mConditionCoordinateSystem; } set { mConditionCoordinateSystem = value; } }

        /// <summary>
        /// The getter returns null when the stored condition is not a node condition; the setter
        /// stores through the base property.
        /// </summary>
        public IfcBoundaryNodeCondition AppliedCondition { get { return mAppliedCondition as IfcBoundaryNodeCondition; } set { base.AppliedCondition = value; } }
        public IfcStructuralPointConnection() : base() { }
        internal IfcStructuralPointConnection(DatabaseIfc db, IfcStructuralPointConnection c, DuplicateOptions options) : base(db, c, options) { }
        /// <summary>
        /// Wraps the vertex in a topology representation in the Axis subcontext; unlike the id
        /// constructor it does not add the point to mPoints or the octree.
        /// </summary>
        public IfcStructuralPointConnection(IfcStructuralAnalysisModel sm, IfcVertexPoint point) : base(sm) { Representation = new IfcProductDefinitionShape(new IfcTopologyRepresentation(mDatabase.Factory.SubContext(IfcGeometricRepresentationSubContext.SubContextIdentifier.Axis), point)); }
        /// <summary>
        /// Null when there is no representation; First throws when no vertex point exists, which
        /// AddToAnalysisModel's catch turns into false.
        /// </summary>
        public IfcVertexPoint Vertex { get { return Representation?.Representations.OfType<IfcTopologyRepresentation>().SelectMany(x => x.Items).OfType<IfcVertexPoint>().First(); } }
        internal override void ReadJson(JObject obj)
        {
            base.ReadJson(obj);
            if (obj[IfcAxis2Placement3D.sType] is JObject o)
                ConditionCoordinateSystem = mDatabase.ParseJsonObject<IfcAxis2Placement3D>(o);
        }
        protected override void setJSON(JObject obj, BaseClassIfc host, SetJsonOptions options)
        {
            base.setJSON(obj, host, options);
            if (mConditionCoordinateSystem != null)
                obj[IfcAxis2Placement3D.sType] = ConditionCoordinateSystem.getJson(this, options);
        }
        /// <summary>
        /// From IFC4 on, a reference to the condition coordinate system, or $ when there is none,
        /// is appended; earlier releases write nothing extra, which parse mirrors.
        /// </summary>
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + (release < ReleaseVersion.IFC4 ? "" : (mConditionCoordinateSystem == null ? ",$" : ",#" + mConditionCoordinateSystem.StepId)); }
        internal override void parse(string str, ref int pos, ReleaseVersion schema, int index, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, schema, index, dictionary);
            if (schema >= ReleaseVersion.IFC4)
                mConditionCoordinateSystem = dictionary[ParserSTEP.StripLink(str, ref pos, index)] as IfcAxis2Placement3D;
        }
        protected override bool DisposeWorker(bool children)
        {
            bool ret = base.DisposeWorker(children);
            // The point is only removed from the model's octree when base disposal succeeded.
            if (ret)
            {
                IfcStructuralAnalysisModel m = FindStructAnalysisModel(false);
                if (m != null) m.mOcTree.removeItem(mTreeNode);
            }
            return ret;
        }
        /// <summary>
        /// Builds a GSA node from the transformed vertex and picks its ID; any exception makes it
        /// return false.
        /// </summary>
        internal bool AddToAnalysisModel(StructureAnalysisModel m, Transform xform, ref int maxId)
        {
            try
            {
                IfcVertexPoint pt = Vertex;
                if (pt == null)
                    return false;
                Point3d p = pt.Location;
                p.Transform(xform);
                // maxId moves on to the next free node index even when a name or description ID is
                // used in its place.
                maxId = m.Analysis.GsaNodes.NextIndex(maxId);
                string name = Name;
                int candidateId = maxId;
                // If Name is "12" and node 12 is free, the node gets ID 12 and an empty name; if
                // Name is "A" and Description is "7" with node 7 free, it gets ID 7 and keeps the
                // name "A"; otherwise it uses maxId.
                if (Int32.TryParse(name, out int id) && id > 0 && m.Analysis.GsaNodes[id] == null)
                { candidateId = id; name = ""; }
                else if (Int32.TryParse(Description, out id) && id > 0 && m.Analysis.GsaNodes[id] == null)
                    candidateId = id;
                GSANode node = new GSANode(candidateId, name, p);
                // The chosen ID is stored on the connection, and point actions use it as the node
                // reference for their loads.
                ID = candidateId;
                // Node restraints come from the boundary condition, when one is applied.
                if (AppliedCondition is IfcBoundaryNodeCondition bnc)
                    bnc.addRestraint(node);
                m.Analysis.AddNode(node);
                // A local axis is reused when an existing axis has its origin within tolerance and
                // X and Y axes pointing the same way within one degree; IsParallelTo returns 1
                // only for parallel vectors, not antiparallel ones.
                if (mConditionCoordinateSystem != null)
                {
                    Plane local = mConditionCoordinateSystem.Plane();
                    double dTol = mDatabase.Tolerance;
                    double aTol = Math.PI / 180;
                    int axisid = 0;
                    foreach (StructAxis sa in m.Analysis.Axes)
                    {
                        Plane global = sa.axisPlane;
                        if (global.Origin.DistanceTo(local.Origin) >= dTol || global.XAxis.IsParallelTo(local.XAxis, aTol) != 1 || global.YAxis.IsParallelTo(local.YAxis, aTol) != 1)
                            continue;
                        axisid = sa.ID;
                        break;
                    }
                    // With no match a Cartesian axis is added under the next free ID and named GEN
                    // plus that ID, such as GEN3 for ID 3.
                    if (axisid == 0)
                    {
                        axisid = m.Analysis.Axes.NextIndex(1);
                        m.Analysis.Axes.Add(new StructAxis(axisid, "GEN" + axisid.ToString(), STRUCTAXISTYPE.CART, local));
                    }
                    node.axis = axisid;
                }
                return true;
            } catch { }
            return false;
        }
        /// <summary>
        /// Uses a fresh list for the written step IDs and discards it; only the name is set
        /// afterwards.
        /// </summary>
        public IfcStructuralPointConnection(IfcStructuralAnalysisModel sm, string name, IfcVertexPoint pt, int id) : this(sm, pt, id, new List<int>()) { Name = name; }
        internal IfcStructuralPointConnection(IfcStructuralAnalysisModel sm, IfcVertexPoint pt, int id, List<int> write) : base(sm, id)
        {
            // The step IDs of the new topology representation and of the product shape are
            // appended to write in creation order.
            IfcTopologyRepresentation r = IfcTopologyRepresentation.constructVertexPoint(mDatabase.Factory.SubContext(IfcGeometricRepresentationSubContext.SubContextIdentifier.Axis), pt);
            write.Add(r.StepId);
            Representation = new IfcProductDefinitionShape(r);
            write.Add(Representation.StepId);
            // Registers the point in the model's point list and, keyed by StepId, in the octree at
            // the untransformed vertex location.
            sm.mPoints.Add(this);
            mTreeNode = sm.mOcTree.addItem(StepId, pt.Location);
        }
        /// <summary>
        /// Returns the raw vertex location with no transform or scaling, and throws where Vertex is
        /// null.
        /// </summary>
        public Point3d Coordinates { get { return Vertex.Location; } }
    }
    /// <summary>
    /// Adds nothing to IfcStructuralReaction; its constructors only forward.
    /// </summary>
    [Serializable()]
    public class IfcStructuralPointReaction : IfcStructuralReaction
    {
        internal IfcStructuralPointReaction() : base() { }
        internal IfcStructuralPointReaction(DatabaseIfc db, IfcStructuralPointReaction r, DuplicateOptions options) : base(db, r, options) { }
        public IfcStructuralPointReaction(IfcStructuralLoad appliedLoad, IfcGlobalOrLocalEnum globalOrLocal) : base(appliedLoad, globalOrLocal) { }
    }
}
