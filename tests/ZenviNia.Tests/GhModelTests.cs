using System;
using System.Collections.Generic;
using System.Linq;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using Xunit;

using ZenviNia.GH.Structure;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.GSA;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.StructLists;

using static ZenviNia.Tests.GhHarness;

namespace ZenviNia.Tests
{
    /// <summary>
    /// The Grasshopper model-building components (nodes, beams, members, 2D elements, regions,
    /// lists, transform) run in the host stand-in on a model of the plug-in's own: where a licence
    /// gate stands, a component stops at the refusal with nothing allocated, and the test goes on
    /// from what the gate guards; where none stands, the component's output and the model are
    /// checked.
    /// </summary>
    public class GhModelTests : IDisposable
    {
        private readonly StructureAnalysisModel previous = pelnoVan.AnalysisModel;

        /// <summary>The plug-in gets its own model back after each test.</summary>
        public void Dispose()
        {
            pelnoVan.AnalysisModel = previous;
        }

        private static Brep Square(double size)
        {
            return Brep.CreateFromCornerPoints(new Point3d(0, 0, 0), new Point3d(size, 0, 0), new Point3d(size, size, 0), new Point3d(0, size, 0), 0.001);
        }

        [Fact]
        public void NodeComponentCreatesANodeAndFindsItAgainFromAnotherComponent()
        {
            StructureModelData data = NewModel();
            double s = SolviFen.SolviFen.mScaleFromCAD;
            fenbeViaCreateOrFindNode first = Solve(new fenbeViaCreateOrFindNode(), new GH_Point(new Point3d(3, 4, 0)), "Base");
            Assert.Empty(Errors(first));
            StructNode node = Assert.IsType<GH_Node>(Assert.Single(first.Params.Output[0].VolatileData.AllData(true))).Value;
            Assert.Same(node, data.GsaNodes[node.ID]);
            Assert.Equal(new Point3d(3 * s, 4 * s, 0), node.Position);
            Assert.Equal("Base", node.objectName);

            // A point within the default tolerance (0.0005) finds the same node.
            fenbeViaCreateOrFindNode second = Solve(new fenbeViaCreateOrFindNode(), new GH_Point(new Point3d(3.0001, 4, 0)));
            Assert.Equal(node.ID, Assert.IsType<GH_Node>(Assert.Single(second.Params.Output[0].VolatileData.AllData(true))).Value.ID);
            Assert.Equal(1, data.GsaNodes.Count);
        }

        [Fact]
        public void NodesMergeWithinToleranceAndANegativeToleranceAlwaysCreates()
        {
            StructureModelData data = NewModel();
            StructureAnalysisModel model = pelnoVan.AnalysisModel;
            StructNode a = pelnoVan.allocateNode(new Point3d(0, 0, 0), null, 1, 0.01, false, model);
            Assert.Same(a, pelnoVan.allocateNode(new Point3d(0.009, 0, 0), null, 1, 0.01, false, model));
            StructNode far = pelnoVan.allocateNode(new Point3d(0.011, 0, 0), null, 1, 0.01, false, model);
            StructNode forced = pelnoVan.allocateNode(new Point3d(0, 0, 0), null, 1, -1, false, model);
            Assert.Equal(new[] { 1, 2, 3 }, new[] { a.ID, far.ID, forced.ID });
            // Every find or create counts one more use of the node.
            Assert.Equal(2, ((GSANode)a).ReferenceCount);

            // A zero tolerance stands for 0.0005.
            StructNode b = pelnoVan.allocateNode(new Point3d(5, 0, 0), null, 1, 0, false, model);
            Assert.Same(b, pelnoVan.allocateNode(new Point3d(5.0004, 0, 0), null, 1, 0, false, model));
            Assert.NotSame(b, pelnoVan.allocateNode(new Point3d(5.0006, 0, 0), null, 1, 0, false, model));
            Assert.Equal(5, data.GsaNodes.Count);
        }

