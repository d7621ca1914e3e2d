// Stand-in for the Grasshopper host: GH_Convert (conversions between goo, plain values and geometry),
// GH_TypeLib and the small expression variant returned by ParseExpression.
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using GH_IO.Serialization;
using Grasshopper.Kernel.Expressions;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

namespace Grasshopper.Kernel
{
    /// <summary>Primary: the value is already of the type (or goo holding it). Secondary: a conversion.</summary>
    public enum GH_Conversion
    {
        Primary,
        Secondary,
        Both
    }

    public static class GH_Convert
    {
        private static bool Primary(GH_Conversion c) { return c != GH_Conversion.Secondary; }
        private static bool Secondary(GH_Conversion c) { return c != GH_Conversion.Primary; }

        /// <summary>The plain value behind goo (goo itself is returned when it holds no plain value).</summary>
        private static object Raw(object data)
        {
            IGH_Goo goo = data as IGH_Goo;
            if (goo == null)
                return data;
            object v = goo.ScriptVariable();
            return v ?? data;
        }

        private static bool ParseDouble(string s, out double v)
        {
            s = s == null ? null : s.Trim();
            return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ||
                double.TryParse(s, NumberStyles.Float, CultureInfo.CurrentCulture, out v);
        }

        private static bool ParseTriple(string s, out double x, out double y, out double z)
        {
            x = y = z = 0;
            if (s == null)
                return false;
            string[] parts = s.Trim().Trim('{', '}', '(', ')', '[', ']').Split(new char[] { ',', ';' });
            return parts.Length == 3 && ParseDouble(parts[0], out x) && ParseDouble(parts[1], out y) && ParseDouble(parts[2], out z);
        }

        public static bool ToInt32(object data, out int destination, GH_Conversion conversion_level)
        {
            destination = 0;
            object v = Raw(data);
            if (Primary(conversion_level) && v is int)
            {
                destination = (int)v;
                return true;
            }
            if (!Secondary(conversion_level) || v == null)
                return false;
            if (v is Enum || v is short || v is long || v is byte)
            {
                destination = Convert.ToInt32(v);
                return true;
            }
            if (v is double || v is float || v is decimal)
            {
                double d = Convert.ToDouble(v);
                if (double.IsNaN(d) || double.IsInfinity(d) || Math.Abs(d) > int.MaxValue)
                    return false;
                destination = (int)Math.Round(d, MidpointRounding.AwayFromZero);
                return true;
            }
            if (v is bool)
            {
                destination = (bool)v ? 1 : 0;
                return true;
            }
            if (v is string)
            {
                if (int.TryParse(((string)v).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out destination))
                    return true;
                double d;
                if (ParseDouble((string)v, out d) && Math.Abs(d) <= int.MaxValue)
                {
                    destination = (int)Math.Round(d, MidpointRounding.AwayFromZero);
                    return true;
                }
            }
            return false;
        }

        public static bool ToDouble(object data, out double destination, GH_Conversion conversion_level)
        {
            destination = 0;
            object v = Raw(data);
            if (Primary(conversion_level) && v is double)
            {
                destination = (double)v;
                return true;
            }
            if (!Secondary(conversion_level) || v == null)
                return false;
            if (v is int || v is float || v is decimal || v is short || v is long || v is byte)
            {
                destination = Convert.ToDouble(v);
                return true;
            }
            if (v is bool)
            {
                destination = (bool)v ? 1 : 0;
                return true;
            }
            if (v is string)
                return ParseDouble((string)v, out destination);
            return false;
        }

        public static bool ToBoolean(object data, out bool destination, GH_Conversion conversion_level)
        {
            destination = false;
            object v = Raw(data);
            if (Primary(conversion_level) && v is bool)
            {
                destination = (bool)v;
                return true;
            }
            if (!Secondary(conversion_level) || v == null)
                return false;
            if (v is int || v is double || v is float || v is long)
            {
                destination = Convert.ToDouble(v) != 0;
                return true;
            }
            if (v is string)
            {
                string s = ((string)v).Trim().ToLowerInvariant();
                if (s == "true" || s == "yes" || s == "1") { destination = true; return true; }
                if (s == "false" || s == "no" || s == "0") { destination = false; return true; }
            }
            return false;
        }

