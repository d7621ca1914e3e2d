using System;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;
using ZenviNia.Ifc;

namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// Geometry of a section: its loops in the y-z plane about the middle of its bounding box,
    /// and the unit-length solid along x that members scale to their length, as breps and meshes
    /// with or without end caps and fillets. Each is placed at an insertion point on request.
    /// </summary>
    public class GeomXsect
    {
        internal string Name = "";
        private List<Polyline> mLoopsFillets = null, mLoopsPlain = null;
        private Vector3d mCentroid = Vector3d.Zero;
        private bool mSeparate = false;
        // Slots: 0 capped with fillets, 1 open with fillets, 2 capped plain, 3 open plain.
        private Brep[] mBreps = new Brep[4];
        private Mesh[] mMeshes = new Mesh[4];
        private BoundingBox mBox = BoundingBox.Unset;

        /// <summary>
        /// Section from its loops (outer first) with and without fillets; centroid is the
        /// centroid in the loops' coordinates.
        /// </summary>
        internal GeomXsect(string name, List<Polyline> fillets, List<Polyline> plain, Vector3d centroid) : this(name, fillets, plain, centroid, false)
        {
        }
        /// <summary>
        /// As above; with separate set, every loop is a region of its own (overlapping strips),
        /// none a hole.
        /// </summary>
        internal GeomXsect(string name, List<Polyline> fillets, List<Polyline> plain, Vector3d centroid, bool separate)
        {
            Name = name;
            mSeparate = separate;
            mLoopsFillets = separate ? fillets.Select(l => BaseProfile.OrientRegion(new List<Polyline>() { l })[0]).ToList() : BaseProfile.OrientRegion(fillets);
            mLoopsPlain = separate ? plain.Select(l => BaseProfile.OrientRegion(new List<Polyline>() { l })[0]).ToList() : BaseProfile.OrientRegion(plain);
            mCentroid = centroid;
            mBox = BoundingBox.Empty;
            foreach (Polyline pl in mLoopsPlain)
                mBox.Union(new BoundingBox(pl));
        }
        /// <summary>
        /// Section given only by its solids (a tapered member): capped and open, with and without
        /// fillets, each as a mesh and a brep.
        /// </summary>
        internal GeomXsect(string name, Mesh innerMesh, Mesh innerMidMesh, Mesh outerMidMesh, Mesh outerMesh, Brep inner, Brep innerMid, Brep outerMid, Brep outer)
        {
            Name = name;
            mMeshes = new Mesh[] { innerMesh, innerMidMesh, outerMidMesh, outerMesh };
            mBreps = new Brep[] { inner, innerMid, outerMid, outer };
            BoundingBox box = BoundingBox.Empty;
            foreach (Brep b in mBreps)
                if (b != null)
                    box.Union(b.GetBoundingBox(true));
            if (box.IsValid)
                mBox = new BoundingBox(new Point3d(0, box.Min.Y, box.Min.Z), new Point3d(0, box.Max.Y, box.Max.Z));
        }

        private static int slot(bool cap, bool fillets)
        {
            return (cap ? 0 : 1) + (fillets ? 0 : 2);
        }

        /// <summary>
        /// Move from the geometry as stored to the geometry at the insertion point, whose local
        /// origin becomes the member axis. Left is +y, looking along x with z up.
        /// </summary>
        internal Transform Placement(IfcCardinalPointReference loc)
        {
            if (!mBox.IsValid)
                return Transform.Identity;
            double ymid = (mBox.Min.Y + mBox.Max.Y) / 2, zmid = (mBox.Min.Z + mBox.Max.Z) / 2;
            double y = ymid, z = zmid;
            switch (loc)
            {
                case IfcCardinalPointReference.CENTROID:
                    y = mCentroid.Y; z = mCentroid.Z; break;
                case IfcCardinalPointReference.TOPLEFT:
                    y = mBox.Max.Y; z = mBox.Max.Z; break;
                case IfcCardinalPointReference.TOPMID:
                    z = mBox.Max.Z; break;
                case IfcCardinalPointReference.TOPRIGHT:
                    y = mBox.Min.Y; z = mBox.Max.Z; break;
                case IfcCardinalPointReference.MIDLEFT:
                    y = mBox.Max.Y; break;
                case IfcCardinalPointReference.MIDRIGHT:
                    y = mBox.Min.Y; break;
                case IfcCardinalPointReference.BOTLEFT:
                    y = mBox.Max.Y; z = mBox.Min.Z; break;
                case IfcCardinalPointReference.BOTMID:
                    z = mBox.Min.Z; break;
                case IfcCardinalPointReference.BOTRIGHT:
                    y = mBox.Min.Y; z = mBox.Min.Z; break;
            }
            return Transform.Translation(new Vector3d(0, -y, -z));
        }

        private List<Polyline> loops(bool fillets)
        {
            return fillets ? mLoopsFillets : mLoopsPlain;
        }

        internal List<Curve> GetSectCurves(IfcCardinalPointReference loc, bool fillets)
        {
            List<Polyline> pls = loops(fillets);
            if (pls == null)
                return new List<Curve>();
            Transform t = Placement(loc);
            List<Curve> res = new List<Curve>(pls.Count);
            foreach (Polyline pl in pls)
            {
                PolylineCurve c = new PolylineCurve(pl);
                c.Transform(t);
                res.Add(c);
            }
            return res;
        }
        internal Curve GetOuterProfileCurve(IfcCardinalPointReference loc, bool fillets)
        {
            List<Curve> crvs = GetSectCurves(loc, fillets);
            return crvs.Count == 0 ? null : crvs[0];
        }

        internal Brep GetBrep(IfcCardinalPointReference loc, bool cap, bool fillets)
        {
            int s = slot(cap, fillets);
            if (mBreps[s] == null && loops(fillets) != null)
            {
                foreach (List<Polyline> region in regions(loops(fillets)))
                {
                    Brep b1 = extrude(region, cap);
                    if (b1 == null)
                        continue;
                    if (mBreps[s] == null)
                        mBreps[s] = b1;
                    else
                        mBreps[s].Append(b1);
                }
            }
            if (mBreps[s] == null)
                return null;
            Brep b = mBreps[s].DuplicateBrep();
            b.Transform(Placement(loc));
            return b;
        }

        internal Mesh GetMesh(IfcCardinalPointReference loc, bool cap, bool fillets)
        {
            int s = slot(cap, fillets);
            if (mMeshes[s] == null && loops(fillets) != null)
            {
                Mesh all = new Mesh();
                foreach (List<Polyline> region in regions(loops(fillets)))
                    all.Append(prismMesh(region, cap));
                mMeshes[s] = all;
            }
            if (mMeshes[s] == null)
                return null;
            Mesh m = mMeshes[s].DuplicateMesh();
            m.Transform(Placement(loc));
            return m;
        }

        /// <summary>
        /// Splits oriented loops into regions: each outer loop followed by the holes directly
        /// inside it.
        /// </summary>
        private List<List<Polyline>> regions(List<Polyline> pls)
        {
            List<List<Polyline>> res = new List<List<Polyline>>();
            if (mSeparate)
                return pls.Select(l => new List<Polyline>() { l }).ToList();
            int[] depth = new int[pls.Count];
            for (int i = 0; i < pls.Count; i++)
                depth[i] = BaseProfile.Depth(pls, i);
            for (int i = 0; i < pls.Count; i++)
            {
                if (depth[i] % 2 == 1)
                    continue;
                List<Polyline> region = new List<Polyline>() { pls[i] };
                for (int j = 0; j < pls.Count; j++)
                    if (depth[j] == depth[i] + 1 && BaseProfile.Inside(pls[i], pls[j][0]))
                        region.Add(pls[j]);
                res.Add(region);
            }
            return res;
        }

        /// <summary>
        /// Unit-length extrusion along x of the loops (outer, then holes).
        /// </summary>
        private static Brep extrude(List<Polyline> pls, bool cap)
        {
            // The extrusion runs along z with y up, so its profile plane is world XY; the result
            // is turned so that x, y, z become y, z, x: profile y-z plane, path along x.
            Transform toXY = new Transform(0);
            toXY.M01 = 1; toXY.M12 = 1; toXY.M20 = 1; toXY.M33 = 1;
            Transform back = new Transform(0);
            back.M02 = 1; back.M10 = 1; back.M21 = 1; back.M33 = 1;
            Extrusion ext = new Extrusion();
            ext.SetPathAndUp(Point3d.Origin, new Point3d(0, 0, 1), Vector3d.YAxis);
            for (int i = 0; i < pls.Count; i++)
            {
                PolylineCurve c = new PolylineCurve(pls[i]);
                c.Transform(toXY);
                if (i == 0)
                    ext.SetOuterProfile(c, cap);
                else
                    ext.AddInnerProfile(c);
            }
            Brep b = ext.ToBrep(false);
            if (b != null)
                b.Transform(back);
            return b;
        }

        /// <summary>
        /// Unit-length prism mesh along x of the loops: quads on the sides and, when capped,
        /// triangulated end faces.
        /// </summary>
        private static Mesh prismMesh(List<Polyline> pls, bool cap)
        {
            Mesh m = new Mesh();
            foreach (Polyline pl in pls)
            {
                int n = pl.Count - 1;
                int start = m.Vertices.Count;
                for (int i = 0; i < n; i++)
                {
                    m.Vertices.Add(pl[i]);
                    m.Vertices.Add(pl[i] + Vector3d.XAxis);
                }
                for (int i = 0; i < n; i++)
                {
                    int a = start + 2 * i, b = start + 2 * ((i + 1) % n);
                    m.Faces.AddFace(a, b, b + 1, a + 1);
                }
            }
            if (cap)
            {
                List<Point3d> poly = bridgeHoles(pls);
                List<int[]> tris = earClip(poly);
                int s0 = m.Vertices.Count;
                foreach (Point3d p in poly)
                    m.Vertices.Add(p);
                int s1 = m.Vertices.Count;
                foreach (Point3d p in poly)
                    m.Vertices.Add(p + Vector3d.XAxis);
                foreach (int[] t in tris)
                {
                    m.Faces.AddFace(s0 + t[0], s0 + t[2], s0 + t[1]);
                    m.Faces.AddFace(s1 + t[0], s1 + t[1], s1 + t[2]);
                }
            }
            m.Normals.ComputeNormals();
            m.Compact();
            return m;
        }

        /// <summary>
        /// Joins the holes to the outer loop by cuts, giving one simple polygon (open, CCW).
        /// </summary>
        private static List<Point3d> bridgeHoles(List<Polyline> pls)
        {
            List<Point3d> outer = pls[0].Take(pls[0].Count - 1).ToList();
            // Holes with the largest y are joined first, so a cut never crosses a later hole.
            foreach (Polyline hole in pls.Skip(1).OrderByDescending(h => h.Max(p => p.Y)))
            {
                List<Point3d> h = hole.Take(hole.Count - 1).ToList();
                int hi = 0;
                for (int i = 1; i < h.Count; i++)
                    if (h[i].Y > h[hi].Y) hi = i;
                Point3d hp = h[hi];
                int oi = -1;
                double best = double.MaxValue;
                for (int i = 0; i < outer.Count; i++)
                {
                    if (outer[i].Y < hp.Y)
                        continue;
                    double d = outer[i].DistanceTo(hp);
                    if (d < best && visible(outer, h, hp, outer[i]))
                    {
                        best = d;
                        oi = i;
                    }
                }
                if (oi < 0)
                    continue;
                List<Point3d> merged = new List<Point3d>(outer.Count + h.Count + 2);
                merged.AddRange(outer.Take(oi + 1));
                for (int k = 0; k <= h.Count; k++)
                    merged.Add(h[(hi + k) % h.Count]);
                merged.AddRange(outer.Skip(oi));
                outer = merged;
            }
            return outer;
        }

        private static bool visible(List<Point3d> outer, List<Point3d> hole, Point3d a, Point3d b)
        {
            foreach (List<Point3d> loop in new List<Point3d>[] { outer, hole })
                for (int i = 0; i < loop.Count; i++)
                {
                    Point3d c = loop[i], d = loop[(i + 1) % loop.Count];
                    if (c == a || c == b || d == a || d == b)
                        continue;
                    if (segmentsCross(a, b, c, d))
                        return false;
                }
            return true;
        }

        private static double cross(Point3d o, Point3d a, Point3d b)
        {
            return (a.Y - o.Y) * (b.Z - o.Z) - (a.Z - o.Z) * (b.Y - o.Y);
        }

        private static bool segmentsCross(Point3d a, Point3d b, Point3d c, Point3d d)
        {
            double d1 = cross(c, d, a), d2 = cross(c, d, b), d3 = cross(a, b, c), d4 = cross(a, b, d);
            return ((d1 > 0 && d2 < 0) || (d1 < 0 && d2 > 0)) && ((d3 > 0 && d4 < 0) || (d3 < 0 && d4 > 0));
        }

        /// <summary>
        /// Ear-clipping triangulation of a simple counter-clockwise polygon in y-z.
        /// </summary>
        private static List<int[]> earClip(List<Point3d> poly)
        {
            List<int[]> tris = new List<int[]>();
            List<int> idx = Enumerable.Range(0, poly.Count).ToList();
            int guard = 0;
            while (idx.Count > 3 && guard++ < 10 * poly.Count)
            {
                bool clipped = false;
                for (int i = 0; i < idx.Count; i++)
                {
                    int ip = idx[(i + idx.Count - 1) % idx.Count], ic = idx[i], inx = idx[(i + 1) % idx.Count];
                    Point3d a = poly[ip], b = poly[ic], c = poly[inx];
                    if (cross(a, b, c) <= 0)
                        continue;
                    bool inside = false;
                    foreach (int j in idx)
                    {
                        if (j == ip || j == ic || j == inx || poly[j] == a || poly[j] == b || poly[j] == c)
                            continue;
                        Point3d p = poly[j];
                        if (cross(a, b, p) >= 0 && cross(b, c, p) >= 0 && cross(c, a, p) >= 0)
                        {
                            inside = true;
                            break;
                        }
                    }
                    if (inside)
                        continue;
                    tris.Add(new int[] { ip, ic, inx });
                    idx.RemoveAt(i);
                    clipped = true;
                    break;
                }
                if (!clipped)
                    break;
            }
            if (idx.Count == 3)
                tris.Add(new int[] { idx[0], idx[1], idx[2] });
            return tris;
        }
    }
}
