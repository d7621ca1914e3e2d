/*
 * Three load record types that each read a delimited field list into an object and write the
 * object back out as one delimited line. Parsing takes fields from StructObj.getFields and checks
 * the first field's keyword, with any text after its marker kept as extraText. It then picks field
 * positions by count or content, because a named record carries its name at index 1 and shifts
 * every later field by one. Writing rebuilds the line from the keyword, the optional extra text,
 * the object name, list, case and stored values, formatting numbers with ggBasic.ni. When
 * analysisModel.IncludeHidden is set, each ToString rewrites extraText on the object before
 * appending it.
 */
using System;
using System.Collections.Generic;
using ZenviNia;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLoads;
using gs = ZenviNia.Structure;

class StructLoad2DFaceLinear : StructLoad2DFace
{
    /// <summary>
    /// The four coefficients are kept in constructor order. ToString writes the fourth only when it
    /// is nonzero, so a zero fourth value gives a line with three values.
    /// </summary>
    double[] values = new double[4];
    internal StructLoad2DFaceLinear() { }
    /// <summary>
    /// The base receives 0 as its load value, and the magnitudes live only in values.
    /// </summary>
    internal StructLoad2DFaceLinear(string list, int caseId, AxisReference axisRef, bool projected, CARTAXIS direction, double first, double second, double third, double fourth) : base(list, caseId, axisRef, projected, direction, 0)
    {
        values[0] = first;
        values[1] = second;
        values[2] = third;
        values[3] = fourth;
    }

    public override string ToString(GSAVersion version)
    {
        String str = EncodedStringTable.GetString(25365);
        if (extraText != "" || analysisModel.IncludeHidden)
        {
            if (analysisModel.IncludeHidden)
            {
                extraText = TextParsing.ReplaceMatchingToken(extraText, EncodedStringTable.GetString(25530), EncodedStringTable.GetString(25533));
            }
            str += EncodedStringTable.GetString(25523) + this.extraText;
        }
        // For example, values {1, 2, 3, 0} end the line after the third value with no fourth
        // field, while {1, 2, 3, 4} write all four.
        str += EncodedStringTable.GetString(25521) + objectName + EncodedStringTable.GetString(25521) + listString(version) + EncodedStringTable.GetString(25521) + this.caseId.ToString() + EncodedStringTable.GetString(25521) + AxisLabel() + EncodedStringTable.GetString(25527) + (mProjected ? ACCEPT.YES.ToString() : ACCEPT.NO.ToString()) + EncodedStringTable.GetString(25521) + mDir.ToString() + EncodedStringTable.GetString(25521) + values[0].ToString(ggBasic.ni) + EncodedStringTable.GetString(25521) + values[1].ToString(ggBasic.ni) + EncodedStringTable.GetString(25521) + values[2].ToString(ggBasic.ni) + (values[3] != 0 ? EncodedStringTable.GetString(25521) + values[3].ToString(ggBasic.ni) : "");
        return str;
    }
}
class StructLoadDirection2D : StructLoad
{
    internal DIRECTION2d Direction;

