/*
 * Solid and hollow sections that compute their properties from their dimensions and give outline
 * loops for drawing and export. Constructors that take dimensions call computeAttributes at once,
 * while copy constructors take the computed values from the source through the base copy
 * constructor without recomputing. scale and base interpolation both read dimensions and build a
 * new profile of the same kind through withDimensions. ToString writes the STD text of the shape,
 * or the catalogue reference for a catalogue profile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;
using ZenviNia.Ifc;

namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// Solid rectangle of depth h and width b.
    /// </summary>
    public class StructRectProperties : StructBaseProperties
    {
        /// <summary>
        /// Changing h or b leaves the computed properties stale until computeAttributes runs again.
        /// </summary>
        public double h, b;
        public StructRectProperties(string name, double h, double b) : base(name)
        {
            this.h = h;
            this.b = b;
            computeAttributes();
        }
        /// <summary>
        /// No recompute here; A, Iyy and the rest come from p through the base copy constructor.
        /// </summary>
        public StructRectProperties(StructRectProperties p) : base(p)
        {
            h = p.h;
            b = p.b;
        }
        public override void computeAttributes()
        {
            Depth = h; Width = b;
            A = b * h;
            // Iyy uses the depth cubed. Example h = 0.4, b = 0.2: A = 0.08, Iyy = 0.2·0.064/12 ≈
            // 0.001067, Izz = 0.4·0.008/12 ≈ 0.000267.
            Iyy = b * h * h * h / 12;
            Izz = h * b * b * b / 12;
            It = BaseProfile.RectangleTorsion(h, b);
            // Shear coefficient 5/6 of a solid rectangle, for both directions.
            Asy = Asz = 5.0 / 6.0 * A;
            Zy = b * h * h / 6;
            Zz = h * b * b / 6;
            // Plastic moduli bh²/4 are 1.5 times the elastic bh²/6.
            Sy = b * h * h / 4;
            Sz = h * b * b / 4;
        }
        internal override List<Polyline> outline(bool fillets)
        {
            // A single loop with no hole; fillets is ignored.
            return new List<Polyline>() { BaseProfile.Rectangle(0, 0, b, h) };
        }
        internal override double[] dimensions() { return new double[] { h, b }; }
        internal override StructBaseProperties withDimensions(double[] d) { return new StructRectProperties(mName, d[0], d[1]); }
        /// <summary>
        /// Example factor 2 on h = 0.4, b = 0.2 gives 0.8 and 0.4, so A grows four times and Iyy
        /// sixteen times.
        /// </summary>
        public override StructBaseProperties scale(double s) { return withDimensions(dimensions().Select(x => x * s).ToArray()); }
        public override string ToString() { return stdText(BaseProfile.SHAPE_RECT, h, b); }
        internal override IfcProfileDef CreateProfileDef(DatabaseIfc db, string type, double unitToDatabaseScaleConversion, List<int> entities)
        {
            // Both dimensions are converted to database units; the made entity is listed in
            // entities.
            IfcRectangleProfileDef pd = new IfcRectangleProfileDef(db, type, b * unitToDatabaseScaleConversion, h * unitToDatabaseScaleConversion);
            entities.Add(pd.StepId);
            return pd;
        }
    }

    /// <summary>
    /// Solid circle of diameter d.
    /// </summary>
    public class StructCircProperties : StructBaseProperties
    {
        public double d;
        public StructCircProperties(string name, double d) : base(name)
        {
            this.d = d;
            computeAttributes();
        }
        public StructCircProperties(StructCircProperties p) : base(p)
        {
            d = p.d;
        }
        public override void computeAttributes()
        {
            Depth = Width = d;
            A = Math.PI * d * d / 4;
            Iyy = Izz = Math.PI * Math.Pow(d, 4) / 64;
            // It is the polar moment, twice the bending moment of a circle.
            It = 2 * Iyy;
            Asy = Asz = 0.9 * A;
            Zy = Zz = Math.PI * d * d * d / 32;
            // d³/6 is the plastic modulus of a solid circle.
            Sy = Sz = d * d * d / 6;
        }
        internal override List<Polyline> outline(bool fillets)
        {
            // The circle is drawn as a 48-segment polygon; fillets is ignored.
            return new List<Polyline>() { BaseProfile.CircleLoop(0, 0, d / 2, 48) };
        }
        internal override double[] dimensions() { return new double[] { d }; }
        internal override StructBaseProperties withDimensions(double[] v) { return new StructCircProperties(mName, v[0]); }
        public override StructBaseProperties scale(double s) { return withDimensions(dimensions().Select(x => x * s).ToArray()); }
        public override string ToString() { return stdText(BaseProfile.SHAPE_CIRCLE, d); }
    }

    /// <summary>
    /// Circular hollow section of outside diameter d and wall thickness t.
    /// </summary>
    public class StructCHSProperties : StructBaseProperties
    {
        public double d, t;
        public StructCHSProperties(string name, double d, double t) : base(name)
        {
            this.d = d;
            this.t = t;
            computeAttributes();
        }
        public StructCHSProperties(StructCHSProperties p) : base(p)
        {
            d = p.d;
            t = p.t;
        }
        public override void computeAttributes()
        {
            // di is the inner diameter, used for every subtraction below.
            double di = d - 2 * t;
            Depth = Width = d;
            A = Math.PI * (d * d - di * di) / 4;
            Iyy = Izz = Math.PI * (Math.Pow(d, 4) - Math.Pow(di, 4)) / 64;
            It = 2 * Iyy;
            // 2A/π is the shear area of a thin tube.
            Asy = Asz = 2 * A / Math.PI;
            Zy = Zz = 2 * Iyy / d;
            Sy = Sz = (d * d * d - di * di * di) / 6;
        }
        internal override List<Polyline> outline(bool fillets)
        {
            // Outer loop first, then the hole, as the base outline expects.
            return new List<Polyline>() { BaseProfile.CircleLoop(0, 0, d / 2, 48), BaseProfile.CircleLoop(0, 0, d / 2 - t, 48) };
        }
        internal override double[] dimensions() { return new double[] { d, t }; }
        internal override StructBaseProperties withDimensions(double[] v) { return new StructCHSProperties(mName, v[0], v[1]); }
        public override StructBaseProperties scale(double s) { return withDimensions(dimensions().Select(x => x * s).ToArray()); }
        public override string ToString() { return stdText(BaseProfile.SHAPE_CHS, d, t); }
    }

    /// <summary>
    /// Rectangular hollow section: depth h, width b, web (side) thickness tw, flange (top and
    /// bottom) thickness tf, outer corner radius r and inner corner radius ri.
    /// </summary>
    public class StructRHSProperties : StructBaseProperties
    {
        public double h, b, tw, tf, r, ri;
        public StructRHSProperties(string name, double h, double b, double tw, double tf, double r, double ri) : base(name)
        {
            this.h = h; this.b = b; this.tw = tw; this.tf = tf; this.r = r; this.ri = ri;
            computeAttributes();
        }
        public StructRHSProperties(StructRHSProperties p) : base(p)
        {
            h = p.h; b = p.b; tw = p.tw; tf = p.tf; r = p.r; ri = p.ri;
        }
        public override void computeAttributes()
        {
            // hi and bi are the clear inner height and width between the walls.
            double hi = h - 2 * tf, bi = b - 2 * tw;
            Depth = h; Width = b;
            // Square corners first; each rounded corner then takes away (1 - pi/4) r² lying
            // 0.2234 r in from both faces.
            double ao = (1 - Math.PI / 4) * r * r, ai = (1 - Math.PI / 4) * ri * ri;
            double go = r * (10 - 3 * Math.PI) / (12 - 3 * Math.PI), gi = ri * (10 - 3 * Math.PI) / (12 - 3 * Math.PI);
            // Example h = 0.2, b = 0.1, tw = tf = 0.01, r = ri = 0: hi = 0.18, bi = 0.08, A = 0.02
            // − 0.0144 = 0.0056.
            A = b * h - bi * hi - 4 * ao + 4 * ai;
            // Each corner piece is removed or added back with the parallel-axis term at its
            // centroid distance; its own second moment is neglected.
            Iyy = (b * h * h * h - bi * hi * hi * hi) / 12 - 4 * ao * Math.Pow(h / 2 - go, 2) + 4 * ai * Math.Pow(hi / 2 - gi, 2);
            Izz = (h * b * b * b - hi * bi * bi * bi) / 12 - 4 * ao * Math.Pow(b / 2 - go, 2) + 4 * ai * Math.Pow(bi / 2 - gi, 2);
            Sy = (b * h * h - bi * hi * hi) / 4 - 4 * ao * (h / 2 - go) + 4 * ai * (hi / 2 - gi);
            Sz = (h * b * b - hi * bi * bi) / 4 - 4 * ao * (b / 2 - go) + 4 * ai * (bi / 2 - gi);
            // Elastic moduli are the second moments over half the depth or width.
            Zy = 2 * Iyy / h;
            Zz = 2 * Izz / b;
            // Torsion of a thin closed section (Bredt), with the mean corner radius:
            // It = t³ p / 3 + 4 Ah² t / p.
            double t = (tw + tf) / 2, rc = (r + ri) / 2;
            // p is the midline perimeter; each rounded corner shortens it by rc(4 − π)/2, four
            // corners giving 2rc(4 − π). ah is the enclosed midline area less four corner pieces
            // of (1 − π/4)rc².
            double p = 2 * ((b - tw) + (h - tf)) - 2 * rc * (4 - Math.PI);
            double ah = (b - tw) * (h - tf) - rc * rc * (4 - Math.PI);
            // A non-positive perimeter gives 0 instead of dividing by zero.
            It = p > 0 ? t * t * t * p / 3 + 4 * ah * ah * t / p : 0;
            // Area is shared in proportion to the sides: the webs along h carry z shear. For a
            // square tube each shear area is A/2.
            Asz = A * h / (b + h);
            Asy = A * b / (b + h);
        }
        internal override List<Polyline> outline(bool fillets)
        {
            // Without fillets both loops have square corners.
            double ro = fillets ? r : 0, rin = fillets ? ri : 0;
            double y = b / 2, z = h / 2, yi = b / 2 - tw, zi = h / 2 - tf;
            Polyline outer = BaseProfile.Rounded(new Point3d[] { BaseProfile.P(-y, -z), BaseProfile.P(y, -z), BaseProfile.P(y, z), BaseProfile.P(-y, z) },
                new double[] { ro, ro, ro, ro }, 8);
            Polyline inner = BaseProfile.Rounded(new Point3d[] { BaseProfile.P(-yi, -zi), BaseProfile.P(yi, -zi), BaseProfile.P(yi, zi), BaseProfile.P(-yi, zi) },
                new double[] { rin, rin, rin, rin }, 8);
            return new List<Polyline>() { outer, inner };
        }
        internal override double[] dimensions() { return new double[] { h, b, tw, tf, r, ri }; }
        internal override StructBaseProperties withDimensions(double[] d) { return new StructRHSProperties(mName, d[0], d[1], d[2], d[3], d[4], d[5]); }
        public override StructBaseProperties scale(double s) { return withDimensions(dimensions().Select(x => x * s).ToArray()); }
        /// <summary>
        /// Only h, b, tw and tf are written; the radii r and ri are left out of the text.
        /// </summary>
        public override string ToString() { return stdText(BaseProfile.SHAPE_RHS, h, b, tw, tf); }
    }

    /// <summary>
    /// Box welded from four plates: a rectangular hollow section with square corners.
    /// </summary>
    public class StructWeldedBox : StructRHSProperties
    {
        /// <summary>
        /// Zero radii make every corner term in computeAttributes vanish and give square outline
        /// corners.
        /// </summary>
        public StructWeldedBox(string name, double h, double b, double tw, double tf) : base(name, h, b, tw, tf, 0, 0)
        {
        }
        public StructWeldedBox(StructWeldedBox p) : base(p)
        {
        }
        /// <summary>
        /// Keeps the welded-box type, so scale and interpolation, which require matching types,
        /// stay within this class; of the six dimensions only the first four are used.
        /// </summary>
        internal override StructBaseProperties withDimensions(double[] d) { return new StructWeldedBox(mName, d[0], d[1], d[2], d[3]); }
    }
}
