using System.Collections.Generic;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Class PathLoad represents the properties of GSA's 'LOAD_PATH_UDL' for specifying Vehicle loads on an Alignment
    /// </summary>
    /// <seealso cref="ZenviNia.Structure.StructObj" />
    public class PathLoad : StructObj
    {
        internal PathLoad(int id, PathVehicle pv, GSA.GsaPathLoadType lt, GSA.GsaPathLoadVariableUDL lut, double width, double offset, string addl, double factor, double factormax) : this(id, pv.objectId, lt, lut, width, offset, addl, factor, factormax) { }
        internal string Direction = "NONE";
        internal string Label = "NONE";
        internal double Scale = 1;
        internal double Multiplier = 1;
        /// <summary>
        /// The parameter names differ from their targets: width sets LoadValue, offset sets
        /// Distance, addl sets Direction, factor sets Scale and factormax sets Offset.
        /// </summary>
        internal PathLoad(int id, int vehicle, GSA.GsaPathLoadType type, GSA.GsaPathLoadVariableUDL varyType, double width, double offset, string addl, double factor, double factormax) : base(id)
        {
            VehicleId = vehicle;
            LoadType = type;
            VariableUdl = varyType;
            LoadValue = width;
            Distance = offset;
            Direction = addl;
            Scale = factor;
            Offset = factormax;
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <param name="version">GSA version.</param>
        /// <returns>A <see cref="string" /> that represents the current object.</returns>
        public override string ToString(GSAVersion version)
        {
            string s = "SET";
            // With IncludeHidden set, any LOAD_PATH_UDL token in extraText becomes SET_AT and the
            // spacePrefixed() prefix is always added.
            if (extraText != "" || analysisModel.IncludeHidden) { if (analysisModel.IncludeHidden) extraText = TextParsing.ReplaceMatchingToken(extraText, "LOAD_PATH_UDL", "SET_AT"); s += spacePrefixed(extraText); }
            // The variable UDL type is written as a negative code: enum value 0 writes -1, value 1
            // writes -2.
            int udlTypeOld = (-1) - (int)VariableUdl;
            // LoadType indexes pathLoadTypes by its integer value, so a value of 14 or more throws
            // IndexOutOfRangeException.
            return s + "\tLOAD_PATH_UDL\t" + objectId.ToString() + "\t" + VehicleId.ToString() + "\t" + pathLoadTypes[(int)LoadType] + "\t" + udlTypeOld.ToString()
                + "\t" + LoadValue.ToString(ggBasic.ni) + "\t" + Distance.ToString(ggBasic.ni) + "\t" + Direction + "\t" + Scale.ToString(ggBasic.ni)
                + "\t" + Offset.ToString(ggBasic.ni) + "\t" + Label + "\t" + Multiplier.ToString(ggBasic.ni) + "\t" + Extent.ToString(ggBasic.ni);
        }
        /// <summary>
        /// An entry's position must equal the integer value of the matching GsaPathLoadType member.
        /// </summary>
        private static string[] pathLoadTypes = new string[] { "BD_HA_UK","BD_HB_UK","BS5400_SDD_Load_A1","BS5400_SDD_Load_A2","BS5400_80R","EN1991_1_LM71","EN1991_2_LM1","EN1991_2_LM2","EN1991_2_LM3","EN1991_2_LM4", "NA_DIN_Lkw600", "NA_DIN_Lkw", "NA_DIN_Spezial","Footfall"};
        internal static new PathLoad Parse(string str)
        {
            return FromFields(getFields(str));
        }
        internal static PathLoad FromFields(List<string> a)
        {
            if(a == null || string.Compare(TextParsing.TruncateAtMarker(a[0]), "LOAD_PATH_UDL", true) != 0)
                return null;
            // Fields 3 and 4 are read back as ToString writes them; fields 5 to 9 map to
            // LoadValue, Distance, Direction, Scale and Offset; Label, Multiplier and Extent keep
            // their defaults.
            return new PathLoad(int.Parse(a[1]), int.Parse(a[2]), (GSA.GsaPathLoadType)System.Array.IndexOf(pathLoadTypes, a[3]), (GSA.GsaPathLoadVariableUDL)(-1 - int.Parse(a[4])), double.Parse(a[5], ggBasic.ni), double.Parse(a[6], ggBasic.ni), a[7], double.Parse(a[8], ggBasic.ni), double.Parse(a[9], ggBasic.ni)) { extraText = TextParsing.GetTextAfterMarker(a[0]) };
        }
        internal GSA.GsaPathLoadType LoadType;
        internal GSA.GsaPathLoadVariableUDL VariableUdl;
        internal double LoadValue;
        internal double Offset;
        internal double Extent;
        internal double Distance;
        internal int VehicleId;
        /// <summary>
        /// Initializes a new instance of the <see cref="PathLoad"/> class.
        /// </summary>
        public PathLoad() : base() { }
    }
}
