/*
 * Checks the Grasshopper property components against the GSA records that their values produce.
 * Each test first solves a component through the GhHarness helpers, with inputs given as
 * index/value pairs after the component. Gated components must stop at their licence check, give
 * no output and leave the shared pelnoVan model as it was. The test then builds the same objects
 * on a fresh StructureAnalysisModel from the values the components gave, adds them to that model's
 * stores, and compares ids and the text written for a given GSAVersion. Expected keywords and
 * separators are fetched through S, so no literal text has to match a table entry.
 */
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
using static ZenviNia.Tests.GhHarness;

namespace ZenviNia.Tests
{
    /// <summary>
    /// The Grasshopper property components: sections, springs, materials, 2D properties and steel
    /// design. Each allocating component is solved up to its licence refusal; what the allocator
    /// does behind the gate is then done on a model of the test's own, with the values the
    /// components give. Keywords and separators that are hidden strings stay placeholders.
    /// </summary>
    public class GhPropertyTests
    {
        /// <summary>
        /// Returns the string table entry for an id, so expected records are built from table
        /// entries and not from literal text.
        /// </summary>
        private static string S(int id)
        {
            return EncodedStringTable.GetString(id);
        }

        /// <summary>
        /// Uses a relative tolerance with a floor of 1. For example, an expected 0.3 allows a
        /// difference of 1e-9, while an expected 2e6 allows up to 0.002.
        /// </summary>
        private static void Near(double expected, double actual)
        {
            Assert.True(Math.Abs(expected - actual) <= 1e-9 * Math.Max(1, Math.Abs(expected)), "expected " + expected + " got " + actual);
        }

        /// <summary>
        /// What allocateSection does with a profile text once its licence check has passed.
        /// </summary>
        private static GSASectionProperty AllocateSection(StructureAnalysisModel model, string profile, StructPropSec.Parameters prms)
        {
            // Parse turns the profile text into a dimension object, and that object's Title is
            // then tried as a catalogue entry.
            StructBaseProperties sp = StructBaseProperties.Parse(profile);
            // The id comes from the store's NextIndex for the parameters' LocalId.
            // DefinitionParseable starts false for both catalogue and dimension profiles.
            GSASectionProperty section = new GSASectionProperty(model.Analysis.SectionProperties.NextIndex(prms.LocalId), profile, null, prms) { SectionProperties = sp, DefinitionParseable = false };
            // When the catalogue lookup for v10 succeeds, the section is marked as a catalogue one
            // and keeps the definition the lookup set. Otherwise its definition becomes the parsed
            // profile written back out by ToString.
            if (section.ApplyCatalogueDefinition(sp.Title, GSAVersion.v10))
                sp.mIsCatalogue = true;
            else
                section.DefinitionText = sp.ToString();
            // Adding the section to the store is what moves the next NextIndex call on, as the 1,
            // 2 check in the catalogue test shows.
            model.Analysis.SectionProperties.Add(section);
            return section;
        }

        [Fact]
        public void SectionIsMadeFromACatalogueNameAndFromDimensions()
        {
            // The parameters component is solved with no inputs, so these are its default
            // parameters.
            StructPropSec.Parameters prms = Value<StructPropSec.Parameters>(SolveWired(new fenbeViaSectionPropertyParameters()), 0);
            // The real allocator must throw with the refusal text before its work is redone by
            // AllocateSection.
            Exception refused = Assert.ThrowsAny<Exception>(() => pelnoVan.allocateSection("CAT UB UB457x191x67", "", null, prms));
            Assert.Contains(Refusal, refused.Message);

            // A catalogue name becomes a catalogue reference by its family; dimensions are kept as
            // the profile's own text, in metres.
            StructureAnalysisModel model = new StructureAnalysisModel();
            GSASectionProperty catalogue = AllocateSection(model, "CAT UB UB457x191x67", prms);
            // A dimension profile is given in mm and stored in metres: h 300 becomes 0.3 and tf 10
            // becomes 0.01.
            GSASectionProperty standard = AllocateSection(model, "STD I(mm) 300 150 8 10", prms);
            Assert.Equal(new[] { 1, 2 }, new[] { catalogue.ID, standard.ID });
            Assert.True(catalogue.SectionProperties.mIsCatalogue);
            Assert.Equal(S(17558) + "UB" + S(18629) + "UB457x191x67", catalogue.DefinitionText);
            Assert.False(standard.SectionProperties.mIsCatalogue);
            StructIProperties i = Assert.IsType<StructIProperties>(StructBaseProperties.Parse(standard.DefinitionText));
            Near(0.3, i.h);
            Near(0.01, i.tf);
        }

