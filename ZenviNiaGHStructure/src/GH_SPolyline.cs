/*
 * Wraps structural polylines, line and area attributes, and element types as Grasshopper data.
 * GH_SPolyline caches a PolylineCurve built from the wrapped polyline's vertices. It uses that
 * curve for bounds, viewport wires and curve casts, while validity, text and saved data come from
 * the wrapped object itself. The attribute wrappers only hold an object and give it names.
 * GH_BeamType also saves and restores its enum value by name in a "ReferenceData" chunk.
 */
using System;
using Rhino;
using Rhino.Geometry;
using Rhino.DocObjects;
using Rhino.Display;
using Rhino.Collections;

using Grasshopper;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel;
using ZenviNia.Structure;
using GH_IO.Serialization;

namespace ZenviNia.GH.Structure
{
    class GH_SPolyline : GH_GeometricGoo<StructPolyLine>, IGH_BakeAwareData, IGH_PreviewData
    {
        /// <summary>
        /// Built from Value.Polyline at construction and rebuilt by ClearCaches; it stays null when
        /// there is no wrapped polyline.
        /// </summary>
        internal Rhino.Geometry.Curve mCentLine = null;
        internal GH_SPolyline() : base() { }
        internal GH_SPolyline(StructPolyLine line) : base(line)
        {
            if (Value != null)
            {
                // Vertices are taken in the polyline's own order.
                Rhino.Geometry.Curve crv = new Rhino.Geometry.PolylineCurve(Value.Polyline);
                if (crv != null)
                    mCentLine = crv;
            }
        }
        /// <summary>
        /// Chains to the constructor above, so the copy shares the wrapped polyline but builds its
        /// own curve from it.
        /// </summary>
        internal GH_SPolyline(GH_SPolyline beam) : this(beam.Value) { }

        public override Rhino.Geometry.BoundingBox GetBoundingBox(Rhino.Geometry.Transform xform)
        {
            if (mCentLine != null)
            {
                // The curve is duplicated before transforming so the cached curve is not moved.
                Rhino.Geometry.Curve crv = mCentLine.DuplicateCurve();
                crv.Transform(xform);
                return crv.GetBoundingBox(false);
            }
            // With no cached curve the result is an empty box rather than an exception.
            return Rhino.Geometry.BoundingBox.Empty;
        }
        public override IGH_GeometricGoo Morph(Rhino.Geometry.SpaceMorph xMorph)
        {
            return this;
        }
        public override IGH_GeometricGoo DuplicateGeometry()
        {
            return new GH_SPolyline(this);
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
                if (mCentLine != null)
                    return mCentLine.GetBoundingBox(false);
                return Rhino.Geometry.BoundingBox.Empty;
            }
        }
        public override void ClearCaches()
        {
            // The wrapped polyline is kept; only the cached curve is rebuilt from its vertices.
            mCentLine = Value != null ? new Rhino.Geometry.PolylineCurve(Value.Polyline) : null;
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
            // Grasshopper curve targets are tried before Rhino curve targets; any other target
            // gets its default value and false.
            if (typeof(T).IsAssignableFrom(Grasshopper.Kernel.GH_TypeLib.t_gh_curve))
            {
                object obj = (object)new GH_Curve(mCentLine);
                target = (T)obj;
                return true;
            }
            if (typeof(T).IsAssignableFrom(Grasshopper.Kernel.GH_TypeLib.t_rc_curve))
            {
                // Hands out the cached curve object itself, so changes made by the receiver reach
                // this item's preview and bounds.
                object obj = mCentLine;
                target = (T)obj;
                return true;
            }
            target = default(T);
            return false;
        }
        public override IGH_Goo Duplicate()
        {
            return new GH_SPolyline(this);
        }
        public override bool IsValid
        {
            // Validity depends only on having a wrapped polyline, not on the cached curve.
            get { return Value != null; }
        }
        public override string TypeDescription
        {
            get { return "Structural Polyline"; }
        }
        public override string TypeName
        {
            get { return "StructPolyline"; }
        }
        public bool Read(GH_IReader reader)
        {
            return true;
        }
        public bool Write(GH_IWriter writer)
        {
            // Nothing is written for an item with no wrapped polyline, but the method reports
            // success either way.
            if (IsValid)
            {
                GH_IWriter chunkNodeData = writer.CreateChunk("ReferenceData");
                // Stores the polyline's text form under the "Beam" key of the chunk.
                chunkNodeData.SetString("Beam", Value.ToString());
            }
            return true;
        }

