/*
 * Wraps a structural line as Grasshopper geometry, keeping the curve that the line's centre line
 * gives at construction. That curve drives bounds, viewport wires and curve casts. Validity, saved
 * text, baking and the display string all use the wrapped line. ClearCaches takes the curve again
 * from the line, so a changed centre line shows up only after it runs.
 */
using System;
using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;

using Grasshopper;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel;
using ZenviNia.Structure;
using GH_IO.Serialization;

namespace ZenviNia.GH.Structure
{
    class GH_StructLine : GH_GeometricGoo<ZenviNia.Structure.IStructLine>, IGH_BakeAwareData, IGH_PreviewData
    {
        /// <summary>
        /// Holds whatever Value.CentLine returned; it is null when there is no line or the line
        /// returned null.
        /// </summary>
        internal Rhino.Geometry.Curve mCurve = null;
        internal GH_StructLine() : base() { }
        internal GH_StructLine(ZenviNia.Structure.IStructLine line) : base(line)
        {
            if (Value != null)
            {
                Rhino.Geometry.Curve crv = Value.CentLine;
                if (crv != null)
                    mCurve = crv;
            }
        }
        /// <summary>
        /// Chains to the constructor above, so the copy shares the line and takes its curve from
        /// the line again rather than from beam.mCurve.
        /// </summary>
        internal GH_StructLine(GH_StructLine beam) : this(beam.Value) { }

        public override Rhino.Geometry.BoundingBox GetBoundingBox(Rhino.Geometry.Transform xform)
        {
            if (mCurve != null)
            {
                // The curve is duplicated so the transform does not move the cached curve.
                Rhino.Geometry.Curve crv = mCurve.DuplicateCurve();
                crv.Transform(xform);
                return crv.GetBoundingBox(false);
            }
            return Rhino.Geometry.BoundingBox.Empty;
        }
        public override IGH_GeometricGoo Morph(Rhino.Geometry.SpaceMorph xMorph)
        {
            return this;
        }
        public override IGH_GeometricGoo DuplicateGeometry()
        {
            return new GH_StructLine(this);
        }
        public Rhino.Geometry.BoundingBox CalculateBoundingBox()
        {
            return Boundingbox;
        }
        public override IGH_GeometricGoo Transform(Rhino.Geometry.Transform xform)
        {
            return this;
        }
        public override bool LoadGeometry()
        {
            return false;
        }
        public override bool LoadGeometry(Rhino.RhinoDoc doc)
        {
            return false;
        }
        public override Rhino.Geometry.BoundingBox Boundingbox
        {
            get
            {
                if (mCurve != null)
                    return mCurve.GetBoundingBox(false);
                return Rhino.Geometry.BoundingBox.Empty;
            }
        }
        public override void ClearCaches()
        {
            // The wrapped line is kept; only the cached curve is taken again from its centre line.
            mCurve = Value != null ? Value.CentLine : null;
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
            get { return System.Guid.Empty; }
            set { }
        }
        public override bool CastFrom(object source)
        {
            GH_Curve crv = new GH_Curve();
            GH_Convert.ToGHCurve(source, GH_Conversion.Both, ref crv);
            return false;
        }
        public override bool CastTo<T>(ref T target)
        {
            // Grasshopper curve targets are tried first, then Rhino curve targets; any other
            // target gets its default value and false.
            if (typeof(T).IsAssignableFrom(Grasshopper.Kernel.GH_TypeLib.t_gh_curve))
            {
                object obj = (object)new GH_Curve(mCurve);
                target = (T)obj;
                return true;
            }
            if (typeof(T).IsAssignableFrom(Grasshopper.Kernel.GH_TypeLib.t_rc_curve))
            {
                // Returns the cached curve object itself, not a copy.
                object obj = mCurve;
                target = (T)obj;
                return true;
            }
            target = default(T);
            return false;
        }
        public override IGH_Goo Duplicate()
        {
            return new GH_StructLine(this);
        }
        public override bool IsValid
        {
            get { return Value != null; }
        }
        public override string TypeDescription
        {
            get { return "Structural Line"; }
        }
        public override string TypeName
        {
            get { return "StructLine"; }
        }
        public bool Read(GH_IReader reader)
        {
            return true;
        }
        public bool Write(GH_IWriter writer)
        {
            // An invalid item writes nothing but still reports success.
            if (IsValid)
            {
                GH_IWriter chunkNodeData = writer.CreateChunk("ReferenceData");
                // The line's text form is stored under "Beam".
                chunkNodeData.SetString("Beam", Value.ToString());
            }
            return true;
        }

        public bool BakeGeometry(Rhino.RhinoDoc doc, Rhino.DocObjects.ObjectAttributes att, out Guid obj_guid)
        {
            // Baking is passed to pelnoVan.bakeLine with the wrapped line; only a valid item gets
            // there, and the id it returns is handed back.
            if (IsValid)
            {
                obj_guid = pelnoVan.bakeLine(doc, Value);
                return true;
            }
            // Without a line, an empty id and false are returned.
            obj_guid = Guid.Empty;
            return false;
        }
        public Rhino.Geometry.BoundingBox ClippingBox
        {
            get { return Boundingbox; }
        }

        void IGH_PreviewData.DrawViewportWires(GH_PreviewWireArgs args)
        {
            if( mCurve != null)
                args.Pipeline.DrawCurve(mCurve, args.Color, args.Thickness);
        }
        public override string ToString()
        {
            // A missing line shows as "Invalid Beam".
            if (!IsValid)
                return "Invalid Beam";
            return Value.ToString();
        }
        void IGH_PreviewData.DrawViewportMeshes(GH_PreviewMeshArgs args)
        {
        }
    }
}
