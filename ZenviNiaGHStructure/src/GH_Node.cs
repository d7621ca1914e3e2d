/*
 * Presents a StructNode as Grasshopper geometry. The node's location is cached in mPoint, and
 * bounds, previews and point casts all read from that cache. The constructors, CastFrom and
 * BakeGeometry are what keep mPoint and Value.Point in step, so any new code that changes one of
 * them must also update the other. A node can be cast to and from points and integers, draws as an
 * X marker, and bakes through pelnoVan.bakeNode.
 */
using System;
using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using GH_IO.Serialization;
using System.Runtime.CompilerServices;


namespace ZenviNia.GH.Structure
{
    class GH_Node : GH_GeometricGoo<StructNode>, IGH_BakeAwareData, IGH_PreviewData
    {
        /// <summary>
        /// Cached node location; it stays at the origin when the parameterless constructor is used
        /// or the node is null.
        /// </summary>
        internal Point3d mPoint;
        public GH_Node()
        { }
        internal GH_Node(GH_Node node) : base(node.Value)
        {
            if(node != null)
                mPoint = node.Value.Point;
        }
        internal GH_Node(StructNode node) : base(node)
        {
            if (node != null)
                mPoint = node.Point;
        }
        /// <summary>
        /// Transforms a copy of mPoint, because Point3d is a value type, so the node keeps its
        /// position. The box is a single point, for example (1,2,3) to (1,2,3), and MakeValid
        /// orders its corners.
        /// </summary>
        public override BoundingBox GetBoundingBox(Transform xform)
        {
            Point3d p = mPoint;
            p.Transform(xform);
            BoundingBox bb = new BoundingBox(p, p);
            bb.MakeValid();
            return bb;
        }
        public override IGH_GeometricGoo DuplicateGeometry() { return new GH_Node(this); }
        public override IGH_GeometricGoo Transform(Transform xform) { return null; }
        public override IGH_GeometricGoo Morph(SpaceMorph xMorph) { return null; }

        public override bool LoadGeometry() { return false; }
        public override bool LoadGeometry(RhinoDoc doc) { return false; }

        /// <summary>
        /// Bounds come from mPoint, not from Value.Point, so they follow the cache.
        /// </summary>
        public BoundingBox CalculateBoundingBox() { return Boundingbox; }
        public override BoundingBox Boundingbox { get { return new BoundingBox(mPoint, mPoint); } }

        public override bool IsGeometryLoaded { get { return true; } }

        public override bool IsReferencedGeometry { get { return false; } }

        /// <summary>
        /// No Rhino object stands behind a node, so the ID is always Guid.Empty and assignments are
        /// ignored.
        /// </summary>
        public override Guid ReferenceID { get { return Guid.Empty; } set { } }
        /// <summary>
        /// Accepts anything GH_Convert can turn into a point, by primary or secondary conversion.
        /// The cast succeeds only when a node is already wrapped, and then sets both the cache and
        /// the node's Point; otherwise it returns false and changes nothing.
        /// </summary>
        public override bool CastFrom(object source)
        {
            Grasshopper.Kernel.Types.GH_Point p = new Grasshopper.Kernel.Types.GH_Point();
            if (GH_Convert.ToGHPoint(RuntimeHelpers.GetObjectValue(source), GH_Conversion.Both, ref p))
            {
                if (Value != null)
                {
                    mPoint = p.Value;
                    Value.Point = mPoint;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// The checks run in order and the first type T can hold wins, so a request for object
        /// receives a GH_Point, not the ID. The point branches read mPoint, the integer branches
        /// read Value.ID, and any other target is reset to its default with false returned.
        /// </summary>
        public override bool CastTo<T>(ref T target)
        {
            if(typeof(T).IsAssignableFrom(GH_TypeLib.t_gh_point))
            {
                object ptr = new Grasshopper.Kernel.Types.GH_Point(mPoint);
                target = (T)ptr;
                return true;
            }
            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_rc_point3d))
            {
                object ptr = (mPoint);
                target = (T)ptr;
                return true;
            }
            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_gh_int))
            {
                object ptr = new Grasshopper.Kernel.Types.GH_Integer(Value.ID);
                target = (T)ptr;
                return true;
            }
            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_int32))
            {
                object ptr = (Value.ID);
                target = (T)ptr;
                return true;
            }
            target = default(T);
            return false;
        }
        public override IGH_Goo Duplicate()
        {
            return new GH_Node(this);
        }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "Structural Node"; } }
        public override string TypeName { get { return "Node"; } }
        public bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            return true;
        }
        /// <summary>
        /// Stores the node's text form under the NODE key of a ReferenceData chunk.
        /// </summary>
        public bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            writer.CreateChunk("ReferenceData").SetString("NODE", Value.ToString());
            return true;
        }
        /// <summary>
        /// Copies mPoint into the node first, so the baked object uses the latest cached location.
        /// The GUID comes from pelnoVan.bakeNode, and the method returns true whatever that GUID
        /// is.
        /// </summary>
        public bool BakeGeometry(RhinoDoc doc, ObjectAttributes att, out Guid obj_guid)
        {
            Value.Point = mPoint;
            obj_guid = pelnoVan.bakeNode(doc, Value);
            return true;
        }
        /// <summary>
        /// Preview clipping uses the same one-point box as Boundingbox.
        /// </summary>
        public BoundingBox ClippingBox { get { return Boundingbox; } }
        public override string ToString()
        {
            if (Value == null)
                return "Null Node";
            return Value.ToString();
        }
        void IGH_PreviewData.DrawViewportMeshes(GH_PreviewMeshArgs args)
        {
        }
        /// <summary>
        /// Draws the cached point as an X marker of size 5 in the preview colour;
        /// DrawViewportMeshes draws nothing.
        /// </summary>
        void IGH_PreviewData.DrawViewportWires(GH_PreviewWireArgs args)
        {
            args.Pipeline.DrawPoint(mPoint, Rhino.Display.PointStyle.X, 5, args.Color);
        }
    }
}
