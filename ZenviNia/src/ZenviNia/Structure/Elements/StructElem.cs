using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Runtime.Serialization;

using Rhino;
using Rhino.Geometry;

using ZenviNia.Structure.GSA;

namespace ZenviNia.Structure.Elements
{
    /// <summary>
    /// Base of the model's elements: its property, node ids, orientation node and angle, end
    /// offsets and releases, and the drawing of its centre line or face in the document.
    /// </summary>
    public class StructElem : StructMergeableGeometry, IStructElement
    {
        internal ELEMTYPE mElemType = ELEMTYPE.BEAM;
        /// <summary>Section or 2D property id.</summary>
        internal int Property;
        private int[] mNodes = new int[0];
        /// <summary>Node id that orients the local axes, 0 when there is none.</summary>
        public int OrientationNode;
        /// <summary>Orientation angle in degrees.</summary>
        public double RotationAngle;
        /// <summary>Offset of each node, or null.</summary>
        internal Vector3d[] mOffsets;
        /// <summary>Release of each node, or null.</summary>
        internal StructElementRelease[] mReleases;
        internal bool egh = true;
        /// <summary>Number of corner nodes of a 2D element.</summary>
        internal int mCornerCount;
        /// <summary>Curve the element follows, when it is not the straight line between its nodes.</summary>
        internal Curve mAxisCurve;
        /// <summary>IFC items kept from the last conversion, cleared before the next.</summary>
        internal object edi, edj;
        /// <summary>The element's member in the IFC structural analysis model, once converted.</summary>
        internal ZenviNia.Ifc.IfcStructuralMember mIFC;

        public StructElem() : base()
        {
        }
        protected StructElem(int id) : base(id)
        {
        }
        protected StructElem(int id, int prop, int[] nodes) : base(id)
        {
            Property = prop;
            mNodes = nodes ?? new int[0];
        }
        internal StructElem(int id, int prop, int nodeA, int nodeB) : this(id, prop, new int[] { nodeA, nodeB })
        {
        }
        protected StructElem(IStructElement element) : base(element)
        {
            Property = element.PropID;
            StructElem e = element as StructElem;
            if (e != null)
                CopyFrom(e);
            else
                mNodes = new int[] { element.NodeA, element.NodeB };
        }
        protected StructElem(StructElem element) : base(element)
        {
            CopyFrom(element);
        }
        private void CopyFrom(StructElem e)
        {
            mElemType = e.mElemType;
            Property = e.Property;
            mNodes = (int[])e.mNodes.Clone();
            OrientationNode = e.OrientationNode;
            RotationAngle = e.RotationAngle;
            mOffsets = e.mOffsets == null ? null : (Vector3d[])e.mOffsets.Clone();
            if (e.mReleases != null)
            {
                mReleases = new StructElementRelease[e.mReleases.Length];
                for (int i = 0; i < mReleases.Length; i++)
                    mReleases[i] = e.mReleases[i] == null ? null : e.mReleases[i].Duplicate();
            }
            egh = e.egh;
            mCornerCount = e.mCornerCount;
            mAxisCurve = e.mAxisCurve == null ? null : e.mAxisCurve.DuplicateCurve();
            groupId = e.groupId;
            objectColor = e.objectColor;
            extraText = e.extraText;
            analysisModel = e.analysisModel;
        }

        #region Properties
        /// <summary>The element's node ids in order.</summary>
        public int[] NodeIndices { get { return mNodes; } set { mNodes = value ?? new int[0]; } }
        public int PropID { get { return Property; } }
        public int NodeA { get { return mNodes.Length > 0 ? mNodes[0] : 0; } set { SetNode(0, value); } }
        public int NodeB { get { return mNodes.Length > 1 ? mNodes[1] : 0; } set { SetNode(1, value); } }
        public Mesh Face { get { return GetMesh(); } }
        internal virtual bool IsLumpedElement { get { return false; } }
        /// <summary>The element's axis curve, as beams give it (the same as <see cref="CentreLine"/>).</summary>
        public Curve Curve { get { return CentreLine; } }

