// Stand-in for the Grasshopper host: the common goo types (integer, number, boolean, text, colour,
// transform, wrapped objects, point, vector, plane, curve, mesh, brep) with their casts.
using System;
using System.Drawing;
using System.Globalization;
using GH_IO.Serialization;
using Rhino.Geometry;

namespace Grasshopper.Kernel.Types
{
    public class GH_Integer : GH_Goo<int>
    {
        public GH_Integer() { }
        public GH_Integer(int internal_data) : base(internal_data) { }
        public GH_Integer(GH_Integer other) : base(other) { }
        public override bool IsValid { get { return true; } }
        public override string TypeName { get { return "Integer"; } }
        public override string TypeDescription { get { return "An integer"; } }
        public override IGH_Goo Duplicate() { return new GH_Integer(m_value); }
        public override string ToString() { return m_value.ToString(CultureInfo.CurrentCulture); }
        public override bool CastFrom(object source)
        {
            int v;
            if (!GH_Convert.ToInt32(source, out v, GH_Conversion.Both))
                return false;
            m_value = v;
            return true;
        }
        public override bool CastTo<Q>(ref Q target) { return GH_Convert.CastValue(m_value, ref target); }
        public override bool Write(GH_IWriter writer) { writer.SetInt32("number", m_value); return true; }
        public override bool Read(GH_IReader reader) { m_value = reader.GetInt32("number"); return true; }
    }

    public class GH_Number : GH_Goo<double>
    {
        public GH_Number() { }
        public GH_Number(double internal_data) : base(internal_data) { }
        public GH_Number(GH_Number other) : base(other) { }
        public override bool IsValid { get { return !double.IsNaN(m_value) && !double.IsInfinity(m_value); } }
        public override string TypeName { get { return "Number"; } }
        public override string TypeDescription { get { return "A number"; } }
        public override IGH_Goo Duplicate() { return new GH_Number(m_value); }
        public override string ToString() { return m_value.ToString(CultureInfo.CurrentCulture); }
        public override bool CastFrom(object source)
        {
            double v;
            if (!GH_Convert.ToDouble(source, out v, GH_Conversion.Both))
                return false;
            m_value = v;
            return true;
        }
        public override bool CastTo<Q>(ref Q target) { return GH_Convert.CastValue(m_value, ref target); }
        public override bool Write(GH_IWriter writer) { writer.SetDouble("number", m_value); return true; }
        public override bool Read(GH_IReader reader) { m_value = reader.GetDouble("number"); return true; }
    }

    public class GH_Boolean : GH_Goo<bool>
    {
        public GH_Boolean() { }
        public GH_Boolean(bool internal_data) : base(internal_data) { }
        public GH_Boolean(GH_Boolean other) : base(other) { }
        public override bool IsValid { get { return true; } }
        public override string TypeName { get { return "Boolean"; } }
        public override string TypeDescription { get { return "A boolean"; } }
        public override IGH_Goo Duplicate() { return new GH_Boolean(m_value); }
        public override string ToString() { return m_value ? "True" : "False"; }
        public override bool CastFrom(object source)
        {
            bool v;
            if (!GH_Convert.ToBoolean(source, out v, GH_Conversion.Both))
                return false;
            m_value = v;
            return true;
        }
        public override bool CastTo<Q>(ref Q target) { return GH_Convert.CastValue(m_value, ref target); }
        public override bool Write(GH_IWriter writer) { writer.SetBoolean("bool", m_value); return true; }
        public override bool Read(GH_IReader reader) { m_value = reader.GetBoolean("bool"); return true; }
    }

    public class GH_String : GH_Goo<string>
    {
        public GH_String() { m_value = string.Empty; }
        public GH_String(string internal_data) : base(internal_data) { }
        public GH_String(GH_String other) : base(other) { }
        public override bool IsValid { get { return m_value != null; } }
        public override string TypeName { get { return "Text"; } }
        public override string TypeDescription { get { return "A text"; } }
        public override IGH_Goo Duplicate() { return new GH_String(m_value); }
        public override string ToString() { return m_value ?? string.Empty; }
        public override bool CastFrom(object source)
        {
            string v;
            if (!GH_Convert.ToString(source, out v, GH_Conversion.Both))
                return false;
            m_value = v;
            return true;
        }
        public override bool CastTo<Q>(ref Q target) { return GH_Convert.CastValue(m_value, ref target); }
        public override bool Write(GH_IWriter writer) { writer.SetString("text", m_value); return true; }
        public override bool Read(GH_IReader reader) { m_value = reader.GetString("text"); return true; }
    }

