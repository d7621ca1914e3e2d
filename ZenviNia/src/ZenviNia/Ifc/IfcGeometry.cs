/*
 * Geometry entities of an IFC model, covering points, directions, placements, object placements,
 * polylines and planes. Each one writes its attributes in schema order and reads them back in the
 * same order. Placements turn into Rhino planes, and IfcLocalPlacement chains those planes through
 * PlacementRelTo into a world transform. IfcPolyline becomes a Rhino line or polyline curve, and
 * IfcBoundedCurve.convert goes the other way, adding the id of each new entity to a caller's list.
 * Duplicating constructors copy referenced entities through the target database's factory, so
 * shared references stay shared in the copy.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;

using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
    /// <summary>A point given directly or through a vertex (the eccentricity of a connection).</summary>
    public interface IfcPointOrVertexPoint
    {
        Point3d Location { get; }
    }
    /// <summary>IfcRepresentationItem: the representations it is an item of (inverse).</summary>
    [Serializable]
    public abstract class IfcRepresentationItem : BaseClassIfc
    {
        internal SET<IfcRepresentation> mRepresents = new SET<IfcRepresentation>();
        public SET<IfcRepresentation> Represents { get { return mRepresents; } }
        protected IfcRepresentationItem() : base() { }
        protected IfcRepresentationItem(DatabaseIfc db) : base(db) { }
        protected IfcRepresentationItem(DatabaseIfc db, IfcRepresentationItem i) : base(db, i) { }

        /// <summary>Tolerances for making Rhino geometry from IFC items.</summary>
        public class GeometryGenerateOptions
        {
            public double NodeTolerance { get; set; }
            public double Tolerance { get; set; }
            public double AngleTolerance { get; set; }
            public bool Precise { get; set; } = false;
            /// <summary>
            /// Both NodeTolerance and Tolerance take the database Tolerance. The angle tolerance
            /// defaults to 0.1 degree.
            /// </summary>
            public GeometryGenerateOptions(DatabaseIfc db) : this(db.Tolerance, db.Tolerance, db.ToleranceAngleRadians) { }
            public GeometryGenerateOptions(double nodeTolerance, double tolerance, double angleTolerance)
            {
                NodeTolerance = nodeTolerance;
                Tolerance = tolerance;
                AngleTolerance = angleTolerance;
            }
        }
        /// <summary>Tolerances for simplifying IFC geometry (merging points closer than NodeTolerance).</summary>
        public class GeometryOptimizeOptions : GeometryGenerateOptions
        {
            public GeometryOptimizeOptions(double nodeTolerance, double tolerance, double angleTolerance) : base(nodeTolerance, tolerance, angleTolerance) { }
        }
        /// <summary>Tolerances for converting Rhino curves to IFC curves.</summary>
        public class ConvertCurveOptions
        {
            public double Tolerance { get; set; }
            public double AngleTolerance { get; set; }
            public double LengthTolerance { get; set; }
            /// <summary>
            /// Tolerance and LengthTolerance both take the database Tolerance. The second
            /// constructor takes the length tolerance second.
            /// </summary>
            public ConvertCurveOptions(DatabaseIfc db) : this(db.Tolerance, db.Tolerance, db.ToleranceAngleRadians) { }
            public ConvertCurveOptions(double tolerance, double lengthTolerance, double angleTolerance)
            {
                Tolerance = tolerance;
                LengthTolerance = lengthTolerance;
                AngleTolerance = angleTolerance;
            }
        }
    }
    [Serializable]
    public abstract class IfcGeometricRepresentationItem : IfcRepresentationItem
    {
        protected IfcGeometricRepresentationItem() : base() { }
        protected IfcGeometricRepresentationItem(DatabaseIfc db) : base(db) { }
        protected IfcGeometricRepresentationItem(DatabaseIfc db, IfcGeometricRepresentationItem i) : base(db, i) { }
    }
    [Serializable]
    public abstract class IfcPoint : IfcGeometricRepresentationItem, IfcPointOrVertexPoint
    {
        protected IfcPoint() : base() { }
        protected IfcPoint(DatabaseIfc db) : base(db) { }
        protected IfcPoint(DatabaseIfc db, IfcPoint p) : base(db, p) { }
        public abstract Point3d Location { get; }
    }
    /// <summary>IfcCartesianPoint: Coordinates (2 or 3 numbers).</summary>
    [Serializable]
    public class IfcCartesianPoint : IfcPoint
    {
        /// <summary>
        /// Always three entries. mDim tells how many of them are real, and a 2D point keeps 0 as
        /// its third entry.
        /// </summary>
        internal double[] mCoordinates = new double[] { 0, 0, 0 };
        internal int mDim = 3;
        internal IfcVertexPoint mOfVertex = null;
        /// <summary>
        /// A 2D point gets z = 0. A 1D point, which only parse produces, reads 0 for y.
        /// </summary>
        public override Point3d Location { get { return new Point3d(mCoordinates[0], mCoordinates[1], mDim > 2 ? mCoordinates[2] : 0); } }
        internal IfcCartesianPoint() : base() { }
        internal IfcCartesianPoint(DatabaseIfc db, IfcCartesianPoint p) : base(db, p)
        {
            // Cloned, so the copy does not share the array with the source.
            mCoordinates = (double[])p.mCoordinates.Clone();
            mDim = p.mDim;
        }
        public IfcCartesianPoint(DatabaseIfc db, double x, double y) : base(db)
        {
            mCoordinates = new double[] { x, y, 0 };
            mDim = 2;
        }
        public IfcCartesianPoint(DatabaseIfc db, double x, double y, double z) : base(db)
        {
            mCoordinates = new double[] { x, y, z };
        }
        public IfcCartesianPoint(DatabaseIfc db, Point3d p) : this(db, p.X, p.Y, p.Z) { }
        protected override string BuildStringSTEP(ReleaseVersion release)
        {
            // Only mDim values are written, so a 2D point gives (x,y).
            return ParserSTEP.ListDoubleToString(mCoordinates.Take(mDim));
        }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            List<double> values = ParserSTEP.StripListDouble(str, ref pos, len);
            // The count is clamped to 1..3, and missing values become 0. "(1.,2.)" gives mDim 2
            // and {1,2,0}. An empty list gives mDim 1 and {0,0,0}. A fourth value is dropped.
            mDim = Math.Max(1, Math.Min(3, values.Count));
            mCoordinates = new double[] { values.Count > 0 ? values[0] : 0, values.Count > 1 ? values[1] : 0, values.Count > 2 ? values[2] : 0 };
        }
    }
    /// <summary>IfcDirection: DirectionRatios.</summary>
    [Serializable]
    public class IfcDirection : IfcGeometricRepresentationItem
    {
        /// <summary>
        /// Defaults to the X direction (1,0,0) in three dimensions.
        /// </summary>
        internal double[] mDirectionRatios = new double[] { 1, 0, 0 };
        internal int mDim = 3;
        public Vector3d Vector3d { get { return new Vector3d(mDirectionRatios[0], mDirectionRatios[1], mDim > 2 ? mDirectionRatios[2] : 0); } }
        internal IfcDirection() : base() { }
        internal IfcDirection(DatabaseIfc db, IfcDirection d) : base(db, d)
        {
            mDirectionRatios = (double[])d.mDirectionRatios.Clone();
            mDim = d.mDim;
        }
        public IfcDirection(DatabaseIfc db, double x, double y) : base(db)
        {
            mDirectionRatios = new double[] { x, y, 0 };
            mDim = 2;
        }
        public IfcDirection(DatabaseIfc db, double x, double y, double z) : base(db)
        {
            mDirectionRatios = new double[] { x, y, z };
        }
        /// <summary>A new direction for v, its id appended to entities.</summary>
        internal static IfcDirection fromVector(DatabaseIfc db, Vector3d v, List<int> entities)
        {
            // Always three-dimensional and stored unscaled, without being made unit length.
            IfcDirection result = new IfcDirection(db, v.X, v.Y, v.Z);
            entities.Add(result.StepId);
            return result;
        }
        protected override string BuildStringSTEP(ReleaseVersion release) { return ParserSTEP.ListDoubleToString(mDirectionRatios.Take(mDim)); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            List<double> values = ParserSTEP.StripListDouble(str, ref pos, len);
            mDim = Math.Max(1, Math.Min(3, values.Count));
            mDirectionRatios = new double[] { values.Count > 0 ? values[0] : 0, values.Count > 1 ? values[1] : 0, values.Count > 2 ? values[2] : 0 };
        }
        protected override void setJSON(Newtonsoft.Json.Linq.JObject obj, BaseClassIfc host, SetJsonOptions options)
        {
            base.setJSON(obj, host, options);
            // Written as a space-separated text of mDim numbers, so a 2D direction (0,1) gives two
            // numbers.
            obj["DirectionRatios"] = string.Join(" ", mDirectionRatios.Take(mDim).Select(x => ParserSTEP.DoubleToString(x)));
        }
        internal override void ReadJson(Newtonsoft.Json.Linq.JObject obj)
        {
            base.ReadJson(obj);
            Newtonsoft.Json.Linq.JToken token = obj["DirectionRatios"];
            if (token != null)
            {
                double[] values = token.ToObject<string>().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(x => ParserSTEP.ParseDouble(x)).ToArray();
                // The same clamping as parse: one to three numbers, with missing ones taken as 0.
                mDim = Math.Max(1, Math.Min(3, values.Length));
                mDirectionRatios = new double[] { values.Length > 0 ? values[0] : 0, values.Length > 1 ? values[1] : 0, values.Length > 2 ? values[2] : 0 };
            }
        }
        internal override void parseXml(System.Xml.XmlElement e)
        {
            base.parseXml(e);
            // Without the attribute, the current ratios stay as they are.
            if (e.HasAttribute("DirectionRatios"))
            {
                double[] values = e.GetAttribute("DirectionRatios").Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(x => ParserSTEP.ParseDouble(x)).ToArray();
                mDim = Math.Max(1, Math.Min(3, values.Length));
                mDirectionRatios = new double[] { values.Length > 0 ? values[0] : 0, values.Length > 1 ? values[1] : 0, values.Length > 2 ? values[2] : 0 };
            }
        }
        internal override void WriteXml(System.Xml.XmlElement e, BaseClassIfc host, Dictionary<string, System.Xml.XmlElement> dictionary)
        {
            base.WriteXml(e, host, dictionary);
            e.SetAttribute("DirectionRatios", string.Join(" ", mDirectionRatios.Take(mDim).Select(x => ParserSTEP.DoubleToString(x))));
        }
    }
    /// <summary>IfcPlacement: Location.</summary>
    [Serializable]
    public abstract class IfcPlacement : IfcGeometricRepresentationItem
    {
        internal IfcCartesianPoint mLocation = null;
        public IfcCartesianPoint Location { get { return mLocation; } set { mLocation = value; } }
        protected IfcPlacement() : base() { }
        /// <summary>
        /// location must not be null. The placement goes into the location's database.
        /// </summary>
        protected IfcPlacement(IfcCartesianPoint location) : base(location.Database) { mLocation = location; }
        protected IfcPlacement(DatabaseIfc db, IfcPlacement p) : base(db, p) { mLocation = db.Factory.Duplicate(p.mLocation); }
        /// <summary>
        /// Location comes first. Subclasses append their own attributes after a comma.
        /// </summary>
        protected override string BuildStringSTEP(ReleaseVersion release) { return L(mLocation); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            mLocation = pLink<IfcCartesianPoint>(str, ref pos, len, dictionary);
        }
        internal abstract Plane Plane();
    }
    /// <summary>IfcAxis2Placement2D: Location, RefDirection.</summary>
    [Serializable]
    public class IfcAxis2Placement2D : IfcPlacement
    {
        internal IfcDirection mRefDirection = null;
        public IfcDirection RefDirection { get { return mRefDirection; } set { mRefDirection = value; } }
        internal IfcAxis2Placement2D() : base() { }
        internal IfcAxis2Placement2D(DatabaseIfc db, IfcAxis2Placement2D p) : base(db, p) { mRefDirection = db.Factory.Duplicate(p.mRefDirection); }
        public IfcAxis2Placement2D(IfcCartesianPoint location) : base(location) { }
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + L(mRefDirection); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            mRefDirection = pLink<IfcDirection>(str, ref pos, len, dictionary);
        }
        internal override Plane Plane()
        {
            // X comes from RefDirection, or world X when it is unset, and Y is Z × X. X = (1,0,0)
            // gives Y = (0,1,0).
            Vector3d x = mRefDirection == null ? Vector3d.XAxis : mRefDirection.Vector3d;
            Point3d origin = mLocation == null ? Point3d.Origin : mLocation.Location;
            return new Plane(origin, x, Vector3d.CrossProduct(Vector3d.ZAxis, x));
        }
    }
    /// <summary>IfcAxis2Placement3D: Location, Axis, RefDirection.</summary>
    [Serializable]
    public class IfcAxis2Placement3D : IfcPlacement
    {
        internal const string sType = "IfcAxis2Placement3D";
        internal IfcDirection mAxis = null, mRefDirection = null;
        public IfcDirection Axis { get { return mAxis; } set { mAxis = value; } }
        public IfcDirection RefDirection { get { return mRefDirection; } set { mRefDirection = value; } }
        internal IfcAxis2Placement3D() : base() { }
        internal IfcAxis2Placement3D(DatabaseIfc db, IfcAxis2Placement3D p) : base(db, p)
        {
            mAxis = db.Factory.Duplicate(p.mAxis);
            mRefDirection = db.Factory.Duplicate(p.mRefDirection);
        }
        public IfcAxis2Placement3D(IfcCartesianPoint location) : base(location) { }
        public IfcAxis2Placement3D(IfcCartesianPoint location, IfcDirection axis, IfcDirection refDirection) : base(location)
        {
            mAxis = axis;
            mRefDirection = refDirection;
        }
        protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + L(mAxis) + "," + L(mRefDirection); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            base.parse(str, ref pos, release, len, dictionary);
            mAxis = pLink<IfcDirection>(str, ref pos, len, dictionary);
            mRefDirection = pLink<IfcDirection>(str, ref pos, len, dictionary);
        }
        /// <summary>The placement's plane: Z along Axis, X along RefDirection made square to Z.</summary>
        internal override Plane Plane()
        {
            Point3d origin = mLocation == null ? Point3d.Origin : mLocation.Location;
            Vector3d z = mAxis == null ? Vector3d.ZAxis : mAxis.Vector3d;
            // With RefDirection unset, world X is used unless the axis leans towards X (|z.X| of
            // 0.9 or more), and then world Y is used. For axis (1,0,0), world X would lose all its
            // length in the projection below, so Y is taken.
            Vector3d x = mRefDirection == null ? (Math.Abs(z.X) < 0.9 ? Vector3d.XAxis : Vector3d.YAxis) : mRefDirection.Vector3d;
            z.Unitize();
            // Removes the part of x along z so the axes are square. With z = (0,0,1) and x =
            // (1,0,1), x·z = 1 and x becomes (1,0,0).
            x = x - (x * z) * z;
            x.Unitize();
            // Y = Z × X gives a right-handed frame.
            return new Plane(origin, x, Vector3d.CrossProduct(z, x));
        }
    }
    /// <summary>IfcObjectPlacement: the products it places (inverse).</summary>
    [Serializable]
    public abstract class IfcObjectPlacement : BaseClassIfc
    {
        internal SET<IfcProduct> mPlacesObject = new SET<IfcProduct>();
        protected IfcObjectPlacement() : base() { }
        protected IfcObjectPlacement(DatabaseIfc db) : base(db) { }
        protected IfcObjectPlacement(DatabaseIfc db, IfcObjectPlacement p) : base(db, p) { }
        /// <summary>The transform from the placement's coordinates to world coordinates.</summary>
        internal abstract Transform Transform();
    }
    /// <summary>IfcLocalPlacement: PlacementRelTo, RelativePlacement.</summary>
    [Serializable]
    public class IfcLocalPlacement : IfcObjectPlacement
    {
        /// <summary>
        /// Null means the placement is relative to the world.
        /// </summary>
        internal IfcObjectPlacement mPlacementRelTo = null;
        internal IfcPlacement mRelativePlacement = null;
        public IfcObjectPlacement PlacementRelTo { get { return mPlacementRelTo; } }
        public IfcPlacement RelativePlacement { get { return mRelativePlacement; } }
        internal IfcLocalPlacement() : base() { }
        internal IfcLocalPlacement(DatabaseIfc db, IfcLocalPlacement p, DuplicateOptions options) : base(db, p)
        {
            // options are passed on, so referenced placements are copied with the same settings.
            mPlacementRelTo = db.Factory.Duplicate(p.mPlacementRelTo, options);
            mRelativePlacement = db.Factory.Duplicate(p.mRelativePlacement, options);
        }
        /// <summary>
        /// placement must not be null, and it sets the database. A null relativeTo places the
        /// object relative to the world.
        /// </summary>
        public IfcLocalPlacement(IfcObjectPlacement relativeTo, IfcAxis2Placement3D placement) : base(placement.Database)
        {
            mPlacementRelTo = relativeTo;
            mRelativePlacement = placement;
        }
        protected override string BuildStringSTEP(ReleaseVersion release) { return L(mPlacementRelTo) + "," + L(mRelativePlacement); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            mPlacementRelTo = pLink<IfcObjectPlacement>(str, ref pos, len, dictionary);
            mRelativePlacement = pLink<IfcPlacement>(str, ref pos, len, dictionary);
        }
        internal override Transform Transform()
        {
            // Maps world XY onto the relative placement's plane. A missing relative placement
            // gives the identity.
            Transform local = mRelativePlacement == null ? Rhino.Geometry.Transform.Identity : Rhino.Geometry.Transform.PlaneToPlane(Rhino.Geometry.Plane.WorldXY, mRelativePlacement.Plane());
            // No parent, or a placement that refers to itself, gives the local transform alone.
            // This stops a direct self-reference from recursing.
            if (mPlacementRelTo == null || mPlacementRelTo == this)
                return local;
            // The parent is applied after the local one. A parent moving (10,0,0) and a local move
            // of (0,5,0) take the origin to (10,5,0).
            return mPlacementRelTo.Transform() * local;
        }
    }

    /// <summary>IfcCurve.</summary>
    [Serializable]
    public abstract class IfcCurve : IfcGeometricRepresentationItem
    {
        protected IfcCurve() : base() { }
        protected IfcCurve(DatabaseIfc db) : base(db) { }
        protected IfcCurve(DatabaseIfc db, IfcCurve c) : base(db, c) { }
        /// <summary>The Rhino curve (null when it cannot be made).</summary>
        internal abstract Curve Curve(double tolerance);
    }
    [Serializable]
    public abstract class IfcBoundedCurve : IfcCurve
    {
        protected IfcBoundedCurve() : base() { }
        protected IfcBoundedCurve(DatabaseIfc db) : base(db) { }
        protected IfcBoundedCurve(DatabaseIfc db, IfcBoundedCurve c) : base(db, c) { }
        /// <summary>
        /// An IFC curve for curve: a polyline through its points (a straight line gives two points).
        /// Curves that are not polylines are divided into 16 segments.
        /// </summary>
        public static IfcBoundedCurve convert(DatabaseIfc db, Curve curve, IfcRepresentationItem.ConvertCurveOptions options, List<int> entities)
        {
            if (curve == null)
                return null;
            Polyline polyline;
            // Lines and polylines give their own vertices, so a LineCurve gives two points. Any
            // other curve is sampled at 17 evenly spaced normalized parameters from 0 to 1, which
            // makes 16 segments.
            if (!curve.TryGetPolyline(out polyline))
            {
                polyline = new Polyline();
                int count = 16;
                for (int i = 0; i <= count; i++)
                    polyline.Add(curve.PointAt(curve.Domain.ParameterAt(i / (double)count)));
            }
            List<IfcCartesianPoint> points = new List<IfcCartesianPoint>();
            foreach (Point3d p in polyline)
            {
                // Every vertex gets its own new point, including a closed curve's repeated end
                // point.
                IfcCartesianPoint cp = new IfcCartesianPoint(db, p);
                // The ids go into entities in creation order, the points first and then the
                // polyline.
                entities.Add(cp.StepId);
                points.Add(cp);
            }
            IfcPolyline result = new IfcPolyline(points);
            entities.Add(result.StepId);
            return result;
        }
    }
    /// <summary>IfcPolyline: Points.</summary>
    [Serializable]
    public class IfcPolyline : IfcBoundedCurve
    {
        internal LIST<IfcCartesianPoint> mPoints = new LIST<IfcCartesianPoint>();
        public LIST<IfcCartesianPoint> Points { get { return mPoints; } }
        internal IfcPolyline() : base() { }
        /// <summary>
        /// Points are copied through the factory, so a point shared with other entities is copied
        /// once.
        /// </summary>
        internal IfcPolyline(DatabaseIfc db, IfcPolyline p) : base(db, p) { mPoints.AddRange(p.mPoints.Select(x => db.Factory.Duplicate(x))); }
        public IfcPolyline(IfcCartesianPoint start, IfcCartesianPoint end) : base(start.Database)
        {
            mPoints.Add(start);
            mPoints.Add(end);
        }
        internal IfcPolyline(IfcCartesianPoint start, IfcCartesianPoint end, List<int> entities) : this(start, end) { entities.Add(StepId); }
        /// <summary>
        /// The database comes from the first point, so the list must not be empty.
        /// </summary>
        public IfcPolyline(List<IfcCartesianPoint> points) : base(points[0].Database) { mPoints.AddRange(points); }
        /// <summary>
        /// LL leaves out null points and points without an id.
        /// </summary>
        protected override string BuildStringSTEP(ReleaseVersion release) { return LL(mPoints); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            // pList drops ids that did not resolve to an IfcCartesianPoint.
            mPoints.AddRange(pList<IfcCartesianPoint>(str, ref pos, len, dictionary));
        }
        internal override Curve Curve(double tolerance)
        {
            Polyline pl = new Polyline(mPoints.Select(x => x.Location));
            if (pl.Count < 2)
                return null;
            // Fewer than two points give null, exactly two give a LineCurve, and more give a
            // PolylineCurve.
            return pl.Count == 2 ? (Curve)new LineCurve(pl[0], pl[1]) : new PolylineCurve(pl);
        }
    }
    /// <summary>IfcSurface.</summary>
    [Serializable]
    public abstract class IfcSurface : IfcGeometricRepresentationItem
    {
        protected IfcSurface() : base() { }
        protected IfcSurface(DatabaseIfc db) : base(db) { }
    }
    /// <summary>IfcPlane: Position.</summary>
    [Serializable]
    public class IfcPlane : IfcSurface
    {
        internal IfcAxis2Placement3D mPosition = null;
        public IfcAxis2Placement3D Position { get { return mPosition; } }
        internal IfcPlane() : base() { }
        /// <summary>
        /// position must not be null, and it sets the database.
        /// </summary>
        public IfcPlane(IfcAxis2Placement3D position) : base(position.Database) { mPosition = position; }
        protected override string BuildStringSTEP(ReleaseVersion release) { return L(mPosition); }
        internal override void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
        {
            mPosition = pLink<IfcAxis2Placement3D>(str, ref pos, len, dictionary);
        }
    }
}
