using System.Text;
using System.Text.RegularExpressions;

namespace ZenviNia.Structure.GSA
{
    /// <summary> Class for GSA Bridge 5100 Specification</summary>
    public class GsaSpecBridge5100 : GsaSpecBridge
    {
        internal GsaWalkLoad WalkLoad;
        internal GsaHeavyLoad HeavyLoad;

        internal GsaHeavyLoadPos HeavyLoadPos = GsaHeavyLoadPos.BOTHSIDE;
        internal double HeavyLoadFactor;
        internal double SmFactor;
        internal double UserDefinedHeavyLoadPos;
        /// <summary>
        /// Stays at 100 when the default constructor is used; it is written as the last field.
        /// </summary>
        internal int InfluencePointCount = 100;
        
        /// <summary> Default constructor</summary>
        public GsaSpecBridge5100() { }
        /// <summary> GsaSpecBridge5100 constructor.</summary>
        public GsaSpecBridge5100(GsaWalkLoad walkLoad, GsaHeavyLoad heavyLoad, GsaHeavyLoadPos heavyLoadPos, double userDefinedHeavyLoadPos, double heavyLoadFactor, double smFactor, int numberInfluencePoints)
        {
            WalkLoad = walkLoad;
            HeavyLoad = heavyLoad;
            HeavyLoadPos = heavyLoadPos;
            UserDefinedHeavyLoadPos = userDefinedHeavyLoadPos;
            HeavyLoadFactor = heavyLoadFactor;
            SmFactor = smFactor;
            InfluencePointCount = numberInfluencePoints;
        }

        /// <summary>Returns the text record of this GsaSpecBridge5100.</summary>
        /// <returns>The text record of this GsaSpecBridge5100.</returns>
        public override string ToString()
        {
            // The field order is fixed: keyword, STD_CODE, walk load, heavy load and its position,
            // then the user position, the heavy factor, SmFactor and the point count.
            return "BRIDGE_5100_SPEC" + "\t" + "STD_CODE" + "\t" + WalkLoad.ToString() + EncodedStringTable.GetString(28593) + HeavyLoad.ToString() + EncodedStringTable.GetString(28610) + HeavyLoadPos.ToString()
                 + "\t" + UserDefinedHeavyLoadPos.ToString(ggBasic.ni) + "\t" + HeavyLoadFactor.ToString(ggBasic.ni) + "\t" + SmFactor.ToString(ggBasic.ni) + "\t" + InfluencePointCount.ToString();
        }
    }
    /// <summary> Class for GSA Raft Specification</summary>
    public class GsaSpecRaft { }
    /// <summary> Base class for GSA Bridge Specification</summary>
    public class GsaSpecBridge { }

    /// <summary> Class for GSA Bridge acc. Eurocode 1</summary>
    public class GsaSpecBridge_EC1 : GsaSpecBridge
    {
        internal CODE CountryCode;
        internal bool CheckLC1;
        internal bool CheckLC3;
        internal bool CheckLC4;
        internal Gr5Heaviest Heaviest;
        internal int InfluencePointCount = 100;
        
        /// <summary> Default constructor</summary>
        public GsaSpecBridge_EC1()
        { }
        /// <summary>GsaSpecBridge_EC1 constructor.</summary>
        public GsaSpecBridge_EC1(bool checkLC1, bool checkLC3, bool checkLC4, Gr5Heaviest heaviest, int numberInfluencePoints)
        {
            // This overload leaves CountryCode at its default, EC1_UK, the first member of CODE.
            CheckLC1 = checkLC1; CheckLC3 = checkLC3; CheckLC4 = checkLC4; Heaviest = heaviest;
            InfluencePointCount = numberInfluencePoints;
        }
        /// <summary>GsaSpecBridge_EC1 constructor.</summary>
        public GsaSpecBridge_EC1(bool checkLC1, bool checkLC3, bool checkLC4, Gr5Heaviest heaviest, int numberInfluencePoints, CODE countryCode) : this(checkLC1, checkLC3, checkLC4, heaviest, numberInfluencePoints)
        {
            CountryCode = countryCode;
        }
        /// <summary>Returns the text record of this GsaSpecBridge_EC1.</summary>
        /// <returns>The text record of this GsaSpecBridge_EC1.</returns>
        public override string ToString()
        {
            // The three load model flags are joined into one field. For example, all three set to
            // true gives "LM1 YES LM3 YES LM4 YES", and Heaviest follows with no separator.
            return "BRIDGE_EC1_SPEC" + "\t" + CountryCode.ToString() + EncodedStringTable.GetString(21253) + (CheckLC1 ? "LM1 YES" : "LM1 NO") + (CheckLC3 ? " LM3 YES" : " LM3 NO") + (CheckLC4 ? " LM4 YES" : " LM4 NO") +
                Heaviest.ToString() + EncodedStringTable.GetString(21253) + InfluencePointCount.ToString();
        }
        /// <summary>Country code for Eurocode 1.</summary>
        public enum CODE { EC1_UK, EC1_LM1, EC1 }
        /// <summary>Code for Eurocode 1 Group 5 loading.</summary>
        public enum Gr5Heaviest { NONE, SV80, SV100, SV196, SOV250, SOV350, SOV450, SOV600, HEAVIEST_BRITISH_RAILWAY_LOAD_BASE }
    }
}
