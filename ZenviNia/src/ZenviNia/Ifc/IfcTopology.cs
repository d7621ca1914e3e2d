/*
 * Represents IFC topology (vertices, edges, loops, face bounds, faces and face sets) together with
 * 3D point lists and triangulated face sets, with STEP writing and parsing and conversion to
 * RhinoCommon geometry. Geometry is built upward: vertex points give edge lines or curves, poly
 * loops give closed polylines, face bounds turn those into boxes, and faces become planar trimmed
 * breps on a plane fitted with Newell's method. fromBrep works in the other direction, creating
 * points, poly loops, bounds and faces from a brep and recording every new entity id. Optimize and
 * mergeCoincidentVertices pass down to the poly loops, which drop repeated consecutive points.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;

using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
    /// <summary>
    /// Abstract base for the topology items; it adds no attributes and only forwards its
    /// constructors to IfcRepresentationItem.
    /// </summary>
    [Serializable]
    public abstract class IfcTopologicalRepresentationItem : IfcRepresentationItem
    {
        protected IfcTopologicalRepresentationItem() : base() { }
        protected IfcTopologicalRepresentationItem(DatabaseIfc db) : base(db) { }
        protected IfcTopologicalRepresentationItem(DatabaseIfc db, IfcTopologicalRepresentationItem i) : base(db, i) { }
    }
    /// <summary>
    /// Abstract vertex. In this code only IfcVertexPoint carries a location, so IfcEdge casts its
    /// vertices to IfcVertexPoint to read one.
    /// </summary>
    [Serializable]
    public abstract class IfcVertex : IfcTopologicalRepresentationItem
    {
        protected IfcVertex() : base() { }
        protected IfcVertex(DatabaseIfc db) : base(db) { }
        protected IfcVertex(DatabaseIfc db, IfcVertex v) : base(db, v) { }
    }
    /// <summary>IfcVertexPoint: VertexGeometry.</summary>
    [Serializable]
    public class IfcVertexPoint : IfcVertex, IfcPointOrVertexPoint
    {
        internal IfcPoint mVertexGeometry = null;
        public IfcPoint VertexGeometry { get { return mVertexGeometry; } }
        /// <summary>
        /// Returns Point3d.Unset when there is no geometry, so callers test IsValid, as
        /// IfcEdge.GetCurve does.
        /// </summary>
        public Point3d Location { get { return mVertexGeometry == null ? Point3d.Unset : mVertexGeometry.Location; } }
        internal IfcVertexPoint() : base() { }
        /// <summary>
        /// The point is duplicated first, and setGeometry then links the copy back to this vertex.
        /// </summary>
        internal IfcVertexPoint(DatabaseIfc db, IfcVertexPoint v) : base(db, v) { setGeometry(db.Factory.Duplicate(v.mVertexGeometry)); }
        public IfcVertexPoint(IfcPoint point) : base(point.Database) { setGeometry(point); }
        /// <summary>
        /// The constructor, the duplicate constructor and parse all go through setGeometry, so a
        /// cartesian point's mOfVertex always follows the geometry it is given. Other IfcPoint
        /// kinds get no back reference.
        /// </summary>
        private void setGeometry(IfcPoint point)
        {
            mVertexGeometry = point;
            IfcCartesianPoint cp = point as IfcCartesianPoint;
            if (cp != null)
                cp.mOfVertex = this;
        }
        protected override string BuildStringSTEP(ReleaseVersion release) { return L(mVertexGeometry); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            setGeometry(pLink<IfcPoint>(str, ref pos, len, dictionary));
        }
    }
    /// <summary>IfcEdge: EdgeStart, EdgeEnd.</summary>
    [Serializable]
    public class IfcEdge : IfcTopologicalRepresentationItem
    {
        internal IfcVertex mEdgeStart = null, mEdgeEnd = null;
        public IfcVertex EdgeStart { get { return mEdgeStart; } }
        public IfcVertex EdgeEnd { get { return mEdgeEnd; } }
        internal IfcEdge() : base() { }
        internal IfcEdge(DatabaseIfc db, IfcEdge e) : base(db, e)
        {
            mEdgeStart = db.Factory.Duplicate(e.mEdgeStart);
            mEdgeEnd = db.Factory.Duplicate(e.mEdgeEnd);
        }
        public IfcEdge(IfcVertexPoint start, IfcVertexPoint end) : base(start.Database)
        {
            mEdgeStart = start;
            mEdgeEnd = end;
        }
        protected override string BuildStringSTEP(ReleaseVersion release) { return L(mEdgeStart) + "," + L(mEdgeEnd); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            mEdgeStart = pLink<IfcVertex>(str, ref pos, len, dictionary);
            mEdgeEnd = pLink<IfcVertex>(str, ref pos, len, dictionary);
        }
        /// <summary>
        /// A vertex that is not an IfcVertexPoint gives Point3d.Unset, just like a vertex point
        /// with no geometry.
        /// </summary>
        internal Point3d StartPoint { get { IfcVertexPoint v = mEdgeStart as IfcVertexPoint; return v == null ? Point3d.Unset : v.Location; } }
        internal Point3d EndPoint { get { IfcVertexPoint v = mEdgeEnd as IfcVertexPoint; return v == null ? Point3d.Unset : v.Location; } }
        /// <summary>The edge as a curve from its start vertex to its end vertex (null when a vertex has no point).</summary>
        internal virtual Curve GetCurve(double tolerance)
        {
            Point3d start = StartPoint, end = EndPoint;
            // For example, an edge whose end vertex has no point gives null here, and the same
            // case gives Line.Unset in GetLine.
            if (!start.IsValid || !end.IsValid)
                return null;
            return new LineCurve(start, end);
        }
        /// <summary>The straight line between the edge's vertices (Line.Unset when a vertex has no point).</summary>
        internal Line GetLine(double tolerance)
        {
            Point3d start = StartPoint, end = EndPoint;
            if (!start.IsValid || !end.IsValid)
                return Line.Unset;
            return new Line(start, end);
        }
    }
    /// <summary>IfcEdgeCurve: EdgeStart, EdgeEnd, EdgeGeometry, SameSense.</summary>
    [Serializable]
    public class IfcEdgeCurve : IfcEdge
    {
        internal IfcCurve mEdgeGeometry = null;
        internal bool mSameSense = true;
        public IfcCurve EdgeGeometry { get { return mEdgeGeometry; } }
        internal IfcEdgeCurve() : base() { }
        internal IfcEdgeCurve(DatabaseIfc db, IfcEdgeCurve e) : base(db, e)
        {
            mEdgeGeometry = db.Factory.Duplicate(e.mEdgeGeometry);
            mSameSense = e.mSameSense;
        }
        public IfcEdgeCurve(IfcVertexPoint start, IfcVertexPoint end, IfcCurve geometry, bool sameSense) : base(start, end)
        {
            mEdgeGeometry = geometry;
            mSameSense = sameSense;
        }
        /// <summary>
        /// Adds the new StepId to the caller's list, in the same way fromBrep collects the ids of
        /// what it creates.
        /// </summary>
        internal IfcEdgeCurve(IfcVertexPoint start, IfcVertexPoint end, IfcCurve geometry, bool sameSense, List<int> entities) : this(start, end, geometry, sameSense)
        {
            entities.Add(StepId);
        }
        /// <summary>
        /// The base writes EdgeStart and EdgeEnd; EdgeGeometry and SameSense follow them.
        /// </summary>
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + L(mEdgeGeometry) + "," + ParserSTEP.BoolToString(mSameSense); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            mEdgeGeometry = pLink<IfcCurve>(str, ref pos, len, dictionary);
            mSameSense = ParserSTEP.StripBool(str, ref pos, len);
        }
        /// <summary>The edge geometry, reversed when not in the edge's sense; the straight edge when it has none.</summary>
        internal override Curve GetCurve(double tolerance)
        {
            Curve curve = mEdgeGeometry == null ? null : mEdgeGeometry.Curve(tolerance);
            // When there is no edge geometry or it yields no curve, the straight line between the
            // vertices is used instead.
            if (curve == null)
                return base.GetCurve(tolerance);
            // When SameSense is false, the curve is reversed so that it runs from EdgeStart to
            // EdgeEnd.
            if (!mSameSense)
                curve.Reverse();
            return curve;
        }
    }
    /// <summary>IfcLoop.</summary>
    [Serializable]
    public abstract class IfcLoop : IfcTopologicalRepresentationItem
    {
        protected IfcLoop() : base() { }
        protected IfcLoop(DatabaseIfc db) : base(db) { }
        protected IfcLoop(DatabaseIfc db, IfcLoop l) : base(db, l) { }
        /// <summary>The loop as a closed polyline (null when it has fewer than three points).</summary>
        internal abstract Polyline Polyline(double tolerance);
        /// <summary>
        /// Adds one line segment for each polyline segment, and passes a null polyline through. For
        /// example, a closed square with five points (the first repeated at the end) gives four
        /// segments.
        /// </summary>
        internal PolyCurve polyCurve(double tolerance)
        {
            Polyline pl = Polyline(tolerance);
            if (pl == null)
                return null;
            PolyCurve pc = new PolyCurve();
            for (int i = 0; i < pl.SegmentCount; i++)
                pc.Append(pl.SegmentAt(i));
            return pc;
        }
        /// <summary>Simplifies the loop's points (see IfcPolyLoop); other loops are kept as they are.</summary>
        internal virtual void plBound(ZenviNia.Geometry.NodeOctree octree) { }
    }
    /// <summary>IfcPolyLoop: Polygon.</summary>
    [Serializable]
    public class IfcPolyLoop : IfcLoop
    {
        internal LIST<IfcCartesianPoint> mPolygon = new LIST<IfcCartesianPoint>();
        public LIST<IfcCartesianPoint> Polygon { get { return mPolygon; } }
        internal IfcPolyLoop() : base() { }
        internal IfcPolyLoop(DatabaseIfc db, IfcPolyLoop l) : base(db, l) { mPolygon.AddRange(l.mPolygon.Select(x => db.Factory.Duplicate(x))); }
        /// <summary>
        /// The list must have at least one point, because the first point supplies the database.
        /// </summary>
        public IfcPolyLoop(List<IfcCartesianPoint> polygon) : base(polygon[0].Database) { mPolygon.AddRange(polygon); }
        protected override string BuildStringSTEP(ReleaseVersion release) { return LL(mPolygon); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            mPolygon.AddRange(pList<IfcCartesianPoint>(str, ref pos, len, dictionary));
        }
        internal override Polyline Polyline(double tolerance)
        {
            Polyline pl = new Polyline(mPolygon.Select(x => x.Location));
            // A loop with fewer than three points is not a polygon, so no polyline is returned.
            if (pl.Count < 3)
                return null;
            // The loop is closed only when the last point lies farther than the tolerance from the
            // first. A file that already repeats the first point gets no extra point. Four square
            // corners give five points.
            if (pl[0].DistanceTo(pl[pl.Count - 1]) > tolerance)
                pl.Add(pl[0]);
            return pl;
        }
        /// <summary>Removes points that repeat the point before them within the database tolerance.</summary>
        internal override void plBound(ZenviNia.Geometry.NodeOctree octree)
        {
            // Falls back to 0.00001 when the loop has no database.
            double tol = mDatabase == null ? 0.00001 : mDatabase.Tolerance;
            // The loop walks backward so that RemoveAt does not shift indices still to be visited.
            // Each point is compared with the one before it, so a run of near-equal points shrinks
            // to its first member. For example, A, A', B with A' within tol of A becomes A, B. The
            // last point is not compared with the first.
            for (int i = mPolygon.Count - 1; i > 0; i--)
            {
                if (mPolygon[i].Location.DistanceTo(mPolygon[i - 1].Location) < tol)
                    mPolygon.RemoveAt(i);
            }
        }
    }
    /// <summary>IfcFaceBound: Bound, Orientation.</summary>
    [Serializable]
    public class IfcFaceBound : IfcTopologicalRepresentationItem
    {
        internal IfcLoop mBound = null;
        internal bool mOrientation = true;
        public IfcLoop Bound { get { return mBound; } }
        internal IfcFaceBound() : base() { }
        internal IfcFaceBound(DatabaseIfc db, IfcFaceBound b) : base(db, b)
        {
            mBound = db.Factory.Duplicate(b.mBound);
            mOrientation = b.mOrientation;
        }
        public IfcFaceBound(IfcLoop bound, bool orientation) : base(bound.Database)
        {
            mBound = bound;
            mOrientation = orientation;
        }
        protected override string BuildStringSTEP(ReleaseVersion release) { return L(mBound) + "," + ParserSTEP.BoolToString(mOrientation); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            mBound = pLink<IfcLoop>(str, ref pos, len, dictionary);
            mOrientation = ParserSTEP.StripBool(str, ref pos, len);
        }
        internal BoundingBox GetBoundingBox(bool accurate, double tolerance)
        {
            Polyline pl = mBound == null ? null : mBound.Polyline(tolerance);
            // Returns BoundingBox.Empty when the bound has no loop or no polyline.
            return pl == null ? BoundingBox.Empty : new BoundingBox(pl);
        }
    }
    /// <summary>
    /// Marks the outer boundary; IfcFace.OuterBound picks this type first.
    /// </summary>
    [Serializable]
    public class IfcFaceOuterBound : IfcFaceBound
    {
        internal IfcFaceOuterBound() : base() { }
        internal IfcFaceOuterBound(DatabaseIfc db, IfcFaceOuterBound b) : base(db, b) { }
        public IfcFaceOuterBound(IfcLoop bound, bool orientation) : base(bound, orientation) { }
    }
    /// <summary>IfcFace: Bounds.</summary>
    [Serializable]
    public class IfcFace : IfcTopologicalRepresentationItem
    {
        internal SET<IfcFaceBound> mBounds = new SET<IfcFaceBound>();
        public SET<IfcFaceBound> Bounds { get { return mBounds; } }
        internal IfcFace() : base() { }
        internal IfcFace(DatabaseIfc db, IfcFace f) : base(db, f) { mBounds.AddRange(f.mBounds.Select(x => db.Factory.Duplicate(x))); }
        public IfcFace(IfcFaceOuterBound outer) : base(outer.Database) { mBounds.Add(outer); }
        /// <summary>
        /// The list must not be empty, because the first bound supplies the database.
        /// </summary>
        public IfcFace(List<IfcFaceBound> bounds) : base(bounds[0].Database) { mBounds.AddRange(bounds); }
        protected override string BuildStringSTEP(ReleaseVersion release) { return LL(mBounds); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            mBounds.AddRange(pList<IfcFaceBound>(str, ref pos, len, dictionary));
        }
        /// <summary>
        /// Prefers an IfcFaceOuterBound, falls back to the first bound in the set, and is null when
        /// the face has no bounds.
        /// </summary>
        internal IfcFaceBound OuterBound { get { return mBounds.OfType<IfcFaceOuterBound>().FirstOrDefault() ?? mBounds.FirstOrDefault(); } }
        /// <summary>
        /// A planar brep trimmed by the outer bound, with the other bounds as holes. The plane is
        /// the best fit (Newell's method) through the outer bound. Null when the face has no
        /// outer polygon.
        /// </summary>
        public Brep GetBrep(IfcRepresentationItem.GeometryGenerateOptions options)
        {
            IfcFaceBound outer = OuterBound;
            Polyline pl = outer == null || outer.Bound == null ? null : outer.Bound.Polyline(options.Tolerance);
            if (pl == null)
                return null;
            Plane plane = FitPlane(pl);
            // The outer polyline comes first in the list, and bounds without a loop or polygon are
            // left out.
            List<Curve> loops = new List<Curve>() { new PolylineCurve(pl) };
            foreach (IfcFaceBound b in mBounds)
            {
                if (b == outer || b.Bound == null)
                    continue;
                Polyline inner = b.Bound.Polyline(options.Tolerance);
                if (inner != null)
                    loops.Add(new PolylineCurve(inner));
            }
            // Every loop is trimmed on the same fitted plane, so the result is planar even when
            // the loop points are not.
            return Rhino.Geometry.Brep.CreateTrimmedPlane(plane, loops);
        }
        public Brep Brep(IfcRepresentationItem.GeometryGenerateOptions options) { return GetBrep(options); }
        internal static Plane FitPlane(Polyline pl)
        {
            Vector3d normal = Vector3d.Zero;
            Point3d centre = Point3d.Origin;
            // A closed polyline repeats its first point, so that duplicate is excluded here, and
            // the modulo below closes the loop exactly once.
            int count = pl.IsClosed ? pl.Count - 1 : pl.Count;
            for (int i = 0; i < count; i++)
            {
                Point3d a = pl[i], b = pl[(i + 1) % count];
                // This is Newell's sum over the edges. For the square (0,0,0), (1,0,0), (1,1,0),
                // (0,1,0), only the edge from (1,1) to (0,1) adds to Z, giving (1 - 0)(1 + 1) = 2,
                // so the normal comes out as (0, 0, 1) and the centre as (0.5, 0.5, 0).
                normal += new Vector3d((a.Y - b.Y) * (a.Z + b.Z), (a.Z - b.Z) * (a.X + b.X), (a.X - b.X) * (a.Y + b.Y));
                centre += a;
            }
            centre /= count;
            // A zero sum, as with collinear points, cannot be unitized, so the Z axis is used
            // instead.
            if (!normal.Unitize())
                normal = Vector3d.ZAxis;
            return new Plane(centre, normal);
        }
        internal BoundingBox GetBoundingBox(bool accurate, double tolerance)
        {
            BoundingBox result = BoundingBox.Empty;
            foreach (IfcFaceBound b in mBounds)
                result.Union(b.GetBoundingBox(accurate, tolerance));
            return result;
        }
        /// <summary>Removes repeated points from the face's bounds.</summary>
        internal void mergeCoincidentVertices(ZenviNia.Geometry.NodeOctree octree)
        {
            // Bounds without a loop are skipped, and loops that are not IfcPolyLoop keep the base
            // class's no-op.
            foreach (IfcFaceBound b in mBounds)
                if (b.Bound != null)
                    b.Bound.plBound(octree);
        }
    }
    /// <summary>IfcFaceSurface: Bounds, FaceSurface, SameSense.</summary>
    [Serializable]
    public class IfcFaceSurface : IfcFace
    {
        internal IfcSurface mFaceSurface = null;
        internal bool mSameSense = true;
        public IfcSurface FaceSurface { get { return mFaceSurface; } }
        internal IfcFaceSurface() : base() { }
        internal IfcFaceSurface(DatabaseIfc db, IfcFaceSurface f) : base(db, f)
        {
            mFaceSurface = db.Factory.Duplicate(f.mFaceSurface);
            mSameSense = f.mSameSense;
        }
        public IfcFaceSurface(IfcFaceOuterBound outer, IfcSurface surface, bool sameSense) : base(outer)
        {
            mFaceSurface = surface;
            mSameSense = sameSense;
        }
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + L(mFaceSurface) + "," + ParserSTEP.BoolToString(mSameSense); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            mFaceSurface = pLink<IfcSurface>(str, ref pos, len, dictionary);
            mSameSense = ParserSTEP.StripBool(str, ref pos, len);
        }
    }
    /// <summary>IfcConnectedFaceSet: CfsFaces.</summary>
    [Serializable]
    public class IfcConnectedFaceSet : IfcTopologicalRepresentationItem
    {
        internal SET<IfcFace> mCfsFaces = new SET<IfcFace>();
        public SET<IfcFace> CfsFaces { get { return mCfsFaces; } }
        internal IfcConnectedFaceSet() : base() { }
        internal IfcConnectedFaceSet(DatabaseIfc db, IfcConnectedFaceSet s) : base(db, s) { mCfsFaces.AddRange(s.mCfsFaces.Select(x => db.Factory.Duplicate(x))); }
        public IfcConnectedFaceSet(List<IfcFace> faces) : base(faces[0].Database) { mCfsFaces.AddRange(faces); }
        public IfcConnectedFaceSet(IfcFace face) : base(face.Database) { mCfsFaces.Add(face); }
        protected override string BuildStringSTEP(ReleaseVersion release) { return LL(mCfsFaces); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            mCfsFaces.AddRange(pList<IfcFace>(str, ref pos, len, dictionary));
        }
        internal BoundingBox GetBoundingBox(bool accurate)
        {
            // The database tolerance reaches each loop's Polyline, where it decides whether the
            // loop needs closing.
            double tol = mDatabase == null ? 0.00001 : mDatabase.Tolerance;
            BoundingBox result = BoundingBox.Empty;
            foreach (IfcFace f in mCfsFaces)
                result.Union(f.GetBoundingBox(accurate, tol));
            return result;
        }
        /// <summary>Simplifies the faces' bounds (repeated points removed).</summary>
        internal void Optimize(IfcRepresentationItem.GeometryOptimizeOptions options, ZenviNia.Geometry.NodeOctree octree)
        {
            foreach (IfcFace f in mCfsFaces)
                f.mergeCoincidentVertices(octree);
        }
        /// <summary>
        /// One IFC face per brep face: its outer loop and inner loops as polygons (curved edges
        /// are replaced by their end points). The ids of the new entities are appended to entities.
        /// </summary>
        internal static IEnumerable<IfcFace> fromBrep(DatabaseIfc db, Brep brep, List<int> entities)
        {
            List<IfcFace> result = new List<IfcFace>();
            // A null brep gives an empty result and records no entities.
            if (brep == null)
                return result;
            foreach (BrepFace face in brep.Faces)
            {
                List<IfcFaceBound> bounds = new List<IfcFaceBound>();
                foreach (BrepLoop loop in face.Loops)
                {
                    Curve c = loop.To3dCurve();
                    if (c == null)
                        continue;
                    Polyline pl;
                    // When a loop is not already a polyline, the start point of each segment is
                    // taken, or the start of the whole curve when it is not a PolyCurve, and the
                    // end point is added last. A single circle therefore gives its start and end,
                    // which coincide, so n = 1 and the loop is skipped below.
                    if (!c.TryGetPolyline(out pl))
                    {
                        pl = new Polyline();
                        PolyCurve pc = c as PolyCurve;
                        int count = pc == null ? 1 : pc.SegmentCount;
                        for (int i = 0; i < count; i++)
                            pl.Add(pc == null ? c.PointAtStart : pc.SegmentCurve(i).PointAtStart);
                        pl.Add(c.PointAtEnd);
                    }
                    List<IfcCartesianPoint> points = new List<IfcCartesianPoint>();
                    // The closing duplicate point is dropped because an IFC poly loop closes
                    // implicitly.
                    int n = pl.IsClosed ? pl.Count - 1 : pl.Count;
                    for (int i = 0; i < n; i++)
                    {
                        IfcCartesianPoint cp = new IfcCartesianPoint(db, pl[i]);
                        entities.Add(cp.StepId);
                        points.Add(cp);
                    }
                    // The points are created and their ids recorded before this check, so a loop
                    // skipped here still leaves its points in the database and in entities.
                    if (points.Count < 3)
                        continue;
                    IfcPolyLoop polyLoop = new IfcPolyLoop(points);
                    entities.Add(polyLoop.StepId);
                    // The loop type decides between an outer bound and a plain bound; the
                    // orientation is always true.
                    IfcFaceBound bound = loop.LoopType == BrepLoopType.Outer ? new IfcFaceOuterBound(polyLoop, true) : new IfcFaceBound(polyLoop, true);
                    entities.Add(bound.StepId);
                    bounds.Add(bound);
                }
                // A brep face that has no usable loop produces no IFC face.
                if (bounds.Count == 0)
                    continue;
                IfcFace f = new IfcFace(bounds);
                entities.Add(f.StepId);
                result.Add(f);
            }
            return result;
        }
    }
    /// <summary>IfcCartesianPointList3D: CoordList.</summary>
    [Serializable]
    public class IfcCartesianPointList3D : IfcGeometricRepresentationItem
    {
        internal List<Point3d> mCoordList = new List<Point3d>();
        public List<Point3d> CoordList { get { return mCoordList; } }
        internal IfcCartesianPointList3D() : base() { }
        public IfcCartesianPointList3D(DatabaseIfc db, IEnumerable<Point3d> points) : base(db) { mCoordList.AddRange(points); }
        protected override string BuildStringSTEP(ReleaseVersion release)
        {
            // Each point is written as a list of three doubles, and all of them go inside one
            // parenthesised list.
            return "(" + string.Join(",", mCoordList.Select(p => ParserSTEP.ListDoubleToString(new double[] { p.X, p.Y, p.Z }))) + ")";
        }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            foreach (string field in ParserSTEP.SplitList(ParserSTEP.StripField(str, ref pos, len)))
            {
                List<double> xyz = ParserSTEP.SplitList(field).Select(x => ParserSTEP.ParseDouble(x)).ToList();
                // Missing coordinates are filled with 0, so a two-value entry (1, 2) becomes (1,
                // 2, 0).
                mCoordList.Add(new Point3d(xyz.Count > 0 ? xyz[0] : 0, xyz.Count > 1 ? xyz[1] : 0, xyz.Count > 2 ? xyz[2] : 0));
            }
        }
    }
    /// <summary>IfcTriangulatedFaceSet: Coordinates, Normals, Closed, CoordIndex, PnIndex.</summary>
    [Serializable]
    public class IfcTriangulatedFaceSet : IfcGeometricRepresentationItem
    {
        internal IfcCartesianPointList3D mCoordinates = null;
        internal List<int[]> mCoordIndex = new List<int[]>();
        internal IfcTriangulatedFaceSet() : base() { }
        public IfcTriangulatedFaceSet(IfcCartesianPointList3D coordinates, IEnumerable<int[]> coordIndex) : base(coordinates.Database)
        {
            mCoordinates = coordinates;
            mCoordIndex.AddRange(coordIndex);
        }
        protected override string BuildStringSTEP(ReleaseVersion release)
        {
            // Normals, Closed and PnIndex are written as unset. CoordIndex is a nested list, so
            // triangles {1,2,3} and {1,3,4} are written as ((1,2,3),(1,3,4)).
            return L(mCoordinates) + ",$,$,(" + string.Join(",", mCoordIndex.Select(t => "(" + string.Join(",", t) + ")")) + "),$";
        }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            mCoordinates = pLink<IfcCartesianPointList3D>(str, ref pos, len, dictionary);
            // Normals and Closed are skipped, and PnIndex is skipped after the indices, so none of
            // them are kept when the file is read.
            pSkip(str, ref pos, len);
            pSkip(str, ref pos, len);
            foreach (string field in ParserSTEP.SplitList(ParserSTEP.StripField(str, ref pos, len)))
                mCoordIndex.Add(ParserSTEP.SplitList(field).Select(x => (int)ParserSTEP.ParseDouble(x)).ToArray());
            pSkip(str, ref pos, len);
        }
        /// <summary>The triangles as a mesh (indices in the file count from 1). Null without coordinates.</summary>
        public Mesh Mesh()
        {
            if (mCoordinates == null)
                return null;
            Mesh mesh = new Mesh();
            foreach (Point3d p in mCoordinates.CoordList)
                mesh.Vertices.Add(p);
            // Indices are 1-based in the file, so 1 is subtracted from each; (1, 2, 3) becomes the
            // mesh face 0, 1, 2. Entries with fewer than three indices are skipped, and indices
            // past the third are ignored.
            foreach (int[] t in mCoordIndex)
                if (t.Length >= 3)
                    mesh.Faces.AddFace(t[0] - 1, t[1] - 1, t[2] - 1);
            return mesh;
        }
    }
}
