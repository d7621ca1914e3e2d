// Stand-in for the Rhino host: geometry calls that only the host provides, added to the geometry
// library's types as extension members. Lines, polylines, planar outlines and meshes get real
// results; freeform curves are measured on a fine sampling, and freeform surfaces get a plain
// answer (null, empty or false). The extensions sit in the global namespace so that every call
// site sees them without a using directive.
using System;
using System.Collections.Generic;
using System.Linq;
using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;
using Rhino.Geometry.Collections;
using Rhino.Geometry.Intersect;

public static class RhinoCurveExtensions
{
    extension(Curve curve)
    {
        /// <summary>
        /// The length: exact for lines, polylines and arcs, else summed over a fine sampling.
        /// </summary>
        public double GetLength()
        {
            Arc arc;
            if (!curve.IsPolyline() && curve.TryGetArc(out arc))
                return arc.Length;
            return CurveSampling.Of(curve).Length;
        }

        public bool ClosestPoint(Point3d testPoint, out double t)
        {
            return curve.ClosestPoint(testPoint, out t, 0.0);
        }

        /// <summary>
        /// The parameter of the point nearest testPoint; false when that point is farther than
        /// maximumDistance (0: any distance).
        /// </summary>
        public bool ClosestPoint(Point3d testPoint, out double t, double maximumDistance)
        {
            double distance;
            t = CurveSampling.Of(curve).ClosestParameter(testPoint, out distance);
            return !double.IsNaN(t) && (maximumDistance <= 0 || distance <= maximumDistance);
        }

        /// <summary>
        /// Parameters dividing the curve into segmentCount parts of equal length. With ends, an
        /// open curve gives segmentCount + 1 parameters and a closed one segmentCount.
        /// </summary>
        public double[] DivideByCount(int segmentCount, bool includeEnds)
        {
            if (segmentCount < 1)
                return null;
            CurveSampling s = CurveSampling.Of(curve);
            if (s.Length <= 0)
                return null;
            bool closed = curve.IsClosed;
            List<double> result = new List<double>();
            int last = closed ? segmentCount - 1 : segmentCount;
            for (int k = 0; k <= last; k++)
            {
                if (!includeEnds && (k == 0 || k == segmentCount))
                    continue;
                result.Add(s.ParameterAtLength(s.Length * k / segmentCount));
            }
            return result.ToArray();
        }

        /// <summary>
        /// A straight curve lengthened at the chosen ends until it reaches the box around the
        /// geometry; null for other curves or when it already reaches it.
        /// </summary>
        public Curve ExtendByLine(CurveEnd side, IEnumerable<GeometryBase> geometry)
        {
            if (geometry == null || !curve.IsLinear())
                return null;
            BoundingBox box = BoundingBox.Empty;
            foreach (GeometryBase g in geometry)
            {
                if (g != null)
                    box.Union(g.GetBoundingBox(true));
            }
            if (!box.IsValid)
                return null;
            Line line = new Line(curve.PointAtStart, curve.PointAtEnd);
            double t0, t1;
            if (!LineGeometry.ClipToBox(line, box, out t0, out t1))
                return null;
            bool start = (side & CurveEnd.Start) == CurveEnd.Start && t0 < 0;
            bool end = (side & CurveEnd.End) == CurveEnd.End && t1 > 1;
            if (!start && !end)
                return null;
            return new LineCurve(start ? line.PointAt(t0) : line.From, end ? line.PointAt(t1) : line.To);
        }

        /// <summary>
        /// A straight or polyline curve in the plane normal to normal, moved by distance to the
        /// side of directionPoint, with sharp corners.
        /// </summary>
        public Curve[] Offset(Point3d directionPoint, Vector3d normal, double distance, double tolerance, CurveOffsetCornerStyle cornerStyle)
        {
            CurveSampling s = CurveSampling.Of(curve);
            if (!s.Exact || s.Points.Length < 2 || !normal.Unitize())
                return null;
            Point3d[] pts = s.Points;
            int n = pts.Length - 1;
            // Each segment moves along normal x direction; the side is the one facing directionPoint
            // from the nearest segment.
            double distanceToPoint;
            double tNear = s.ClosestParameter(directionPoint, out distanceToPoint);
            int iNear = s.SegmentAt(tNear);
            Vector3d dNear = pts[iNear + 1] - pts[iNear];
            Vector3d sideNear = Vector3d.CrossProduct(normal, dNear);
            double sign = (directionPoint - pts[iNear]) * sideNear >= 0 ? 1.0 : -1.0;
            Line[] moved = new Line[n];
            for (int i = 0; i < n; i++)
            {
                Vector3d side = Vector3d.CrossProduct(normal, pts[i + 1] - pts[i]);
                if (!side.Unitize())
                    return null;
                side *= sign * distance;
                moved[i] = new Line(pts[i] + side, pts[i + 1] + side);
            }
            bool closed = curve.IsClosed && n > 2;
            List<Point3d> result = new List<Point3d>();
            for (int i = 0; i <= n; i++)
            {
                if (i == 0 && !closed)
                    result.Add(moved[0].From);
                else if (i == n && !closed)
                    result.Add(moved[n - 1].To);
                else
                    result.Add(LineGeometry.Corner(moved[(i - 1 + n) % n], moved[i % n]));
            }
            if (closed)
                result[n] = result[0];
            return new Curve[] { result.Count == 2 ? (Curve)new LineCurve(result[0], result[1]) : new PolylineCurve(result) };
        }

