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
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.StructLoads;

using static ZenviNia.Tests.GhHarness;

namespace ZenviNia.Tests
{
    /// <summary>
    /// The Grasshopper load, load case, analysis task, form-finding and bridge components run in
    /// the host stand-in on a small model of the plug-in's own: where a licence gate stands, a
    /// component stops at the refusal with nothing allocated, and the test goes on from what the
    /// gate guards; where none stands, the component's output and the model are checked.
    /// </summary>
    public class GhLoadTests : IDisposable
    {
        private readonly StructureAnalysisModel previous = pelnoVan.AnalysisModel;

        /// <summary>The plug-in gets its own model back after each test.</summary>
        public void Dispose()
        {
            pelnoVan.AnalysisModel = previous;
        }

        /// <summary>
        /// A fresh model for the plug-in: nodes 1 to 4 at the corners of a 4 by 3 rectangle, beam
        /// 1 from node 1 to 2, quad 2 over the four nodes, load case 1, element list 1, grid plane
        /// 1 and stage 1.
        /// </summary>
        private static StructureModelData RectangleModel()
        {
            StructureModelData data = NewModel();
            data.AddNode(new GSANode(1, 0, 0, 0));
            data.AddNode(new GSANode(2, 4, 0, 0));
            data.AddNode(new GSANode(3, 4, 3, 0));
            data.AddNode(new GSANode(4, 0, 3, 0));
            data.AddElement(new GSALineElem(1, 1, 1, 2));
            data.AddElement(new Quad4Elem(2, 1, new[] { 1, 2, 3, 4 }));
            data.LoadCases.Add(new StructLoadCase(1, "Dead", StructLoadCase.TYPE.DEAD, false));
            data.ListStore.Add(new StructList(1, "Beams", StructListType.ELEMENT, "1"));
            data.GridPlanes.Add(new StructGridPlane(1, "Level 0", 0, 0));
            data.Stages.Add(new StructStage(1, "Stage 1"));
            return data;
        }

        private static GH_LoadCase Case(StructureModelData data)
        {
            return new GH_LoadCase(data.LoadCases[1]);
        }

        [Fact]
        public void NodeLoadStopsAtTheGateAndTheGateGuardsOneLoadPerComponent()
        {
            StructureModelData data = RectangleModel();
            GH_Node node = new GH_Node((StructNode)data.GsaNodes[3]);
            // A force of 5 kN down and a moment about X, in kN.
            fenbeViaLoadNode component = Solve(new fenbeViaLoadNode(), Case(data), node, new GH_Vector(new Vector3d(0, 0, -5)), new GH_Vector(new Vector3d(2, 0, 0)), null, (int)Units.Force.kN);
            AssertRefused(component);
            Assert.Equal(0, data.Loads.Count);

            // Behind the gate: each non-zero component of the force and of the moment becomes a
            // node load on its own axis, numbered on from the free ids.
            StructLoadNode force = new StructLoadNode("3", 1, 0, DIRECTION.Z, -5000) { objectId = data.Loads.NextIndex(1) };
            data.Loads.Add(force);
            StructLoadNode moment = new StructLoadNode("3", 1, 0, DIRECTION.XX, 2000) { objectId = data.Loads.NextIndex(force.objectId) };
            data.Loads.Add(moment);
            Assert.Equal(new[] { 1, 2 }, new[] { force.objectId, moment.objectId });
        }

        [Fact]
        public void BeamUdlAndPointLoadStopAtTheGate()
        {
            StructureModelData data = RectangleModel();
            GH_Beam beam = new GH_Beam((GSALineElem)data.Elements[1]);
            AssertRefused(Solve(new ggLoadBeamUDL(), Case(data), beam, -2.5));
            AssertRefused(Solve(new fenbeViaLoadBeamPoint(), Case(data), new GH_List(data.ListStore[1]), 0.5, -10.0));
            Assert.Equal(0, data.Loads.Count);
        }