        /// <summary>
        /// The element's axis: its curve when it follows one, otherwise the line through its nodes
        /// (null when a node is missing).
        /// </summary>
        internal Curve CentreLine
        {
            get
            {
                if (mAxisCurve != null)
                    return mAxisCurve.DuplicateCurve();
                List<Point3d> points = GetNodeCoordinates();
                if (points == null || points.Count < 2)
                    return null;
                if (points.Count == 2)
                    return new LineCurve(points[0], points[1]);
                points.Add(points[0]);
                return new PolylineCurve(points);
            }
        }
        #endregion

        private void SetNode(int index, int id)
        {
            if (mNodes.Length <= index)
                Array.Resize(ref mNodes, index + 1);
            mNodes[index] = id;
        }

        /// <summary>
        /// The points of the element's nodes, null when one is not in the model.
        /// </summary>
        internal List<Point3d> GetNodeCoordinates()
        {
            if (analysisModel == null)
                return null;
            List<Point3d> points = new List<Point3d>();
            foreach (int id in mNodes)
            {
                GSANode node = analysisModel.Analysis.GsaNodes[id];
                if (node == null)
                    return null;
                points.Add(node.Position);
            }
            return points;
        }

        /// <summary>
        /// The straight line from the element's first node to its second (Line.Unset when a node is
        /// missing).
        /// </summary>
        internal Line getLine()
        {
            List<Point3d> points = GetNodeCoordinates();
            if (points == null || points.Count < 2)
                return Line.Unset;
            return new Line(points[0], points[1]);
        }

        /// <summary>
        /// Reverses the element's direction: its nodes, offsets and releases are taken in reverse
        /// order.
        /// </summary>
        internal void flipElem()
        {
            Array.Reverse(mNodes);
            if (mOffsets != null)
                Array.Reverse(mOffsets);
            if (mReleases != null)
                Array.Reverse(mReleases);
            if (mAxisCurve != null)
                mAxisCurve.Reverse();
        }

        /// <summary>
        /// Gives the element the attributes of a line element: name, group, colour, dummy flag,
        /// document id, end releases and end offsets.
        /// </summary>
        internal void setAtts(StructCurveElemAtts atts)
        {
            if (atts == null)
                return;
            if (!string.IsNullOrEmpty(atts.Name))
                objectName = atts.Name;
            groupId = atts.mGroup;
            objectColor = atts.objectColor;
            isDummy = atts.mDummy;
            if (atts.mGlobalID != Guid.Empty)
                Guid = atts.mGlobalID;
            if (atts.mReleaseA != null || atts.mReleaseB != null)
                mReleases = new StructElementRelease[] { atts.mReleaseA == null ? new StructElementRelease() : atts.mReleaseA.Duplicate(), atts.mReleaseB == null ? new StructElementRelease() : atts.mReleaseB.Duplicate() };
            if (!atts.mOffsetA.IsZero || !atts.mOffsetB.IsZero)
                mOffsets = new Vector3d[] { atts.mOffsetA, atts.mOffsetB };
        }

        /// <summary>
        /// The words that describe the element to a list: its id, group and property, each between
        /// separators.
        /// </summary>
        internal virtual string[] GetDatabaseLines()
        {
            return new string[] { "+" + objectId.ToString() + "+", "G" + groupId.ToString() + "+", "P" + Property.ToString() + "+" };
        }

        /// <summary>
        /// A line element: two nodes and no face.
        /// </summary>
        internal bool IsLinear()
        {
            switch (mElemType)
            {
                case ELEMTYPE.QUAD4:
                case ELEMTYPE.QUAD8:
                case ELEMTYPE.TRI3:
                case ELEMTYPE.TRI6:
                case ELEMTYPE.BRICK8:
                case ELEMTYPE.MASS:
                case ELEMTYPE.GRD_SPRING:
                    return false;
                default:
                    return mNodes.Length == 2;
            }
        }
        /// <summary>
        /// A 2D (shell) element.
        /// </summary>
        internal bool Is2D()
        {
            return mElemType == ELEMTYPE.QUAD4 || mElemType == ELEMTYPE.QUAD8 || mElemType == ELEMTYPE.TRI3 || mElemType == ELEMTYPE.TRI6;
        }

