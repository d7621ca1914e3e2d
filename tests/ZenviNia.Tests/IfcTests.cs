using System.IO;
using System.Linq;
using Rhino.Geometry;
using Xunit;

using ZenviNia.Ifc;
using ZenviNia.STEP;
using ZenviNia.Structure;
using ZenviNia.Structure.GSA;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.Tests
{
    public class IfcTests
    {
        /// <summary>
        /// Only the text from "DATA;" on is compared, which leaves out the header written before
        /// the entities; a string without "DATA;" makes Substring throw.
        /// </summary>
        private static string DataSection(string step)
        {
            return step.Substring(step.IndexOf("DATA;"));
        }
        private static DatabaseIfc ReadBack(DatabaseIfc db)
        {
            // A random temp name keeps concurrent runs from sharing a file, and the finally block
            // removes it even when writing or reading fails.
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".ifc");
            try
            {
                Assert.True(db.WriteFile(path));
                return new DatabaseIfc(path);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void StepLineIsSplitIntoReferencesStringsEnumerationsAndNestedLists()
        {
            // The line packs a doubled quote with a comma and parentheses inside the string, an
            // enumeration, an unset $, a derived *, a nested list and a typed value; the keyword
            // comes back upper-cased.
            Assert.True(ParserSTEP.ParseLine("#12= IfcThing(#5,'It''s (a,b)',.T.,$,*,((1.,2.5E-3),(-3.)),IFCLABEL('x'));", out int id, out string keyword, out string attributes));
            Assert.Equal(12, id);
            Assert.Equal("IFCTHING", keyword);
            var fields = ParserSTEP.SplitLineFields(attributes);
            // Commas inside the string and inside the nested lists do not split fields, which
            // leaves seven top-level fields.
            Assert.Equal(7, fields.Count);
            Assert.Equal(5, ParserSTEP.ParseLink(fields[0]));
            Assert.Equal("It's (a,b)", ParserSTEP.ParseString(fields[1]));
            Assert.Equal("T", ParserSTEP.ParseEnum(fields[2]));
            // An unset $ reads as NaN when parsed as a number; the derived * reads as link 0.
            Assert.True(double.IsNaN(ParserSTEP.ParseDouble(fields[3])));
            Assert.Equal(0, ParserSTEP.ParseLink(fields[4]));
            var rows = ParserSTEP.SplitList(fields[5]);
            // "1." reads as 1 and "2.5E-3" as 0.0025.
            Assert.Equal(new[] { 1, 0.0025 }, ParserSTEP.SplitList(rows[0]).Select(ParserSTEP.ParseDouble));
            Assert.Equal(-3, ParserSTEP.ParseDouble(ParserSTEP.SplitList(rows[1])[0]));
            // For a typed value the type keyword and the inner string are read separately.
            Assert.Equal("IFCLABEL", ParserSTEP.TypeOfValue(fields[6]));
            Assert.Equal("x", ParserSTEP.ParseString(fields[6]));
        }

        [Fact]
        public void DatabaseWrittenToStepReadsBackEqual()
        {
            DatabaseIfc db = new DatabaseIfc(ModelView.Ifc4NotAssigned);
            // The values are chosen to stress writing: a small exponent here, a quote and a
            // non-ASCII letter in the material name, and a NaN temperature below.
            IfcCartesianPoint point = new IfcCartesianPoint(db, 1.5, -2, 3e-5);
            IfcLocalPlacement placement = new IfcLocalPlacement(null, new IfcAxis2Placement3D(point, new IfcDirection(db, 0, 0, 1), null));
            new IfcMaterial(db, "Steel 'S355' \u00e9") { Category = "Steel" };
            new IfcStructuralLoadSingleForce(db) { Name = "F", Force = new Vector3d(1, 2, 3) };
            new IfcBoundaryNodeCondition(db, "Pin", true, true, true, false, false, false);
            new IfcStructuralLoadTemperature(db, 10, 5, double.NaN);

            DatabaseIfc read = ReadBack(db);

            // The entity lines written after a read must match the ones written first, character
            // for character.
            Assert.Equal(DataSection(db.ToSTEP("model.ifc")), DataSection(read.ToSTEP("model.ifc")));
            Assert.Equal("Steel 'S355' \u00e9", read.Objects.OfType<IfcMaterial>().Single().Name);
            Assert.Equal(2, read.Objects.OfType<IfcStructuralLoadSingleForce>().Single().ForceY);
            IfcLocalPlacement readPlacement = (IfcLocalPlacement)read[placement.StepId];
            // The placement is checked by where it moves the origin, to within 1e-12, rather than
            // by its stored parts.
            Assert.True((readPlacement.Transform() * Point3d.Origin).DistanceTo(new Point3d(1.5, -2, 3e-5)) < 1e-12);
        }

        [Fact]
        public void ModelExportedToIfcAndImportedKeepsNodesBeamAndLoad()
        {
            StructureAnalysisModel model = new StructureAnalysisModel();
            // The pin fixes the translations and leaves the rotations free, which is what the
            // restraint check below relies on.
            model.Analysis.AddNode(new GSANode(1, new Point3d(0, 0, 0)) { Restraint = StructNodeRestraint.Pin() });
            model.Analysis.AddNode(new GSANode(2, new Point3d(6, 0, 0)));
            model.Analysis.AddElement(new GSAElement(1, 1, 1, 2));
            StructLoadCase loadCase = new StructLoadCase(1, "Dead", StructLoadCase.TYPE.DEAD, false);
            model.Analysis.LoadCases.Add(loadCase);
            loadCase.createOrAddPointLoad("", "2", 0, DIRECTION.Z, -10000);

            DatabaseIfc db = model.ConvertToIfc(ModelView.Ifc4DesignTransfer, new StructureAnalysisModel.ConvertToIfcOptions());
            DatabaseIfc read = ReadBack(db);
            StructureAnalysisModel imported = new StructureAnalysisModel();
            // The scale read from the file is passed on so that lengths come back in the units
            // they were written in.
            read.Project.extractStructureAnalysis(imported, new IfcStructuralAnalysisModel.ConvertFromIfcOptions(read.ScaleSI));

            // Nodes and elements come back keyed by the ids they were exported with.
            Assert.Equal(new Point3d(6, 0, 0), imported.Analysis.GsaNodes[2].Position);
            Assert.True(imported.Analysis.GsaNodes[1].Restraint.X && !imported.Analysis.GsaNodes[1].Restraint.XX);
            Assert.Equal(new[] { 1, 2 }, imported.Analysis.Elements[1].NodeIndices);
            StructLoadNode load = imported.Analysis.Loads.OfType<StructLoadNode>().Single();
            Assert.Equal("2", load.listText);
            Assert.Equal(DIRECTION.Z, load.Direction);
            Assert.Equal(-10000, load.loadValue);
        }
    }
}