        /// <summary>
        /// A polyline without the vertices where it runs straight on; null when nothing can be
        /// removed or the curve is not a polyline.
        /// </summary>
        public Curve Simplify(CurveSimplifyOptions options, double distanceTolerance, double angleToleranceRadians)
        {
            Polyline pl;
            if (curve is LineCurve || !curve.TryGetPolyline(out pl) || pl.Count < 3)
                return null;
            List<Point3d> kept = new List<Point3d> { pl[0] };
            for (int i = 1; i < pl.Count - 1; i++)
            {
                Line chord = new Line(kept[kept.Count - 1], pl[i + 1]);
                if (chord.Length > 0 && chord.DistanceTo(pl[i], true) <= distanceTolerance)
                    continue;
                kept.Add(pl[i]);
            }
            kept.Add(pl[pl.Count - 1]);
            if (pl.IsClosed && kept.Count > 3)
            {
                Line chord = new Line(kept[kept.Count - 2], kept[1]);
                if (chord.Length > 0 && chord.DistanceTo(kept[0], true) <= distanceTolerance)
                {
                    kept.RemoveAt(0);
                    kept[kept.Count - 1] = kept[0];
                }
            }
            if (kept.Count == pl.Count)
                return null;
            return kept.Count == 2 ? (Curve)new LineCurve(kept[0], kept[1]) : new PolylineCurve(kept);
        }

        /// <summary>
        /// The largest and smallest distance from points of curveA to curveB, with the parameters
        /// on both curves where they occur.
        /// </summary>
        public static bool GetDistancesBetweenCurves(Curve curveA, Curve curveB, double tolerance, out double maxDistance, out double maxDistanceParameterA, out double maxDistanceParameterB, out double minDistance, out double minDistanceParameterA, out double minDistanceParameterB)
        {
            maxDistance = maxDistanceParameterA = maxDistanceParameterB = 0;
            minDistance = minDistanceParameterA = minDistanceParameterB = 0;
            if (curveA == null || curveB == null)
                return false;
            CurveSampling a = CurveSampling.Of(curveA).Refined(64), b = CurveSampling.Of(curveB);
            maxDistance = double.MinValue;
            minDistance = double.MaxValue;
            for (int i = 0; i < a.Points.Length; i++)
            {
                double d;
                double tb = b.ClosestParameter(a.Points[i], out d);
                if (double.IsNaN(tb))
                    return false;
                if (d > maxDistance)
                {
                    maxDistance = d;
                    maxDistanceParameterA = a.Parameters[i];
                    maxDistanceParameterB = tb;
                }
                if (d < minDistance)
                {
                    minDistance = d;
                    minDistanceParameterA = a.Parameters[i];
                    minDistanceParameterB = tb;
                }
            }
            return true;
        }
    }
}

public static class RhinoBrepExtensions
{
    extension(Brep brep)
    {
        /// <summary>
        /// Planar faces bounded by closed planar curves; a curve inside another in the same plane
        /// becomes a hole in it.
        /// </summary>
        public static Brep[] CreatePlanarBreps(IEnumerable<Curve> inputLoops, double tolerance)
        {
            if (inputLoops == null)
                return null;
            List<Tuple<Curve, Plane, BoundingBox>> loops = new List<Tuple<Curve, Plane, BoundingBox>>();
            foreach (Curve c in inputLoops)
            {
                Plane plane;
                if (c == null || !c.IsClosed || !c.TryGetPlane(out plane, Math.Max(tolerance, RhinoMath.ZeroTolerance)))
                    continue;
                loops.Add(Tuple.Create(c, plane, c.GetBoundingBox(true)));
            }
            loops.Sort((x, y) => y.Item3.Diagonal.Length.CompareTo(x.Item3.Diagonal.Length));
            List<Tuple<Plane, BoundingBox, List<Curve>>> faces = new List<Tuple<Plane, BoundingBox, List<Curve>>>();
            foreach (Tuple<Curve, Plane, BoundingBox> loop in loops)
            {
                Tuple<Plane, BoundingBox, List<Curve>> outer = faces.FirstOrDefault(f =>
                    loop.Item1.IsInPlane(f.Item1, Math.Max(tolerance, RhinoMath.ZeroTolerance)) && f.Item2.Contains(loop.Item3, false));
                if (outer != null)
                    outer.Item3.Add(loop.Item1);
                else
                    faces.Add(Tuple.Create(loop.Item2, loop.Item3, new List<Curve> { loop.Item1 }));
            }
            List<Brep> result = new List<Brep>();
            foreach (Tuple<Plane, BoundingBox, List<Curve>> f in faces)
            {
                Brep b = Brep.CreateTrimmedPlane(f.Item1, f.Item3[0]);
                if (b == null)
                    continue;
                foreach (Curve hole in f.Item3.Skip(1))
                    b.Loops.AddPlanarFaceLoop(0, BrepLoopType.Inner, new Curve[] { hole });
                BrepTolerances.Set(b);
                result.Add(b);
            }
            return result.Count == 0 ? null : result.ToArray();
        }

        public static Brep[] CreatePlanarBreps(IEnumerable<Curve> inputLoops)
        {
            return Brep.CreatePlanarBreps(inputLoops, RhinoDoc.ActiveDoc.ModelAbsoluteTolerance);
        }

        /// <summary>
        /// A triangular face through three corners.
        /// </summary>
        public static Brep CreateFromCornerPoints(Point3d corner1, Point3d corner2, Point3d corner3, double tolerance)
        {
            if (corner1.DistanceTo(corner2) <= tolerance || corner2.DistanceTo(corner3) <= tolerance || corner3.DistanceTo(corner1) <= tolerance)
                return null;
            Plane plane = new Plane(corner1, corner2, corner3);
            if (!plane.IsValid)
                return null;
            return Brep.CreateTrimmedPlane(plane, new PolylineCurve(new[] { corner1, corner2, corner3, corner1 }));
        }

        /// <summary>
        /// A four-sided face through four corners in order: the ruled surface between the sides
        /// 1-2 and 4-3.
        /// </summary>
        public static Brep CreateFromCornerPoints(Point3d corner1, Point3d corner2, Point3d corner3, Point3d corner4, double tolerance)
        {
            NurbsSurface srf = NurbsSurface.CreateRuledSurface(new LineCurve(corner1, corner2), new LineCurve(corner4, corner3));
            return srf == null ? null : srf.ToBrep();
        }

