/*
 * Checks that load, load case, combination, grid, stage and task objects write GSA records with
 * the expected fields, and that most can be parsed back. A writer test adds its object to a fresh
 * StructureAnalysisModel and splits ToString on a separator, which is either a table entry or a
 * tab or comma. It then re-joins the fields with tabs under the parser's own keyword before
 * calling Parse. The results tests serve rows from RowsComAuto, a fake automation object, to the
 * extractor classes, and compare the result sets they build. The importer tests write contour
 * meshes into the active Rhino document, where a unique name is used to find them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;
using Xunit;

using ZenviNia.Structure;
using ZenviNia.Structure.GSA;
using ZenviNia.Structure.GSA.Results;
using ZenviNia.Structure.Results;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.Tests
{
    /// <summary>
    /// Loads, load cases, combinations and tasks written as GSA text records and read back, and
    /// the results classes turning raw output rows into result sets. Where a writer and its parser
    /// name their keyword (or separator) by different hidden-string ids, the placeholders differ,
    /// so the written fields are checked and the parser is given a record in its own layout with
    /// its own keyword placeholder.
    /// </summary>
    public class LoadsTests
    {
        /// <summary>
        /// Returns the string table entry for an id. Writer and parser keywords are compared only
        /// through these entries.
        /// </summary>
        private static string S(int id)
        {
            return EncodedStringTable.GetString(id);
        }

        /// <summary>
        /// Splitting on a string array keeps a multi-character separator whole.
        /// StringSplitOptions.None keeps empty fields, so field positions stay fixed.
        /// </summary>
        private static string[] Fields(string record, int separatorId)
        {
            return record.Split(new string[] { S(separatorId) }, StringSplitOptions.None);
        }

        /// <summary>
        /// Parsers are handed tab-joined fields whatever separator the writer used.
        /// </summary>
        private static string Tabs(params string[] fields)
        {
            return string.Join("\t", fields);
        }

        [Fact]
        public void BeamLoadRecordIsWrittenAndReadBack()
        {
            StructureAnalysisModel model = new StructureAnalysisModel();
            // The arguments are element list "1 2", case 3, local axis, projected true, direction
            // Z, and value -1500.5.
            StructLoadBeamUDL load = new StructLoadBeamUDL("1 2", 3, AxisReference.LOCAL, true, DIRECTION.Z, -1500.5) { Name = "udl" };
            model.Analysis.Loads.Add(load);

            // keyword, name, list, case, axis, projected, direction, load
            string[] written = Fields(load.ToString(GSAVersion.v10), 26352);
            // The written keyword is two table entries joined together.
            Assert.Equal(S(26180) + S(26219), written[0]);
            Assert.Equal(new[] { "udl", "1 2", "3", "LOCAL", "YES", "Z", "-1500.5" }, written.Skip(1));

            // The parser's keyword is id 26009.
            StructLoadBeamUDL read = Assert.IsType<StructLoadBeamUDL>(StructLoad.Parse(Tabs(new[] { S(26009) }.Concat(written.Skip(1)).ToArray())));
            Assert.Equal(load.Name, read.Name);
            Assert.Equal(load.listText, read.listText);
            Assert.Equal(load.caseId, read.caseId);
            Assert.Equal(load.mAxisRef, read.mAxisRef);
            Assert.Equal(load.mProjected, read.mProjected);
            Assert.Equal(load.mDir, read.mDir);
            // -1500.5 is exact in binary, so plain equality holds after going through text.
            Assert.Equal(load.loadValue, read.loadValue);

            // Seven fields is the layout without a name.
            StructLoadBeamUDL unnamed = Assert.IsType<StructLoadBeamUDL>(StructLoad.Parse(Tabs(new[] { S(26009) }.Concat(written.Skip(2)).ToArray())));
            Assert.Equal("", unnamed.Name);
            Assert.Equal(-1500.5, unnamed.loadValue);
        }

        [Fact]
        public void FaceLoadRecordIsWrittenAndReadBack()
        {
            StructureAnalysisModel model = new StructureAnalysisModel();
            // The arguments are list "5 to 8", case 2, global axis, not projected, Z, and value
            // -2500.
            StructLoad2DFace load = new StructLoad2DFace("5 to 8", 2, AxisReference.GLOBAL, false, CARTAXIS.Z, -2500) { Name = "slab" };
            model.Analysis.Loads.Add(load);

            // keyword, name, list, case, axis with the constant type token, projected, direction, load
            string[] written = Fields(load.ToString(GSAVersion.v10), 25691);
            // Field 4 joins the axis, a table entry and the projected flag into a single field, so
            // the record has seven fields.
            Assert.Equal(new[] { S(25166), "slab", "5 to 8", "2", "GLOBAL" + S(25689) + "NO", "Z", "-2500" }, written);

            // The parser's keyword is id 25731 and its constant type keyword id 25774.
            StructLoad2DFace read = Assert.IsType<StructLoad2DFace>(StructLoad.Parse(Tabs(S(25731), written[1], written[2], written[3], "GLOBAL", S(25774), "NO", written[5], written[6])));
            Assert.Equal(load.Name, read.Name);
            Assert.Equal(load.listText, read.listText);
            Assert.Equal(load.caseId, read.caseId);
            Assert.Equal(load.mAxisRef, read.mAxisRef);
            Assert.False(read.mProjected);
            // The load was built with CARTAXIS.Z and reads back as DIRECTION.Z.
            Assert.Equal(DIRECTION.Z, read.mDir);
            Assert.Equal(-2500, read.loadValue);
            // The parsed uniform face load has a FirstValue of NaN, not 0.
            Assert.True(double.IsNaN(read.FirstValue));

            // A general slab temperature load reads back its case, kind and corner temperatures.
            StructLoad2DTemp temp = new StructLoad2DTemp("5", 2, 10, 1, 20, 2, 30, 3) { Name = "heat" };
            model.Analysis.Loads.Add(temp);
            // The first four characters of the written record are dropped before it goes to the
            // type's own Parse, with null as the second argument.
            StructLoad2DTemp readTemp = StructLoad2DTemp.Parse(temp.ToString(GSAVersion.v10).Substring(4), null);
            Assert.Equal(2, readTemp.caseId);
            Assert.Equal(StructLoad2DTemp.TYPE.GEN, readTemp.LoadKind);
            Assert.Equal(new[] { 10.0, 1, 20, 2, 30, 3 }, new[] { readTemp.loadValue, readTemp.BottomLoad, readTemp.TopLoad2, readTemp.BottomLoad2, readTemp.TopLoad3, readTemp.BottomLoad3 });
        }

        [Fact]
        public void GridLoadRecordIsWrittenAndReadBack()
        {
            StructureAnalysisModel model = new StructureAnalysisModel();
            // The arguments are grid plane 3, polyline 4, case 1, global, projected, Y, and 750.
            // The second load has polyline 0, which makes it a whole-plane load.
            StructLoadGridArea load = new StructLoadGridArea(3, 4, 1, AxisReference.GLOBAL, true, CARTAXIS.Y, 750) { Name = "roof" };
            StructLoadGridArea plane = new StructLoadGridArea(3, 0, 1, AxisReference.GLOBAL, false, CARTAXIS.Z, -10);
            model.Analysis.Loads.Add(load);
            model.Analysis.Loads.Add(plane);

            // keyword, name, grid plane, area option, polyline, case, axis, projected, direction, load
            string[] written = Fields(load.ToString(GSAVersion.v10), 26926);
            Assert.Equal(new[] { S(26856), "roof", "3", "POLYREF", "4", "1", "GLOBAL", "YES", "Y", "750" }, written);
            // A whole-plane load writes the grid plane in the polyline field.
            Assert.Equal(new[] { "PLANE", "3" }, Fields(plane.ToString(GSAVersion.v10), 26926).Skip(3).Take(2));

            // The parser's keyword is id 25814; its whole-plane keyword (id 25842) gives polyline 0.
            StructLoadGridArea read = Assert.IsType<StructLoadGridArea>(StructLoad.Parse(Tabs(new[] { S(25814) }.Concat(written.Skip(1)).ToArray())));
            Assert.Equal("roof", read.Name);
            Assert.Equal(3, read.GridPlaneIndex);
            Assert.Equal(4, read.PolyLineIndex);
            Assert.Equal(StructLoadGridArea.LoadAreaOption.POLYREF, read.AreaOption);
            Assert.Equal(1, read.caseId);
            Assert.True(read.mProjected);
            Assert.Equal(DIRECTION.Y, read.mDir);
            Assert.Equal(750, read.loadValue);
            // The parser's own whole-plane keyword goes in the area field, with 3 in the polyline
            // field. PolyLineIndex still reads 0.
            StructLoadGridArea readPlane = Assert.IsType<StructLoadGridArea>(StructLoad.Parse(Tabs(S(25814), "", "3", S(25842), "3", "1", "GLOBAL", "NO", "Z", "-10")));
            Assert.Equal(0, readPlane.PolyLineIndex);
            Assert.Equal(StructLoadGridArea.LoadAreaOption.PLANE, readPlane.AreaOption);
        }

        [Fact]
        public void LoadCaseRecordIsWrittenAndReadBack()
        {
            StructureAnalysisModel model = new StructureAnalysisModel();
            // The Wind case has id 4 and is not a bridge case. The Traffic case has id 5 and its
            // bridge flag is true.
            StructLoadCase wind = new StructLoadCase(4, "Wind", StructLoadCase.TYPE.WIND, false);
            StructLoadCase traffic = new StructLoadCase(5, "Traffic", StructLoadCase.TYPE.IMPOSED, true);
            model.Analysis.LoadCases.Add(wind);
            model.Analysis.LoadCases.Add(traffic);

            // command line, id, name, type, case or bridge
            string[] written = wind.ToString(GSAVersion.v10).Split(',');
            Assert.Equal(new[] { "4", "Wind", "WIND", "CASE" }, written.Skip(1));
            string[] bridge = traffic.ToString(GSAVersion.v10).Split(',');
            // With the flag true, field 4 reads BRIDGE where it would otherwise read CASE.
            Assert.Equal("BRIDGE", bridge[4]);

            foreach (StructLoadCase lc in new[] { wind, traffic })
            {
                string[] fields = lc.ToString(GSAVersion.v10).Split(',');
                // The comma record is laid out again as tab fields under LOAD_CASE, so the parser
                // reads the same four values.
                StructLoadCase read = StructLoadCase.Parse(Tabs("LOAD_CASE", fields[1], fields[2], fields[3], fields[4]));
                Assert.Equal(lc.ID, read.ID);
                Assert.Equal(lc.Name, read.Name);
                Assert.Equal(lc.mType, read.mType);
                Assert.Equal(lc.mBridge, read.mBridge);
            }

            // The longer layout carries a prefixed second type, mapped onto the first, and the
            // bridge flag in field 8.
            StructLoadCase longForm = StructLoadCase.Parse(Tabs("LOAD_CASE", "6", "Snow", "LC_VAR_SNOW", "", "", "", "", "BRIDGE"));
            Assert.Equal(StructLoadCase.TYPE.SNOW, longForm.mType);
            Assert.True(longForm.mBridge);
            // A prefixed type with no mapping, LC_PERM_SOIL, falls to UNDEF.
            Assert.Equal(StructLoadCase.TYPE.UNDEF, StructLoadCase.Parse(Tabs("LOAD_CASE", "7", "Soil", "LC_PERM_SOIL", "", "0")).mType);
            // A record under another keyword parses to null rather than throwing.
            Assert.Null(StructLoadCase.Parse(Tabs("LOAD_COMBINATION", "1", "x", "DEAD", "CASE")));

            // A note stands on its own line before the case.
            wind.extraText = "memo";
            // Skip(1) passes over the first line. The note line follows it, and the case line
            // keeps its leading comma.
            Assert.Equal(new[] { "SET LOAD_CASE.2 NOTE memo", ",4,Wind,WIND,CASE" }, wind.ToString(GSAVersion.v10).Split('\n').Skip(1));
        }

        [Fact]
        public void CombinationRecordIsWrittenAndReadBack()
        {
            StructureAnalysisModel model = new StructureAnalysisModel();
            // The description "1.35A1 + 1.5A2" is kept word for word as mDef.
            StructLoadCaseCombination combination = new StructLoadCaseCombination(2, "ULS", "1.35A1 + 1.5A2");
            model.Analysis.LoadCombinations.Add(combination);

            // command line, id, name, description
            string[] written = combination.ToString(GSAVersion.v10).Split(',');
            Assert.Equal(new[] { "2", "ULS", "1.35A1 + 1.5A2" }, written.Skip(1));

            // The parser gets the fields after the command prefix, under the LOAD_COMBINATION
            // keyword.
            StructLoadCaseCombination read = StructLoadCaseCombination.Parse(Tabs(new[] { "LOAD_COMBINATION" }.Concat(written.Skip(1)).ToArray()));
            Assert.Equal(2, read.ID);
            Assert.Equal("ULS", read.Name);
            Assert.Equal(combination.mDef, read.mDef);

            combination.extraText = "memo";
            // The note line and the leading-comma layout are the same as for a load case.
            Assert.Equal(new[] { "SET LOAD_COMBINATION.2 NOTE memo", ",2,ULS,1.35A1 + 1.5A2" }, combination.ToString(GSAVersion.v10).Split('\n').Skip(1));
        }

        [Fact]
        public void CombinationDescriptionGivesItsCasesAndFactors()
        {
            StructureAnalysisModel model = new StructureAnalysisModel();
            // Cases 1 to 3 exist, so every term of the first description resolves.
            for (int i = 1; i <= 3; i++)
                model.Analysis.LoadCases.Add(new StructLoadCase(i, "L" + i, StructLoadCase.TYPE.DEAD, false));
            StructLoadCaseCombination combination = new StructLoadCaseCombination(1, "C1", "1.35A1 + 1.5A2 - A3");
            model.Analysis.LoadCombinations.Add(combination);

            // Each term gives its factor and the case id after 'A'. "1.35A1 + 1.5A2 - A3" gives
            // (1.35, 1), (1.5, 2) and (-1, 3), because a bare A takes factor 1 and a minus sign
            // negates it.
            List<Tuple<double, StructLoadCase>> cases = combination.Cases();
            Assert.Equal(new[] { 1.35, 1.5, -1 }, cases.Select(c => c.Item1));
            Assert.Equal(new[] { 1, 2, 3 }, cases.Select(c => c.Item2.ID));

            // Without spaces, and with a case that does not exist, which is skipped.
            combination.mDef = "2A3-0.5A1+A9";
            // "2A3-0.5A1+A9" gives (2, 3) and (-0.5, 1). Case 9 is not in the model, so its term
            // adds nothing, and the order follows the text.
            cases = combination.Cases();
            Assert.Equal(new[] { 2, -0.5 }, cases.Select(c => c.Item1));
            Assert.Equal(new[] { 3, 1 }, cases.Select(c => c.Item2.ID));
        }

        [Fact]
        public void GridPolylineAndStageRecordsAreReadBackAsWritten()
        {
            StructureAnalysisModel model = new StructureAnalysisModel();
            // A plane flagged Off is no storey; a surface keeps its kind of tributary areas.
            Assert.False(StructGridPlane.Parse(Tabs("GRID_PLANE", "1", "L1", "Off", "0", "3.5", "0.1", "0.2")).IsStorey);
            Assert.False(StructGridSurface.Parse(Tabs("GRID_SURFACE", "1", "S", "1", "2", "all", "0.01", "TWO_COMPLEX", "0", "LEGACY")).mSimpleTribAreas);
            Assert.True(StructGridSurface.Parse(Tabs("GRID_SURFACE", "1", "S", "1", "2", "all", "0.01", "TWO_SIMPLE", "0", "LEGACY")).mSimpleTribAreas);
            // A surface is written under the keyword its parser reads.
            StructGridSurface surface = new StructGridSurface(3, "S3", 1) { Span = StructGridSurface.SPAN.TWO, Angle = 30 };
            model.Analysis.GridSurfaces.Add(surface);
            // The written record is parsed as it stands, without swapping the keyword.
            StructGridSurface readSurface = StructGridSurface.Parse(surface.ToString(GSAVersion.v10));
            Assert.Equal(new object[] { 3, StructGridSurface.SPAN.TWO, 30.0 }, new object[] { readSurface.objectId, readSurface.Span, readSurface.Angle });

            // A plane written in the older layout reads back its elevation and heights.
            StructGridPlane plane = new StructGridPlane(2, "L2", 0, 3.5) { Below = 0.1, Above = 0.2 };
            model.Analysis.GridPlanes.Add(plane);
            string[] planeFields = plane.ToString(GSAVersion.v8_5).Split('\t');
            // The v8_5 record starts with a different first field, which is replaced by GRID_PLANE
            // before parsing.
            planeFields[0] = "GRID_PLANE";
            StructGridPlane readPlane = StructGridPlane.Parse(Tabs(planeFields));
            Assert.Equal(new[] { 3.5, 0.1, 0.2 }, new[] { readPlane.Elevation, readPlane.Below, readPlane.Above });

            // A polyline is read back with its vertices in both the newer and the older layout.
            StructPolyLine outline = new StructPolyLine(1, "Bay", new Polyline(new[] { new Point3d(0, 0, 0), new Point3d(4, 0, 0), new Point3d(4, 3, 0) }));
            model.Analysis.PolyLines.Add(outline);
            // The v10 record is parsed under POLYLINE and the v8_6 record under GRID, and both
            // must give the same three vertices.
            foreach (Tuple<GSAVersion, string> layout in new[] { Tuple.Create(GSAVersion.v10, "POLYLINE"), Tuple.Create(GSAVersion.v8_6, "GRID") })
            {
                string[] fields = outline.ToString(layout.Item1).Split('\t');
                fields[0] = layout.Item2;
                Assert.Equal(outline.Vertices.ToArray(), StructPolyLine.Parse(Tabs(fields)).Vertices.ToArray());
            }

            // From version 4 a stage writes its age before its lock group.
            StructStage stage = new StructStage(1, "S1", System.Drawing.Color.Empty, "1 2", 0.5, 28, "G1");
            model.Analysis.Stages.Add(stage);
            List<string> stageFields = Fields(stage.ToString(GSAVersion.v10), 4855).ToList();
            // The first field is swapped for the parser's keyword, and ParseStageFields takes the
            // field list directly.
            stageFields[0] = S(4779);
            StructStage readStage = StructStage.ParseStageFields(stageFields);
            Assert.Equal(28, readStage.TimeValue);
            Assert.Equal("G1", readStage.ListLock);
        }

        [Fact]
        public void AnalysisTaskRecordIsWrittenAndNotReadBack()
        {
            StructureAnalysisModel model = new StructureAnalysisModel();
            // Task 1, "Static", has stage 0, empty case text, and a parameter object built from
            // 0.001.
            StructTaskGss task = new StructTaskGss(1, "Static", 0, "", new StructTaskGss.StructTaskGssParam(0.001));
            model.Analysis.Tasks.Add(task);
            StructAnalysisCase analysisCase = new StructAnalysisCase(3, "Dead", 1, "L1");
            model.Analysis.AnalysisCases.Add(analysisCase);

            // keyword, id, name, stage and solution, start mode, modes, iterations, case names
            string[] written = Fields(task.ToString(GSAVersion.v10), 30407);
            Assert.Equal(S(30057), written[0]);
            // The third field joins stage 0 and STATIC with a table entry between them.
            Assert.Equal(new[] { "1", "Static", "0" + S(30456) + "STATIC", "1", "1", "128", S(29969), S(29996), S(29996) }, written.Skip(1).Take(9));
            // The solver settings go in their own record, with the enum prefixes cut from v4 on.
            string[] param = Fields(task.Param.ToString(1, GSAVersion.v10), 30640);
            // Param.ToString(1, version) writes the settings for task 1. Its first field is a
            // table entry followed by the task id.
            Assert.Equal(new[] { S(30651) + "1", "SPARSE_DIRECT", "LINE_JACOBI" }, param.Take(3));
            // Before v4 the solver value keeps its SOLVER_ prefix.
            Assert.Equal("SOLVER_SPARSE_DIRECT", Fields(task.Param.ToString(1, GSAVersion.v8_6), 30640)[1]);
            // The analysis case fields are id 3, name "Dead", task 1 and description "L1".
            Assert.Equal(new[] { S(25194), "3", "Dead", "1", "L1" }, Fields(analysisCase.ToString(GSAVersion.v10), 26139));

            // Tasks are written to the program but never read back from it.
            Assert.Null(StructTask.Parse(Tabs(written)));
        }

        /// <summary>
        /// Raw output rows that a test builds, served through the automation surface the results
        /// classes read: one row of values per output code and id.
        /// </summary>
        private sealed class RowsComAuto : GSAComAuto
        {
            /// <summary>
            /// The key is (output code, id), and each array holds one value per position, node or
            /// corner.
            /// </summary>
            internal readonly Dictionary<Tuple<int, int>, double[]> Rows = new Dictionary<Tuple<int, int>, double[]>();
            /// <summary>
            /// Output_1DElemPos reads this map by the key it is given. A key that is missing
            /// throws.
            /// </summary>
            internal readonly Dictionary<int, double> Positions = new Dictionary<int, double>();
            /// <summary>
            /// This holds the data reference from the last Output_Init, and Row looks up rows under
            /// it. Rows added for other codes stay hidden until their code is initialised.
            /// </summary>
            private int code;

            internal void Add(int opCode, int id, params double[] values)
            {
                // A second Add with the same code and id replaces the row.
                Rows[Tuple.Create(opCode, id)] = values;
            }

            private double[] Row(int id)
            {
                double[] row;
                // Returns null when there is no row for the current code and id.
                return Rows.TryGetValue(Tuple.Create(code, id), out row) ? row : null;
            }

            /// <summary>
            /// These members do nothing and return fixed values.
            /// </summary>
            public override object ComAuto { get { return null; } }
            public override short NewFile() { return 0; }
            public override short Close() { return 0; }
            public override short Open(string filePath) { return 1; }
            public override short SaveAs(string filePath) { return 1; }
            public override object GwaCommand(string command) { return null; }
            public override short SetLocale(Gsa_10_0.Locale locale) { return 0; }
            public override string VersionString() { return ""; }
            public override short Delete(string sContent) { return 0; }
            public override short Output_Init(int iFlags, string sAxis, string sCase, int iDataRef, int iNumEqInt1DPos)
            {
                code = iDataRef;
                // Case A1 starts with 0 and any other case gives 1. A2 therefore yields no node
                // set, and A9 yields a null 2D entry.
                return (short)(sCase == "A1" ? 0 : 1);
            }
            public override short Output_SetStage(int iStage) { return 0; }
            /// <summary>
            /// Returns 0 when no row exists, which the extractors treat as no data for that id.
            /// </summary>
            public override short Output_DataExist(int iRef) { return (short)(Row(iRef) == null ? 0 : 1); }
            public override string Output_DataTitle(int iFlags) { return "Title"; }
            /// <summary>
            /// The row length serves as the number of positions, so three values give three
            /// positions.
            /// </summary>
            public override int Output_NumElemPos(int iRef) { return Row(iRef) == null ? 0 : Row(iRef).Length; }
            public override double Output_1DElemPos(int iRef) { return Positions[iRef]; }
            public override object Output_Extract(int iRef, int iPos) { return Row(iRef)[iPos]; }
            public override short Output_Extract_CutAssembly(int reference, bool avg2DStress, bool disp, string caseDescription, string axis, out GsaResultsWrapper[] results)
            {
                results = new GsaResultsWrapper[0];
                return 1;
            }
            public override short Output_Init_Arr(int flags, string axis, string caseDescription, Gsa_10_0.ResHeader header, int num1dpos) { return 1; }
            /// <summary>
            /// The unit is checked as the mUnit of the 1D forces set.
            /// </summary>
            public override string Output_UnitString() { return "kN"; }
            public override short Analyse(object task) { return 0; }
            public override void UpdateViews() { }
        }

        /// <summary>
        /// Builds four nodes at the corners of a 4 by 3 rectangle, line element 1 from node 1 to
        /// node 2, and quad element 2 on all four nodes. Id 9 is never an element.
        /// </summary>
        private static StructureAnalysisModel PlateAndBeamModel()
        {
            StructureAnalysisModel model = new StructureAnalysisModel();
            model.Analysis.AddNode(new GSANode(1, new Point3d(0, 0, 0)));
            model.Analysis.AddNode(new GSANode(2, new Point3d(4, 0, 0)));
            model.Analysis.AddNode(new GSANode(3, new Point3d(4, 3, 0)));
            model.Analysis.AddNode(new GSANode(4, new Point3d(0, 3, 0)));
            model.Analysis.AddElement(new GSALineElem(1, 1, 1, 2));
            model.Analysis.AddElement(new Quad4Elem(2, 1, new[] { 1, 2, 3, 4 }));
            return model;
        }

        [Fact]
        public void BeamForcesRowsBecomeOneResultSetPerCase()
        {
            StructureAnalysisModel model = PlateAndBeamModel();
            RowsComAuto com = new RowsComAuto();
            // Key 1 maps to 0.5, which the set's middle position is checked against.
            com.Positions[1] = 0.5;
            // Each force component has its own output code, and three values per row give three
            // positions.
            com.Add((int)GSAOutputs.Element1DForce_Fx_I, 1, 10, 11, 12);
            com.Add((int)GSAOutputs.Element1DForce_Fy_I, 1, 20, 21, 22);
            com.Add((int)GSAOutputs.Element1DForce_Fz_I, 1, 30, 31, 32);
            com.Add((int)GSAOutputs.Element1DForce_Mxx_I, 1, 40, 41, 42);
            com.Add((int)GSAOutputs.Element1DForce_Myy_I, 1, -50, -51, -52);
            com.Add((int)GSAOutputs.Element1DForce_Mzz_I, 1, 60, 61, 62);

            // Element 9 does not exist and is left out.
            List<object> sets = new GSA1dForcesExtract(new List<int> { 1, 9 }, new List<string> { "A1" }, new Results1DOption(), model).getResults(com);

            ResultSet1dElementForces forces = Assert.IsType<ResultSet1dElementForces>(Assert.Single(sets));
            Assert.Equal("A1", forces.mCase);
            Assert.Equal("kN", forces.mUnit);
            Assert.Equal(new[] { 1 }, forces.mIDs);
            Assert.Equal(new[] { 10.0, 11, 12 }, forces.mResultFx[0]);
            Assert.Equal(new[] { 30.0, 31, 32 }, forces.mResultFz[0]);
            Assert.Equal(new[] { -50.0, -51, -52 }, forces.mResultMyy[0]);
            Assert.Equal(new[] { 60.0, 61, 62 }, forces.mResultMzz[0]);
            Assert.Equal(3, forces.mPos[0].Count);
            Assert.Equal(0.5, forces.mPos[0][1]);

            // Absolute values drop the signs.
            List<object> absolute = new GSA1dForcesExtract(new List<int> { 1 }, new List<string> { "A1" }, new Results1DOption(true, false, 1), model).getResults(com);
            Assert.Equal(new[] { 50.0, 51, 52 }, ((ResultSet1dElementForces)absolute[0]).mResultMyy[0]);

            // Strain energy leaves the missing element out of its ids as well as its values.
            com.Add(14004001, 1, 5, 6, 7);
            com.Add(14004002, 1, 0, 0, 0);
            com.Add(14004003, 1, 0, 0, 0);
            // The ids come in the order 9, 1. Because 9 drops out of both mIDs and mResults,
            // result 0 is element 1's row.
            ResultSet1dElements energy = (ResultSet1dElements)new GSA1dStrainEnergyExtract(new List<int> { 9, 1 }, new List<string> { "A1" }, new Results1DOption(), model).getResults(com)[0];
            Assert.Equal(new[] { 1 }, energy.mIDs);
            Assert.Equal(new[] { 5.0, 6, 7 }, energy.mResults[0]);
        }

        [Fact]
        public void NodeDisplacementRowsBecomeVectorsWithExtremesByLength()
        {
            StructureAnalysisModel model = PlateAndBeamModel();
            RowsComAuto com = new RowsComAuto();
            // X, Y and Z come from three output codes; node 3 has no data and reads as zero.
            foreach (int node in new[] { 1, 2, 4 })
            {
                com.Add(12001001, node, node == 2 ? 0.003 : 0.001);
                com.Add(12001002, node, node == 2 ? 0.004 : 0.0);
                com.Add(12001003, node, node == 4 ? -0.0045 : 0.0);
            }

            // Two cases are requested, but only A1 can start.
            List<object> sets = new GSANodeDisplacementExtract(new List<int> { 1, 2, 3, 4 }, new List<string> { "A1", "A2" }, model).getResults(com);

            // Case A2 cannot be started and gives no set.
            ResultSetNode set = Assert.IsType<ResultSetNode>(Assert.Single(sets));
            Assert.Equal("A1", set.mCase);
            Assert.Equal(new[]
            {
                new Vector3d(0.001, 0, 0), new Vector3d(0.003, 0.004, 0), Vector3d.Zero, new Vector3d(0.001, 0, -0.0045)
            }, set.mResults);
            // Node 2 has the largest length, even though node 4 has the largest single component.
            // The smallest is node 3's zero vector.
            Assert.Equal(new Vector3d(0.003, 0.004, 0), set.mMax);
            Assert.Equal(Vector3d.Zero, set.mMin);
        }

        [Fact]
        public void ShellStressRowsBecomeOneSetPerRequestedStress()
        {
            StructureAnalysisModel model = PlateAndBeamModel();
            RowsComAuto com = new RowsComAuto();
            // There is one value per corner node of element 2, in node order.
            com.Add((int)GSAOutputs.Element2DStress_Surface_maxInPlane_I, 2, 1.5e6, 2.5e6, -0.5e6, 3e6);
            com.Add((int)GSAOutputs.Element2DStress_Surface_VonMises_I, 2, 4e6, 5e6, 6e6, 7e6);

            // The boolean flags pick the derived stresses. Two are true, so two sets come back:
            // max in-plane first, then von Mises.
            List<object> sets = new GSAResults2dDerivedStress(new List<int> { 2 }, new List<string> { "A1" }, true, false, false, true, false, new Results2DOption(), model).getResults(com);

            Assert.Equal(2, sets.Count);
            ResultSet2dElements max = Assert.IsType<ResultSet2dElements>(sets[0]);
            Assert.Equal(new[] { 2 }, max.mIDs);
            // mNodes lists the quad's four nodes followed by a trailing 0.
            Assert.Equal(new[] { 1, 2, 3, 4, 0 }, max.mNodes[0]);
            Assert.Equal(new[] { 1.5e6, 2.5e6, -0.5e6, 3e6 }, max.mResults[0]);
            // The extremes range over the element's four values, from -0.5e6 up to 3e6.
            Assert.Equal(3e6, max.mMax);
            Assert.Equal(-0.5e6, max.mMin);
            ResultSet2dElements vonMises = Assert.IsType<ResultSet2dElements>(sets[1]);
            Assert.Equal(new[] { 4e6, 5e6, 6e6, 7e6 }, vonMises.mResults[0]);

            // An id with no element in the model is passed over.
            Assert.Equal(new[] { 2 }, Assert.IsType<ResultSet2dElements>(new GSAResults2dDerivedStress(new List<int> { 2, 9 }, new List<string> { "A1" }, true, false, false, true, false, new Results2DOption(), model).getResults(com)[0]).mIDs);

            // A case the program cannot start gives a null entry in place of the set.
            Assert.Null(new GSAResults2dDerivedStress(new List<int> { 2 }, new List<string> { "A9" }, true, false, false, false, false, new Results2DOption(), model).getResults(com)[0]);
        }

        [Fact]
        public void ResultBlockRunsFromItsCaseLineToTheDelimiter()
        {
            List<string> lines = new List<string> { "title", "ANALYSIS_CASE\tA1", "1\t2.5", "#==========", "end" };
            // Starting from 0, the block runs from the ANALYSIS_CASE line at index 1 to the
            // delimiter at index 3.
            Assert.Equal(new[] { 1, 3 }, StructureImporter.FindSectionIndexRange(lines, 0));
            // Starting from 2, past the case line, no block is found and the result is null.
            Assert.Null(StructureImporter.FindSectionIndexRange(lines, 2));
        }

        [Fact]
        public void MemberForceRowsRisingFromNodeToNodeGiveAContourOverTheirWholeRange()
        {
            StructureAnalysisModel model = PlateAndBeamModel();
            // The header names the columns and the line after it is passed over; each node's
            // value is higher than the one before.
            List<string> lines = new List<string> { "CYCLE\tANALYSIS_CASE\tSTAGE", "", "0\t1\t0", "0\t2\t10", "0\t3\t20", "0\t4\t30" };
            RhinoDoc doc = RhinoDoc.ActiveDoc;
            // A fresh GUID in the name lets the object be found among whatever else is in the
            // active document.
            string name = "Forces" + Guid.NewGuid().ToString("N");

            Assert.True(StructureImporter.ImportMemberForceDiagram(model, lines, name, "", "", 1, true, 0, 1));

            RhinoObject obj = Assert.Single(doc.Objects.GetObjectList(null), o => o.Attributes.Name != null && o.Attributes.Name.StartsWith(name));
            Mesh mesh = Assert.IsType<Mesh>(obj.Geometry);
            // The colours use the value normalised over 0 to 30: vertex 0 at 0 gets
            // contourColour(0) and vertex 3 at 30 gets contourColour(1).
            Assert.Equal(ggBasic.contourColour(0).ToArgb(), mesh.VertexColors[0].ToArgb());
            Assert.Equal(ggBasic.contourColour(1).ToArgb(), mesh.VertexColors[3].ToArgb());
        }

        [Fact]
        public void ResultsTextFileBecomesAContourMeshOverTheModel()
        {
            StructureAnalysisModel model = PlateAndBeamModel();
            // A unique name under the temp folder keeps parallel runs from sharing a file.
            string path = Path.Combine(Path.GetTempPath(), "results-" + Guid.NewGuid().ToString("N") + ".txt");
            // A header row naming the columns, then one row per node; two rows for node 4 are
            // averaged.
            File.WriteAllLines(path, new[]
            {
                "ID\tREFERENCE_POINT\tMID_OFFSET_Y",
                "a\t1\t0", "b\t2\t10", "c\t3\t20", "d\t4\t25", "e\t4\t35"
            });
            RhinoDoc doc = RhinoDoc.ActiveDoc;
            string name = "Results" + Guid.NewGuid().ToString("N");
            try
            {
                // The imported rows are taken from the file just written.
                Assert.True(StructureImporter.ImportSurfaceBounds(model, File.ReadAllLines(path).ToList(), name, "", "", 0, 1, true));

                // Only the first component varies, so one mesh: a vertex per node, the quad as its
                // face, coloured from the lowest value to the highest.
                RhinoObject obj = Assert.Single(doc.Objects.GetObjectList(null), o => o.Attributes.Name.StartsWith(name));
                Mesh mesh = Assert.IsType<Mesh>(obj.Geometry);
                Assert.Equal(4, mesh.Vertices.Count);
                Assert.Equal(1, mesh.Faces.Count);
                Assert.Equal(ggBasic.contourColour(0).ToArgb(), mesh.VertexColors[0].ToArgb());
                // Node 2's 10 over the range 0 to 30 gives 10/30. Node 4 averages 25 and 35 to 30,
                // the top of the range, so vertex 3 gets contourColour(1).
                Assert.Equal(ggBasic.contourColour(10.0 / 30).ToArgb(), mesh.VertexColors[1].ToArgb());
                Assert.Equal(ggBasic.contourColour(1).ToArgb(), mesh.VertexColors[3].ToArgb());
            }
            finally
            {
                // The file is deleted in finally, so a failed assertion leaves no file behind.
                File.Delete(path);
            }
        }
    }
}
