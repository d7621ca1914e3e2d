using System.Collections.Generic;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Structural Timber Grade Sawn
    /// </summary>
    public class StructMaterialTimber : StructMaterialGradeBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public StructMaterialTimber() : base()
        { }

        /// <summary>
        /// Set only by the valued constructor; the default constructor and Parse5 leave it null,
        /// and ToString then writes one made from the scalar properties.
        /// </summary>
        internal StructMaterialElasticIso ElasticIso = null;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id"> Positive Unique integer identifier, with no other Grade Sawn Material with same ID</param>
        /// <param name="Name"> Identifying text</param>
        /// <param name="fmk"> Yield limit</param>
        /// <param name="eps"> Fracture strain</param>
        /// <param name="E"> Young's modulus</param>
        /// <param name="ν"> Poisson's ratio</param>
        /// <param name="G"> Shear modulus</param>
        /// <param name="ρ"> Mass density</param>
        /// <param name="α"> Thermal expansion coefficient</param>
        /// <param name="damp"> Damping ratio</param>
        public StructMaterialTimber(int id, string Name, double fmk, double eps, double E, double ν, double G, double ρ, double α, double damp) : base(id, Name)
        {
            MaterialType = MaterialTypes.TIMBER;
            YieldStrengthValue = fmk;
            ThermalCoefficient = eps;

            ElasticModulusValue = E;
            PoissonRatioValue = ν;
            ShearModulusValue = G;
            DensityValue = ρ;
            ThermalExpansionValue = α;
            DampingRatioValue = damp;
            // Built from the same E, ν, G, ρ, α and damping values as the scalar properties above,
            // so both written copies agree only while neither side is changed afterwards.
            ElasticIso = new StructMaterialElasticIso(1, "steel", E, ν, G, ρ, α, damp);
        }
        /// <summary>
        /// Method returning GSA material file representation of this instance
        /// </summary>
        /// <returns></returns>
        public override string ToString(GSAVersion version)
        {
            // For v10 and earlier the base class layout is written, and the SAWN_TIMBER record is
            // produced only for later versions.
            if (version <= GSAVersion.v10)
                return base.ToString(version);
            string s = "SAWN_TIMBER";
            // Entered when there is extra text or quotes are to be stripped. The stripped text is
            // written back to extraText, so the change stays on the instance after this call.
            if (extraText != "" || analysisModel.IncludeHidden)
            {
                if (analysisModel.IncludeHidden)
                    extraText = TextParsing.ReplaceMatchingToken(extraText, "\"", "");
                s += EncodedStringTable.GetString(4540) + extraText;
            }
            // Refreshes the name from the document so that objectName is current when it is
            // written below.
            LoadNameFromDocument();
            // The field order sets the column layout that the reader expects, and moving a field
            // shifts every later column. The trailing HARDWOOD value is always written, whatever
            // the instance holds.
            s += "\t" + objectId.ToString() + "\t" + objectName + "\t" + ElasticModulusValue.ToString(ggBasic.ni) + "\t" + YieldStrengthValue.ToString(ggBasic.ni) + "\t" + PoissonRatioValue.ToString(ggBasic.ni) + "\t" + ShearModulusValue.ToString(ggBasic.ni) + "\t" + DensityValue.ToString(ggBasic.ni) + "\t" +
                ThermalExpansionValue.ToString(ggBasic.ni) + "\t" + (ElasticIso ?? new StructMaterialElasticIso(1, "steel", ElasticModulusValue, PoissonRatioValue, ShearModulusValue, DensityValue, ThermalExpansionValue, DampingRatioValue)).ToString(version, true) + "\t" + ThermalCoefficient.ToString(ggBasic.ni) + "\t" + CompressionParam.ToString(true) + "\t" + TensionParam.ToString(true) + "\t" +
                Ductility.ToString(ggBasic.ni) + "\tHARDWOOD";
            return s;
        }
        /// <summary>
        /// Fundamental Material Type of this instance
        /// </summary>
        internal override MaterialTypes MaterialType2 { get { return MaterialType; } }
        /// <summary>
        /// Returns null for a null list, or when the name in the first token does not match the
        /// timber keyword; the comparison ignores case. The list needs at least two tokens, or the
        /// indexing throws ArgumentOutOfRangeException.
        /// </summary>
        internal static StructMaterialTimber Parse5(List<string> tokens)
        {
            if (tokens == null)
                return null;
            int index = 0;
            if (string.Compare(TextParsing.ParseIndexedName(tokens[0], ref index), EncodedStringTable.GetString(4746), true) != 0)
                return null;
            StructMaterialTimber q = new StructMaterialTimber();
            // When the second token is not an integer, the ID keeps its default value and parsing
            // still goes on.
            if (int.TryParse(tokens[1], out int n))
                q.ID = n;
            // The remaining fields start at the third token, and parseFields moves the index past
            // what it reads.
            int nextIndex = 2;
            q.parseFields(tokens, ref nextIndex);
            return q;
        }
    }
    /// <summary>
    /// Structural Steel Grade Base Class based on Eurocode 3 material library
    /// </summary>
    public class StructMaterialSteel : StructMaterialGradeBase
    {
        /// <summary>
        /// Ultimate strength
        /// </summary>
        internal double Fu = 0;
        /// <summary>
        /// Maximum strain in the linear range
        /// </summary>
        internal double HardeningFactor;
        /// <summary>
        /// Maximum strain limit before reaching material fracture
        /// </summary>
        internal double RuptureStrain;
        /// <summary>
        /// Default Constructor
        /// </summary>
        public StructMaterialSteel()
            : base()
        { }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id"> Positive Unique integer identifier, with no other Grade Sawn Material with same ID</param>
        /// <param name="Name"> Identifying text</param>
        /// <param name="fy"> Yield limit</param>
        /// <param name="fu"> Ultimate limit</param>
        /// <param name="eps"> Fracture strain</param>
        /// <param name="E"> Young's modulus</param>
        /// <param name="ν"> Poisson's ratio</param>
        /// <param name="G"> Shear modulus</param>
        /// <param name="ρ"> Mass density</param>
        /// <param name="α"> Thermal expansion coefficient</param>
        public StructMaterialSteel(int id, string Name, double fy, double fu, double eps, double E, double ν, double G, double ρ, double α) : base(id, Name)
        {
            // Fu is kept separately, because the base class has no ultimate-strength property.
            MaterialType = MaterialTypes.STEEL;
            YieldStrengthValue = fy;
            Fu = fu;
            ThermalCoefficient = eps;

            ElasticModulusValue = E;
            PoissonRatioValue = ν;
            ShearModulusValue = G;
            DensityValue = ρ;
            ThermalExpansionValue = α;
        }
        /// <summary>
        /// Method returning GSA material file representation of this instance
        /// </summary>
        /// <returns></returns>
        public override string ToString(GSAVersion version)
        {
            // Unlike timber, there is no version check here, so every version gets this same
            // layout.
            string s = "EC3";
            if (extraText != "" || analysisModel.IncludeHidden)
            {
                if (analysisModel.IncludeHidden)
                    extraText = TextParsing.ReplaceMatchingToken(extraText, "\"", "");
                s += EncodedStringTable.GetString(4867) + extraText;
            }
            // ToString(version, true) writes the common grade fields, and the steel-specific
            // strengths and strains follow in this fixed order.
            return s + "\t" + objectId.ToString() + "\t" + ToString(version, true) + "\t" + YieldStrengthValue.ToString(ggBasic.ni) + "\t" + Fu.ToString(ggBasic.ni) + "\t" + HardeningFactor.ToString(ggBasic.ni) + "\t" + RuptureStrain.ToString(ggBasic.ni);
        }
        /// <summary>
        /// Fundamental Material Type of this instance
        /// </summary>
        internal override MaterialTypes MaterialType2
        {
            get { return MaterialTypes.STEEL; }
        }
        /// <summary>
        /// There is no null check and no keyword check here, unlike Parse5 and Parse3, so the
        /// caller must pass a steel record with at least two tokens.
        /// </summary>
        internal static StructMaterialSteel Parse4(List<string> tokens, int parsedVersion)
        {
            StructMaterialSteel q = new StructMaterialSteel();
            if (int.TryParse(tokens[1], out int n))
                q.ID = n;
            int nextIndex = 2;
            q.parseFields(tokens, ref nextIndex);
            return q;
        }
    }

    /// <summary>
    /// Structural Rebar Grade Material
    /// </summary>
    public class StructMaterialRebar : StructMaterialGradeBase
    {
        /// <summary>
        /// Rebar/Tendon material type
        /// </summary>
        public enum BARTYPE { STEEL, TENDON, FRP };
        /// <summary>
        /// Bar material type enumeration.
        /// </summary>
        public BARTYPE mBarType;
        /// <summary>
        /// Ultimate strength
        /// </summary>
        public double mFu;
        /// <summary>
        /// Hardening strength
        /// </summary>
        public double mEh;
        /// <summary>
        /// Overstrength factor
        /// </summary>
        public double mk = 1.0;
        /// <summary>
        /// Design yield strength, tension
        /// </summary>
        public double mFyd = (500.0 / 1.15) * 1e6, mFydc = (500.0 / 1.15) * 1e6;
        /// <summary>
        /// Limiting strength
        /// </summary>
        public double mFlim = (500 / 1.15) * 1e6;
        /// <summary>
        ///  Strain at yield
        /// </summary>
        public double mEpsY = 0.00217, mEpsPC = 0.00217;
        /// <summary>
        ///  Strain at yield
        /// </summary>
        public double mEpsP = 0.00217;
        /// <summary>
        /// Maximum strain limit before reaching material fracture
        /// </summary>
        public double mEpsU = 0.00217;
        /// <summary>
        /// Confinement factor
        /// </summary>
        public double mBetaC = 0.63;
        /// <summary>
        /// Pitch factor
        /// </summary>
        public double mBetaT = 0.5;
        /// <summary>
        /// Bond condition good factor
        /// </summary>
        public double mEta1 = 1.0;
        /// <summary>
        /// Bond diameter factor
        /// </summary>
        public double mEta2 = 1.0;
        /// <summary>
        /// Bond confinement factor
        /// </summary>
        public double mk1 = 0.8;
        /// <summary>
        /// Reinforcement platic to bond strength ratio
        /// </summary>
        public double mXi = 1.0;
        /// <summary>
        /// Size effect relative to 16mm diameter bar
        /// </summary>
        public double mCe = 1.0;
        /// <summary>
        /// Material ductility class
        /// </summary>
        public string mDuctility = "A";
        /// <summary>
        /// Relaxation factor of tendons' isotonic test
        /// </summary>
        public double mRelax;
        /// <summary>
        /// Concrete Grade Material label
        /// </summary>
        public string mGradeLabel = "";
        /// <summary>
        /// Default Constructor
        /// </summary>
        public StructMaterialRebar() : base()
        { }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id"> Positive Unique integer identifier, with no other Grade Rebar Material with same ID</param>
        /// <param name="Name"> Identifying text</param>
        /// <param name="barType"> Bar material type</param>
        /// <param name="fy"> Yield limit</param>
        /// <param name="fu"> Ultimate limit</param>
        /// <param name="E"> Young's modulus</param>
        /// <param name="ν"> Poisson's ratio</param>
        /// <param name="G"> Shear modulus</param>
        /// <param name="ρ"> Mass density</param>
        /// <param name="α"> Thermal expansion coefficient</param>
        public StructMaterialRebar(int id, string Name, BARTYPE barType, double fy, double fu, double E, double ν, double G, double ρ, double α) : base(id, Name)
        {
            // The design and strain fields keep their declared defaults, for example mFyd = 500 /
            // 1.15 × 1e6 ≈ 4.348e8, until they are set directly.
            MaterialType = MaterialTypes.REBAR;
            mBarType = barType;
            YieldStrengthValue = fy;
            mFu = fu;

            ElasticModulusValue = E;
            PoissonRatioValue = ν;
            ShearModulusValue = G;
            DensityValue = ρ;
            ThermalExpansionValue = α;
        }
        /// <summary>
        /// Bulk setting of attributes of this material
        /// </summary>
        /// <param name="atts"> Structure containing various attributes</param>
        public void setAtts(Attributes atts)
        {
            // Copies only the bond, confinement, ductility and relaxation values. Strengths, bar
            // type, mk and mGradeLabel are left as they are.
            mBetaC = atts.mBetaC;
            mBetaT = atts.mBetaT;
            mEta1 = atts.mEta1;
            mEta2 = atts.mEta2;
            mk1 = atts.mk1;
            mXi = atts.mXi;
            mCe = atts.mCe;
            mDuctility = atts.mDuctility;
            mRelax = atts.mRelax;
        }
        /// <summary>
        /// Method returning GSA material file representation of this instance
        /// </summary>
        /// <returns></returns>
        public override string ToString(GSAVersion version)
        {
            string s = "REBAR";
            if (extraText != "" || analysisModel.IncludeHidden)
            {
                if (analysisModel.IncludeHidden)
                    extraText = TextParsing.ReplaceMatchingToken(extraText, "\"", "");
                s += EncodedStringTable.GetString(7054) + extraText;
            }
            // The bar type is written as its enum name (STEEL, TENDON or FRP), so renaming an enum
            // member changes the file text.
            return s + "\t" + objectId.ToString() + "\t" + ToString(version, true) + "\t" + mBarType.ToString() + "\t" + YieldStrengthValue.ToString(ggBasic.ni) + "\t" + mFu.ToString(ggBasic.ni) + "\t" + mEh.ToString(ggBasic.ni) + "\t" +
                mk.ToString(ggBasic.ni) + "\t" + mFyd.ToString(ggBasic.ni) + "\t" + mFydc.ToString(ggBasic.ni) + "\t" + mFlim.ToString(ggBasic.ni) + "\t" + mEpsY.ToString(ggBasic.ni) + "\t" +
                mEpsP.ToString(ggBasic.ni) + "\t" + mEpsPC.ToString(ggBasic.ni) + "\t" + mEpsU.ToString(ggBasic.ni) + "\t" + mBetaC.ToString(ggBasic.ni) + "\t" + mBetaT.ToString(ggBasic.ni) + "\t" +
                mEta1.ToString(ggBasic.ni) + "\t" + mEta2.ToString(ggBasic.ni) + "\t" + mk1.ToString(ggBasic.ni) + "\t" + mXi.ToString(ggBasic.ni) + "\t" + mCe.ToString(ggBasic.ni) + "\t" + mDuctility + "\t" + mRelax.ToString(ggBasic.ni) + "\t" + mGradeLabel;
        }
        /// <summary>
        /// Fundamental Material Type of this instance
        /// </summary>
        internal override MaterialTypes MaterialType2 { get { return MaterialTypes.REBAR; } }
        /// <summary>
        /// Follows the same rules as Parse5: it returns null for a null list or a keyword mismatch
        /// (case ignored), and it needs at least two tokens.
        /// </summary>
        internal static StructMaterialRebar Parse3(List<string> tokens)
        {
            if (tokens == null)
                return null;
            int index = 0;
            if (string.Compare(TextParsing.ParseIndexedName(tokens[0], ref index), EncodedStringTable.GetString(7671), true) != 0)
                return null;
            StructMaterialRebar q = new StructMaterialRebar();
            if (int.TryParse(tokens[1], out int n))
                q.ID = n;
            int nextIndex = 2;
            q.parseFields(tokens, ref nextIndex);
            return q;
        }
        /// <summary>
        /// Structure containing various attributes of a rebar material
        /// </summary>
        public class Attributes
        {
            /// <summary>
            /// Confinement factor
            /// </summary>
            public double mBetaC = 0.63;
            /// <summary>
            /// Pitch factor
            /// </summary>
            public double mBetaT = 0.5;
            /// <summary>
            /// Bond condition good factor
            /// </summary>
            public double mEta1 = 1.0;
            /// <summary>
            /// Bond diameter factor
            /// </summary>
            public double mEta2 = 1.0;
            /// <summary>
            /// Bond confinement factor
            /// </summary>
            public double mk1 = 0.8;
            /// <summary>
            /// Reinforcement platic to bond strength ratio
            /// </summary>
            public double mXi = 1.0;
            /// <summary>
            /// Size effect relative to 16mm diameter bar
            /// </summary>
            public double mCe = 1.0;
            /// <summary>
            /// Material ductility class
            /// </summary>
            public string mDuctility = "A";
            /// <summary>
            /// Relaxation factor of tendons' isotonic test
            /// </summary>
            public double mRelax;
        }
    }
    /// <summary>
    /// Structural Concrete Grade Material
    /// </summary>
    public class StructMaterialConcrete : StructMaterialGradeBase
    {
        /// <summary>
        /// Cement class type
        /// </summary>
        public enum cementClass { Normal, SlowHardening, RapidHardening };
        /// <summary>
        /// Concrete attributes
        /// </summary>
        public class Attributes
        {
            /// <summary>
            /// Compression effect
            /// </summary>
            internal double DesignCompressiveStrength;
            /// <summary>
            /// Tension effect
            /// </summary>
            internal double DesignTensileStrength;
            /// <summary>
            /// Fibre strength
            /// </summary>
            internal double FibreStrength;
            /// <summary>
            /// Light weight concrete
            /// </summary>
            internal bool LightweightAggregate;
            /// <summary>
            /// Cement type
            /// </summary>
            internal cementClass CementClass;
            /// <summary>
            /// Aggregate size
            /// </summary>
            internal double AggregateSize;
            /// <summary>
            /// Modulus reduction factor for nonlinear material behaviour
            /// </summary>
            internal double ElasticModulus = 1.0;
            /// <summary>
            /// Ratio of mean secant modulus of reinforced steel to that of net aggregate
            /// </summary>
            internal double SecantModulus = 1.0;
            /// <summary>
            /// Buckling factor
            /// </summary>
            internal double StressBlockExponent = 2.0;
            /// <summary>
            /// Default Constructor
            /// </summary>
            public Attributes()
            {
            }
            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="fcdc"> Compression Design Value</param>
            /// <param name="fcdt"> Tension Design Value</param>
            /// <param name="fcfib"> Concrete fibre strength</param>
            /// <param name="light"> Light weight concrete</param>
            /// <param name="cementClass"> Cement Type </param>
            /// <param name="aggregateSize"> Size of aggregate</param>
            /// <param name="eMod"> Modulus reduction factor for nonlinear material behaviour</param>
            /// <param name="eMeS"> Ratio of mean secant modulus of reinforced steel to that of net aggregate</param>
            /// <param name="n"> Buckling factor</param>
            public Attributes(double fcdc, double fcdt, double fcfib, bool light, cementClass cementClass, double aggregateSize, double eMod, double eMeS, double n)
            {
                DesignCompressiveStrength = fcdc;
                DesignTensileStrength = fcdt;
                FibreStrength = fcfib;
                LightweightAggregate = light;
                CementClass = cementClass;
                AggregateSize = aggregateSize;
                ElasticModulus = eMod;
                SecantModulus = eMeS;
                StressBlockExponent = n;
            }
        }
        /// <summary>
        /// Parameters for nonlinear material
        /// </summary>
        public class DesignParameters
        {
            /// <summary>
            /// Peak strain
            /// </summary>
            internal double PeakStrain;
            /// <summary>
            /// Maximum strain
            /// </summary>
            internal double MaxStrain;
            /// <summary>
            /// Ultimate strain
            /// </summary>
            internal double UltimateStrain;
            /// <summary>
            /// Axial strain where curve is extended from
            /// </summary>
            internal double AxialStrain = 0.0035;
            /// <summary>
            /// Transverse strain
            /// </summary>
            internal double TransverseStrain = 0.003;
            /// <summary>
            /// Shear factor
            /// </summary>
            internal double ShearFactor;
            /// <summary>
            /// Minimum neutral axis relative depth
            /// </summary>
            internal double MinDepth;
            /// <summary>
            /// Maximum neutral axis relative depth
            /// </summary>
            internal double MaxDepth;
            /// <summary>
            /// Fraction of time when shearing resistance may be taken into account
            /// </summary>
            internal double Beta;
            /// <summary>
            /// Shrinkage factor for ECoV curve generation
            /// </summary>
            internal double ShrinkageFactor;
            /// <summary>
            /// Confinement factor
            /// </summary>
            internal double ConfinementFactor;
            /// <summary>
            /// Confined material strength
            /// </summary>
            internal double ConfinedStrength;
            /// <summary>
            /// Plastic strain
            /// </summary>
            internal double PlasticStrainC;
            /// <summary>
            /// Ultimate strain
            /// </summary>
            internal double UltimateStrainC;
            /// <summary>
            /// Default Constructor
            /// </summary>
            public DesignParameters()
            {
            }
            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="epsPeak"> Peak strain</param>
            /// <param name="epsMax"> Maximum strain</param>
            /// <param name="epsU"> Ultimate strain</param>
            /// <param name="epsTran"> Transverse strain</param>
            /// <param name="epsAx"> Axial strain where curve is extended from</param>
            /// <param name="xdMin"> Minimum neutral axis relative depth</param>
            /// <param name="xdMax"> Maximum neutral axis relative depth</param>
            /// <param name="beta"> Fraction of time when shearing resistance may be taken into account</param>
            /// <param name="shrink"> Shrinkage factor for ECoV curve generation</param>
            /// <param name="confine"> Confinement factor</param>
            /// <param name="fcc"> Confined material strength</param>
            /// <param name="epsPlasC"> Plastic strain</param>
            /// <param name="epsUC"> Ultimate strain </param>
            public DesignParameters(double epsPeak, double epsMax, double epsU, double epsTran, double epsAx, double xdMin, double xdMax, double beta, double shrink, double confine, double fcc, double epsPlasC, double epsUC)
            {
                // The constructor takes epsTran before epsAx, but each value is assigned by name,
                // so the fields are not swapped.
                PeakStrain = epsPeak;
                MaxStrain = epsMax;
                UltimateStrain = epsU;
                AxialStrain = epsAx;
                TransverseStrain = epsTran;
                MinDepth = xdMin;
                MaxDepth = xdMax;
                Beta = beta;
                ShrinkageFactor = shrink;
                ConfinementFactor = confine;
                ConfinedStrength = fcc;
                PlasticStrainC = epsPlasC;
                UltimateStrainC = epsUC;
            }
        }
        /// <summary>
        /// Boolean to indicate if specified strength is cube strength
        /// </summary>
        public bool mIsCubeStrength = false;

        /// <summary>
        /// Both start as default instances so that ToString never meets a null. The constructor
        /// replaces them only when a non-null argument is given.
        /// </summary>
        internal Attributes MaterialAttributes = new Attributes();
        internal DesignParameters DesignParams = new DesignParameters();
        /// <summary>
        /// Default Constructor
        /// </summary>
        public StructMaterialConcrete() : base()
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id"> Positive Unique integer identifier, with no other Grade Concrete Material with same ID</param>
        /// <param name="Name"> Identifying text</param>
        /// <param name="fc"> Specified strength</param>
        /// <param name="fcd"> Design strength</param>
        /// <param name="isCubeStrength"> Boolean to indicate if fc is cube strength</param>
        /// <param name="E"> Young's modulus</param>
        /// <param name="ν"> Poisson's ratio</param>
        /// <param name="G"> Shear modulus</param>
        /// <param name="ρ"> Mass density</param>
        /// <param name="α"> Thermal expansion coefficient</param>
        /// <param name="atts"> Strucure containing various attributes</param>
        /// <param name="dParams"> Design parameters structure</param>
        public StructMaterialConcrete(int id, string Name, double fc, double fcd, bool isCubeStrength, double E, double ν, double G, double ρ, double α, Attributes atts, DesignParameters dParams) : base(id, Name)
        {
            MaterialType = MaterialTypes.CONCRETE;
            // The specified strength fc is held in Reserve and the design strength fcd in
            // ShearModulus2. ToString writes them from there, in that order.
            Reserve = fc;
            mIsCubeStrength = isCubeStrength;
            ShearModulus2 = fcd;
            ElasticModulusValue = E;
            ShearModulusValue = G;
            PoissonRatioValue = ν;
            DensityValue = ρ;
            ThermalExpansionValue = α;
            // Default curves: rectangle compression with an explicit secondary model, and linear
            // tension with a no-tension secondary model. These replace whatever the base class
            // held.
            CompressionParam = new StructMaterialCurveParam("", StructMaterialCurveParam.Model.RECTANGLE, 1.5, 1.0, 0.000594, 0.0, 0.000606, 0.0, 0.003, 1.0) { SecondaryModel = StructMaterialCurveParam.Model.EXPLICIT };
            TensionParam = new StructMaterialCurveParam("", StructMaterialCurveParam.Model.LINEAR, 1.0, 0.0, 0.003, 0.0, 0.003, 0.0, 0.003, 1.0) { SecondaryModel = StructMaterialCurveParam.Model.NO_TENSION };
            if (atts != null)
                MaterialAttributes = atts;
            if (dParams != null)
                DesignParams = dParams;
        }
        /// <summary>
        /// Method returning GSA material file representation of this instance
        /// </summary>
        /// <returns></returns>
        public override string ToString(GSAVersion version)
        {
            string s = "CONCRETE";
            if (extraText != "" || analysisModel.IncludeHidden)
            {
                if (analysisModel.IncludeHidden)
                    extraText = TextParsing.ReplaceMatchingToken(extraText, "\"", "");
                s += EncodedStringTable.GetString(11051) + extraText;
            }
            // The cement class is written as its first letter only (N, S or R). A new member whose
            // name starts with one of these letters would be written the same way.
            return s + "\t" + objectId.ToString() + "\t" + ToString(version, true) + "\t" + (mIsCubeStrength ? "Cube" : "Cylinder") + "\t" + MaterialAttributes.CementClass.ToString().Substring(0, 1) + "\t" +
                    Reserve.ToString(ggBasic.ni) + "\t" + ShearModulus2.ToString(ggBasic.ni) + "\t" + MaterialAttributes.DesignCompressiveStrength.ToString(ggBasic.ni) + "\t" + MaterialAttributes.DesignTensileStrength.ToString(ggBasic.ni) + "\t" + MaterialAttributes.FibreStrength.ToString(ggBasic.ni) + "\t" +
                    MaterialAttributes.SecantModulus.ToString(ggBasic.ni) + "\t" + MaterialAttributes.StressBlockExponent.ToString(ggBasic.ni) + "\t" + MaterialAttributes.ElasticModulus.ToString(ggBasic.ni) + "\t" +
                    DesignParams.PeakStrain.ToString(ggBasic.ni) + "\t" + DesignParams.MaxStrain.ToString(ggBasic.ni) + "\t" + DesignParams.UltimateStrain.ToString(ggBasic.ni) + "\t" + DesignParams.AxialStrain.ToString(ggBasic.ni) + "\t" +
                    DesignParams.TransverseStrain.ToString(ggBasic.ni) + "\t" + DesignParams.ShearFactor.ToString(ggBasic.ni) +
                    (MaterialAttributes.LightweightAggregate ? EncodedStringTable.GetString(6285) : EncodedStringTable.GetString(6260)) + MaterialAttributes.AggregateSize.ToString(ggBasic.ni) + EncodedStringTable.GetString(6301) +
                    DesignParams.MinDepth.ToString(ggBasic.ni) + "\t" + DesignParams.MaxDepth.ToString(ggBasic.ni) + "\t" + DesignParams.Beta.ToString(ggBasic.ni) + "\t" + DesignParams.ShrinkageFactor.ToString(ggBasic.ni) + "\t" +
                    DesignParams.ConfinementFactor.ToString(ggBasic.ni) + "\t" + DesignParams.ConfinedStrength.ToString(ggBasic.ni) + "\t" + DesignParams.PlasticStrainC.ToString(ggBasic.ni) + "\t" + DesignParams.UltimateStrainC.ToString(ggBasic.ni);
        }
        /// <summary>
        /// Fundamental Material Type of this instance
        /// </summary>
        internal override MaterialTypes MaterialType2 { get { return MaterialTypes.CONCRETE; } }
        /// <summary>
        /// There is no null check or keyword check, and the version argument does not change the
        /// parsing. At least two tokens are needed.
        /// </summary>
        internal static StructMaterialConcrete Parse2(List<string> tokens, int version)
        {
            StructMaterialConcrete m = new StructMaterialConcrete();
            if (int.TryParse(tokens[1], out int n))
                m.ID = n;
            int nextIndex = 2;
            m.parseFields(tokens, ref nextIndex);
            return m;
        }
    }

    /// <summary>
    /// Structural FRP Grade Material
    /// </summary>
    public class StructMaterialFRP : StructMaterialGradeBase
    {
        /// <summary>
        /// Ultimate strength
        /// </summary>
        internal double Strength;
        /// <summary>
        /// Ultimate strength to bond strength ratio
        /// </summary>
        internal double BondStrength;
        /// <summary>
        /// Strength reducing factor
        /// </summary>
        internal double EnvironmentalFactor;
        /// <summary>
        /// Default Constructor
        /// </summary>
        public StructMaterialFRP() : base()
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id"> Positive Unique integer identifier, with no other Grade Concrete Material with same ID</param>
        /// <param name="Name"> Identifying text</param>
        /// <param name="f"> Specified strength</param>
        /// <param name="bond"> Yield limiting strength</param>
        /// <param name="Ce"> Strength reducing coefficient</param>
        /// <param name="E"> Young's modulus</param>
        /// <param name="ν"> Poisson's ratio</param>
        /// <param name="ρ"> Mass density</param>
        /// <param name="α"> Thermal expansion coefficient</param>
        public StructMaterialFRP(int id, string Name, double f, double bond, double Ce, double E, double ν, double ρ, double α) : base(id, Name)
        {
            MaterialType = MaterialTypes.FRP;
            Strength = f;
            BondStrength = bond;
            EnvironmentalFactor = Ce;

            ElasticModulusValue = E;
            PoissonRatioValue = ν;
            DensityValue = ρ;
            ThermalExpansionValue = α;
        }
        /// <summary>
        /// Method returning GSA material file representation of this instance
        /// </summary>
        /// <returns></returns>
        public override string ToString(GSAVersion version)
        {
            string s = "FRP";
            if (extraText != "" || analysisModel.IncludeHidden)
            {
                if (analysisModel.IncludeHidden)
                    extraText = TextParsing.ReplaceMatchingToken(extraText, "\"", "");
                s += EncodedStringTable.GetString(11233) + extraText;
            }
            // Here the parameterless base ToString is used, not the versioned overload the other
            // grades use, so the output does not vary with version.
            return s + "\t" + objectId.ToString() + "\t" + base.ToString() + "\t" + Strength.ToString(ggBasic.ni) + "\t" + BondStrength.ToString(ggBasic.ni) + "\t" + EnvironmentalFactor.ToString(ggBasic.ni);
        }
        /// <summary>
        /// Fundamental Material Type of this instance
        /// </summary>
        internal override MaterialTypes MaterialType2 { get { return MaterialTypes.FRP; } }
    }
}
