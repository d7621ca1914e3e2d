namespace ZenviNia.Structure.Elements
{
    /// <summary>
    /// Steel design data of a member: grade, net to gross area ratio, plastic to elastic ratio,
    /// exposure, effective lengths and temperature.
    /// </summary>
    public class SteelBeamDesign : StructObj
    {
        /// <summary>Exposure of the member to the weather.</summary>
        public enum Exposure { Sheltered }
        /// <summary>Record keyword of a steel beam design.</summary>
        internal const string Keyword = "STEEL_BEAM_DESIGN";
        internal string Grade;
        /// <summary>Net to gross area ratio.</summary>
        internal double AreaRatio;
        /// <summary>Plastic to elastic modulus ratio.</summary>
        internal double PlasticElasticRatio;
        internal Exposure MemberExposure;
        /// <summary>True while the effective lengths are calculated; false once any override is given.</summary>
        public bool CalculatedEffectiveLength = true;
        /// <summary>Effective length overrides: a positive value is a length, a negative one a fraction of the span (-0.5 for 50%).</summary>
        public double Lyy, Lzz, Llt;
        public double Temperature = 20.0;

        public SteelBeamDesign(int id, string name, string grade, double areaRatio, double plasticElastic, Exposure exposure) : base(id, name)
        {
            Grade = grade;
            AreaRatio = areaRatio;
            PlasticElasticRatio = plasticElastic;
            MemberExposure = exposure;
        }
        /// <summary>
        /// String representation, tab separated: keyword, id, name, grade, area ratio, plastic to
        /// elastic ratio, exposure, then "CALC" or the three effective lengths, then temperature.
        /// </summary>
        public override string ToString(GSAVersion version)
        {
            string lengths = CalculatedEffectiveLength ? "CALC" : Lyy.ToString(ggBasic.ni) + "\t" + Lzz.ToString(ggBasic.ni) + "\t" + Llt.ToString(ggBasic.ni);
            return Keyword + "\t" + objectId.ToString() + "\t" + objectName + "\t" + Grade + "\t" + AreaRatio.ToString(ggBasic.ni) + "\t" + PlasticElasticRatio.ToString(ggBasic.ni) + "\t" + MemberExposure.ToString() + "\t" + lengths + "\t" + Temperature.ToString(ggBasic.ni);
        }
    }
}
