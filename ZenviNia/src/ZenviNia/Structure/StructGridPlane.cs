/*
 * Holds a grid plane record: axis, elevation, element list, span, angle, tolerance, storey flag,
 * grid method and heights below and above. Parse splits a text record into fields, and FromFields
 * picks one of three layouts from the keyword index and the fourth field. ToString writes the
 * record back in a layout chosen by the format version, so the readers and the writer must change
 * together.
 */
namespace ZenviNia.Structure
{
    public class StructGridPlane : StructObj
    {
        /// <summary>
        /// Older records write these names, and FromFields reads them back with Enum.Parse, so
        /// renaming a member stops those records from being read.
        /// </summary>
        public enum GRID { RIPPLE, PLANE_ASPECT, PLANE_SMOOTH, PLANE_CORNER };
        /// <summary>
        /// Gets the axis.
        /// </summary>
        /// <value>The axis.</value>
        public StructAxis Axis
        {
            get
            {
                // Axis index 0 means the global axis. A new Cartesian axis is built on every call,
                // with its plane through (0, 0, Elevation) and normal along Z, so an elevation of
                // 3.5 gives a plane at z = 3.5. Any other index is looked up in the model's axis
                // collection.
                if (AxisIndex == 0)
                    return new StructAxis(0, GSA_KEYWORD.GLOBAL, STRUCTAXISTYPE.CART, new Rhino.Geometry.Plane(new Rhino.Geometry.Point3d(0, 0, Elevation), Rhino.Geometry.Vector3d.ZAxis));

                return analysisModel.Analysis.Axes[AxisIndex];
            }
        }
        internal int AxisIndex;
        internal double Elevation;
        internal string ElementsName = GSA_KEYWORD.ALL;
        public StructLists.StructList Elements
        {
            // This is a setter only. Null selects all elements. Otherwise the list name is wrapped
            // between two GSA_LIST.LOWER tokens, so a list named Slabs is stored as LOWER + Slabs
            // + LOWER.
            set { ElementsName = (value == null ? GSA_LIST.ALL : GSA_LIST.LOWER + value.Name + GSA_LIST.LOWER); }
        }
        public enum SPAN { ONE, TWO, MULTI };
        internal SPAN SpanValue = SPAN.MULTI;
        public SPAN Span { get { return SpanValue; } set { SpanValue = value; } }
        internal string Description = GSA_KEYWORD.GRID;
        public double Angle { get; set; }
        internal double PlaneToleranceValue = 0.01;
        public double PlaneTolerance { get { return PlaneToleranceValue; } set { PlaneToleranceValue = value; } }
        internal bool IsStoreyValue = true;
        public bool IsStorey { get { return IsStoreyValue; } set { IsStoreyValue = value; } }
        internal GRID GridValue = GRID.PLANE_CORNER;
        public GRID Grid { get { return GridValue; } set { GridValue = value; } }
        public double Below { get; set; }
        public double Above { get; set; }
        private enum StoreyFlag { Off, On };
        public StructGridPlane() : base() { }
        /// <summary>
        /// Only the id, name, axis index and elevation are set here. The rest keep their field
        /// defaults: all elements, MULTI span, tolerance 0.01, storey on and PLANE_CORNER grid.
        /// </summary>
        internal StructGridPlane(int num, string name, int axisLevel, double level) : base()
        {
            objectId = num;
            objectName = name;
            AxisIndex = axisLevel;
            Elevation = level;
        }
        internal static StructGridPlane Parse(string str)
        {
            System.Collections.Generic.List<string> items = getFields(str);
            return FromFields(items);
        }
        internal static StructGridPlane FromFields(System.Collections.Generic.List<string> items)
        {
            // The loop body never repeats, because every path returns or breaks. It acts as a null
            // check plus an early exit when field 0 is not the plane keyword, and both of those
            // end in null.
            while (items != null)
            {
                int str = 0;
                string typ = TextParsing.ParseIndexedName(items[0], ref str);
                if (string.Compare(GSA_KEYWORD.PLANE, typ, true) != 0)
                    break;
                StoreyFlag s = StoreyFlag.Off;
                // With keyword index 4 the fields are id, name, storey flag, axis, elevation,
                // below and above. This is the order ToString writes for version 3 and later.
                if (str == 4)
                {
                    int height = int.Parse(items[4]);
                    StructGridPlane gpp = new StructGridPlane(int.Parse(items[1]), items[2], height, double.Parse(items[5], ggBasic.ni));
                    // The flag is matched case-insensitively against On and Off. Other text clears
                    // IsStorey only when it equals FALSE, so TRUE keeps the default of true.
                    if (System.Enum.TryParse(items[3], true, out s))
                        gpp.IsStorey = s == StoreyFlag.On;
                    else if (string.Compare(items[3], GSA_KEYWORD.FALSE, true) == 0)
                        gpp.IsStorey = false;
                    gpp.Below = double.Parse(items[6], ggBasic.ni);
                    gpp.Above = double.Parse(items[7], ggBasic.ni);
                    return gpp;
                }
                // A non-numeric third field that parses as a storey flag is the same layout
                // without an index; the flag is applied here as well.
                if (!int.TryParse(items[3], out int outInt) && System.Enum.TryParse(items[3], out s))
                {
                    // Field 3 must fail as an integer first, because Enum.TryParse also accepts
                    // numeric text. Without that check, an axis index such as 2 would be taken as
                    // a flag. This TryParse is case-sensitive.
                    int height = int.Parse(items[4]);
                    return new StructGridPlane(int.Parse(items[1]), items[2], height, double.Parse(items[5], ggBasic.ni))
                    {
                        IsStoreyValue = s == StoreyFlag.On,
                        Below = double.Parse(items[6], ggBasic.ni),
                        Above = double.Parse(items[7], ggBasic.ni)
                    };
                }
                else
                {
                    // Older layout, as ToString writes it: axis in field 3 and elevation in field 4.
                    // The extended fields are read only when more than five are present, and the
                    // below and above heights only when more than twelve are present.
                    int height = int.Parse(items[3]);
                    StructGridPlane gpp = new StructGridPlane(int.Parse(items[1]), items[2], height, double.Parse(items[4], ggBasic.ni));
                    if (items.Count > 5)
                    {
                        gpp.ElementsName = items[5];
                        // Enum.Parse is case-sensitive here, and text that matches no member
                        // throws rather than falling back to a default.
                        gpp.SpanValue = (SPAN)System.Enum.Parse(typeof(SPAN), items[6]);
                        gpp.Angle = double.Parse(items[7], ggBasic.ni);
                        gpp.Description = items[8];
                        gpp.PlaneToleranceValue = double.Parse(items[9], ggBasic.ni);
                        // Only TRUE, in any case, sets the storey flag; any other text clears it.
                        gpp.IsStoreyValue = string.Compare(items[10], GSA_KEYWORD.TRUE, true) == 0;
                        gpp.GridValue = (GRID)System.Enum.Parse(typeof(GRID), items[11]);
                        if (items.Count > 12)
                        {
                            gpp.Below = double.Parse(items[12], ggBasic.ni);
                            gpp.Above = double.Parse(items[13], ggBasic.ni);
                        }
                    }
                    return gpp;
                }
            }
            return null;
        }

