using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Rhino;
using Rhino.Geometry;

namespace ZenviNia.Structure
{
    /// <summary>
    /// A node of the model: a point with its restraint, support, constraint axis and the property
    /// ids that the node record carries, plus the links from the elements and lines that use it.
    /// </summary>
    public class StructNode : StructObj, IStructNode
    {
        protected internal Point3d mPt = Point3d.Origin;
        internal StructNodeRestraint mRestraint;
        internal StructNodeSupport mSupport;
        /// <summary>Constraint axis id (0 is global).</summary>
        internal int axis;
        internal double mLocalElementSize;
        /// <summary>Spring, mass and damper property ids.</summary>
        internal int mSpringProperty, mMassProperty, mDamperProperty;
        /// <summary>
        /// Number of allocations holding the node; each allocation is paired with one release.
        /// </summary>
        internal int ReferenceCount;
        internal bool isClashed;
        internal List<int> ConnectedElements = new List<int>();
        internal List<int> OrientationElements = new List<int>();
        internal List<LineMember> ConnectedLines = new List<LineMember>();
        internal List<int> aRefElements = new List<int>();
        internal List<int> aRefLists = new List<int>();
        internal List<int> mAreas = new List<int>();
        /// <summary>The node's point connection in the IFC structural analysis model, once converted.</summary>
        internal ZenviNia.Ifc.IfcStructuralPointConnection mIFC;

        public StructNode() : base()
        {
        }
        internal StructNode(int nodeId, Point3d point) : base(nodeId)
        {
            mPt = point;
        }
        internal StructNode(int nodeId, string name, Point3d point) : base(nodeId, name)
        {
            mPt = point;
        }
        internal StructNode(int nodeId, Point3d point, int axisIndex, StructNodeRestraint restraint, StructNodeSupport support) : base(nodeId)
        {
            mPt = point;
            axis = axisIndex;
            mRestraint = restraint;
            mSupport = support;
        }
        /// <summary>
        /// Copies the node's data; the element and line links stay with the original.
        /// </summary>
        internal StructNode(StructNode node) : base(node)
        {
            mPt = node.mPt;
            mRestraint = node.mRestraint == null ? null : node.mRestraint.Duplicate();
            mSupport = node.mSupport == null ? null : node.mSupport.Duplicate();
            axis = node.axis;
            mLocalElementSize = node.mLocalElementSize;
            mSpringProperty = node.mSpringProperty;
            mMassProperty = node.mMassProperty;
            mDamperProperty = node.mDamperProperty;
        }
        internal StructNode(IStructNode node) : base(node)
        {
            mPt = node.Point;
            mRestraint = node.Restraint == null ? null : node.Restraint.Duplicate();
            mSupport = node.Support == null ? null : node.Support.Duplicate();
        }
        public StructNode(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// The node's point in model units.
        /// </summary>
        internal virtual Point3d Position { get { return mPt; } set { mPt = value; } }
        public Point3d Point { get { return Position; } set { Position = value; } }
        public StructNodeRestraint Restraint { get { return mRestraint; } set { mRestraint = value; } }
        public StructNodeSupport Support { get { return mSupport; } set { mSupport = value; } }

        internal void SetAttributes(StructNodeAttributes atts)
        {
            if (atts == null)
                return;
            objectColor = atts.mCol;
            if (!string.IsNullOrEmpty(atts.mName))
                objectName = atts.mName;
            mRestraint = atts.mRestraint;
            mSupport = atts.mSpringStiff;
            axis = atts.mAxis;
            mSpringProperty = atts.mPointSpringProp;
            mMassProperty = atts.mMassProperty;
            mLocalElementSize = atts.mLocalElementSize;
        }

        internal void AttachElement(int elementId)
        {
            if (!ConnectedElements.Contains(elementId))
                ConnectedElements.Add(elementId);
        }
        internal void DetachElement(int elementId)
        {
            ConnectedElements.Remove(elementId);
        }
        internal void AttachLine(LineMember line)
        {
            if (!ConnectedLines.Contains(line))
                ConnectedLines.Add(line);
        }
        internal void DetachLine(LineMember line)
        {
            ConnectedLines.Remove(line);
        }
        /// <summary>
        /// The line that joins this node to the node with the given id, or null.
        /// </summary>
        internal LineMember connectedLine(int nodeId)
        {
            foreach (LineMember line in ConnectedLines)
            {
                if (line.NodeIndices != null && Array.IndexOf(line.NodeIndices, nodeId) >= 0)
                    return line;
            }
            return null;
        }

        /// <summary>
        /// The six restraint flags as 1 or 0, tab separated.
        /// </summary>
        internal string restraintToString()
        {
            StructNodeRestraint r = mRestraint ?? new StructNodeRestraint();
            return string.Join("\t", new string[] { r.X ? "1" : "0", r.Y ? "1" : "0", r.Z ? "1" : "0", r.XX ? "1" : "0", r.YY ? "1" : "0", r.ZZ ? "1" : "0" });
        }
        /// <summary>
        /// The six support stiffnesses, tab separated.
        /// </summary>
        internal string supportToString()
        {
            StructNodeSupport s = mSupport ?? new StructNodeSupport();
            return string.Join("\t", new string[] { s.X.ToString(ggBasic.ni), s.Y.ToString(ggBasic.ni), s.Z.ToString(ggBasic.ni), s.XX.ToString(ggBasic.ni), s.YY.ToString(ggBasic.ni), s.ZZ.ToString(ggBasic.ni) });
        }

        /// <summary>
        /// Replaces the node's point object in the document by a new one at its position, on the
        /// node layer, carrying the node record.
        /// </summary>
        internal void wipeOutRhinoGeom(RhinoDoc doc)
        {
            if (doc == null)
                return;
            doc.Objects.Delete(Guid, true);
            Rhino.DocObjects.ObjectAttributes atts = new Rhino.DocObjects.ObjectAttributes();
            ApplyAttributes(atts);
            Point3d pt = Position;
            pt.Transform(ZenviNia.SolviFen.SolviFen.mXformToCAD);
            Guid = doc.Objects.AddPoint(pt, atts);
        }

        /// <summary>
        /// Adds the node to the IFC structural analysis model as a point connection at its
        /// position, with its restraint as the boundary condition; the step ids written go into
        /// entities.
        /// </summary>
        internal void ConvertToIfc(ZenviNia.Ifc.IfcStructuralAnalysisModel sm, StructureAnalysisModel.ConvertToIfcOptions options, List<int> entities)
        {
            if (sm == null)
                return;
            ZenviNia.Ifc.DatabaseIfc db = sm.Database;
            ZenviNia.Ifc.IfcVertexPoint vertex = new ZenviNia.Ifc.IfcVertexPoint(new ZenviNia.Ifc.IfcCartesianPoint(db, Position));
            mIFC = new ZenviNia.Ifc.IfcStructuralPointConnection(sm, vertex, objectId, entities);
            if (!string.IsNullOrEmpty(objectName))
                mIFC.Name = objectName;
            StructNodeRestraint r = mRestraint;
            if (r != null && (r.X || r.Y || r.Z || r.XX || r.YY || r.ZZ))
                mIFC.AppliedCondition = new ZenviNia.Ifc.IfcBoundaryNodeCondition(db, "", r.X, r.Y, r.Z, r.XX, r.YY, r.ZZ);
        }

        public override string genName()
        {
            return objectName;
        }
    }
}