        /// <summary>
        /// A ruled loft through polyline sections with equal vertex counts: one ruled face per
        /// pair of matching segments; null for other sections.
        /// </summary>
        public static Brep[] CreateFromLoft(IEnumerable<Curve> curves, Point3d start, Point3d end, LoftType loftType, bool closed)
        {
            if (curves == null)
                return null;
            List<Polyline> sections = new List<Polyline>();
            foreach (Curve c in curves)
            {
                Polyline pl;
                if (c == null || !c.TryGetPolyline(out pl))
                    return null;
                sections.Add(pl);
            }
            if (sections.Count < 2 || sections.Any(p => p.Count != sections[0].Count))
                return null;
            if (closed)
                sections.Add(sections[0]);
            Brep result = null;
            for (int j = 0; j + 1 < sections.Count; j++)
            {
                for (int i = 0; i + 1 < sections[j].Count; i++)
                {
                    NurbsSurface srf = NurbsSurface.CreateRuledSurface(new LineCurve(sections[j][i], sections[j][i + 1]), new LineCurve(sections[j + 1][i], sections[j + 1][i + 1]));
                    Brep face = srf == null ? null : srf.ToBrep();
                    if (face == null)
                        continue;
                    if (result == null)
                        result = face;
                    else
                        result.Append(face);
                }
            }
            return result == null ? null : new Brep[] { result };
        }

        /// <summary>
        /// The breps as one brep: their faces are appended, not sewn along shared edges.
        /// </summary>
        public static Brep[] JoinBreps(IEnumerable<Brep> brepsToJoin, double tolerance)
        {
            Brep merged = Brep.MergeBreps(brepsToJoin, tolerance);
            return merged == null ? null : new Brep[] { merged };
        }

        /// <summary>
        /// The faces of all the breps in one brep.
        /// </summary>
        public static Brep MergeBreps(IEnumerable<Brep> brepsToMerge, double tolerance)
        {
            if (brepsToMerge == null)
                return null;
            Brep result = null;
            foreach (Brep b in brepsToMerge)
            {
                if (b == null)
                    continue;
                if (result == null)
                    result = b.DuplicateBrep();
                else
                    result.Append(b);
            }
            return result;
        }

        /// <summary>
        /// The nearest point on the brep's planar faces, with the face, its plane coordinates and
        /// its normal; false when there is none within maximumDistance (0: any distance).
        /// </summary>
        public bool ClosestPoint(Point3d testPoint, out Point3d closestPoint, out ComponentIndex ci, out double s, out double t, double maximumDistance, out Vector3d normal)
        {
            closestPoint = Point3d.Unset;
            ci = ComponentIndex.Unset;
            s = t = 0;
            normal = Vector3d.Unset;
            double best = double.MaxValue;
            for (int i = 0; i < brep.Faces.Count; i++)
            {
                BrepFace face = brep.Faces[i];
                Plane plane;
                if (!face.TryGetPlane(out plane, RhinoMath.SqrtEpsilon))
                    continue;
                Point3d p = plane.ClosestPoint(testPoint);
                if (!PlanarFace.Contains(face, plane, p))
                {
                    p = Point3d.Unset;
                    foreach (BrepLoop loop in face.Loops)
                    {
                        Curve c = loop.To3dCurve();
                        double lt;
                        if (c != null && c.ClosestPoint(testPoint, out lt) && (p == Point3d.Unset || c.PointAt(lt).DistanceTo(testPoint) < p.DistanceTo(testPoint)))
                            p = c.PointAt(lt);
                    }
                    if (p == Point3d.Unset)
                        continue;
                }
                double d = p.DistanceTo(testPoint);
                if (d >= best)
                    continue;
                best = d;
                closestPoint = p;
                ci = new ComponentIndex(ComponentIndexType.BrepFace, i);
                plane.ClosestParameter(p, out s, out t);
                normal = face.OrientationIsReversed ? -plane.Normal : plane.Normal;
            }
            return best < double.MaxValue && (maximumDistance <= 0 || best <= maximumDistance);
        }

        /// <summary>
        /// The pieces of a brep of planar faces on either side of a planar cutter: one brep a
        /// side, or none when the cutter misses; null for other breps or cutters.
        /// </summary>
        public Brep[] Split(Brep cutter, double intersectionTolerance)
        {
            Plane cut;
            if (cutter == null || cutter.Faces.Count != 1 || !cutter.Faces[0].TryGetPlane(out cut, RhinoMath.SqrtEpsilon))
                return null;
            Brep[] sides = new Brep[2];
            foreach (BrepFace face in brep.Faces)
            {
                Plane plane;
                if (!face.TryGetPlane(out plane, RhinoMath.SqrtEpsilon))
                    return null;
                List<Polyline> loops = new List<Polyline>();
                foreach (BrepLoop loop in face.Loops)
                {
                    Curve c = loop.To3dCurve();
                    Polyline pl;
                    if (c == null || !c.TryGetPolyline(out pl))
                        return null;
                    if (loop.LoopType == BrepLoopType.Outer)
                        loops.Insert(0, pl);
                    else
                        loops.Add(pl);
                }
                for (int side = 0; side < 2; side++)
                {
                    double sign = side == 0 ? -1.0 : 1.0;
                    Polyline outer = PlanarFace.Clip(loops[0], cut, sign, intersectionTolerance);
                    if (outer == null)
                        continue;
                    Brep piece = Brep.CreateTrimmedPlane(plane, new PolylineCurve(outer));
                    if (piece == null)
                        continue;
                    foreach (Polyline hole in loops.Skip(1))
                    {
                        Polyline h = PlanarFace.Clip(hole, cut, sign, intersectionTolerance);
                        if (h != null)
                            piece.Loops.AddPlanarFaceLoop(0, BrepLoopType.Inner, new Curve[] { new PolylineCurve(h) });
                    }
                    BrepTolerances.Set(piece);
                    if (sides[side] == null)
                        sides[side] = piece;
                    else
                        sides[side].Append(piece);
                }
            }
            if (sides[0] == null || sides[1] == null)
                return new Brep[0];
            return sides;
        }
    }
}

public static class RhinoBrepFaceListExtensions
{
    extension(BrepFaceList faces)
    {
        /// <summary>
        /// Faces here are planar or untouched surfaces and have no kinks to split: false.
        /// </summary>
        public bool SplitKinkyFaces()
        {
            return false;
        }
    }
}

