using System;
using System.Collections.Generic;
using Rhino.Geometry;
using ZenviNia.Structure.Elements;

namespace ZenviNia.Structure.StructLoads
{
    /// <summary>
    /// Turns area loads on a grid of beams into node loads by tributary area. The beams, seen in
    /// the structure reference plane, bound closed panels; a panel with no more than the given
    /// number of corners is shared among its corner nodes, each node taking the quadrilateral
    /// formed by itself, the midpoints of its two panel edges and the panel centre. Edges that
    /// bound no such panel are perimeter and carry nothing. The load intensity at a point is the
    /// height, in the loading reference plane, of the load breps above the point at the same plane
    /// coordinates.
    /// </summary>
    internal class TribAreaCalculator
    {
        private readonly List<IStructBeam> beams;
        private readonly StructureAnalysisModel model;
        private readonly int maxNodes;
        /// <summary>
        /// Option the caller switches off. Its meaning is not shown by the callers, and the
        /// calculation does not read it.
        /// </summary>
        internal bool dqm = true;

        /// <summary>
        /// The three flags are accepted as the caller passes them; their meaning is not shown by
        /// the callers and the calculation does not read them.
        /// </summary>
        internal TribAreaCalculator(List<IStructBeam> elements, StructureAnalysisModel analysisModel, bool flag1, bool flag2, bool flag3, int maxPanelNodes)
        {
            beams = elements ?? new List<IStructBeam>();
            model = analysisModel;
            maxNodes = maxPanelNodes;
        }

        /// <summary>Part of a panel that one corner node carries.</summary>
        private class Piece
        {
            internal int Node, NextNode, PrevNode;
            internal Point3d NextMid, Centre, PrevMid;
        }

        /// <summary>Triangle of a load mesh in loading-plane coordinates.</summary>
        private struct LoadTriangle
        {
            internal Point3d A, B, C;
        }

        /// <summary>
        /// Computes the node loads, one StructLoadNode per node, case and non-zero global
        /// component. Intensities are multiplied by SIscale. The load acts along optLoadDir when it
        /// is valid, else along the structure plane's normal (so the sign of the intensity gives the
        /// sense). With projectedAreas each area is projected onto the plane normal to the load
        /// direction. tribAreaPerims and areas are filled by node id (index 0 unused): the outline of
        /// each node's tributary area, in model coordinates, and its size.
        /// </summary>
        internal List<StructLoadNode> ComputeNodeLoads(List<Brep> loadings, List<StructLoadCase> cases, Plane structureReference, Plane loadReference, Vector3d optLoadDir, bool projectedAreas, double SIscale, List<Curve> tribAreaPerims, List<double> areas)
        {
            List<StructLoadNode> loads = new List<StructLoadNode>();
            // The planes are given in document units; the model works in its own units.
            Plane structurePlane = structureReference;
            structurePlane.Transform(ZenviNia.SolviFen.SolviFen.mXformFromCAD);
            double toCad = ZenviNia.SolviFen.SolviFen.mScaleToCAD;
            Vector3d direction = optLoadDir.IsValid && !optLoadDir.IsZero ? optLoadDir : structurePlane.ZAxis;
            direction.Unitize();
            List<LoadTriangle> triangles = LoadTriangles(loadings, loadReference);

            Dictionary<int, Point3d> points = new Dictionary<int, Point3d>();
            Dictionary<int, List<int>> neighbours = new Dictionary<int, List<int>>();
            foreach (IStructBeam beam in beams)
            {
                if (beam == null || beam.NodeA == beam.NodeB)
                    continue;
                if (!AddNode(beam.NodeA, points) || !AddNode(beam.NodeB, points))
                    continue;
                Connect(beam.NodeA, beam.NodeB, neighbours);
                Connect(beam.NodeB, beam.NodeA, neighbours);
            }
            Dictionary<int, Point2d> local = new Dictionary<int, Point2d>();
            foreach (KeyValuePair<int, Point3d> p in points)
            {
                Point3d l;
                structurePlane.RemapToPlaneSpace(p.Value, out l);
                local[p.Key] = new Point2d(l.X, l.Y);
            }
            // Neighbours in anticlockwise order around each node.
            foreach (KeyValuePair<int, List<int>> n in neighbours)
            {
                Point2d o = local[n.Key];
                n.Value.Sort((a, b) => Math.Atan2(local[a].Y - o.Y, local[a].X - o.X).CompareTo(Math.Atan2(local[b].Y - o.Y, local[b].X - o.X)));
            }

            Dictionary<int, List<Piece>> pieces = new Dictionary<int, List<Piece>>();
            foreach (List<int> panel in Panels(neighbours, local))
            {
                Point3d centre = Point3d.Origin;
                foreach (int id in panel)
                    centre += points[id];
                centre /= panel.Count;
                for (int i = 0; i < panel.Count; i++)
                {
                    int node = panel[i], next = panel[(i + 1) % panel.Count], prev = panel[(i + panel.Count - 1) % panel.Count];
                    Piece piece = new Piece() { Node = node, NextNode = next, PrevNode = prev, NextMid = 0.5 * (points[node] + points[next]), Centre = centre, PrevMid = 0.5 * (points[node] + points[prev]) };
                    List<Piece> list;
                    if (!pieces.TryGetValue(node, out list))
                        pieces[node] = list = new List<Piece>();
                    list.Add(piece);
                }
            }

            int highest = 0;
            foreach (int id in pieces.Keys)
                highest = Math.Max(highest, id);
            while (tribAreaPerims.Count <= highest)
                tribAreaPerims.Add(null);
            while (areas.Count <= highest)
                areas.Add(0);
            foreach (KeyValuePair<int, List<Piece>> entry in pieces)
            {
                double nodeArea = 0;
                Vector3d force = Vector3d.Zero;
                foreach (Piece piece in entry.Value)
                {
                    Point3d[] corners = new Point3d[] { points[piece.Node], piece.NextMid, piece.Centre, piece.PrevMid };
                    Vector3d areaVector = AreaVector(corners);
                    double area = projectedAreas ? Math.Abs(areaVector * direction) : areaVector.Length;
                    Point3d middle = 0.25 * (corners[0] + corners[1] + corners[2] + corners[3]);
                    Point3d l;
                    structurePlane.RemapToPlaneSpace(middle, out l);
                    double intensity = Intensity(triangles, l.X * toCad, l.Y * toCad);
                    nodeArea += area;
                    force += direction * (intensity * area * SIscale);
                }
                areas[entry.Key] = nodeArea;
                tribAreaPerims[entry.Key] = Outline(points[entry.Key], entry.Value);
                foreach (StructLoadCase loadCase in cases)
                {
                    AddLoad(loads, entry.Key, loadCase, DIRECTION.X, force.X);
                    AddLoad(loads, entry.Key, loadCase, DIRECTION.Y, force.Y);
                    AddLoad(loads, entry.Key, loadCase, DIRECTION.Z, force.Z);
                }
            }
            return loads;
        }