        public override string ToString(GSAVersion version)
        {
            string s;
            // Versions below 3 write the older layout in full: axis in field 3, elevation in field
            // 4, the extended fields in 5 to 11, and below and above in 12 and 13. The else branch
            // of FromFields reads this layout. Version 3 and later write only the storey flag,
            // axis, elevation, below and above.
            if ((int)version < 3)
                s = EncodedStringTable.GetString(3523);
            else
                s = EncodedStringTable.GetString(3513);
            // When IncludeHidden is set, the extra text is appended even if it is empty. Its tabs
            // are replaced by double underscores in the extraText field itself, so the change
            // stays on the object.
            if (extraText != "" || analysisModel.IncludeHidden)
            {
                if (analysisModel.IncludeHidden)
                    extraText = TextParsing.ReplaceMatchingToken(extraText, "\t", "__");
                s += sepChar + extraText;
            }
            s += sepChar + objectId.ToString() + sepChar + objectName + sepChar;
            if ((int)version < 3)
                s += AxisIndex.ToString() + sepChar + Elevation.ToString(ggBasic.ni) + sepChar + ElementsName
                    + sepChar + SpanValue.ToString() + sepChar + Angle.ToString(ggBasic.ni) + sepChar + Description + sepChar
                    + PlaneToleranceValue.ToString(ggBasic.ni) + sepChar + (IsStoreyValue ? GSA_KEYWORD.TRUE : GSA_KEYWORD.FALSE) + sepChar + GridValue + sepChar + Below.ToString(ggBasic.ni) + sepChar + Above.ToString(ggBasic.ni);
            else
                s += (IsStoreyValue ? GSA_KEYWORD.TRUE : GSA_KEYWORD.FALSE) + sepChar + AxisIndex.ToString() + sepChar + Elevation.ToString(ggBasic.ni) + sepChar + Below.ToString(ggBasic.ni) + sepChar + Above.ToString(ggBasic.ni);
            return s;
        }
    }
}