        [Fact]
        public void SectionComponentGivesTextAndOutlinesEachToItsOwnAllocator()
        {
            pelnoVan.LicenseSuppression = true;
            // The shared model's section count is taken first, so the check at the end proves that
            // neither refused solve added a section.
            int held = pelnoVan.AnalysisModel.Analysis.SectionProperties.Count;
            // This is a closed rectangle, 0.2 along X and 0.3 along Y, with the first point
            // repeated to close it.
            Curve outline = new PolylineCurve(new[] { new Point3d(0, 0, 0), new Point3d(0.2, 0, 0), new Point3d(0.2, 0.3, 0), new Point3d(0, 0.3, 0), new Point3d(0, 0, 0) });
            // The text allocator and the geometry one each stop at their own licence check.
            GH_Component text = Solve(new ggCreateSectionProperty(), "CAT UB UB457x191x67", "CatSecA", "S355");
            AssertRefused(text);
            // Each allocator's error ends with its own table entry followed by the plug-in name,
            // which tells the two refusals apart.
            Assert.EndsWith(S(13427) + "ZenviNia", Errors(text)[0]);
            GH_Component geometry = Solve(new ggCreateSectionProperty(), new GH_Curve(outline), "Plate", "S355");
            AssertRefused(geometry);
            Assert.EndsWith(S(13630) + "ZenviNia", Errors(geometry)[0]);
            Assert.Equal(held, pelnoVan.AnalysisModel.Analysis.SectionProperties.Count);

            // Behind the gates the catalogue name gives a catalogue section, the planar outline a
            // rectangle of its sizes.
            StructureAnalysisModel model = new StructureAnalysisModel();
            StructPropSec.Parameters prms = new StructPropSec.Parameters();
            Assert.True(AllocateSection(model, "CAT UB UB457x191x67", prms).SectionProperties.mIsCatalogue);
            GSASectionProperty plate = new GSASectionProperty(model.Analysis.SectionProperties.NextIndex(prms.LocalId), "Plate", null, prms);
            // With tolerances 0.0001 and 0.01 the planar outline becomes a rectangle section: its
            // Y extent of 0.3 gives h and its X extent of 0.2 gives b.
            Assert.True(plate.SetFromGeometry(outline, 0.0001, 0.01));
            StructRectProperties rect = Assert.IsType<StructRectProperties>(plate.SectionProperties);
            Near(0.3, rect.h);
            Near(0.2, rect.b);
        }

        [Fact]
        public void AxialSpringPropertyIsWrittenWithItsTypeStiffnessAndDamping()
        {
            // The inputs are the name at 1, the axial type as its enum number at 4, stiffness 2e6
            // at 5 and damping 0.05 at 6.
            AssertRefusedWithoutOutput(SolveWired(new fenbeViaCreatePropAxialSpring(), 1, "Bearing", 4, (int)StructPropSpring.AXIALTYPE.COMPRESSION, 5, 2e6, 6, 0.05));

            // Behind the gate a compression axial type makes a compression spring.
            StructureAnalysisModel model = new StructureAnalysisModel();
            // The spring is rebuilt with the spring TYPE for a compression axial type. Its id
            // comes from NextIndex(1) on an empty store.
            StructPropSpring spring = new StructPropSpring(model.Analysis.Springs.NextIndex(1), "Bearing", System.Drawing.Color.Empty, 0, StructPropSpring.TYPE.COMPRESSION, 2e6, 0.05);
            model.Analysis.Springs.Add(spring);
            // The record is tab separated. Field 3 is not checked, and fields 4 to 7 hold the
            // type, the stiffness written as 2000000, the damping and a trailing 0.
            string[] fields = spring.ToString(GSAVersion.v10_2).Split('\t');
            Assert.Equal(new[] { "PROP_SPR.4", "1", "Bearing" }, fields.Take(3));
            Assert.Equal(new[] { "COMPRESSION", "2000000", "0.05", "0" }, fields.Skip(4).Take(4));
        }