        [Fact]
        public void GridPointLoadIsScaledByItsForceUnit()
        {
            StructureModelData data = RectangleModel();
            // -2 MN on grid plane 1, axis and axis reference at their defaults.
            fenbeViaLoadGridPoint component = Solve(new fenbeViaLoadGridPoint(), new GH_StructGridPlane(data.GridPlanes[1]), new GH_Point(new Point3d(1, 1, 0)), -2.0, null, null, Case(data), null, (int)Units.Force.MN);

            Assert.Empty(Errors(component));
            Assert.Equal(-2e6, Assert.IsType<StructLoadGridPoint>(Output<GH_StructLoad>(component, 0).Value).loadValue, 6);

            // A kip is a force, not a kip per foot.
            component = Solve(new fenbeViaLoadGridPoint(), new GH_StructGridPlane(data.GridPlanes[1]), new GH_Point(new Point3d(1, 1, 0)), -2.0, null, null, Case(data), null, (int)Units.Force.kip);
            Assert.Equal(-2 * 4448.2216152605, Assert.IsType<StructLoadGridPoint>(Output<GH_StructLoad>(component, 0).Value).loadValue, 6);
        }

        [Fact]
        public void FaceLoadOnAQuadGoesIntoTheModelAndIsReleasedWithTheComponent()
        {
            StructureModelData data = RectangleModel();
            GH_FiniteElem quad = new GH_FiniteElem((IStructFiniteElement)data.Elements[2]);
            // 5 kN/m2 along Z in the element's local axes (-1).
            ggLoad2dFace component = Solve(new ggLoad2dFace(), Case(data), quad, 5.0, (int)CARTAXIS.Z, -1);

            Assert.Empty(Errors(component));
            StructLoad2DFace load = Assert.IsType<StructLoad2DFace>(Output<GH_StructLoad>(component, 0).Value);
            Assert.Same(load, data.Loads[load.ID]);
            Assert.Equal("2", load.listText);
            Assert.Equal(1, load.caseId);
            Assert.Equal(AxisReference.LOCAL, load.mAxisRef);
            Assert.Equal(DIRECTION.Z, load.mDir);
            Assert.Equal(5000, load.loadValue, 6);

            // Solving again first releases the load made before.
            component.ExpireSolution(true);
            Assert.Equal(1, data.Loads.Count);
            component.ClearData();
            Assert.Equal(0, data.Loads.Count);
        }

        [Theory]
        [InlineData(true, AxisReference.LOCAL)]
        [InlineData(false, AxisReference.GLOBAL)]
        public void FaceLoadLocalAxisFlagGivesTheLocalAxisReference(bool local, AxisReference expected)
        {
            StructureModelData data = RectangleModel();
            GH_List list = new GH_List(new StructList(2, "Quads", StructListType.ELEMENT, "2"));
            data.ListStore.Add(list.Value as StructList);
            // The older face load takes a local-axis flag in place of the axis number.
            ggLoad2dFaceSS2_OBSOLETE component = Solve(new ggLoad2dFaceSS2_OBSOLETE(), Case(data), list, -1.5, (int)CARTAXIS.X, false, local);

            StructLoad2DFace load = Assert.IsType<StructLoad2DFace>(Output<GH_StructLoad>(component, 0).Value);
            Assert.Equal(expected, load.mAxisRef);
            Assert.Equal(DIRECTION.X, load.mDir);
        }

        [Fact]
        public void FaceLoadAxisNumberPicksAUserAxis()
        {
            StructureModelData data = RectangleModel();
            GH_FiniteElem quad = new GH_FiniteElem((IStructFiniteElement)data.Elements[2]);
            StructLoad2DFace global = Assert.IsType<StructLoad2DFace>(Output<GH_StructLoad>(Solve(new ggLoad2dFace(), Case(data), quad, 1.0, (int)CARTAXIS.Y, 0), 0).Value);
            StructLoad2DFace user = Assert.IsType<StructLoad2DFace>(Output<GH_StructLoad>(Solve(new ggLoad2dFace(), Case(data), quad, 1.0, (int)CARTAXIS.Y, 3), 0).Value);
            Assert.Equal(AxisReference.GLOBAL, global.mAxisRef);
            Assert.Equal(AxisReference.AXIS, user.mAxisRef);
            Assert.Equal(3, user.AxisIndex);
        }