public static class RhinoMeshExtensions
{
    extension(Mesh mesh)
    {
        /// <summary>
        /// A mesh of each face of the brep: the face's own render mesh when it has one, else the
        /// triangulated outline of a planar face bounded by polylines; faces of other kinds are
        /// left out.
        /// </summary>
        public static Mesh[] CreateFromBrep(Brep brep, MeshingParameters meshingParameters)
        {
            if (brep == null)
                return null;
            List<Mesh> result = new List<Mesh>();
            for (int i = 0; i < brep.Faces.Count; i++)
            {
                BrepFace face = brep.Faces[i];
                Mesh m = face.GetMesh(MeshType.Any);
                Plane plane;
                if (m == null && face.TryGetPlane(out plane, RhinoMath.SqrtEpsilon))
                {
                    List<Polyline> loops = new List<Polyline>();
                    foreach (BrepLoop loop in face.Loops)
                    {
                        Curve c = loop.To3dCurve();
                        Polyline pl;
                        if (c == null || !c.TryGetPolyline(out pl))
                        {
                            loops = null;
                            break;
                        }
                        if (loop.LoopType == BrepLoopType.Outer)
                            loops.Insert(0, pl);
                        else
                            loops.Add(pl);
                    }
                    m = loops == null ? null : PlanarMesher.Triangulate(plane, loops);
                    if (m != null && face.OrientationIsReversed)
                        m.Flip(true, true, true);
                }
                if (m != null)
                    result.Add(m);
            }
            return result.Count == 0 ? null : result.ToArray();
        }

        /// <summary>
        /// The mesh's outlines: the edges that only one face uses, chained into polylines.
        /// </summary>
        public Polyline[] GetNakedEdges()
        {
            Dictionary<Tuple<int, int>, int> uses = new Dictionary<Tuple<int, int>, int>();
            List<Tuple<int, int>> edges = new List<Tuple<int, int>>();
            for (int f = 0; f < mesh.Faces.Count; f++)
            {
                MeshFace face = mesh.Faces[f];
                int[] v = face.IsQuad ? new[] { face.A, face.B, face.C, face.D } : new[] { face.A, face.B, face.C };
                for (int k = 0; k < v.Length; k++)
                {
                    int a = v[k], b = v[(k + 1) % v.Length];
                    Tuple<int, int> key = a < b ? Tuple.Create(a, b) : Tuple.Create(b, a);
                    int n;
                    uses.TryGetValue(key, out n);
                    uses[key] = n + 1;
                    if (n == 0)
                        edges.Add(Tuple.Create(a, b));
                }
            }
            List<Tuple<int, int>> naked = edges.Where(e => uses[e.Item1 < e.Item2 ? e : Tuple.Create(e.Item2, e.Item1)] == 1).ToList();
            List<Polyline> result = new List<Polyline>();
            while (naked.Count > 0)
            {
                List<int> chain = new List<int> { naked[0].Item1, naked[0].Item2 };
                naked.RemoveAt(0);
                // The chain grows from its end, then (an open outline) from its start.
                foreach (bool atEnd in new[] { true, false })
                {
                    while (chain[0] != chain[chain.Count - 1])
                    {
                        int vertex = atEnd ? chain[chain.Count - 1] : chain[0];
                        int next = naked.FindIndex(e => e.Item1 == vertex || e.Item2 == vertex);
                        if (next < 0)
                            break;
                        Tuple<int, int> e = naked[next];
                        chain.Insert(atEnd ? chain.Count : 0, e.Item1 == vertex ? e.Item2 : e.Item1);
                        naked.RemoveAt(next);
                    }
                }
                result.Add(new Polyline(chain.Select(i => (Point3d)mesh.Vertices[i])));
            }
            return result.ToArray();
        }
    }
}

public static class RhinoPlaneExtensions
{
    extension(Plane)
    {
        /// <summary>
        /// The least-squares plane through the points: through their centroid, normal to the
        /// direction in which they spread least. Inconclusive when the points lie on a line (the
        /// plane is then one of many), Failure when there are fewer than three or all coincide.
        /// </summary>
        public static PlaneFitResult FitPlaneToPoints(IEnumerable<Point3d> points, out Plane plane)
        {
            plane = Plane.Unset;
            List<Point3d> pts = points == null ? new List<Point3d>() : points.Where(p => p.IsValid).ToList();
            if (pts.Count < 3)
                return PlaneFitResult.Failure;
            Point3d c = new Point3d(pts.Average(p => p.X), pts.Average(p => p.Y), pts.Average(p => p.Z));
            double[,] m = new double[3, 3];
            foreach (Point3d p in pts)
            {
                double[] d = { p.X - c.X, p.Y - c.Y, p.Z - c.Z };
                for (int i = 0; i < 3; i++)
                    for (int j = 0; j < 3; j++)
                        m[i, j] += d[i] * d[j];
            }
            double[] values;
            Vector3d[] vectors;
            Symmetric3.Eigen(m, out values, out vectors);
            if (values[2] <= RhinoMath.ZeroTolerance)
                return PlaneFitResult.Failure;
            plane = new Plane(c, vectors[2], vectors[1]);
            return values[1] <= RhinoMath.SqrtEpsilon * values[2] ? PlaneFitResult.Inconclusive : PlaneFitResult.Success;
        }
    }
}

