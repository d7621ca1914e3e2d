/*
 * Turns a section profile into previewable geometry: on construction it builds a face brep, a
 * minimal mesh of that brep and a profile curve, all at the active document's tolerance. These
 * cached shapes then serve bounding boxes, viewport drawing and casts to brep or curve. The
 * wrapper cannot be transformed, morphed, baked or cast into, and its Read and Write store
 * nothing. A static helper recovers a profile either from this wrapper or by parsing any other
 * goo's text.
 */
using System;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Data;
using Rhino;
using Rhino.Geometry;
using Rhino.DocObjects;
using Grasshopper.Kernel;
using ZenviNia.Structure;
using ZenviNia.Structure.Props;
using ZenviNia.Utilities;
using ZenviNia.Ifc;
using GH_IO.Serialization;

namespace ZenviNia.GH.Structure
{
    public class GH_StructProfileShape : GH_GeometricGoo<StructBaseProperties>, IGH_BakeAwareData, IGH_PreviewData
    {
        /// <summary>
        /// The three cached shapes are set only by the value constructor; the default constructor
        /// leaves them null, which gives an unset bounding box and an empty preview.
        /// </summary>
        public Curve mCurve = null;
        public Brep mBrep = null;
        public Mesh mMesh = null;
        public GH_StructProfileShape()
        {
        }
        public GH_StructProfileShape(StructBaseProperties v) : base(v)
        {
            // Fallback tolerance used when no Rhino document is active; otherwise the model's
            // absolute tolerance applies.
            double abstol = 0.0001;
            RhinoDoc ghLib = RhinoDoc.ActiveDoc;
            if (ghLib != null)
                abstol = ghLib.ModelAbsoluteTolerance;
            if (v != null)
            {
                // Both the face and the profile are taken at the MID cardinal point; the trailing
                // true is interpreted by StructBaseProperties.
                mBrep = v.Face(abstol, IfcCardinalPointReference.MID, true);
                if (mBrep != null)
                    mMesh = Mesh.CreateFromBrep(mBrep, MeshingParameters.Minimal)[0];
                mCurve = v.Profile(abstol, IfcCardinalPointReference.MID, true);
            }
        }
        /// <summary>
        /// Copying rebuilds every shape from Value instead of duplicating the cached ones, so the
        /// copy uses the tolerance of the document active at copy time.
        /// </summary>
        public GH_StructProfileShape(GH_StructProfileShape v) : this(v.Value)
        {
        }
        public override BoundingBox GetBoundingBox(Transform xform)
        {
            // The brep takes priority and the curve is used only when no brep was built. An
            // invalid transform returns the untransformed rough box; otherwise a duplicate is
            // transformed, leaving the cached shape untouched, and its box is computed accurately.
            if (mBrep != null)
            {
                if (!xform.IsValid)
                    return mBrep.GetBoundingBox(false);
                Brep b = mBrep.DuplicateBrep();
                b.Transform(xform);
                return b.GetBoundingBox(true);
            }
            if (mCurve != null)
            {
                if (!xform.IsValid)
                    return mCurve.GetBoundingBox(false);
                Curve c = mCurve.DuplicateCurve();
                c.Transform(xform);
                return c.GetBoundingBox(true);
            }
            return BoundingBox.Unset;
        }

        public override IGH_GeometricGoo DuplicateGeometry()
        {
            return new GH_StructProfileShape(this);
        }

        public override IGH_GeometricGoo Transform(Transform xform)
        {
            return null;
        }

        public override IGH_GeometricGoo Morph(SpaceMorph xMorph)
        {
            return null;
        }

        public override bool LoadGeometry()
        {
            return false;
        }

        public override bool LoadGeometry(RhinoDoc doc)
        {
            return false;
        }
        public BoundingBox CalculateBoundingBox()
        {
            return Boundingbox;
        }
        public override BoundingBox Boundingbox
        {
            // Identity is a valid transform, so this always takes the duplicate-and-transform path
            // and yields an accurate box.
            get { return GetBoundingBox(Rhino.Geometry.Transform.Identity); }
        }

        public override bool IsGeometryLoaded
        {
            get { return true; }
        }

        public override bool IsReferencedGeometry
        {
            get { return false; }
        }

