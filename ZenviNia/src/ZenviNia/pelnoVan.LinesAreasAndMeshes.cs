/*
 * Creates, copies, transforms, draws and removes the beam, line, area and mesh-element objects
 * held in the shared AnalysisModel.Analysis store for a Rhino document. TransformNode and
 * TransformBeam read stored positions, apply the caller's transform between the to-CAD and
 * from-CAD mappings, and allocate new nodes; TransformBeam relies on TransformNode for each end
 * and orientation node. The bake methods add a missing object to the store, create layers when
 * none exist, draw the object and its nodes, then set the event watcher back to the state read on
 * entry. MeshFacetedBrep meshes a brep and passes the mesh to MeshGenFE, which turns each vertex
 * into a node and each face into an element. Several entry points first run an access check, which
 * throws before the model is touched.
 */
using ZenviNia.SolviFen;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.GSA;
using ZenviNia.Structure.Props;
using Rhino;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ZenviNia
{
    public partial class pelnoVan
    {
        /// <summary>
        /// The position comes from the stored node looked up by node.ID, not from the argument. Any
        /// exception in the lookup or allocation is swallowed and yields null, but a failed access
        /// check throws before the try block.
        /// </summary>
        public static StructNode TransformNode(IStructNode node, int loNode, Rhino.Geometry.Transform xform, double tol)
        {
            string accessMessage = "";
            if (CommandHelper.AccessChecker.CheckAccess(ref accessMessage) != CommandHelper.ResultCode.Valid)
            {
                // The license message is shown only once defaults are loaded; the exception is
                // thrown either way.
                if (DefaultsLoaded)
                    ShowLicenseMessage();
                throw new Exception(accessMessage + EncodedStringTable.GetString(10699) + ErrorMessages.ProductName);
            }
            try
            {
                StructNode sn = AnalysisModel.Analysis.GsaNodes[node.ID];
                Rhino.Geometry.Point3d pt = sn.Position;
                // xform is applied between mXformToCAD and mXformFromCAD, so it acts in CAD
                // coordinates while the result returns to the stored frame.
                pt.Transform(SolviFen.SolviFen.mXformToCAD);
                pt.Transform(xform);
                pt.Transform(SolviFen.SolviFen.mXformFromCAD);
                // The new node copies the source node's colour, restraint, support, name and axis;
                // loNode is passed both in these attributes and to allocateNode.
                StructNodeAttributes atts = new StructNodeAttributes(sn.objectColor, sn.Restraint, sn.Support, sn.objectName, sn.axis, loNode);
                return allocateNode(pt, atts, loNode, tol, false);
            }
            catch (Exception ) { }
            return null;
        }
        /// <summary>
        /// Copies element id under a new ID taken from the element store starting at loId. The
        /// group is overridden only when group &gt; 0. Both end nodes and the orientation are
        /// transformed. If the element is not a GSALineElem, the cast throws and null is returned.
        /// The same happens when TransformNode returns null, because .ID then throws.
        /// </summary>
        public static IStructBeam TransformBeam(int id, int loId, int loNode, int group, Rhino.Geometry.Transform xform, double tol)
        {
            string accessMessage = "";
            if (CommandHelper.AccessChecker.CheckAccess(ref accessMessage) != CommandHelper.ResultCode.Valid)
            {
                if (DefaultsLoaded)
                    ShowLicenseMessage();
                throw new Exception(accessMessage + EncodedStringTable.GetString(10903) + ErrorMessages.ProductName);
            }
            try
            {
                GSALineElem ge = (GSALineElem)AnalysisModel.Analysis.Elements[id];
                if (ge == null)
                    return null;
                GSALineElem ge2 = new GSALineElem((IStructBeam)ge);
                ge2.objectId = AnalysisModel.Analysis.Elements.NextIndex(loId);
                if (group > 0)
                    ge2.groupId = group;
                if (!(AnalysisModel.Analysis.GsaNodes[ge2.NodeIndices[0]] is StructNode sn))
                    return null;
                // pt1 is the transformed start position, and is kept as the base of the
                // orientation vector when no orientation node exists.
                Rhino.Geometry.Point3d pt = sn.Position;
                pt.Transform(SolviFen.SolviFen.mXformToCAD);
                pt.Transform(xform);
                pt.Transform(SolviFen.SolviFen.mXformFromCAD);
                Rhino.Geometry.Point3d pt1 = pt;
                ge2.NodeIndices[0] = TransformNode(sn, loNode, xform, tol).ID;

                if (!(AnalysisModel.Analysis.GsaNodes[ge2.NodeIndices[1]] is StructNode sn1))
                    return null;
                ge2.NodeIndices[1] = TransformNode(sn1, loNode, xform, tol).ID;
                // The copy enters the model here, before its orientation is set.
                AnalysisModel.Analysis.AddElement(ge2);
                // A positive OrientationNode is an explicit node, so it is copied and transformed
                // like the end nodes and the copy points at the new one.
                if (ge2.OrientationNode > 0)
                {
                    sn = AnalysisModel.Analysis.GsaNodes[ge2.OrientationNode];
                    ge2.OrientationNode = TransformNode(sn, loNode, xform, tol).ID;
                }
                else
                {
                    // The point one unit along the source's local z axis from its plane origin is
                    // scaled to CAD, transformed, and scaled back. v runs from the transformed
                    // start node to that image. For example, origin (0,0,0) and z (0,0,1) give the
                    // reference point (0,0,1) before scaling.
                    Plane p = ge.OrientationPlane();
                    pt = SolviFen.SolviFen.mScaleToCAD * (p.Origin + p.ZAxis);
                    pt.Transform(xform);
                    pt = SolviFen.SolviFen.mScaleFromCAD * pt;
                    Rhino.Geometry.Vector3d v = pt - pt1;
                    ge2.SetOrientation(v, 0);
                }
                return ge2;
            }
            catch (Exception)
            {
            }
            return null;
        }
        /// <summary>
        /// Unlike the other bake methods, event watching is explicitly disabled here. On a normal
        /// exit it is restored to the state read at entry. An element missing from the store is
        /// built from elem and added first.
        /// </summary>
        public static System.Guid bakeElement(RhinoDoc rhinoDoc, IStructElement elem)
        {
            bool enabled = SolviFenUtil.Instance.EventWatcher.IsEnabled();
            SolviFenUtil.Instance.EventWatcher.Disable();
            GSAElement ge = AnalysisModel.Analysis.Elements[elem.ID];
            if (ge == null)
            {
                ge = new GSAElement(elem);
                AnalysisModel.Analysis.AddElement(ge);
            }
            if (!StructureModel.LayerManager.hasLayers)
                StructureModel.LayerManager.createLayers(rhinoDoc, AnalysisModel, true, false);
            GSANode n = AnalysisModel.Analysis.GsaNodes[ge.NodeIndices[0]];
            // End nodes marked as clashed are not baked.
            if (n != null && !n.isClashed)
                bakeNode(rhinoDoc, n);
            n = AnalysisModel.Analysis.GsaNodes[ge.NodeIndices[1]];
            if (n != null && !n.isClashed)
                bakeNode(rhinoDoc, n);
            // The element is always drawn on the 1D layer. The 3D form is drawn only when
            // optDraw3D is set, after its section is available in the store's own type.
            ge.baked(rhinoDoc, StructureModel.LayerManager.layer1D.LayerIndex);
            if (StructureModel.DocOptions.optDraw3D)
            {
                // A section held in another form than the store's is converted; a missing one is
                // left missing.
                if (AnalysisModel.Analysis.SectionProperties[ge.Property] is StructPropSec sps && !(sps is GSASectionProperty))
                {
                    GSASectionProperty gsp = new GSASectionProperty(sps);
                    AnalysisModel.Analysis.SectionProperties.Add(gsp);
                }
                ge.bake(rhinoDoc);
            }
            SolviFenUtil.Instance.EventWatcher.setEvents(enabled);
            return ge.Guid;
        }
        /// <summary>
        /// The node IDs are copied before deletion, since they are read from the element being
        /// removed. Each end node is then passed to releaseNode. An unknown id releases nothing.
        /// </summary>
        public static void releaseElement(int id)
        {
            GSAElement ge = AnalysisModel.Analysis.Elements[id];
            List<int> nodes = new List<int>();
            if (ge != null)
            {
                nodes.AddRange(ge.NodeIndices);
            AnalysisModel.Analysis.DeleteElement(ge, false);
            }
            foreach (int i in nodes)
                releaseNode(i);
        }

        /// <summary>
        /// Ends come from node IDs when these are positive, otherwise from nPt1 or nPt2 scaled by
        /// the model scale. A non-null curve overrides both ends. It also adds a third node at the
        /// parameter mid-point when the curve is not straight, making an ARC_THIRD_PT line. Every
        /// node found or created has its ReferenceCount raised.
        /// </summary>
        public static IStructLine allocateLine(int nodeIDOne, int nodeIDTwo, Rhino.Geometry.Point3d nPt1, Rhino.Geometry.Point3d nPt2, Rhino.Geometry.Curve cl, LineAttributes atts)
        {
            string accessMessage = "";
            if (CommandHelper.AccessChecker.CheckModelAccess(ref accessMessage) != CommandHelper.ResultCode.Valid)
            {
                if (DefaultsLoaded)
                    ShowLicenseMessage();
                throw new Exception(accessMessage + EncodedStringTable.GetString(11007) + ErrorMessages.ProductName);
            }
            try
            {
                double cunv = SolviFen.SolviFen.GetModelScale();
                int n1CID = nodeIDOne, n2CID = nodeIDTwo, cnCID = 0;
                // loId is passed by ref to every node lookup below, so each created node can
                // advance it.
                int loId = AnalysisModel.Analysis.GsaNodes.NextIndex(atts.mLoNodeID);
                StructLine.LINETYPE lineType = StructLine.LINETYPE.LINE;
                bool created = false;
                if (nodeIDOne <= 0 && nPt1 != Rhino.Geometry.Point3d.Unset)
                {
                    Rhino.Geometry.Point3d pt = new Rhino.Geometry.Point3d(nPt1.X * cunv, nPt1.Y * cunv, nPt1.Z * cunv);
                    GSANode n1 = AnalysisModel.Analysis.FindOrCreateNodeReport(pt, ref loId, out created);
                    n1CID = n1.objectId;
                    n1.ReferenceCount++;
                }
                if (nodeIDTwo <= 0 && nPt2 != Rhino.Geometry.Point3d.Unset)
                {
                    Rhino.Geometry.Point3d pt = new Rhino.Geometry.Point3d(nPt2.X * cunv, nPt2.Y * cunv, nPt2.Z * cunv);
                    GSANode n2 = AnalysisModel.Analysis.FindOrCreateNodeReport(pt, ref loId, out created);
                    n2CID = n2.objectId;
                    n2.ReferenceCount++;
                }
                if (cl != null)
                {
                    // The curve is duplicated, so the caller's curve is not moved by the from-CAD
                    // transform.
                    Rhino.Geometry.Curve mCrv = cl.DuplicateCurve();
                    mCrv.Transform(SolviFen.SolviFen.mXformFromCAD);
                    GSANode n1 = AnalysisModel.Analysis.FindOrCreateNodeReport(mCrv.PointAtStart, ref loId, out created);
                    n1CID = n1.objectId;
                    n1.ReferenceCount++;
                    GSANode n2 = AnalysisModel.Analysis.FindOrCreateNodeReport(mCrv.PointAtEnd, ref loId, out created);
                    n2CID = n2.objectId;
                    n2.ReferenceCount++;
                    if (!mCrv.IsLinear())
                    {
                        lineType = StructLine.LINETYPE.ARC_THIRD_PT;
                        // The mid node sits at the middle of the parameter domain, which is not
                        // necessarily the arc-length midpoint; for example, domain [0,10] gives t
                        // = 5.
                        GSANode cn = AnalysisModel.Analysis.FindOrCreateNodeReport(mCrv.PointAt(mCrv.Domain.Mid), ref loId, out created);
                        cnCID = cn.objectId;
                        cn.ReferenceCount++;
                    }
                }
                // If both ends resolve to one node, for example two points within the find
                // tolerance, and there is no arc node, the line is rejected.
                if (n1CID == n2CID && cnCID == 0) //Same point
                    return null;
                // Since cnCID is 0 for straight lines, this also rejects a line whose first or
                // second end stayed 0 because no positive ID and no point were given.
                if (cnCID == n1CID || cnCID == n2CID)//arc mid pt at node in line
                    return null;
                // An existing line joining the two end nodes is returned instead of a new one,
                // whatever its type or mid node.
                LineMember sl = AnalysisModel.Analysis.GsaNodes[n1CID].connectedLine(n2CID);
                if (sl != null)
                    return sl;
                // The line ID is taken from the line store starting at least at 1. The node array
                // always has three slots, with 0 in the third for straight lines.
                sl = new LineMember(AnalysisModel.Analysis.Lines.NextIndex(Math.Max(1, atts.mLoID)), atts.mName, lineType, new int[] { n1CID, n2CID, cnCID }, 0, atts);
                AnalysisModel.Analysis.AddLine(sl);
                return sl;
            }
            catch (Exception e)
            {
                // Errors are printed rather than rethrown, and the caller receives null.
                ggBasic.printMessage(e.Message);
            }
            return null;
        }
        /// <summary>
        /// Copies the stored line when line.ID is found; otherwise it copies the passed object
        /// itself.
        /// </summary>
        public static IStructLine duplicateLine(IStructLine line)
        {
            LineMember sl = AnalysisModel.Analysis.Lines[line.ID];
            if(sl != null)
                return new LineMember(sl);
            return new LineMember(line);
        }
        /// <summary>
        /// Event watching is not disabled here; its state is only read and written back. Both end
        /// nodes are baked without the clash check used in bakeElement.
        /// </summary>
        public static System.Guid bakeLine(RhinoDoc rhinoDoc, IStructLine elem)
        {
            bool enabled = SolviFenUtil.Instance.EventWatcher.IsEnabled();
            LineMember sl = AnalysisModel.Analysis.Lines[elem.ID];
            if (sl == null)
            {
                sl = new LineMember(elem);
                AnalysisModel.Analysis.AddLine(sl);
            }
            if (!StructureModel.LayerManager.hasLayers)
                StructureModel.LayerManager.createLayers(rhinoDoc, AnalysisModel, true, false);
            sl.drawLine();
            GSANode n = AnalysisModel.Analysis.GsaNodes[sl.NodeIndices[0]];
            if (n != null)
                bakeNode(rhinoDoc, n);
            n = AnalysisModel.Analysis.GsaNodes[sl.NodeIndices[1]];
            if (n != null)
                bakeNode(rhinoDoc, n);
            SolviFenUtil.Instance.EventWatcher.setEvents(enabled);
            return sl.Guid;

        }
        public static void releaseCurve(int id)
        {
            // Only the line is removed; its nodes are not released here as they are in
            // releaseElement.
            AnalysisModel.Analysis.RemoveLine(id);
        }
        /// <summary>
        /// An area not yet in Items is built from the argument and added, then drawn after layers
        /// exist.
        /// </summary>
        public static System.Guid bakeArea(RhinoDoc doc, IStructArea area)
        {
            GsaArea ga = AnalysisModel.Analysis.Items[area.ID];
            if (ga == null)
            {
                ga = new GsaArea(area);
                bool ok = AnalysisModel.Analysis.Items.Add(ga);
            }
            if (ga == null)
                return System.Guid.Empty;
            if (!StructureModel.LayerManager.hasLayers)
            StructureModel.LayerManager.createLayers(doc, AnalysisModel, true, false);
            bool enabled = SolviFenUtil.Instance.EventWatcher.IsEnabled();
            ga.drawArea(doc);
            SolviFenUtil.Instance.EventWatcher.setEvents(enabled);
            return ga.Guid;
        }
        public static void releaseArea(int id)
        {
            AnalysisModel.Analysis.Items.RemoveById(id, true);
        }
        /// <summary>
        /// Like bakeElement, except that every node of the element is baked, with no clash filter.
        /// The extruded form is drawn only when optExtrude2d is set.
        /// </summary>
        public static System.Guid bakeFE(RhinoDoc rhinoDoc, IStructFiniteElement elem)
        {
            bool enabled = SolviFenUtil.Instance.EventWatcher.IsEnabled();
            GSAElement ge = AnalysisModel.Analysis.Elements[elem.ID];
            if (ge == null)
            {
            ge = new GSAElement((IStructElement)elem);
            AnalysisModel.Analysis.AddElement(ge);
        }
            if (!StructureModel.LayerManager.hasLayers)
            StructureModel.LayerManager.createLayers(rhinoDoc, AnalysisModel, true, false);
            ge.baked(rhinoDoc, StructureModel.LayerManager.layer1D.LayerIndex);
            // GetUpperBound covers every node slot, whether the element has three nodes or four.
            for (int i = 0; i <= ge.NodeIndices.GetUpperBound(0); i++)
            {
                GSANode n = AnalysisModel.Analysis.GsaNodes[ge.NodeIndices[i]];
                bakeNode(rhinoDoc, n);
}
            if(StructureModel.DocOptions.optExtrude2d)
            ge.bake(rhinoDoc);
            SolviFenUtil.Instance.EventWatcher.setEvents(enabled);
            return ge.Guid;

        }
        /// <summary>
        /// Each mesh vertex becomes a node within the coincidence tolerance, and each face becomes
        /// an element through allocateFE. Faces the shape check acts on are also returned as
        /// shrunken coloured quads in reshapedFaces. The per-face lists are read by face index.
        /// </summary>
        public static List<IStructFiniteElement> MeshGenFE(List<int> propIDs, Mesh mesh, StructElem.StructFiniteElemAtts atts, out List<StructNode> nodes, GSA2dElem.ShapeCheckAcceptance shapeCheck, List<Vector3d> orientations, List<double> rotAngles, IStructNode orientNode, out Mesh reshapedFaces)
        {
            string accessMessage = "";
            if (CommandHelper.AccessChecker.CheckModelAccess(ref accessMessage) != CommandHelper.ResultCode.Valid)
            {
                if (DefaultsLoaded)
                    ShowLicenseMessage();
                throw new Exception(accessMessage + EncodedStringTable.GetString(11139) + ErrorMessages.ProductName);
            }
            // Both out values are set before the early return, so an empty propIDs gives null with
            // an empty node list.
            reshapedFaces = new Mesh();
            nodes= new List<StructNode>();
            if (propIDs == null || propIDs.Count == 0)
                return null;
            List<double> angles = new List<double>();
            if(rotAngles != null)
                angles= rotAngles;
            List<Vector3d> myOrientations = new List<Vector3d>();
            if(orientations != null)
                myOrientations = orientations;
            int loId = Math.Max(1, atts.mLowNodeID);
            
            int nNodes = mesh.Vertices.Count;
            int loProp = propIDs[0];
            // ns maps vertex index to node ID. Vertices within coincTol of each other share one
            // node.
            int[] ns = new int[nNodes];
            GSA2dElem triAdditional;
            List<IStructFiniteElement> fes = new List<IStructFiniteElement>(mesh.Faces.Count);
            bool b = false;
            double fromCAD = SolviFen.SolviFen.mScaleFromCAD;
            // The tolerance is scaled like the coordinates. For example, mCoincTol 0.01 with
            // fromCAD 1000 gives 10 in model units.
            double coincTol = atts.mCoincTol * fromCAD;
            for (int i = 0; i < nNodes; i++)
            {
                Rhino.Geometry.Point3f temp = mesh.Vertices[i];
                GSANode n = AnalysisModel.Analysis.FindOrCreateNodeWithTolerance(new Rhino.Geometry.Point3d(temp.X * fromCAD, temp.Y * fromCAD, temp.Z * fromCAD), ref loId, coincTol, out b);
                n.ReferenceCount++;
                nodes.Add(n);
                ns[i] = n.ID;
            }
            nNodes = mesh.Faces.Count;
            Vector3d v = Vector3d.Unset;
            for (int i = 0; i < nNodes; i++)
            {
                // Past the end of propIDs the last property is kept. For example, propIDs {5,7}
                // over four faces gives 5, 7, 7, 7. Missing angles become 0 and missing
                // orientations Unset.
                if (i < propIDs.Count)
                    loProp = propIDs[i];
                atts.mAngle = i < angles.Count ? angles[i] : 0;
                if (i < myOrientations.Count)
                    v = myOrientations[i];
                else
                    v = Vector3d.Unset;
                Rhino.Geometry.MeshFace mf = mesh.Faces.GetFace(i);
                // For a triangle, Rhino sets D equal to C, so allocateFE receives the third node
                // twice.
                int iA = mf.A, iB = mf.B, iC = mf.C, iD = mf.D;
                triAdditional = null;
                // A non-null triAdditional after the call marks a face that the shape check acted on. It is
                // added to the result as well as highlighted.
                fes.Add(allocateFE(loProp, ns[iA], ns[iB], ns[iC], ns[iD], Point3d.Unset, Point3d.Unset, Point3d.Unset, Point3d.Unset, orientNode, v, atts, ref triAdditional, shapeCheck, out GSA2dElem.ShapeCheckAcceptance acceptance));
                if (triAdditional != null)
                {
                    fes.Add(triAdditional);
                    Rhino.Geometry.Point3f temp = mesh.Vertices[iA], tempB = mesh.Vertices[iB], tempC = mesh.Vertices[iC], tempD = mesh.Vertices[iD];
                    // The highlight uses the raw CAD vertices, shrunk by 0.9 about their average.
                    // For example, corners (0,0,0), (10,0,0), (10,10,0) and (0,10,0) average to
                    // (5,5,0), and the first corner moves to (0.5,0.5,0). For a triangle C counts
                    // twice in the average.
                    Transform xform = Transform.Scale(new Point3f((temp.X + tempB.X + tempC.X + tempD.X)/4, (temp.Y + tempB.Y + tempC.Y + tempD.Y) / 4, (temp.Z + tempB.Z + tempC.Z + tempD.Z) / 4), 0.9);

                    Rhino.Geometry.Point3d pt1 = new Rhino.Geometry.Point3d(temp.X, temp.Y, temp.Z), pt2 = new Rhino.Geometry.Point3d(tempB.X, tempB.Y, tempB.Z), pt3 = new Rhino.Geometry.Point3d(tempC.X, tempC.Y, tempC.Z), pt4 = new Rhino.Geometry.Point3d(tempD.X, tempD.Y, tempD.Z);
                    pt1.Transform(xform);
                    pt2.Transform(xform);
                    pt3.Transform(xform);
                    pt4.Transform(xform);
                    // The colour is red by default, orange-red for a severe warning, and orange
                    // for a warning.
                    System.Drawing.Color meshColour = System.Drawing.Color.Red;
                    if(acceptance == GSA2dElem.ShapeCheckAcceptance.SEVEREWARNING)
                        meshColour = System.Drawing.Color.OrangeRed;
                    else if (acceptance == GSA2dElem.ShapeCheckAcceptance.WARNING)
                        meshColour = System.Drawing.Color.Orange;
                    // Offsetting by the current count makes each quad index only its own four new
                    // vertices.
                    int currCount = reshapedFaces.Vertices.Count;
                    reshapedFaces.Vertices.Add(pt1);
                    reshapedFaces.Vertices.Add(pt2);
                    reshapedFaces.Vertices.Add(pt3);
                    reshapedFaces.Vertices.Add(pt4);
                    reshapedFaces.VertexColors.Add(meshColour);
                    reshapedFaces.VertexColors.Add(meshColour);
                    reshapedFaces.VertexColors.Add(meshColour);
                    reshapedFaces.VertexColors.Add(meshColour);
                    reshapedFaces.Faces.AddFace(currCount, currCount+1, currCount+2, currCount+3);
                }
            }
            // null, rather than an empty mesh, signals that no face was flagged.
            if (reshapedFaces.Vertices.Count == 0)
                reshapedFaces = null;
            return fes;
        }
        public static List<IStructFiniteElement> MeshFacetedBrep(int propID, Rhino.Geometry.Brep facetedBrep, StructElem.StructFiniteElemAtts atts, List<Rhino.Geometry.Point3d> points, double edgeLength, out List<ZenviNia.Structure.StructNode> nodes, bool allowNewVertex)
        {
            string msg = "";
            if (CommandHelper.AccessChecker.CheckModelAccess(ref msg) != CommandHelper.ResultCode.Valid)
            {
                if (DefaultsLoaded)
                    ShowLicenseMessage();
                throw new Exception(msg + EncodedStringTable.GetString(11252) + ErrorMessages.ProductName);
            }
            // These fallback tolerances, 0.00001 and one degree in radians, apply only when there
            // is no active document.
            double ptTol = 0.00001;
            double angleTol = Math.PI / 180.0;
            Rhino.RhinoDoc rd = Rhino.RhinoDoc.ActiveDoc;
            if(rd != null)
            {
                ptTol = rd.ModelAbsoluteTolerance;
                angleTol = rd.ModelAngleToleranceRadians;
            }
            // Forced refinement is set to a tenth of edgeLength. When meshing fails, the mesher's
            // message is thrown.
            Rhino.Geometry.Mesh mesh = FacetedMesher.meshBrep(facetedBrep, points, edgeLength, new FacetedMesher.MeshOptions(ptTol){ setToForceRefine = edgeLength / 10, angleTolerance = angleTol, allowVertexInsertion = allowNewVertex, erroneousMesh = true}, ref msg);
            if (mesh == null)
                throw new Exception(msg);
            Mesh reshaped = new Mesh();
            // Every face gets propID. No orientations or angles are passed, and the shape check is
            // set to ALL. The reshaped-face mesh is not returned to the caller.
            return MeshGenFE(new List<int>() { propID },  mesh, atts, out nodes, GSA2dElem.ShapeCheckAcceptance.ALL, new List<Vector3d>(), new List<double>(), null, out reshaped);
        }
    }
}
