using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using Xunit;

using ZenviNia.Structure;
using ZenviNia.Structure.GSA;
using ZenviNia.Structure.Props;

namespace ZenviNia.Tests
{
    /// <summary>
    /// GSA text records of sections, 2D properties and grade materials, written and read back.
    /// The writers and the readers name their keywords by different hidden-string ids (or write
    /// plain keywords the readers compare with placeholders), so the written fields are checked
    /// and each reader is given a record in the layout it reads, under its own keyword
    /// placeholder.
    /// </summary>
    public class MaterialsTests
    {
        private static string S(int id)
        {
            return EncodedStringTable.GetString(id);
        }

        private static string[] Fields(string record, int separatorId)
        {
            return record.Split(new string[] { S(separatorId) }, StringSplitOptions.None);
        }

        private static StructMaterialSteel Steel()
        {
            return new StructMaterialSteel(1, "S355", 355e6, 470e6, 0.05, 2.1e11, 0.3, 0, 7850, 1.2e-5);
        }

        [Fact]
        public void SectionRecordIsWrittenAndReadBack()
        {
            StructureAnalysisModel model = new StructureAnalysisModel();
            StructMaterialSteel steel = Steel();
            model.Analysis.Materials.Add(steel);
            GSASectionProperty section = new GSASectionProperty(4, "Beam", steel, new StructPropSec.Parameters()) { DefinitionText = "STD I 0.3 0.15 0.01 0.02" };
            model.Analysis.SectionProperties.Add(section);

            // id, name, colour, material type, material id, material index, definition, cost
            string[] written = Fields(section.ToString(GSAVersion.v10), 22952);
            Assert.StartsWith(S(22744), written[0]);
            Assert.Equal(new[] { "4", "Beam", "USERDEFINED", "STEEL", "1", "0", "STD I 0.3 0.15 0.01 0.02", "0" }, written.Skip(1).Take(8));

            // The reader lets records in under ids 27269, 27340 and 27360 but reads their fields
            // under ids 22010, 22270 and 27437, so with placeholders only the wrapping record
            // (id 27379) is read: id and name from its fields 1 and 3.
            GSASectionProperty read = GSASectionProperty.Parse(string.Join("\t", S(27379), written[1], "", written[2], S(27360), written[1], written[2]));
            Assert.Equal(4, read.ID);
            Assert.Equal("Beam", read.Name);
            Assert.Null(GSASectionProperty.Parse(string.Join("\t", S(22744), written[1], written[2])));
        }

        [Fact]
        public void TwoDPropertyRecordIsWrittenAndReadBack()
        {
            StructureAnalysisModel model = new StructureAnalysisModel();
            StructMaterialConcrete concrete = new StructMaterialConcrete(2, "C30", 30e6, 20e6, false, 3.3e10, 0.2, 0, 2400, 1e-5, null, null);
            model.Analysis.Materials.Add(concrete);
            Struct2DProp slab = new Struct2DProp(7, "slab", Color.Empty, true, concrete, Struct2DProp.PROP2DTYPE.SHELL, 0.25, 50, 100, true, 80, true);
            model.Analysis.Properties2D.Add(slab);

            // Comma fields after the keyword: id, name, colour, type with the axis token and the
            // material index, material type, material id, design property, thickness, surface
            // reference, offset, added mass, bending, shear, in-plane, volume.
            string record = slab.ToString(GSAVersion.v10);
            Assert.StartsWith(S(25295), record);
            string[] written = record.Substring(S(25295).Length).Split(',');
            Assert.Equal(new[] { "7", "slab", "USERDEFINED", "SHELL" + S(25241) + "0", "CONCRETE", "2", "0", "0.25" }, written.Take(8));
            Assert.Equal(new[] { "50", "100%" }, written.Skip(10).Take(2));
            Assert.Equal("80%", written[13]);

            // The reader (keyword id 29877, global axis token id 32262) takes the full layout by
            // finding the type in field 4.
            List<string> fields = new List<string> { S(29877), "7", "slab", "USERDEFINED", "SHELL", S(32262), "0", "CONCRETE", "2", "0" };
            fields.AddRange(written.Skip(7).Take(7));
            fields.Add("100%");
            Struct2DProp read = Struct2DProp.Parse(model, string.Join("\t", fields));
            Assert.Equal(7, read.ID);
            Assert.Equal("slab", read.Name);
            Assert.Equal(Struct2DProp.PROP2DTYPE.SHELL, read.ProfileType);
            Assert.True(read.GlobalAxis);
            Assert.Equal(StructMaterial.MaterialTypes.CONCRETE, read.MaterialType);
            Assert.Equal(0.25, read.mThickness);
            Assert.Equal(50, read.AddMass);
            Assert.Equal(80, read.InPlane);
            Assert.True(read.InPlanePercent);
        }

        /// <summary>
        /// A grade record in the layout every grade reader takes after the keyword: id, record
        /// label, name, a skipped field, E, ν, ρ, α, four skipped fields and the thermal
        /// coefficient.
        /// </summary>
        private static List<string> GradeFields(int keywordId, StructMaterialGradeBase m)
        {
            return new List<string> { S(keywordId), m.ID.ToString(), "SET11", m.Name, "", m.ElasticModulus.ToString(ggBasic.ni), m.ν.ToString(ggBasic.ni),
                m.ρ.ToString(ggBasic.ni), m.α.ToString(ggBasic.ni), "", "", "", "", m.ThermalCoefficient.ToString(ggBasic.ni) };
        }

