using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Rhino;
using Rhino.Commands;
using Rhino.DocObjects;
using Rhino.Geometry;
using Rhino.PlugIns;
using Xunit;

using ZenviNia.Forms;
using ZenviNia.Structure;
using ZenviNia.Structure.GSA;

namespace ZenviNia.Tests
{
    /// <summary>
    /// The Rhino plug-in as the host starts it: loaded through OnLoad, its .gwa import, its
    /// commands run by name with the answers to their prompts typed on standard input, and the
    /// model reading behind the import's licence gate.
    /// </summary>
    public class RhinoPlugInTests
    {
        private static ggPluginAssembly LoadPlugIn(RhinoDoc doc)
        {
            RhinoDoc.ActiveDoc = doc;
            ggPluginAssembly plugIn = new ggPluginAssembly();
            string errorMessage = "";
            Assert.Equal(LoadReturnCode.Success, plugIn.Load(ref errorMessage));
            return plugIn;
        }

        private static Result Run(RhinoDoc doc, string name, string typed)
        {
            TextReader stdin = Console.In;
            Console.SetIn(new StringReader(typed));
            try
            {
                return Command.Find(ggPluginAssembly.strCmdPref + name).Run(doc, RunMode.Scripted);
            }
            finally
            {
                Console.SetIn(stdin);
            }
        }

        [Fact]
        public void PlugInLoadsAndHandsItsGwaFileToTheModelImport()
        {
            RhinoDoc doc = new RhinoDoc();
            ggPluginAssembly plugIn = LoadPlugIn(doc);
            Assert.True(SolviFenUtil.Instance.EventWatcher.IsEnabled());

            // The import replaces the plug-in's model, then stops at the licence refusal.
            StructureAnalysisModel before = SolviFenUtil.Instance.AnalysisModel;
            Assert.False(plugIn.Import(Path.Combine(Path.GetTempPath(), "plugin-host.gwa"), doc));
            Assert.NotSame(before, SolviFenUtil.Instance.AnalysisModel);
        }

        [Fact]
        public void CommandsThatNeedNoLicenceRunByName()
        {
            RhinoDoc doc = new RhinoDoc();
            LoadPlugIn(doc);

            TextWriter stdout = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                Assert.Equal(Result.Success, Run(doc, "Version", ""));
            }
            finally
            {
                Console.SetOut(stdout);
            }
            Assert.Contains(" Version " + typeof(ggPluginAssembly).Assembly.GetName().Version, output.ToString());

            Assert.Equal(Result.Success, Run(doc, "DisableEventWatcher", ""));
            Assert.False(SolviFenUtil.Instance.EventWatcher.IsEnabled());

            Assert.Equal(Result.Success, Run(doc, "SaveSettings", ""));

            SolviFenUtil.Instance.AnalysisModel.Analysis.AddNode(new GSANode(1, new Point3d(1, 2, 3)));
            Assert.Equal(Result.Success, Run(doc, "ResetModel", ""));
            Assert.Null(SolviFenUtil.Instance.AnalysisModel.Analysis.GsaNodes[1]);
        }

        [Fact]
        public void DeleteModelTakesTypedAnswersAndBlanksTheChosenObjectsData()
        {
            RhinoDoc doc = new RhinoDoc();
            LoadPlugIn(doc);
            ObjectAttributes tagged = new ObjectAttributes();
            tagged.SetUserString(StructureAnalysisModel.UserStringKey, "1");
            Guid id = doc.Objects.AddPoint(new Point3d(0, 0, 0), tagged);

            Assert.Equal(Result.Success, Run(doc, "DeleteModel", "Reset=Specific\n" + id + "\n"));
            Assert.Equal("", doc.Objects.Find(id).Attributes.GetUserString(StructureAnalysisModel.UserStringKey));
        }

        [Fact]
        public void EnterOnDeleteModelKeepsAllAndDeletesTheModel()
        {
            RhinoDoc doc = new RhinoDoc();
            LoadPlugIn(doc);
            for (int i = 1; i <= 3; i++)
                SolviFenUtil.Instance.AnalysisModel.Analysis.AddNode(new GSANode(i, new Point3d(i, 0, 0)));

            Assert.Equal(Result.Success, Run(doc, "DeleteModel", "\n"));
            Assert.Equal(0, SolviFenUtil.Instance.AnalysisModel.Analysis.GsaNodes.Count);
        }