public static class RhinoIntersectionExtensions
{
    extension(Intersection)
    {
        /// <summary>
        /// Where two curves meet: points and overlapping stretches of their segments (exact for
        /// lines and polylines, on a fine sampling for other curves).
        /// </summary>
        public static CurveIntersections CurveCurve(Curve curveA, Curve curveB, double tolerance, double overlapTolerance)
        {
            CurveIntersections result = new CurveIntersections();
            if (curveA == null || curveB == null)
                return result;
            CurveSampling a = CurveSampling.Of(curveA), b = CurveSampling.Of(curveB);
            for (int i = 0; i + 1 < a.Points.Length; i++)
            {
                for (int j = 0; j + 1 < b.Points.Length; j++)
                {
                    Line la = new Line(a.Points[i], a.Points[i + 1]), lb = new Line(b.Points[j], b.Points[j + 1]);
                    double sa0, sa1, sb0, sb1;
                    int kind = LineGeometry.SegmentSegment(la, lb, tolerance, out sa0, out sa1, out sb0, out sb1);
                    if (kind == 0)
                        continue;
                    double ta0 = a.Lerp(i, sa0), ta1 = a.Lerp(i, sa1), tb0 = b.Lerp(j, sb0), tb1 = b.Lerp(j, sb1);
                    if (kind == 2 && la.PointAt(sa0).DistanceTo(la.PointAt(sa1)) > overlapTolerance)
                        result.AddOverlap(curveA.PointAt(ta0), curveA.PointAt(ta1), curveB.PointAt(tb0), curveB.PointAt(tb1), ta0, ta1, tb0, tb1);
                    else
                        result.AddPoint(curveA.PointAt(ta0), curveB.PointAt(tb0), ta0, tb0, tolerance);
                }
            }
            return result;
        }

        /// <summary>
        /// The section of a brep's planar faces by a plane, as line segments; false for a brep with
        /// other faces or one the plane misses.
        /// </summary>
        public static bool BrepPlane(Brep brep, Plane plane, double tolerance, out Curve[] intersectionCurves, out Point3d[] intersectionPoints)
        {
            intersectionCurves = new Curve[0];
            intersectionPoints = new Point3d[0];
            if (brep == null || !plane.IsValid)
                return false;
            List<Curve> curves = new List<Curve>();
            for (int i = 0; i < brep.Faces.Count; i++)
            {
                BrepFace face = brep.Faces[i];
                Plane facePlane;
                if (!face.TryGetPlane(out facePlane, RhinoMath.SqrtEpsilon))
                    return false;
                List<Polyline> loops = new List<Polyline>();
                foreach (BrepLoop loop in face.Loops)
                {
                    Curve c = loop.To3dCurve();
                    Polyline pl;
                    if (c == null || !c.TryGetPolyline(out pl))
                        return false;
                    loops.Add(pl);
                }
                curves.AddRange(PlanarFace.Section(loops, facePlane, plane, tolerance));
            }
            intersectionCurves = curves.ToArray();
            return curves.Count > 0;
        }
    }
}

public static class RhinoLayerExtensions
{
    extension(Layer layer)
    {
        /// <summary>
        /// The layers of the active document whose parent is this layer.
        /// </summary>
        public Layer[] GetChildren()
        {
            return RhinoDoc.ActiveDoc.Layers.Where(l => l.ParentLayerId == layer.Id && layer.Id != Guid.Empty).ToArray();
        }
    }
}

namespace Rhino.Geometry.Intersect
{
    /// <summary>
    /// The events where two curves meet.
    /// </summary>
    public class CurveIntersections
    {
        private static readonly System.Reflection.BindingFlags Fields = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
        private readonly List<IntersectionEvent> m_events = new List<IntersectionEvent>();

        internal CurveIntersections()
        {
        }

        public int Count { get { return m_events.Count; } }

        public IntersectionEvent this[int index] { get { return m_events[index]; } }

        internal void AddPoint(Point3d pointA, Point3d pointB, double ta, double tb, double tolerance)
        {
            // Neighbouring segments meet at a shared vertex and report it twice; a point at the end
            // of an overlap belongs to the overlap.
            if (m_events.Any(e => e.IsPoint ? e.PointA.DistanceTo(pointA) <= tolerance && e.PointB.DistanceTo(pointB) <= tolerance : Within(e.OverlapA, ta)))
                return;
            m_events.Add(Create(1, pointA, pointA, pointB, pointB, ta, ta, tb, tb));
        }

        internal void AddOverlap(Point3d a0, Point3d a1, Point3d b0, Point3d b1, double ta0, double ta1, double tb0, double tb1)
        {
            Interval overlap = new Interval(ta0, ta1);
            m_events.RemoveAll(e => e.IsPoint && Within(overlap, e.ParameterA));
            m_events.Add(Create(2, a0, a1, b0, b1, ta0, ta1, tb0, tb1));
        }

        private static bool Within(Interval interval, double t)
        {
            return t >= interval.Min - RhinoMath.SqrtEpsilon && t <= interval.Max + RhinoMath.SqrtEpsilon;
        }

        /// <summary>
        /// The geometry library's event has read-only properties over these fields (type 1 point,
        /// 2 overlap).
        /// </summary>
        private static IntersectionEvent Create(int type, Point3d a0, Point3d a1, Point3d b0, Point3d b1, double ta0, double ta1, double tb0, double tb1)
        {
            IntersectionEvent e = new IntersectionEvent();
            Type t = typeof(IntersectionEvent);
            t.GetField("m_type", Fields).SetValue(e, type);
            t.GetField("m_A0", Fields).SetValue(e, a0);
            t.GetField("m_A1", Fields).SetValue(e, a1);
            t.GetField("m_B0", Fields).SetValue(e, b0);
            t.GetField("m_B1", Fields).SetValue(e, b1);
            t.GetField("m_a0", Fields).SetValue(e, ta0);
            t.GetField("m_a1", Fields).SetValue(e, ta1);
            t.GetField("m_b0", Fields).SetValue(e, tb0);
            t.GetField("m_b1", Fields).SetValue(e, tb1);
            return e;
        }
    }
}

/// <summary>
/// A curve as points with their curve parameters: the vertices of a line or polyline (exact), or a
/// fine sampling of any other curve.
/// </summary>
internal sealed class CurveSampling
{
    public Point3d[] Points;
    public double[] Parameters;
    public bool Exact;

    public static CurveSampling Of(Curve curve)
    {
        CurveSampling s = new CurveSampling();
        Polyline pl;
        double[] prm;
        if (curve is LineCurve)
        {
            s.Points = new[] { curve.PointAtStart, curve.PointAtEnd };
            s.Parameters = new[] { curve.Domain.T0, curve.Domain.T1 };
            s.Exact = true;
        }
        else if (curve.TryGetPolyline(out pl, out prm) && prm != null && prm.Length == pl.Count)
        {
            s.Points = pl.ToArray();
            s.Parameters = prm;
            s.Exact = true;
        }
        else
        {
            int n = Math.Max(64, 16 * Math.Max(1, curve.SpanCount));
            s.Parameters = Enumerable.Range(0, n + 1).Select(i => curve.Domain.ParameterAt((double)i / n)).ToArray();
            s.Points = s.Parameters.Select(t => curve.PointAt(t)).ToArray();
        }
        return s;
    }