        private static void AssertSameGrade(StructMaterialGradeBase expected, StructMaterialGradeBase read)
        {
            Assert.Equal(expected.ID, read.ID);
            Assert.Equal(expected.Name, read.Name);
            Assert.Equal(expected.ElasticModulus, read.ElasticModulus);
            Assert.Equal(expected.ν, read.ν);
            Assert.Equal(expected.ρ, read.ρ);
            Assert.Equal(expected.α, read.α);
            Assert.Equal(expected.ThermalCoefficient, read.ThermalCoefficient);
        }

        [Fact]
        public void ConcreteRecordIsWrittenAndReadBack()
        {
            StructureAnalysisModel model = new StructureAnalysisModel();
            StructMaterialConcrete concrete = new StructMaterialConcrete(2, "C30", 30e6, 20e6, false, 3.3e10, 0.2, 0, 2400, 1e-5, null, null);
            model.Analysis.Materials.Add(concrete);

            // keyword, id, then the common grade fields (label, name, E, design strength, ν,
            // shear modulus, ρ, α, ...), then the strength type, cement class and strengths.
            string[] written = concrete.ToString(GSAVersion.v10).Split('\t');
            Assert.Equal(new[] { "CONCRETE", "2", "SET11", "C30", "33000000000", "20000000", "0.2" }, written.Take(7));
            // No shear modulus was given, so it is derived as E / 2(1 + ν).
            Assert.Equal("13750000000", written[7]);
            Assert.Equal(new[] { "2400", "1E-05" }, written.Skip(8).Take(2));
            int strength = Array.IndexOf(written, "Cylinder");
            Assert.Equal(new[] { "30000000", "20000000" }, written.Skip(strength + 2).Take(2));

            // The material reader sends its concrete keyword (id 5327) to the concrete parser.
            StructMaterialConcrete read = Assert.IsType<StructMaterialConcrete>(StructMaterial.parseFields(GradeFields(5327, concrete)));
            AssertSameGrade(concrete, read);
        }

        [Fact]
        public void SteelRecordIsWrittenAndReadBack()
        {
            StructureAnalysisModel model = new StructureAnalysisModel();
            StructMaterialSteel steel = Steel();
            model.Analysis.Materials.Add(steel);

            // keyword, id, the common grade fields, then yield and ultimate strength, hardening
            // factor and rupture strain last.
            string[] written = steel.ToString(GSAVersion.v10).Split('\t');
            Assert.Equal(new[] { "EC3", "1", "SET11", "S355", "210000000000", "0", "0.3" }, written.Take(7));
            Assert.Equal(new[] { "STEEL", "", "355000000", "470000000", "0", "0" }, written.Skip(written.Length - 6));
            int buckling = Array.IndexOf(written, "MAT_MC_BUCK_EXP");
            Assert.Equal(new[] { "-2", "0.05" }, written.Skip(buckling + 1).Take(2));

            // The grade reader takes E, ν, ρ and α in a layout of its own (see GradeFields),
            // not the order the grade writer puts them in.
            StructMaterialSteel read = Assert.IsType<StructMaterialSteel>(StructMaterial.parseFields(GradeFields(5335, steel)));
            AssertSameGrade(steel, read);
        }

        [Fact]
        public void TimberRecordIsWrittenAndReadBack()
        {
            StructureAnalysisModel model = new StructureAnalysisModel();
            StructMaterialTimber timber = new StructMaterialTimber(3, "C24", 24e6, 0.001, 1.1e10, 0.3, 6.9e8, 420, 5e-6, 0.02);
            model.Analysis.Materials.Add(timber);

            // After v10: keyword, id, name, E, strength, ν, G, ρ, α, the nested isotropic record,
            // the thermal coefficient ... and the wood type last.
            string[] written = timber.ToString(GSAVersion.v10_1).Split('\t');
            Assert.Equal(new[] { "SAWN_TIMBER", "3", "C24", "11000000000", "24000000", "0.3", "690000000", "420", "5E-06" }, written.Take(9));
            Assert.StartsWith(S(7128) + "steel", written[9]);
            Assert.Equal("0.001", written[10]);
            Assert.Equal("HARDWOOD", written.Last());
            // Up to v10 the common grade layout is written instead.
            Assert.StartsWith("SET11", timber.ToString(GSAVersion.v10));
            // There the given shear modulus is written as it is, after the id block.
            Assert.Equal(new[] { "SET11", "SET_AT", "3", "C24" }, timber.ToString(GSAVersion.v10).Split('\t').Take(4));
            Assert.Equal("690000000", timber.ToString(GSAVersion.v10).Split('\t')[7]);

            // The timber reader's keyword is id 4746.
            StructMaterialTimber read = StructMaterialTimber.Parse5(GradeFields(4746, timber));
            AssertSameGrade(timber, read);
            // A timber read back is written again in the later layout.
            new StructureAnalysisModel().Analysis.Materials.Add(read);
            Assert.Equal(written.Take(4), read.ToString(GSAVersion.v10_1).Split('\t').Take(4));
            Assert.Null(StructMaterialTimber.Parse5(new List<string> { "SAWN_TIMBER", "3" }));
        }
    }
}