        /// <summary>
        /// The mean of the element's node points, where its label goes.
        /// </summary>
        internal Point3d GetCentrePoint()
        {
            List<Point3d> points = GetNodeCoordinates();
            if (points == null || points.Count == 0)
                return Point3d.Unset;
            Point3d sum = Point3d.Origin;
            int count = Is2D() && mCornerCount > 0 ? Math.Min(mCornerCount, points.Count) : points.Count;
            for (int i = 0; i < count; i++)
                sum += points[i];
            return sum / count;
        }

        /// <summary>
        /// Orients the local axes by the orientation node's offset from the first node, in model
        /// units, and the angle about the axis.
        /// </summary>
        internal void SetOrientation(Vector3d direction, double angle)
        {
            List<Point3d> points = GetNodeCoordinates();
            SetOrientation(points == null || points.Count < 1 ? Point3d.Unset : points[0] + direction, angle);
        }
        /// <summary>
        /// Orients the local axes by the orientation node's position, in model units, and the angle
        /// about the axis.
        /// </summary>
        internal void SetOrientation(Point3d location, double angle)
        {
            RotationAngle = angle;
            if (analysisModel == null || !location.IsValid)
                return;
            int index = 1;
            bool created;
            GSANode node = analysisModel.Analysis.FindOrCreateNodeReport(location, ref index, out created);
            OrientationNode = node.objectId;
            if (!node.OrientationElements.Contains(objectId))
                node.OrientationElements.Add(objectId);
        }

        /// <summary>
        /// The local axes at the element's first node: X along the element, Z towards the
        /// orientation node (or global Z, or global -X for vertical elements), turned by the angle.
        /// </summary>
        public Plane OrientationPlane()
        {
            List<Point3d> points = GetNodeCoordinates();
            if (points == null || points.Count < 2)
                return Plane.Unset;
            Point3d origin = points[0];
            Vector3d x = points[1] - origin;
            x.Unitize();
            Vector3d reference = Vector3d.ZAxis;
            GSANode orient = OrientationNode > 0 ? analysisModel.Analysis.GsaNodes[OrientationNode] : null;
            if (orient != null)
                reference = orient.Position - origin;
            else if (x.IsParallelTo(Vector3d.ZAxis) != 0)
                reference = -Vector3d.XAxis;
            Vector3d y = Vector3d.CrossProduct(reference, x);
            if (!y.Unitize())
                return Plane.Unset;
            Plane plane = new Plane(origin, x, y);
            if (RotationAngle != 0)
                plane.Rotate(RotationAngle * Math.PI / 180, plane.XAxis);
            return plane;
        }

        /// <summary>
        /// The local axes of an element running from start to end: X along it, Z in the plane of X
        /// and the reference point, on the side of the reference point.
        /// </summary>
        internal Plane OrientationPlane(Point3d start, Point3d end, Point3d reference)
        {
            Vector3d x = end - start;
            Vector3d toReference = reference - start;
            Vector3d y = Vector3d.CrossProduct(toReference, x);
            if (!x.Unitize() || !y.Unitize())
                return Plane.Unset;
            return new Plane(start, x, y);
        }