    /// <summary>
    /// The same points with each segment cut into parts more.
    /// </summary>
    public CurveSampling Refined(int parts)
    {
        List<Point3d> pts = new List<Point3d>();
        List<double> prm = new List<double>();
        for (int i = 0; i + 1 < Points.Length; i++)
        {
            for (int k = 0; k < parts; k++)
            {
                double f = (double)k / parts;
                pts.Add(Points[i] + (Points[i + 1] - Points[i]) * f);
                prm.Add(Lerp(i, f));
            }
        }
        pts.Add(Points[Points.Length - 1]);
        prm.Add(Parameters[Parameters.Length - 1]);
        return new CurveSampling { Points = pts.ToArray(), Parameters = prm.ToArray(), Exact = Exact };
    }

    public double Length
    {
        get
        {
            double length = 0;
            for (int i = 0; i + 1 < Points.Length; i++)
                length += Points[i].DistanceTo(Points[i + 1]);
            return length;
        }
    }

    /// <summary>
    /// The curve parameter a fraction f along segment i.
    /// </summary>
    public double Lerp(int i, double f)
    {
        return Parameters[i] + (Parameters[i + 1] - Parameters[i]) * f;
    }

    /// <summary>
    /// The segment that holds parameter t.
    /// </summary>
    public int SegmentAt(double t)
    {
        for (int i = 0; i + 1 < Parameters.Length; i++)
        {
            if (t <= Parameters[i + 1])
                return i;
        }
        return Math.Max(0, Parameters.Length - 2);
    }

    public double ParameterAtLength(double length)
    {
        double run = 0;
        for (int i = 0; i + 1 < Points.Length; i++)
        {
            double seg = Points[i].DistanceTo(Points[i + 1]);
            if (seg > 0 && run + seg >= length)
                return Lerp(i, Math.Min(1.0, (length - run) / seg));
            run += seg;
        }
        return Parameters[Parameters.Length - 1];
    }

    public double ClosestParameter(Point3d point, out double distance)
    {
        distance = double.MaxValue;
        double best = double.NaN;
        if (Points.Length == 1)
        {
            distance = Points[0].DistanceTo(point);
            return Parameters[0];
        }
        for (int i = 0; i + 1 < Points.Length; i++)
        {
            Line seg = new Line(Points[i], Points[i + 1]);
            double f = seg.Length > 0 ? seg.ClosestParameter(point) : 0;
            f = Math.Max(0, Math.Min(1, f));
            double d = seg.PointAt(f).DistanceTo(point);
            if (d < distance)
            {
                distance = d;
                best = Lerp(i, f);
            }
        }
        return best;
    }
}

internal static class LineGeometry
{
    /// <summary>
    /// The part of the endless line inside the box, as line parameters.
    /// </summary>
    public static bool ClipToBox(Line line, BoundingBox box, out double t0, out double t1)
    {
        t0 = double.MinValue;
        t1 = double.MaxValue;
        double[] from = { line.From.X, line.From.Y, line.From.Z };
        double[] dir = { line.Direction.X, line.Direction.Y, line.Direction.Z };
        double[] min = { box.Min.X, box.Min.Y, box.Min.Z };
        double[] max = { box.Max.X, box.Max.Y, box.Max.Z };
        for (int k = 0; k < 3; k++)
        {
            if (Math.Abs(dir[k]) < 1e-15)
            {
                if (from[k] < min[k] || from[k] > max[k])
                    return false;
                continue;
            }
            double a = (min[k] - from[k]) / dir[k], b = (max[k] - from[k]) / dir[k];
            t0 = Math.Max(t0, Math.Min(a, b));
            t1 = Math.Min(t1, Math.Max(a, b));
        }
        return t0 <= t1;
    }

    /// <summary>
    /// Where two offset segments meet: the intersection of their lines, or the shared end when
    /// they run parallel.
    /// </summary>
    public static Point3d Corner(Line a, Line b)
    {
        double ta, tb;
        if (a.Direction.IsParallelTo(b.Direction) == 0 && Intersection.LineLine(a, b, out ta, out tb))
            return a.PointAt(ta);
        return b.From;
    }

    /// <summary>
    /// How two segments meet within tolerance: 0 not at all, 1 at a point, 2 along a stretch.
    /// The fractions give the point (sa0, sb0) or the ends of the stretch on each.
    /// </summary>
    public static int SegmentSegment(Line a, Line b, double tolerance, out double sa0, out double sa1, out double sb0, out double sb1)
    {
        sa0 = sa1 = sb0 = sb1 = 0;
        double la = a.Length, lb = b.Length;
        if (la <= 0 || lb <= 0)
            return 0;
        Vector3d da = a.Direction / la, db = b.Direction / lb;
        if (Vector3d.CrossProduct(da, db).Length * Math.Max(la, lb) <= tolerance)
        {
            // Parallel: overlapping when b lies on a's line within tolerance.
            if (a.DistanceTo(b.From, false) > tolerance)
                return 0;
            double f0 = a.ClosestParameter(b.From), f1 = a.ClosestParameter(b.To);
            double lo = Math.Max(0, Math.Min(f0, f1)), hi = Math.Min(1, Math.Max(f0, f1));
            if ((hi - lo) * la < -tolerance)
                return 0;
            if (hi < lo)
                hi = lo = (hi + lo) / 2;
            sa0 = lo;
            sa1 = hi;
            sb0 = Math.Max(0, Math.Min(1, b.ClosestParameter(a.PointAt(lo))));
            sb1 = Math.Max(0, Math.Min(1, b.ClosestParameter(a.PointAt(hi))));
            return (hi - lo) * la > tolerance ? 2 : 1;
        }
        double ta, tb;
        if (!Intersection.LineLine(a, b, out ta, out tb))
            return 0;
        double ea = tolerance / la, eb = tolerance / lb;
        if (ta < -ea || ta > 1 + ea || tb < -eb || tb > 1 + eb)
            return 0;
        ta = Math.Max(0, Math.Min(1, ta));
        tb = Math.Max(0, Math.Min(1, tb));
        if (a.PointAt(ta).DistanceTo(b.PointAt(tb)) > tolerance)
            return 0;
        sa0 = sa1 = ta;
        sb0 = sb1 = tb;
        return 1;
    }
}

