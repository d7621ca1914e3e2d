using System;
using System.Windows.Forms;
using Eto.Forms;
using Rhino.UI;
using Rhino.Geometry;
using System.Collections.Generic;
using ZenviNia.Ifc;

namespace ZenviNia.Structure.StructLoads
{
    /// <summary>2D slab loads applied by temperature difference across mid-plane</summary>
    public class StructLoad2DTemp : StructLoad
    {
        /// <summary>
        /// Load kind written as the fourth record field: CONS carries one temperature, DZ a top and
        /// a bottom, GEN three or four corner pairs.
        /// </summary>
        public enum TYPE
        {
            CONS = 0,
            DZ = 1,
            GEN = 2
        }
        internal TYPE LoadKind;
        internal double BottomLoad;
        internal double TopLoad2;
        internal double BottomLoad2;
        internal double TopLoad3;
        internal double BottomLoad3;
        /// <summary>
        /// NaN marks a three-corner general load; ToString writes the fourth pair only when
        /// TopLoad4 is a number.
        /// </summary>
        internal double TopLoad4 = double.NaN;
        internal double BottomLoad4 = double.NaN;
        /// <summary>Constructor</summary>
        /// <param name="list">List of axis reference to which to apply loading (formats : 'All', '1 to 5', 'A107 18 92 To A78 66')</param>
        /// <param name="caseID">Load case</param>
        /// <param name="load">Applied load</param>
        public StructLoad2DTemp(string list, int caseID, double load) : base(list, caseID, load) { LoadKind = TYPE.CONS; }
        /// <summary>Constructor</summary>
        /// <param name="list">List of axis reference to which to apply loading (formats : 'All', '1 to 5', 'A107 18 92 To A78 66')</param>
        /// <param name="caseID">Load case</param>
        /// <param name="top">Temperature at top of slab</param>
        /// <param name="bottom">Temperature at bottom of slab</param>
        public StructLoad2DTemp(string list, int caseID, double top, double bottom) : base(list, caseID, top)
        {
            // A NaN bottom temperature falls back to a constant load, so BottomLoad is then never
            // written out.
            LoadKind = double.IsNaN(bottom) ? TYPE.CONS : TYPE.DZ;
            BottomLoad = bottom;
        }
        /// <summary>Constructor</summary>
        /// <param name="list">List of axis reference to which to apply loading (formats : 'All', '1 to 5', 'A107 18 92 To A78 66')</param>
        /// <param name="caseID">Load case</param>
        /// <param name="top1">Temperature at top of corner reference 1</param>
        /// <param name="bottom1">Temperature at bottom of corner reference 1</param>
        /// <param name="top2">Temperature at top of corner reference 2</param>
        /// <param name="bottom2">Temperature at bottom of corner reference 2</param>
        /// <param name="top3">Temperature at top of corner reference 3</param>
        /// <param name="bottom3">Temperature at bottom of corner reference 3</param>
        public StructLoad2DTemp(string list, int caseID, double top1, double bottom1, double top2, double bottom2, double top3, double bottom3) : base(list, caseID, top1)
        {
            // Corner 1's top temperature is the base load value; only the remaining five values
            // are stored here.
            LoadKind = TYPE.GEN;
            BottomLoad = bottom1;
            TopLoad2 = top2;
            BottomLoad2 = bottom2;
            TopLoad3 = top3;
            BottomLoad3 = bottom3;
        }
        /// <summary>Constructor</summary>
        /// <param name="list">List of axis reference to which to apply loading (formats : 'All', '1 to 5', 'A107 18 92 To A78 66')</param>
        /// <param name="caseID">Load case</param>
        /// <param name="top1">Temperature at top of corner reference 1</param>
        /// <param name="bottom1">Temperature at bottom of corner reference 1</param>
        /// <param name="top2">Temperature at top of corner reference 2</param>
        /// <param name="bottom2">Temperature at bottom of corner reference 2</param>
        /// <param name="top3">Temperature at top of corner reference 3</param>
        /// <param name="bottom3">Temperature at bottom of corner reference 3</param>
        /// <param name="top4">Temperature at top of corner reference 4</param>
        /// <param name="bottom4">Temperature at bottom of corner reference 4</param>
        public StructLoad2DTemp(string list, int caseID, double top1, double bottom1, double top2, double bottom2, double top3, double bottom3, double top4, double bottom4) : this(list, caseID, top1, bottom1, top2, bottom2, top3, bottom3)
        {
            // Set after the three-corner constructor has run, so GEN kind and corners 1 to 3 are
            // already in place.
            TopLoad4 = top4;
            BottomLoad4 = bottom4;
        }
        /// <summary>
        /// Parses one text record into a slab temperature load, or returns null when the keyword
        /// does not match.
        /// </summary>
        internal static new StructLoad2DTemp Parse(string str, StructureModel.ScaleFactors scale) => ParseFromList(StructObj.getFields(str), scale);
        internal static StructLoad2DTemp ParseFromList(List<string> fields, StructureModel.ScaleFactors scale)
        {
            // Keyword match ignores case and anything after the marker, which is kept as extraText
            // for round-tripping.
            if (fields != null && string.Compare(TextParsing.TruncateAtMarker(fields[0]), "load_2dtemp", true) == 0)
            {
                // The case number is in fields[3], the kind in fields[4] and the values follow.
                if (Enum.TryParse(fields[4], out TYPE tt))
                {
                    if (tt == TYPE.CONS)
                        return new StructLoad2DTemp(fields[2], int.Parse(fields[3]), double.Parse(fields[5], ggBasic.ni)) { extraText = TextParsing.GetTextAfterMarker(fields[0]), Name = fields[1] };
                    else if (tt ==  TYPE.DZ)
                        return new StructLoad2DTemp(fields[2], int.Parse(fields[3]), double.Parse(fields[5], ggBasic.ni), double.Parse(fields[6], ggBasic.ni)) { extraText = TextParsing.GetTextAfterMarker(fields[0]), Name = fields[1] };
                    else if (fields.Count == 13)
                        return new StructLoad2DTemp(fields[2], int.Parse(fields[3]), double.Parse(fields[5], ggBasic.ni), double.Parse(fields[6], ggBasic.ni), double.Parse(fields[7], ggBasic.ni), double.Parse(fields[8], ggBasic.ni), double.Parse(fields[9], ggBasic.ni), double.Parse(fields[10], ggBasic.ni), double.Parse(fields[11], ggBasic.ni), double.Parse(fields[12], ggBasic.ni)) { extraText = TextParsing.GetTextAfterMarker(fields[0]), Name = fields[1] };
                    else if (fields.Count == 11)
                        return new StructLoad2DTemp(fields[2], int.Parse(fields[3]), double.Parse(fields[5], ggBasic.ni), double.Parse(fields[6], ggBasic.ni), double.Parse(fields[7], ggBasic.ni), double.Parse(fields[8], ggBasic.ni), double.Parse(fields[9], ggBasic.ni), double.Parse(fields[10], ggBasic.ni)) { extraText = TextParsing.GetTextAfterMarker(fields[0]), Name = fields[1] };
                }
            }
            return null;
        }
        /// <summary>Returns string representation for inclusion in GSA text file</summary>
        /// <returns>string representation for inclusion in GSA text file</returns>
        public override string ToString(GSAVersion version)
        {
            // From version 10.1 on the keyword carries the ".5" suffix; older versions use the
            // bare keyword.
            string str = version < GSAVersion.v10_1 ? "SET,LOAD_2DTEMP" : "SET,LOAD_2DTEMP.5";
            // Version 10 files always get the extra-text field, even when it is empty.
            if (extraText != "" || analysisModel.IncludeHidden)
            {
                if (analysisModel.IncludeHidden)
                    extraText = TextParsing.ReplaceMatchingToken(extraText, "REF = ", "");
                str += "," + extraText;
            }
            // Field order matches the parser: name, list, case, kind, then the top or first-corner
            // value.
            str += "," + objectName + "," + listString(version) + "," + caseId.ToString() + "," + LoadKind.ToString() + "," + loadValue.ToString(ggBasic.ni);
            if (LoadKind == TYPE.DZ)
                str += "," + BottomLoad.ToString(ggBasic.ni);
            else if (LoadKind == TYPE.GEN)
            {
                str += "," + BottomLoad.ToString(ggBasic.ni) + "," + TopLoad2.ToString(ggBasic.ni) + "," + BottomLoad2.ToString(ggBasic.ni) + "," + TopLoad3.ToString(ggBasic.ni) + "," + BottomLoad3.ToString(ggBasic.ni);
                // The fourth corner pair is written only when it was given, matching the 11- or
                // 13-field parse.
                if (!double.IsNaN(TopLoad4))
                    str += "," + TopLoad4.ToString(ggBasic.ni) + "," + BottomLoad4.ToString(ggBasic.ni);
            }
            return str;
        }
        internal override void UpdateIfcLoad(IfcStructuralAnalysisModel a, IfcStructuralLoadCase c)
        {
        }
    }
}