        [Fact]
        public void LabelsAreShownAsTheVisibleAnswerIsTyped()
        {
            RhinoDoc doc = new RhinoDoc { ModelUnitSystem = UnitSystem.Millimeters };
            LoadPlugIn(doc);
            StructureAnalysisModel model = SolviFenUtil.Instance.AnalysisModel;
            model.Analysis.AddNode(new GSANode(1, Point3d.Origin));
            model.Analysis.AddNode(new GSANode(2, new Point3d(2, 0, 0)));
            model.Analysis.AddElement(new GSAElement(1, 1, 1, 2) { Guid = doc.Objects.AddPolyline(new[] { Point3d.Origin, new Point3d(2000, 0, 0) }) });

            Run(doc, "LabelNodes", "Visible=No\n\n");
            Run(doc, "LabelElems", "Visible=True\n\n");

            Assert.False(StructureModel.DocOptions.bVisNodeLabels);
            Assert.True(StructureModel.DocOptions.bVisElemLabels);
            // The element's label stands at its middle in document millimetres.
            Assert.Equal(new Point3d(1000, 0, 0), Assert.Single(model.Materials.ElementPoints).Point);
        }

        [Fact]
        public void DrawingAroundNodesTakesTheElementRangesOfItsObjectsAndRedrawsAgain()
        {
            RhinoDoc doc = new RhinoDoc();
            LoadPlugIn(doc);
            StructureAnalysisModel model = SolviFenUtil.Instance.AnalysisModel;
            model.Analysis.AddNode(new GSANode(1, Point3d.Origin));
            model.Analysis.AddNode(new GSANode(2, new Point3d(2, 0, 0)));
            Func<string, List<int>> draw = range =>
            {
                ObjectAttributes ranged = new ObjectAttributes();
                ranged.SetUserString(StructKeys.RangeAttributeKey, range);
                model.Analysis.AddElement(new GSAElement(1, 1, 1, 2) { originalGuid = doc.Objects.AddCurve(new LineCurve(Point3d.Origin, new Point3d(2, 0, 0)), ranged) });
                List<int> drawn = new List<int>();
                Assert.True(model.DrawAnalysisGeometry(doc, new List<StructNode>(), drawn, new List<int>(), new List<int>(), new List<int>(), new List<int>(), new List<int> { 1 }));
                return drawn;
            };

            Assert.Equal(new[] { 1, 4, 5 }, draw("x,4,5"));
            // A range with a field that is no number adds nothing, and redraw comes back on.
            Assert.Equal(new[] { 1 }, draw("x,a,b"));
            Assert.True(SolviFenUtil.Instance.EventWatcher.IsEnabled());
        }

        [Fact]
        public void ViewingANodeListHidesTheNodesThatItLeavesOut()
        {
            RhinoDoc doc = new RhinoDoc();
            LoadPlugIn(doc);
            Guid[] ids = new Guid[3];
            for (int i = 1; i <= 2; i++)
            {
                ObjectAttributes tagged = new ObjectAttributes();
                tagged.SetUserString(StructureAnalysisModel.UserStringKey, string.Join("\t", EncodedStringTable.GetString(21991), i.ToString(), "", "USERDEFINED", i.ToString(), "0", "0"));
                ids[i] = doc.Objects.AddPoint(new Point3d(i, 0, 0), tagged);
            }

            Assert.Equal((int)Result.Success, ssiUtilListApply.applyList(false, true, true, "1"));
            Assert.False(doc.Objects.Find(ids[1]).IsHidden);
            Assert.True(doc.Objects.Find(ids[2]).IsHidden);
        }