        #region IFC
        /// <summary>
        /// The kind of IFC curve member the element is; plain elements are not defined.
        /// </summary>
        internal virtual ZenviNia.Ifc.IfcStructuralCurveMemberTypeEnum GetStructuralMemberType(ref string userType)
        {
            return ZenviNia.Ifc.IfcStructuralCurveMemberTypeEnum.NOTDEFINED;
        }
        /// <summary>
        /// The element's geometry as an IFC representation item: the polyline through its nodes
        /// (null when a node is missing).
        /// </summary>
        internal virtual ZenviNia.Ifc.IfcRepresentationItem GetRepresentationItem(ZenviNia.Ifc.DatabaseIfc db, List<ZenviNia.Ifc.IfcStyleAssignmentSelect> styles)
        {
            List<Point3d> points = GetNodeCoordinates();
            if (points == null || points.Count < 2)
                return null;
            List<ZenviNia.Ifc.IfcCartesianPoint> ifcPoints = new List<ZenviNia.Ifc.IfcCartesianPoint>();
            foreach (Point3d point in points)
                ifcPoints.Add(new ZenviNia.Ifc.IfcCartesianPoint(db, point));
            return new ZenviNia.Ifc.IfcPolyline(ifcPoints);
        }
        /// <summary>
        /// Adds a line element to the IFC structural analysis model as a curve member between its
        /// nodes' point connections, oriented by its local Z axis. Dummy elements are left out when
        /// the options say so, as are elements whose nodes were not converted.
        /// </summary>
        internal void ConvertToIfc(ZenviNia.Ifc.IfcStructuralAnalysisModel sm, StructureAnalysisModel.ConvertToIfcOptions options, StructureModel.MaterialCache materials)
        {
            mIFC = null;
            if (sm == null || analysisModel == null || !IsLinear())
                return;
            if (isDummy && options != null && options.IgnoreDummyElements)
                return;
            GSANode a = analysisModel.Analysis.GsaNodes[NodeA];
            GSANode b = analysisModel.Analysis.GsaNodes[NodeB];
            if (a == null || b == null || a.mIFC == null || b.mIFC == null)
                return;
            Plane plane = OrientationPlane();
            ZenviNia.Ifc.IfcDirection direction = plane.IsValid ? new ZenviNia.Ifc.IfcDirection(sm.Database, plane.ZAxis.X, plane.ZAxis.Y, plane.ZAxis.Z) : null;
            ZenviNia.Ifc.IfcStructuralCurveMember member = new ZenviNia.Ifc.IfcStructuralCurveMember(sm, a.mIFC, b.mIFC, direction, objectId);
            if (!string.IsNullOrEmpty(objectName))
                member.Name = objectName;
            mIFC = member;
        }

        /// <summary>
        /// Puts a 2D element's face into the building: into the face set of its 2D property on the
        /// highest storey at or below the face's centre (the lowest storey when none is). Other
        /// elements add nothing here.
        /// </summary>
        internal void AddFaceToIfcStorey(ZenviNia.Ifc.IfcSpatialElement building, StructureAnalysisModel.ConvertToIfcOptions options, StructureModel.MaterialCache materials, List<ZenviNia.Ifc.IfcStructuralSurfaceMember.StoreyFaces> storeys)
        {
            if (!Is2D() || storeys == null || storeys.Count == 0 || building == null)
                return;
            if (isDummy && options != null && options.IgnoreDummyElements)
                return;
            List<Point3d> points = GetNodeCoordinates();
            if (points == null)
                return;
            int corners = mCornerCount > 0 ? Math.Min(mCornerCount, points.Count) : points.Count;
            if (corners < 3)
                return;
            double z = GetCentrePoint().Z;
            ZenviNia.Ifc.IfcStructuralSurfaceMember.StoreyFaces target = null;
            double targetElevation = 0;
            foreach (ZenviNia.Ifc.IfcStructuralSurfaceMember.StoreyFaces storey in storeys)
            {
                double elevation = storey.Storey == null ? 0 : storey.Storey.Elevation;
                if (elevation <= z + RhinoMath.SqrtEpsilon && (target == null || elevation > targetElevation))
                {
                    target = storey;
                    targetElevation = elevation;
                }
            }
            if (target == null)
                target = storeys.OrderBy(x => x.Storey == null ? 0 : x.Storey.Elevation).First();
            ZenviNia.Ifc.DatabaseIfc db = building.Database;
            List<ZenviNia.Ifc.IfcCartesianPoint> polygon = new List<ZenviNia.Ifc.IfcCartesianPoint>();
            for (int i = 0; i < corners; i++)
                polygon.Add(new ZenviNia.Ifc.IfcCartesianPoint(db, points[i]));
            ZenviNia.Ifc.IfcFace face = new ZenviNia.Ifc.IfcFace(new ZenviNia.Ifc.IfcFaceOuterBound(new ZenviNia.Ifc.IfcPolyLoop(polygon), true));
            ZenviNia.Ifc.IfcConnectedFaceSet faces;
            if (target.FaceSetsById.TryGetValue(Property, out faces))
                faces.CfsFaces.Add(face);
            else
                target.FaceSetsById[Property] = new ZenviNia.Ifc.IfcConnectedFaceSet(face);
        }
        #endregion

