/*
 * Wraps model objects for Grasshopper in two families. Items that carry an ID (materials, material
 * curves, axes, grid planes and surfaces, slab properties, areas) derive from GH_StructItem and
 * cast to that ID. Elements derive from GH_StructElementGoo, which also keeps the element's curve
 * or face mesh, taken when it is wrapped, for previews, bounding boxes and casting to curve or
 * mesh goo. Neither family restores anything from a saved definition. Areas, beams and finite
 * elements are baked through pelnoVan's bake methods, and the returned Guid is handed back to
 * Grasshopper.
 */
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
        /// <summary>
        /// Value is left unset, so the wrapper stays invalid until an object is given.
        /// </summary>
        protected GH_StructItem() { }
        protected GH_StructItem(T a) : base(a) { }

        public override bool IsValid { get { return Value != null; } }
        public override string ToString() { return Value == null ? "" : Value.ToString(); }

        /// <summary>
        /// An integer target receives the object's ID: a material with ID 3 gives GH_Integer 3 or
        /// the int 3. The test asks whether Q accepts a GH_Integer, so a target typed as any base
        /// of GH_Integer also receives the ID.
        /// </summary>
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
                // int is tried second. With a null Value both tests are skipped and the GH_Goo
                // base rules decide the cast.
                if (typeof(Q).IsAssignableFrom(GH_TypeLib.t_int32))
                {
                    object ptr = Value.ID;
                    target = (Q)ptr;
                    return true;
                }
            }
            return base.CastTo(ref target);
        }

        /// <summary>
        /// Read always fails, so a saved definition cannot restore the object. Write reports
        /// success while storing nothing, so saving the definition still goes ahead.
        /// </summary>
        public override bool Read(GH_IReader reader) { return false; }
        public override bool Write(GH_IWriter writer) { return true; }
    }

    public class GH_StructMaterial : GH_StructItem<StructMaterial>
    {
        public GH_StructMaterial() { }
        public GH_StructMaterial(StructMaterial m) : base(m) { }
        /// <summary>
        /// Duplicate goes through this constructor; the copy wraps the same material object rather
        /// than a cloned one.
        /// </summary>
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
        /// <summary>
        /// Only a StructMaterialFabric can be given here, though Value is typed as StructMaterial.
        /// </summary>
        public GH_StructFabricMaterial(StructMaterialFabric m) : base(m) { }
        /// <summary>
        /// Value is cast back with as, so if a plain StructMaterial was assigned, the copy holds
        /// null and is invalid.
        /// </summary>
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

    /// <summary>
    /// Any IStructAxis implementation can be wrapped, whatever kind of axis it is.
    /// </summary>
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

        /// <summary>
        /// An invalid area bakes nothing: obj_guid is set to Guid.Empty and false is returned.
        /// </summary>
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
        /// <summary>
        /// Value is stored through GH_StructProp, so reading it as a 2D property needs the cast
        /// seen in Duplicate.
        /// </summary>
        public GH_Struct2dProp() : base() { }
        public GH_Struct2dProp(Struct2DProp p) : base(p) { }
        /// <summary>
        /// The as cast gives null, and so an invalid copy, when the held property is not a
        /// Struct2DProp.
        /// </summary>
        public override IGH_Goo Duplicate() { return new GH_Struct2dProp(Value as Struct2DProp); }
        public override string TypeDescription { get { return "Structural 2D Property"; } }
        public override string TypeName { get { return "Str2dProp"; } }
    }

    /// <summary>
    /// A model element shown by its geometry, cached when the element is wrapped. It casts to that
    /// geometry and to its ID, bakes through the model's element baking, and as it belongs to the
    /// model, geometry transforms leave it as it is.
    /// </summary>
    public abstract class GH_StructElementGoo<T, G> : GH_GeometricGoo<T>, IGH_BakeAwareData, IGH_PreviewData
        where T : class, IStructElement
        where G : GeometryBase
    {
        /// <summary>
        /// Taken from the element when the wrapper is made. The default constructor leaves it null,
        /// which gives empty bounding boxes and skips wire drawing.
        /// </summary>
        internal G mGeometry = null;
        public GH_StructElementGoo() : base() { }
        public GH_StructElementGoo(T element, G geometry) : base(element)
        {
            mGeometry = geometry;
        }

        /// <summary>The geometry wrapped in its own goo.</summary>
        protected abstract IGH_Goo GeometryGoo();
        protected abstract Guid Bake(RhinoDoc doc);
        protected abstract void DrawWires(GH_PreviewWireArgs args);

        /// <summary>
        /// Works on a duplicate so the transform never moves the cached geometry: a curve 1 m long
        /// under a scale of 2 gives a box 2 m long while mGeometry stays 1 m.
        /// </summary>
        public override BoundingBox GetBoundingBox(Transform xform)
        {
            if (mGeometry == null)
                return BoundingBox.Empty;
            GeometryBase g = mGeometry.Duplicate();
            g.Transform(xform);
            return g.GetBoundingBox(false);
        }
        /// <summary>
        /// GetBoundingBox(false) asks Rhino for the quick box, which may be looser than the exact
        /// one.
        /// </summary>
        public override BoundingBox Boundingbox { get { return mGeometry == null ? BoundingBox.Empty : mGeometry.GetBoundingBox(false); } }
        public BoundingBox ClippingBox { get { return Boundingbox; } }
        public override IGH_GeometricGoo DuplicateGeometry() { return (IGH_GeometricGoo)Duplicate(); }
        public override IGH_GeometricGoo Transform(Transform xform) { return this; }
        public override IGH_GeometricGoo Morph(SpaceMorph xmorph) { return this; }
        /// <summary>
        /// The geometry is always held in memory and never referenced from the document, so loading
        /// has nothing to do and ReferenceID stays empty, ignoring any value set.
        /// </summary>
        public override bool LoadGeometry() { return false; }
        public override bool LoadGeometry(RhinoDoc doc) { return false; }
        public override bool IsGeometryLoaded { get { return true; } }
        public override bool IsReferencedGeometry { get { return false; } }
        public override Guid ReferenceID { get { return Guid.Empty; } set { } }

        /// <summary>
        /// Nothing converts into an element wrapper; these wrappers are only built from model
        /// elements through their constructors.
        /// </summary>
        public override bool CastFrom(object source) { return false; }
        /// <summary>
        /// The order of tests matters: geometry goo first, then raw geometry, then the ID. A
        /// GH_Curve target gets a new GH_Curve around the beam's curve, and a target typed as
        /// IGH_Goo or object also takes this first branch and gets the geometry goo. GeometryGoo is
        /// built on every call, even when an integer is wanted.
        /// </summary>
        public override bool CastTo<Q>(ref Q target)
        {
            IGH_Goo goo = GeometryGoo();
            if (typeof(Q).IsAssignableFrom(goo.GetType()))
            {
                target = (Q)(object)goo;
                return true;
            }
            if (typeof(Q).IsAssignableFrom(typeof(G)))
            {
                target = (Q)(object)mGeometry;
                return true;
            }
            // An ID is only given for a non-null Value. Otherwise the cast ends below, with no
            // fallback to GH_Goo's own casting as in GH_StructItem.
            if (Value != null && typeof(Q).IsAssignableFrom(GH_TypeLib.t_gh_int))
            {
                target = (Q)(object)new GH_Integer(Value.ID);
                return true;
            }
            if (Value != null && typeof(Q).IsAssignableFrom(GH_TypeLib.t_int32))
            {
                target = (Q)(object)Value.ID;
                return true;
            }
            target = default(Q);
            return false;
        }

        public override bool IsValid { get { return Value != null; } }
        public override string ToString() { return IsValid ? Value.ToString() : "Invalid " + TypeName; }
        public override bool Read(GH_IReader reader) { return false; }
        public override bool Write(GH_IWriter writer) { return true; }

        /// <summary>
        /// Bake is only reached for a valid wrapper; otherwise obj_guid is Guid.Empty and false is
        /// returned.
        /// </summary>
        public bool BakeGeometry(RhinoDoc doc, ObjectAttributes att, out Guid obj_guid)
        {
            obj_guid = IsValid ? Bake(doc) : Guid.Empty;
            return IsValid;
        }
        /// <summary>
        /// Wires are skipped without geometry. DrawViewportMeshes draws nothing, so elements are
        /// previewed by wires or mesh edges only.
        /// </summary>
        void IGH_PreviewData.DrawViewportWires(GH_PreviewWireArgs args)
        {
            if (mGeometry != null)
                DrawWires(args);
        }
        void IGH_PreviewData.DrawViewportMeshes(GH_PreviewMeshArgs args) { }
    }

    /// <summary>
    /// A 1D element shown by its curve.
    /// </summary>
    public class GH_Beam : GH_StructElementGoo<IStructBeam, Curve>
    {
        public GH_Beam() : base() { }
        /// <summary>
        /// A null beam gives null geometry and an invalid wrapper rather than an exception.
        /// </summary>
        public GH_Beam(IStructBeam beam) : base(beam, beam == null ? null : beam.Curve) { }
        /// <summary>
        /// Duplicate rebuilds the wrapper from the beam, so the copy reads beam.Curve again instead
        /// of copying mGeometry.
        /// </summary>
        public GH_Beam(GH_Beam beam) : this(beam.Value) { }

        public override IGH_Goo Duplicate() { return new GH_Beam(this); }
        public override string TypeDescription { get { return "Structural Beam"; } }
        public override string TypeName { get { return "Beam"; } }
        /// <summary>
        /// A new GH_Curve is built around the cached curve on each call.
        /// </summary>
        protected override IGH_Goo GeometryGoo() { return new GH_Curve(mGeometry); }
        protected override Guid Bake(RhinoDoc doc) { return pelnoVan.bakeElement(doc, Value); }
        protected override void DrawWires(GH_PreviewWireArgs args) { args.Pipeline.DrawCurve(mGeometry, args.Color, args.Thickness); }
    }

    /// <summary>
    /// A 2D finite element shown by its face mesh.
    /// </summary>
    public class GH_FiniteElem : GH_StructElementGoo<IStructFiniteElement, Mesh>
    {
        public GH_FiniteElem() : base() { }
        /// <summary>
        /// The element's Face supplies the mesh that is previewed and cast to; a null element
        /// leaves it null.
        /// </summary>
        public GH_FiniteElem(IStructFiniteElement elem) : base(elem, elem == null ? null : elem.Face) { }
        /// <summary>
        /// As with GH_Beam, a copy reads Face from the element again.
        /// </summary>
        public GH_FiniteElem(GH_FiniteElem elem) : this(elem.Value) { }

        public override IGH_Goo Duplicate() { return new GH_FiniteElem(this); }
        public override string TypeDescription { get { return "Structural Finite Element"; } }
        public override string TypeName { get { return "FiniteElem"; } }
        protected override IGH_Goo GeometryGoo() { return new GH_Mesh(mGeometry); }
        protected override Guid Bake(RhinoDoc doc) { return pelnoVan.bakeFE(doc, Value); }
        /// <summary>
        /// Only the mesh edges are drawn, which matches the empty mesh preview.
        /// </summary>
        protected override void DrawWires(GH_PreviewWireArgs args) { args.Pipeline.DrawMeshWires(mGeometry, args.Color, args.Thickness); }
    }

    /// <summary>
    /// The finite element under the name the face-load components also test for.
    /// </summary>
    public class GH_SFiniteElement : GH_FiniteElem
    {
        /// <summary>
        /// Adds no behaviour of its own; an instance also passes any test for GH_FiniteElem.
        /// </summary>
        public GH_SFiniteElement() : base() { }
        public GH_SFiniteElement(IStructFiniteElement elem) : base(elem) { }
    }
}