        [Fact]
        public void BeamFromALineStopsAtTheGateAndBehindItJoinsTheNodesAtTheLineEnds()
        {
            StructureModelData data = NewModel();
            data.AddNode(new GSANode(1, 0, 0, 0));
            Curve line = new LineCurve(new Point3d(0, 0, 0), new Point3d(4, 0, 0));
            AssertRefusedWithoutOutput(Solve(new fenbeViaCreateBeam(), 1, new GH_Curve(line)));
            Assert.Equal(0, data.Elements.Count);
            Assert.Equal(1, data.GsaNodes.Count);

            // Behind the gate: each end of the line is found or made a node, the start onto node
            // 1 already there, and the element joins them.
            StructNode start = pelnoVan.allocateNode(line.PointAtStart, null, 1, 0, true);
            StructNode end = pelnoVan.allocateNode(line.PointAtEnd, null, 1, 0, true);
            GSALineElem beam = new GSALineElem(data.Elements.NextIndex(1), 1, start.ID, end.ID);
            data.AddElement(beam);
            Assert.Equal(new[] { 1, 2 }, beam.NodeIndices);
            Assert.Equal(4 * SolviFen.SolviFen.mScaleFromCAD, data.GsaNodes[2].Position.X, 9);

            // With 3D drawing on, a beam whose section is not in the store still bakes, with the
            // Rhino plug-in there as in the host.
            string loadError = "";
            new ggPluginAssembly().Load(ref loadError);
            bool draw3D = StructureModel.DocOptions.optDraw3D;
            StructureModel.DocOptions.optDraw3D = true;
            try
            {
                Assert.True(new GH_Beam(beam).BakeGeometry(new Rhino.RhinoDoc(), null, out Guid id));
                Assert.Empty(data.SectionProperties);
            }
            finally
            {
                StructureModel.DocOptions.optDraw3D = draw3D;
            }
        }

        [Fact]
        public void CurveDividedIntoBeamElementsSharesANodeBetweenNeighbours()
        {
            StructureModelData data = NewModel();
            Curve line = new LineCurve(new Point3d(0, 0, 0), new Point3d(4, 0, 0));
            AssertRefusedWithoutOutput(Solve(new fenbeViaGenLineSegmentBeams(), new GH_Curve(line), new GH_Brep(Square(4)), 0.2, null, 4));
            Assert.Equal(0, data.Elements.Count);

            // Behind the gate, as generateLineSegBeams does: the curve divided into 4 gives 5
            // nodes, and each element starts at the node the one before it ends on.
            double[] ts = line.DivideByCount(4, true);
            StructNode start = pelnoVan.allocateNode(line.PointAt(ts[0]), null, 1, 0, true);
            List<GSALineElem> beams = new List<GSALineElem>();
            for (int k = 1; k < ts.Length; k++)
            {
                StructNode end = pelnoVan.allocateNode(line.PointAt(ts[k]), null, 1, 0, true);
                GSALineElem beam = new GSALineElem(data.Elements.NextIndex(1), 0, start.ID, end.ID);
                data.AddElement(beam);
                beams.Add(beam);
                start = end;
            }
            Assert.Equal(5, data.GsaNodes.Count);
            Assert.Equal(new[] { 1, 2, 3, 4 }, beams.Select(b => b.ID));
            Assert.All(beams.Skip(1).Zip(beams, (b, before) => b.NodeIndices[0] == before.NodeIndices[1]), Assert.True);
            Assert.All(beams, b => Assert.Equal(SolviFen.SolviFen.mScaleFromCAD, data.GsaNodes[b.NodeIndices[0]].Position.DistanceTo(data.GsaNodes[b.NodeIndices[1]].Position), 9));
        }

        [Fact]
        public void MemberStopsAtTheGateAndBehindItTakesItsSectionNodesAndType()
        {
            StructureModelData data = NewModel();
            data.AddNode(new GSANode(1, 0, 0, 0));
            data.AddNode(new GSANode(2, 0, 0, 3));
            AssertRefusedWithoutOutput(Solve(new fenbeViaCreateMember1d(), 7, new GH_Node((StructNode)data.GsaNodes[1]), new GH_Node((StructNode)data.GsaNodes[2])));
            Assert.Equal(0, data.Members.Count);

            // Behind the gate, as allocateMember1d does.
            StructMember1d.StructMember1dAtts memberAtts = new StructMember1d.StructMember1dAtts { mType = StructMember.MemberType.COLUMN };
            StructElem.StructCurveElemAtts beamAtts = new StructElem.StructCurveElemAtts();
            StructMember1d member = new StructMember1d(data.Members.NextIndex(1), memberAtts.mType, 7, 1, 2);
            member.setAtts(beamAtts);
            member.ApplyAttributes(memberAtts, beamAtts.mType);
            data.Members.Add(member);
            Assert.Same(member, data.Members[1]);
            Assert.Equal(7, member.Property);
            Assert.Equal(new[] { 1, 2 }, member.NodeIndices.Take(2));
            Assert.Equal(StructMember.MemberType.COLUMN, member.mMemberType);
        }