    public class GH_Colour : GH_Goo<Color>
    {
        public GH_Colour() { m_value = Color.Black; }
        public GH_Colour(Color internal_data) : base(internal_data) { }
        public GH_Colour(GH_Colour other) : base(other) { }
        public override bool IsValid { get { return true; } }
        public override string TypeName { get { return "Colour"; } }
        public override string TypeDescription { get { return "A colour"; } }
        public override IGH_Goo Duplicate() { return new GH_Colour(m_value); }
        public override string ToString() { return string.Format("{0},{1},{2}", m_value.R, m_value.G, m_value.B); }
        public override bool CastFrom(object source)
        {
            Color v;
            if (!GH_Convert.ToColor(source, out v, GH_Conversion.Both))
                return false;
            m_value = v;
            return true;
        }
        public override bool CastTo<Q>(ref Q target) { return GH_Convert.CastValue(m_value, ref target); }
        public override bool Write(GH_IWriter writer) { writer.SetDrawingColor("color", m_value); return true; }
        public override bool Read(GH_IReader reader) { m_value = reader.GetDrawingColor("color"); return true; }
    }

    public class GH_Transform : GH_Goo<Transform>
    {
        public GH_Transform() { m_value = Rhino.Geometry.Transform.Identity; }
        public GH_Transform(Transform internal_data) : base(internal_data) { }
        public override bool IsValid { get { return m_value.IsValid; } }
        public override string TypeName { get { return "Transform"; } }
        public override string TypeDescription { get { return "A transform"; } }
        public override IGH_Goo Duplicate() { return new GH_Transform(m_value); }
        public override string ToString() { return "Transform"; }
        public override bool CastFrom(object source)
        {
            if (source is GH_Transform)
                source = ((GH_Transform)source).Value;
            if (!(source is Transform))
                return false;
            m_value = (Transform)source;
            return true;
        }
        public override bool Write(GH_IWriter writer)
        {
            for (int r = 0; r < 4; r++)
                for (int c = 0; c < 4; c++)
                    writer.SetDouble("m", r * 4 + c, m_value[r, c]);
            return true;
        }
        public override bool Read(GH_IReader reader)
        {
            Transform t = Rhino.Geometry.Transform.Identity;
            for (int r = 0; r < 4; r++)
                for (int c = 0; c < 4; c++)
                    t[r, c] = reader.GetDouble("m", r * 4 + c);
            m_value = t;
            return true;
        }
    }

    /// <summary>Wraps any object that has no goo type of its own.</summary>
    public class GH_ObjectWrapper : GH_Goo<object>
    {
        public GH_ObjectWrapper() { }
        public GH_ObjectWrapper(object internal_data) : base(internal_data) { }
        public override bool IsValid { get { return m_value != null; } }
        public override string TypeName { get { return m_value == null ? "Null" : m_value.GetType().Name; } }
        public override string TypeDescription { get { return "Wrapped object"; } }
        public override IGH_Goo Duplicate() { return new GH_ObjectWrapper(m_value); }
        public override string ToString() { return m_value == null ? "Null" : m_value.ToString(); }
        public override bool CastFrom(object source)
        {
            m_value = source is GH_ObjectWrapper ? ((GH_ObjectWrapper)source).Value : source;
            return true;
        }
        public override bool CastTo<Q>(ref Q target) { return GH_Convert.CastValue(m_value, ref target); }
    }

    public class GH_Point : GH_GeometricGoo<Point3d>
    {
        public GH_Point() { m_value = Point3d.Origin; }
        public GH_Point(Point3d internal_data) : base(internal_data) { }
        public GH_Point(GH_Point other) : base(other) { }
        public override bool IsValid { get { return m_value.IsValid; } }
        public override string TypeName { get { return "Point"; } }
        public override string TypeDescription { get { return "A point"; } }
        public override string ToString() { return GH_Convert.FormatTriple(m_value.X, m_value.Y, m_value.Z); }
        public override bool CastFrom(object source)
        {
            Point3d v = Point3d.Unset;
            if (!GH_Convert.ToPoint3d(source, ref v, GH_Conversion.Both))
                return false;
            m_value = v;
            return true;
        }
        public override bool CastTo<Q>(ref Q target) { return GH_Convert.CastValue(m_value, ref target); }
        public override BoundingBox Boundingbox { get { return new BoundingBox(m_value, m_value); } }
        public override BoundingBox GetBoundingBox(Transform xform)
        {
            Point3d p = m_value;
            p.Transform(xform);
            return new BoundingBox(p, p);
        }
        public override IGH_GeometricGoo DuplicateGeometry() { return new GH_Point(m_value); }
        public override IGH_GeometricGoo Transform(Transform xform)
        {
            Point3d p = m_value;
            p.Transform(xform);
            return new GH_Point(p);
        }
        public override IGH_GeometricGoo Morph(SpaceMorph xmorph) { return new GH_Point(xmorph.MorphPoint(m_value)); }
        public override bool Write(GH_IWriter writer) { return GH_Convert.WriteTriple(writer, "Coordinates", m_value.X, m_value.Y, m_value.Z); }
        public override bool Read(GH_IReader reader)
        {
            double[] v = GH_Convert.ReadTriple(reader, "Coordinates");
            m_value = new Point3d(v[0], v[1], v[2]);
            return true;
        }
    }

