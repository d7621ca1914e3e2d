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
            double hw = h - 2 * tf;
            Depth = h; Width = b;
            // Each of the four root fillets adds (1 - pi/4) r², its centroid 0.2234 r from the
            // web and the flange.
            double af = (1 - Math.PI / 4) * r * r, g = r * (10 - 3 * Math.PI) / (12 - 3 * Math.PI);
            A = 2 * b * tf + hw * tw + 4 * af;
            Iyy = (b * h * h * h - (b - tw) * hw * hw * hw) / 12 + 4 * af * Math.Pow(hw / 2 - g, 2);
            Izz = (2 * tf * b * b * b + hw * tw * tw * tw) / 12 + 4 * af * Math.Pow(tw / 2 + g, 2);
            Sy = b * tf * (h - tf) + tw * hw * hw / 4 + 4 * af * (hw / 2 - g);
            Sz = b * b * tf / 2 + hw * tw * tw / 4 + 4 * af * (tw / 2 + g);
            Zy = 2 * Iyy / h;
            Zz = 2 * Izz / b;
            It = (2 * b * tf * tf * tf + (h - tf) * tw * tw * tw) / 3;
            Iw = tf * b * b * b * (h - tf) * (h - tf) / 24;
            Asz = A - 2 * b * tf + (tw + 2 * r) * tf;
            Asy = A - hw * tw;
        }
        internal override List<Polyline> outline(bool fillets)
        {
            double y = b / 2, z = h / 2, w = tw / 2, zi = h / 2 - tf, rr = fillets ? r : 0;
            Point3d[] pts = new Point3d[]
            {
                BaseProfile.P(-y, -z), BaseProfile.P(y, -z), BaseProfile.P(y, -zi), BaseProfile.P(w, -zi),
                BaseProfile.P(w, zi), BaseProfile.P(y, zi), BaseProfile.P(y, z), BaseProfile.P(-y, z),
                BaseProfile.P(-y, zi), BaseProfile.P(-w, zi), BaseProfile.P(-w, -zi), BaseProfile.P(-y, -zi)
            };
            double[] rad = new double[] { 0, 0, 0, rr, rr, 0, 0, 0, 0, rr, rr, 0 };
            return new List<Polyline>() { BaseProfile.Rounded(pts, rad, 6) };
        }
        internal override double[] dimensions() { return new double[] { h, b, tw, tf, r }; }
        internal override StructBaseProperties withDimensions(double[] d) { return new StructIProperties(mName, d[0], d[1], d[2], d[3], d[4]); }
        public override StructBaseProperties scale(double s) { return withDimensions(dimensions().Select(x => x * s).ToArray()); }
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
            BaseProfile.SetFromOutline(this, outline(true));
            It = (2 * b * tf * tf * tf + (h - tf) * tw * tw * tw) / 3;
            Asz = h * tw;
            Asy = 2 * b * tf;
        }
        internal override List<Polyline> outline(bool fillets)
        {
            double y = b / 2, z = h / 2, yw = -b / 2 + tw, zi = h / 2 - tf, rr = fillets ? r : 0, re = fillets ? er : 0;
            Point3d[] pts = new Point3d[]
            {
                BaseProfile.P(-y, -z), BaseProfile.P(y, -z), BaseProfile.P(y, -zi), BaseProfile.P(yw, -zi),
                BaseProfile.P(yw, zi), BaseProfile.P(y, zi), BaseProfile.P(y, z), BaseProfile.P(-y, z)
            };
            double[] rad = new double[] { 0, 0, re, rr, rr, re, 0, 0 };
            return new List<Polyline>() { BaseProfile.Rounded(pts, rad, 6) };
        }
        internal override double[] dimensions() { return new double[] { h, b, tw, tf, r, er }; }
        internal override StructBaseProperties withDimensions(double[] d) { return new StructChannelProperties(mName, d[0], d[1], d[2], d[3], d[4], d[5]); }
        public override StructBaseProperties scale(double s) { return withDimensions(dimensions().Select(x => x * s).ToArray()); }
        public override string ToString() { return stdText(BaseProfile.SHAPE_CHANNEL, h, b, tw, tf); }
    }

    /// <summary>
    /// Cold-formed lipped channel: depth h, width b, lip depth dhv, thickness tw, inner bend
    /// radius r.
    /// </summary>
    public class StructCProperties : StructChannelProperties
    {
        public double dhv;
        public StructCProperties(string name, double h, double b, double dhv, double tw, double r) : base(name, h, b, tw, tw, r, 0)
        {
            this.dhv = dhv;
            computeAttributes();
        }
        public StructCProperties(StructCProperties p) : base(p)
        {
            dhv = p.dhv;
        }
        public override void computeAttributes()
        {
            if (dhv <= 0)
            {
                base.computeAttributes();
                return;
            }
            Depth = h; Width = b;
            BaseProfile.SetFromOutline(this, outline(true));
            It = tw * tw * tw * (h + 2 * b + 2 * dhv - 4 * tw) / 3;
            Asz = h * tw;
            Asy = 2 * b * tw;
        }
        internal override List<Polyline> outline(bool fillets)
        {
            if (dhv <= 0)
                return base.outline(fillets);
            double y = b / 2, z = h / 2, t = tw, ri = fillets ? r : 0, ro = fillets ? r + tw : 0;
            Point3d[] pts = new Point3d[]
            {
                BaseProfile.P(-y, -z), BaseProfile.P(y, -z), BaseProfile.P(y, -z + dhv), BaseProfile.P(y - t, -z + dhv),
                BaseProfile.P(y - t, -z + t), BaseProfile.P(-y + t, -z + t), BaseProfile.P(-y + t, z - t), BaseProfile.P(y - t, z - t),
                BaseProfile.P(y - t, z - dhv), BaseProfile.P(y, z - dhv), BaseProfile.P(y, z), BaseProfile.P(-y, z)
            };
            double[] rad = new double[] { ro, ro, 0, 0, ri, ri, ri, ri, 0, 0, ro, ro };
            return new List<Polyline>() { BaseProfile.Rounded(pts, rad, 4) };
        }
        internal override double[] dimensions() { return new double[] { h, b, dhv, tw, r }; }
        internal override StructBaseProperties withDimensions(double[] d) { return new StructCProperties(mName, d[0], d[1], d[2], d[3], d[4]); }
        public override string ToString()
        {
            if (mIsCatalogue && !string.IsNullOrEmpty(mCatAbrev))
                return stdText("");
            return "GEO P(m)" + string.Concat(outline(false)[0].Take(12).Select((p, i) => (i == 0 ? " M(" : " L(") + p.Y.ToString(ggBasic.ni) + "|" + p.Z.ToString(ggBasic.ni) + ")"));
        }
    }

    /// <summary>
    /// Two channels back to back, webs a gap apart.
    /// </summary>
    public class StructChannelDoubleProperties : StructChannelProperties
    {
        public double gap;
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
            Depth = h; Width = 2 * b + gap;
            BaseProfile.SetFromPair(this, new StructChannelProperties("", h, b, tw, tf, r, er), outline(true));
        }
        internal override List<Polyline> outline(bool fillets)
        {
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
            return b <= 0 ? new List<Polyline>() : BaseProfile.BackToBack(base.outline(fillets)[0], b, gap);
        }
        internal override double[] dimensions() { return new double[] { h, b, tw, tf, r, er, gap }; }
        internal override StructBaseProperties withDimensions(double[] d) { return new StructAngleDoubleProperties(mName, d[0], d[1], d[2], d[3], d[4], d[5], d[6]); }
    }

    /// <summary>
    /// I section with tapered flanges: depth Depth, width diu, web thickness div, mean flange
    /// thickness diw, root radius dix, toe radius diz and flange slope diy in degrees.
    /// </summary>
    public class StructTapIProperties : StructBaseProperties
    {
        public double diu, div, diw, dix, diy, diz;
        public StructTapIProperties(string name, double h, double b, double tw, double tf, double r1, double r2, double slope) : base(name)
        {
            Depth = h; diu = b; div = tw; diw = tf; dix = r1; diz = r2; diy = slope;
            computeAttributes();
        }
        public StructTapIProperties(StructTapIProperties p) : base(p)
        {
            diu = p.diu; div = p.div; diw = p.diw; dix = p.dix; diy = p.diy; diz = p.diz;
        }
        public override void computeAttributes()
        {
            Width = diu;
            BaseProfile.SetFromOutline(this, outline(true));
            It = (2 * diu * diw * diw * diw + (Depth - diw) * div * div * div) / 3;
            Asz = A - 2 * diu * diw + (div + 2 * dix) * diw;
            Asy = A - (Depth - 2 * diw) * div;
        }
        internal override List<Polyline> outline(bool fillets)
        {
            double y = diu / 2, z = Depth / 2, w = div / 2;
            // The flange's inner face falls by the slope from the web to the toe; the mean
            // thickness is reached half way along the outstand.
            double drop = (diu - div) / 4 * Math.Tan(diy * Math.PI / 180);
            double zt = z - diw + drop, zw = z - diw - drop;
            double rr = fillets ? dix : 0, re = fillets ? diz : 0;
            Point3d[] pts = new Point3d[]
            {
                BaseProfile.P(-y, -z), BaseProfile.P(y, -z), BaseProfile.P(y, -zt), BaseProfile.P(w, -zw),
                BaseProfile.P(w, zw), BaseProfile.P(y, zt), BaseProfile.P(y, z), BaseProfile.P(-y, z),
                BaseProfile.P(-y, zt), BaseProfile.P(-w, zw), BaseProfile.P(-w, -zw), BaseProfile.P(-y, -zt)
            };
            double[] rad = new double[] { 0, 0, re, rr, rr, re, 0, 0, re, rr, rr, re };
            return new List<Polyline>() { BaseProfile.Rounded(pts, rad, 6) };
        }
        internal override double[] dimensions() { return new double[] { Depth, diu, div, diw, dix, diz, diy }; }
        internal override StructBaseProperties withDimensions(double[] d) { return new StructTapIProperties(mName, d[0], d[1], d[2], d[3], d[4], d[5], d[6]); }
        public override StructBaseProperties scale(double s)
        {
            double[] d = dimensions().Select(x => x * s).ToArray();
            d[6] = diy;
            return withDimensions(d);
        }
        public override string ToString() { return stdText(BaseProfile.SHAPE_I, Depth, diu, div, diw); }
    }

    /// <summary>
    /// Tee, flange at the top: depth Depth, width Width, web thickness djd at the flange and dje at
    /// the toe, flange thickness dhg.
    /// </summary>
    public class StructTapTeeProperties : StructBaseProperties
    {
        public double djd, dje, dhg;
        public StructTapTeeProperties(string name, double h, double b, double twTop, double twBottom, double tf) : base(name)
        {
            Depth = h; Width = b; djd = twTop; dje = twBottom; dhg = tf;
            computeAttributes();
        }
        public StructTapTeeProperties(StructTapTeeProperties p) : base(p)
        {
            djd = p.djd; dje = p.dje; dhg = p.dhg;
        }
        public override void computeAttributes()
        {
            BaseProfile.SetFromOutline(this, outline(true));
            double tw = (djd + dje) / 2;
            It = (Width * dhg * dhg * dhg + (Depth - dhg / 2) * tw * tw * tw) / 3;
            Asz = Depth * tw;
            Asy = Width * dhg;
        }
        internal override List<Polyline> outline(bool fillets)
        {
            double y = Width / 2, z = Depth / 2, zi = z - dhg;
            return new List<Polyline>() { new Polyline(new Point3d[]
            {
                BaseProfile.P(-dje / 2, -z), BaseProfile.P(dje / 2, -z), BaseProfile.P(djd / 2, zi), BaseProfile.P(y, zi),
                BaseProfile.P(y, z), BaseProfile.P(-y, z), BaseProfile.P(-y, zi), BaseProfile.P(-djd / 2, zi), BaseProfile.P(-dje / 2, -z)
            }) };
        }
        internal override double[] dimensions() { return new double[] { Depth, Width, djd, dje, dhg }; }
        internal override StructBaseProperties withDimensions(double[] d) { return new StructTapTeeProperties(mName, d[0], d[1], d[2], d[3], d[4]); }
        public override StructBaseProperties scale(double s) { return withDimensions(dimensions().Select(x => x * s).ToArray()); }
        public override string ToString()
        {
            if (djd == dje)
                return stdText(BaseProfile.SHAPE_TEE, Depth, Width, djd, dhg);
            return stdText(BaseProfile.SHAPE_TAPER_TEE, Depth, Width, djd, dje, dhg);
        }
    }
}
