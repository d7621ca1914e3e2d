/*
 * Reads and writes one area record of the analysis text format, adding an area type, thickness and
 * offset to the loops that StructArea keeps. FromFields checks the keyword and tells two field
 * layouts apart by whether the fifth field is a number. It then turns the node field into a list
 * of ids, which becomes the area's single loop. ToString writes the fields back with one separator
 * token, taking only the first loop. Void areas are kept out of the Rhino document.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ZenviNia;
using ZenviNia.Ifc;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using System;
using Rhino.Geometry;
using Rhino;
using ZenviNia.Structure.GSA;
using static ZenviNia.ggBasic;
using ZenviNia.Structure.StructLists;
using GSA = ZenviNia.Structure.GSA;

internal class GsaArea : StructArea
{
    internal GSA.AREATYPE AreaType;
    internal double Thickness;
    internal double Offset;
    public GsaArea() : base()
    {

    }
    internal GsaArea(IStructArea other) : base(other) { }
    /// <summary>
    /// Puts lst in as the only loop; grp is stored as the level (mGroup), not as groupId, which
    /// callers set separately.
    /// </summary>
    internal GsaArea(int ID, GSA.AREATYPE prop, double thickness, int grp, List<int> lst, double offset) : base(ID)
    {
        AreaType = prop;
        Thickness = thickness;
        mGroup = grp;
        mLoops.Add(new Loop(lst));
        Offset = offset;
    }
    internal static new GsaArea Parse(string str, StructureAnalysisModel model)
    {
        return FromFields(getFields(str), model);
    }
    public override string ToString(GSAVersion gsaFormat)
    {
        string strName = LoadNameFromDocument();
        string str = EncodedStringTable.GetString(28464);
        // Extra text goes between the keyword and the fields. When hidden items are included, a
        // token in it is swapped first, and the swapped text is also written back into extraText.
        if (extraText != "" || analysisModel.IncludeHidden)
        {
            if (analysisModel.IncludeHidden)
                extraText = TextParsing.ReplaceMatchingToken(extraText, EncodedStringTable.GetString(20480), EncodedStringTable.GetString(20507));
            str += EncodedStringTable.GetString(20503) + extraText;
        }
        string sep = EncodedStringTable.GetString(20501);
        // Field order is id, name, the text from LoadNameFromDocument, type, thickness, level,
        // group, line ids, offset.
        str += sep + objectId.ToString() + sep + objectName + sep + strName + sep + AreaType.ToString() + sep;
        str += Thickness.ToString(ggBasic.ni) + sep + mGroup.ToString() + sep + groupId.ToString() + sep;
        // Only the first loop is written; any other loops are not.
        ZenviNia.Structure.StructArea.Loop loop = mLoops[0];
        if (loop.mNodes != null)
        {
            for (int j = 0; j < loop.mNodes.Count; j++)
                str += loop.mNodes[j].ToString() + (j + 1 < loop.mNodes.Count ? EncodedStringTable.GetString(20507) : "");
        }
        return str + sep + Offset.ToString(ggBasic.ni);
    }
    internal static GsaArea FromFields(List<string> str, ZenviNia.Structure.StructureAnalysisModel model)
    {
        if (str == null)
            return null;
        // The keyword is compared ignoring case after TruncateAtMarker; any other record gives
        // null.
        if (string.Compare(TextParsing.TruncateAtMarker(str[0]), EncodedStringTable.GetString(20521), true) != 0)
            return null;
        List<int> list = null;
        string nodeStr = "";
        System.Drawing.Color color = System.Drawing.Color.Empty;
        double thickness;
        GSA.AREATYPE areaprop;
        double offset;
        int level, group;
        // When the fifth field parses as a number, the record has no colour field: type is at 3
        // and thickness at 4. Otherwise a colour sits at 3 and every later field moves up by one.
        if (double.TryParse(str[4], System.Globalization.NumberStyles.Any, ggBasic.ni, out double val))
        {
            thickness = val;
            areaprop = (GSA.AREATYPE)Enum.Parse(typeof(GSA.AREATYPE), str[3]);
            level = int.Parse(str[5]);
            group = int.Parse(str[6]);
            nodeStr = str[7];
            offset = double.Parse(str[8], ggBasic.ni);
        }
        else
        {
            color = GwaColorParser.Parse(str[3]);
            areaprop = (GSA.AREATYPE)System.Enum.Parse(typeof(GSA.AREATYPE), str[4]);
            thickness = double.Parse(str[5], ggBasic.ni);
            level = int.Parse(str[6], ggBasic.ni);
            group = int.Parse(str[7]);
            nodeStr = str[8];
            offset = double.Parse(str[9], ggBasic.ni);
        }
        // A node field that is empty, or whose first four characters match a fixed token ignoring
        // case, leaves list null, so the loop has no nodes.
        if (nodeStr != "" && string.Compare(nodeStr.Substring(0, Math.Min(4, nodeStr.Length)), EncodedStringTable.GetString(20555), true) != 0)
        {
            // The field is expanded by parseForParenthesisAndAsterisk against the model and then
            // split. int.Parse throws on any part that is not a number.
            string[] strarr = splitIgnoreConsequtive(StructList.parseForParenthesisAndAsterisk(nodeStr, true, model), EncodedStringTable.GetString(20561).ToCharArray());
            list = new List<int>(strarr.Length);
            for (int i = 0; i < strarr.Length; i++)
                list.Add(int.Parse(strarr[i]));
        }
        return new GsaArea(int.Parse(str[1]), areaprop, thickness, level, list, offset) { Name = str[2], objectColor = color, groupId = group };
    }
    internal override bool IsExcludedFromRhino(Rhino.RhinoDoc doc)
    {
        // Void areas, which FromBrep makes for inner boundaries, are never added to the document.
        if (AreaType == GSA.AREATYPE.VOID)
            return true;
        return base.IsExcludedFromRhino(doc);
    }
}
