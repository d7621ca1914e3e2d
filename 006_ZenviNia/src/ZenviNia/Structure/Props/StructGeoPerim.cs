using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Rhino.Geometry;

namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// Section given by its perimeter: polylines in y and z, outer loop first then holes, with
    /// the text "GEO P(unit) M(y|z) L(y|z) ... M(y|z) L(y|z) ...", where M starts a loop.
    /// </summary>
    public class StructGeoPerim : StructGeomProperties
    {
        internal List<Polyline> Loops = new List<Polyline>();

        public StructGeoPerim(Polyline pline, double scale) : this(new List<Polyline>() { pline }, 0, scale)
        {
        }
        public StructGeoPerim(List<Polyline> plines, double tol, double scale)
        {
            mScaleFactor = scale;
            foreach (Polyline pl in plines)
            {
                if (pl == null || pl.Count < 3)
                    continue;
                Polyline p = new Polyline(pl.Select(pt => BaseProfile.P(pt.Y * scale, pt.Z * scale)));
                if (p[0].DistanceTo(p[p.Count - 1]) <= tol)
                    p.RemoveAt(p.Count - 1);
                Loops.Add(p);
            }
            computeAttributes();
        }
        public StructGeoPerim(StructGeoPerim p) : base(p)
        {
            Loops = p.Loops.Select(l => new Polyline(l)).ToList();
        }
        internal StructGeoPerim(string denom, double scaleFactor) : base(denom, scaleFactor)
        {
            Loops = ParseLoops(denom, scaleFactor);
            computeAttributes();
        }

        /// <summary>
        /// Loops of "M(y|z)" and "L(y|z)" points after an optional "(unit)", scaled to metres.
        /// </summary>
        internal static List<Polyline> ParseLoops(string denom, double scaleFactor)
        {
            List<Polyline> loops = new List<Polyline>();
            double factor = 1.0;
            Match unit = Regex.Match(denom, @"^\s*GEO\s+[A-Z]\(([^)]*)\)", RegexOptions.IgnoreCase);
            if (unit.Success)
                factor = 1.0 / lengthFactor(unit.Groups[1].Value);
            Polyline current = null;
            foreach (Match m in Regex.Matches(denom, @"\b([MLml])\(\s*([^|)]+)\|\s*([^)]+)\)"))
            {
                double y = double.Parse(m.Groups[2].Value, NumberStyles.Float, ggBasic.ni) * factor * scaleFactor;
                double z = double.Parse(m.Groups[3].Value, NumberStyles.Float, ggBasic.ni) * factor * scaleFactor;
                if (char.ToUpperInvariant(m.Groups[1].Value[0]) == 'M' || current == null)
                {
                    current = new Polyline();
                    loops.Add(current);
                }
                current.Add(BaseProfile.P(y, z));
            }
            return loops;
        }

        /// <summary>
        /// Loops about the middle of their bounding box.
        /// </summary>
        internal override List<Polyline> outline(bool fillets)
        {
            if (Loops.Count == 0)
                return null;
            BoundingBox bb = BoundingBox.Empty;
            foreach (Polyline pl in Loops)
                bb.Union(new BoundingBox(pl));
            Transform t = Transform.Translation(new Vector3d(0, -(bb.Min.Y + bb.Max.Y) / 2, -(bb.Min.Z + bb.Max.Z) / 2));
            return Loops.Select(l => { Polyline c = new Polyline(l); c.Transform(t); return c; }).ToList();
        }

        /// <summary>
        /// Properties of the region by Green's theorem; the torsion constant is Saint-Venant's
        /// approximation A⁴ / (4 pi² Ip) of a solid section.
        /// </summary>
        public override void computeAttributes()
        {
            List<Polyline> o = outline(false);
            if (o == null)
                return;
            BoundingBox bb = BoundingBox.Empty;
            foreach (Polyline pl in o)
                bb.Union(new BoundingBox(pl));
            dgx = bb.Max.Z - bb.Min.Z;
            dgy = bb.Max.Y - bb.Min.Y;
            BaseProfile.SetFromOutline(this, o);
            double ip = Iyy + Izz;
            It = ip > 0 ? Math.Pow(A, 4) / (4 * Math.PI * Math.PI * ip) : 0;
        }

        public override string ToString()
        {
            string s = "GEO P(m)";
            foreach (Polyline pl in Loops)
                for (int i = 0; i < pl.Count; i++)
                    s += (i == 0 ? " M(" : " L(") + pl[i].Y.ToString(ggBasic.ni) + "|" + pl[i].Z.ToString(ggBasic.ni) + ")";
            return s;
        }
    }

    /// <summary>
    /// Perimeter section taken from the user's curves.
    /// </summary>
    public class StructUserCurveProperties : StructGeoPerim
    {
        public StructUserCurveProperties(List<Polyline> plines, double tol) : base(plines, tol, 1.0)
        {
        }
        public StructUserCurveProperties(StructUserCurveProperties p) : base(p)
        {
        }
    }

    /// <summary>
    /// Section made of thin plates along polylines, each polyline with a thickness (the last one
    /// given serves the rest), with the text "GEO L(unit) T(t) M(y|z) L(y|z) ... T(t) M(y|z) ...".
    /// </summary>
    public class FreeformProperties : StructGeomProperties
    {
        internal List<Polyline> Lines = new List<Polyline>();
        internal List<double> Thicknesses = new List<double>();

        public FreeformProperties(List<Polyline> lines, List<double> thicknesses)
        {
            foreach (Polyline pl in lines)
                Lines.Add(new Polyline(pl.Select(p => BaseProfile.P(p.Y, p.Z))));
            Thicknesses.AddRange(thicknesses);
            computeAttributes();
        }
        public FreeformProperties(FreeformProperties p) : base(p)
        {
            Lines = p.Lines.Select(l => new Polyline(l)).ToList();
            Thicknesses.AddRange(p.Thicknesses);
        }
        internal FreeformProperties(string denom, double scaleFactor) : base(denom, scaleFactor)
        {
            double factor = 1.0;
            Match unit = Regex.Match(denom, @"^\s*GEO\s+L\(([^)]*)\)", RegexOptions.IgnoreCase);
            if (unit.Success)
                factor = 1.0 / lengthFactor(unit.Groups[1].Value);
            foreach (Match m in Regex.Matches(denom.Substring(unit.Success ? unit.Length : 0), @"\bT\(\s*([^)]+)\)((?:\s*[ML]\([^)]*\))+)", RegexOptions.IgnoreCase))
            {
                double t = double.Parse(m.Groups[1].Value, NumberStyles.Float, ggBasic.ni) * factor * scaleFactor;
                foreach (Polyline pl in StructGeoPerim.ParseLoops(m.Groups[2].Value, factor * scaleFactor))
                {
                    Lines.Add(pl);
                    Thicknesses.Add(t);
                }
            }
            computeAttributes();
        }

        private double thickness(int i)
        {
            if (Thicknesses.Count == 0)
                return 0;
            return Thicknesses[Math.Min(i, Thicknesses.Count - 1)];
        }

        /// <summary>
        /// Each straight piece as a rectangle of its thickness, about the middle of the bounding
        /// box of the lines.
        /// </summary>
        internal override List<Polyline> outline(bool fillets)
        {
            List<Polyline> res = new List<Polyline>();
            BoundingBox bb = BoundingBox.Empty;
            foreach (Polyline pl in Lines)
                bb.Union(new BoundingBox(pl));
            if (!bb.IsValid)
                return null;
            Vector3d mid = new Vector3d(0, (bb.Min.Y + bb.Max.Y) / 2, (bb.Min.Z + bb.Max.Z) / 2);
            for (int i = 0; i < Lines.Count; i++)
            {
                double t = thickness(i);
                for (int j = 0; j + 1 < Lines[i].Count; j++)
                {
                    Point3d a = Lines[i][j] - mid, b = Lines[i][j + 1] - mid;
                    Vector3d n = Vector3d.CrossProduct(Vector3d.XAxis, b - a);
                    if (!n.Unitize())
                        continue;
                    n *= t / 2;
                    res.Add(new Polyline(new Point3d[] { a - n, b - n, b + n, a + n, a - n }));
                }
            }
            return res;
        }

        protected override void genGeomXSectWorker(bool forceSecCentroid, double tol)
        {
            List<Polyline> o = outline(true);
            if (o == null || o.Count == 0)
                return;
            mGeom = new GeomXsect(Title, o, o, new Vector3d(0, Cy, Cz), true);
        }

        /// <summary>
        /// Properties of the thin plates: each piece of length L and thickness t at angle a to y
        /// adds L t, and L t (L² sin² a + t² cos² a) / 12 about its middle; torsion is the sum of
        /// L t³ / 3.
        /// </summary>
        public override void computeAttributes()
        {
            List<Polyline> o = outline(false);
            if (o == null)
                return;
            double a = 0, sy = 0, sz = 0, iyy = 0, izz = 0, it = 0;
            BoundingBox bb = BoundingBox.Empty;
            foreach (Polyline pl in o)
                bb.Union(new BoundingBox(pl));
            BoundingBox lb = BoundingBox.Empty;
            foreach (Polyline pl in Lines)
                lb.Union(new BoundingBox(pl));
            Vector3d mid = new Vector3d(0, (lb.Min.Y + lb.Max.Y) / 2, (lb.Min.Z + lb.Max.Z) / 2);
            for (int i = 0; i < Lines.Count; i++)
            {
                double t = thickness(i);
                for (int j = 0; j + 1 < Lines[i].Count; j++)
                {
                    Point3d p0 = Lines[i][j] - mid, p1 = Lines[i][j + 1] - mid;
                    double len = p0.DistanceTo(p1);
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
            }
            A = a;
            if (a <= 0)
                return;
            Cy = sy / a;
            Cz = sz / a;
            Iyy = iyy - a * Cz * Cz;
            Izz = izz - a * Cy * Cy;
            It = it;
            dgx = bb.Max.Z - bb.Min.Z;
            dgy = bb.Max.Y - bb.Min.Y;
            BaseProfile.SetElasticModuli(this, o);
        }

        public override string ToString()
        {
            string s = "GEO L(m)";
            for (int i = 0; i < Lines.Count; i++)
            {
                s += " T(" + thickness(i).ToString(ggBasic.ni) + ")";
                for (int j = 0; j < Lines[i].Count; j++)
                    s += (j == 0 ? " M(" : " L(") + Lines[i][j].Y.ToString(ggBasic.ni) + "|" + Lines[i][j].Z.ToString(ggBasic.ni) + ")";
            }
            return s;
        }
    }
}