        #region Document
        internal virtual string GetKeyword()
        {
            return mElemType.ToString();
        }
        internal virtual int GetObjectId(RhinoDoc doc)
        {
            return objectId;
        }
        internal virtual bool HasBrepGeometry()
        {
            return IsLinear() || Is2D();
        }
        protected virtual Brep getBrepWorker(bool accurate)
        {
            if (Is2D())
            {
                List<Point3d> points = GetNodeCoordinates();
                if (points == null)
                    return null;
                int corners = mCornerCount > 0 ? Math.Min(mCornerCount, points.Count) : points.Count;
                if (corners == 3)
                    return Brep.CreateFromCornerPoints(points[0], points[1], points[2], RhinoMath.ZeroTolerance);
                if (corners == 4)
                    return Brep.CreateFromCornerPoints(points[0], points[1], points[2], points[3], RhinoMath.ZeroTolerance);
                return null;
            }
            return null;
        }
        internal Brep GetBrep(bool accurate)
        {
            return getBrepWorker(accurate);
        }
        /// <summary>
        /// The face of a 2D element as a mesh, null for other elements.
        /// </summary>
        internal virtual Mesh GetMesh()
        {
            if (!Is2D())
                return null;
            List<Point3d> points = GetNodeCoordinates();
            if (points == null)
                return null;
            int corners = mCornerCount > 0 ? Math.Min(mCornerCount, points.Count) : points.Count;
            if (corners < 3)
                return null;
            Mesh mesh = new Mesh();
            for (int i = 0; i < corners; i++)
                mesh.Vertices.Add(points[i]);
            if (corners == 3)
                mesh.Faces.AddFace(0, 1, 2);
            else
                mesh.Faces.AddFace(0, 1, 2, 3);
            mesh.Normals.ComputeNormals();
            return mesh;
        }

        /// <summary>
        /// Adds the element's centre line (or face) to the document on the given layer, carrying
        /// the element record, in place of any object it had. False when there is nothing to draw.
        /// </summary>
        internal virtual bool baked(RhinoDoc doc, int layerIndex)
        {
            if (doc == null)
                return false;
            Rhino.DocObjects.ObjectAttributes atts = new Rhino.DocObjects.ObjectAttributes();
            atts.LayerIndex = layerIndex;
            ApplyAttributes(atts);
            Guid id = Guid.Empty;
            if (Is2D())
            {
                Mesh mesh = GetMesh();
                if (mesh == null)
                    return false;
                mesh.Transform(ZenviNia.SolviFen.SolviFen.mXformToCAD);
                doc.Objects.Delete(Guid, true);
                id = doc.Objects.AddMesh(mesh, atts);
            }
            else
            {
                Curve curve = CentreLine;
                if (curve == null)
                    return false;
                curve.Transform(ZenviNia.SolviFen.SolviFen.mXformToCAD);
                doc.Objects.Delete(Guid, true);
                id = doc.Objects.AddCurve(curve, atts);
            }
            if (id == Guid.Empty)
                return false;
            Guid = id;
            return true;
        }
        /// <summary>
        /// Draws the element's solid (its Brep) in the document and returns the element's id.
        /// </summary>
        internal virtual int bake(RhinoDoc doc)
        {
            if (doc == null || !HasBrepGeometry())
                return GetObjectId(doc);
            Brep brep = getBrepWorker(false);
            if (brep != null)
            {
                brep.Transform(ZenviNia.SolviFen.SolviFen.mXformToCAD);
                Rhino.DocObjects.ObjectAttributes atts = new Rhino.DocObjects.ObjectAttributes();
                ApplyAttributes(atts);
                doc.Objects.AddBrep(brep, atts);
            }
            return GetObjectId(doc);
        }
        /// <summary>
        /// Replaces the element's document object by its centre line on the given layer.
        /// </summary>
        internal bool drawCentreLine(RhinoDoc doc, int layerIndex)
        {
            return baked(doc, layerIndex);
        }
        #endregion

        /// <summary>
        /// Attributes of line elements as the components give them.
        /// </summary>
        public class StructCurveElemAtts : StructObj.StructAtts
        {
            public ELEMTYPE mType = ELEMTYPE.BEAM;
            public int mLowNodeID = 1;
            public StructElementRelease mReleaseA, mReleaseB;
            public Vector3d mOffsetA = Vector3d.Zero, mOffsetB = Vector3d.Zero;
            /// <summary>Distance within which an end snaps to an existing node.</summary>
            public double mTolerance;
            /// <summary>Whether the end offsets are in global rather than local axes.</summary>
            public bool GlobalOffset;
            public double mAngle;

