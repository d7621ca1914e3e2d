/*
 * Holds one region of the analysis model: three id lists, an order value and meshing attributes
 * whose mesh-tool object is of either the QUADBUILD or the CM2 kind. FromFields reads the text
 * record in one of four layouts. The layout is chosen by whether field 3 is an integer (no colour
 * field) and whether the mesh field holds the CM2 marker. ToString writes the record back, with a
 * different keyword and tail for formats up to v8_7. FromBrep builds a region from a one-face
 * Brep, adding nodes, lines and areas to the model as it goes, and ReplaceArea edits the area list
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ZenviNia;
using ZenviNia.Ifc;
using ZenviNia.Structure;
using ZenviNia.Structure.GSA;
using Rhino.Geometry;
using static ZenviNia.ggBasic;
using ZenviNia.Structure.StructLists;
using GSA = ZenviNia.Structure.GSA;

class GsaRegion : StructObj, IStructRegion
{
    /// <summary>
    /// Written by ToString as the field after the document name.
    /// </summary>
    internal int Order;
    /// <summary>
    /// First id list of the record; FromBrep leaves it empty.
    /// </summary>
    internal List<int> EdgeIds;
    /// <summary>
    /// Second id list of the record; FromBrep leaves it empty.
    /// </summary>
    internal List<int> HoleIds;
    /// <summary>
    /// Ids of the areas that make the region; FromBrep fills it with the areas it creates and
    /// ReplaceArea edits it.
    /// </summary>
    internal List<int> AreaIds;
    internal GSA.RegionAttributes Attributes = new RegionAttributes();
    /// <summary>
    /// Always null; area ids are kept in AreaIds instead.
    /// </summary>
    public List<IStructArea> Areas { get { return null; } }
    public GsaRegion() : base() { }
    internal GsaRegion(IStructRegion other) : base((IStructObj)other)
    {

    }
    internal GsaRegion(int id, string name, Color c, List<int> addAreas, List<int> remAreas, List<int> beams, GSA.RegionAttributes att) : base(id, name, c)
    {
        EdgeIds = addAreas;
        HoleIds = remAreas;
        AreaIds = beams;
        Attributes = att;
    }
    internal static new GsaRegion Parse(string str, StructureAnalysisModel model)
    {
        return FromFields(getFields(str), model);
    }
    public override string ToString(GSAVersion gsaFormat)
    {
        string str = LoadNameFromDocument();
        // One substring of the enum name is replaced before writing; FromFields applies its own
        // replacement before Enum.Parse.
        string type = Attributes.mType.ToString().Replace(EncodedStringTable.GetString(21067), EncodedStringTable.GetString(21070));
        // The record keyword depends on the format version, with v8_7 and earlier using the old
        // keyword.
        string item = gsaFormat <= GSAVersion.v8_7 ? EncodedStringTable.GetString(21113) : EncodedStringTable.GetString(21062);
        string tab = EncodedStringTable.GetString(21142);
        string listSep = EncodedStringTable.GetString(21129);
        // Extra text goes right after the keyword. When hidden items are included, one token in it
        // is first replaced by the list separator, and the result is written back into extraText.
        if (extraText != "" || analysisModel.IncludeHidden)
        {
            if (analysisModel.IncludeHidden)
                extraText = TextParsing.ReplaceMatchingToken(extraText, EncodedStringTable.GetString(21110), listSep);
            item = item + EncodedStringTable.GetString(21149) + extraText;
        }
        // Fields so far are id, name, document name, order and type, followed by the three id
        // lists.
        item = item + tab + objectId.ToString() + tab + objectName + tab + str + tab + Order.ToString() + tab + type + tab;

        // Every id is followed by the list separator, trailing one included, so 4, 5 writes 4 sep
        // 5 sep. A null list writes an empty field.
        if (EdgeIds != null)
        {
            for (int i = 0; i < EdgeIds.Count; i++)
                item += EdgeIds[i].ToString() + listSep;
        }
        item += tab;
        if (HoleIds != null)
        {
            for (int i = 0; i < HoleIds.Count; i++)
                item += HoleIds[i].ToString() + listSep;
        }
        item += tab;
        if (AreaIds != null)
        {
            for (int i = 0; i < AreaIds.Count; i++)
                item += AreaIds[i].ToString() + listSep;
        }
        // The tail depends on the mesh-tool kind: QUADBUILD writes step, density and speed, CM2
        // writes a marker and its settings, and no tool writes an empty field.
        QUADBUILD cm = Attributes.mMeshTools as QUADBUILD;
        if (cm != null)
        {
            // Up to v8_7 a QUADBUILD record ends here, with its own order including cad, bandwidth
            // and option and a trailing separator; the shared tail below is not written.
            if (gsaFormat <= GSAVersion.v8_7)
                return item + tab + cm.mStep.ToString() + tab + cm.mDensity.ToString() + tab + cm.mSpeed.ToString() + tab + Attributes.mElem.ToString() + tab + Attributes.mCad.ToString() + tab +
                    Attributes.mBandWidth.ToString() + tab + Attributes.mOffset.ToString() + tab + Attributes.mMemb.ToString() + tab + Attributes.mSoilSpring.ToString() + tab
                        + Attributes.mOption.ToString() + tab;
            else
                item += EncodedStringTable.GetString(21372) + cm.mStep.ToString() + tab + cm.mDensity.ToString() + tab + cm.mSpeed.ToString() + tab;
        }
        else
        {
            CM2_MESHTOOLS cm2 = Attributes.mMeshTools as CM2_MESHTOOLS;
            if (cm2 != null)
            {
                string trueStr = EncodedStringTable.GetString(21531);
                string falseStr = EncodedStringTable.GetString(21421);
                // Each of the three flags writes one of two fixed strings, and no tab is added
                // between them or before the optimum level.
                item += EncodedStringTable.GetString(21403) + (cm2.mSplitQuads ? trueStr : falseStr) + (cm2.mCreateTriangles ? trueStr : falseStr) + (cm2.mOddElements ? trueStr : falseStr) + cm2.mOptimumLevel.ToString() + tab +
                    cm2.mTarget.ToString(ni) + tab + cm2.mMaxGradient.ToString(ni) + tab + cm2.mShapeWeight.ToString(ni) + tab;
            }
            else
                item += tab;
        }
        // Shared tail for later formats and for CM2 or no tool: element type, offset, member, soil
        // spring and element size.
        return item + Attributes.mElem.ToString() + tab + Attributes.mOffset.ToString() + tab +
            Attributes.mMemb.ToString() + tab + Attributes.mSoilSpring.ToString() + tab + Attributes.mElementSize.ToString(ni);
    }
    internal static GsaRegion FromFields(List<string> str, StructureAnalysisModel model)
    {
        if (str == null)
            return null;
        // The keyword is compared ignoring case after TruncateAtMarker; any other record gives
        // null.
        if (string.Compare(TextParsing.TruncateAtMarker(str[0]), EncodedStringTable.GetString(21659), true) != 0)
            return null;
        GSA.RegionAttributes att = new RegionAttributes();
        string addStr = "";
        string remStr = "";
        string beamStr = "";
        Color c = Color.Empty;
        // Marker in the mesh field that selects the CM2 layout. Flags read as true only when they
        // equal trueStr, ignoring case.
        string cm2Marker = EncodedStringTable.GetString(21726);
        string trueStr = EncodedStringTable.GetString(21736);
        // An integer in field 3 means there is no colour field: grid at 3, type at 4, lists at 5
        // to 7, mesh data from 8. Otherwise a colour sits at 3 and each of these moves up by one.
        if (int.TryParse(str[3], out int val))
        {
            att.mGrid = val;
            att.mType = (GSA.REGIONTYPE)Enum.Parse(typeof(GSA.REGIONTYPE), str[4].Replace(EncodedStringTable.GetString(21666), EncodedStringTable.GetString(21711)));
            addStr = str[5]; remStr = str[6]; beamStr = str[7];
            // CM2 layout: marker, three flags, level, target, gradient, shape weight, then
            // element, offset, member, soil spring and size. Every one of fields 9 to 20 must be
            // present, or indexing throws.
            if (string.Compare(str[8], cm2Marker, true) == 0)
            {
                GSA.CM2_MESHTOOLS cm2 = new CM2_MESHTOOLS();
                att.mMeshTools = cm2;
                cm2.mSplitQuads = string.Compare(str[9], trueStr, true) == 0;
                cm2.mCreateTriangles = string.Compare(str[10], trueStr, true) == 0;
                cm2.mOddElements = string.Compare(str[11], trueStr, true) == 0;
                cm2.mOptimumLevel = int.Parse(str[12]);
                cm2.mTarget = double.Parse(str[13], ni);
                cm2.mMaxGradient = double.Parse(str[14], ni);
                cm2.mShapeWeight = double.Parse(str[15], ni);
                att.mElem = (GSA.MESHGenElem)Enum.Parse(typeof(GSA.MESHGenElem), str[16]);
                att.mOffset = (GSA.MESHGENOFFSET)Enum.Parse(typeof(GSA.MESHGENOFFSET), str[17]);
                att.mMemb = (GSA.MESHGENMEMB)Enum.Parse(typeof(GSA.MESHGENMEMB), str[18]);
                att.mSoilSpring = (GSA.MESHGENSS)Enum.Parse(typeof(GSA.MESHGENSS), str[19]);
                att.mElementSize = double.Parse(str[20], ni);
            }
            else
            {
                // QUADBUILD layout without colour: step, density, speed, element, cad, bandwidth,
                // offset and member. Soil spring, option and element size keep their defaults.
                GSA.QUADBUILD qa = new GSA.QUADBUILD();
                att.mMeshTools = qa;
                qa.mStep = (GSA.MESHGENSTEP)Enum.Parse(typeof(GSA.MESHGENSTEP), str[8]);
                qa.mDensity = (GSA.MESHGENDENSITY)Enum.Parse(typeof(GSA.MESHGENDENSITY), str[9]);
                qa.mSpeed = (GSA.MESHGENSPEED)Enum.Parse(typeof(GSA.MESHGENSPEED), str[10]);
                att.mElem = (GSA.MESHGenElem)Enum.Parse(typeof(GSA.MESHGenElem), str[11]);
                att.mCad = (GSA.MESHGENCAD)Enum.Parse(typeof(GSA.MESHGENCAD), str[12]);
                att.mBandWidth = (GSA.MESHGENBANDWIDTH)Enum.Parse(typeof(GSA.MESHGENBANDWIDTH), str[13]);
                att.mOffset = (GSA.MESHGENOFFSET)Enum.Parse(typeof(GSA.MESHGENOFFSET), str[14]);
                att.mMemb = (GSA.MESHGENMEMB)Enum.Parse(typeof(GSA.MESHGENMEMB), str[15]);
            }
        }
        else
        {
            c = GwaColorParser.Parse(str[3]);
            att.mGrid = int.Parse(str[4]);
            att.mType = (GSA.REGIONTYPE)Enum.Parse(typeof(GSA.REGIONTYPE), str[5].Replace(EncodedStringTable.GetString(21666), EncodedStringTable.GetString(21711)));
            addStr = str[6]; remStr = str[7]; beamStr = str[8];
            // A QUADBUILD is set first and replaced when the CM2 marker is found.
            GSA.QUADBUILD qa = new GSA.QUADBUILD();
            att.mMeshTools = qa;
            if (string.Compare(str[9], cm2Marker, true) == 0)
            {
                GSA.CM2_MESHTOOLS cm2 = new CM2_MESHTOOLS();
                att.mMeshTools = cm2;

                cm2.mSplitQuads = string.Compare(str[10], trueStr, true) == 0;
                cm2.mCreateTriangles = string.Compare(str[11], trueStr, true) == 0;
                cm2.mOddElements = string.Compare(str[12], trueStr, true) == 0;
                cm2.mOptimumLevel = int.Parse(str[13]);
                cm2.mTarget = double.Parse(str[14], ni);
                cm2.mMaxGradient = double.Parse(str[15], ni);
                cm2.mShapeWeight = double.Parse(str[16], ni);
                att.mElem = (GSA.MESHGenElem)Enum.Parse(typeof(GSA.MESHGenElem), str[17]);
                att.mOffset = (GSA.MESHGENOFFSET)Enum.Parse(typeof(GSA.MESHGENOFFSET), str[18]);
                att.mMemb = (GSA.MESHGENMEMB)Enum.Parse(typeof(GSA.MESHGENMEMB), str[19]);
                // In this layout soil spring and element size are optional, each read only when
                // the list is long enough. A 20-field record, indices 0 to 19, keeps both
                // defaults; a 21-field record reads soil spring only.
                if (str.Count > 20)
                {
                    att.mSoilSpring = (GSA.MESHGENSS)Enum.Parse(typeof(GSA.MESHGENSS), str[20]);
                    if (str.Count > 21)
                        att.mElementSize = double.Parse(str[21], ni);
                }
            }
            else
            {
                qa.mStep = (GSA.MESHGENSTEP)Enum.Parse(typeof(GSA.MESHGENSTEP), str[10]);
                qa.mDensity = (GSA.MESHGENDENSITY)Enum.Parse(typeof(GSA.MESHGENDENSITY), str[11]);
                qa.mSpeed = (GSA.MESHGENSPEED)Enum.Parse(typeof(GSA.MESHGENSPEED), str[12]);
                att.mElem = (GSA.MESHGenElem)Enum.Parse(typeof(GSA.MESHGenElem), str[13]);
                att.mCad = (GSA.MESHGENCAD)Enum.Parse(typeof(GSA.MESHGENCAD), str[14]);
                att.mBandWidth = (GSA.MESHGENBANDWIDTH)Enum.Parse(typeof(GSA.MESHGENBANDWIDTH), str[15]);
                att.mOffset = (GSA.MESHGENOFFSET)Enum.Parse(typeof(GSA.MESHGENOFFSET), str[16]);
                // The fields after offset are optional. The first missing or unparseable one
                // throws and is swallowed, so values read before it stay and the rest keep their
                // defaults.
                try
                {
                    att.mMemb = (GSA.MESHGENMEMB)Enum.Parse(typeof(GSA.MESHGENMEMB), str[17]);
                    att.mSoilSpring = (GSA.MESHGENSS)Enum.Parse(typeof(GSA.MESHGENSS), str[18]);
                    att.mOption = (GSA.MESHINGOPTION)Enum.Parse(typeof(GSA.MESHINGOPTION), str[19]);
                    att.mSoilSpring = (GSA.MESHGENSS)Enum.Parse(typeof(GSA.MESHGENSS), str[20]);
                    att.mElementSize = double.Parse(str[21], ni);
                }
                catch (Exception) { }
            }
        }
        // Each list field is parsed the same way. Empty text, or text starting with the none
        // token, gives null. Otherwise the expanded text is split and parts that are not integers
        // are skipped, where GsaArea would throw.
        List<int> lstAdd = null, lstRem = null, lstBeam = null;
        int temp = 0;
        string noneStr = EncodedStringTable.GetString(21759);
        string separators = EncodedStringTable.GetString(21943);
        // Only the first four characters are compared with noneStr, ignoring case.
        if (addStr != "" && string.Compare(addStr.Substring(0, Math.Min(4, addStr.Length)), noneStr, true) != 0)
        {
            string[] strArr = splitIgnoreConsequtive(StructList.parseForParenthesisAndAsterisk(addStr, true, model), separators.ToCharArray());
            lstAdd = new List<int>(strArr.Length);
            for (int j = 0; j < strArr.Length; j++)
            {
                if (int.TryParse(strArr[j], out temp))
                    lstAdd.Add(temp);
            }
        }
        if (remStr != "" && string.Compare(remStr.Substring(0, Math.Min(4, remStr.Length)), noneStr, true) != 0)
        {
            string[] strArr = splitIgnoreConsequtive(StructList.parseForParenthesisAndAsterisk(remStr, true, model), separators.ToCharArray());
            lstRem = new List<int>(strArr.Length);
            for (int j = 0; j < strArr.Length; j++)
            {
                if (int.TryParse(strArr[j], out temp))
                    lstRem.Add(temp);
            }
        }
        if (beamStr != "" && string.Compare(beamStr.Substring(0, Math.Min(4, beamStr.Length)), noneStr, true) != 0)
        {
            string[] strArr = splitIgnoreConsequtive(StructList.parseForParenthesisAndAsterisk(beamStr, true, model), separators.ToCharArray());
            lstBeam = new List<int>(strArr.Length);
            for (int j = 0; j < strArr.Length; j++)
            {
                if (int.TryParse(strArr[j], out temp))
                    lstBeam.Add(temp);
            }
        }
        // The colour stays Empty in the layout without a colour field.
        return new GsaRegion(int.Parse(str[1]), str[2], c, lstAdd, lstRem, lstBeam, att);
    }
    /// <summary>
    /// Turns a single face into model objects: each joined edge curve that is a polyline becomes an
    /// area of lines, and all of them go into a new region. Returns null when the Brep has other
    /// than one face, no curves join, or no loop gets at least two lines. Anything already in
    /// newAreas also ends up in the region.
    /// </summary>
    internal static GsaRegion FromBrep(Brep brep, GSA.RegionAttributes att, StructArea.StructAreaAtts sat, GSA.AREATYPE prop, int inLevelWidth,
        StructObj.STATUS status, StructureAnalysisModel model, double dTol, List<int> newAreas)
    {
        if (brep.Faces.Count != 1)
            return null;
        Curve[] crvs = Curve.JoinCurves(brep.DuplicateEdgeCurves());
        if (crvs == null || crvs.Length == 0)
            return null;
        // Moves the curve with the largest bounding-box diagonal to index 0, so it is treated as
        // the outer boundary. E.g. diagonals 2, 10, 5 end as 10, 2, 5; the other curves may change
        // order.
        if (crvs.Length > 1)
        {
            double val1 = crvs[0].GetBoundingBox(true).Diagonal.Length;
            for (int j = 1; j < crvs.Length; j++)
            {
                double val2 = crvs[j].GetBoundingBox(true).Diagonal.Length;
                if (val2 > val1)
                {
                    val1 = val2;
                    Curve crv = crvs[0];
                    crvs[0] = crvs[j];
                    crvs[j] = crv;
                }
            }
        }
        // Next free line and area ids; segstart is shared by every node lookup as a ref argument.
        int crsno = model.Analysis.Lines.NextIndex(1);
        int starno = model.Analysis.Items.NextIndex(1);
        int segstart = 1;
        for (int j = 0; j < crvs.Length; j++)
        {
            Curve crvTmp = crvs[j];
            Polyline pc = null;
            // When TryGetPolyline gives no polyline, the curve adds nothing.
            crvTmp.TryGetPolyline(out pc);
            if (pc != null)
            {
                List<int> lstGridPoints = new List<int>(pc.SegmentCount);
                Line seg = pc.SegmentAt(0);
                bool newLine = false;
                // The first vertex is matched to a node within dTol; a node that is new takes the
                // given status.
                ZenviNia.Structure.GSA.GSANode n1 = model.Analysis.FindOrCreateNodeWithTolerance(seg.From, ref segstart, dTol, out newLine);
                if (newLine)
                    n1.Status = status;
                for (int l = 0; l < pc.SegmentCount; l++)
                {
                    seg = pc.SegmentAt(l);
                    ZenviNia.Structure.GSA.GSANode n2 = model.Analysis.FindOrCreateNodeWithTolerance(seg.To, ref segstart, dTol, out newLine);
                    // Segments whose ends land on the same node are skipped, so n1 stays the last
                    // distinct node.
                    if (n1.ID != n2.ID)
                    {
                        if (newLine)
                            n2.Status = status;
                        // An existing line between the two nodes is reused; otherwise a new one
                        // takes the next free line id and is added to the model.
                        LineMember bar = n1.connectedLine(n2.objectId);
                        if (bar == null)
                        {
                            bar = new LineMember(crsno, "", StructLine.LINETYPE.LINE, new int[] { n1.objectId, n2.objectId, 0 });
                            bar.Status = status;
                            crsno = model.Analysis.Lines.NextIndex(crsno + 1);
                            model.Analysis.AddLine(bar);
                        }
                        // When the previous entry equals this line's ID, it is removed instead of
                        // adding the line again, so a segment walked back and forth cancels out.
                        if (lstGridPoints.Count > 0 && lstGridPoints[lstGridPoints.Count - 1] == bar.ID)
                            lstGridPoints.RemoveAt(lstGridPoints.Count - 1);
                        else
                            lstGridPoints.Add(bar.objectId);
                        n1 = n2;
                    }
                }
                // A loop needs at least two lines to become an area.
                if (lstGridPoints.Count > 1)
                {
                    // The first curve, the largest, gets the requested type and the others become
                    // VOID. Thickness, offset and group come from sat, and the level from
                    // inLevelWidth.
                    GsaArea sl = new GsaArea(starno, j == 0 ? prop : ZenviNia.Structure.GSA.AREATYPE.VOID, sat.mfThickness, inLevelWidth, lstGridPoints, sat.mfOffset)
                    { groupId = sat.mGroup };
                    model.Analysis.Items.Add(sl);
                    sl.Status = status;
                    starno = model.Analysis.Items.NextIndex(starno);
                    newAreas.Add(sl.objectId);
                }
            }
        }
        // No areas means no region; nodes and lines already added stay in the model.
        if (newAreas.Count <= 0)
            return null;
        // Edge and hole lists start empty; the region refers to its areas only through AreaIds.
        GsaRegion region = new GsaRegion(model.Analysis.Entries.NextIndex(1), "", System.Drawing.Color.Empty, new List<int>(), new List<int>(), newAreas,
            att);
        model.Analysis.Entries.Add(region);
        region.Status = status;
        return region;
    }
    internal virtual ZenviNia.Ifc.IfcStructuralMember ConvertToIfcMember(ZenviNia.Ifc.IfcStructuralAnalysisModel ifcmodel, StructureAnalysisModel.ConvertToIfcOptions pOptions)
    {
        return null;
    }

    /// <summary>
    /// Swaps area id areaId for the given ids, appended at the end; returns false and changes nothing
    /// when areaId is absent. AreaIds must not be null.
    /// </summary>
    internal bool ReplaceArea(int areaId, int[] areas)
    {
        // Works on a copy, so AreaIds is replaced only when the removal succeeds. Remove drops
        // just the first match, e.g. [4, 7, 4] with areaId 4 and areas [9] gives [7, 4, 9].
        List<int> list = new List<int>(AreaIds);
        if (list.Remove(areaId))
        {
            list.AddRange(areas);
            AreaIds = list;
            return true;
        }
        return false;
    }
}
