// Stand-in for the Grasshopper host: the goo base types (data wrappers that flow through parameters),
// the geometric goo base and the preview and bake interfaces that goo may implement.
using System;
using System.Drawing;
using GH_IO.Serialization;
using Rhino;
using Rhino.Display;
using Rhino.DocObjects;
using Rhino.Geometry;
using Grasshopper.Kernel.Types;

namespace Grasshopper.Kernel.Types
{
    /// <summary>Any value that can travel through a parameter.</summary>
    public interface IGH_Goo : GH_ISerializable
    {
        bool IsValid { get; }
        string TypeName { get; }
        string TypeDescription { get; }
        IGH_Goo Duplicate();
        bool CastFrom(object source);
        bool CastTo<T>(out T target);
        object ScriptVariable();
        string ToString();
    }

    /// <summary>Goo that holds geometry.</summary>
    public interface IGH_GeometricGoo : IGH_Goo
    {
        BoundingBox Boundingbox { get; }
        Guid ReferenceID { get; set; }
        bool IsReferencedGeometry { get; }
        bool IsGeometryLoaded { get; }
        BoundingBox GetBoundingBox(Transform xform);
        IGH_GeometricGoo DuplicateGeometry();
        IGH_GeometricGoo Transform(Transform xform);
        IGH_GeometricGoo Morph(SpaceMorph xmorph);
        bool LoadGeometry();
        bool LoadGeometry(RhinoDoc doc);
        void ClearCaches();
    }

    /// <summary>Base of all goo: holds one value of type T.</summary>
    public abstract class GH_Goo<T> : IGH_Goo
    {
        protected T m_value;

        protected GH_Goo() { }
        protected GH_Goo(T internal_data) { m_value = internal_data; }
        protected GH_Goo(GH_Goo<T> other) { if (other != null) m_value = other.m_value; }

        public virtual T Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        public abstract bool IsValid { get; }
        public abstract string TypeName { get; }
        public abstract string TypeDescription { get; }
        public abstract IGH_Goo Duplicate();
        public abstract override string ToString();

        /// <summary>Takes the value from a T, or from goo holding a T; other types are refused.</summary>
        public virtual bool CastFrom(object source)
        {
            if (source is IGH_Goo && !(source is T))
                source = ((IGH_Goo)source).ScriptVariable();
            if (source is T)
            {
                m_value = (T)source;
                return true;
            }
            return false;
        }

        /// <summary>Gives the value when it is a Q; other targets are refused.</summary>
        public virtual bool CastTo<Q>(ref Q target)
        {
            object v = m_value;
            if (v is Q)
            {
                target = (Q)v;
                return true;
            }
            return false;
        }

        bool IGH_Goo.CastTo<Q>(out Q target)
        {
            target = default(Q);
            return CastTo<Q>(ref target);
        }

        public virtual object ScriptVariable() { return m_value; }
        public virtual bool Write(GH_IWriter writer) { return true; }
        public virtual bool Read(GH_IReader reader) { return true; }
    }

    /// <summary>Base of goo that holds geometry.</summary>
    public abstract class GH_GeometricGoo<T> : GH_Goo<T>, IGH_GeometricGoo
    {
        protected GH_GeometricGoo() { }
        protected GH_GeometricGoo(T internal_data) : base(internal_data) { }
        protected GH_GeometricGoo(GH_GeometricGoo<T> other) : base(other) { }

        public abstract BoundingBox Boundingbox { get; }
        public abstract BoundingBox GetBoundingBox(Transform xform);
        public abstract IGH_GeometricGoo DuplicateGeometry();
        public abstract IGH_GeometricGoo Transform(Transform xform);
        public abstract IGH_GeometricGoo Morph(SpaceMorph xmorph);

        public override IGH_Goo Duplicate() { return DuplicateGeometry(); }
        public virtual Guid ReferenceID { get; set; }
        public virtual bool IsReferencedGeometry { get { return ReferenceID != Guid.Empty; } }
        public virtual bool IsGeometryLoaded { get { return m_value != null; } }
        public virtual bool LoadGeometry() { return LoadGeometry(RhinoDoc.ActiveDoc); }
        public virtual bool LoadGeometry(RhinoDoc doc) { return IsGeometryLoaded; }
        public virtual void ClearCaches() { }
    }
}

namespace Grasshopper.Kernel
{
    /// <summary>Goo that draws itself in the viewport preview.</summary>
    public interface IGH_PreviewData
    {
        BoundingBox ClippingBox { get; }
        void DrawViewportWires(GH_PreviewWireArgs args);
        void DrawViewportMeshes(GH_PreviewMeshArgs args);
    }

    /// <summary>Goo that adds itself to a Rhino document when baked.</summary>
    public interface IGH_BakeAwareData
    {
        bool BakeGeometry(RhinoDoc doc, ObjectAttributes att, out Guid obj_guid);
    }

    /// <summary>Objects that keep a state string (saved and restored by the host).</summary>
    public interface IGH_StateAwareObject
    {
        string SaveState();
        void LoadState(string state);
    }

    /// <summary>Arguments for drawing preview wires.</summary>
    public class GH_PreviewWireArgs
    {
        public GH_PreviewWireArgs(DisplayPipeline pipeline, Color color, int thickness)
        {
            Pipeline = pipeline;
            Color = color;
            Thickness = thickness;
        }
        public DisplayPipeline Pipeline { get; }
        public Color Color { get; }
        public int Thickness { get; }
    }

    /// <summary>Arguments for drawing preview meshes.</summary>
    public class GH_PreviewMeshArgs
    {
        public GH_PreviewMeshArgs(DisplayPipeline pipeline, DisplayMaterial material)
        {
            Pipeline = pipeline;
            Material = material;
        }
        public DisplayPipeline Pipeline { get; }
        public DisplayMaterial Material { get; }
    }
}
