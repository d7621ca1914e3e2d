/*
 * Holds 21 stiffness terms, K11 to K66, named with row less than or equal to column, and converts
 * them to and from a comma-separated record. ParseFields checks the SPRING.2 keyword, reads the id
 * and name, then reads the terms row by row. ToString writes the terms back in the same order that
 * ParseFields reads them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace ZenviNia.Structure.Props
{
    public class StructSpringMatrix : StructObj
    {
        /// <summary>
        /// Six rows of decreasing length: 6, 5, 4, 3, 2 and 1 terms, in field order.
        /// </summary>
        public double K11, K12, K13, K14, K15, K16, K22, K23, K24, K25, K26, K33, K34, K35, K36, K44, K45, K46, K55, K56, K66;
        public StructSpringMatrix() { }
        public StructSpringMatrix(int id, string name) : base(id, name) { }
        /// <summary>
        /// Splits the text with getFields and hands the fields to ParseFields.
        /// </summary>
        internal static StructSpringMatrix Parse(string str)
        {
            return ParseFields(getFields(str));
        }
        /// <summary>
        /// Returns null for a null list or when the marker-truncated first field is not SPRING.2,
        /// compared ignoring case. A non-integer id makes Int32.Parse throw.
        /// </summary>
        internal static StructSpringMatrix ParseFields(List<string> arrStr)
        {
            if (arrStr == null)
                return null;
            if (String.Compare(TextParsing.TruncateAtMarker(arrStr[0]), "SPRING.2", true) != 0)
                return null;
            StructSpringMatrix mat = new StructSpringMatrix(Int32.Parse(arrStr[1]), arrStr[2]);
            // Each term that fails to parse becomes 0, so a bad field silently zeroes its
            // stiffness. This uses ggBasic.ni, the same format that ToString uses.
            // Fewer than 24 fields throws.
            Double.TryParse(arrStr[3], NumberStyles.Float | NumberStyles.AllowThousands, ggBasic.ni, out mat.K11);
            Double.TryParse(arrStr[4], NumberStyles.Float | NumberStyles.AllowThousands, ggBasic.ni, out mat.K12);
            Double.TryParse(arrStr[5], NumberStyles.Float | NumberStyles.AllowThousands, ggBasic.ni, out mat.K13);
            Double.TryParse(arrStr[6], NumberStyles.Float | NumberStyles.AllowThousands, ggBasic.ni, out mat.K14);
            Double.TryParse(arrStr[7], NumberStyles.Float | NumberStyles.AllowThousands, ggBasic.ni, out mat.K15);
            Double.TryParse(arrStr[8], NumberStyles.Float | NumberStyles.AllowThousands, ggBasic.ni, out mat.K16);
            // Row 1 fills fields 3 to 8, so row 2 starts at field 9. The later rows start at 14,
            // 18, 21 and 23, each one term shorter.
            Double.TryParse(arrStr[9], NumberStyles.Float | NumberStyles.AllowThousands, ggBasic.ni, out mat.K22);
            Double.TryParse(arrStr[10], NumberStyles.Float | NumberStyles.AllowThousands, ggBasic.ni, out mat.K23);
            Double.TryParse(arrStr[11], NumberStyles.Float | NumberStyles.AllowThousands, ggBasic.ni, out mat.K24);
            Double.TryParse(arrStr[12], NumberStyles.Float | NumberStyles.AllowThousands, ggBasic.ni, out mat.K25);
            Double.TryParse(arrStr[13], NumberStyles.Float | NumberStyles.AllowThousands, ggBasic.ni, out mat.K26);
            Double.TryParse(arrStr[14], NumberStyles.Float | NumberStyles.AllowThousands, ggBasic.ni, out mat.K33);
            Double.TryParse(arrStr[15], NumberStyles.Float | NumberStyles.AllowThousands, ggBasic.ni, out mat.K34);
            Double.TryParse(arrStr[16], NumberStyles.Float | NumberStyles.AllowThousands, ggBasic.ni, out mat.K35);
            Double.TryParse(arrStr[17], NumberStyles.Float | NumberStyles.AllowThousands, ggBasic.ni, out mat.K36);
            Double.TryParse(arrStr[18], NumberStyles.Float | NumberStyles.AllowThousands, ggBasic.ni, out mat.K44);
            Double.TryParse(arrStr[19], NumberStyles.Float | NumberStyles.AllowThousands, ggBasic.ni, out mat.K45);
            Double.TryParse(arrStr[20], NumberStyles.Float | NumberStyles.AllowThousands, ggBasic.ni, out mat.K46);
            Double.TryParse(arrStr[21], NumberStyles.Float | NumberStyles.AllowThousands, ggBasic.ni, out mat.K55);
            Double.TryParse(arrStr[22], NumberStyles.Float | NumberStyles.AllowThousands, ggBasic.ni, out mat.K56);
            Double.TryParse(arrStr[23], NumberStyles.Float | NumberStyles.AllowThousands, ggBasic.ni, out mat.K66);
            return mat;
        }
        /// <summary>
        /// The version is ignored. The terms are written with ggBasic.ni after the table prefix, id
        /// and name, and there is no trailing comma.
        /// </summary>
        public override string ToString(GSAVersion version)
        {
            return EncodedStringTable.GetString(29424) + objectId.ToString() + "," + objectName + "," + K11.ToString(ggBasic.ni) + "," + K12.ToString(ggBasic.ni) + "," + K13.ToString(ggBasic.ni) + "," + K14.ToString(ggBasic.ni) + "," + K15.ToString(ggBasic.ni) + "," + K16.ToString(ggBasic.ni) + "," +
                K22.ToString(ggBasic.ni) + "," + K23.ToString(ggBasic.ni) + "," + K24.ToString(ggBasic.ni) + "," + K25.ToString(ggBasic.ni) + "," + K26.ToString(ggBasic.ni) + "," + K33.ToString(ggBasic.ni) + "," + K34.ToString(ggBasic.ni) + "," + K35.ToString(ggBasic.ni) + "," + K36.ToString(ggBasic.ni) + "," +
                K44.ToString(ggBasic.ni) + "," + K45.ToString(ggBasic.ni) + "," + K46.ToString(ggBasic.ni) + "," + K55.ToString(ggBasic.ni) + "," + K56.ToString(ggBasic.ni) + "," + K66.ToString(ggBasic.ni);
        }
    }
}