internal static class PlanarFace
{
    /// <summary>
    /// Whether a point of the face's plane lies inside its outer loop and outside its holes.
    /// </summary>
    public static bool Contains(BrepFace face, Plane plane, Point3d point)
    {
        double px, py;
        plane.ClosestParameter(point, out px, out py);
        bool inside = false;
        foreach (BrepLoop loop in face.Loops)
        {
            Curve c = loop.To3dCurve();
            if (c == null)
                return false;
            CurveSampling s = CurveSampling.Of(c);
            bool inLoop = false;
            for (int i = 0, j = s.Points.Length - 1; i < s.Points.Length; j = i++)
            {
                double xi, yi, xj, yj;
                plane.ClosestParameter(s.Points[i], out xi, out yi);
                plane.ClosestParameter(s.Points[j], out xj, out yj);
                if ((yi > py) != (yj > py) && px < (xj - xi) * (py - yi) / (yj - yi) + xi)
                    inLoop = !inLoop;
            }
            if (loop.LoopType == BrepLoopType.Outer)
                inside = inLoop;
            else if (inLoop)
                return false;
        }
        return inside;
    }

    /// <summary>
    /// The part of a closed polyline on one side of a plane (sign -1 below, +1 above), closed;
    /// null when nothing with area is left.
    /// </summary>
    public static Polyline Clip(Polyline loop, Plane cut, double sign, double tolerance)
    {
        List<Point3d> kept = new List<Point3d>();
        int count = loop.IsClosed ? loop.Count - 1 : loop.Count;
        for (int i = 0; i < count; i++)
        {
            Point3d p = loop[i], q = loop[(i + 1) % count];
            double dp = sign * cut.DistanceTo(p), dq = sign * cut.DistanceTo(q);
            if (dp >= -tolerance)
                kept.Add(p);
            if ((dp > tolerance && dq < -tolerance) || (dp < -tolerance && dq > tolerance))
                kept.Add(p + (q - p) * (dp / (dp - dq)));
        }
        if (kept.Count < 3)
            return null;
        double area = 0;
        for (int i = 1; i + 1 < kept.Count; i++)
            area += Vector3d.CrossProduct(kept[i] - kept[0], kept[i + 1] - kept[0]).Length;
        if (area / 2 <= tolerance * tolerance || kept.All(p => Math.Abs(cut.DistanceTo(p)) <= tolerance))
            return null;
        kept.Add(kept[0]);
        return new Polyline(kept);
    }

    /// <summary>
    /// The segments where a cutting plane crosses a planar face bounded by polyline loops.
    /// </summary>
    public static IEnumerable<Curve> Section(List<Polyline> loops, Plane facePlane, Plane cut, double tolerance)
    {
        Vector3d along = Vector3d.CrossProduct(facePlane.Normal, cut.Normal);
        if (!along.Unitize())
            yield break;
        List<Point3d> crossings = new List<Point3d>();
        foreach (Polyline pl in loops)
        {
            for (int i = 0; i + 1 < pl.Count; i++)
            {
                double d0 = cut.DistanceTo(pl[i]), d1 = cut.DistanceTo(pl[i + 1]);
                if ((d0 > 0) == (d1 > 0) || d0 == d1)
                    continue;
                crossings.Add(pl[i] + (pl[i + 1] - pl[i]) * (d0 / (d0 - d1)));
            }
        }
        if (crossings.Count < 2)
            yield break;
        Point3d origin = crossings[0];
        List<Point3d> sorted = crossings.OrderBy(p => (p - origin) * along).ToList();
        for (int i = 0; i + 1 < sorted.Count; i += 2)
        {
            if (sorted[i].DistanceTo(sorted[i + 1]) > tolerance)
                yield return new LineCurve(sorted[i], sorted[i + 1]);
        }
    }
}

/// <summary>
/// Triangulates a planar region: each hole is joined to the outer loop by a bridge, then ears are
/// clipped off the single polygon that results.
/// </summary>
internal static class PlanarMesher
{
    public static Mesh Triangulate(Plane plane, List<Polyline> loops)
    {
        List<Point3d> points = new List<Point3d>();
        List<List<int>> rings = new List<List<int>>();
        foreach (Polyline pl in loops)
        {
            List<int> ring = new List<int>();
            int count = pl.IsClosed ? pl.Count - 1 : pl.Count;
            for (int i = 0; i < count; i++)
            {
                ring.Add(points.Count);
                points.Add(pl[i]);
            }
            if (ring.Count < 3)
                return null;
            // The outer loop runs counter-clockwise in the plane, holes clockwise.
            if ((Area(plane, points, ring) > 0) != (rings.Count == 0))
                ring.Reverse();
            rings.Add(ring);
        }
        double[] u = new double[points.Count], v = new double[points.Count];
        for (int i = 0; i < points.Count; i++)
            plane.ClosestParameter(points[i], out u[i], out v[i]);
        List<int> poly = rings[0];
        foreach (List<int> hole in rings.Skip(1).OrderByDescending(h => h.Max(i => u[i])))
        {
            int h = hole.OrderByDescending(i => u[i]).First();
            int best = -1;
            double bestDistance = double.MaxValue;
            for (int k = 0; k < poly.Count; k++)
            {
                double d = (u[poly[k]] - u[h]) * (u[poly[k]] - u[h]) + (v[poly[k]] - v[h]) * (v[poly[k]] - v[h]);
                if (d < bestDistance && !Crosses(u, v, poly, poly[k], h) && !Crosses(u, v, hole, poly[k], h))
                {
                    bestDistance = d;
                    best = k;
                }
            }
            if (best < 0)
                return null;
            int start = hole.IndexOf(h);
            List<int> merged = poly.Take(best + 1).ToList();
            for (int k = 0; k <= hole.Count; k++)
                merged.Add(hole[(start + k) % hole.Count]);
            merged.AddRange(poly.Skip(best));
            poly = merged;
        }
        Mesh mesh = new Mesh();
        foreach (Point3d p in points)
            mesh.Vertices.Add(p);
        List<int> rest = new List<int>(poly);
        while (rest.Count > 3)
        {
            int ear = -1;
            for (int k = 0; k < rest.Count && ear < 0; k++)
            {
                int a = rest[(k + rest.Count - 1) % rest.Count], b = rest[k], c = rest[(k + 1) % rest.Count];
                if (Cross(u, v, a, b, c) <= 0)
                    continue;
                bool empty = true;
                foreach (int q in rest)
                {
                    if (q != a && q != b && q != c && !SameSpot(u, v, q, a) && !SameSpot(u, v, q, b) && !SameSpot(u, v, q, c)
                        && Cross(u, v, a, b, q) >= 0 && Cross(u, v, b, c, q) >= 0 && Cross(u, v, c, a, q) >= 0)
                    {
                        empty = false;
                        break;
                    }
                }
                if (empty)
                    ear = k;
            }
            if (ear < 0)
                ear = 0;
            mesh.Faces.AddFace(rest[(ear + rest.Count - 1) % rest.Count], rest[ear], rest[(ear + 1) % rest.Count]);
            rest.RemoveAt(ear);
        }
        mesh.Faces.AddFace(rest[0], rest[1], rest[2]);
        mesh.Normals.ComputeNormals();
        return mesh;
    }

