/*
 * Describes cross-sections given as polygons in the y-z plane and derives their section properties
 * from that geometry. StructGeoPerim keeps closed loops, outer first then holes. The loops are
 * built from Rhino polylines or parsed from the GEO P text. outline recentres copies of them, and
 * computeAttributes passes those to BaseProfile.SetFromOutline and then estimates the torsion
 * constant. FreeformProperties keeps open polylines, each with a plate thickness, and turns every
 * segment into a BaseProfile.Strip for both its properties and its outline. Both classes write
 * their text back through ToString in metres, formatted with ggBasic.ni.
 */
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
        /// <summary>
        /// Loops as stored, not centred; outline and computeAttributes work on recentred copies.
        /// </summary>
        internal List<Polyline> Loops = new List<Polyline>();

        /// <summary>
        /// Wraps one polyline with tolerance 0, so a last point is dropped only when it coincides
        /// exactly with the first.
        /// </summary>
        public StructGeoPerim(Polyline pline, double scale) : this(new List<Polyline>() { pline }, 0, scale)
        {
        }
        /// <summary>
        /// Takes the Y and Z of each point times scale and skips null polylines and those under
        /// three points. A closing point within tol of the first is removed, so such loops are
        /// stored open.
        /// </summary>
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
        /// <summary>
        /// Each loop is copied, so transforming one section's loops leaves the other's unchanged;
        /// no computeAttributes call is made here.
        /// </summary>
        public StructGeoPerim(StructGeoPerim p) : base(p)
        {
            Loops = p.Loops.Select(l => new Polyline(l)).ToList();
        }
        /// <summary>
        /// Reads the loops from the text, with scaleFactor applied on top of the unit factor, and
        /// then derives the properties.
        /// </summary>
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
            // The header is GEO, one letter and a bracketed unit, so the P header here and the L
            // header of FreeformProperties both give their unit. Without a header, coordinates are
            // only multiplied by scaleFactor.
            Match unit = Regex.Match(denom, @"^\s*GEO\s+[A-Z]\(([^)]*)\)", RegexOptions.IgnoreCase);
            if (unit.Success)
                factor = 1.0 / lengthFactor(unit.Groups[1].Value);
            Polyline current = null;
            // Each M(y|z) or L(y|z) becomes a point; a header such as P(m) has no '|' and so never
            // matches. A coordinate that double.Parse cannot read throws a FormatException.
            foreach (Match m in Regex.Matches(denom, @"\b([MLml])\(\s*([^|)]+)\|\s*([^)]+)\)"))
            {
                double y = double.Parse(m.Groups[2].Value, NumberStyles.Float, ggBasic.ni) * factor * scaleFactor;
                double z = double.Parse(m.Groups[3].Value, NumberStyles.Float, ggBasic.ni) * factor * scaleFactor;
                // M starts a new loop, as does an L before any M. Example: M(0|0) L(1|0) L(1|1)
                // M(0.2|0.2) L(0.4|0.2) L(0.4|0.4) yields two loops of three points.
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
            // With no loops the result is null, which computeAttributes takes as nothing to
            // compute.
            if (Loops.Count == 0)
                return null;
            BoundingBox bb = BoundingBox.Empty;
            foreach (Polyline pl in Loops)
                bb.Union(new BoundingBox(pl));
            // Shifts by minus the middle of the combined box, so the loops keep their places
            // relative to each other. For example, y from 0 to 0.2 and z from 0 to 0.4 move by
            // (-0.1, -0.2). The fillets flag has no effect.
            Transform t = Transform.Translation(new Vector3d(0, -(bb.Min.Y + bb.Max.Y) / 2, -(bb.Min.Z + bb.Max.Z) / 2));
            // The copies are transformed, so Loops keeps its stored coordinates.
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
            // Depth and Width are the full extents in z and y of all the loops together.
            Depth = bb.Max.Z - bb.Min.Z;
            Width = bb.Max.Y - bb.Min.Y;
            BaseProfile.SetFromOutline(this, o);
            // It uses A, Iyy and Izz as they stand after SetFromOutline. Example: a 0.1 square
            // gives A = 0.01, Iyy + Izz = 1.667e-5 and It = 1e-8 / (39.48 × 1.667e-5) ≈ 1.52e-5. A
            // zero sum gives It = 0 instead of a division by zero.
            double ip = Iyy + Izz;
            It = ip > 0 ? Math.Pow(A, 4) / (4 * Math.PI * Math.PI * ip) : 0;
        }

        public override string ToString()
        {
            // Writes the stored, uncentred loops, with each loop's first point as M and the rest
            // as L, which is the pattern ParseLoops reads.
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
        /// <summary>
        /// Lines and Thicknesses pair by index; when Thicknesses is shorter, thickness() reuses its
        /// last value.
        /// </summary>
        internal List<Polyline> Lines = new List<Polyline>();
        internal List<double> Thicknesses = new List<double>();

        /// <summary>
        /// Keeps only the Y and Z of each point, with no scaling; the thicknesses are taken as
        /// given, so their count need not match the number of lines.
        /// </summary>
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
            // Only an L header gives a unit here, and the T groups are then sought in the text
            // after that header.
            Match unit = Regex.Match(denom, @"^\s*GEO\s+L\(([^)]*)\)", RegexOptions.IgnoreCase);
            if (unit.Success)
                factor = 1.0 / lengthFactor(unit.Groups[1].Value);
            // Each T(t) with the M and L points after it forms one group, and every loop in the
            // group gets thickness t. Example: T(0.01) M(0|0) L(0|0.2) M(0.1|0) L(0.1|0.2) gives
            // two lines, both 0.01 thick before scaling.
            foreach (Match m in Regex.Matches(denom.Substring(unit.Success ? unit.Length : 0), @"\bT\(\s*([^)]+)\)((?:\s*[ML]\([^)]*\))+)", RegexOptions.IgnoreCase))
            {
                double t = double.Parse(m.Groups[1].Value, NumberStyles.Float, ggBasic.ni) * factor * scaleFactor;
                // The group text has no GEO header, so ParseLoops applies only the factor passed
                // in and the unit is not counted twice.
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
            // With no thicknesses at all, every strip gets zero thickness.
            if (Thicknesses.Count == 0)
                return 0;
            return Thicknesses[Math.Min(i, Thicknesses.Count - 1)];
        }

        /// <summary>
        /// The straight pieces of the lines with their thicknesses.
        /// </summary>
        private List<BaseProfile.Strip> strips()
        {
            // Each pair of consecutive points is one strip: a line of three points gives two
            // strips, and a line of one point gives none.
            List<BaseProfile.Strip> res = new List<BaseProfile.Strip>();
            for (int i = 0; i < Lines.Count; i++)
                for (int j = 0; j + 1 < Lines[i].Count; j++)
                    res.Add(new BaseProfile.Strip(Lines[i][j], Lines[i][j + 1], thickness(i)));
            return res;
        }

        internal override List<Polyline> outline(bool fillets)
        {
            return BaseProfile.StripOutline(strips());
        }

        protected override void genGeomXSectWorker(bool forceSecCentroid, double tol)
        {
            // With no outline, mGeom is left as it was.
            List<Polyline> o = outline(true);
            if (o == null || o.Count == 0)
                return;
            mGeom = new GeomXsect(Title, o, o, new Vector3d(0, Cy, Cz), true);
        }

        public override void computeAttributes()
        {
            BaseProfile.SetFromStrips(this, strips());
        }

        public override string ToString()
        {
            // Writes a T for every line, even where the thickness was taken from an earlier one,
            // so the text lists one thickness per line.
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