    public class GH_Vector : GH_GeometricGoo<Vector3d>
    {
        public GH_Vector() { m_value = Vector3d.Zero; }
        public GH_Vector(Vector3d internal_data) : base(internal_data) { }
        public GH_Vector(GH_Vector other) : base(other) { }
        public override bool IsValid { get { return m_value.IsValid; } }
        public override string TypeName { get { return "Vector"; } }
        public override string TypeDescription { get { return "A vector"; } }
        public override string ToString() { return GH_Convert.FormatTriple(m_value.X, m_value.Y, m_value.Z); }
        public override bool CastFrom(object source)
        {
            Vector3d v = Vector3d.Unset;
            if (!GH_Convert.ToVector3d(source, ref v, GH_Conversion.Both))
                return false;
            m_value = v;
            return true;
        }
        public override bool CastTo<Q>(ref Q target) { return GH_Convert.CastValue(m_value, ref target); }
        public override BoundingBox Boundingbox { get { return new BoundingBox(Point3d.Origin, new Point3d(m_value)); } }
        public override BoundingBox GetBoundingBox(Transform xform)
        {
            Vector3d v = m_value;
            v.Transform(xform);
            return new BoundingBox(Point3d.Origin, new Point3d(v));
        }
        public override IGH_GeometricGoo DuplicateGeometry() { return new GH_Vector(m_value); }
        public override IGH_GeometricGoo Transform(Transform xform)
        {
            Vector3d v = m_value;
            v.Transform(xform);
            return new GH_Vector(v);
        }
        public override IGH_GeometricGoo Morph(SpaceMorph xmorph) { return DuplicateGeometry(); }
        public override bool Write(GH_IWriter writer) { return GH_Convert.WriteTriple(writer, "Coordinates", m_value.X, m_value.Y, m_value.Z); }
        public override bool Read(GH_IReader reader)
        {
            double[] v = GH_Convert.ReadTriple(reader, "Coordinates");
            m_value = new Vector3d(v[0], v[1], v[2]);
            return true;
        }
    }

    public class GH_Plane : GH_GeometricGoo<Plane>
    {
        public GH_Plane() { m_value = Plane.WorldXY; }
        public GH_Plane(Plane internal_data) : base(internal_data) { }
        public GH_Plane(GH_Plane other) : base(other) { }
        public override bool IsValid { get { return m_value.IsValid; } }
        public override string TypeName { get { return "Plane"; } }
        public override string TypeDescription { get { return "A plane"; } }
        public override string ToString()
        {
            return "O" + GH_Convert.FormatTriple(m_value.OriginX, m_value.OriginY, m_value.OriginZ) +
                " Z" + GH_Convert.FormatTriple(m_value.ZAxis.X, m_value.ZAxis.Y, m_value.ZAxis.Z);
        }
        public override bool CastFrom(object source)
        {
            Plane v = Plane.Unset;
            if (!GH_Convert.ToPlane(source, ref v, GH_Conversion.Both))
                return false;
            m_value = v;
            return true;
        }
        public override bool CastTo<Q>(ref Q target) { return GH_Convert.CastValue(m_value, ref target); }
        public override BoundingBox Boundingbox { get { return new BoundingBox(m_value.Origin, m_value.Origin); } }
        public override BoundingBox GetBoundingBox(Transform xform)
        {
            Point3d p = m_value.Origin;
            p.Transform(xform);
            return new BoundingBox(p, p);
        }
        public override IGH_GeometricGoo DuplicateGeometry() { return new GH_Plane(m_value); }
        public override IGH_GeometricGoo Transform(Transform xform)
        {
            Plane p = m_value;
            p.Transform(xform);
            return new GH_Plane(p);
        }
        public override IGH_GeometricGoo Morph(SpaceMorph xmorph) { return DuplicateGeometry(); }
        public override bool Write(GH_IWriter writer)
        {
            GH_Convert.WriteTriple(writer, "Origin", m_value.OriginX, m_value.OriginY, m_value.OriginZ);
            GH_Convert.WriteTriple(writer, "XAxis", m_value.XAxis.X, m_value.XAxis.Y, m_value.XAxis.Z);
            return GH_Convert.WriteTriple(writer, "YAxis", m_value.YAxis.X, m_value.YAxis.Y, m_value.YAxis.Z);
        }
        public override bool Read(GH_IReader reader)
        {
            double[] o = GH_Convert.ReadTriple(reader, "Origin");
            double[] x = GH_Convert.ReadTriple(reader, "XAxis");
            double[] y = GH_Convert.ReadTriple(reader, "YAxis");
            m_value = new Plane(new Point3d(o[0], o[1], o[2]), new Vector3d(x[0], x[1], x[2]), new Vector3d(y[0], y[1], y[2]));
            return true;
        }
    }