        [Fact]
        public void GridAreaLoadIsMadeOnTheGridAndDecomposedBackInItsUnits()
        {
            StructureModelData data = RectangleModel();
            StructPolyLine outline = new StructPolyLine(1, "Bay", new Polyline(new[] { new Point3d(0, 0, 0), new Point3d(4, 0, 0), new Point3d(4, 3, 0), new Point3d(0, 0, 0) }));
            data.PolyLines.Add(outline);
            // Grid, polyline, pressure, axis Z, axis reference left at its default, load case.
            fenbeViaLoadGridArea component = Solve(new fenbeViaLoadGridArea(), new GH_StructGridPlane(data.GridPlanes[1]), new GH_SPolyline(outline), -2.0, null, null, Case(data), null, (int)Units.Stress.kN_m2);

            Assert.Empty(Errors(component));
            StructLoadGridArea load = Assert.IsType<StructLoadGridArea>(Output<GH_StructLoad>(component, 0).Value);
            Assert.Same(load, data.Loads[load.ID]);
            Assert.Equal(1, load.GridPlaneIndex);
            Assert.Equal(1, load.PolyLineIndex);
            Assert.Equal(AxisReference.GLOBAL, load.mAxisRef);
            Assert.Equal(DIRECTION.Z, load.mDir);
            Assert.Equal(-2000, load.loadValue, 6);

            fenbeViaDecomposeGridAreaLoad decompose = Solve(new fenbeViaDecomposeGridAreaLoad(), new GH_StructLoad(load), (int)Units.Stress.kN_m2);
            Assert.Empty(Errors(decompose));
            Assert.Equal(-2, Convert.ToDouble(((IGH_Goo)decompose.Params.Output[2].VolatileData.AllData(true).Single()).ScriptVariable()), 6);
            Assert.Same(data.LoadCases[1], Output<GH_LoadCase>(decompose, 5).Value);
        }

        /// <summary>
        /// Two 4 by 3 bays side by side, bounded by beams: each bay is shared among its corner
        /// nodes, so a node on the middle line carries two quarters and a corner node one.
        /// </summary>
        [Fact]
        public void TributaryAreasAreSplitOverTheBeamsBetweenTheNodes()
        {
            StructureModelData data = RectangleModel();
            data.AddNode(new GSANode(5, 8, 0, 0));
            data.AddNode(new GSANode(6, 8, 3, 0));
            int[][] ends = { new[] { 1, 2 }, new[] { 2, 3 }, new[] { 3, 4 }, new[] { 4, 1 }, new[] { 2, 5 }, new[] { 5, 6 }, new[] { 6, 3 } };
            List<IStructBeam> beams = new List<IStructBeam>();
            for (int i = 0; i < ends.Length; i++)
            {
                GSALineElem beam = new GSALineElem(10 + i, 1, ends[i][0], ends[i][1]);
                data.AddElement(beam);
                beams.Add(beam);
            }
            // A flat load surface 2 above the loading plane: an intensity of 2 everywhere.
            Brep loading = Brep.CreateFromCornerPoints(new Point3d(-1, -1, 2), new Point3d(9, -1, 2), new Point3d(9, 4, 2), new Point3d(-1, 4, 2), 0.001);

            // The component stops at its gate.
            ggLoadGridTribAreaNode component = Solve(new ggLoadGridTribAreaNode(), new object[] { Case(data) }, beams.Select(b => (object)new GH_Beam(b)).ToArray(), null, new object[] { new GH_Brep(loading) });
            AssertRefused(component);
            Assert.Equal(0, data.Loads.Count);

            // Behind the gate.
            List<double> areas = new List<double>();
            List<Curve> outlines = new List<Curve>();
            TribAreaCalculator calculator = new TribAreaCalculator(beams, pelnoVan.AnalysisModel, false, true, true, int.MaxValue) { dqm = false };
            List<StructLoadNode> loads = calculator.ComputeNodeLoads(new List<Brep> { loading }, new List<StructLoadCase> { data.LoadCases[1] }, Plane.WorldXY, Plane.WorldXY, Vector3d.Unset, false, 1, outlines, areas);

            Assert.Equal(new[] { 3.0, 6, 3, 3, 3, 6 }, new[] { 1, 2, 4, 5, 6, 3 }.Select(n => Math.Round(areas[n], 6)));
            Dictionary<string, double> byNode = loads.ToDictionary(l => l.listText, l => l.loadValue);
            Assert.Equal(6, byNode.Count);
            Assert.Equal(2 * 24, Math.Abs(byNode.Values.Sum()), 6);
            Assert.Equal(2 * byNode["1"], byNode["2"], 6);
            Assert.All(loads, l => Assert.Equal(DIRECTION.Z, l.Direction));
        }

