using System.Windows.Forms;
using Rhino.Geometry;
using System.Collections.Generic;
using ZenviNia;
using ZenviNia.Ifc;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLoads;

/// <summary>Gravitational acceleration applied to structure to provide loading implicitly.</summary>
internal class StructLoadGravity2 : StructLoad
{
    /// <summary>Constructor</summary>
    /// <param name="list">List of axis reference to which to apply loading (formats : 'All', '1 to 5', 'A107 18 92 To A78 66')</param>
    /// <param name="caseID">Load case</param>
    /// <param name="acc">Applied gravity acceleration</param>
    internal StructLoadGravity2(string list, int caseID, double acc) : base(list, caseID, acc) { }
    /// <summary>
    /// Returns null when the record is not a gravity record.
    /// </summary>
    internal static new StructLoadGravity2 Parse(string str, StructureModel.ScaleFactors scale) => ParseFromList(StructObj.getFields(str), scale);
    internal static StructLoadGravity2 ParseFromList(List<string> fields, StructureModel.ScaleFactors scale)
    {
        if (fields != null && string.Compare(TextParsing.TruncateAtMarker(fields[0]), "LOAD_GRAVITY", true) == 0)
        {
            // A 4-field record has no name field, so list, case and value sit one position earlier
            // than in the named form.
            if (fields.Count == 4)
            {
                return new StructLoadGravity2(fields[1], int.Parse(fields[2]), double.Parse(fields[3], ggBasic.ni)) { extraText = TextParsing.GetTextAfterMarker(fields[0]) };
            }
            else
                return new StructLoadGravity2(fields[2], int.Parse(fields[3]), double.Parse(fields[4], ggBasic.ni)) { extraText = TextParsing.GetTextAfterMarker(fields[0]), Name = fields[1] };
        }
        return null;
    }
    /// <summary>Returns string representation for inclusion in GSA text file</summary>
    /// <returns>string representation for inclusion in GSA text file</returns>
    public override string ToString(GSAVersion version)
    {
        // Always written with the name field, so a 4-field record read in comes back out as 5
        // fields.
        string str = "SET,LOAD_GRAVITY";
        if (extraText != "" || analysisModel.IncludeHidden)
        {
            // The "REF = " token is stripped from the stored extraText before writing in version
            // 10.
            if (analysisModel.IncludeHidden)
                extraText = TextParsing.ReplaceMatchingToken(extraText, "REF = ", "");
            str += "," + extraText;
        }
        return str + "," + objectName + "," + listString(version) + "," + caseId.ToString() + "," + loadValue.ToString(ggBasic.ni);
    }
}