        private bool AddNode(int id, Dictionary<int, Point3d> points)
        {
            if (points.ContainsKey(id))
                return true;
            StructNode node = model.Analysis.GsaNodes[id];
            if (node == null)
                return false;
            points[id] = node.Point;
            return true;
        }

        private static void Connect(int from, int to, Dictionary<int, List<int>> neighbours)
        {
            List<int> list;
            if (!neighbours.TryGetValue(from, out list))
                neighbours[from] = list = new List<int>();
            if (!list.Contains(to))
                list.Add(to);
        }

        /// <summary>
        /// The closed panels of the plane graph: each is walked anticlockwise by always turning to
        /// the next neighbour clockwise from where it came. Outer boundaries (clockwise, negative
        /// area) and panels with more corners than allowed are left out.
        /// </summary>
        private List<List<int>> Panels(Dictionary<int, List<int>> neighbours, Dictionary<int, Point2d> local)
        {
            List<List<int>> panels = new List<List<int>>();
            HashSet<long> walked = new HashSet<long>();
            foreach (KeyValuePair<int, List<int>> start in neighbours)
            {
                foreach (int second in start.Value)
                {
                    if (walked.Contains(Key(start.Key, second)))
                        continue;
                    List<int> panel = new List<int>();
                    int a = start.Key, b = second;
                    int limit = 4 * local.Count + 4;
                    while (!walked.Contains(Key(a, b)) && limit-- > 0)
                    {
                        walked.Add(Key(a, b));
                        panel.Add(a);
                        List<int> around = neighbours[b];
                        int index = around.IndexOf(a);
                        int c = around[(index + around.Count - 1) % around.Count];
                        a = b;
                        b = c;
                    }
                    if (panel.Count < 3 || panel.Count > maxNodes || a != start.Key || b != second)
                        continue;
                    double twiceArea = 0;
                    for (int i = 0; i < panel.Count; i++)
                    {
                        Point2d p = local[panel[i]], q = local[panel[(i + 1) % panel.Count]];
                        twiceArea += p.X * q.Y - q.X * p.Y;
                    }
                    if (twiceArea > 1e-12)
                        panels.Add(panel);
                }
            }
            return panels;
        }

        private static long Key(int from, int to)
        {
            return ((long)from << 32) | (uint)to;
        }