        [Fact]
        public void MeshToGwaPutsTwoQuadsOnTheClipboard()
        {
            RhinoDoc doc = new RhinoDoc();
            LoadPlugIn(doc);
            Mesh mesh = new Mesh();
            for (int i = 0; i < 6; i++)
                mesh.Vertices.Add(i % 3, i / 3, 0);
            mesh.Faces.AddFace(0, 1, 4, 3);
            mesh.Faces.AddFace(1, 2, 5, 4);
            Guid id = doc.Objects.AddMesh(mesh);
            Clipboard.Clear();

            Assert.Equal(Result.Success, Run(doc, "MeshToGWA", "AmendLimit=7\nGSAGroup=3\n" + id + "\n"));
            // Six node records, then the two flat quads as element records, with the property
            // and group typed at the prompt.
            string[] records = Clipboard.GetText().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(8, records.Length);
            Assert.All(records.Skip(6), r => Assert.StartsWith(EncodedStringTable.GetString(23340), r));
            string d = EncodedStringTable.GetString(23496);
            Assert.All(records.Skip(6), r => Assert.Contains("QUAD4" + d + "7" + d + "3" + d, r));
        }

        [Fact]
        public void NodesFromPointsTakeTheNextIdOfTheModel()
        {
            RhinoDoc doc = new RhinoDoc();
            LoadPlugIn(doc);
            SolviFenUtil.Instance.AnalysisModel.Analysis.AddNode(new GSANode(1, Point3d.Origin));
            SolviFenUtil.Instance.AnalysisModel.Analysis.AddNode(new GSANode(2, new Point3d(1, 0, 0)));
            Guid id = doc.Objects.AddPoint(new Point3d(5, 0, 0), new ObjectAttributes());

            Assert.Equal(Result.Success, Run(doc, "GenNodesFromPoints", id + "\n\n\n"));
            Assert.EndsWith(EncodedStringTable.GetString(215) + "3", doc.Objects.Find(id).Attributes.Name);
        }

        [Fact]
        public void GwaFileIsReadIntoTheModelBehindTheImportGate()
        {
            string path = Path.Combine(Path.GetTempPath(), "plugin-import-" + Guid.NewGuid().ToString("N") + ".gwa");
            string node = EncodedStringTable.GetString(21991);
            File.WriteAllLines(path, new[]
            {
                string.Join("\t", node, "1", "", "USERDEFINED", "0", "0", "0"),
                string.Join("\t", node, "2", "", "USERDEFINED", "4", "0", "0"),
                string.Join("\t", "MEMB", "1", "", "USERDEFINED", "BEAM", "1", "1", "1", "2"),
            });
            List<string> lines = new List<string>(File.ReadAllLines(path));
            File.Delete(path);
            StructureAnalysisModel model = new StructureAnalysisModel(0.001);

            List<string> problems = new List<string>();
            Assert.False(model.ParseRecordList(lines, StructObj.STATUS.ACTIVE, true, ref problems));

            // What the gate guards: each record made into its object, then nodes and elements
            // registered together.
            List<GSANode> nodes = new List<GSANode>();
            List<GSAElement> elements = new List<GSAElement>();
            foreach (string line in lines)
            {
                StructObj obj = model.CreateObjectFromFields(TextParsing.SplitTabDelimitedLine(line));
                if (obj is GSAElement element)
                    elements.Add(element);
                else if (obj is GSANode gsaNode)
                    nodes.Add(gsaNode);
            }
            model.RegisterParsedObjects(nodes, elements);

            Assert.Equal(new Point3d(4, 0, 0), model.Analysis.GsaNodes[2].Point);
            Assert.Equal(new[] { 1, 2 }, model.Analysis.Elements[1].NodeIndices);
        }
    
        [Fact]
        public void PanelsAndListDialogOpenWithTheirImages()
        {
            LoadPlugIn(new RhinoDoc());
            using (Form host = new Form())
            {
                ggPropDialog properties = new ggPropDialog();
                formLists lists = new formLists();
                host.Controls.Add(properties);
                host.Controls.Add(lists);
                host.Show();
                DataGridView grid = (DataGridView)properties.Controls.Find("dataGridView1", false)[0];
                Assert.NotNull(((DataGridViewImageColumn)grid.Columns["PropFEA"]).Image);
                Assert.NotNull(((Button)lists.Controls.Find("btGetNodeList", true)[0]).Image);
            }

            // A list that can't be typed into starts on its first name, so OK never returns none.
            using (ListDlg dialog = new ListDlg(new[] { "supports", "loads" }, "OK", "Cancel", "Lists", false))
            {
                dialog.Show();
                Assert.Equal(ComboBoxStyle.DropDownList, dialog.ListComboBox.DropDownStyle);
                Assert.Equal("supports", dialog.ListComboBox.Text);
            }
        }
    }
}
