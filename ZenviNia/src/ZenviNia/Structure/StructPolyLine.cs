/*
 * Represents a 2D polyline record whose vertices are stored flattened to z = 0.
 * FromFieldsWithScale recognises one POLY layout and two GRID layouts. ToString writes a record
 * whose keyword and fields depend on the version, and AddToDocument places the curve in the active
 * Rhino document with record text attached. Both the Polyline property and AddToDocument transform
 * copies, so Vertices stays untransformed.
 */
namespace ZenviNia.Structure
{
    public class StructPolyLine : StructObj
    {
        internal string Label;
        internal Rhino.Geometry.Polyline Vertices;
        public Rhino.Geometry.Polyline Polyline
        {
            get
            {
                // Returns a copy scaled about the origin. With mScaleToCAD at 1000, the vertex
                // (1.5, 2) comes out at (1500, 2000), while Vertices is left unchanged.
                Rhino.Geometry.Polyline p = new Rhino.Geometry.Polyline(Vertices);
                p.Transform(Rhino.Geometry.Transform.Scale(Rhino.Geometry.Point3d.Origin, SolviFen.SolviFen.mScaleToCAD));
                return p;
            }
        }
        /// <summary>
        /// Group -1 and Kind Open stay as set whenever a GRID layout is read, since those layouts
        /// carry neither field.
        /// </summary>
        internal int Group = -1;
        /// <summary>
        /// ToString writes these numbers and the POLY reader casts them back, so changing them
        /// changes how stored records are read.
        /// </summary>
        internal enum PolyLineKind { Open = 2, Closed = 3 };
        internal PolyLineKind Kind = PolyLineKind.Open;


