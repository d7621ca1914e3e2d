using System.IO;
using System.Linq;
using Rhino.Geometry;
using Xunit;

using ZenviNia.Ifc;
using ZenviNia.STEP;

namespace ZenviNia.Tests
{
    public class IfcTests
    {
        private static string DataSection(string step)
        {
            return step.Substring(step.IndexOf("DATA;"));
        }
        private static DatabaseIfc ReadBack(DatabaseIfc db)
        {
            DatabaseIfc result = new DatabaseIfc();
            result.ReadSTEP(new StringReader(db.ToSTEP("model.ifc")));
            return result;
        }

        [Fact]
        public void StepLineIsSplitIntoReferencesStringsEnumerationsAndNestedLists()
        {
            Assert.True(ParserSTEP.ParseLine("#12= IfcThing(#5,'It''s (a,b)',.T.,$,*,((1.,2.5E-3),(-3.)),IFCLABEL('x'));", out int id, out string keyword, out string attributes));
            Assert.Equal(12, id);
            Assert.Equal("IFCTHING", keyword);
            var fields = ParserSTEP.SplitLineFields(attributes);
            Assert.Equal(7, fields.Count);
            Assert.Equal(5, ParserSTEP.ParseLink(fields[0]));
            Assert.Equal("It's (a,b)", ParserSTEP.ParseString(fields[1]));
            Assert.Equal("T", ParserSTEP.ParseEnum(fields[2]));
            Assert.True(double.IsNaN(ParserSTEP.ParseDouble(fields[3])));
            Assert.Equal(0, ParserSTEP.ParseLink(fields[4]));
            var rows = ParserSTEP.SplitList(fields[5]);
            Assert.Equal(new[] { 1, 0.0025 }, ParserSTEP.SplitList(rows[0]).Select(ParserSTEP.ParseDouble));
            Assert.Equal(-3, ParserSTEP.ParseDouble(ParserSTEP.SplitList(rows[1])[0]));
            Assert.Equal("IFCLABEL", ParserSTEP.TypeOfValue(fields[6]));
            Assert.Equal("x", ParserSTEP.ParseString(fields[6]));
        }

        [Fact]
        public void DatabaseWrittenToStepReadsBackEqual()
        {
            DatabaseIfc db = new DatabaseIfc(ModelView.Ifc4NotAssigned);
            IfcCartesianPoint point = new IfcCartesianPoint(db, 1.5, -2, 3e-5);
            IfcLocalPlacement placement = new IfcLocalPlacement(null, new IfcAxis2Placement3D(point, new IfcDirection(db, 0, 0, 1), null));
            new IfcMaterial(db, "Steel 'S355' \u00e9") { Category = "Steel" };
            new IfcStructuralLoadSingleForce(db) { Name = "F", Force = new Vector3d(1, 2, 3) };
            new IfcBoundaryNodeCondition(db, "Pin", true, true, true, false, false, false);

            DatabaseIfc read = ReadBack(db);

            Assert.Equal(DataSection(db.ToSTEP("model.ifc")), DataSection(read.ToSTEP("model.ifc")));
            Assert.Equal("Steel 'S355' \u00e9", read.Objects.OfType<IfcMaterial>().Single().Name);
            Assert.Equal(2, read.Objects.OfType<IfcStructuralLoadSingleForce>().Single().ForceY);
            IfcLocalPlacement readPlacement = (IfcLocalPlacement)read[placement.StepId];
            Assert.True((readPlacement.Transform() * Point3d.Origin).DistanceTo(new Point3d(1.5, -2, 3e-5)) < 1e-12);
        }

        [Fact]
        public void AnalysisModelRelationsAreRestoredFromStep()
        {
            DatabaseIfc db = new DatabaseIfc(ModelView.Ifc4DesignTransfer);
            IfcBuilding building = new IfcBuilding(db, "B");
            IfcProject project = new IfcProject(building, "P", IfcUnitAssignment.Length.Millimetre);
            IfcStructuralAnalysisModel model = new IfcStructuralAnalysisModel(building, "M", IfcAnalysisModelTypeEnum.LOADING_3D);
            IfcStructuralPointConnection a = new IfcStructuralPointConnection(model, "1", new IfcVertexPoint(new IfcCartesianPoint(db, 0, 0, 0)), 0);
            IfcStructuralPointConnection b = new IfcStructuralPointConnection(model, "2", new IfcVertexPoint(new IfcCartesianPoint(db, 5000, 0, 0)), 0);
            new IfcStructuralCurveMember(model, a, b, new IfcDirection(db, 0, 0, 1), 0) { PredefinedType = IfcStructuralCurveMemberTypeEnum.PIN_JOINED_MEMBER };
            IfcStructuralLoadCase loadCase = new IfcStructuralLoadCase(model, "Dead") { ActionSource = IfcActionSourceTypeEnum.DEAD_LOAD_G };
            new IfcStructuralPointAction(loadCase, b, new IfcStructuralLoadSingleForce(db) { ForceZ = -10 }, true);

            DatabaseIfc read = ReadBack(db);

            Assert.Equal(0.001, read.ScaleSI);
            IfcStructuralAnalysisModel readModel = read.Project.RootElement().FindStructAnalysisModel(false);
            Assert.Equal("M", readModel.Name);
            IfcStructuralCurveMember member = readModel.Members.OfType<IfcStructuralCurveMember>().Single();
            Assert.Equal(IfcStructuralCurveMemberTypeEnum.PIN_JOINED_MEMBER, member.PredefinedType);
            Assert.Equal(new[] { "1", "2" }, member.ConnectedBy.Select(x => x.RelatedStructuralConnection.Name));
            Assert.Equal(new Point3d(5000, 0, 0), ((IfcStructuralPointConnection)member.ConnectedBy[1].RelatedStructuralConnection).Coordinates);
            IfcStructuralLoadCase readCase = readModel.LoadedBy.OfType<IfcStructuralLoadCase>().Single();
            IfcStructuralPointAction action = readCase.Members.OfType<IfcStructuralPointAction>().Single();
            Assert.Equal("2", ((IfcStructuralPointConnection)action.AssignedToStructuralItem.RelatingElement).Name);
            Assert.Equal(-10, ((IfcStructuralLoadSingleForce)action.AppliedLoad).ForceZ);
        }
    }
}