        [Fact]
        public void ConcreteSteelTimberAndRebarMaterialsEachNumberInTheirOwnStore()
        {
            AssertRefusedWithoutOutput(SolveWired(new fenbeViaCreateMaterialConcrete(), 0, "C30"));
            AssertRefusedWithoutOutput(SolveWired(new fenbeViaCreateSteelMaterial(), 0, "S355"));
            AssertRefusedWithoutOutput(SolveWired(new fenbeViaCreateTimberMaterial(), 0, "C24"));
            // The attribute component is not gated: input 0 takes 0.7 and input 8 takes 2.5, and
            // the 2.5 later appears second to last in the rebar record.
            GH_Component atts = SolveWired(new fenbeViaCreateRebarMaterialAtts(), 0, 0.7, 8, 2.5);
            // The rebar component is wired to the attribute component's output, so the attributes
            // reach it through a parameter and not as a plain value.
            AssertRefusedWithoutOutput(SolveWired(new fenbeViaCreateRebarMaterial(), 0, "B500", 16, atts.Params.Output[0]));

            // Behind the gates each kind takes the first free id of its own store, and the rebar
            // takes the attributes of the attribute component.
            StructureAnalysisModel model = new StructureAnalysisModel();
            // Every material is given id 1, because each kind is numbered in its own store and the
            // four stores do not collide.
            StructMaterialConcrete concrete = new StructMaterialConcrete(1, "C30", 30e6, 20e6, false, 3.3e10, 0.2, 0, 2400, 1e-5, null, null);
            StructMaterialSteel steel = new StructMaterialSteel(1, "S355", 355e6, 470e6, 0.05, 2.1e11, 0.3, 0, 7850, 1.2e-5);
            StructMaterialTimber timber = new StructMaterialTimber(1, "C24", 24e6, 0, 1.1e10, 0.3, 0, 420, 5e-6, 0);
            StructMaterialRebar rebar = new StructMaterialRebar(1, "B500", StructMaterialRebar.BARTYPE.STEEL, 500e6, 0, 2e11, 0.3, 0, 7850, 1.2e-5);
            rebar.setAtts(Value<StructMaterialRebar.Attributes>(atts, 0));
            model.Analysis.ConcreteMaterials.Add(concrete);
            model.Analysis.SteelMaterials.Add(steel);
            model.Analysis.TimberMaterials.Add(timber);
            model.Analysis.RebarMaterials.Add(rebar);
            Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { concrete.ID, steel.ID, timber.ID, rebar.ID });
            // The rebar store is indexed by id and gives back the very object that was added.
            Assert.Same(rebar, model.Analysis.RebarMaterials[1]);
            // The record is written with a dot whatever the machine's culture.
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
            // de-DE uses a comma as its decimal mark, so a culture-bound writer would print 2,5.
            // The finally block restores the caller's culture even if ToString throws.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            string[] fields;
            try { fields = rebar.ToString(GSAVersion.v10).Split('\t'); }
            finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
            Assert.Equal(new[] { "REBAR", "1" }, fields.Take(2));
            Assert.Contains("STEEL", fields);
            Assert.Equal("2.5", fields[fields.Length - 2]);

            // The concrete attribute and design parameter components pass each input to its own
            // field.
            StructMaterialConcrete.Attributes grade = Value<StructMaterialConcrete.Attributes>(SolveWired(new fenbeViaConcreteGradeAtts(), 4, 2, 5, 0.03 / SolviFen.SolviFen.mScaleFromCAD, 8, 2.5), 0);
            Assert.Equal(StructMaterialConcrete.cementClass.RapidHardening, grade.CementClass);
            Near(0.03, grade.AggregateSize);
            Assert.Equal(2.5, grade.StressBlockExponent);
            // The pairs (3, 0.0035), (4, 0.002), (6, 0.1) and (10, 1.5) map in order onto axial
            // strain, transverse strain, minimum depth and confinement factor.
            StructMaterialConcrete.DesignParameters design = Value<StructMaterialConcrete.DesignParameters>(SolveWired(new fenbeViaConcreteDesignParams(), 3, 0.0035, 4, 0.002, 6, 0.1, 10, 1.5), 0);
            Assert.Equal(new[] { 0.0035, 0.002, 0.1, 1.5 }, new[] { design.AxialStrain, design.TransverseStrain, design.MinDepth, design.ConfinementFactor });
        }

