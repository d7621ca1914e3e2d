using System;
using System.Drawing;
#if (Rhino6 || Rhino7 || Rhino8)
using Rhino.Runtime;
using System.Runtime.CompilerServices;
#endif
using Rhino;
using Rhino.Geometry;
using Rhino.Display;
using Rhino.DocObjects;
using Rhino.Collections;

using Grasshopper;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Special;
using GH_IO.Serialization;

namespace ZenviNia.GH.Structure
{
    class GH_SPoint : GH_GeometricGoo<ZenviNia.Structure.IStructNode>, IGH_BakeAwareData, IGH_PreviewData
    {
        internal Rhino.Geometry.Point3d mPoint;
        internal GH_SPoint() : base() { }

        internal GH_SPoint(GH_Point pt, ZenviNia.Structure.StructNodeAttributes atts, int lowID) : base(pelnoVan.allocatePoint(pt.Value, atts, lowID, 0)) { if(pt.IsValid) mPoint = pt.Value; }
        internal GH_SPoint(GH_SPoint node) : base(pelnoVan.duplicateNode(node.Value)) { mPoint = node.mPoint; }

        public override Rhino.Geometry.BoundingBox GetBoundingBox(Rhino.Geometry.Transform xform)
        {
            Point3d pt = mPoint;
            pt.Transform(xform);
            BoundingBox box = new BoundingBox(pt, pt);
            box.MakeValid();
            return box;
        }

        public override IGH_GeometricGoo DuplicateGeometry()
        {
            return new GH_SPoint(this);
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
            get { return new BoundingBox(mPoint, mPoint); }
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
            GH_Point pt = new GH_Point();
            if (GH_Convert.ToGHPoint(source, GH_Conversion.Both, ref pt))
            {
                mPoint = pt.Value;
                if (Value != null) Value.Point = mPoint;
                return true;
            }
            return false;
        }

        public override bool CastTo<T>(ref T target)
        {
            if (typeof(T).IsAssignableFrom(Grasshopper.Kernel.GH_TypeLib.t_gh_point))
            {
                object obj = (object)new GH_Point(mPoint);
                target = (T)obj;
                return true;
            }
            if (typeof(T).IsAssignableFrom(Grasshopper.Kernel.GH_TypeLib.t_rc_point3d))
            {
                object obj = mPoint;
                target = (T)obj;
                return true;
            }
            target = default(T);
            return false;
        }

        public override IGH_Goo Duplicate()
        {
            return new GH_SPoint(this);
        }

        public override bool IsValid
        {
            get { return true; }
        }

        public override string TypeDescription
        {
            get { return "Structural Point"; }
        }

        public override string TypeName
        {
            get { return "StructPoint"; }
        }
        public override bool Read(GH_IReader reader)
        {
            return true;
        }
        public override bool Write(GH_IWriter writer)
        {
            GH_IWriter chunkNodeData = writer.CreateChunk("ReferenceData");
            chunkNodeData.SetString("NODE", Value.ToString());
            return true;
        }
        public bool BakeGeometry(Rhino.RhinoDoc doc, Rhino.DocObjects.ObjectAttributes att, out Guid obj_guid)
        {
            Value.Point = mPoint; // To get latest editted point
            obj_guid = pelnoVan.bakeNode(doc, Value);
            return true;
        }
        public Rhino.Geometry.BoundingBox ClippingBox
        {
            get { return Boundingbox; }
        }
        public override string ToString()
        {
            return Value.ToString();
        }
        void IGH_PreviewData.DrawViewportMeshes(GH_PreviewMeshArgs args)
        {
        }
        void IGH_PreviewData.DrawViewportWires(GH_PreviewWireArgs args)
        {
            args.Pipeline.DrawPoint(mPoint, PointStyle.X, 5, args.Color);
        }
    }
}
