using System;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;

namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// Doubly symmetric I section: depth h, flange width b, web thickness tw, flange thickness
    /// tf, root radius r.
    /// </summary>
    public class StructIProperties : StructBaseProperties
    {
        /// <summary>
        /// All five are lengths, so scale multiplies every one of them, r included.
        /// </summary>
        public double h, b, tw, tf, r;
        public StructIProperties(string name, double h, double b, double tw, double tf, double r) : base(name)
        {
            this.h = h; this.b = b; this.tw = tw; this.tf = tf; this.r = r;
            computeAttributes();
        }
        public StructIProperties(StructIProperties p) : base(p)
        {
            h = p.h; b = p.b; tw = p.tw; tf = p.tf; r = p.r;
        }
        public override void computeAttributes()
        {
            // hw is the clear web height between the inner faces of the flanges.
            double hw = h - 2 * tf;
            Depth = h; Width = b;
            // Each of the four root fillets adds (1 - pi/4) r², its centroid 0.2234 r from the
            // web and the flange.
            double af = (1 - Math.PI / 4) * r * r, g = r * (10 - 3 * Math.PI) / (12 - 3 * Math.PI);
            // Example: h = 0.3, b = 0.15, tw = 0.0071, tf = 0.0107, r = 0.015 gives hw = 0.2786,
            // af ≈ 4.83e-5 and A ≈ 0.00321 + 0.00198 + 0.00019 = 0.00538.
            A = 2 * b * tf + hw * tw + 4 * af;
            // Iyy is the outer rectangle minus the two voids beside the web, plus the fillets
            // moved by hw/2 - g from the axis; each fillet's own inertia is left out. Izz adds the
            // flanges and the web about their own centre lines, plus the fillets at tw/2 + g.
            Iyy = (b * h * h * h - (b - tw) * hw * hw * hw) / 12 + 4 * af * Math.Pow(hw / 2 - g, 2);
            Izz = (2 * tf * b * b * b + hw * tw * tw * tw) / 12 + 4 * af * Math.Pow(tw / 2 + g, 2);
            // Sy and Sz sum area times lever arm over the whole section, which gives plastic
            // moduli. For example, b tf (h - tf) is both flanges at (h - tf)/2, and tw hw²/4 is
            // the two web halves at hw/4.
            Sy = b * tf * (h - tf) + tw * hw * hw / 4 + 4 * af * (hw / 2 - g);
            Sz = b * b * tf / 2 + hw * tw * tw / 4 + 4 * af * (tw / 2 + g);
            // Zy and Zz are elastic moduli: Iyy over h/2 and Izz over b/2.
            Zy = 2 * Iyy / h;
            Zz = 2 * Izz / b;
            // It sums length × t³/3, with the web taken between the flange mid-planes (h - tf). Iw
            // is one flange's inertia tf b³/12 times (h - tf)²/2.
            It = (2 * b * tf * tf * tf + (h - tf) * tw * tw * tw) / 3;
            Iw = tf * b * b * b * (h - tf) * (h - tf) / 24;
            // Asz keeps the web, the fillets and one (tw + 2r)·tf strip of flange; Asy is all but
            // the clear web, that is, the flanges and the fillets.
            Asz = A - 2 * b * tf + (tw + 2 * r) * tf;
            Asy = A - hw * tw;
        }
        internal override List<Polyline> outline(bool fillets)
        {
            // rr is zero for the sharp outline, so the same corner list serves both cases.
            double y = b / 2, z = h / 2, w = tw / 2, zi = h / 2 - tf, rr = fillets ? r : 0;
            Point3d[] pts = new Point3d[]
            {
                BaseProfile.P(-y, -z), BaseProfile.P(y, -z), BaseProfile.P(y, -zi), BaseProfile.P(w, -zi),
                BaseProfile.P(w, zi), BaseProfile.P(y, zi), BaseProfile.P(y, z), BaseProfile.P(-y, z),
                BaseProfile.P(-y, zi), BaseProfile.P(-w, zi), BaseProfile.P(-w, -zi), BaseProfile.P(-y, -zi)
            };
            // Only the four corners where web meets flange (indices 3, 4, 9, 10) are rounded; the
            // flange tips stay square.
            double[] rad = new double[] { 0, 0, 0, rr, rr, 0, 0, 0, 0, rr, rr, 0 };
            return new List<Polyline>() { BaseProfile.Rounded(pts, rad, 6) };
        }
        internal override double[] dimensions() { return new double[] { h, b, tw, tf, r }; }
        /// <summary>
        /// Rebuilds with the same name, taking d in the order dimensions() returns.
        /// </summary>
        internal override StructBaseProperties withDimensions(double[] d) { return new StructIProperties(mName, d[0], d[1], d[2], d[3], d[4]); }
        /// <summary>
        /// Multiplies every dimension by s, the root radius included; for example, s = 1000 turns
        /// metres into millimetres.
        /// </summary>
        public override StructBaseProperties scale(double s) { return withDimensions(dimensions().Select(x => x * s).ToArray()); }
        /// <summary>
        /// The text carries h, b, tw and tf; r is not written.
        /// </summary>
        public override string ToString() { return stdText(BaseProfile.SHAPE_I, h, b, tw, tf); }
    }

    /// <summary>
    /// Channel: depth h, width b, web thickness tw, flange thickness tf, root radius r and toe
    /// radius er; the web is on the -y side.
    /// </summary>
    public class StructChannelProperties : StructBaseProperties
    {
        public double h, b, tw, tf, r, er;
        public StructChannelProperties(string name, double h, double b, double tw, double tf, double r, double er) : base(name)
        {
            this.h = h; this.b = b; this.tw = tw; this.tf = tf; this.r = r; this.er = er;
            computeAttributes();
        }
        public StructChannelProperties(StructChannelProperties p) : base(p)
        {
            h = p.h; b = p.b; tw = p.tw; tf = p.tf; r = p.r; er = p.er;
        }
        public override void computeAttributes()
        {
            Depth = h; Width = b;
            // A, the inertias and the moduli come from the filleted outline. It adds two flanges
            // of b·tf³/3 and a web of length h - tf. Asz is the full-depth web and Asy the two
            // flanges.
            BaseProfile.SetFromOutline(this, outline(true));
            It = (2 * b * tf * tf * tf + (h - tf) * tw * tw * tw) / 3;
            Asz = h * tw;
            Asy = 2 * b * tf;
        }
        internal override List<Polyline> outline(bool fillets)
        {
            // yw is the inner face of the web, which sits on the -y side. The outline's extents,
            // not its centroid, are centred on the origin, so the centroid lies toward the web.
            double y = b / 2, z = h / 2, yw = -b / 2 + tw, zi = h / 2 - tf, rr = fillets ? r : 0, re = fillets ? er : 0;
            Point3d[] pts = new Point3d[]
            {
                BaseProfile.P(-y, -z), BaseProfile.P(y, -z), BaseProfile.P(y, -zi), BaseProfile.P(yw, -zi),
                BaseProfile.P(yw, zi), BaseProfile.P(y, zi), BaseProfile.P(y, z), BaseProfile.P(-y, z)
            };
            // The toe radius er goes on the inner tips of the flanges (indices 2, 5), and the root
            // radius r where the flanges meet the web (3, 4).
            double[] rad = new double[] { 0, 0, re, rr, rr, re, 0, 0 };
            return new List<Polyline>() { BaseProfile.Rounded(pts, rad, 6) };
        }
        internal override double[] dimensions() { return new double[] { h, b, tw, tf, r, er }; }
        internal override StructBaseProperties withDimensions(double[] d) { return new StructChannelProperties(mName, d[0], d[1], d[2], d[3], d[4], d[5]); }
        public override StructBaseProperties scale(double s) { return withDimensions(dimensions().Select(x => x * s).ToArray()); }
        public override string ToString() { return stdText(BaseProfile.SHAPE_CHANNEL, h, b, tw, tf); }
    }

    /// <summary>
    /// Cold-formed lipped channel: depth h, width b, lip depth lipDepth, thickness tw, inner bend
    /// radius r.
    /// </summary>
    public class StructCProperties : StructChannelProperties
    {
        public double lipDepth;
        /// <summary>
        /// Passes tw as the flange thickness and 0 as the toe radius. The base constructor already
        /// runs this override while lipDepth is still 0, which yields plain-channel values, so they
        /// are computed again once lipDepth is set.
        /// </summary>
        public StructCProperties(string name, double h, double b, double lipDepth, double tw, double r) : base(name, h, b, tw, tw, r, 0)
        {
            this.lipDepth = lipDepth;
            computeAttributes();
        }
        public StructCProperties(StructCProperties p) : base(p)
        {
            lipDepth = p.lipDepth;
        }
        public override void computeAttributes()
        {
            // With no lips the section is a plain channel of thickness tw.
            if (lipDepth <= 0)
            {
                base.computeAttributes();
                return;
            }
            Depth = h; Width = b;
            BaseProfile.SetFromOutline(this, outline(true));
            // Centreline length times t³/3: the web counts h - t, each flange b - t and each lip
            // lipDepth - t/2, summing to h + 2b + 2·lipDepth - 4t.
            It = tw * tw * tw * (h + 2 * b + 2 * lipDepth - 4 * tw) / 3;
            Asz = h * tw;
            Asy = 2 * b * tw;
        }
        internal override List<Polyline> outline(bool fillets)
        {
            if (lipDepth <= 0)
                return base.outline(fillets);
            // The outer bend radius is r + tw, so the wall keeps thickness tw around each bend;
            // zero radii give sharp corners.
            double y = b / 2, z = h / 2, t = tw, ri = fillets ? r : 0, ro = fillets ? r + tw : 0;
            Point3d[] pts = new Point3d[]
            {
                BaseProfile.P(-y, -z), BaseProfile.P(y, -z), BaseProfile.P(y, -z + lipDepth), BaseProfile.P(y - t, -z + lipDepth),
                BaseProfile.P(y - t, -z + t), BaseProfile.P(-y + t, -z + t), BaseProfile.P(-y + t, z - t), BaseProfile.P(y - t, z - t),
                BaseProfile.P(y - t, z - lipDepth), BaseProfile.P(y, z - lipDepth), BaseProfile.P(y, z), BaseProfile.P(-y, z)
            };
            // The outer radius goes on the four outer corners (0, 1, 10, 11) and the inner radius
            // on the four inner ones (4 to 7); the lip ends stay square.
            double[] rad = new double[] { ro, ro, 0, 0, ri, ri, ri, ri, 0, 0, ro, ro };
            return new List<Polyline>() { BaseProfile.Rounded(pts, rad, 4) };
        }
        /// <summary>
        /// The order here is h, b, lipDepth, tw, r, matching this constructor. The inherited scale
        /// calls these overrides, so it returns a lipped section.
        /// </summary>
        internal override double[] dimensions() { return new double[] { h, b, lipDepth, tw, r }; }
        internal override StructBaseProperties withDimensions(double[] d) { return new StructCProperties(mName, d[0], d[1], d[2], d[3], d[4]); }
        public override string ToString()
        {
            // Catalogue sections that have an abbreviation are written through stdText with no
            // shape code.
            if (mIsCatalogue && !string.IsNullOrEmpty(mCatAbrev))
                return stdText("");
            // Otherwise the first twelve points of the sharp outline are written as one loop, in
            // the GEO P(m) form that StructGeoPerim parses.
            return "GEO P(m)" + string.Concat(outline(false)[0].Take(12).Select((p, i) => (i == 0 ? " M(" : " L(") + p.Y.ToString(ggBasic.ni) + "|" + p.Z.ToString(ggBasic.ni) + ")"));
        }
    }

    /// <summary>
    /// Two channels back to back, webs a gap apart.
    /// </summary>
    public class StructChannelDoubleProperties : StructChannelProperties
    {
        public double gap;
        /// <summary>
        /// As with the lipped channel, the base constructor first computes with gap 0, and this
        /// call recomputes with the real gap.
        /// </summary>
        public StructChannelDoubleProperties(string name, double h, double b, double tw, double tf, double r, double er, double gap) : base(name, h, b, tw, tf, r, er)
        {
            this.gap = gap;
            computeAttributes();
        }
        public StructChannelDoubleProperties(StructChannelDoubleProperties p) : base(p)
        {
            gap = p.gap;
        }
        public override void computeAttributes()
        {
            // Width covers both channels and the gap between them.
            Depth = h; Width = 2 * b + gap;
            // SetFromPair receives one single channel of the same dimensions together with the
            // combined outline.
            BaseProfile.SetFromPair(this, new StructChannelProperties("", h, b, tw, tf, r, er), outline(true));
        }
        internal override List<Polyline> outline(bool fillets)
        {
            // If b ≤ 0, the result is an empty list; otherwise BackToBack builds the pair from the
            // single channel's loop, b and gap.
            return b <= 0 ? new List<Polyline>() : BaseProfile.BackToBack(base.outline(fillets)[0], b, gap);
        }
        internal override double[] dimensions() { return new double[] { h, b, tw, tf, r, er, gap }; }
        internal override StructBaseProperties withDimensions(double[] d) { return new StructChannelDoubleProperties(mName, d[0], d[1], d[2], d[3], d[4], d[5], d[6]); }
    }

    /// <summary>
    /// Angle: leg depth h (along z) of thickness tw, leg width b (along y) of thickness tf,
    /// root radius r and toe radius er; the heel is at the -y, -z corner.
    /// </summary>
    public class StructAngleProperties : StructBaseProperties
    {
        public double h, b, tw, tf, r, er;
        public StructAngleProperties(string name, double h, double b, double tw, double tf, double r, double er) : base(name)
        {
            this.h = h; this.b = b; this.tw = tw; this.tf = tf; this.r = r; this.er = er;
            computeAttributes();
        }
        public StructAngleProperties(StructAngleProperties p) : base(p)
        {
            h = p.h; b = p.b; tw = p.tw; tf = p.tf; r = p.r; er = p.er;
        }
        public override void computeAttributes()
        {
            Depth = h; Width = b;
            BaseProfile.SetFromOutline(this, outline(true));
            // The vertical leg counts over its full height h at thickness tw, and the horizontal
            // leg only for the outstand b - tw at thickness tf.
            It = (h * tw * tw * tw + (b - tw) * tf * tf * tf) / 3;
            Asz = h * tw;
            Asy = b * tf;
        }
        internal override List<Polyline> outline(bool fillets)
        {
            double y = b / 2, z = h / 2, rr = fillets ? r : 0, re = fillets ? er : 0;
            Point3d[] pts = new Point3d[]
            {
                BaseProfile.P(-y, -z), BaseProfile.P(y, -z), BaseProfile.P(y, -z + tf), BaseProfile.P(-y + tw, -z + tf),
                BaseProfile.P(-y + tw, z), BaseProfile.P(-y, z)
            };
            // The toe radius goes on the inner corners at the ends of both legs (indices 2, 4),
            // and the root radius on the inner corner between them (3).
            double[] rad = new double[] { 0, 0, re, rr, re, 0 };
            return new List<Polyline>() { BaseProfile.Rounded(pts, rad, 6) };
        }
        internal override double[] dimensions() { return new double[] { h, b, tw, tf, r, er }; }
        internal override StructBaseProperties withDimensions(double[] d) { return new StructAngleProperties(mName, d[0], d[1], d[2], d[3], d[4], d[5]); }
        public override StructBaseProperties scale(double s) { return withDimensions(dimensions().Select(x => x * s).ToArray()); }
        public override string ToString() { return stdText(BaseProfile.SHAPE_ANGLE, h, b, tw, tf); }
    }

    /// <summary>
    /// Two angles back to back, vertical legs a gap apart.
    /// </summary>
    public class StructAngleDoubleProperties : StructAngleProperties
    {
        public double gap;
        public StructAngleDoubleProperties(string name, double h, double b, double tw, double tf, double r, double er, double gap) : base(name, h, b, tw, tf, r, er)
        {
            this.gap = gap;
            // Recomputes now that gap is set, replacing the values the base constructor produced
            // with gap 0.
            computeAttributes();
        }
        public StructAngleDoubleProperties(StructAngleDoubleProperties p) : base(p)
        {
            gap = p.gap;
        }
        public override void computeAttributes()
        {
            Depth = h; Width = 2 * b + gap;
            BaseProfile.SetFromPair(this, new StructAngleProperties("", h, b, tw, tf, r, er), outline(true));
        }
        internal override List<Polyline> outline(bool fillets)
        {
            // If b ≤ 0, the result is an empty list; otherwise BackToBack builds the pair from the
            // single angle's loop, b and gap.
            return b <= 0 ? new List<Polyline>() : BaseProfile.BackToBack(base.outline(fillets)[0], b, gap);
        }
        internal override double[] dimensions() { return new double[] { h, b, tw, tf, r, er, gap }; }
        internal override StructBaseProperties withDimensions(double[] d) { return new StructAngleDoubleProperties(mName, d[0], d[1], d[2], d[3], d[4], d[5], d[6]); }
    }

    /// <summary>
    /// I section with tapered flanges: depth Depth, width flangeWidth, web thickness webThickness, mean flange
    /// thickness flangeThickness, root radius rootRadius, toe radius toeRadius and flange slope flangeSlope in degrees.
    /// </summary>
    public class StructTapIProperties : StructBaseProperties
    {
        public double flangeWidth, webThickness, flangeThickness, rootRadius, flangeSlope, toeRadius;
        public StructTapIProperties(string name, double h, double b, double tw, double tf, double r1, double r2, double slope) : base(name)
        {
            // Depth is the inherited property and holds h; there is no separate h field.
            Depth = h; flangeWidth = b; webThickness = tw; flangeThickness = tf; rootRadius = r1; toeRadius = r2; flangeSlope = slope;
            computeAttributes();
        }
        public StructTapIProperties(StructTapIProperties p) : base(p)
        {
            flangeWidth = p.flangeWidth; webThickness = p.webThickness; flangeThickness = p.flangeThickness; rootRadius = p.rootRadius; flangeSlope = p.flangeSlope; toeRadius = p.toeRadius;
        }
        public override void computeAttributes()
        {
            // Width follows flangeWidth on every recompute, while Depth keeps the value the
            // constructor set.
            Width = flangeWidth;
            BaseProfile.SetFromOutline(this, outline(true));
            It = (2 * flangeWidth * flangeThickness * flangeThickness * flangeThickness + (Depth - flangeThickness) * webThickness * webThickness * webThickness) / 3;
            // The shear areas use the mean flange thickness, by the same rules as the plain I.
            Asz = A - 2 * flangeWidth * flangeThickness + (webThickness + 2 * rootRadius) * flangeThickness;
            Asy = A - (Depth - 2 * flangeThickness) * webThickness;
        }
        internal override List<Polyline> outline(bool fillets)
        {
            double y = flangeWidth / 2, z = Depth / 2, w = webThickness / 2;
            // The flange's inner face falls by the slope from the web to the toe; the mean
            // thickness is reached half way along the outstand.
            double drop = (flangeWidth - webThickness) / 4 * Math.Tan(flangeSlope * Math.PI / 180);
            // zt is the inner face at the toe and zw at the web. Example: b = 0.1, tw = 0.006,
            // slope 8° gives drop = 0.0235 × 0.1405 ≈ 0.0033, so with tf = 0.0068 the flange is
            // about 0.0035 thick at the toe and 0.0101 at the web.
            double zt = z - flangeThickness + drop, zw = z - flangeThickness - drop;
            double rr = fillets ? rootRadius : 0, re = fillets ? toeRadius : 0;
            Point3d[] pts = new Point3d[]
            {
                BaseProfile.P(-y, -z), BaseProfile.P(y, -z), BaseProfile.P(y, -zt), BaseProfile.P(w, -zw),
                BaseProfile.P(w, zw), BaseProfile.P(y, zt), BaseProfile.P(y, z), BaseProfile.P(-y, z),
                BaseProfile.P(-y, zt), BaseProfile.P(-w, zw), BaseProfile.P(-w, -zw), BaseProfile.P(-y, -zt)
            };
            // The toe radius goes on the inner corners of the four flange tips, and the root
            // radius on the four web corners.
            double[] rad = new double[] { 0, 0, re, rr, rr, re, 0, 0, re, rr, rr, re };
            return new List<Polyline>() { BaseProfile.Rounded(pts, rad, 6) };
        }
        internal override double[] dimensions() { return new double[] { Depth, flangeWidth, webThickness, flangeThickness, rootRadius, toeRadius, flangeSlope }; }
        internal override StructBaseProperties withDimensions(double[] d) { return new StructTapIProperties(mName, d[0], d[1], d[2], d[3], d[4], d[5], d[6]); }
        public override StructBaseProperties scale(double s)
        {
            // The slope is an angle, so after all dimensions are multiplied, d[6] is put back
            // unscaled.
            double[] d = dimensions().Select(x => x * s).ToArray();
            d[6] = flangeSlope;
            return withDimensions(d);
        }
        public override string ToString() { return stdText(BaseProfile.SHAPE_I, Depth, flangeWidth, webThickness, flangeThickness); }
    }

    /// <summary>
    /// Tee, flange at the top: depth Depth, width Width, web thickness webThicknessTop at the flange and webThicknessBottom at
    /// the toe, flange thickness flangeThickness.
    /// </summary>
    public class StructTapTeeProperties : StructBaseProperties
    {
        public double webThicknessTop, webThicknessBottom, flangeThickness;
        public StructTapTeeProperties(string name, double h, double b, double twTop, double twBottom, double tf) : base(name)
        {
            // Depth and Width are the inherited properties; only the web and flange thicknesses
            // have fields of their own.
            Depth = h; Width = b; webThicknessTop = twTop; webThicknessBottom = twBottom; flangeThickness = tf;
            computeAttributes();
        }
        public StructTapTeeProperties(StructTapTeeProperties p) : base(p)
        {
            webThicknessTop = p.webThicknessTop; webThicknessBottom = p.webThicknessBottom; flangeThickness = p.flangeThickness;
        }
        public override void computeAttributes()
        {
            BaseProfile.SetFromOutline(this, outline(true));
            // It uses the mean web thickness, with the web length running to the flange mid-plane
            // (Depth - tf/2).
            double tw = (webThicknessTop + webThicknessBottom) / 2;
            It = (Width * flangeThickness * flangeThickness * flangeThickness + (Depth - flangeThickness / 2) * tw * tw * tw) / 3;
            // Asz is the full depth times the mean web thickness, and Asy is the flange.
            Asz = Depth * tw;
            Asy = Width * flangeThickness;
        }
        internal override List<Polyline> outline(bool fillets)
        {
            // The web is a trapezoid, webThicknessBottom wide at the toe and webThicknessTop under
            // the flange. No radii are used, whatever fillets is, and the last point repeats the
            // first so the polyline is closed directly.
            double y = Width / 2, z = Depth / 2, zi = z - flangeThickness;
            return new List<Polyline>() { new Polyline(new Point3d[]
            {
                BaseProfile.P(-webThicknessBottom / 2, -z), BaseProfile.P(webThicknessBottom / 2, -z), BaseProfile.P(webThicknessTop / 2, zi), BaseProfile.P(y, zi),
                BaseProfile.P(y, z), BaseProfile.P(-y, z), BaseProfile.P(-y, zi), BaseProfile.P(-webThicknessTop / 2, zi), BaseProfile.P(-webThicknessBottom / 2, -z)
            }) };
        }
        internal override double[] dimensions() { return new double[] { Depth, Width, webThicknessTop, webThicknessBottom, flangeThickness }; }
        internal override StructBaseProperties withDimensions(double[] d) { return new StructTapTeeProperties(mName, d[0], d[1], d[2], d[3], d[4]); }
        public override StructBaseProperties scale(double s) { return withDimensions(dimensions().Select(x => x * s).ToArray()); }
        public override string ToString()
        {
            // Equal web thicknesses are written as a plain tee with four dimensions; otherwise the
            // text is a tapered tee with five.
            if (webThicknessTop == webThicknessBottom)
                return stdText(BaseProfile.SHAPE_TEE, Depth, Width, webThicknessTop, flangeThickness);
            return stdText(BaseProfile.SHAPE_TAPER_TEE, Depth, Width, webThicknessTop, webThicknessBottom, flangeThickness);
        }
    }
}