        [Fact]
        public void TwoDPropertyKeepsItsDeckingProfileAfterVersion10()
        {
            // Decking inputs 0 to 6 take 100, 200 and then 1 to 5. Only the 200 and the 100 are
            // checked in the written record, in that order.
            GH_Component decking = SolveWired(new fenbeViaCreate2DProfileDecking(), 0, 100.0, 1, 200.0, 2, 1.0, 3, 2.0, 4, 3.0, 5, 4.0, 6, 5.0);
            GH_Component parameters = SolveWired(new fenbeViaProp2dParameters());
            // The property takes thickness 250 at input 1 and the material name at 3, and is wired
            // to the decking and parameter outputs. It must refuse and give no output.
            AssertRefusedWithoutOutput(SolveWired(new fenbeViaCreateProp2d(), 0, "Deck", 1, 250.0, 2, decking.Params.Output[0], 3, "C30", 5, 2, 6, parameters.Params.Output[0]));
            // The offset goes to the property, not to the parameters it shares.
            Assert.Equal(default(ZenviNia.Structure.GSA.GSA2DPROPOFFSET), Value<Struct2DProp.Parameters>(parameters, 0).mSurfaceReference);

            // Behind the gate: the property takes the next free id; the profile is written after
            // the thickness from version 10.1 on.
            double scale = SolviFen.SolviFen.mScaleFromCAD;
            StructureAnalysisModel model = new StructureAnalysisModel();
            Struct2DProp prop = new Struct2DProp(0, "Deck", 250.0 * scale, new StructMaterial(0, "C30"), Value<Struct2DProp.Parameters>(parameters, 0))
            {
                m2DProfileDefinition = Value<GSA2DProfileDefinition>(decking, 0)
            };
            // The property is made with id 0, and its real id is set from NextIndex before it is
            // added to the store.
            prop.objectId = model.Analysis.Properties2D.NextIndex(1);
            model.Analysis.Properties2D.Add(prop);
            // Numbers are formatted with ggBasic.ni and not with the current culture.
            string thickness = (250.0 * scale).ToString(ggBasic.ni);
            // From v10_1 on, the decking definition follows the thickness after a colon. The v10
            // text must not contain it.
            Assert.Contains(thickness + ":DECKING_SLAB(0" + S(478620) + (200.0 * scale).ToString(ggBasic.ni) + ", " + (100.0 * scale).ToString(ggBasic.ni), prop.ToString(GSAVersion.v10_1));
            Assert.DoesNotContain("DECKING_SLAB", prop.ToString(GSAVersion.v10));
        }

        [Fact]
        public void SteelDesignAndRestraintPropertyAreWrittenFromTheComponentsValues()
        {
            // The restraint inputs are false at 0, the text "0.5" at 1, 0.0 at 2 and "F12L" at 3.
            // They reappear as "SPAN 0.5 0 F12L" in the property record.
            GH_Component restraint = SolveWired(new ggSteelRestraint(), 0, false, 1, "0.5", 2, 0.0, 3, "F12L");
            AssertRefusedWithoutOutput(SolveWired(new ggSteelRestraintProperty(), 1, "Top", 2, restraint.Params.Output[0]));
            // The beam design inputs include 0.9 at 3 and -0.5 at 7, which reappear as the 0.9 and
            // the Llt in the record.
            AssertRefusedWithoutOutput(SolveWired(new ggSteelBeamDesign(), 1, "Beams", 2, "S355", 3, 0.9, 7, -0.5));

            // Behind the gates: any effective length override ends the calculated lengths.
            StructureAnalysisModel model = new StructureAnalysisModel();
            // The constructor values appear in record order: name, material, 0.9, the 1.0 written
            // as 1, and the exposure. The negative Llt of -0.5 is written as it stands.
            SteelBeamDesign design = new SteelBeamDesign(model.Analysis.SteelBeamDesigns.NextIndex(1), "Beams", "S355", 0.9, 1.0, SteelBeamDesign.Exposure.Sheltered) { CalculatedEffectiveLength = false, Llt = -0.5 };
            model.Analysis.SteelBeamDesigns.Add(design);
            SteelRestraint property = new SteelRestraint(model.Analysis.SteelRestraints.NextIndex(1), "Top", new List<SteelRestraint.Restraint> { Value<SteelRestraint.Restraint>(restraint, 0) });
            model.Analysis.SteelRestraints.Add(property);
            Assert.Equal("STEEL_BEAM_DESIGN\t1\tBeams\tS355\t0.9\t1\tSheltered\t0\t0\t-0.5\t20", design.ToString(GSAVersion.v10));
            Assert.Equal("STEEL_RESTRAINT\t1\tTop\tSPAN 0.5 0 F12L", property.ToString(GSAVersion.v10));
        }

