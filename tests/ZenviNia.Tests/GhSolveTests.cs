/*
 * Drives the plug-in's solve, bake, export, query, decompose and settings components the way a
 * running definition would. A component is added to a GH_Document where the test needs one, and
 * its inputs are set through the GhHarness helpers. ComputeData then runs it, and its outputs are
 * read back from volatile data. Model-based tests first switch the shared pelnoVan facade to the
 * small frame that FacadeFrame builds, and they pass that model to Release in a finally block so
 * the facade is restored even when an assertion throws. Temporary files and RhinoDoc.ActiveDoc are
 * put back the same way.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Rhino;
using Rhino.Geometry;
using Xunit;

using ZenviNia.GH;
using ZenviNia.GH.Structure;
using ZenviNia.Ifc;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.GSA;
using ZenviNia.Structure.GSA.Results;
using ZenviNia.Structure.Results;
using ZenviNia.Structure.StructLoads;

using static ZenviNia.Tests.GhHarness;

namespace ZenviNia.Tests
{
    /// <summary>
    /// The Grasshopper components that solve, bake and export the model, query and decompose
    /// results and set the project's settings, run as a definition runs them. Where a job passes a
    /// licence gate the component ends at the refusal, and the test goes on from just behind it.
    /// </summary>
    public class GhSolveTests
    {
        /// <summary>
        /// Flattens every branch of the given output into one list in branch order. AllData(true)
        /// skips null items, so the count reflects only values the component actually set.
        /// </summary>
        private static List<IGH_Goo> Out(GH_Component component, int output)
        {
            return component.Params.Output[output].VolatileData.AllData(true).ToList();
        }

        /// <summary>
        /// Adds the component to a new GH_Document and returns the same instance, so a test can
        /// construct and host a component in one expression. Afterwards the document is reachable
        /// only through the component.
        /// </summary>
        private static GH_Component InDocument(GH_Component component)
        {
            new GH_Document().AddObject(component, false);
            return component;
        }

        /// <summary>
        /// Makes the facade work on a model of its own: two beams on three nodes, a material and a
        /// dead load case; put back afterwards by Release.
        /// </summary>
        private static StructureAnalysisModel FacadeFrame()
        {
            // The facade is switched to database 9150 before anything is added, so the material,
            // nodes, elements and load case below go into that model. Release switches back to 0.
            pelnoVan.changeDatabase(9150);
            StructureModelData data = pelnoVan.AnalysisModel.Analysis;
            data.Materials.Add(new StructMaterialElasticIso(1, "Steel", 2.05e11, 0.3, 0, 7850, 1.2e-5, 0));
            // The nodes lie on the X axis 5 units apart: i = 1, 2, 3 gives x = 0, 5, 10.
            // ModelDecomposeListsTheModelsObjects checks the last of these positions.
            for (int i = 1; i <= 3; i++)
                data.AddNode(new GSANode(i, new Point3d(5 * (i - 1), 0, 0)));
            // The trailing arguments name nodes 1-2 and 2-3, so the two beams are chained through
            // node 2.
            data.AddElement(new GSALineElem(1, 1, 1, 2));
            data.AddElement(new GSALineElem(2, 1, 2, 3));
            // This is load case 1. The node displacement query later fetches it through
            // LoadCases[1] and reports it as result case A1.
            data.LoadCases.Add(new StructLoadCase(1, "Dead", StructLoadCase.TYPE.DEAD, false));
            // The returned model is the facade's current one, and it is the object Release later
            // removes from AnalysisModels.
            return pelnoVan.AnalysisModel;
        }

        private static void Release(StructureAnalysisModel model)
        {
            // The model is removed before switching back to database 0, so it does not stay in the
            // facade's list for later tests.
            pelnoVan.AnalysisModels.Remove(model);
            pelnoVan.changeDatabase(0);
        }

        private static string TempFile(string extension)
        {
            // A fresh GUID in N format, which has no separators, keeps repeated or parallel runs
            // from writing to the same file.
            return Path.Combine(Path.GetTempPath(), "gh-solve-" + Guid.NewGuid().ToString("N") + extension);
        }

        /// <summary>
        /// The session's records as saved to a file; a record's text is compared as it was sent,
        /// because writing an object again adds to its extra text.
        /// </summary>
        private static string Saved(GSAComAuto com)
        {
            string path = TempFile(".gwa");
            try
            {
                // A return value of 0 is expected from SaveAs; any other code fails the test
                // before the file is read.
                Assert.Equal(0, com.SaveAs(path));
                string text = File.ReadAllText(path);
                // Tolerance, title, material, three nodes and two beams at least.
                Assert.True(text.Split('\n').Length > 8);
                return text;
            }
            finally
            {
                // The copy exists only so its text can be read back, and it is deleted even when
                // an assertion above throws.
                File.Delete(path);
            }
        }

        [Fact]
        public void SolveRunsTheBakedModelInTheComStandInAndSavesIt()
        {
            StructureAnalysisModel model = FacadeFrame();
            string path = TempFile(".gwa");
            try
            {
                // The same session is handed to Bake and to the solve's BakeOptions, so the text
                // captured by Saved is what the solve is expected to write to path.
                GSAComAuto com = GSAComAuto.GetComAuto(GSAVersion.v10, true);
                Bake(model, com, true);
                // The text is captured before the solve runs, so the file written by the solve can
                // be compared with the model exactly as it was baked.
                string baked = Saved(com);
                // One node displacement query covers all three nodes in case A1, which gives the
                // solve an extraction to attempt. The results list is filled by the solve.
                List<ResultsExtract> queries = new List<ResultsExtract> { pelnoVan.createResultNodeDisp(new List<int> { 1, 2, 3 }, new List<string> { "A1" }) };
                List<List<object>> results = new List<List<object>>();

                // Apart from the bake options, the queries and the results list, every argument is
                // an empty list or a false flag. The run is therefore exercised with nothing else
                // asked of it.
                pelnoVan.solve(new StructureAnalysisModel.BakeOptions { ComAuto = com, DocumentPath = path, Version = GSAVersion.v10 }, false, false, new List<string>(), new List<int>(), new List<string>(),
                    new List<int>(), new List<string>(), new List<string>(), false, false, new List<Point3d>(), queries, results);

                // The stand-in solves nothing, so no results come back; the model it was sent is
                // saved whole, and the task the solve added for the run is gone again.
                Assert.Empty(results);
                Assert.Equal(baked, File.ReadAllText(path));
                Assert.Equal(0, model.Analysis.Tasks.Last);
            }
            finally
            {
                File.Delete(path);
                Release(model);
            }
        }

        [Fact]
        public void StreamBakeToGwaEndsAtTheRefusalAndTheSaveReachesTheBakedSession()
        {
            StructureAnalysisModel model = FacadeFrame();
            string path = TempFile(".gwa");
            try
            {
                // With LicenseSuppression set, the component run below ends in the refusal error,
                // which the next asserts check.
                pelnoVan.LicenseSuppression = true;
                GH_Component bake = InDocument(new ggStreamBake());
                // Input 0 takes the target file and input 1 the run switch.
                Set(bake, 0, path);
                Set(bake, 1, true);
                bake.ComputeData();
                // Exactly one error is expected, and it must contain the shared Refusal text;
                // Single throws if there are none or several.
                Assert.Contains(Refusal, bake.RuntimeMessages(GH_RuntimeMessageLevel.Error).Single());
                // The refusal happens before anything is written, so no file appears at the path.
                Assert.False(File.Exists(path));

                // Behind the gate BakeFromFile saves through a session of its own asking, which must
                // be the one the bake filled.
                GSAComAuto com = GSAComAuto.GetComAuto(GSAVersion.v10, true);
                Bake(model, com, true);
                object comObject = null;
                // comObject starts as null, and SaveModelAs fills it with the session it used.
                // That must be the same COM object that sits behind com.
                Assert.True(model.SaveModelAs(path, GSAVersion.v10, ref comObject));
                Assert.Same(com.ComAuto, comObject);
                // Comparing against Saved(com) shows that the file holds exactly what the baked
                // session holds.
                Assert.Equal(Saved(com), File.ReadAllText(path));
            }
            finally
            {
                File.Delete(path);
                Release(model);
            }
        }

        [Fact]
        public void CanvasButtonBakesWhileEnabledIsOff()
        {
            pelnoVan.LicenseSuppression = true;
            GH_Component bake = InDocument(new ggBakeModel());
            // CreateAttributes must run before the cast, and the cast throws unless the bake
            // component's attributes are the button type.
            bake.CreateAttributes();
            valroLixButtonComponent_Attributes button = (valroLixButtonComponent_Attributes)bake.Attributes;
            // PerformLayout fills in the Bounds that the click position is computed from below.
            button.PerformLayout();
            bake.ComputeData();
            // No enable input is set, so the first run reports false because nothing was baked.
            Assert.False(Output<GH_Boolean>(bake, 0).Value);

            // The button is the strip the attributes add under the component body; the bake runs
            // on release, while the press is still held.
            PointF centre = new PointF(button.Bounds.X + button.Bounds.Width / 2, button.Bounds.Bottom - 11);
            GH_Canvas canvas = new GH_Canvas();
            button.RespondToMouseDown(canvas, new GH_CanvasMouseEvent(MouseButtons.Left, centre));
            button.RespondToMouseUp(canvas, new GH_CanvasMouseEvent(MouseButtons.Left, centre));

            // The release triggered a run that reports true even though the component was never
            // enabled through an input.
            Assert.True(Output<GH_Boolean>(bake, 0).Value);
            // Activate is cleared once the press has been released.
            Assert.False(button.Activate);

            // A press released off the button is let go.
            button.RespondToMouseDown(canvas, new GH_CanvasMouseEvent(MouseButtons.Left, centre));
            // The point (-1000, -1000) lies far outside the component, so this release misses the
            // button. The test checks only that Activate is cleared afterwards.
            button.RespondToMouseUp(canvas, new GH_CanvasMouseEvent(MouseButtons.Left, new PointF(-1000, -1000)));
            Assert.False(button.Activate);
        }

        [Fact]
        public void IfcExportEndsAtTheRefusalAndTheAnalysisInputDecidesTheAnalysisModel()
        {
            StructureAnalysisModel model = FacadeFrame();
            string path = TempFile(".ifc");
            try
            {
                pelnoVan.LicenseSuppression = true;
                GH_Component export = InDocument(new ggStreamBakeIfc());
                // Input 0 turns the export on and input 2 is the file path; input 1 keeps its
                // default.
                Set(export, 0, true);
                Set(export, 2, path);
                export.ComputeData();
                Assert.Contains(Refusal, export.RuntimeMessages(GH_RuntimeMessageLevel.Error).Single());
                // Because of the refusal, output 0 carries no data at all.
                Assert.Empty(Out(export, 0));

                // Behind the gate: the conversion with the component's options, written to the path.
                foreach (bool analysis in new[] { true, false })
                {
                    // Merging is on in both passes and only GenerateStructureAnalysis changes, so
                    // any difference in the written file comes from that option.
                    StructureAnalysisModel.ConvertToIfcOptions options = new StructureAnalysisModel.ConvertToIfcOptions { MergeAdjacentCurveElements = true, GenerateStructureAnalysis = analysis };
                    Assert.True(model.ConvertToIfc(ModelView.CoordinationView_V2, options).WriteFile(path));
                    // The file is read back from disk, so the check covers what WriteFile actually
                    // wrote rather than the conversion held in memory.
                    DatabaseIfc read = new DatabaseIfc(path);
                    // The true pass expects at least one IfcStructuralAnalysisModel in the file,
                    // and the false pass expects none.
                    Assert.Equal(analysis, read.Objects.OfType<IfcStructuralAnalysisModel>().Any());
                }
            }
            finally
            {
                File.Delete(path);
                Release(model);
            }
        }

        [Fact]
        public void ModelDecomposeListsTheModelsObjects()
        {
            StructureAnalysisModel model = FacadeFrame();
            try
            {
                // No inputs are set and no document is given, yet the outputs match the frame just
                // built, which the facade currently holds.
                GH_Component decompose = new ggModelDecompose();
                decompose.ComputeData();

                // Output 1 lists the nodes in ID order, so its index 2 is node 3, which sits at x
                // = 10.
                Assert.Equal(new[] { 1, 2, 3 }, Out(decompose, 1).Cast<GH_Node>().Select(n => n.Value.ID));
                Assert.Equal(new Point3d(10, 0, 0), ((GH_Node)Out(decompose, 1)[2]).Value.Point);
                // Output 2 holds the two beams, output 4 the single material and output 7 the
                // single load case.
                Assert.Equal(new[] { 1, 2 }, Out(decompose, 2).Cast<GH_Beam>().Select(b => b.Value.ID));
                Assert.Equal("Steel", ((GH_StructMaterial)Out(decompose, 4).Single()).Value.Name);
                Assert.Equal("Dead", ((GH_LoadCase)Out(decompose, 7).Single()).Value.Name);
                Assert.Empty(Out(decompose, 3));
            }
            finally
            {
                Release(model);
            }
        }

        [Fact]
        public void NodeDisplacementQueryIsBuiltFromItsNodesAndCasesAndTheStandInHasNoResults()
        {
            StructureAnalysisModel model = FacadeFrame();
            try
            {
                GH_Component query = new ggQueryNodeDisp();
                // Nodes 1 and 3 are chosen and node 2 is skipped, so the extract's IDs show that
                // the query keeps exactly the nodes it was given.
                Set(query, 0, new GH_Node(model.Analysis.GsaNodes[1]), new GH_Node(model.Analysis.GsaNodes[3]));
                Set(query, 1, new GH_LoadCase(model.Analysis.LoadCases[1]));
                query.ComputeData();
                GSANodeDisplacementExtract extract = Assert.IsType<GSANodeDisplacementExtract>(Output<GH_ResultsExtract>(query, 0).Value);
                Assert.Equal(new[] { 1, 3 }, extract.getIDs());
                // Load case 1 comes back as the result case string A1.
                Assert.Equal(new[] { "A1" }, extract.ResultCases);

                GH_Component results = InDocument(new ggQuery());
                // The results component is wired to the query's output rather than given a value
                // directly, so the extract reaches it through the connection.
                results.Params.Input[0].AddSource(query.Params.Output[0]);
                results.ComputeData();
                // With no errors and no output, a query that finds no results is passed on quietly
                // rather than reported as a failure.
                Assert.Empty(results.RuntimeMessages(GH_RuntimeMessageLevel.Error));
                Assert.Empty(Out(results, 0));
            }
            finally
            {
                Release(model);
            }
        }

        [Fact]
        public void BeamForceQueryAsksForTheChosenComponentsOfTheBeamsUnderTheCombination()
        {
            StructureAnalysisModel model = FacadeFrame();
            try
            {
                GH_Component query = new ggQuery1dForce();
                // Elements[2] is beam 2, and the cast throws unless it implements IStructBeam.
                Set(query, 0, new GH_Beam((IStructBeam)model.Analysis.Elements[2]));
                // This is combination 4, named ULS, with the description 1.35A1; the extract
                // refers to it as C4.
                Set(query, 1, new GH_LoadCaseCombo(new StructLoadCaseCombination(4, "ULS", "1.35A1")));
                // Inputs 2 and 7 each switch on one force component. The last assert maps them to
                // Fx and Mzz, and the four components between them stay off.
                Set(query, 2, true);
                Set(query, 7, true);
                query.ComputeData();

                GSA1dForceExtract extract = Assert.IsType<GSA1dForceExtract>(Output<GH_ResultsExtract>(query, 0).Value);
                Assert.Equal(new[] { 2 }, extract.getIDs());
                Assert.Equal(new[] { "C4" }, extract.ResultCases);
                Assert.Equal(new[] { true, false, false, false, false, true }, new[] { extract.ExtractFx, extract.ExtractFy, extract.ExtractFz, extract.ExtractMxx, extract.ExtractMyy, extract.ExtractMzz });
            }
            finally
            {
                Release(model);
            }
        }

        [Fact]
        public void ShellStressQueryGivesAMeshExtractUnlessTheMeshIsSwitchedOff()
        {
            StructureAnalysisModel model = FacadeFrame();
            try
            {
                // Node 4 at (5, 5, 0) and 2D element 3 on nodes 1, 2 and 4 give the frame one
                // triangle to query.
                model.Analysis.AddNode(new GSANode(4, new Point3d(5, 5, 0)));
                model.Analysis.AddElement(new GSA2dElem(3, 1, 1, 2, 4));
                GH_Component query = new ggResult2dDerivedStress();
                Set(query, 0, new GH_FiniteElem((IStructFiniteElement)model.Analysis.Elements[3]));
                // Analysis case 2 is passed in, and the extract names it A2.
                Set(query, 1, new GH_AnalysisCase(new StructAnalysisCase(2, "Wind", 1, "L2")));
                // Input 5 is set to true before the first run.
                Set(query, 5, true);
                query.ComputeData();
                GSA2dMeshDerivedStressExtract mesh = Assert.IsType<GSA2dMeshDerivedStressExtract>(Output<GH_ResultsExtract>(query, 0).Value);
                Assert.Equal(new[] { 3 }, mesh.getIDs());
                Assert.Equal(new[] { "A2" }, mesh.ResultCases);

                // With input 8 set to false, the extract changes type from the mesh version to the
                // plain derived-stress results.
                Set(query, 8, false);
                query.ComputeData();
                Assert.IsType<GSAResults2dDerivedStress>(Output<GH_ResultsExtract>(query, 0).Value);
            }
            finally
            {
                Release(model);
            }
        }

        [Fact]
        public void FrequencyAndWeightQueriesTakeTheAnalysisCaseNumbers()
        {
            foreach (GH_Component query in new GH_Component[] { new ggQueryFrequency(), new ggQueryWeight() })
            {
                // Two modal analysis cases are passed, numbered 3 and 5. Both query types keep
                // just these numbers as text, in input order and with no prefix.
                Set(query, 0, new GH_AnalysisCase(new StructAnalysisCase(3, "Modal", 2, "")), new GH_AnalysisCase(new StructAnalysisCase(5, "Modal", 2, "")));
                query.ComputeData();
                ResultsExtract extract = Output<GH_ResultsExtract>(query, 0).Value;
                // Each query type is checked against its own extract type on the same input.
                Assert.IsType(query is ggQueryFrequency ? typeof(GSAResultsExtractFrequency) : typeof(GSAResultsExtractWeight), extract);
                Assert.Equal(new[] { "3", "5" }, extract.ResultCases);
            }
        }

        [Fact]
        public void NodeDecomposersGiveTheSetsVectorsAndTheMassTerms()
        {
            Vector3d a = new Vector3d(1, 0, 0), b = new Vector3d(0, 0, -2);
            GH_Component node = new ggResultNodeDecompose();
            // The two trailing vectors of the set are b and then a, and output 5 returns b, the
            // first of them.
            Set(node, 0, new GH_ResultSetNode(new ResultSetNode(new List<int> { 4, 7 }, "A1", "Node", "mm", new List<Vector3d> { a, b }, b, a)));
            node.ComputeData();
            // Output 0 gives the node IDs, output 3 the units and output 4 one vector per node.
            Assert.Equal(new[] { 4, 7 }, Out(node, 0).Cast<GH_Integer>().Select(g => g.Value));
            Assert.Equal("mm", Output<GH_String>(node, 3).Value);
            Assert.Equal(new[] { a, b }, Out(node, 4).Cast<GH_Vector>().Select(g => g.Value));
            Assert.Equal(b, Output<GH_Vector>(node, 5).Value);

            GH_Component mass = new ggResultNodeMassDecompose();
            // Only three mass terms are set on node 7; all the others are left at zero.
            Set(mass, 0, new GH_ResultNodeMass(new ResultNodeMass(7, "A1") { mMass = 120, mIZZ = 3, mIZX = -1 }));
            mass.ComputeData();
            Assert.Equal(7, Output<GH_Integer>(mass, 0).Value);
            // Outputs 2 to 8 hold seven mass terms. The terms that were set (120, 3 and -1) come
            // out at outputs 2, 5 and 8, and the rest are 0.
            Assert.Equal(new double[] { 120, 0, 0, 3, 0, 0, -1 }, Enumerable.Range(2, 7).Select(i => Output<GH_Number>(mass, i).Value));
        }

        [Fact]
        public void BeamDecomposersGiveOneBranchPerElementAndTheUtilisationChecks()
        {
            // Element 1 has two positions and element 2 has three, so branch 1 of each
            // per-position output holds three items.
            List<List<double>> pos = new List<List<double>> { new List<double> { 0, 1 }, new List<double> { 0, 0.5, 1 } };
            GH_Component beam = new ggResult1dDecompose();
            Set(beam, 0, new GH_ResultSet1dElements(new ResultSet1dElements(new List<int> { 1, 2 }, "A1", "Fz", "kN", pos,
                new List<List<double>> { new List<double> { 3, 4 }, new List<double> { 5, 6, 7 } }, 7, 3)));
            beam.ComputeData();
            // Output 4 carries the positions as a tree with one path per element, giving two
            // paths.
            IGH_Structure positions = beam.Params.Output[4].VolatileData;
            Assert.Equal(2, positions.PathCount);
            Assert.Equal(3, positions.get_Branch(1).Count);
            Assert.Equal(new double[] { 5, 6, 7 }, beam.Params.Output[5].VolatileData.get_Branch(1).Cast<GH_Number>().Select(g => g.Value));
            // Output 6 returns 7, which is the second-last constructor argument.
            Assert.Equal(7, Output<GH_Number>(beam, 6).Value);

            // Fx(v) builds lists shaped like the positions that all hold v. The six force lists
            // can therefore be told apart by their values, 1 to 6.
            List<List<double>> Fx(double v) { return new List<List<double>> { new List<double> { v, v }, new List<double> { v, v, v } }; }
            GH_Component forces = new ggResult1dForcesDecompose();
            Set(forces, 0, new GH_ResultSet1dElementForces(new ResultSet1dElementForces(new List<int> { 1, 2 }, "A1", "Forces", "kN", pos, Fx(1), Fx(2), Fx(3), Fx(4), Fx(5), Fx(6))));
            forces.ComputeData();
            // Outputs 5 to 10 follow the six lists in order, so output o holds o - 4. For example,
            // output 7 gives 3, three times on branch 1.
            for (int output = 5; output <= 10; output++)
                Assert.Equal(Enumerable.Repeat((double)(output - 4), 3), forces.Params.Output[output].VolatileData.get_Branch(1).Cast<GH_Number>().Select(g => g.Value));

            GH_Component utilisation = new ggMemberUtilDecompose();
            // Member 9 under case C2 has only the buckling check set, and output 15 returns that
            // value.
            Set(utilisation, 0, new GH_ResultSetUtilizations(new ResultSetUtilization(9, "C2") { BucklingAxialFlexuralTorsion = 0.8 }));
            utilisation.ComputeData();
            Assert.Equal(9, Output<GH_Integer>(utilisation, 0).Value);
            Assert.Equal(0.8, Output<GH_Number>(utilisation, 15).Value);
        }

        [Fact]
        public void ShellAndFootfallDecomposersGiveTheSetsValues()
        {
            GH_Component shell = new ggResult2dDecompose();
            Set(shell, 0, new GH_ResultSet2dElements(new ResultSet2dElements(new List<int> { 3 }, "A1", "Von Mises", "MPa",
                new List<List<int>> { new List<int> { 1, 2, 4 } }, new List<List<double>> { new List<double> { 10, 20, 30 } }, 30, 10)));
            shell.ComputeData();
            // Output 4 gives the element's node IDs and output 5 its values, one per node.
            Assert.Equal(new[] { 1, 2, 4 }, Out(shell, 4).Cast<GH_Integer>().Select(g => g.Value));
            Assert.Equal(new double[] { 10, 20, 30 }, Out(shell, 5).Cast<GH_Number>().Select(g => g.Value));

            GH_Component principal = new ggResult2dPrincipalDecompose();
            Set(principal, 0, new GH_ResultSetPrincipalStress(new ResultSet2dElementsPrincipalStress(new List<int> { 3 }, "A1", new List<Point3d> { new Point3d(1, 2, 0) },
                new List<Vector3d> { Vector3d.XAxis }, new List<Vector3d> { Vector3d.YAxis }, new List<double> { 12 }, new List<double> { -4 })));
            principal.ComputeData();
            // For the single element, output 4 gives the location, output 6 the second value (-4)
            // and output 8 the second direction, Y.
            Assert.Equal(new Point3d(1, 2, 0), Output<GH_Point>(principal, 4).Value);
            Assert.Equal(-4, Output<GH_Number>(principal, 6).Value);
            Assert.Equal(Vector3d.YAxis, Output<GH_Vector>(principal, 8).Value);

            GH_Component footfall = new ggResultFootfallSummaryDecompose();
            Set(footfall, 0, new GH_ResultSetFootfallSummary(new ResultSetFootfallSummary(new List<int> { 5 }, "A3", "Footfall", "", new List<double> { 1.5 }, new List<double> { 2.5 }, new List<double> { 2.5 }, 2.5, 1.5)));
            footfall.ComputeData();
            Assert.Equal(5, Output<GH_Integer>(footfall, 0).Value);
            // Outputs 4 to 8 give the three lists' single values followed by the two trailing
            // numbers: 1.5, 2.5, 2.5, then 2.5 and 1.5.
            Assert.Equal(new double[] { 1.5, 2.5, 2.5, 2.5, 1.5 }, Enumerable.Range(4, 5).Select(i => Output<GH_Number>(footfall, i).Value));
        }

        [Fact]
        public void UnitsAndTitleWiredIntoTheBakeSetTheProjectsSettings()
        {
            // All four components go into one document, because the bake's settings are read back
            // from that document.
            GH_Document doc = new GH_Document();
            GH_Component units = new fenbeViaUnits();
            GH_Component title = new fenbeViaProjectTitle();
            GH_Component project = new fenbeViaProjectSettings();
            GH_Component bake = new ggBakeModel();
            foreach (GH_Component component in new[] { units, title, project, bake })
                doc.AddObject(component, false);
            // The units enter as the integer values of their enums: force, then length, then
            // displacement.
            Set(units, 0, (int)Units.Force.kN);
            Set(units, 1, (int)Units.Length.m);
            Set(units, 2, (int)Units.Length.mm);
            Set(title, 0, "Footbridge");
            Set(title, 3, "J-204");
            // The title feeds the project settings, and the units and project components feed the
            // bake at inputs 1 and 3. Input 0 takes the GSA version.
            project.Params.Input[0].AddSource(title.Params.Output[0]);
            bake.Params.Input[1].AddSource(units.Params.Output[0]);
            bake.Params.Input[3].AddSource(project.Params.Output[0]);
            Set(bake, 0, (int)GSAVersion.v10_1);

            bake.ComputeData();

            // Not enabled, so nothing is baked; the settings are the document's from now on.
            Assert.False(Output<GH_Boolean>(bake, 0).Value);
            // EnsureSettings returns the document's settings object, so these checks read what the
            // bake stored there.
            StructureAnalysisModel.BakeOptions settings = valroLixSettingsDocObject.EnsureSettings(doc).BakeOptions;
            Assert.Equal(GSAVersion.v10_1, settings.Version);
            Assert.Equal(Units.Force.kN, settings.UnitSettings.ForceUnit);
            Assert.Equal(Units.Length.m, settings.UnitSettings.LengthUnit);
            Assert.Equal(Units.Length.mm, settings.UnitSettings.DisplacementUnit);
            Assert.Equal("Footbridge", settings.ProjectSettings.mModelInformation.Title);
            // J-204 is looked for in the text form of the model information rather than in a named
            // field.
            Assert.Contains("J-204", settings.ProjectSettings.mModelInformation.ToString());
        }

        [Fact]
        public void ProjectElevationIsTakenInFeetInAnImperialDocument()
        {
            // ActiveDoc is shared static state, so it is saved here and restored in finally.
            RhinoDoc previous = RhinoDoc.ActiveDoc;
            try
            {
                foreach (UnitSystem system in new[] { UnitSystem.Feet, UnitSystem.Millimeters })
                {
                    // Each pass installs a new active document using the unit system under test.
                    RhinoDoc.ActiveDoc = new RhinoDoc { ModelUnitSystem = system };
                    GH_Component location = new fenbeViaProjectLocation();
                    // Input 1 takes the elevation, which is given as 10.
                    Set(location, 1, 10.0);
                    location.ComputeData();
                    double elevation = Output<GH_ProjectLocation>(location, 0).Value.Elevation;
                    // In a feet document, 10 becomes 3.048 (10 × 0.3048 m); in millimetres it
                    // stays 10. Both are compared to 12 decimal places.
                    Assert.Equal(system == UnitSystem.Feet ? 3.048 : 10, elevation, 12);
                }
            }
            finally
            {
                RhinoDoc.ActiveDoc = previous;
            }
        }

        /// <summary>
        /// Returns from getResults the objects it was built with and ignores the session, so
        /// Query's unit handling can be checked on known objects.
        /// </summary>
        private class FixedExtract : ResultsExtract, GSAResultsExtract
        {
            private readonly List<object> mResults;
            public FixedExtract(params object[] results) { mResults = results.ToList(); }
            public List<object> getResults(GSAComAuto com) { return mResults; }
        }

        [Fact]
        public void QueriedResultGeometryIsBroughtBackToTheDocumentsUnits()
        {
            RhinoDoc previous = RhinoDoc.ActiveDoc;
            try
            {
                // In a millimetre document, the model positions that come back are scaled by 1000.
                RhinoDoc.ActiveDoc = new RhinoDoc { ModelUnitSystem = UnitSystem.Millimeters };
                ResultSet2dElementsPrincipalStress stress = new ResultSet2dElementsPrincipalStress(new List<int> { 1 }, "A1", new List<Point3d> { new Point3d(2, 0.5, 0) },
                    new List<Vector3d> { Vector3d.XAxis }, new List<Vector3d> { Vector3d.YAxis }, new List<double> { 1 }, new List<double> { -1 });
                Mesh mesh = new Mesh();
                mesh.Vertices.Add(0, 0, 3);
                ResultSetNode node = new ResultSetNode(new List<int> { 1 }, "A1", "Node", "m", new List<Vector3d> { new Vector3d(0.5, 0, 0) }, Vector3d.Zero, Vector3d.Zero);
                List<List<object>> results = new List<List<object>>();

                // One extract returns three objects of different kinds, and all of them pass
                // through the same unit handling.
                pelnoVan.Query(GSAVersion.v10, new List<ResultsExtract> { new FixedExtract(stress, mesh, node) }, results);

                // Locations and meshes are model positions and come back in millimetres; result
                // values are not positions and keep their own units.
                Assert.Equal(new Point3d(2000, 500, 0), stress.mLocations[0]);
                // The vertex's z of 3 becomes 3000. It is compared to 3 decimal places because
                // mesh vertices are stored in single precision.
                Assert.Equal(3000, mesh.Vertices[0].Z, 3);
                Assert.Equal(new Vector3d(0.5, 0, 0), node.mResults[0]);
                // The principal direction is not a position either, so it is left unscaled.
                Assert.Equal(Vector3d.XAxis, stress.mDirMax[0]);
            }
            finally
            {
                RhinoDoc.ActiveDoc = previous;
            }
        }
    }
}