            public StructCurveElemAtts() : base()
            {
            }
            public StructCurveElemAtts(StructCurveElemAtts atts) : base(atts)
            {
                mType = atts.mType;
                mLowNodeID = atts.mLowNodeID;
                mReleaseA = atts.mReleaseA == null ? null : atts.mReleaseA.Duplicate();
                mReleaseB = atts.mReleaseB == null ? null : atts.mReleaseB.Duplicate();
                mOffsetA = atts.mOffsetA;
                mOffsetB = atts.mOffsetB;
                mTolerance = atts.mTolerance;
                GlobalOffset = atts.GlobalOffset;
                mAngle = atts.mAngle;
                mGlobalID = atts.mGlobalID;
            }
            public StructCurveElemAtts(int lowID, string name, int group, Color col, bool dummy, ELEMTYPE type, int lowNodeID, StructElementRelease releaseA, StructElementRelease releaseB, Vector3d offsetA, Vector3d offsetB, double tolerance)
                : base(lowID, name, group, col, dummy)
            {
                mType = type;
                mLowNodeID = lowNodeID;
                mReleaseA = releaseA;
                mReleaseB = releaseB;
                mOffsetA = offsetA;
                mOffsetB = offsetB;
                mTolerance = tolerance;
            }
        }

        /// <summary>
        /// Attributes of 2D elements as the components give them: releases and offsets per corner,
        /// the node snapping tolerance, the orientation angle and whether midside nodes are added.
        /// </summary>
        public class StructFiniteElemAtts : StructObj.StructAtts
        {
            public int mLowNodeID = 1;
            public StructElementRelease[] mReleases;
            public Vector3d[] mOffsets;
            public double mCoincTol;
            public double mAngle;
            /// <summary>True when midside nodes are added (TRI3 to TRI6, QUAD4 to QUAD8).</summary>
            public bool mAddMidsideNodes;

            public StructFiniteElemAtts() : base()
            {
            }
            public StructFiniteElemAtts(StructFiniteElemAtts atts) : base(atts)
            {
                mLowNodeID = atts.mLowNodeID;
                mReleases = atts.mReleases;
                mOffsets = atts.mOffsets;
                mCoincTol = atts.mCoincTol;
                mAngle = atts.mAngle;
                mAddMidsideNodes = atts.mAddMidsideNodes;
                mGlobalID = atts.mGlobalID;
            }
            public StructFiniteElemAtts(int lowID, string name, int group, Color col, bool dummy, int lowNodeID, StructElementRelease[] releases, Vector3d[] offsets, double coincTol)
                : this(lowID, name, group, col, dummy, lowNodeID, releases, offsets, coincTol, 0, false)
            {
            }
            public StructFiniteElemAtts(int lowID, string name, int group, Color col, bool dummy, int lowNodeID, StructElementRelease[] releases, Vector3d[] offsets, double coincTol, double angle)
                : this(lowID, name, group, col, dummy, lowNodeID, releases, offsets, coincTol, angle, false)
            {
            }
            public StructFiniteElemAtts(int lowID, string name, int group, Color col, bool dummy, int lowNodeID, StructElementRelease[] releases, Vector3d[] offsets, double coincTol, double angle, bool midsideNodes)
                : base(lowID, name, group, col, dummy)
            {
                mLowNodeID = lowNodeID;
                mReleases = releases;
                mOffsets = offsets;
                mCoincTol = coincTol;
                mAngle = angle;
                mAddMidsideNodes = midsideNodes;
            }

            /// <summary>
            /// Gives the element these attributes' colour, releases and offsets.
            /// </summary>
            internal void Apply(StructElem element)
            {
                if (objectColor != Color.Empty)
                    element.objectColor = objectColor;
                if (mReleases != null)
                {
                    element.mReleases = new StructElementRelease[mReleases.Length];
                    for (int i = 0; i < mReleases.Length; i++)
                        element.mReleases[i] = mReleases[i] == null ? null : mReleases[i].Duplicate();
                }
                if (mOffsets != null)
                    element.mOffsets = (Vector3d[])mOffsets.Clone();
            }
        }
    }
}
