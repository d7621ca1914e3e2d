/*
 * Holds a grid surface record that applies loads to 1D or 2D elements over an element list, with
 * span, the mSimpleTribAreas choice, angle, tolerance and grid method. Parse splits text into
 * fields and FromFields reads only the keyword carrying index 1. ToString writes id, name, index,
 * load type, elements, tolerance, span, angle and grid in the same field positions FromFields
 * reads.
 */
namespace ZenviNia.Structure
{
    public class StructGridSurface : StructObj
    {
        /// <summary>
        /// A load type is written as the second character of its name, 1 or 2, and is read back by
        /// number.
        /// </summary>
        public enum LOADELEMENTS { D1, D2 };
        internal LOADELEMENTS LoadElementTypeValue;
        public LOADELEMENTS LoadElementType
        {
            get { return LoadElementTypeValue; }
            set { LoadElementTypeValue = value; }
        }
        internal string ElementsName = GSA_KEYWORD.ALL;
        public StructLists.StructList Elements
        {
            set { ElementsName = (value == null ? GSA_LIST.ALL : GSA_LIST.LOWER + value.Name + GSA_LIST.LOWER); }
        }
        public enum SPAN { ONE, TWO };
        internal string Comment = GSA_KEYWORD.ALL;
        internal SPAN SpanValue;
        public SPAN Span
        {
            get { return SpanValue; }
            set { SpanValue = value; }
        }
        public double Angle { get; set; }
        internal double PlaneToleranceValue = 0.01;
        public double PlaneTolerance { get { return PlaneToleranceValue; } set { PlaneToleranceValue = value; } }
        internal bool IsStoreyValue = true;
        public bool IsStorey { get { return IsStoreyValue; } set { IsStoreyValue = value; } }
        /// <summary>
        /// LEGACY is the zero value, and a failed Enum.TryParse yields the zero value. So a grid
        /// name FromFields cannot match leaves GridValue as LEGACY, not PLANE_CORNER.
        /// </summary>
        public enum GRID { LEGACY = 0, PLANE_ASPECT, PLANE_SMOOTH, PLANE_CORNER};
        internal GRID GridValue=GRID.PLANE_CORNER;
        public GRID Grid { get { return GridValue; } set { GridValue = value; } }
        /// <summary>
        /// Below and Above are neither parsed nor written by this class.
        /// </summary>
        internal double BelowValue, AboveValue;
        public double Below { get { return BelowValue; } set { BelowValue = value; } }
        public double Above { get {return AboveValue; } set { AboveValue = value; } }
        internal int SurfaceIndex;
        public bool mSimpleTribAreas = true;
        public StructGridSurface() : base() { }
        /// <summary>
        /// The third argument becomes SurfaceIndex, the value written right after the name.
        /// </summary>
        internal StructGridSurface(int num, string name, int axisLevel) : base()
        {
            objectId = num;
            objectName = name;
            SurfaceIndex = axisLevel;
        }
        internal static StructGridSurface Parse(string str)
        {
            System.Collections.Generic.List<string> items = StructObj.getFields(str);
            return FromFields(items);
        }
        internal static StructGridSurface FromFields(System.Collections.Generic.List<string> items)
        {
            while (items != null)
            {
                int sub = 0;
                string typ = TextParsing.ParseIndexedName(items[0], ref sub);
                if (string.Compare(GSA_KEYWORD.SURFACE_1D, typ, true) != 0)
                    break;
                // Only keyword index 1 is read; a record with any other index gives null.
                if (sub == 1)
                {
                    StructGridSurface sa = new StructGridSurface(int.Parse(items[1]), items[2], int.Parse(items[3]));
                    int i = int.Parse(items[4]);
                    // Any load-type number other than 1, such as 2 or 0, selects D2.
                    if (i == 1)
                        sa.LoadElementTypeValue = LOADELEMENTS.D1;
                    else
                        sa.LoadElementTypeValue = LOADELEMENTS.D2;
                    sa.ElementsName = items[5];
                    sa.PlaneToleranceValue = double.Parse(items[6], ggBasic.ni);
                    // The span field is a span name, optionally followed by an underscore and a
                    // suffix. If the name does not parse, SpanValue becomes ONE, the zero value.
                    string[] parts = items[7].Split('_');
                    System.Enum.TryParse<SPAN>(parts[0], true, out sa.SpanValue);
                    // This comparison is case-sensitive. A suffix other than SIMPLE sets
                    // mSimpleTribAreas to false, matching what the writer emits.
                    if (parts.Length > 1 && string.Compare(parts[1], GSA_KEYWORD.SIMPLE) != 0)
                        sa.mSimpleTribAreas = false;
                    sa.Angle = double.Parse(items[8], ggBasic.ni);
                    System.Enum.TryParse<GRID>(items[9], true, out sa.GridValue);
                    return sa;
                }
                return null;
            }
            return null;
        }

        public override string ToString(GSAVersion version)
        {
            string s = GSA_KEYWORD.SURFACE_1D;
            if (extraText != "" || analysisModel.IncludeHidden)
            {
                if (analysisModel.IncludeHidden)
                    extraText = TextParsing.ReplaceMatchingToken(extraText, "\t", "__");
                s += sepChar + extraText;
            }
            // Load type is written as the second character of its name, so "D1"[1] gives 1. A ONE
            // span gets no suffix. Any other span adds an underscore and the SIMPLE or COMPLEX
            // keyword, depending on mSimpleTribAreas.
            s += sepChar + objectId.ToString() + sepChar + objectName + sepChar + SurfaceIndex.ToString() + sepChar + LoadElementTypeValue.ToString()[1].ToString()
                + sepChar + ElementsName + sepChar + PlaneToleranceValue.ToString(ggBasic.ni) + sepChar + SpanValue.ToString() + (SpanValue == SPAN.ONE ? "" : (mSimpleTribAreas ? "_" + GSA_KEYWORD.SIMPLE : "_" + GSA_KEYWORD.COMPLEX))
                + sepChar + Angle.ToString(ggBasic.ni) + sepChar + GridValue.ToString();
            return s;
        }
    }
}