        [Fact]
        public void MeshFromASurfaceStopsAtTheGateAndBehindItTheMesherCoversTheSurface()
        {
            StructureModelData data = NewModel();
            Struct2DProp prop = new Struct2DProp(1, "Slab", "", 0.2);
            AssertRefusedWithoutOutput(Solve(new ggFEMeshBrep(), new GH_Struct2dProp(prop), new GH_Brep(Square(2)), 1.0));
            Assert.Equal(0, data.Elements.Count);
            Assert.Equal(0, data.GsaNodes.Count);

            // Behind the gate, as MeshFacetedBrep meshes: the mesh covers the 2 by 2 square, and a
            // point to include becomes a vertex, the triangle holding it split in three.
            string message = "";
            Point3d include = new Point3d(0.7, 1.1, 0);
            Mesh mesh = FacetedMesher.meshBrep(Square(2), new List<Point3d> { include }, 1.0, new FacetedMesher.MeshOptions(0.001) { setToForceRefine = 0.1, angleTolerance = Math.PI / 180, allowVertexInsertion = true, erroneousMesh = true }, ref message);
            Assert.NotNull(mesh);
            Assert.Contains(Enumerable.Range(0, mesh.Vertices.Count), i => ((Point3d)mesh.Vertices[i]).DistanceTo(include) < 1e-6);
            Assert.All(Enumerable.Range(0, mesh.Faces.Count), i => Assert.True(mesh.Faces[i].IsTriangle));
            Assert.Equal(4.0, Enumerable.Range(0, mesh.Faces.Count).Sum(i => FaceArea(mesh, i)), 6);
            Assert.All(Enumerable.Range(0, mesh.Vertices.Count), i => Assert.Equal(0.0, mesh.Vertices[i].Z, 9));
        }

        private static double FaceArea(Mesh mesh, int i)
        {
            MeshFace f = mesh.Faces[i];
            Point3d a = mesh.Vertices[f.A], b = mesh.Vertices[f.B], c = mesh.Vertices[f.C], d = mesh.Vertices[f.D];
            double area = Vector3d.CrossProduct(b - a, c - a).Length / 2;
            if (f.IsQuad)
                area += Vector3d.CrossProduct(c - a, d - a).Length / 2;
            return area;
        }

        [Fact]
        public void MeshFaceBecomesA2dElementOnSharedNodes()
        {
            StructureModelData data = NewModel();
            Mesh mesh = new Mesh();
            mesh.Vertices.Add(0, 0, 0);
            mesh.Vertices.Add(2, 0, 0);
            mesh.Vertices.Add(2, 2, 0);
            mesh.Vertices.Add(0, 2, 0);
            mesh.Vertices.Add(3, 1, 0);
            mesh.Vertices.Add(2, 0.0001, 0);
            mesh.Faces.AddFace(0, 1, 2, 3);
            mesh.Faces.AddFace(5, 4, 2);
            ggFEConvMesh component = Solve(new ggFEConvMesh(), new GH_Struct2dProp(new Struct2DProp(1, "Slab", "", 0.2)), new GH_Mesh(mesh));
            AssertRefusedWithoutOutput(component);
            Assert.Equal(0, data.GsaNodes.Count);

            // Behind the gate, as MeshGenFE and allocateFE do: vertices within the coincidence
            // tolerance share one node, a quad face makes a 4-noded element and a triangle a
            // 3-noded one, on the face's nodes in its order.
            int lowId = 1;
            int[] ns = Enumerable.Range(0, mesh.Vertices.Count)
                .Select(i => data.FindOrCreateNodeWithTolerance(new Point3d(mesh.Vertices[i]), ref lowId, 0.001, out bool created).ID).ToArray();
            Assert.Equal(ns[1], ns[5]);
            MeshFace quad = mesh.Faces[0], tri = mesh.Faces[1];
            GSA2dElem q = new Quad4Elem(data.Elements.NextIndex(1), 1, new[] { ns[quad.A], ns[quad.B], ns[quad.C], ns[quad.D] });
            data.AddElement(q);
            GSA2dElem t = new GSATri3(data.Elements.NextIndex(1), 1, new[] { ns[tri.A], ns[tri.B], ns[tri.C] });
            data.AddElement(t);
            Assert.Equal(5, data.GsaNodes.Count);
            Assert.Equal(new[] { 1, 2, 3, 4 }, q.NodeIndices);
            Assert.Equal(new[] { 2, 5, 3 }, t.NodeIndices);
            Assert.Equal(new[] { ELEMTYPE.QUAD4, ELEMTYPE.TRI3 }, new[] { q.mElemType, t.mElemType });
        }

