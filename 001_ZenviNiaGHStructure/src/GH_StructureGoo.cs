using System;
using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.GSA;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Shared base of the wrappers for model objects that carry an ID (materials, axes, grid
    /// planes and surfaces, areas, material curves, slab properties). A null Value is invalid; the
    /// object casts to its ID as GH_Integer or int. Nothing is persisted: Read returns false.
    /// </summary>
    public abstract class GH_StructItem<T> : GH_Goo<T> where T : class, IStructObj
    {
        protected GH_StructItem() { }
        protected GH_StructItem(T a) : base(a) { }

        public override bool IsValid { get { return Value != null; } }
        public override string ToString() { return Value == null ? "" : Value.ToString(); }

        public override bool CastTo<Q>(ref Q target)
        {
            if (Value != null)
            {
                if (typeof(Q).IsAssignableFrom(GH_TypeLib.t_gh_int))
                {
                    object ptr = new GH_Integer(Value.ID);
                    target = (Q)ptr;
                    return true;
                }
                if (typeof(Q).IsAssignableFrom(GH_TypeLib.t_int32))
                {
                    object ptr = Value.ID;
                    target = (Q)ptr;
                    return true;
                }
            }
            return base.CastTo(ref target);
        }

        public override bool Read(GH_IReader reader) { return false; }
        public override bool Write(GH_IWriter writer) { return true; }
    }

    public class GH_StructMaterial : GH_StructItem<StructMaterial>
    {
        public GH_StructMaterial() { }
        public GH_StructMaterial(StructMaterial m) : base(m) { }
        public GH_StructMaterial(GH_StructMaterial m) : base(m.Value) { }
        public override IGH_Goo Duplicate() { return new GH_StructMaterial(this); }
        public override string TypeDescription { get { return "Structural Material"; } }
        public override string TypeName { get { return "StrMaterial"; } }
    }

    /// <summary>
    /// A fabric material is a material, so it is accepted wherever a GH_StructMaterial is read.
    /// </summary>
    public class GH_StructFabricMaterial : GH_StructMaterial
    {
        public GH_StructFabricMaterial() { }
        public GH_StructFabricMaterial(StructMaterialFabric m) : base(m) { }
        public override IGH_Goo Duplicate() { return new GH_StructFabricMaterial(Value as StructMaterialFabric); }
        public override string TypeDescription { get { return "Structural Fabric Material"; } }
        public override string TypeName { get { return "StrFabricMaterial"; } }
    }

    public class GH_MaterialCurve : GH_StructItem<StructMaterialCurve>
    {
        public GH_MaterialCurve() { }
        public GH_MaterialCurve(StructMaterialCurve c) : base(c) { }
        public override IGH_Goo Duplicate() { return new GH_MaterialCurve(Value); }
        public override string TypeDescription { get { return "Structural Material Curve"; } }
        public override string TypeName { get { return "StrMaterialCurve"; } }
    }

    public class GH_StructAxis : GH_StructItem<IStructAxis>
    {
        public GH_StructAxis() { }
        public GH_StructAxis(IStructAxis a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_StructAxis(Value); }
        public override string TypeDescription { get { return "Structural Axis"; } }
        public override string TypeName { get { return "StrAxis"; } }
    }

    public class GH_StructGridPlane : GH_StructItem<StructGridPlane>
    {
        public GH_StructGridPlane() { }
        public GH_StructGridPlane(StructGridPlane p) : base(p) { }
        public override IGH_Goo Duplicate() { return new GH_StructGridPlane(Value); }
        public override string TypeDescription { get { return "Structural Grid Plane"; } }
        public override string TypeName { get { return "StrGridPlane"; } }
    }

    public class GH_StructGridSurface : GH_StructItem<StructGridSurface>
    {
        public GH_StructGridSurface() { }
        public GH_StructGridSurface(StructGridSurface s) : base(s) { }
        public override IGH_Goo Duplicate() { return new GH_StructGridSurface(Value); }
        public override string TypeDescription { get { return "Structural Grid Surface"; } }
        public override string TypeName { get { return "StrGridSurface"; } }
    }

    public class GH_ConcreteSlabProp : GH_StructItem<GSAConcreteSlabProp>
    {
        public GH_ConcreteSlabProp() { }
        public GH_ConcreteSlabProp(GSAConcreteSlabProp p) : base(p) { }
        public override IGH_Goo Duplicate() { return new GH_ConcreteSlabProp(Value); }
        public override string TypeDescription { get { return "Concrete Slab Property"; } }
        public override string TypeName { get { return "ConcSlabProp"; } }
    }

    /// <summary>
    /// An area of the model; baking draws it through the model's area baking.
    /// </summary>
    public class GH_SArea : GH_StructItem<IStructArea>, IGH_BakeAwareData
    {
        public GH_SArea() { }
        public GH_SArea(IStructArea a) : base(a) { }
        public override IGH_Goo Duplicate() { return new GH_SArea(Value); }
        public override string TypeDescription { get { return "Structural Area"; } }
        public override string TypeName { get { return "StrArea"; } }

        public bool BakeGeometry(RhinoDoc doc, ObjectAttributes att, out Guid obj_guid)
        {
            if (IsValid)
            {
                obj_guid = pelnoVan.bakeArea(doc, Value);
                return true;
            }
            obj_guid = Guid.Empty;
            return false;
        }
    }

    /// <summary>
    /// A 2D property. It is a section-type property wrapper, so it is found among the GH_StructProp
    /// inputs; Value holds the Struct2DProp.
    /// </summary>
    public class GH_Struct2dProp : GH_StructProp
    {
        public GH_Struct2dProp() : base() { }
        public GH_Struct2dProp(Struct2DProp p) : base(p) { }
        public override IGH_Goo Duplicate() { return new GH_Struct2dProp(Value as Struct2DProp); }
        public override string TypeDescription { get { return "Structural 2D Property"; } }
        public override string TypeName { get { return "Str2dProp"; } }
    }

    /// <summary>
    /// A 1D element shown by its curve. The curve is cached when the beam is wrapped; the beam
    /// casts to that curve and to its ID, and bakes through the model's element baking.
    /// </summary>
    public class GH_Beam : GH_GeometricGoo<IStructBeam>, IGH_BakeAwareData, IGH_PreviewData
    {
        internal Curve mCurve = null;
        public GH_Beam() : base() { }
        public GH_Beam(IStructBeam beam) : base(beam)
        {
            if (beam != null)
                mCurve = beam.Curve;
        }
        public GH_Beam(GH_Beam beam) : this(beam.Value) { }

        public override BoundingBox GetBoundingBox(Transform xform)
        {
            if (mCurve == null)
                return BoundingBox.Empty;
            Curve crv = mCurve.DuplicateCurve();
            crv.Transform(xform);
            return crv.GetBoundingBox(false);
        }
        public override BoundingBox Boundingbox { get { return mCurve == null ? BoundingBox.Empty : mCurve.GetBoundingBox(false); } }
        public BoundingBox ClippingBox { get { return Boundingbox; } }
        public override IGH_GeometricGoo DuplicateGeometry() { return new GH_Beam(this); }
        public override IGH_Goo Duplicate() { return new GH_Beam(this); }
        /// <summary>
        /// The beam belongs to the model, so geometry transforms leave it as it is.
        /// </summary>
        public override IGH_GeometricGoo Transform(Transform xform) { return this; }
        public override IGH_GeometricGoo Morph(SpaceMorph xmorph) { return this; }
        public override bool LoadGeometry() { return false; }
        public override bool LoadGeometry(RhinoDoc doc) { return false; }
        public override bool IsGeometryLoaded { get { return true; } }
        public override bool IsReferencedGeometry { get { return false; } }
        public override Guid ReferenceID { get { return Guid.Empty; } set { } }

        public override bool CastFrom(object source) { return false; }
        public override bool CastTo<Q>(ref Q target)
        {
            if (typeof(Q).IsAssignableFrom(GH_TypeLib.t_gh_curve))
            {
                object obj = new GH_Curve(mCurve);
                target = (Q)obj;
                return true;
            }
            if (typeof(Q).IsAssignableFrom(GH_TypeLib.t_rc_curve))
            {
                object obj = mCurve;
                target = (Q)obj;
                return true;
            }
            if (Value != null && typeof(Q).IsAssignableFrom(GH_TypeLib.t_gh_int))
            {
                object obj = new GH_Integer(Value.ID);
                target = (Q)obj;
                return true;
            }
            if (Value != null && typeof(Q).IsAssignableFrom(GH_TypeLib.t_int32))
            {
                object obj = Value.ID;
                target = (Q)obj;
                return true;
            }
            target = default(Q);
            return false;
        }

        public override bool IsValid { get { return Value != null; } }
        public override string TypeDescription { get { return "Structural Beam"; } }
        public override string TypeName { get { return "Beam"; } }
        public override string ToString() { return IsValid ? Value.ToString() : "Invalid Beam"; }
        public override bool Read(GH_IReader reader) { return false; }
        public override bool Write(GH_IWriter writer) { return true; }

        public bool BakeGeometry(RhinoDoc doc, ObjectAttributes att, out Guid obj_guid)
        {
            if (IsValid)
            {
                obj_guid = pelnoVan.bakeElement(doc, Value);
                return true;
            }
            obj_guid = Guid.Empty;
            return false;
        }
        void IGH_PreviewData.DrawViewportWires(GH_PreviewWireArgs args)
        {
            if (mCurve != null)
                args.Pipeline.DrawCurve(mCurve, args.Color, args.Thickness);
        }
        void IGH_PreviewData.DrawViewportMeshes(GH_PreviewMeshArgs args) { }
    }

    /// <summary>
    /// A 2D finite element shown by its face mesh, cached when the element is wrapped. It casts to
    /// that mesh and to its ID, and bakes through the model's element baking.
    /// </summary>
    public class GH_FiniteElem : GH_GeometricGoo<IStructFiniteElement>, IGH_BakeAwareData, IGH_PreviewData
    {
        internal Mesh mFace = null;
        public GH_FiniteElem() : base() { }
        public GH_FiniteElem(IStructFiniteElement elem) : base(elem)
        {
            if (elem != null)
                mFace = elem.Face;
        }
        public GH_FiniteElem(GH_FiniteElem elem) : this(elem.Value) { }

        public override BoundingBox GetBoundingBox(Transform xform)
        {
            if (mFace == null)
                return BoundingBox.Empty;
            Mesh m = mFace.DuplicateMesh();
            m.Transform(xform);
            return m.GetBoundingBox(false);
        }
        public override BoundingBox Boundingbox { get { return mFace == null ? BoundingBox.Empty : mFace.GetBoundingBox(false); } }
        public BoundingBox ClippingBox { get { return Boundingbox; } }
        public override IGH_GeometricGoo DuplicateGeometry() { return new GH_FiniteElem(this); }
        public override IGH_Goo Duplicate() { return new GH_FiniteElem(this); }
        /// <summary>
        /// The element belongs to the model, so geometry transforms leave it as it is.
        /// </summary>
        public override IGH_GeometricGoo Transform(Transform xform) { return this; }
        public override IGH_GeometricGoo Morph(SpaceMorph xmorph) { return this; }
        public override bool LoadGeometry() { return false; }
        public override bool LoadGeometry(RhinoDoc doc) { return false; }
        public override bool IsGeometryLoaded { get { return true; } }
        public override bool IsReferencedGeometry { get { return false; } }
        public override Guid ReferenceID { get { return Guid.Empty; } set { } }

        public override bool CastFrom(object source) { return false; }
        public override bool CastTo<Q>(ref Q target)
        {
            if (typeof(Q).IsAssignableFrom(GH_TypeLib.t_gh_mesh))
            {
                object obj = new GH_Mesh(mFace);
                target = (Q)obj;
                return true;
            }
            if (typeof(Q).IsAssignableFrom(GH_TypeLib.t_rc_mesh))
            {
                object obj = mFace;
                target = (Q)obj;
                return true;
            }
            if (Value != null && typeof(Q).IsAssignableFrom(GH_TypeLib.t_gh_int))
            {
                object obj = new GH_Integer(Value.ID);
                target = (Q)obj;
                return true;
            }
            if (Value != null && typeof(Q).IsAssignableFrom(GH_TypeLib.t_int32))
            {
                object obj = Value.ID;
                target = (Q)obj;
                return true;
            }
            target = default(Q);
            return false;
        }

        public override bool IsValid { get { return Value != null; } }
        public override string TypeDescription { get { return "Structural Finite Element"; } }
        public override string TypeName { get { return "FiniteElem"; } }
        public override string ToString() { return IsValid ? Value.ToString() : "Invalid Element"; }
        public override bool Read(GH_IReader reader) { return false; }
        public override bool Write(GH_IWriter writer) { return true; }

        public bool BakeGeometry(RhinoDoc doc, ObjectAttributes att, out Guid obj_guid)
        {
            if (IsValid)
            {
                obj_guid = pelnoVan.bakeFE(doc, Value);
                return true;
            }
            obj_guid = Guid.Empty;
            return false;
        }
        void IGH_PreviewData.DrawViewportWires(GH_PreviewWireArgs args)
        {
            if (mFace != null)
                args.Pipeline.DrawMeshWires(mFace, args.Color, args.Thickness);
        }
        void IGH_PreviewData.DrawViewportMeshes(GH_PreviewMeshArgs args) { }
    }

    /// <summary>
    /// The finite element under the name the face-load components also test for.
    /// </summary>
    public class GH_SFiniteElement : GH_FiniteElem
    {
        public GH_SFiniteElement() : base() { }
        public GH_SFiniteElement(IStructFiniteElement elem) : base(elem) { }
    }
}