        public bool BakeGeometry(Rhino.RhinoDoc doc, Rhino.DocObjects.ObjectAttributes att, out Guid obj_guid)
        {
            // Baking adds nothing to the document and reports failure with an empty id.
            obj_guid = Guid.Empty;
            return false;
        }
        public Rhino.Geometry.BoundingBox ClippingBox
        {
            get { return Boundingbox; }
        }

        void IGH_PreviewData.DrawViewportWires(GH_PreviewWireArgs args)
        {
            if (mCentLine != null)
                args.Pipeline.DrawCurve(mCentLine, args.Color, args.Thickness);
        }
        public override string ToString()
        {
            // Checks IsValid first, so a missing polyline shows as "Invalid Polyline" instead of
            // dereferencing null.
            if (!IsValid)
                return "Invalid Polyline";
            return Value.ToString();
        }
        void IGH_PreviewData.DrawViewportMeshes(GH_PreviewMeshArgs args)
        {
        }
    }

    /// <summary>
    /// Holds line attributes with no geometry; the parameterless constructor starts from a new
    /// attributes object.
    /// </summary>
    public class GH_LineAtts : GH_Goo<ZenviNia.Structure.Elements.LineAttributes>
    {
        public GH_LineAtts() : base()
        {
            Value = new ZenviNia.Structure.Elements.LineAttributes();
        }
        public GH_LineAtts(GH_LineAtts ba) : base()
        {
            // The copy keeps the same attributes object, so Duplicate gives a second wrapper over
            // shared data.
            Value = ba.Value;
        }
        public GH_LineAtts(ZenviNia.Structure.Elements.LineAttributes ba) : base()
        {
            Value = ba;
        }
        public override string ToString()
        {
            return "MelmeBex Line Atts";
        }
        public override IGH_Goo Duplicate()
        {
            return new GH_LineAtts(this);
        }
        public override bool IsValid
        {
            get { return true; }
        }
        public override string TypeDescription
        {
            get { return "Structural Line Attributes"; }
        }
        public override string TypeName
        {
            get { return "StrLineAtts"; }
        }
    }

    /// <summary>
    /// Follows the same pattern as GH_LineAtts for area attributes; copies share the wrapped
    /// object.
    /// </summary>
    public class GH_AreaAtts : GH_Goo<ZenviNia.Structure.StructArea.StructAreaAtts>
    {
        public GH_AreaAtts() : base()
        {
            Value = new ZenviNia.Structure.StructArea.StructAreaAtts();
        }
        public GH_AreaAtts(GH_AreaAtts ba) : base()
        {
            Value = ba.Value;
        }
        public GH_AreaAtts(ZenviNia.Structure.StructArea.StructAreaAtts ba) : base()
        {
            Value = ba;
        }
        public override string ToString()
        {
            return "MelmeBex Area Atts";
        }
        public override IGH_Goo Duplicate()
        {
            return new GH_AreaAtts(this);
        }
        public override bool IsValid
        {
            get { return true; }
        }
        public override string TypeDescription
        {
            get { return "Structural Area Attributes"; }
        }
        public override string TypeName
        {
            get { return "StrAreaAtts"; }
        }
    }

    /// <summary>
    /// Holds an element type enum; a new item starts as BEAM.
    /// </summary>
    public class GH_BeamType : GH_Goo<ZenviNia.Structure.GSA.ELEMTYPE>
    {
        public GH_BeamType() : base() { Value = ZenviNia.Structure.GSA.ELEMTYPE.BEAM; }
        public GH_BeamType(ZenviNia.Structure.GSA.ELEMTYPE t) : base() { Value = t; }
        public GH_BeamType(GH_BeamType t) : base() { Value = t.Value; }
        public override string ToString()
        {
            return Value.ToString();
        }
        public override IGH_Goo Duplicate()
        {
            return new GH_BeamType(this);
        }
        public override bool IsValid
        {
            get { return true; }
        }
        public override string TypeDescription
        {
            get { return "Structural Beam Type"; }
        }
        public override string TypeName
        {
            get { return "StrBmType"; }
        }
        public override bool Read(GH_IReader reader)
        {
            // A missing chunk leaves the current value, which is BEAM for a new item.
            GH_IReader chunkSegment = reader.FindChunk("ReferenceData");
            if (chunkSegment != null)
                Value = (ZenviNia.Structure.GSA.ELEMTYPE)Enum.Parse(typeof(ZenviNia.Structure.GSA.ELEMTYPE), chunkSegment.GetString("BeamType"));
            return true;
        }
        public override bool Write(GH_IWriter writer)
        {
            GH_IWriter chunkSegment = writer.CreateChunk("ReferenceData");
            // Saved as the enum's name text, which Read above turns back into the value.
            chunkSegment.SetString("BeamType", Value.ToString());
            return true;
        }
    }
}
