using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Rhino.Geometry;
using ZenviNia.Ifc;

namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// Section properties in SI units (m, m², m⁴): the explicit values, and the base of every
    /// profile, which computes them from its dimensions and gives its outline for drawing.
    /// Local axes: y across the width, z along the depth; Iyy is the major-axis second moment.
    /// </summary>
    public class StructBaseProperties
    {
        internal string mName = "";
        /// <summary>
        /// Area, second moments, torsion constant, shear areas, warping constant and weight per
        /// length.
        /// </summary>
        public double A, Iyy, Izz, It, Asy, Asz, Iw, weight;
        /// <summary>
        /// Elastic (Zy, Zz) and plastic (Sy, Sz) section moduli.
        /// </summary>
        public double Zy, Zz, Sy, Sz;
        /// <summary>
        /// Centroid in y and z, in the coordinates of the outline (about the middle of its
        /// bounding box for most profiles).
        /// </summary>
        public double Cy, Cz;
        /// <summary>
        /// Overall depth (along z) and width (along y).
        /// </summary>
        public double Depth, Width;
        internal bool mIsCatalogue = false;
        internal bool mIsExplicit = false;
        /// <summary>
        /// Abbreviation of the catalogue family a catalogue profile comes from.
        /// </summary>
        internal string mCatAbrev = null;
        internal GeomXsect mGeom = null;

        public StructBaseProperties()
        {
        }
        public StructBaseProperties(string name)
        {
            mName = name ?? "";
        }
        public StructBaseProperties(string name, double area, double iyy, double izz, double j, double asy, double asz)
        {
            mName = name ?? "";
            A = area;
            Iyy = iyy;
            Izz = izz;
            It = j;
            Asy = asy;
            Asz = asz;
            mIsExplicit = true;
        }
        public StructBaseProperties(StructBaseProperties p)
        {
            mName = p.mName;
            A = p.A; Iyy = p.Iyy; Izz = p.Izz; It = p.It; Asy = p.Asy; Asz = p.Asz; Iw = p.Iw; weight = p.weight;
            Zy = p.Zy; Zz = p.Zz; Sy = p.Sy; Sz = p.Sz; Cy = p.Cy; Cz = p.Cz; Depth = p.Depth; Width = p.Width;
            mIsCatalogue = p.mIsCatalogue;
            mIsExplicit = p.mIsExplicit;
            mCatAbrev = p.mCatAbrev;
        }

        /// <summary>
        /// The name the section is known by: its catalogue or given name, otherwise its text.
        /// </summary>
        public string Title { get { return string.IsNullOrEmpty(mName) ? ToString() : mName; } }

        /// <summary>
        /// Explicit properties as "EXP(m) A Iyy Izz J Ky Kz" (Ky, Kz the shear areas over the
        /// area); otherwise the name.
        /// </summary>
        public override string ToString()
        {
            if (!mIsExplicit)
                return mName;
            return "EXP(m) " + string.Join(" ", new double[] { A, Iyy, Izz, It, A == 0 ? 0 : Asy / A, A == 0 ? 0 : Asz / A }.Select(v => v.ToString(ggBasic.ni)));
        }

        /// <summary>
        /// Section text of a profile: the catalogue reference of a catalogue profile, otherwise
        /// the standard shape with its dimensions in metres.
        /// </summary>
        protected string stdText(string shape, params double[] dims)
        {
            if (mIsCatalogue && !string.IsNullOrEmpty(mCatAbrev))
                return "CAT " + mCatAbrev + " " + mName;
            return "STD " + shape + "(m) " + string.Join(" ", dims.Select(d => d.ToString(ggBasic.ni)));
        }

        #region Properties from dimensions
        /// <summary>
        /// Recomputes the properties from the dimensions; explicit properties keep their values.
        /// </summary>
        public virtual void computeAttributes()
        {
        }
        /// <summary>
        /// Outline loops in y and z about the middle of the bounding box, outer loop first, or
        /// null when the properties have no shape.
        /// </summary>
        internal virtual List<Polyline> outline(bool fillets)
        {
            return null;
        }
        internal double getDepth()
        {
            return Depth;
        }
        /// <summary>
        /// Copy with every dimension multiplied by the factor, or null when there is no shape.
        /// </summary>
        public virtual StructBaseProperties scale(double scale)
        {
            return null;
        }
        /// <summary>
        /// Dimensions that define the profile, in the order its constructor takes them.
        /// </summary>
        internal virtual double[] dimensions()
        {
            return null;
        }
        /// <summary>
        /// A profile of the same kind built from other dimensions.
        /// </summary>
        internal virtual StructBaseProperties withDimensions(double[] dims)
        {
            return null;
        }
        /// <summary>
        /// This profile with its dimensions scaled; itself when it cannot be scaled.
        /// </summary>
        internal StructBaseProperties extrapSect2d(double factor)
        {
            StructBaseProperties s = scale(factor);
            return s ?? this;
        }
        /// <summary>
        /// The profile at parameter t on the way from start (t = 0) to this one (t = 1), with
        /// each dimension interpolated, or extrapolated outside 0..1. Null unless both are of the
        /// same kind.
        /// </summary>
        internal StructBaseProperties extrapSect2d(StructBaseProperties start, double t)
        {
            if (start == null || start.GetType() != GetType())
                return null;
            double[] a = start.dimensions(), b = dimensions();
            if (a == null || b == null || a.Length != b.Length)
                return null;
            double[] d = new double[a.Length];
            for (int i = 0; i < a.Length; i++)
                d[i] = a[i] + t * (b[i] - a[i]);
            return withDimensions(d);
        }
        #endregion

        #region Geometry
        /// <summary>
        /// Builds the unit-length solid along x of the section.
        /// </summary>
        internal void genGeomXSect(bool forceSecCentroid, double tol)
        {
            genGeomXSectWorker(forceSecCentroid, tol);
        }
        protected virtual void genGeomXSectWorker(bool forceSecCentroid, double tol)
        {
            List<Polyline> withFillets = outline(true), plain = outline(false);
            if (withFillets == null || withFillets.Count == 0)
                return;
            if (plain == null || plain.Count == 0)
                plain = withFillets;
            mGeom = new GeomXsect(Title, withFillets, plain, new Vector3d(0, Cy, Cz));
        }
        private GeomXsect geom()
        {
            if (mGeom == null)
                genGeomXSect(false, 0.0001);
            return mGeom;
        }
        internal Curve getOuterProfileCurveSI(IfcCardinalPointReference loc, bool fillets)
        {
            GeomXsect g = geom();
            return g == null ? null : g.GetOuterProfileCurve(loc, fillets);
        }
        internal List<Curve> getProfileCurvesSI(IfcCardinalPointReference loc, bool fillets)
        {
            GeomXsect g = geom();
            return g == null ? null : g.GetSectCurves(loc, fillets);
        }
        internal Mesh getMesh(IfcCardinalPointReference loc, bool cap, bool fillets)
        {
            GeomXsect g = geom();
            return g == null ? null : g.GetMesh(loc, cap, fillets);
        }
        internal Brep GetBrep(IfcCardinalPointReference loc, bool cap, bool fillets)
        {
            GeomXsect g = geom();
            return g == null ? null : g.GetBrep(loc, cap, fillets);
        }
        /// <summary>
        /// Planar face of the section in the y-z plane.
        /// </summary>
        internal Brep GetBrepSect(IfcCardinalPointReference loc, bool fillets)
        {
            List<Curve> crvs = getProfileCurvesSI(loc, fillets);
            if (crvs == null || crvs.Count == 0)
                return null;
            return Brep.CreateTrimmedPlane(Plane.WorldYZ, crvs);
        }
        /// <summary>
        /// Planar face of the section at the insertion point.
        /// </summary>
        public Brep Face(double tol, IfcCardinalPointReference loc, bool fillets)
        {
            return GetBrepSect(loc, fillets);
        }
        /// <summary>
        /// Outer curve of the section at the insertion point.
        /// </summary>
        public Curve Profile(double tol, IfcCardinalPointReference loc, bool fillets)
        {
            return getOuterProfileCurveSI(loc, fillets);
        }
        #endregion

        #region IFC
        /// <summary>
        /// IFC profile of the section, named by type; every entity made is listed in entities.
        /// </summary>
        internal virtual IfcProfileDef CreateProfileDef(DatabaseIfc db, string type, double unitToDatabaseScaleConversion, List<int> entities)
        {
            IfcProfileDef pd = new IfcProfileDef(db, type);
            entities.Add(pd.StepId);
            return pd;
        }
        /// <summary>
        /// Makes the outer curve of the section, at the middle of its box and scaled to the
        /// database units, as an IFC polyline, and lists it with its points in entities.
        /// </summary>
        protected void addOuterCurve(IfcProfileDef profile, double unitToDatabaseScaleConversion, List<int> entities)
        {
            List<Polyline> loops = outline(false);
            if (loops == null || loops.Count == 0 || loops[0].Count < 2)
                return;
            List<IfcCartesianPoint> pts = new List<IfcCartesianPoint>();
            foreach (Point3d p in loops[0])
            {
                IfcCartesianPoint cp = new IfcCartesianPoint(profile.mDatabase, p.Y * unitToDatabaseScaleConversion, p.Z * unitToDatabaseScaleConversion);
                entities.Add(cp.StepId);
                pts.Add(cp);
            }
            IfcPolyline pl = new IfcPolyline(pts);
            entities.Add(pl.StepId);
        }
        /// <summary>
        /// Gives the properties of an IFC profile: a rectangle from its dimensions (in the
        /// database's units), otherwise the section its name stands for, or else a named
        /// placeholder.
        /// </summary>
        internal static StructBaseProperties FromProfile(IfcProfileDef profile)
        {
            IfcRectangleProfileDef rect = profile as IfcRectangleProfileDef;
            if (rect != null)
            {
                double s = profile.mDatabase == null ? 1.0 : profile.mDatabase.ScaleSI;
                return new StructRectProperties(profile.Name, rect.YDim * s, rect.XDim * s);
            }
            StructBaseProperties p = Parse(profile.Name);
            return p ?? new StructBaseProperties(profile.Name);
        }
        #endregion

        #region Parsing
        /// <summary>
        /// Parses section text: "STD shape(unit) dims..." (fields split by spaces or '%'),
        /// "CAT abbreviation name", "GEO ..." outlines, or a bare catalogue name. Null when the
        /// text is none of these.
        /// </summary>
        public static StructBaseProperties Parse(string denom)
        {
            if (string.IsNullOrWhiteSpace(denom))
                return null;
            string text = denom.Trim();
            string[] f = text.Split(new char[] { ' ', '%' }, StringSplitOptions.RemoveEmptyEntries);
            string key = f[0].ToUpperInvariant();
            if (key == "GEO" && text.Length > 4)
            {
                try { return StructGeomProperties.Parse(text.Replace('%', ' '), 1.0); }
                catch (Exception) { return null; }
            }
            if (key.StartsWith("EXP") && f.Length > 6)
            {
                int ind = text.IndexOf('(');
                double factor = (ind > 0 && ind < text.IndexOf(')')) ? lengthFactor(text.Substring(ind + 1, text.IndexOf(')') - ind - 1)) : 1.0;
                double[] v = new double[6];
                for (int i = 0; i < 6; i++)
                    if (!double.TryParse(f[f.Length - 6 + i], NumberStyles.Float, ggBasic.ni, out v[i]))
                        return null;
                double f2 = factor * factor, f4 = f2 * f2;
                return new StructBaseProperties("", v[0] / f2, v[1] / f4, v[2] / f4, v[3] / f4, v[4] * v[0] / f2, v[5] * v[0] / f2);
            }
            if (key == "STD" && f.Length > 2)
            {
                string shape = f[1], unit = "m";
                int ind = shape.IndexOf('(');
                if (ind > 0)
                {
                    unit = shape.Substring(ind + 1).TrimEnd(')');
                    shape = shape.Substring(0, ind);
                }
                double factor = lengthFactor(unit);
                List<double> dims = new List<double>();
                for (int i = 2; i < f.Length; i++)
                {
                    double v;
                    if (!double.TryParse(f[i], NumberStyles.Float, ggBasic.ni, out v))
                        return null;
                    dims.Add(v / factor);
                }
                return BaseProfile.CreateProfile(shape, dims.ToArray(), "");
            }
            // A catalogue section is copied, so changes to the copy leave the catalogue as it is.
            StructBaseProperties cat = (key == "CAT" && f.Length > 2) ? StructureModel.mCatalogue.Find(f[1], f[2]) : StructureModel.mCatalogue.Find(null, text);
            return cat == null ? null : cat.copy();
        }
        /// <summary>
        /// A copy with its own values; the geometry, which is not changed once made, is shared.
        /// </summary>
        internal StructBaseProperties copy()
        {
            return (StructBaseProperties)MemberwiseClone();
        }
        /// <summary>
        /// Length units per metre of a unit name, e.g. 1000 for mm.
        /// </summary>
        internal static double lengthFactor(string unit)
        {
            return Units.getLengthUnitFactor(Units.convertToUnits(unit, 1.0));
        }
        #endregion
    }
}