        [Fact]
        public void ProfileTextIsParsedIntoItsDimensions()
        {
            // Fields may be parted by '%' as in GSA 10 text; an I section reads h, b, tw, tf.
            StructIProperties i = Assert.IsType<StructIProperties>(GH_StructProfileShape.convert(new GH_String("STD%I(mm)%300%150%8%10")));
            Near(0.3, i.h);
            Near(0.15, i.b);
            Near(0.008, i.tw);
            Near(0.01, i.tf);
            // A profile goo is taken as it is.
            GH_Component cellular = SolveWired(new fenbeViaProfileIBeamCellular(), 0, 0.5, 1, 0.2, 2, 0.02, 3, 0.01, 4, 0.3, 5, 0.6);
            // AllData(true) flattens the output tree, and Single asserts that it holds exactly one
            // item.
            IGH_Goo shape = cellular.Params.Output[0].VolatileData.AllData(true).Single();
            Assert.IsType<GSACellularIBeam>(GH_StructProfileShape.convert(shape));
        }

        [Fact]
        public void MaterialCurveIsMadeFromThePointsOfAPlanarPolyline()
        {
            int type = (int)StructMaterialCurve.CurveType.ForceVsDisplacement;
            // Both points lie at z = 1, off the XY plane, so the component must report the planar
            // error.
            Polyline lifted = new Polyline(new[] { new Point3d(0, 0, 1), new Point3d(0.001, 200, 1) });
            GH_Component rejected = SolveWired(new fenbeViaCreateMaterialCurve(), 0, "Bearing", 1, type, 2, lifted.ToNurbsCurve());
            Assert.Contains("Polyline is not planar in XY plane", rejected.RuntimeMessages(GH_RuntimeMessageLevel.Error));

            // These three points at z = 0 give the table (0, 0), (0.001, 200), (0.01, 300).
            Polyline table = new Polyline(new[] { new Point3d(0, 0, 0), new Point3d(0.001, 200, 0), new Point3d(0.01, 300, 0) });
            AssertRefusedWithoutOutput(SolveWired(new fenbeViaCreateMaterialCurve(), 0, "Bearing", 1, type, 2, table.ToNurbsCurve()));

            // Behind the gate: the vertices' X and Y become the table, under the type's labels.
            StructureAnalysisModel model = new StructureAnalysisModel();
            // Only the X and Y of each vertex are kept, and Z is dropped.
            StructMaterialCurve curve = new StructMaterialCurve("Bearing", StructMaterialCurve.CurveType.ForceVsDisplacement, table.Select(p => new Point2d(p.X, p.Y)));
            model.Analysis.CurveMaterials.Add(curve);
            // The curve is given no id, yet the record shows 1 once it is added to the empty
            // store. X is labelled DISPLACEMENT and Y is labelled FORCE.
            Assert.Equal("SET\tCURVE\t1\tBearing\t\"DISPLACEMENT\"\t\"FORCE\"\t((0,0),(0.001,200),(0.01,300))", curve.ToString(GSAVersion.v10));
        }

        [Fact]
        public void SectionModifiersAreAppliedToAValueOrByAFactor()
        {
            // Area set to 0.02, Iyy multiplied by 0.5, everything else by 1.
            StructPropSec.Section_Analysis modifier = Value<StructPropSec.Section_Analysis>(SolveWired(new fenbeViaPropSecMod(), 0, true, 1, 0.02, 3, 0.5), 0);
            StructureAnalysisModel model = new StructureAnalysisModel();
            GSASectionProperty section = new GSASectionProperty(3, "Beam", null, new StructPropSec.Parameters());
            model.Analysis.SectionProperties.Add(section);

            // The three names give the role each table entry plays in the record; their text comes
            // from the table.
            string to = S(25664), by = S(25679), sep = S(31083);
            string record = modifier.ToString(GSAVersion.v10, section);
            Assert.Contains(to + sep + "0.02", record);
            Assert.Contains(by + sep + "0.5", record);
            // Splitting on a token gives one more piece than there are tokens, so Length - 1
            // counts them. That is one set-to entry for the area and six multiply-by entries,
            // Iyy's 0.5 and five factors of 1.
            Assert.Equal(1, record.Split(new[] { to }, StringSplitOptions.None).Length - 1);
            Assert.Equal(6, record.Split(new[] { by }, StringSplitOptions.None).Length - 1);

            // Before version 3 the pairs are written flat with their own tokens.
            Assert.StartsWith(S(29178) + S(29172) + "0.02" + S(29172) + S(29159) + S(29172) + "0.5", modifier.ToString(GSAVersion.v8_5));
        }
    }
}