    internal StructLoadDirection2D(string list, int caseId, DIRECTION2d direction, double load) : base(list, caseId, load)
    {
        Direction = direction;
    }
    internal static StructLoadDirection2D Parse(string str)
    {
        List<string> fields = StructObj.getFields(str);
        return ParseFields(fields);
    }
    internal static StructLoadDirection2D ParseFields(List<string> a)
    {
        if (a != null)
        {
            // The field count decides the layout. Six fields means a name sits at index 1, so
            // list, case, direction and load come from indices 2 to 5. Any other count reads them
            // from indices 1 to 4 and leaves Name unset. Bad numeric or enum text throws from the
            // Parse calls.
            if (string.Compare(TextParsing.TruncateAtMarker(a[0]), EncodedStringTable.GetString(25539), true) == 0)
            {
                if(a.Count == 6)
                    return new StructLoadDirection2D(a[2], int.Parse(a[3]), (DIRECTION2d)Enum.Parse(typeof(DIRECTION2d), a[4]), double.Parse(a[5], ggBasic.ni)) { extraText = TextParsing.GetTextAfterMarker(a[0]), Name = a[1] };
                return new StructLoadDirection2D(a[1], int.Parse(a[2]), (DIRECTION2d)Enum.Parse(typeof(DIRECTION2d), a[3]), double.Parse(a[4], ggBasic.ni)) { extraText = TextParsing.GetTextAfterMarker(a[0]) };
            }
        }
        return null;
    }
    public override string ToString(GSAVersion version)
    {
        string str = EncodedStringTable.GetString(25579);
        if (extraText != "" || analysisModel.IncludeHidden)
        {
            if (analysisModel.IncludeHidden)
            {
                extraText = TextParsing.ReplaceMatchingToken(extraText, EncodedStringTable.GetString(26280), EncodedStringTable.GetString(26313));
            }
            str += EncodedStringTable.GetString(26317) + extraText;
        }
        str += EncodedStringTable.GetString(26307) + objectName;
        // The object name is written in the slot after the keyword, giving the same order as the
        // named layout that ParseFields reads.
        return str + EncodedStringTable.GetString(26307) + listString(version) + EncodedStringTable.GetString(26307) + this.caseId.ToString() + EncodedStringTable.GetString(26307) + Direction.ToString() + EncodedStringTable.GetString(26307) + loadValue.ToString(ggBasic.ni);
    }
}
class StructLoadDirection2DOffset : StructLoad
{
    internal DIRECTION2d Direction;
    /// <summary>
    /// NaN means there is no extra value. Parsing replaces it only when a field follows the load,
    /// and ToString omits the field while it stays NaN.
    /// </summary>
    internal double ExtraValue = double.NaN;
    internal StructLoadDirection2DOffset(string list, int caseId, DIRECTION2d direction, double load) : base(list, caseId, load)
    {
        Direction = direction;
    }
    internal static StructLoadDirection2DOffset Parse(string str, gs.StructureModel.ScaleFactors scale)
    {
        List<string> fields = gs.StructObj.getFields(str);
        return ParseFields(fields, scale);
    }
    internal static StructLoadDirection2DOffset ParseFields(List<string> a, gs.StructureModel.ScaleFactors scale)
    {
        if (a != null)
        {
            StructLoadDirection2DOffset temp = null;
            if (string.Compare(TextParsing.TruncateAtMarker(a[0]), EncodedStringTable.GetString(25403), true) == 0)
            {
                DIRECTION2d dir;
                int wholeValue;
                // The layout is detected from index 4. The record counts as named only when that
                // field is not an integer and names a DIRECTION2d member. The integer check
                // matters because Enum.TryParse also accepts numeric text such as "3".
                if (!int.TryParse(a[4], out wholeValue) && Enum.TryParse(a[4], out dir))
                {
                    temp = new StructLoadDirection2DOffset(a[2], int.Parse(a[3]), dir, double.Parse(a[5], ggBasic.ni)) { extraText = TextParsing.GetTextAfterMarker(a[0]), Name = a[1] };
                    // An optional field after the load at index 5 becomes ExtraValue.
                    if (a.Count > 6)
                        temp.ExtraValue = double.Parse(a[6], ggBasic.ni);
                }
                else
                {
                    // The TryParse result is ignored, so an unrecognised direction at index 3
                    // leaves dir at its default value instead of throwing.
                    Enum.TryParse(a[3], out dir);
                    temp = new StructLoadDirection2DOffset(a[1], int.Parse(a[2]), dir, double.Parse(a[4], ggBasic.ni)) { extraText = TextParsing.GetTextAfterMarker(a[0]) };
                    if (a.Count > 5)
                        temp.ExtraValue = double.Parse(a[5], ggBasic.ni);
                }
            }
            return temp;
        }
        return null;
    }

    public override string ToString(GSAVersion version)
    {
        string str = EncodedStringTable.GetString(25449);
        if (extraText != "" || analysisModel.IncludeHidden)
        {
            if (analysisModel.IncludeHidden)
                extraText = TextParsing.ReplaceMatchingToken(extraText, EncodedStringTable.GetString(25507), EncodedStringTable.GetString(25510));
            str += EncodedStringTable.GetString(25508) + this.extraText;
        }
        // With ExtraValue 0.5 the line gains a trailing field after the load; with NaN it ends at
        // the load.
        str += EncodedStringTable.GetString(25545) + objectName + EncodedStringTable.GetString(25545) + listString(version) + EncodedStringTable.GetString(25545) + this.caseId.ToString() + EncodedStringTable.GetString(25545) + Direction + EncodedStringTable.GetString(25545) + loadValue.ToString(ggBasic.ni) + (double.IsNaN(ExtraValue) ? "" : (EncodedStringTable.GetString(25545) + ExtraValue.ToString(ggBasic.ni)));
        return str;
    }
}