        public override Guid ReferenceID
        {
            get { return Guid.Empty; }
            set { }
        }

        /// <summary>
        /// Every incoming conversion is refused, so this goo is only ever made through its
        /// constructors.
        /// </summary>
        public override bool CastFrom(object source)
        {
            return false;
        }

        /// <summary>
        /// Overrides GH_Goo.CastTo, so calls made through the base type reach it. The brep is tried
        /// before the curve, and each result is a duplicate.
        /// </summary>
        public override bool CastTo<Q>(ref Q target)
        {
            if (mBrep != null)
            {
                // A broad request such as IGH_GeometricGoo also matches this test and receives a
                // GH_Brep.
                if (typeof(Q).IsAssignableFrom(typeof(GH_Brep)))
                {
                    object ptr = new GH_Brep(mBrep.DuplicateBrep());
                    target = (Q)ptr;
                    return true;
                }
                else if (typeof(Q).IsAssignableFrom(typeof(Brep)))
                {
                    object ptr = mBrep.DuplicateBrep();
                    target = (Q)ptr;
                    return true;
                }
            }
            if (mCurve != null)
            {
                if (typeof(Q).IsAssignableFrom(typeof(GH_Curve)))
                {
                    object ptr = new GH_Curve(mCurve.DuplicateCurve());
                    target = (Q)ptr;
                    return true;
                }
                else if (typeof(Q).IsAssignableFrom(typeof(Curve)))
                {
                    object ptr = mCurve.DuplicateCurve();
                    target = (Q)ptr;
                    return true;
                }
            }
            // Requests matched by neither shape, or made when the needed shape was never built,
            // fall to GH_Goo's default handling.
            return base.CastTo(ref target);
        }

        public override IGH_Goo Duplicate()
        {
            return new GH_StructProfileShape(this);
        }

        public override bool IsValid
        {
            get
            {
                return true;
            }
        }

        public override string TypeDescription
        {
            // Both labels call Value.ToString, so they throw on a default-built wrapper whose
            // Value is null.
            get { return "GH_StructProfile" + Value.ToString(); }
        }

        public override string TypeName
        {
            get { return "GH_StructProfile" + Value.ToString(); }
        }
        public override bool Read(GH_IReader reader)
        {
            // Reports success without reading anything, and Write likewise stores nothing.
            return true;
        }

        public override bool Write(GH_IWriter writer)
        {
            return true;
        }

        public virtual bool BakeGeometry(RhinoDoc doc, ObjectAttributes att, out Guid obj_guid)
        {
            // Baking is declined: no object is added and the returned id is Guid.Empty.
            obj_guid = Guid.Empty;
            return false;
        }

        public override string ToString()
        {
            if (Value != null)
                return Value.ToString();
            return "";
        }


        BoundingBox IGH_PreviewData.ClippingBox
        {
            // Clipping uses the same brep-then-curve box as Boundingbox.
            get { return Boundingbox; }
        }

        void IGH_PreviewData.DrawViewportMeshes(GH_PreviewMeshArgs args)
        {
            // Shaded preview needs the mesh, so a profile with only a curve shows just its wires.
            if (mMesh != null)
            {
                args.Pipeline.DrawMeshShaded(mMesh, args.Material);
            }
        }

        void IGH_PreviewData.DrawViewportWires(GH_PreviewWireArgs args)
        {
            // Brep edges are drawn in preference to the curve; the curve appears only when no brep
            // exists.
            if (mBrep != null)
            {
                args.Pipeline.DrawBrepWires(mBrep, args.Color);
            }
            else if (mCurve != null)
            {
                args.Pipeline.DrawCurve(mCurve, args.Color);
            }
        }

        /// <summary>
        /// Returns the wrapped profile directly for this wrapper; any other goo has its display
        /// text passed to StructBaseProperties.Parse. A null goo throws at the ToString call.
        /// </summary>
        public static StructBaseProperties convert(IGH_Goo goo)
        {
            GH_StructProfileShape ghsso = goo as GH_StructProfileShape;
            if (ghsso != null)
                return ghsso.Value;
            return StructBaseProperties.Parse(goo.ToString());
        }
    }
}