    /// <summary>
    /// The part the curve, mesh and brep goo share: the geometry is duplicated, transformed and
    /// saved as itself; each type converts its own input.
    /// </summary>
    public abstract class GH_GeometryGoo<T> : GH_GeometricGoo<T> where T : GeometryBase
    {
        protected GH_GeometryGoo() { }
        protected GH_GeometryGoo(T internal_data) : base(internal_data) { }
        protected GH_GeometryGoo(GH_GeometryGoo<T> other) : base(other) { }

        /// <summary>A goo of the same type holding the geometry given.</summary>
        protected abstract GH_GeometryGoo<T> Wrap(T geometry);
        protected abstract bool Convert(object source, ref T value);

        public override bool IsValid { get { return m_value != null && m_value.IsValid; } }
        public override bool CastFrom(object source)
        {
            T v = null;
            if (!Convert(source, ref v))
                return false;
            m_value = v;
            return true;
        }
        public override bool CastTo<Q>(ref Q target) { return GH_Convert.CastValue(m_value, ref target); }
        public override BoundingBox Boundingbox { get { return m_value == null ? BoundingBox.Empty : m_value.GetBoundingBox(true); } }
        public override BoundingBox GetBoundingBox(Transform xform) { return m_value == null ? BoundingBox.Empty : m_value.GetBoundingBox(xform); }
        public override IGH_GeometricGoo DuplicateGeometry() { return Wrap(m_value == null ? null : (T)m_value.Duplicate()); }
        public override IGH_GeometricGoo Transform(Transform xform)
        {
            GH_GeometryGoo<T> dup = (GH_GeometryGoo<T>)DuplicateGeometry();
            if (dup.m_value != null)
                dup.m_value.Transform(xform);
            return dup;
        }
        /// <summary>
        /// Morph always returns null in this stub, whereas Grasshopper's curve, mesh and brep goo
        /// morph a duplicate of their geometry.
        /// </summary>
        public override IGH_GeometricGoo Morph(SpaceMorph xmorph) { return null; }
        public override bool Write(GH_IWriter writer) { return GH_Convert.WriteGeometry(writer, m_value); }
        public override bool Read(GH_IReader reader) { m_value = GH_Convert.ReadGeometry(reader) as T; return m_value != null; }
    }

    public class GH_Curve : GH_GeometryGoo<Curve>
    {
        public GH_Curve() { }
        public GH_Curve(Curve internal_data) : base(internal_data) { }
        public GH_Curve(GH_Curve other) : base(other) { }
        public override string TypeName { get { return "Curve"; } }
        public override string TypeDescription { get { return "A curve"; } }
        public override string ToString() { return m_value == null ? "Null Curve" : m_value.GetType().Name; }
        protected override GH_GeometryGoo<Curve> Wrap(Curve geometry) { return new GH_Curve(geometry); }
        protected override bool Convert(object source, ref Curve value) { return GH_Convert.ToCurve(source, ref value, GH_Conversion.Both); }
    }

    public class GH_Mesh : GH_GeometryGoo<Mesh>
    {
        public GH_Mesh() { }
        public GH_Mesh(Mesh internal_data) : base(internal_data) { }
        public GH_Mesh(GH_Mesh other) : base(other) { }
        public override string TypeName { get { return "Mesh"; } }
        public override string TypeDescription { get { return "A mesh"; } }
        public override string ToString()
        {
            return m_value == null ? "Null Mesh" : string.Format("Mesh (V:{0} F:{1})", m_value.Vertices.Count, m_value.Faces.Count);
        }
        protected override GH_GeometryGoo<Mesh> Wrap(Mesh geometry) { return new GH_Mesh(geometry); }
        protected override bool Convert(object source, ref Mesh value) { return GH_Convert.ToMesh(source, ref value, GH_Conversion.Both); }
    }

    public class GH_Brep : GH_GeometryGoo<Brep>
    {
        public GH_Brep() { }
        public GH_Brep(Brep internal_data) : base(internal_data) { }
        public GH_Brep(GH_Brep other) : base(other) { }
        public override string TypeName { get { return "Brep"; } }
        public override string TypeDescription { get { return "A brep"; } }
        public override string ToString() { return m_value == null ? "Null Brep" : string.Format("Brep ({0} faces)", m_value.Faces.Count); }
        protected override GH_GeometryGoo<Brep> Wrap(Brep geometry) { return new GH_Brep(geometry); }
        protected override bool Convert(object source, ref Brep value) { return GH_Convert.ToBrep(source, ref value, GH_Conversion.Both); }
    }
}
