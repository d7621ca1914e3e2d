using System;
using System.Collections.Generic;
using System.Globalization;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Abstract Class StructMaterialGradeBase represents the properties of <see cref="StructMaterialGrade"/> and <see cref="StructMaterialSteel"/>
    /// </summary>
    /// <seealso cref="ZenviNia.Structure.StructMaterial" />
    public abstract class StructMaterialGradeBase : StructMaterial
    {
        internal double ThermalCoefficient;
        internal double Ductility;
        internal double Reserve;
        internal double ShearModulus2;
        internal abstract StructMaterial.MaterialTypes MaterialType2 { get; }

        /// <summary>
        /// Both parameter objects are created up front, so ToString can always format them nested.
        /// </summary>
        internal StructMaterialCurveParam CompressionParam = new StructMaterialCurveParam();
        internal StructMaterialCurveParam TensionParam = new StructMaterialCurveParam();
        /// <summary>
        /// Initializes a new instance of the <see cref="StructMaterialGradeBase"/> class.
        /// </summary>
        public StructMaterialGradeBase() : base() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="StructMaterialGradeBase"/> class.
        /// </summary>
        /// <param name="id">Identifier.</param>
        /// <param name="name">Name.</param>
        public StructMaterialGradeBase(int id, string name) : base(id, name)
        {
        }
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <param name="version">GSA version.</param>
        /// <returns>A <see cref="string" /> that represents the current object.</returns>
        public override string ToString(GSAVersion version)
        {
            return ToString(version, false);
        }
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <param name="version">GSA version.</param>
        /// <param name="nested">if set to <c>true</c> this instance is nested in another.</param>
        /// <returns>A <see cref="string" /> that represents the current object.</returns>
        public string ToString(GSAVersion version, bool nested)
        {
            int c = (int)version;
            // Version values above 4 use record variant 11 and all others use 6; n controls the
            // optional columns below.
            int n = (c > 4 ? 11 : 6);
            // The variant number is appended directly to the keyword, e.g. SET11 or SET6.
            string s = "SET" + n.ToString();
            // Nested output leaves out the prefix and the id, because the enclosing record
            // supplies them.
            if (!nested)
            {
                if (extraText != "" || analysisModel.IncludeHidden)
                {
                    if(analysisModel.IncludeHidden)
                        extraText = TextParsing.ReplaceMatchingToken(extraText, "MAT_GRADE", "SET_AT");
                    s += spacePrefixed(extraText);
                }
            }
            // The name is loaded from the document before formatting, so objectName may change
            // here.
            LoadNameFromDocument();
            double MAT_SHEAR_MODULUS = (Math.Abs(ShearModulusValue) > 0.000001 ? ShearModulusValue : ElasticModulusValue / (2 * (1 + PoissonRatioValue)));
            // With n = 11, ShearModulus2 follows the elastic modulus; with n above 6, the derived
            // shear modulus follows Poisson's ratio.
            s += (nested ? "" : "\tSET_AT\t" + objectId.ToString()) + "\t" + objectName + (n > 8 ? "\t" : "\t") + ElasticModulusValue.ToString(ggBasic.ni) + (n > 8 ? "\t" + ShearModulus2.ToString(ggBasic.ni) : "")
                + "\t" + PoissonRatioValue.ToString(ggBasic.ni) + (n > 6 ? "\t" + MAT_SHEAR_MODULUS.ToString(ggBasic.ni) : "") + "\t" + DensityValue.ToString(ggBasic.ni) + "\t" + ThermalExpansionValue.ToString(ggBasic.ni);
            if (n > 6)
            {
                // With n above 6, a second SET_AT block repeats the properties and ends with the
                // damping ratio.
                s += "\tSET_AT\t" + objectName + "\t" + ElasticModulusValue.ToString(ggBasic.ni) + "\t" + PoissonRatioValue.ToString(ggBasic.ni) + "\t" + DensityValue.ToString(ggBasic.ni)
                    + "\t" + ThermalExpansionValue.ToString(ggBasic.ni) + "\t" + MAT_SHEAR_MODULUS.ToString(ggBasic.ni) + "\t" + DampingRatioValue.ToString(ggBasic.ni);
            }
            // The compression and tension parameters are written nested, so they carry no ids.
            s += "\tSET\tMAT_MC_BUCK_EXP\t-2\t" + ThermalCoefficient.ToString(ggBasic.ni) + "\t" + CompressionParam.ToString(true)
                + "\t" + TensionParam.ToString(true) + "\t" + Ductility.ToString(ggBasic.ni);
            // Only variant 11 adds the material type column and a trailing tab.
            if( n> 8)
                s += "\t" + MaterialType.ToString() + (n > 10 ? "\t" : "");
            return s;
        }
        /// <summary>
        /// Parses the fields.
        /// </summary>
        /// <param name="arrText">The array text.</param>
        /// <param name="icounter">The icounter.</param>
        protected void parseFields(List<string> arrText, ref int icounter)
        {
            // icounter is advanced past every field read or skipped, so the caller continues after
            // the last one.
            int num = 0;
            string label = TextParsing.ParseIndexedName(arrText[icounter++], ref num);
            objectName = arrText[icounter++];
            icounter++;
            // These parse with ggBasic.ni, as the writers use; a field that fails to parse sets
            // the value to 0.
            double.TryParse(arrText[icounter++], NumberStyles.Float | NumberStyles.AllowThousands, ggBasic.ni, out ElasticModulusValue);
            double.TryParse(arrText[icounter++], NumberStyles.Float | NumberStyles.AllowThousands, ggBasic.ni, out PoissonRatioValue);
            double.TryParse(arrText[icounter++], NumberStyles.Float | NumberStyles.AllowThousands, ggBasic.ni, out DensityValue);
            double.TryParse(arrText[icounter++], NumberStyles.Float | NumberStyles.AllowThousands, ggBasic.ni, out ThermalExpansionValue);
            // Four fields are skipped before ThermalCoefficient.
            icounter += 4;
            double.TryParse(arrText[icounter++], NumberStyles.Float | NumberStyles.AllowThousands, ggBasic.ni, out ThermalCoefficient);
        }
    }
}