        /// <summary>Vector area of a polygon: its length is the area, its direction the normal.</summary>
        private static Vector3d AreaVector(Point3d[] corners)
        {
            Vector3d sum = Vector3d.Zero;
            for (int i = 0; i < corners.Length; i++)
                sum += Vector3d.CrossProduct(new Vector3d(corners[i]), new Vector3d(corners[(i + 1) % corners.Length]));
            return 0.5 * sum;
        }

        private static void AddLoad(List<StructLoadNode> loads, int node, StructLoadCase loadCase, DIRECTION dir, double value)
        {
            if (loadCase == null || Math.Abs(value) < 1e-9)
                return;
            loads.Add(new StructLoadNode(node.ToString(), loadCase.objectId, 0, dir, value));
        }

        /// <summary>
        /// The load breps meshed and expressed in loading-plane coordinates, as triangles.
        /// </summary>
        private static List<LoadTriangle> LoadTriangles(List<Brep> loadings, Plane loadReference)
        {
            List<LoadTriangle> triangles = new List<LoadTriangle>();
            if (loadings == null)
                return triangles;
            foreach (Brep brep in loadings)
            {
                if (brep == null)
                    continue;
                Mesh[] meshes = Mesh.CreateFromBrep(brep, MeshingParameters.Default);
                if (meshes == null)
                    continue;
                foreach (Mesh mesh in meshes)
                {
                    for (int f = 0; f < mesh.Faces.Count; f++)
                    {
                        MeshFace face = mesh.Faces[f];
                        Point3d a = Local(loadReference, mesh.Vertices[face.A]), b = Local(loadReference, mesh.Vertices[face.B]), c = Local(loadReference, mesh.Vertices[face.C]);
                        triangles.Add(new LoadTriangle() { A = a, B = b, C = c });
                        if (face.IsQuad)
                            triangles.Add(new LoadTriangle() { A = a, B = c, C = Local(loadReference, mesh.Vertices[face.D]) });
                    }
                }
            }
            return triangles;
        }

        private static Point3d Local(Plane plane, Point3d point)
        {
            Point3d l;
            plane.RemapToPlaneSpace(point, out l);
            return l;
        }

        /// <summary>
        /// Height of the first load triangle found above (x, y); 0 where there is none.
        /// </summary>
        private static double Intensity(List<LoadTriangle> triangles, double x, double y)
        {
            foreach (LoadTriangle t in triangles)
            {
                double d = (t.B.Y - t.C.Y) * (t.A.X - t.C.X) + (t.C.X - t.B.X) * (t.A.Y - t.C.Y);
                if (Math.Abs(d) < 1e-15)
                    continue;
                double u = ((t.B.Y - t.C.Y) * (x - t.C.X) + (t.C.X - t.B.X) * (y - t.C.Y)) / d;
                double v = ((t.C.Y - t.A.Y) * (x - t.C.X) + (t.A.X - t.C.X) * (y - t.C.Y)) / d;
                double w = 1 - u - v;
                const double eps = -1e-9;
                if (u >= eps && v >= eps && w >= eps)
                    return u * t.A.Z + v * t.B.Z + w * t.C.Z;
            }
            return 0;
        }

        /// <summary>
        /// Outline of a node's tributary area: its pieces joined around the node, a closed ring of
        /// edge midpoints and panel centres for an inner node, or starting and ending at the node
        /// on the perimeter. Where the pieces form more than one chain, the first is outlined.
        /// </summary>
        private static Curve Outline(Point3d node, List<Piece> nodePieces)
        {
            // A piece's previous edge is the next piece's next edge, going anticlockwise.
            Dictionary<int, Piece> byNextNode = new Dictionary<int, Piece>();
            foreach (Piece p in nodePieces)
                byNextNode[p.NextNode] = p;
            Piece first = nodePieces[0];
            Dictionary<int, Piece> byPrevNode = new Dictionary<int, Piece>();
            foreach (Piece p in nodePieces)
                byPrevNode[p.PrevNode] = p;
            // Go back to the start of an open chain.
            int guard = nodePieces.Count;
            while (byPrevNode.ContainsKey(first.NextNode) && byPrevNode[first.NextNode] != nodePieces[0] && guard-- > 0)
                first = byPrevNode[first.NextNode];
            bool closed = byPrevNode.ContainsKey(first.NextNode);
            List<Point3d> outline = new List<Point3d>();
            if (!closed)
                outline.Add(node);
            Piece current = first;
            guard = nodePieces.Count;
            while (current != null && guard-- > 0)
            {
                outline.Add(current.NextMid);
                outline.Add(current.Centre);
                Piece following;
                if (!byNextNode.TryGetValue(current.PrevNode, out following) || following == first)
                {
                    outline.Add(current.PrevMid);
                    break;
                }
                current = following;
            }
            if (closed)
                outline[outline.Count - 1] = outline[0];
            else
                outline.Add(node);
            return new PolylineCurve(outline);
        }
    }
}
