/*
 * Node, line and 2D element, member and list records are written with ToString and split on a
 * separator fetched from the string table by id, so fields are checked by position. Records for
 * the parsers are then rebuilt by hand in the field order each parser reads and parsed back
 * against the original object. The other tests cover id allocation in a store, node merging within
 * a tolerance, the search for the element that continues a line, and list definitions expanded
 * into ids. Each test builds its own model, and the one test that changes the current culture
 * restores it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Rhino.Geometry;
using Xunit;

using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.GSA;
using ZenviNia.Structure.StructLists;

namespace ZenviNia.Tests
{
    /// <summary>
    /// The model's base layer: GWA records of nodes, elements, members and lists, the stores'
    /// numbering and node merging, and list definitions. Record keywords and separators come from
    /// the (undecoded) string table, so a written record is split on its separator placeholder and
    /// records are read in the layout the parsers take.
    /// </summary>
    public class ModelBaseTests
    {
        /// <summary>
        /// Every test calls this, so no test sees nodes, elements or ids added by another.
        /// </summary>
        private static StructureAnalysisModel NewModel()
        {
            return new StructureAnalysisModel(0.001);
        }

        /// <summary>
        /// StringSplitOptions.None keeps empty fields in place, so the blank name fields of a beam
        /// stay at indices 2 and 3 and later fields keep fixed positions; index 0 holds the
        /// keyword.
        /// </summary>
        private static string[] Fields(string record, int separatorId)
        {
            return record.Split(new string[] { EncodedStringTable.GetString(separatorId) }, StringSplitOptions.None);
        }

        [Fact]
        public void NodeRecordIsWrittenAndReadBack()
        {
            StructureAnalysisModel model = NewModel();
            GSANode node = new GSANode(7, "top", new Point3d(1.5, -2, 3.25)) { Restraint = StructNodeRestraint.Pin() };
            model.Analysis.AddNode(node);

            // Field 0 is the keyword and field 3 is not checked: id and name sit at 1 and 2, the
            // coordinates at 4 to 6 and the restraint at 7.
            string[] written = Fields(node.ToString(GSAVersion.v10_2), 24496);
            Assert.Equal(new[] { "7", "top" }, written.Skip(1).Take(2));
            Assert.Equal(new[] { "1.5", "-2", "3.25" }, written.Skip(4).Take(3));
            // The pin restraint is compared as three table strings joined together, without
            // reading their content.
            Assert.Equal(EncodedStringTable.GetString(16412) + EncodedStringTable.GetString(16402) + EncodedStringTable.GetString(17252), written[7]);

            // Tab-separated record in the reader's layout under its own keyword id; the trailing 1
            // 1 1 0 0 0 group must come back as the pin restraint checked below.
            string record = string.Join("\t", EncodedStringTable.GetString(21991), written[1], written[2], "USERDEFINED", written[4], written[5], written[6],
                "", "0", EncodedStringTable.GetString(22794), "1", "1", "1", "0", "0", "0");
            GSANode read = GSANode.Parse(model, record);
            Assert.Equal(node.ID, read.ID);
            Assert.Equal(node.Name, read.Name);
            Assert.Equal(node.Point, read.Point);
            Assert.Equal(node.Restraint.ToString(), read.Restraint.ToString());
        }

        [Fact]
        public void BeamRecordIsWrittenAndReadBack()
        {
            StructureAnalysisModel model = NewModel();
            GSALineElem beam = new GSALineElem(3, 2, 10, 11) { RotationAngle = 30, groupId = 4 };
            model.Analysis.AddElement(beam);

            // id, name, document name, type, property, group, nodes, orientation node, angle
            string[] written = Fields(beam.ToString(GSAVersion.v10_2), 23496);
            Assert.Equal(new[] { "3", "", "", "BEAM", "2", "4", "10", "11", "0", "30" }, written.Skip(1).Take(10));

            // Keyword "EL_" + "BEAM", then id 3, property 2, group 4, nodes 10 and 11, orientation
            // node 0 and angle 30; the two blank name fields are dropped.
            GSALineElem read = GSALineElem.Parse(string.Join("\t", "EL_" + written[4], written[1], written[5], written[6], written[7], written[8], written[9], written[10]), model);
            Assert.Equal(ELEMTYPE.BEAM, read.mElemType);
            Assert.Equal(beam.ID, read.ID);
            Assert.Equal(beam.Property, read.Property);
            Assert.Equal(beam.GroupID, read.GroupID);
            Assert.Equal(beam.NodeIndices, read.NodeIndices);
            Assert.Equal(beam.RotationAngle, read.RotationAngle);

            // A tie writes no releases, in a field of its own, and is read back as a tie.
            GSALineElem tie = new GSALineElem(5, 2, 10, 11) { mElemType = ELEMTYPE.TIE };
            model.Analysis.AddElement(tie);
            Assert.Equal("NO_RLS", Fields(tie.ToString(GSAVersion.v10_2), 23496)[11]);
            // Same layout as the beam record: property 2, group 0, nodes 10 and 11, then zero
            // orientation node and angle.
            Assert.Equal(ELEMTYPE.TIE, GSALineElem.Parse(string.Join("\t", "EL_TIE", "5", "2", "0", "10", "11", "0", "0"), model).mElemType);
        }

        [Fact]
        public void BeamRunningOnFromTheSharedNodeIsTheAlignedOne()
        {
            // Nodes 1, 2 and 3 sit at x = 0, 1 and 2, so element 1 runs from node 1 to 2 and
            // element 2 from node 2 to 3.
            StructureAnalysisModel model = NewModel();
            for (int i = 1; i <= 3; i++)
                model.Analysis.AddNode(new GSANode(i, new Point3d(i - 1, 0, 0)));
            model.Analysis.AddElement(new GSALineElem(1, 1, 1, 2));
            model.Analysis.AddElement(new GSALineElem(2, 1, 2, 3));

            // Starts true so the assert shows the search itself wrote false for an element running
            // the same way as the +x direction.
            bool flipped = true;
            Assert.Same(model.Analysis.Elements[2], model.FindAlignedElement(new Vector3d(1, 0, 0), new Point3d(1, 0, 0), 1, 2, false, ref flipped));
            Assert.False(flipped);
        }

        [Fact]
        public void ShellRecordIsWrittenAndReadBack()
        {
            StructureAnalysisModel model = NewModel();
            Quad4Elem quad = new Quad4Elem(5, 1, new[] { 1, 2, 3, 4 }) { groupId = 2 };
            model.Analysis.AddElement(quad);

            string[] written = Fields(quad.ToString(GSAVersion.v10_2), 23496);
            Assert.Equal(new[] { "5", "", "", "QUAD4", "1", "2", "1", "2", "3", "4" }, written.Skip(1).Take(10));

            // The angle is read with a dot under a comma-decimal culture too.
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
            // Under de-DE a culture-dependent parse would not read "12.5" as twelve and a half, so
            // this checks the readers use a fixed format.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            Quad4Elem read;
            Tri6Elem tri6;
            try
            {
                // Keyword, id 5, property 1, group 2, nodes 1 to 4, angle 12.5; these match the
                // quad above apart from the angle.
                read = Quad4Elem.ParseQuad4Fields(new List<string> { EncodedStringTable.GetString(21550), "5", "1", "2", "1", "2", "3", "4", "12.5" });
                // Id 6, property 1, group 2, corners 1 2 3, mid-side nodes 7 8 9, then the angle.
                tri6 = Tri6Elem.ParseTri6Fields(new List<string> { EncodedStringTable.GetString(22490), "6", "1", "2", "1", "2", "3", "7", "8", "9", "12.5" });
            }
            finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
            Assert.Equal(12.5, read.RotationAngle);
            Assert.Equal(12.5, tri6.RotationAngle);
            Assert.Equal(quad.mElemType, read.mElemType);
            Assert.Equal(quad.Property, read.Property);
            Assert.Equal(quad.GroupID, read.GroupID);
            Assert.Equal(quad.NodeIndices, read.NodeIndices);
            Assert.True(read.Is2D());

            // A six-node triangle keeps its mid-side nodes after its corners.
            Assert.Equal(new[] { 1, 2, 3, 7, 8, 9 }, tri6.NodeIndices);
        }

        [Fact]
        public void MemberRecordWritesTypePropertyAndEndNodes()
        {
            StructureAnalysisModel model = NewModel();
            StructMember1d member = new StructMember1d(6, StructMember.MemberType.COLUMN, 3, 21, 22);
            model.Analysis.AddMember(member);

            // id, name, document name, member type, exposure, property, group, then both end nodes
            // in one field joined by their own separator.
            string[] written = Fields(member.ToString(GSAVersion.v10_2), 28339);
            Assert.Equal(new[] { "6", "", "", "COLUMN", "Default", "3", "1" }, written.Skip(1).Take(7));
            Assert.Equal("21" + EncodedStringTable.GetString(28333) + "22", written[8]);
            // The record reader does not turn member records into members.
            Assert.Null(StructMember.FromFields(written.ToList()));
        }

        [Fact]
        public void ListRecordIsWrittenAndReadBack()
        {
            // The definition holds a range, a step and an exclusion, and it must come back
            // unchanged as text.
            StructList list = new StructList(4, "supports", StructListType.NODE, "1 to 9 step 2 not 5");
            StructList read = StructList.Parse(list.ToString(GSAVersion.v10_2));
            Assert.Equal(list.ID, read.ID);
            Assert.Equal(list.Name, read.Name);
            Assert.Equal(list.Type, read.Type);
            Assert.Equal(list.Definition, read.Definition);
        }

        [Fact]
        public void StoreNumbersFromOneAndReusesFreedIds()
        {
            StructureArray<StructAxis> axes = NewModel().Analysis.Axes;
            // On an empty store the first free id from 0 is 1.
            Assert.Equal(1, axes.NextIndex(0));
            foreach (int id in new[] { 1, 2, 4 })
                axes.Add(new StructAxis(id, "a" + id, STRUCTAXISTYPE.CART, Plane.WorldXY));
            // With ids 1, 2 and 4 taken, the first gap at or after 1 is 3; after 4 the next free
            // id is 5.
            Assert.Equal(3, axes.NextIndex(1));
            Assert.Equal(5, axes.NextIndex(4));
            Assert.Equal(4, axes.Last);
            // Indexing is by id, so both the gap at 3 and an id past Last give null.
            Assert.Null(axes[3]);
            Assert.Null(axes[9]);

            // RemoveById returns the removed axis, and a second removal of the same id finds
            // nothing, so id 2 becomes free again.
            Assert.Equal("a2", axes.RemoveById(2, false).Name);
            Assert.Null(axes.RemoveById(2, false));
            Assert.Equal(2, axes.NextIndex(1));

            axes.resize(10);
            // resize(10) leaves Last at the highest id held, 4.
            Assert.Equal(4, axes.Last);
            StructAxis unnumbered = new StructAxis(0, "new", STRUCTAXISTYPE.CART, Plane.WorldXY);
            axes.Add(unnumbered);
            // An axis added with id 0 takes the lowest free id, 2, so the store holds ids 1, 2 and
            // 4.
            Assert.Equal(2, unnumbered.ID);
            Assert.Equal(3, axes.Count);
        }

        [Fact]
        public void NodesWithinToleranceAreMerged()
        {
            StructureModelData data = NewModel().Analysis;
            data.NodeTolerance = 0.001;
            GSANode first = data.FindOrCreateNode(new Point3d(1, 1, 0));
            // The two points are 0.0004 apart, inside the 0.001 tolerance, so the first node is
            // returned. The next point is 0.01 away and becomes node 2.
            Assert.Same(first, data.FindOrCreateNode(new Point3d(1.0004, 1, 0)));
            GSANode second = data.FindOrCreateNode(new Point3d(1.01, 1, 0));
            Assert.NotSame(first, second);
            Assert.Equal(2, second.ID);

            data.SetNodeFlag(first, false);
            Assert.Null(data.FindNode(new Point3d(1, 1, 0)));
            // Once the flag is cleared, FindNode no longer returns the first node, and a new node
            // at another point takes id 1 again.
            Assert.Equal(1, data.FindOrCreateNode(new Point3d(5, 5, 5)).ID);

            // Structural nodes merge within the tolerance the caller gives.
            StructureModelData fresh = NewModel().Analysis;
            int low = 1;
            bool created;
            StructNode a = fresh.FindOrCreateStructNodeWithTolerance(new Point3d(1, 1, 0), ref low, 0.001, out created);
            Assert.Same(a, fresh.FindOrCreateStructNodeWithTolerance(new Point3d(1.0004, 1, 0), ref low, 0.001, out created));
            // The same 0.0004 gap is wider than a tolerance of 0.0001, so a different node is
            // returned.
            Assert.NotSame(a, fresh.FindOrCreateStructNodeWithTolerance(new Point3d(1.0004, 1, 0), ref low, 0.0001, out created));
        }

        [Fact]
        public void ListDefinitionsExpandRangesStepsExclusionsAndReferences()
        {
            StructureAnalysisModel model = NewModel();
            StructList.StructListStore store = model.Analysis.ListStore;
            store.Add(new StructList(1, "edge", StructListType.NODE, "20 21 22"));
            store.Add(new StructList(2, "corner", StructListType.NODE, "#1 not 21"));

            // 1 to 10 step 2 gives 1 3 5 7 9, and "not 5" removes 5.
            Assert.Equal(new[] { 1, 3, 7, 9 }, new StructList(0, "", StructListType.NODE, "1 to 10 step 2 not 5").getIDs(store));
            // "corner" resolves list 2, which takes list 1 (20 21 22) without 21; with 1 and 2
            // added this gives 1 2 20 22.
            Assert.Equal(new[] { 1, 2, 20, 22 }, new StructList(0, "", StructListType.NODE, "1 2 \"corner\"").getIDs(store));
            Assert.Equal(new[] { 2, 3 }, new StructList(0, "", StructListType.NODE, "(1 to 3) not 1").GetItemList(null));
            // "all" expands over the ids passed in, 4 5 6, and then 5 is removed.
            Assert.Equal(new[] { 4, 6 }, new StructList(0, "", StructListType.NODE, "all not 5").GetItemList(new[] { 4, 5, 6 }));
            // "7*2" repeats 7 twice before 8.
            Assert.Equal(new[] { 7, 7, 8 }, StructList.splitWords(StructList.parseForParenthesisAndAsterisk("7*2 8", true, model)).Select(int.Parse));
            // Ids are sorted and each run of consecutive ids becomes "a to b", even a run of two
            // (7 to 8). A lone id such as 5 stays as it is.
            Assert.Equal("1 to 3 5 7 to 8", StructList.definitionFromIds("3 1 2 5 7 8"));
        }
    }
}
