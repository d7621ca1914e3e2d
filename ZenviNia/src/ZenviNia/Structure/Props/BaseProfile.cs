using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Rhino.Geometry;

namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// Shared profile tools: builds a profile from a shape code and its dimensions (as the section
    /// text and the catalogue give them) and computes section properties of outlines made of
    /// closed polylines in the section's y (width) and z (depth) coordinates.
    /// </summary>
    public static class BaseProfile
    {
        /// <summary>
        /// Shape codes of the standard section text, e.g. "STD I(mm) 500 200 10 20".
        /// </summary>
        public const string SHAPE_I = "I", SHAPE_RECT = "R", SHAPE_RHS = "RHS", SHAPE_CHS = "CHS", SHAPE_CIRCLE = "C",
            SHAPE_CHANNEL = "CH", SHAPE_ANGLE = "A", SHAPE_TEE = "T", SHAPE_TAPER_TEE = "TT";

        /// <summary>
        /// Creates the profile of a shape code from dimensions already in metres, or null when the
        /// code is unknown or too few dimensions are given. Dimensions follow the section text:
        /// I, CH and A: depth, width, web and flange thickness [, root radius, toe radius];
        /// R: depth, width; RHS: depth, width, web and flange thickness [, outer radius];
        /// CHS: diameter, thickness; C: diameter; T: depth, width, web and flange thickness;
        /// TT: depth, width, web thickness at top and bottom, flange thickness.
        /// </summary>
        public static StructBaseProperties CreateProfile(string shape, double[] d, string name)
        {
            double r(int i) { return d.Length > i ? d[i] : 0; }
            switch (shape.ToUpperInvariant())
            {
                case SHAPE_I:
                    if (d.Length < 4) return null;
                    return new StructIProperties(name, d[0], d[1], d[2], d[3], r(4));
                case SHAPE_RECT:
                    if (d.Length < 2) return null;
                    return new StructRectProperties(name, d[0], d[1]);
                case SHAPE_RHS:
                    if (d.Length < 4) return null;
                    return new StructRHSProperties(name, d[0], d[1], d[2], d[3], r(4), Math.Max(r(4) - d[2], 0));
                case SHAPE_CHS:
                    if (d.Length < 2) return null;
                    return new StructCHSProperties(name, d[0], d[1]);
                case SHAPE_CIRCLE:
                    if (d.Length < 1) return null;
                    return new StructCircProperties(name, d[0]);
                case SHAPE_CHANNEL:
                    if (d.Length < 4) return null;
                    return new StructChannelProperties(name, d[0], d[1], d[2], d[3], r(4), r(5));
                case SHAPE_ANGLE:
                    if (d.Length < 4) return null;
                    return new StructAngleProperties(name, d[0], d[1], d[2], d[3], r(4), r(5));
                case SHAPE_TEE:
                    if (d.Length < 4) return null;
                    return new StructTapTeeProperties(name, d[0], d[1], d[2], d[2], d[3]);
                case SHAPE_TAPER_TEE:
                    if (d.Length < 5) return null;
                    return new StructTapTeeProperties(name, d[0], d[1], d[2], d[3], d[4]);
            }
            return null;
        }

        /// <summary>
        /// Formats a number for section text with the invariant culture.
        /// </summary>
        internal static string Num(double v)
        {
            return v.ToString("R", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Rectangle loop centred at (yc, zc), counter-clockwise in the y-z plane.
        /// </summary>
        internal static Polyline Rectangle(double yc, double zc, double width, double height)
        {
            double y0 = yc - width / 2, y1 = yc + width / 2, z0 = zc - height / 2, z1 = zc + height / 2;
            return new Polyline(new Point3d[] { P(y0, z0), P(y1, z0), P(y1, z1), P(y0, z1), P(y0, z0) });
        }

        /// <summary>
        /// A point of the section plane: y and z go to world Y and Z, x is 0.
        /// </summary>
        internal static Point3d P(double y, double z)
        {
            return new Point3d(0, y, z);
        }

        /// <summary>
        /// Closed circle loop of the given number of segments, counter-clockwise.
        /// </summary>
        internal static Polyline CircleLoop(double yc, double zc, double radius, int segments)
        {
            Polyline pl = new Polyline(segments + 1);
            for (int i = 0; i <= segments; i++)
            {
                double a = 2 * Math.PI * (i % segments) / segments;
                pl.Add(P(yc + radius * Math.Cos(a), zc + radius * Math.Sin(a)));
            }
            return pl;
        }

        /// <summary>
        /// Signed area of a closed loop in y-z: positive when counter-clockwise.
        /// </summary>
        internal static double SignedArea(Polyline pl)
        {
            double a = 0;
            for (int i = 0; i + 1 < pl.Count; i++)
                a += pl[i].Y * pl[i + 1].Z - pl[i + 1].Y * pl[i].Z;
            if (pl.Count > 1 && pl[0].DistanceTo(pl[pl.Count - 1]) > 0)
                a += pl[pl.Count - 1].Y * pl[0].Z - pl[0].Y * pl[pl.Count - 1].Z;
            return a / 2;
        }

        /// <summary>
        /// Orients the loops of a section (copies, closed): loops inside an odd number of others
        /// are holes and run clockwise, the others are outer loops and run counter-clockwise.
        /// </summary>
        internal static List<Polyline> OrientRegion(IList<Polyline> loops)
        {
            List<Polyline> res = new List<Polyline>(loops.Count);
            foreach (Polyline l in loops)
            {
                Polyline pl = new Polyline(l);
                if (pl.Count > 1 && pl[0].DistanceTo(pl[pl.Count - 1]) > 0)
                    pl.Add(pl[0]);
                res.Add(pl);
            }
            for (int i = 0; i < res.Count; i++)
            {
                bool hole = Depth(res, i) % 2 == 1;
                double a = SignedArea(res[i]);
                if ((!hole && a < 0) || (hole && a > 0))
                    res[i].Reverse();
            }
            return res;
        }

        /// <summary>
        /// Number of the other loops that hold loop i.
        /// </summary>
        internal static int Depth(IList<Polyline> loops, int i)
        {
            int n = 0;
            Point3d p = loops[i][0];
            for (int j = 0; j < loops.Count; j++)
                if (j != i && Inside(loops[j], p) && Math.Abs(SignedArea(loops[j])) > Math.Abs(SignedArea(loops[i])))
                    n++;
            return n;
        }

        /// <summary>
        /// Whether a point lies inside a closed loop of the y-z plane (crossing count).
        /// </summary>
        internal static bool Inside(Polyline pl, Point3d p)
        {
            bool inside = false;
            for (int i = 0, j = pl.Count - 1; i < pl.Count; j = i++)
            {
                if ((pl[i].Z > p.Z) != (pl[j].Z > p.Z) && p.Y < (pl[j].Y - pl[i].Y) * (p.Z - pl[i].Z) / (pl[j].Z - pl[i].Z) + pl[i].Y)
                    inside = !inside;
            }
            return inside;
        }

        /// <summary>
        /// Polygon with rounded corners: corners are (y, z) points of a closed loop without the
        /// repeated end point, radii one a corner (0 for a sharp corner); each arc is made of
        /// segments straight pieces.
        /// </summary>
        internal static Polyline Rounded(IList<Point3d> corners, IList<double> radii, int segments)
        {
            Polyline pl = new Polyline();
            int n = corners.Count;
            for (int i = 0; i < n; i++)
            {
                Point3d p = corners[i], a = corners[(i + n - 1) % n], b = corners[(i + 1) % n];
                double r = radii[i];
                Vector3d u1 = a - p, u2 = b - p;
                u1 /= u1.Length; u2 /= u2.Length;
                double half = Math.Acos(Math.Max(-1, Math.Min(1, u1 * u2))) / 2;
                if (r <= 0 || half <= 0 || half >= Math.PI / 2 - 1e-9)
                {
                    pl.Add(p);
                    continue;
                }
                Vector3d bis = u1 + u2;
                bis /= bis.Length;
                Point3d c = p + bis * (r / Math.Sin(half));
                Point3d t1 = p + u1 * (r / Math.Tan(half)), t2 = p + u2 * (r / Math.Tan(half));
                Vector3d v1 = t1 - c, v2 = t2 - c;
                double sweep = Math.PI - 2 * half;
                double sign = (v1.Y * v2.Z - v1.Z * v2.Y) >= 0 ? 1 : -1;
                double a0 = Math.Atan2(v1.Z, v1.Y);
                for (int k = 0; k <= segments; k++)
                {
                    double ang = a0 + sign * sweep * k / segments;
                    pl.Add(P(c.Y + r * Math.Cos(ang), c.Z + r * Math.Sin(ang)));
                }
            }
            pl.Add(pl[0]);
            return pl;
        }

        /// <summary>
        /// Area, first moments and second moments about the origin of oriented loops, by Green's
        /// theorem: [A, Sy (= integral of y), Sz (= integral of z), Iyy0 (z²), Izz0 (y²)].
        /// </summary>
        internal static double[] Moments(IEnumerable<Polyline> loops)
        {
            double A = 0, Sy = 0, Sz = 0, Iz2 = 0, Iy2 = 0;
            foreach (Polyline pl in loops)
            {
                for (int i = 0; i + 1 < pl.Count; i++)
                {
                    double y0 = pl[i].Y, z0 = pl[i].Z, y1 = pl[i + 1].Y, z1 = pl[i + 1].Z;
                    double c = y0 * z1 - y1 * z0;
                    A += c / 2;
                    Sy += (y0 + y1) * c / 6;
                    Sz += (z0 + z1) * c / 6;
                    Iz2 += (z0 * z0 + z0 * z1 + z1 * z1) * c / 12;
                    Iy2 += (y0 * y0 + y0 * y1 + y1 * y1) * c / 12;
                }
            }
            return new double[] { A, Sy, Sz, Iz2, Iy2 };
        }

        /// <summary>
        /// Clips an oriented loop to the half plane where the chosen coordinate (z when alongZ,
        /// else y) is below the level, keeping its orientation.
        /// </summary>
        private static Polyline ClipBelow(Polyline pl, double level, bool alongZ)
        {
            Polyline res = new Polyline();
            Func<Point3d, double> c = p => alongZ ? p.Z : p.Y;
            for (int i = 0; i + 1 < pl.Count; i++)
            {
                Point3d a = pl[i], b = pl[i + 1];
                bool ina = c(a) <= level, inb = c(b) <= level;
                if (ina)
                    res.Add(a);
                if (ina != inb)
                {
                    double t = (level - c(a)) / (c(b) - c(a));
                    res.Add(a + (b - a) * t);
                }
            }
            if (res.Count > 0)
                res.Add(res[0]);
            return res;
        }

        /// <summary>
        /// Plastic modulus of oriented loops for bending about the y axis (alongZ, plastic
        /// neutral axis horizontal) or about the z axis: the axis that halves the area is found by
        /// bisection, and the modulus is the sum of the first moments of both halves about it.
        /// </summary>
        internal static double PlasticModulus(IList<Polyline> loops, bool alongZ)
        {
            double[] m = Moments(loops);
            double A = m[0];
            if (A <= 0)
                return 0;
            double lo = double.MaxValue, hi = double.MinValue;
            foreach (Polyline pl in loops)
                foreach (Point3d p in pl)
                {
                    double v = alongZ ? p.Z : p.Y;
                    lo = Math.Min(lo, v);
                    hi = Math.Max(hi, v);
                }
            double a = lo, b = hi, level = (lo + hi) / 2;
            for (int it = 0; it < 100; it++)
            {
                level = (a + b) / 2;
                double below = Moments(loops.Select(pl => ClipBelow(pl, level, alongZ)))[0];
                if (below < A / 2) a = level; else b = level;
            }
            double[] mb = Moments(loops.Select(pl => ClipBelow(pl, level, alongZ)));
            double first = alongZ ? m[2] : m[1], firstBelow = alongZ ? mb[2] : mb[1];
            double aBelow = mb[0], aAbove = A - aBelow;
            // moment of the part above minus that below, both about the plastic axis
            return (first - firstBelow - level * aAbove) + (level * aBelow - firstBelow);
        }

        /// <summary>
        /// Two sections back to back, a gap apart: the single outline moved to +y and its mirror.
        /// </summary>
        internal static List<Polyline> BackToBack(Polyline single, double b, double gap)
        {
            single.Transform(Transform.Translation(0, b / 2 + gap / 2, 0));
            Polyline mirrored = new Polyline(single);
            mirrored.Transform(Transform.Mirror(Plane.WorldZX));
            return new List<Polyline> { single, mirrored };
        }
        /// <summary>
        /// Properties of two sections back to back: area and moduli from their outline, the
        /// torsion constant and shear areas twice those of one.
        /// </summary>
        internal static void SetFromPair(StructBaseProperties p, StructBaseProperties single, IList<Polyline> outline)
        {
            SetFromOutline(p, outline);
            p.It = 2 * single.It;
            p.Asz = 2 * single.Asz;
            p.Asy = 2 * single.Asy;
        }
        /// <summary>
        /// Fills area, centroid, second moments and elastic and plastic moduli of a profile from
        /// its outline (outer loop first, then holes). Torsion and shear areas are left to the
        /// caller.
        /// </summary>
        internal static void SetFromOutline(StructBaseProperties p, IList<Polyline> outline)
        {
            List<Polyline> loops = OrientRegion(outline);
            double[] m = Moments(loops);
            p.A = m[0];
            if (p.A <= 0)
                return;
            p.Cy = m[1] / p.A;
            p.Cz = m[2] / p.A;
            p.Iyy = m[3] - p.A * p.Cz * p.Cz;
            p.Izz = m[4] - p.A * p.Cy * p.Cy;
            SetElasticModuli(p, loops);
            p.Sy = PlasticModulus(loops, true);
            p.Sz = PlasticModulus(loops, false);
        }

        /// <summary>
        /// Elastic moduli from the second moments and the extreme fibres of the outline.
        /// </summary>
        internal static void SetElasticModuli(StructBaseProperties p, IList<Polyline> loops)
        {
            double zmax = 0, ymax = 0;
            foreach (Polyline pl in loops)
                foreach (Point3d pt in pl)
                {
                    zmax = Math.Max(zmax, Math.Abs(pt.Z - p.Cz));
                    ymax = Math.Max(ymax, Math.Abs(pt.Y - p.Cy));
                }
            p.Zy = zmax > 0 ? p.Iyy / zmax : 0;
            p.Zz = ymax > 0 ? p.Izz / ymax : 0;
        }

        /// <summary>
        /// A straight thin plate of the section from A to B, of thickness T.
        /// </summary>
        internal struct Strip
        {
            internal Point3d A, B;
            internal double T;
            internal Strip(Point3d a, Point3d b, double t)
            {
                A = a; B = b; T = t;
            }
        }

        /// <summary>
        /// Middle of the bounding box of the strips' ends.
        /// </summary>
        private static Vector3d stripMiddle(IList<Strip> strips)
        {
            BoundingBox bb = BoundingBox.Empty;
            foreach (Strip s in strips)
            {
                bb.Union(s.A);
                bb.Union(s.B);
            }
            return new Vector3d(0, (bb.Min.Y + bb.Max.Y) / 2, (bb.Min.Z + bb.Max.Z) / 2);
        }

        /// <summary>
        /// Each strip as a rectangle loop of its thickness, about the middle of the strips'
        /// ends; null when there are none.
        /// </summary>
        internal static List<Polyline> StripOutline(IList<Strip> strips)
        {
            if (strips.Count == 0)
                return null;
            Vector3d mid = stripMiddle(strips);
            List<Polyline> res = new List<Polyline>();
            foreach (Strip s in strips)
            {
                Point3d a = s.A - mid, b = s.B - mid;
                Vector3d n = Vector3d.CrossProduct(Vector3d.XAxis, b - a);
                if (n.Length <= 0)
                    continue;
                n *= s.T / 2 / n.Length;
                res.Add(new Polyline(new Point3d[] { a - n, b - n, b + n, a + n, a - n }));
            }
            return res;
        }

        /// <summary>
        /// Properties of thin strips: each of length L and thickness t at angle a to y adds L t,
        /// and L t (L² sin² a + t² cos² a) / 12 about its middle; torsion is the sum of L t³ / 3.
        /// Positions are taken about the middle of the strips' ends, as in StripOutline.
        /// </summary>
        internal static void SetFromStrips(StructBaseProperties p, IList<Strip> strips)
        {
            List<Polyline> o = StripOutline(strips);
            if (o == null)
                return;
            Vector3d mid = stripMiddle(strips);
            double a = 0, sy = 0, sz = 0, iyy = 0, izz = 0, it = 0;
            foreach (Strip s in strips)
            {
                Point3d p0 = s.A - mid, p1 = s.B - mid;
                double len = p0.DistanceTo(p1), t = s.T;
                if (len <= 0)
                    continue;
                double sin = (p1.Z - p0.Z) / len, cos = (p1.Y - p0.Y) / len;
                double ar = len * t, yc = (p0.Y + p1.Y) / 2, zc = (p0.Z + p1.Z) / 2;
                a += ar;
                sy += ar * yc;
                sz += ar * zc;
                iyy += ar * (len * len * sin * sin + t * t * cos * cos) / 12 + ar * zc * zc;
                izz += ar * (len * len * cos * cos + t * t * sin * sin) / 12 + ar * yc * yc;
                it += len * t * t * t / 3;
            }
            BoundingBox bb = BoundingBox.Empty;
            foreach (Polyline pl in o)
                bb.Union(new BoundingBox(pl));
            p.Depth = bb.Max.Z - bb.Min.Z;
            p.Width = bb.Max.Y - bb.Min.Y;
            p.A = a;
            if (a <= 0)
                return;
            p.Cy = sy / a;
            p.Cz = sz / a;
            p.Iyy = iyy - a * p.Cz * p.Cz;
            p.Izz = izz - a * p.Cy * p.Cy;
            p.It = it;
            SetElasticModuli(p, o);
        }

        /// <summary>
        /// Saint-Venant torsion constant of a solid rectangle of long side a and short side b.
        /// </summary>
        internal static double RectangleTorsion(double a, double b)
        {
            if (a < b) { double t = a; a = b; b = t; }
            if (b <= 0)
                return 0;
            return a * b * b * b * (1.0 / 3.0 - 0.21 * b / a * (1 - Math.Pow(b / a, 4) / 12));
        }
    }
}