        public StructPolyLine() { }
        /// <summary>
        /// Any z coordinate of the input is dropped; every vertex is copied with z = 0.
        /// </summary>
        internal StructPolyLine(int num, string name, Rhino.Geometry.Polyline poly)
        {
            objectId = num;
            Label = name;
            Vertices = new Rhino.Geometry.Polyline();
            for (int i = 0; i < poly.Count; i++)
            {
                Rhino.Geometry.Point3d p = poly[i];
                Vertices.Add(p.X, p.Y, 0);
            }
        }
        internal StructPolyLine(int num, string name, Rhino.Geometry.Polyline poly, int level, System.Drawing.Color col, PolyLineKind type)
        {
            objectId = num;
            Label = name;
            Group = level;
            Kind = type;
            objectColor = col;
            Vertices = new Rhino.Geometry.Polyline();
            for (int i = 0; i < poly.Count; i++)
            {
                Rhino.Geometry.Point3d p = poly[i];
                Vertices.Add(p.X, p.Y, 0);
            }
        }
        internal static StructPolyLine Parse(string str)
        {
            System.Collections.Generic.List<string> items = getFields(str);
            return FromFields(items);
        }
        /// <summary>
        /// Uses a scale of 1, which leaves coordinates as written.
        /// </summary>
        internal static StructPolyLine FromFields(System.Collections.Generic.List<string> items)
        {
            return FromFieldsWithScale(items, 1);
        }
        internal static StructPolyLine FromFieldsWithScale(System.Collections.Generic.List<string> items, double scale)
        {
            while (items != null)
            {
                int start = 0;
                string typ = TextParsing.ParseIndexedName(items[0], ref start);
                Rhino.Geometry.Polyline poly = new Rhino.Geometry.Polyline();

                if (string.Compare(GSA_KEYWORD.POLY, typ, true) == 0)
                {
                    // In the POLY layout, field 6 holds x y pairs separated by spaces or tabs, so
                    // "0 0 4 0 4 3" gives three points. Field 3 is the colour, field 4 the group
                    // and field 5 the kind number.
                    string[] pts = items[6].Split("\t ".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < pts.Length; i += 2)
                        poly.Add(new Rhino.Geometry.Point3d(double.Parse(pts[i], ggBasic.ni), double.Parse(pts[i + 1], ggBasic.ni), 0));
                    return new StructPolyLine(int.Parse(items[1]), items[2], poly, int.Parse(items[4]), GwaColorParser.Parse(items[3]), (PolyLineKind)int.Parse(items[5]));
                }
                if (string.Compare(GSA_KEYWORD.GRID, typ, true) == 0)
                {
                    string[] pts;
                    // A GRID record with exactly four fields keeps all its coordinates in field 3.
                    if (items.Count == 4)
                    {
                        string separators = "\t ";
                        // A comma is added as a separator only when the number format does not use
                        // it as the decimal mark.
                        if (ggBasic.ni.NumberDecimalSeparator != ",")
                            separators += ",";
                        // With a point as the decimal mark, "0,0 2.5,1" splits into 0, 0, 2.5 and
                        // 1, giving the points (0, 0) and (2.5, 1).
                        pts = items[3].Split(separators.ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                        for (int i = 0; i < pts.Length; i += 2)
                            poly.Add(new Rhino.Geometry.Point3d(double.Parse(pts[i], ggBasic.ni), double.Parse(pts[i + 1], ggBasic.ni), 0));
                    }
                    else
                    {
                        // This is the counted layout: empty fields are skipped, then a count is
                        // read, then x and y for each point, with empty fields skipped before
                        // each. For fields 3 to 9 as "", 2, 1, 2, "", 3, 4 it gives (1, 2) and (3,
                        // 4).
                        int str = 3;
                        while (items[str] == "")
                            str++;
                        int count = int.Parse(items[str++]);
                        for (int i = 0; i < count; i++)
                        {
                            while (items[str] == "")
                                str++;
                            // Only this layout multiplies by scale; the other two keep coordinates
                            // as written.
                            double x = double.Parse(items[str++], ggBasic.ni) * scale;
                            while (items[str] == "")
                                str++;
                            double y = double.Parse(items[str++], ggBasic.ni) * scale;
                            Rhino.Geometry.Point3d pt = new Rhino.Geometry.Point3d(x, y, 0);
                            poly.Add(pt);
                        }
                    }
                    return new StructPolyLine(int.Parse(items[1]), items[2], poly);
                }
                return null;
            }
            return null;
        }
        public override string ToString(GSAVersion version)
        {
            string s = "";
            // Version 3 and earlier use one keyword and omit the document name, group and kind.
            // Later versions use another keyword and add those three fields.
            if ((int)version <= 3)
                s += EncodedStringTable.GetString(751);
            else
                s += EncodedStringTable.GetString(730);
            if (extraText != "" || analysisModel.IncludeHidden)
            {
                if (analysisModel.IncludeHidden)
                    extraText = TextParsing.ReplaceMatchingToken(extraText, "\t", "__");
                s += sepChar + extraText;
            }
            // An empty label falls back to the GRID keyword followed by the id.
            s += sepChar + objectId.ToString() + sepChar + (string.IsNullOrEmpty(Label) ? GSA_KEYWORD.GRID + objectId.ToString() : Label);
            string name = LoadNameFromDocument();
            if ((int)version > 3)
                s += sepChar + name + sepChar + Group.ToString() + sepChar + ((int)Kind).ToString();
            // Coordinates are written with ggBasic.niDOT as space-separated x y pairs, followed by
            // a trailing separator.
            return s + sepChar + string.Join(" ", Vertices.ConvertAll(x => x.X.ToString(ggBasic.niDOT) + " " + x.Y.ToString(ggBasic.niDOT))) + sepChar;
        }
        internal bool AddToDocument(int level)
        {
            Rhino.Geometry.PolylineCurve crv = new Rhino.Geometry.PolylineCurve(Vertices);
            crv.Transform(SolviFen.SolviFen.mXformToCAD);
            Rhino.DocObjects.ObjectAttributes att = Rhino.RhinoDoc.ActiveDoc.CreateDefaultAttributes();
            att.Name = Label;
            // The record text from ToString() is stored under UserStringKey, and the layer comes
            // from level. The method returns true in every case.
            att.SetUserString(StructureAnalysisModel.UserStringKey, ToString());
            att.LayerIndex = level;
            Rhino.RhinoDoc.ActiveDoc.Objects.AddCurve(crv, att);
            return true;
        }

    }
}