        public static bool ToString(object data, out string destination, GH_Conversion conversion_level)
        {
            destination = null;
            object v = Raw(data);
            if (Primary(conversion_level) && v is string)
            {
                destination = (string)v;
                return true;
            }
            if (!Secondary(conversion_level) || v == null)
                return false;
            if (v is double)
                destination = ((double)v).ToString(CultureInfo.CurrentCulture);
            else if (data is IGH_Goo)
                destination = data.ToString();
            else
                destination = v.ToString();
            return destination != null;
        }

        public static bool ToColor(object data, out Color destination, GH_Conversion conversion_level)
        {
            destination = Color.Empty;
            object v = Raw(data);
            if (Primary(conversion_level) && v is Color)
            {
                destination = (Color)v;
                return true;
            }
            if (!Secondary(conversion_level) || v == null)
                return false;
            if (v is int)
            {
                destination = Color.FromArgb((int)v);
                return true;
            }
            if (v is string)
            {
                string s = ((string)v).Trim();
                string[] parts = s.Split(',');
                int r, g, b, a;
                if (parts.Length == 3 && int.TryParse(parts[0], out r) && int.TryParse(parts[1], out g) && int.TryParse(parts[2], out b))
                {
                    destination = Color.FromArgb(r, g, b);
                    return true;
                }
                if (parts.Length == 4 && int.TryParse(parts[0], out a) && int.TryParse(parts[1], out r) && int.TryParse(parts[2], out g) && int.TryParse(parts[3], out b))
                {
                    destination = Color.FromArgb(a, r, g, b);
                    return true;
                }
                Color named = Color.FromName(s);
                if (named.IsKnownColor)
                {
                    destination = named;
                    return true;
                }
            }
            return false;
        }

        public static bool ToPoint3d(object data, ref Point3d destination, GH_Conversion conversion_level)
        {
            object v = Raw(data);
            if (Primary(conversion_level))
            {
                if (v is Point3d) { destination = (Point3d)v; return true; }
                if (v is Point3f) { Point3f p = (Point3f)v; destination = new Point3d(p.X, p.Y, p.Z); return true; }
                if (v is Rhino.Geometry.Point) { destination = ((Rhino.Geometry.Point)v).Location; return true; }
            }
            if (!Secondary(conversion_level) || v == null)
                return false;
            if (v is Vector3d) { destination = new Point3d((Vector3d)v); return true; }
            if (v is Plane) { destination = ((Plane)v).Origin; return true; }
            if (v is Point2d) { Point2d p = (Point2d)v; destination = new Point3d(p.X, p.Y, 0); return true; }
            double x, y, z;
            if (v is string && ParseTriple((string)v, out x, out y, out z)) { destination = new Point3d(x, y, z); return true; }
            return false;
        }
        public static bool ToPoint3d_Primary(object data, ref Point3d destination) { return ToPoint3d(data, ref destination, GH_Conversion.Primary); }
        public static bool ToPoint3d_Secondary(object data, ref Point3d destination) { return ToPoint3d(data, ref destination, GH_Conversion.Secondary); }

        public static bool ToVector3d(object data, ref Vector3d destination, GH_Conversion conversion_level)
        {
            object v = Raw(data);
            if (Primary(conversion_level))
            {
                if (v is Vector3d) { destination = (Vector3d)v; return true; }
                if (v is Vector3f) { Vector3f p = (Vector3f)v; destination = new Vector3d(p.X, p.Y, p.Z); return true; }
            }
            if (!Secondary(conversion_level) || v == null)
                return false;
            if (v is Point3d) { destination = new Vector3d((Point3d)v); return true; }
            if (v is Line) { destination = ((Line)v).Direction; return true; }
            if (v is Plane) { destination = ((Plane)v).ZAxis; return true; }
            double x, y, z;
            if (v is string && ParseTriple((string)v, out x, out y, out z)) { destination = new Vector3d(x, y, z); return true; }
            return false;
        }

