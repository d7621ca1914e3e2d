using System;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Class StructMaterialCurveParam defines curve parameters for stress-strain such as in <see cref="StructMaterialGrade"/>
    /// </summary>
    /// <seealso cref="ZenviNia.Structure.StructObj" />
    public class StructMaterialCurveParam : StructObj
    {
        /// <summary>
        /// CurveModel and SecondaryModel start at UNDEF (0); enum members are written by name, not
        /// by number.
        /// </summary>
        internal Model CurveModel;
        internal Model SecondaryModel;
        /// <summary>
        /// Both partial factors default to 1.
        /// </summary>
        internal double PartialFactorF = 1;
        internal double PartialFactorE = 1;
        internal double ElasticCompressionStrain;
        internal double ElasticTensionStrain;
        internal double PlasticCompressionStrain;
        internal double PlasticTensionStrain;
        internal double FailureCompressionStrain;
        internal double FailureTensionStrain;
        /// <summary>
        /// Initializes a new instance of the <see cref="StructMaterialCurveParam"/> class.
        /// </summary>
        public StructMaterialCurveParam() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="StructMaterialCurveParam"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="curveModel">The curve model.</param>
        /// <param name="gamma_f">The gamma f.</param>
        /// <param name="gamma_e">The gamma e.</param>
        /// <param name="strainElasComp">The strain elas comp.</param>
        /// <param name="strainElasTens">The strain elas tens.</param>
        /// <param name="strainPlasComp">The strain plas comp.</param>
        /// <param name="strainPlasTens">The strain plas tens.</param>
        /// <param name="strainFailComp">The strain fail comp.</param>
        /// <param name="strainFailTens">The strain fail tens.</param>
        public StructMaterialCurveParam(string name, Model curveModel, double gamma_f, double gamma_e, double strainElasComp, double strainElasTens, double strainPlasComp, double strainPlasTens, double strainFailComp, double strainFailTens)
        {
            objectName = name;
            CurveModel = curveModel;
            PartialFactorF = gamma_f;
            PartialFactorE = gamma_e;
            ElasticCompressionStrain = strainElasComp;
            ElasticTensionStrain = strainElasTens;
            PlasticCompressionStrain = strainPlasComp;
            PlasticTensionStrain = strainPlasTens;
            FailureCompressionStrain = strainFailComp;
            FailureTensionStrain = strainFailTens;
        }
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <param name="version">GSA version.</param>
        /// <returns>A <see cref="string" /> that represents the current object.</returns>
        public override string ToString(GSAVersion version)
        {
            return ToString(false);
        }
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <param name="nested">if nested in <see cref="StructMaterialGrade"/> or <see cref="StructMaterialSteel"/> set to <c>true</c>.</param>
        /// <returns>A <see cref="string" /> that represents the current object.</returns>
        public string ToString(bool nested)
        {
            string s = "SET";
            if (extraText != "")
                s += spacePrefixed(extraText);
            // When nested, the id column is left out so the record can be placed inline inside a
            // grade record; an empty name still writes an empty column, and other names are
            // wrapped in quotes.
            return s + "\tMAT_CURVE_PARAM\t" + (nested ? "" : objectId.ToString() + "\t") + (string.IsNullOrEmpty(objectName) ? "\t" : "\"" + objectName + "\"\t") + CurveModel.ToString()
                + (SecondaryModel != Model.UNDEF ? "\t" + SecondaryModel.ToString() : "") + "\t" + ElasticCompressionStrain.ToString(ggBasic.ni) + "\t" + ElasticTensionStrain.ToString(ggBasic.ni)
                + "\t" + PlasticCompressionStrain.ToString(ggBasic.ni) + "\t" + PlasticTensionStrain.ToString(ggBasic.ni) + "\t" + FailureCompressionStrain.ToString(ggBasic.ni) + "\t" + FailureTensionStrain.ToString(ggBasic.ni)
                + "\t" + PartialFactorF.ToString(ggBasic.ni) + "\t" + PartialFactorE.ToString(ggBasic.ni);
        }
        /// <summary>
        /// Enum Model
        /// </summary>
        public enum Model
        {
            /// <summary>
            /// The undef
            /// </summary>
            UNDEF = 0,
            /// <summary>
            /// The mat void
            /// </summary>
            MAT_VOID = 1,
            /// <summary>
            /// The explicit
            /// </summary>
            EXPLICIT = 2,
            /// <summary>
            /// The explicit enve
            /// </summary>
            EXPLICIT_ENV = 3,
            /// <summary>
            /// The linear
            /// </summary>
            LINEAR = 4,
            /// <summary>
            /// The elas plas
            /// </summary>
            ELAS_PLAS = 5,
            /// <summary>
            /// The elas hard
            /// </summary>
            ELAS_HARD = 6,
            /// <summary>
            /// The no compression
            /// </summary>
            NO_COMPRESSION = 7,
            /// <summary>
            /// The prestress
            /// </summary>
            PRESTRESS = 8,
            /// <summary>
            /// The prog yield
            /// </summary>
            PROG_YIELD = 9,
            /// <summary>
            /// The b S5400 bar
            /// </summary>
            BS5400_BAR = 10,
            /// <summary>
            /// The park
            /// </summary>
            PARK = 11,
            /// <summary>
            /// The ASTM strand
            /// </summary>
            ASTM_STRAND = 12,
            /// <summary>
            /// The elas plas ten
            /// </summary>
            ELAS_PLAS_TEN = 13,
            /// <summary>
            /// The rect parabola
            /// </summary>
            RECT_PARABOLA = 14,
            /// <summary>
            /// The rectangle
            /// </summary>
            RECTANGLE = 15,
            /// <summary>
            /// The bilinear
            /// </summary>
            BILINEAR = 16,
            /// <summary>
            /// The popovics
            /// </summary>
            POPOVICS = 17,
            /// <summary>
            /// The fib schematic
            /// </summary>
            FIB_SCHEMATIC = 18,
            /// <summary>
            /// The rect aisc
            /// </summary>
            RECT_AISC = 19,
            /// <summary>
            /// The B s8110 PT2
            /// </summary>
            BS8110_PT2 = 20,
            /// <summary>
            /// The no tension
            /// </summary>
            NO_TENSION = 21,
            /// <summary>
            /// The interpolated
            /// </summary>
            INTERPOLATED = 22,
            /// <summary>
            /// The tr59
            /// </summary>
            TR59 = 23,
            /// <summary>
            /// The PD6687
            /// </summary>
            PD6687 = 24,
            /// <summary>
            /// The E c2 confined
            /// </summary>
            EC2_CONFINED = 25,
            /// <summary>
            /// The mander
            /// </summary>
            MANDER = 26,
            /// <summary>
            /// The mander confined
            /// </summary>
            MANDER_CONFINED = 27,
            /// <summary>
            /// The mod rectangle
            /// </summary>
            MOD_RECTANGLE = 28,
            /// <summary>
            /// The rigid plas
            /// </summary>
            RIGID_PLAS = 29
        }
    }
}