        [Fact]
        public void GravityLoadTakesTheListAndTheFactors()
        {
            StructureModelData data = RectangleModel();
            ggLoadGravity component = Solve(new ggLoadGravity(), Case(data), new GH_List(data.ListStore[1]), 0.0, 0.0, -1.0);

            Assert.Empty(Errors(component));
            StructLoadGravity load = Assert.IsType<StructLoadGravity>(Output<GH_StructLoad>(component, 0).Value);
            Assert.Same(load, data.Loads[load.ID]);
            Assert.Contains("Beams", load.listText);
            Assert.Equal(1, load.caseId);
            Assert.Equal(new Vector3d(0, 0, -1), load.GravityVector);
        }

        [Fact]
        public void LoadCaseAndCombinationStopAtTheGate()
        {
            StructureModelData data = RectangleModel();
            ggLoadCase loadCase = Solve(new ggLoadCase(), "Wind", 4, null, true);
            AssertRefused(loadCase);
            Assert.Null(data.LoadCases[4]);

            GH_LoadCase dead = Case(data);
            ggLoadCombination combination = Solve(new ggLoadCombination(), "ULS", 1, new object[] { dead, new GH_LoadCase(new StructLoadCase(2, "Live", StructLoadCase.TYPE.IMPOSED, false)) }, new object[] { 1.35, 1.5 });
            AssertRefused(combination);
            Assert.Equal(0, data.LoadCombinations.Count);
        }

        /// <summary>
        /// The combination component writes one term per case: the factor (left out when it is
        /// 1), "A" and the case id, the terms after the first opening with " +" or the factor's
        /// own minus sign. Behind the gate that text gives back the cases and factors.
        /// </summary>
        [Fact]
        public void CombinationFromCasesAndFactorsGivesThemBack()
        {
            StructureModelData data = RectangleModel();
            data.LoadCases.Add(new StructLoadCase(2, "Live", StructLoadCase.TYPE.IMPOSED, false));
            data.LoadCases.Add(new StructLoadCase(3, "Wind", StructLoadCase.TYPE.WIND, false));
            StructLoadCaseCombination combination = new StructLoadCaseCombination(data.LoadCombinations.NextIndex(Math.Max(1, 0)), "ULS", "1.5A1 +A2 -2A3");
            data.LoadCombinations.Add(combination);

            List<Tuple<double, StructLoadCase>> cases = combination.Cases();
            Assert.Equal(new[] { 1.5, 1, -2 }, cases.Select(c => c.Item1));
            Assert.Equal(new[] { 1, 2, 3 }, cases.Select(c => c.Item2.ID));
            Assert.Equal(1, combination.ID);
        }

        [Fact]
        public void StaticModalAndPDeltaTasksAreBuiltFromTheInputsBeforeTheGate()
        {
            StructureModelData data = RectangleModel();
            GH_StructStage stage = new GH_StructStage(data.Stages[1]);

            ggAnalysisStatic statics = Solve(new ggAnalysisStatic(), "Static", 2, stage);
            AssertRefused(statics);
            StructTaskGss staticTask = Assert.IsType<StructTaskGss>(Output<GH_AnalysisTask>(statics, 0).Value);
            Assert.Equal(SOLUTION.STATIC, staticTask.Solution);
            Assert.Equal(1, staticTask.TaskNumber);

            ggAnalysisModal modal = Solve(new ggAnalysisModal(), "Modes", 3, null, 6);
            AssertRefused(modal);
            StructTaskGss modalTask = Assert.IsType<StructTaskGss>(Output<GH_AnalysisTask>(modal, 0).Value);
            Assert.Equal(SOLUTION.MODAL, modalTask.Solution);
            Assert.Equal(6, modalTask.mNumModes);

            ggAnalysisPDelta pDelta = Solve(new ggAnalysisPDelta(), "P-delta", 4, null, "1.2A1");
            AssertRefused(pDelta);
            StructTaskGss pDeltaTask = Assert.IsType<StructTaskGss>(Output<GH_AnalysisTask>(pDelta, 0).Value);
            Assert.Equal(SOLUTION.STATIC_PD, pDeltaTask.Solution);
            Assert.Equal("1.2A1", pDeltaTask.PrestressCase);

            // Nothing passed the gate.
            Assert.Equal(0, data.Tasks.Count);
        }

