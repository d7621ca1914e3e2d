/*
 * Wraps a structural node list as Grasshopper geometry. The constructor that takes a list turns
 * the node positions into a polyline, which is then used for bounds, preview, curve casts and
 * baking. It also joins the node IDs into the display text. Both cached fields are filled once at
 * construction and read by the other members; they are not rebuilt from the wrapped list later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rhino;

using Grasshopper;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel;
using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
    class GH_NodeList : GH_GeometricGoo<ZenviNia.Structure.Elements.StructMember2d.NodeList>, IGH_PreviewData
    {
        /// <summary>
        /// Vertices follow the list's node order; the field stays null when the parameterless
        /// constructor is used.
        /// </summary>
        internal Rhino.Geometry.Polyline mPolyline = null;
        /// <summary>
        /// Space-separated node IDs returned by ToString.
        /// </summary>
        internal string mString = "";

        public GH_NodeList() : base() { }
        /// <summary>
        /// The copy reuses the same list, polyline and string references rather than new copies, so
        /// a later edit to the polyline shows in both items.
        /// </summary>
        internal GH_NodeList(GH_NodeList list) : base(list.Value) { mPolyline = list.mPolyline; mString = list.mString; }
        internal GH_NodeList(ZenviNia.Structure.Elements.StructMember2d.NodeList list) : base(list)
        {
            mPolyline = new Rhino.Geometry.Polyline();
            foreach (ZenviNia.Structure.StructNode nd in list)
                mPolyline.Add(nd.Point);
            // For nodes with IDs 4, 8 and 15 this gives "4 8 15".
            this.mString = string.Join(" ", list.ConvertAll(x => x.ID));
        }

        public override Rhino.Geometry.BoundingBox GetBoundingBox(Rhino.Geometry.Transform xform)
        {
            // The stored polyline is copied first so the transform leaves the cached one
            // untouched.
            Rhino.Geometry.Polyline poly = new Rhino.Geometry.Polyline(mPolyline);
            poly.Transform(xform);
            return poly.BoundingBox;
        }
        public override IGH_GeometricGoo DuplicateGeometry()
        {
            return new GH_NodeList(this);
        }
        public override IGH_GeometricGoo Transform(Rhino.Geometry.Transform xform)
        {
            return null;
        }
        public override IGH_GeometricGoo Morph(Rhino.Geometry.SpaceMorph xMorph)
        {
            return null;
        }
        public override bool LoadGeometry()
        {
            return false;
        }
        public override bool LoadGeometry(Rhino.RhinoDoc doc)
        {
            return false;
        }
        public Rhino.Geometry.BoundingBox CalculateBoundingBox()
        {
            return Boundingbox;
        }

        public override Rhino.Geometry.BoundingBox Boundingbox
        {
            get { return mPolyline.BoundingBox; }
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
        public override bool CastTo<T>(ref T target)
        {
            // The Grasshopper curve wrapper is checked before the plain Rhino curve type, and any
            // other target gets its default value and false; each successful cast builds a new
            // PolylineCurve from the cached vertices.
            if (typeof(T).IsAssignableFrom(Grasshopper.Kernel.GH_TypeLib.t_gh_curve))
            {
                object obj = (object)new GH_Curve((Rhino.Geometry.Curve)new Rhino.Geometry.PolylineCurve(mPolyline));
                target = (T)obj;
                return true;
            }
            if (typeof(T).IsAssignableFrom(Grasshopper.Kernel.GH_TypeLib.t_rc_curve))
            {
                object obj = (object)new Rhino.Geometry.PolylineCurve(mPolyline);
                target = (T)obj;
                return true;
            }
            target = default(T);
            return false;
        }
        public override IGH_Goo Duplicate()
        {
            return new GH_NodeList(this);
        }

        public override bool IsValid
        {
            get { return true; }
        }
        public override string TypeDescription
        {
            get { return "Node List"; }
        }
        public override string TypeName
        {
            get { return "Node List"; }
        }
        public bool BakeGeometry(Rhino.RhinoDoc doc, Rhino.DocObjects.ObjectAttributes att, out Guid obj_guid)
        {
            // Adds the cached polyline to the document, hands back the new object id and always
            // reports success.
            obj_guid = doc.Objects.AddPolyline(mPolyline);
            return true;
        }
        public Rhino.Geometry.BoundingBox ClippingBox
        {
            get { return Boundingbox; }
        }
        public override string ToString()
        {
            return mString;
        }
        void IGH_PreviewData.DrawViewportMeshes(GH_PreviewMeshArgs args)
        {
        }
        void IGH_PreviewData.DrawViewportWires(GH_PreviewWireArgs args)
        {
            // Only wires are drawn; the mesh pass above does nothing.
            args.Pipeline.DrawPolyline(mPolyline, args.Color, args.Thickness);
        }
    }
}
