using System;
using System.Collections.Generic;

using Rhino.Geometry;

namespace ZenviNia.Geometry
{
    /// <summary>
    /// Small geometry helpers used by meshing, shape checks and section recognition.
    /// </summary>
    internal static class BasicOpenNurbs
    {
        /// <summary>
        /// Angle between two vectors in radians, from 0 to pi.
        /// </summary>
        internal static double calcAngleBetweenVectors(Vector3d a, Vector3d b)
        {
            return Vector3d.VectorAngle(a, b);
        }

        /// <summary>
        /// Splits a polyline at every vertex where the direction turns by more than angTol
        /// (radians), so each piece is one smooth run. A closed polyline starts at a sharp vertex
        /// when it has one, so no run is cut at the seam.
        /// </summary>
        internal static List<Polyline> processPolyline(Polyline pl, double angTol)
        {
            List<Polyline> result = new List<Polyline>();
            if (pl == null || pl.Count < 2)
                return result;
            List<Point3d> pts = new List<Point3d>(pl);
            bool closed = pl.IsClosed;
            if (closed)
            {
                pts.RemoveAt(pts.Count - 1);
                int n = pts.Count;
                int start = -1;
                for (int i = 0; i < n && start < 0; i++)
                    if (isSharp(pts[(i + n - 1) % n], pts[i], pts[(i + 1) % n], angTol))
                        start = i;
                if (start < 0)
                {
                    result.Add(pl.Duplicate());
                    return result;
                }
                List<Point3d> rotated = new List<Point3d>(n + 1);
                for (int i = 0; i <= n; i++)
                    rotated.Add(pts[(start + i) % n]);
                pts = rotated;
            }
            Polyline current = new Polyline();
            current.Add(pts[0]);
            for (int i = 1; i < pts.Count; i++)
            {
                current.Add(pts[i]);
                if (i < pts.Count - 1 && isSharp(pts[i - 1], pts[i], pts[i + 1], angTol))
                {
                    result.Add(current);
                    current = new Polyline();
                    current.Add(pts[i]);
                }
            }
            if (current.Count > 1)
                result.Add(current);
            return result;
        }
        private static bool isSharp(Point3d prev, Point3d pt, Point3d next, double angTol)
        {
            Vector3d a = pt - prev, b = next - pt;
            if (a.IsTiny() || b.IsTiny())
                return false;
            return Vector3d.VectorAngle(a, b) > angTol;
        }

        /// <summary>
        /// Width (X) and height (Y) of a curve that is a rectangle with sides along the world Y
        /// and Z axes, as section outlines lie in the YZ plane; Point2d.Unset for any other curve.
        /// </summary>
        internal static Point2d getRectangleSize(Curve c, double tol)
        {
            Polyline pl;
            if (c == null || !c.IsClosed || !c.TryGetPolyline(out pl))
                return Point2d.Unset;
            if (pl.Count > 2 && pl[0].DistanceTo(pl[pl.Count - 1]) <= tol)
                pl.RemoveAt(pl.Count - 1);
            if (pl.Count != 4)
                return Point2d.Unset;
            for (int i = 0; i < 4; i++)
            {
                Vector3d v = pl[(i + 1) % 4] - pl[i];
                bool alongY = Math.Abs(v.X) <= tol && Math.Abs(v.Z) <= tol;
                bool alongZ = Math.Abs(v.X) <= tol && Math.Abs(v.Y) <= tol;
                if (!alongY && !alongZ)
                    return Point2d.Unset;
            }
            BoundingBox bb = pl.BoundingBox;
            return new Point2d(bb.Max.Y - bb.Min.Y, bb.Max.Z - bb.Min.Z);
        }

        /// <summary>
        /// The naked (outer and inner) edges of a brep as curves, or null for no brep.
        /// </summary>
        internal static List<Curve> GetNakedEdgeCurves(Brep b)
        {
            if (b == null)
                return null;
            Curve[] crvs = b.DuplicateNakedEdgeCurves(true, true);
            return crvs == null ? new List<Curve>() : new List<Curve>(crvs);
        }
    }
}