        [Fact]
        public void Ec8ResponseSpectrumStopsAtTheGate()
        {
            StructureModelData data = RectangleModel();
            fenbeViaResponseSpectraEuroCode8 component = Solve(new fenbeViaResponseSpectraEuroCode8(), "Site", null, (int)GSAResponseSpectra_EC8.SOIL.C, (int)GSAResponseSpectra_EC8.SPECTRUMTYPE.TYPE_2, 0.25);
            AssertRefused(component);
            Assert.Equal(0, data.ResponseSpectra.Count);
        }

        [Fact]
        public void FormFindingTaskIsBuiltFromTheInputsBeforeTheGate()
        {
            StructureModelData data = RectangleModel();
            ggAnalysisFormFinding component = Solve(new ggAnalysisFormFinding(), "Form", 5, new GH_StructStage(data.Stages[1]), (int)FORMFINDING.SOAP_FORM, 500);
            AssertRefused(component);

            StructTaskFormFinding task = Assert.IsType<StructTaskFormFinding>(Output<GH_AnalysisTask>(component, 0).Value);
            Assert.Equal(FORMFINDING.SOAP_FORM, task.FormFindingKind);
            Assert.Equal(500, task.MaxCycles);
            Assert.Equal(1, task.TaskNumber);
            Assert.Equal(SAVESPACERLOAD.SAVE_SPACER_FORCE_TO_NONE, task.SaveSpacerLoad);
            Assert.Equal(0, data.Tasks.Count);
        }

        [Fact]
        public void AlignmentPathAndMovingVehicleLoadStopAtTheGateAndChainBehindIt()
        {
            StructureModelData data = RectangleModel();
            GH_StructAlignPoint start = Output<GH_StructAlignPoint>(Solve(new fenbeViaAlignmentPoint(), 0.0, 0.0), 0);
            GH_StructAlignPoint bend = Output<GH_StructAlignPoint>(Solve(new fenbeViaAlignmentPoint(), 20.0, 150.0), 0);
            AssertRefused(Solve(new fenbeViaAlignment(), "Deck", new GH_StructGridPlane(data.GridPlanes[1]), new object[] { start, bend }));

            // Behind the gates: the alignment on the grid plane, a lane on the alignment and a
            // vehicle moving along the lane, each numbered from 1.
            Alignment alignment = new Alignment(data.Alignments.NextIndex(1), "Deck", data.GridPlanes[1], new List<AlignmentPoint> { start.Value, bend.Value });
            data.Alignments.Add(alignment);
            GH_StructAlignment ghAlignment = new GH_StructAlignment(alignment);
            AssertRefused(Solve(new fenbeViaPath(), "Lane 1", (int)GsaPathType.LANE, 1, ghAlignment, 0.5, 3.5));

            PathVehicle path = new PathVehicle(data.PathVehicles.NextIndex(1), "Lane 1", GsaPathType.LANE, 1, alignment, 0.5, 3.5, 0.5);
            data.PathVehicles.Add(path);
            AssertRefused(Solve(new fenbeViaMovingBridgeLoad(), "HB", 1, new GH_StructPath(path), null, 0.0, 20.0));

            MovingLoadBridge moving = new MovingLoadBridge(data.MovingLoads.NextIndex(1), "HB", 1, path, "", 0, 20, 1, 1);
            data.MovingLoads.Add(moving);
            Assert.Equal(1, alignment.Code);
            Assert.Equal(alignment.ID, path.AlignmentId);
            Assert.Equal(path.ID, moving.VehicleId);
            Assert.Equal(new[] { 0.0, 20 }, alignment.Points.Select(p => p.Chainage));
            // The record (after its SET command) keeps each radius as its curvature and reads it
            // back as the radius.
            Assert.Equal(new[] { 0.0, 150 }, Alignment.Parse(alignment.ToString(GSAVersion.v10_2).Substring(4)).Points.Select(p => Math.Round(p.Radius, 9)));
            // A load on the path reads back its type and its variable UDL.
            PathLoad pathLoad = new PathLoad(data.PathLoads.NextIndex(1), path, GsaPathLoadType.HB, GsaPathLoadVariableUDL.FOOT_UK, 10, 2, "Z", 1, 0);
            data.PathLoads.Add(pathLoad);
            PathLoad readLoad = PathLoad.Parse(pathLoad.ToString(GSAVersion.v10_2).Substring(4));
            Assert.Equal(GsaPathLoadType.HB, readLoad.LoadType);
            Assert.Equal(GsaPathLoadVariableUDL.FOOT_UK, readLoad.VariableUdl);
        }
    }
}
