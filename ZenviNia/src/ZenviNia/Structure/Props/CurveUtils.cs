using System;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Curve helpers of the section code: profile polylines from curves, the plane of a
    /// polyline and the local axes of a member along its curve.
    /// </summary>
    public static class CurveUtils
    {
        /// <summary>
        /// The curve as a closed polyline: a polyline curve as it is, any other curve sampled
        /// finely; then points closer than tol are merged, and points where the direction turns
        /// by less than angleTol are dropped. tol2 is the sampling tolerance.
        /// </summary>
        public static Polyline processProfile(Curve crv, double tol, double tol2, double angleTol)
        {
            Polyline pl;
            if (!crv.TryGetPolyline(out pl))
            {
                pl = new Polyline();
                Interval dom = crv.Domain;
                // Sampling count from the chord length so that the sagitta of an arc of that
                // length stays below tol2.
                double len = 0;
                Point3d prev = crv.PointAt(dom.Min);
                for (int i = 1; i <= 64; i++)
                {
                    Point3d p = crv.PointAt(dom.ParameterAt(i / 64.0));
                    len += p.DistanceTo(prev);
                    prev = p;
                }
                int n = Math.Max(8, Math.Min(1024, (int)Math.Ceiling(len / Math.Sqrt(8 * Math.Max(tol2, 1e-9) * Math.Max(len / (2 * Math.PI), tol2)))));
                for (int i = 0; i <= n; i++)
                    pl.Add(crv.PointAt(dom.ParameterAt((double)i / n)));
            }
            else
                pl = new Polyline(pl);
            if (crv.IsClosed && pl.Count > 1 && pl[0].DistanceTo(pl[pl.Count - 1]) > tol)
                pl.Add(pl[0]);
            pl.DeleteShortSegments(tol);
            pl.MergeColinearSegments(angleTol, true);
            return pl;
        }

        /// <summary>
        /// Plane through the points of a polyline (normal by Newell's method, origin at their
        /// average), or Plane.Unset when they do not span a plane or stray from it by more than
        /// tol.
        /// </summary>
        public static Plane polylinePlane(Polyline pl, double tol)
        {
            if (pl == null || pl.Count < 3)
                return Plane.Unset;
            Vector3d n = Vector3d.Zero;
            Point3d c = Point3d.Origin;
            for (int i = 0; i < pl.Count; i++)
            {
                Point3d a = pl[i], b = pl[(i + 1) % pl.Count];
                n.X += (a.Y - b.Y) * (a.Z + b.Z);
                n.Y += (a.Z - b.Z) * (a.X + b.X);
                n.Z += (a.X - b.X) * (a.Y + b.Y);
                c += a;
            }
            c /= pl.Count;
            if (!n.Unitize())
                return Plane.Unset;
            Plane plane = new Plane(c, n);
            foreach (Point3d p in pl)
                if (Math.Abs(plane.DistanceTo(p)) > tol)
                    return Plane.Unset;
            return plane;
        }

        /// <summary>
        /// Local axes of a member on curve c at parameter t, as elements take them: x along the
        /// curve, z towards the orientation point pt when one is set, otherwise towards global Z
        /// (global -X for a vertical member), y = z × x; then turned about x by rotation
        /// degrees. The plane's X, Y and Z axes are the local x, y and z.
        /// </summary>
        public static Plane localAxesPlane(double t, Point3d pt, double rotation, Curve c)
        {
            Point3d o = c.PointAt(t);
            Vector3d x = c.TangentAt(t);
            x.Unitize();
            Vector3d reference = Vector3d.ZAxis;
            if (pt.IsValid)
                reference = pt - o;
            else if (x.IsParallelTo(Vector3d.ZAxis) != 0)
                reference = -Vector3d.XAxis;
            Vector3d y = Vector3d.CrossProduct(reference, x);
            if (!y.Unitize())
                return Plane.Unset;
            Plane plane = new Plane(o, x, y);
            if (rotation != 0)
                plane.Rotate(rotation * Math.PI / 180, plane.XAxis);
            return plane;
        }
    }
}