        public static bool ToPlane(object data, ref Plane destination, GH_Conversion conversion_level)
        {
            object v = Raw(data);
            if (Primary(conversion_level) && v is Plane)
            {
                destination = (Plane)v;
                return true;
            }
            if (!Secondary(conversion_level) || v == null)
                return false;
            if (v is Point3d)
            {
                destination = new Plane((Point3d)v, Vector3d.ZAxis);
                return true;
            }
            if (v is Curve)
            {
                Plane p;
                if (((Curve)v).TryGetPlane(out p))
                {
                    destination = p;
                    return true;
                }
            }
            return false;
        }

        public static bool ToCurve(object data, ref Curve destination, GH_Conversion conversion_level)
        {
            object v = Raw(data);
            if (Primary(conversion_level) && v is Curve)
            {
                destination = (Curve)v;
                return true;
            }
            if (!Secondary(conversion_level) || v == null)
                return false;
            if (v is Line) { destination = new LineCurve((Line)v); return true; }
            if (v is Polyline) { destination = new PolylineCurve((Polyline)v); return true; }
            if (v is Circle) { destination = new ArcCurve((Circle)v); return true; }
            if (v is Arc) { destination = new ArcCurve((Arc)v); return true; }
            if (v is Brep && ((Brep)v).Edges.Count == 1)
            {
                destination = ((Brep)v).Edges[0].DuplicateCurve();
                return destination != null;
            }
            return false;
        }

        public static bool ToSurface(object data, ref Surface destination, GH_Conversion conversion_level)
        {
            object v = Raw(data);
            if (Primary(conversion_level) && v is Surface)
            {
                destination = (Surface)v;
                return true;
            }
            if (!Secondary(conversion_level) || v == null)
                return false;
            if (v is Brep && ((Brep)v).Faces.Count == 1)
            {
                destination = ((Brep)v).Faces[0].DuplicateSurface();
                return destination != null;
            }
            return false;
        }

        public static bool ToBrep(object data, ref Brep destination, GH_Conversion conversion_level)
        {
            object v = Raw(data);
            if (Primary(conversion_level) && v is Brep)
            {
                destination = (Brep)v;
                return true;
            }
            if (!Secondary(conversion_level) || v == null)
                return false;
            if (v is Extrusion) { destination = ((Extrusion)v).ToBrep(true); return destination != null; }
            if (v is Surface) { destination = Brep.CreateFromSurface((Surface)v); return destination != null; }
            if (v is Mesh) { destination = Brep.CreateFromMesh((Mesh)v, true); return destination != null; }
            return false;
        }

        public static bool ToMesh(object data, ref Mesh destination, GH_Conversion conversion_level)
        {
            object v = Raw(data);
            if (Primary(conversion_level) && v is Mesh)
            {
                destination = (Mesh)v;
                return true;
            }
            // In this stub only a value that already is a Mesh converts, whatever the conversion
            // level. Grasshopper's own conversion also meshes Brep input when secondary conversion
            // is allowed, so a Brep here returns false instead of a mesh.
            return false;
        }

        public static bool ToTransform(object data, ref Transform destination, GH_Conversion conversion_level)
        {
            object v = Raw(data);
            if (v is Transform)
            {
                destination = (Transform)v;
                return true;
            }
            return false;
        }

        public static bool ToGHCurve(object data, GH_Conversion conversion_level, ref GH_Curve destination)
        {
            Curve c = null;
            if (!ToCurve(data, ref c, conversion_level))
                return false;
            destination = new GH_Curve(c);
            return true;
        }