    private static double Area(Plane plane, List<Point3d> points, List<int> ring)
    {
        double area = 0;
        for (int k = 0; k < ring.Count; k++)
        {
            double x0, y0, x1, y1;
            plane.ClosestParameter(points[ring[k]], out x0, out y0);
            plane.ClosestParameter(points[ring[(k + 1) % ring.Count]], out x1, out y1);
            area += x0 * y1 - x1 * y0;
        }
        return area / 2;
    }

    private static double Cross(double[] u, double[] v, int a, int b, int c)
    {
        return (u[b] - u[a]) * (v[c] - v[a]) - (v[b] - v[a]) * (u[c] - u[a]);
    }

    private static bool SameSpot(double[] u, double[] v, int a, int b)
    {
        return Math.Abs(u[a] - u[b]) < 1e-12 && Math.Abs(v[a] - v[b]) < 1e-12;
    }

    /// <summary>
    /// Whether the bridge a-b crosses an edge of the ring that does not end at a or b.
    /// </summary>
    private static bool Crosses(double[] u, double[] v, List<int> ring, int a, int b)
    {
        for (int k = 0; k < ring.Count; k++)
        {
            int p = ring[k], q = ring[(k + 1) % ring.Count];
            if (p == a || p == b || q == a || q == b)
                continue;
            if (Cross(u, v, a, b, p) * Cross(u, v, a, b, q) < 0 && Cross(u, v, p, q, a) * Cross(u, v, p, q, b) < 0)
                return true;
        }
        return false;
    }
}

/// <summary>
/// Breps built face by face here get their edge and trim tolerances set, which the geometry
/// library leaves unset for added loops.
/// </summary>
internal static class BrepTolerances
{
    public static void Set(Brep brep)
    {
        foreach (BrepEdge e in brep.Edges)
        {
            if (!(e.Tolerance >= 0))
                e.Tolerance = 0;
        }
        foreach (BrepTrim t in brep.Trims)
        {
            double u, v;
            t.GetTolerances(out u, out v);
            if (!(u >= 0) || !(v >= 0))
                t.SetTolerances(0, 0);
        }
        brep.SetTolerancesBoxesAndFlags(false, false, false, false, true, true, true, true);
    }
}

/// <summary>
/// Eigenvalues and eigenvectors of a symmetric 3 x 3 matrix (Jacobi rotations), smallest first.
/// </summary>
internal static class Symmetric3
{
    public static void Eigen(double[,] matrix, out double[] values, out Vector3d[] vectors)
    {
        double[,] a = (double[,])matrix.Clone();
        double[,] v = { { 1, 0, 0 }, { 0, 1, 0 }, { 0, 0, 1 } };
        for (int sweep = 0; sweep < 50; sweep++)
        {
            double off = Math.Abs(a[0, 1]) + Math.Abs(a[0, 2]) + Math.Abs(a[1, 2]);
            if (off < 1e-300)
                break;
            for (int p = 0; p < 2; p++)
            {
                for (int q = p + 1; q < 3; q++)
                {
                    if (Math.Abs(a[p, q]) < 1e-300)
                        continue;
                    double theta = (a[q, q] - a[p, p]) / (2 * a[p, q]);
                    double t = Math.Sign(theta == 0 ? 1 : theta) / (Math.Abs(theta) + Math.Sqrt(theta * theta + 1));
                    double c = 1 / Math.Sqrt(t * t + 1), s = t * c;
                    for (int k = 0; k < 3; k++)
                    {
                        double akp = a[k, p], akq = a[k, q];
                        a[k, p] = c * akp - s * akq;
                        a[k, q] = s * akp + c * akq;
                    }
                    for (int k = 0; k < 3; k++)
                    {
                        double apk = a[p, k], aqk = a[q, k];
                        a[p, k] = c * apk - s * aqk;
                        a[q, k] = s * apk + c * aqk;
                    }
                    for (int k = 0; k < 3; k++)
                    {
                        double vkp = v[k, p], vkq = v[k, q];
                        v[k, p] = c * vkp - s * vkq;
                        v[k, q] = s * vkp + c * vkq;
                    }
                }
            }
        }
        int[] order = Enumerable.Range(0, 3).OrderBy(i => a[i, i]).ToArray();
        values = order.Select(i => a[i, i]).ToArray();
        vectors = order.Select(i => new Vector3d(v[0, i], v[1, i], v[2, i])).ToArray();
    }
}
