/*
 * Checks shared utilities against known values: unit conversion factors, the model scale that
 * follows the active document's units, dot and comma number formats, and the date stored in the
 * app settings file. Two tests swap process-wide state (RhinoDoc.ActiveDoc and ggBasic.ni), and
 * one rewrites appSettings.json. Each puts the state back in a finally block, so later tests start
 * from what was there before.
 */
using System;
using System.IO;

using Rhino;
using Rhino.Geometry;
using Xunit;

namespace ZenviNia.Tests
{
    public class CoreUtilitiesTests
    {
        [Fact]
        public void UnitFactorsConvertToAndFromSIBaseUnits()
        {
            // The length factor is millimetres per metre, so 2500 mm divided by it gives 2.5 m.
            // The last argument of Assert.Equal is the number of decimal places compared.
            Assert.Equal(2.5, 2500 / Units.getLengthUnitFactor(Units.Length.mm), 12);
            // The force, pressure and mass factors are target units per SI unit, so their
            // reciprocals give the SI size of one unit, for example 4448.22 N for one kip.
            Assert.Equal(4448.2216152605, 1 / Units.getForceUnitFactor(Units.Force.kip), 6);
            Assert.Equal(6894.757293168, 1 / Units.GetPressureUnitFactor(Units.Stress.psi), 6);
            Assert.Equal(14.593902937, 1 / Units.getMassFactor(Units.Mass.slug), 6);
            // Force per length is the one factor that multiplies: 2 kN/m is 2000 N/m.
            Assert.Equal(2000, 2 * Units.getForcePerLengthUnitFactor(Units.ForcePerLength.kN_m), 9);
            Assert.Equal(1, Units.GetPressureUnitFactor(Units.Stress.Default));
        }

        [Fact]
        public void ModelScaleFollowsTheDocumentUnits()
        {
            RhinoDoc previous = RhinoDoc.ActiveDoc;
            try
            {
                RhinoDoc.ActiveDoc = new RhinoDoc { ModelUnitSystem = UnitSystem.Millimeters };
                // In a millimetre document one model unit is 0.001 m, so the scale to SI is 0.001
                // and the scale back to CAD is 1000.
                Assert.Equal(0.001, SolviFen.SolviFen.GetModelScale(), 12);
                Assert.Equal(1000, SolviFen.SolviFen.mScaleToCAD, 9);
                Point3d model = new Point3d(2500, 0, -500);
                // mXformFromCAD scales (2500, 0, -500) mm to (2.5, 0, -0.5) m, and mXformToCAD
                // brings X back to 2500.
                model.Transform(SolviFen.SolviFen.mXformFromCAD);
                Assert.Equal(2.5, model.X, 12);
                Assert.Equal(-0.5, model.Z, 12);
                model.Transform(SolviFen.SolviFen.mXformToCAD);
                Assert.Equal(2500, model.X, 9);
            }
            finally
            {
                RhinoDoc.ActiveDoc = previous;
            }
        }

        [Fact]
        public void NumberFormatsWriteAndReadDotAndComma()
        {
            System.Globalization.NumberFormatInfo previous = ggBasic.ni;
            try
            {
                Assert.Equal("1.5", 1.5.ToString(ggBasic.niDOT));
                Assert.Equal("1,5", 1.5.ToString(ggBasic.niCOMMA));
                Assert.Equal(2.25, double.Parse("2,25", ggBasic.niCOMMA));
                // setComma replaces ggBasic.ni with the comma format, and the finally block undoes
                // this.
                ggBasic.setComma();
                Assert.Equal("-0,125", (-0.125).ToString(ggBasic.ni));
            }
            finally
            {
                ggBasic.ni = previous;
            }
        }

        [Fact]
        public void StoredStartDateOnlyMovesForward()
        {
            // Saving default options yields the settings file path. The text read right after is
            // what the finally block writes back.
            string path = new MelmeBexOptions().SaveAppSettingsFile("appSettings.json");
            string saved = File.ReadAllText(path);
            try
            {
                string today = DateTime.Today.ToString("yyyyMMdd");
                string error = "";
                SolviFenUtil util = new SolviFenUtil(null);

                // A stored date in the future is kept as it is after Initialize.
                new MelmeBexOptions { binary = DateCodec.Encode("29991231") }.SaveAppSettingsFile("appSettings.json");
                Assert.Equal(Rhino.PlugIns.LoadReturnCode.Success, util.Initialize(ref error));
                Assert.Equal("29991231", DateCodec.Decode(AppSettings.Preferences.LicenseSettings.binary));

                // A stored date in the past is replaced with today's, so the stored value only
                // moves forward.
                new MelmeBexOptions { binary = DateCodec.Encode("20000101") }.SaveAppSettingsFile("appSettings.json");
                Assert.Equal(Rhino.PlugIns.LoadReturnCode.Success, util.Initialize(ref error));
                Assert.Equal(today, DateCodec.Decode(AppSettings.Preferences.LicenseSettings.binary));
            }
            finally
            {
                File.WriteAllText(path, saved);
            }
        }
    }
}