        public static bool ToGHPoint(object data, GH_Conversion conversion_level, ref GH_Point destination)
        {
            Point3d p = Point3d.Unset;
            if (!ToPoint3d(data, ref p, conversion_level))
                return false;
            destination = new GH_Point(p);
            return true;
        }

        /// <summary>Wraps a plain value in its goo type (anything unknown in a GH_ObjectWrapper).</summary>
        public static IGH_Goo ToGoo(object data)
        {
            if (data == null)
                return null;
            if (data is IGH_Goo)
                return (IGH_Goo)data;
            IGH_Goo geo = ToGeometricGoo(data);
            if (geo != null)
                return geo;
            if (data is int) return new GH_Integer((int)data);
            if (data is double) return new GH_Number((double)data);
            if (data is float) return new GH_Number((float)data);
            if (data is bool) return new GH_Boolean((bool)data);
            if (data is string) return new GH_String((string)data);
            if (data is Color) return new GH_Colour((Color)data);
            if (data is Transform) return new GH_Transform((Transform)data);
            return new GH_ObjectWrapper(data);
        }

        /// <summary>Wraps geometry in its geometric goo type, or null when the value is not geometry.</summary>
        public static IGH_GeometricGoo ToGeometricGoo(object data)
        {
            if (data == null)
                return null;
            if (data is IGH_GeometricGoo) return (IGH_GeometricGoo)data;
            object v = Raw(data);
            if (v is IGH_GeometricGoo) return (IGH_GeometricGoo)v;
            if (v is Point3d) return new GH_Point((Point3d)v);
            if (v is Rhino.Geometry.Point) return new GH_Point(((Rhino.Geometry.Point)v).Location);
            if (v is Vector3d) return new GH_Vector((Vector3d)v);
            if (v is Plane) return new GH_Plane((Plane)v);
            if (v is Mesh) return new GH_Mesh((Mesh)v);
            if (v is Brep) return new GH_Brep((Brep)v);
            Brep brep = null;
            if ((v is Surface || v is Extrusion) && ToBrep(v, ref brep, GH_Conversion.Secondary)) return new GH_Brep(brep);
            Curve crv = null;
            if (ToCurve(v, ref crv, GH_Conversion.Both) && !(v is Brep)) return new GH_Curve(crv);
            return null;
        }

