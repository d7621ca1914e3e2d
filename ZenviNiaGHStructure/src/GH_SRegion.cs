/*
 * Wraps structural regions and area types as Grasshopper data. GH_SRegion keeps the region
 * together with an optional Brep field. Bounds, viewport wires and Brep casts read only that
 * field, while validity and text come from the region. With the field null, bounds are empty and
 * nothing is drawn. GH_AreaType holds an area type enum and saves and restores it by name in a
 * "ReferenceData" chunk.
 */
using System;
using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;
using Rhino.Display;
using Rhino.Collections;

using Grasshopper;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel;
using ZenviNia.Structure;
using GH_IO.Serialization;


namespace ZenviNia.GH.Structure
{
    class GH_SRegion : GH_GeometricGoo<IStructRegion>, IGH_BakeAwareData, IGH_PreviewData
    {
        /// <summary>
        /// Brep used for bounds, wires and casts; the constructors here leave it null.
        /// </summary>
        internal Rhino.Geometry.Brep mCentLine = null;
        internal GH_SRegion() : base() { }
        /// <summary>
        /// The region is kept as given; no geometry is derived from it.
        /// </summary>
        internal GH_SRegion(IStructRegion region) : base(region) { }

        public override Rhino.Geometry.BoundingBox GetBoundingBox(Rhino.Geometry.Transform xform)
        {
            if (mCentLine != null)
            {
                // A duplicate is transformed so the stored Brep keeps its position.
                Rhino.Geometry.Brep crv = mCentLine.DuplicateBrep();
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
            // The new item wraps the same region but starts with a null Brep field, since only the
            // region is passed on.
            return new GH_SRegion(Value);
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
            // The wrapped region is kept, so the item stays valid; there is no cache to rebuild.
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
            return false;
        }
        public override bool CastTo<T>(ref T target)
        {
            // Brep targets receive the stored field as it is, which may be null; the GH_Brep check
            // comes before the Rhino Brep check.
            if (typeof(T).IsAssignableFrom(Grasshopper.Kernel.GH_TypeLib.t_gh_brep))
            {
                object obj = (object)new GH_Brep(mCentLine);
                target = (T)obj;
                return true;
            }
            if (typeof(T).IsAssignableFrom(Grasshopper.Kernel.GH_TypeLib.t_rc_brep))
            {
                object obj = mCentLine;
                target = (T)obj;
                return true;
            }
            target = default(T);
            return false;
        }
        public override IGH_Goo Duplicate()
        {
            // As in DuplicateGeometry, the Brep field is not carried over to the copy.
            return new GH_SRegion(Value);
        }
        public override bool IsValid
        {
            // Validity depends only on having a region, not on the Brep field.
            get { return Value != null; }
        }
        public override string TypeDescription
        {
            get { return "Structural Area"; }
        }
        public override string TypeName
        {
            get { return "StructArea"; }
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

        void IGH_PreviewData.DrawViewportMeshes(GH_PreviewMeshArgs args)
        {
        }
        void IGH_PreviewData.DrawViewportWires(GH_PreviewWireArgs args)
        {
            // Nothing is drawn while the Brep field is null.
            if (mCentLine != null)
                args.Pipeline.DrawBrepWires(mCentLine, args.Color, args.Thickness);
        }
        public override string ToString()
        {
            // A missing region shows as "Invalid Area" instead of causing a null dereference.
            if (!IsValid)
                return "Invalid Area";
            return Value.ToString();
        }
    }

    public class GH_AreaType : GH_Goo<ZenviNia.Structure.GSA.AREATYPE>
    {
        /// <summary>
        /// A new item starts as SLAB; the other constructors pass their value to the base.
        /// </summary>
        public GH_AreaType() : base() { Value = ZenviNia.Structure.GSA.AREATYPE.SLAB; }
        public GH_AreaType(ZenviNia.Structure.GSA.AREATYPE t) : base(t) { }
        public GH_AreaType(GH_AreaType t) : base(t.Value) { }
        public override string ToString()
        {
            return Value.ToString();
        }

        public override IGH_Goo Duplicate()
        {
            return new GH_AreaType(this);
        }

        public override bool IsValid
        {
            get { return true; }
        }

        public override string TypeDescription
        {
            get { return "Structural Area Type"; }
        }

        public override string TypeName
        {
            get { return "StrArType"; }
        }
        public override bool Read(GH_IReader reader)
        {
            // A missing chunk leaves the current value. A present one is parsed from the name
            // Write stored, and the parse throws if the text is not an enum name.
            GH_IReader chunkSegment = reader.FindChunk("ReferenceData");
            if (chunkSegment != null)
                Value = (ZenviNia.Structure.GSA.AREATYPE)Enum.Parse(typeof(ZenviNia.Structure.GSA.AREATYPE), chunkSegment.GetString("AreaType"));
            return true;
        }
        public override bool Write(GH_IWriter writer)
        {
            GH_IWriter chunkSegment = writer.CreateChunk("ReferenceData");
            // Saved as the enum's name, for example SLAB as "SLAB".
            chunkSegment.SetString("AreaType", Value.ToString());
            return true;
        }
    }
}