        [Fact]
        public void RegionFromABrepStopsAtTheGateAndBehindItIsBuiltFromTheFaceEdges()
        {
            StructureModelData data = NewModel();
            // The attributes component (no gate) reads its switches as the region's options.
            ggRegionAtts atts = Solve(new ggRegionAtts(), 0.5, "Slab", null, null, null, null, true, false, true);
            RegionAttributes regionAtts = Assert.IsType<GH_RegionAtts>(Assert.Single(atts.Params.Output[0].VolatileData.AllData(true))).Value;
            Assert.Equal(new object[] { "Slab", MESHGENOFFSET.YES, MESHGENMEMB.NO, MESHGENSS.YES }, new object[] { regionAtts.mName, regionAtts.mOffset, regionAtts.mMemb, regionAtts.mSoilSpring });
            Assert.Equal(0.5 * SolviFen.SolviFen.mScaleFromCAD, regionAtts.mElementSize, 9);
            AssertRefusedWithoutOutput(Solve(new ggCreateRegionFromBrep(), new GH_Brep(Square(2)), new GH_RegionAtts(regionAtts), (int)AREATYPE.TWO_WAY, 3));
            Assert.Equal(0, data.Entries.Count);

            // Behind the gate: GsaRegion.FromBrep, as allocateRegion calls it.
            List<int> areas = new List<int>();
            StructArea.StructAreaAtts areaAtts = new StructArea.StructAreaAtts { mfThickness = 0.25 };
            GsaRegion region = GsaRegion.FromBrep(Square(2), regionAtts, areaAtts, AREATYPE.TWO_WAY, 3, StructObj.STATUS.ACTIVE, pelnoVan.AnalysisModel, 0.001, areas);
            Assert.Same(region, data.Entries[region.ID]);
            Assert.Same(regionAtts, region.Attributes);
            Assert.Equal(4, data.GsaNodes.Count);
            Assert.Equal(4, data.Lines.Count);
            GsaArea area = Assert.IsType<GsaArea>(data.Items[Assert.Single(areas)]);
            Assert.Equal(AREATYPE.TWO_WAY, area.AreaType);
            Assert.Equal(0.25, area.Thickness);
            Assert.Equal(data.Lines.Select(l => l.ID), Assert.Single(area.mLoops).mNodes.OrderBy(id => id));
        }

        [Fact]
        public void ListOfNodesStopsAtTheGateAndBehindItIsDefinedByTheirIds()
        {
            StructureModelData data = NewModel();
            foreach (int id in new[] { 3, 1, 2, 7 })
                data.AddNode(new GSANode(id, id, 0, 0));
            object[] nodes = new[] { 3, 1, 2, 7 }.Select(id => (object)new GH_Node((StructNode)data.GsaNodes[id])).ToArray();
            ggCreateList component = Solve(new ggCreateList(), nodes, "Supports");
            Assert.Contains(Errors(component), m => m.Contains(Refusal));
            Assert.Equal(0, data.ListStore.Count);

            // Behind the gate: the ids, sorted, are the definition of a node list that expands
            // back to them.
            StructList list = new StructList(data.ListStore.NextIndex(1), "Supports", StructListType.NODE, string.Join(" ", new[] { 1, 2, 3, 7 }), pelnoVan.AnalysisModel);
            data.ListStore.Add(list);
            Assert.Equal(new[] { 1, 2, 3, 7 }, list.getIDs(data.ListStore));
            Assert.Equal("1 to 3 7", StructList.definitionFromIds(list.Definition));
        }

        [Fact]
        public void TransformStopsAtTheGateAndBehindItMovesANodeInDocumentUnits()
        {
            StructureModelData data = NewModel();
            data.AddNode(new GSANode(1, 1, 0, 0));
            data.AddNode(new GSANode(2, 5, 0, 0));
            Transform move = Transform.Translation(0, 0, 3);
            AssertRefusedWithoutOutput(Solve(new ggTransformStructure(), new GH_Transform(move), new GH_Node((StructNode)data.GsaNodes[1])));
            Assert.Equal(2, data.GsaNodes.Count);

            // Behind the gate, as TransformNode does: the node is taken into document units,
            // moved there and brought back, and a node is found or made at the new place; a move
            // onto node 2 finds node 2.
            Point3d pt = data.GsaNodes[1].Position;
            pt.Transform(SolviFen.SolviFen.mXformToCAD);
            pt.Transform(move);
            pt.Transform(SolviFen.SolviFen.mXformFromCAD);
            StructNode moved = pelnoVan.allocateNode(pt, null, 1, 0.001, false);
            Assert.Equal(new Point3d(1, 0, 3 * SolviFen.SolviFen.mScaleFromCAD), moved.Position);
            Assert.Equal(3, moved.ID);
            Point3d onto = data.GsaNodes[1].Position + new Vector3d(4, 0, 0);
            Assert.Equal(2, pelnoVan.allocateNode(onto, null, 1, 0.001, false).ID);
        }
    }
}