        /// <summary>
        /// Casts a plain value (or goo) to the target type Q: plain types (int, double, bool, string,
        /// Color, Point3d, Vector3d, Plane, Curve, Surface, Brep, Mesh, Transform), their goo types,
        /// IGH_Goo and IGH_GeometricGoo.
        /// </summary>
        public static bool CastValue<Q>(object value, ref Q target)
        {
            if (value is Q)
            {
                target = (Q)value;
                return true;
            }
            if (value == null)
                return false;
            Type t = typeof(Q);
            object result = null;
            if (t == typeof(int) || t == typeof(GH_Integer))
            {
                int i;
                if (ToInt32(value, out i, GH_Conversion.Both)) result = t == typeof(int) ? (object)i : new GH_Integer(i);
            }
            else if (t == typeof(double) || t == typeof(GH_Number))
            {
                double d;
                if (ToDouble(value, out d, GH_Conversion.Both)) result = t == typeof(double) ? (object)d : new GH_Number(d);
            }
            else if (t == typeof(bool) || t == typeof(GH_Boolean))
            {
                bool b;
                if (ToBoolean(value, out b, GH_Conversion.Both)) result = t == typeof(bool) ? (object)b : new GH_Boolean(b);
            }
            else if (t == typeof(string) || t == typeof(GH_String))
            {
                string s;
                if (ToString(value, out s, GH_Conversion.Both)) result = t == typeof(string) ? (object)s : new GH_String(s);
            }
            else if (t == typeof(Color) || t == typeof(GH_Colour))
            {
                Color c;
                if (ToColor(value, out c, GH_Conversion.Both)) result = t == typeof(Color) ? (object)c : new GH_Colour(c);
            }
            else if (t == typeof(Point3d) || t == typeof(GH_Point))
            {
                Point3d p = Point3d.Unset;
                if (ToPoint3d(value, ref p, GH_Conversion.Both)) result = t == typeof(Point3d) ? (object)p : new GH_Point(p);
            }
            else if (t == typeof(Vector3d) || t == typeof(GH_Vector))
            {
                Vector3d p = Vector3d.Unset;
                if (ToVector3d(value, ref p, GH_Conversion.Both)) result = t == typeof(Vector3d) ? (object)p : new GH_Vector(p);
            }
            else if (t == typeof(Plane) || t == typeof(GH_Plane))
            {
                Plane p = Plane.Unset;
                if (ToPlane(value, ref p, GH_Conversion.Both)) result = t == typeof(Plane) ? (object)p : new GH_Plane(p);
            }
            else if (t == typeof(Transform) || t == typeof(GH_Transform))
            {
                Transform x = Transform.Identity;
                if (ToTransform(value, ref x, GH_Conversion.Both)) result = t == typeof(Transform) ? (object)x : new GH_Transform(x);
            }
            else if (t == typeof(GH_Curve) || typeof(Curve).IsAssignableFrom(t))
            {
                Curve c = null;
                if (ToCurve(value, ref c, GH_Conversion.Both)) result = t == typeof(GH_Curve) ? (object)new GH_Curve(c) : c;
            }
            else if (t == typeof(GH_Brep) || t == typeof(Brep))
            {
                Brep b = null;
                if (ToBrep(value, ref b, GH_Conversion.Both)) result = t == typeof(Brep) ? (object)b : new GH_Brep(b);
            }
            else if (typeof(Surface).IsAssignableFrom(t))
            {
                Surface s = null;
                if (ToSurface(value, ref s, GH_Conversion.Both)) result = s;
            }
            else if (t == typeof(GH_Mesh) || t == typeof(Mesh))
            {
                Mesh m = null;
                if (ToMesh(value, ref m, GH_Conversion.Both)) result = t == typeof(Mesh) ? (object)m : new GH_Mesh(m);
            }
            else if (t == typeof(IGH_GeometricGoo))
                result = ToGeometricGoo(value);
            else if (t == typeof(IGH_Goo))
                result = ToGoo(value);
            if (result is Q)
            {
                target = (Q)result;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Casts data (goo or plain) to Q as an input parameter does: the value itself, the goo's own
        /// CastTo, a new Q goo's CastFrom, then the plain conversions.
        /// </summary>
        public static bool ToType<Q>(object data, ref Q target)
        {
            if (data == null)
                return false;
            if (data is Q)
            {
                target = (Q)data;
                return true;
            }
            IGH_Goo goo = data as IGH_Goo;
            Q cast;
            if (goo != null && goo.CastTo<Q>(out cast))
            {
                target = cast;
                return true;
            }
            Type t = typeof(Q);
            if (typeof(IGH_Goo).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface && t.GetConstructor(
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic,
                null, Type.EmptyTypes, null) != null)
            {
                IGH_Goo fresh = (IGH_Goo)Activator.CreateInstance(t, true);
                if (fresh.CastFrom(data) || (goo != null && goo.ScriptVariable() != null && fresh.CastFrom(goo.ScriptVariable())))
                {
                    target = (Q)fresh;
                    return true;
                }
            }
            return CastValue(goo != null ? (goo.ScriptVariable() ?? data) : data, ref target);
        }

        /// <summary>Evaluates a literal expression: a number, true/false, a quoted text or a point.</summary>
        public static GH_Variant ParseExpression(string expression, bool fix)
        {
            // Only literals are recognised here: an integer, a number, true or false, a quoted
            // text or a braced point triple, and the fix flag is never read. Grasshopper's own
            // ParseExpression evaluates whole expressions, such as arithmetic and functions,
            // through its expression parser, so input like "2*3" gives a null variant in this stub
            // but a number in Grasshopper.
            if (expression == null)
                return new GH_Variant();
            string s = expression.Trim();
            double d;
            int i;
            bool b;
            double x, y, z;
            if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
                return new GH_Variant(i);
            if (ParseDouble(s, out d))
                return new GH_Variant(d);
            if (bool.TryParse(s, out b))
                return new GH_Variant(b);
            if (s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"')
                return new GH_Variant(s.Substring(1, s.Length - 2));
            if (s.StartsWith("{") && ParseTriple(s, out x, out y, out z))
                return new GH_Variant(new Point3d(x, y, z));
            return new GH_Variant();
        }

        public static System.Drawing.Point ToPoint(PointF p)
        {
            return new System.Drawing.Point((int)Math.Round(p.X), (int)Math.Round(p.Y));
        }
        public static Rectangle ToRectangle(RectangleF r)
        {
            return Rectangle.Round(r);
        }

        internal static string FormatTriple(double x, double y, double z)
        {
            return string.Format(CultureInfo.CurrentCulture, "{{{0}, {1}, {2}}}", x, y, z);
        }
        internal static bool WriteTriple(GH_IWriter writer, string name, double x, double y, double z)
        {
            writer.SetDouble(name, 0, x);
            writer.SetDouble(name, 1, y);
            writer.SetDouble(name, 2, z);
            return true;
        }
        internal static double[] ReadTriple(GH_IReader reader, string name)
        {
            return new double[] { reader.GetDouble(name, 0), reader.GetDouble(name, 1), reader.GetDouble(name, 2) };
        }
        internal static bool WriteGeometry(GH_IWriter writer, GeometryBase geometry)
        {
            if (geometry == null)
                return false;
            writer.SetString("geometry", geometry.ToJSON(null));
            return true;
        }
        internal static GeometryBase ReadGeometry(GH_IReader reader)
        {
            string json = reader.GetString("geometry");
            return string.IsNullOrEmpty(json) ? null : Rhino.Runtime.CommonObject.FromJSON(json) as GeometryBase;
        }
    }

    /// <summary>Frequently used types.</summary>
    public static class GH_TypeLib
    {
        public static readonly Type t_int32 = typeof(int);
        public static readonly Type t_gh_int = typeof(GH_Integer);
        public static readonly Type t_gh_point = typeof(GH_Point);
        public static readonly Type t_gh_curve = typeof(GH_Curve);
        public static readonly Type t_gh_brep = typeof(GH_Brep);
        public static readonly Type t_gh_mesh = typeof(GH_Mesh);
        public static readonly Type t_rc_point3d = typeof(Point3d);
        public static readonly Type t_rc_curve = typeof(Curve);
        public static readonly Type t_rc_brep = typeof(Brep);
        public static readonly Type t_rc_mesh = typeof(Mesh);
    }
}

namespace Grasshopper.Kernel.Expressions
{
    public enum GH_VariantType
    {
        @null,
        @bool,
        @int,
        @double,
        @string,
        point
    }

    /// <summary>The value of an evaluated expression.</summary>
    public class GH_Variant
    {
        private readonly object m_value;

        public GH_Variant() { Type = GH_VariantType.@null; }
        public GH_Variant(bool v) { m_value = v; Type = GH_VariantType.@bool; }
        public GH_Variant(int v) { m_value = v; Type = GH_VariantType.@int; }
        public GH_Variant(double v) { m_value = v; Type = GH_VariantType.@double; }
        public GH_Variant(string v) { m_value = v; Type = GH_VariantType.@string; }
        public GH_Variant(Point3d v) { m_value = v; Type = GH_VariantType.point; }

        public GH_VariantType Type { get; }

        /// <summary>The value as goo; null for a null variant.</summary>
        public IGH_Goo ToGoo() { return GH_Convert.ToGoo(m_value); }
        public override string ToString() { return m_value == null ? "null" : m_value.ToString(); }
    }
}
