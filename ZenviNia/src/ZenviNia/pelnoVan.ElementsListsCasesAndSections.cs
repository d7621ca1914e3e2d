/*
 * Static helpers on the partial class pelnoVan create and remove objects in the shared store
 * AnalysisModel.Analysis: 2D finite elements, axes, user vehicles, stages, lists, load and
 * analysis cases, combinations and section properties. They also compute tributary-area node
 * loads. Most allocators first pass a licence or access check, then take an ID from the target
 * collection's NextIndex, starting from a requested low ID, and add the new object. Release
 * methods remove objects by ID. allocateFE and releaseFE share node ReferenceCount bookkeeping,
 * and several allocators swallow exceptions and return null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Xml.Serialization;
using System.Windows.Forms;

using Rhino;
using Rhino.Geometry;
using Rhino.DocObjects;
using Rhino.Collections;

using ZenviNia.Geometry;
using System.Collections.Concurrent;
using System.Runtime;
using ZenviNia.Structure.GSA;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;
using System.Drawing.Drawing2D;
using System.Diagnostics.Contracts;
using System.Windows.Forms.VisualStyles;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLoads;
using ZenviNia.Structure.StructLists;
namespace ZenviNia
{
    public partial class pelnoVan
    {
        /// <summary>
        /// Builds one shell element from up to four corners and returns it. Each corner is given
        /// either as a positive existing node ID or, when the ID is zero or negative, as a CAD
        /// point that is matched to a node or creates one. The result is a GSATri3 when the fourth
        /// corner is missing or repeats corner 1 or 3. It is a Quad4Elem when the quad passes the
        /// shape checks. Otherwise it is split into two triangles, and the second one is handed
        /// back in triAdditional. Null is returned for degenerate triangles or on any exception.
        /// </summary>
        public static GSA2dElem allocateFE(int propID, int nodeIDOne, int nodeIDTwo, int nodeIDThree, int nodeIDFour, Point3d pt1, Point3d pt2, Point3d pt3, Point3d pt4, IStructNode orientNode, Vector3d direction, StructElem.StructFiniteElemAtts atts, ref GSA2dElem triAdditional, GSA2dElem.ShapeCheckAcceptance shapeCheck, out GSA2dElem.ShapeCheckAcceptance shape)
        {
            ValidateLicense();
            // The out shape starts at ACCEPTABLE and is lowered only in the checked-quad branch.
            // The triangle, forced-quad and missing-node paths return it unchanged.
            shape = GSA2dElem.ShapeCheckAcceptance.ACCEPTABLE;
            bool bDummy = atts.mDummy;
            double dAngle = atts.mAngle;
            int iGroup = atts.mGroup;
            try
            {
                // Working copies of the corner IDs. They are overwritten with the objectId of any
                // node found or created from a point.
                int n1 = nodeIDOne, n2 = nodeIDTwo, n3 = nodeIDThree, n4 = nodeIDFour;
                // CAD points are multiplied by this factor before node matching, so matching
                // happens in analysis units. With a factor of 0.001, a CAD point (2000, 0, 0) is
                // looked up at (2, 0, 0).
                double dScale = SolviFen.SolviFen.mScaleFromCAD;
                // Passed by ref to FindOrCreateNodeReport and AddMidsideNodes, so every node
                // created during this call advances the same running low ID.
                int lowNodeID = atts.mLowNodeID;
                int lowID = atts.mLowID;
                double tol = StructureModel.DocOptions.pointTol;
                // Becomes false when a positive corner ID has no entry in GsaNodes. In that case
                // the quad branch skips all shape checks and builds a Quad4Elem directly.
                bool b = true;
                bool bNew;
                GSANode t1 = null;
                // A corner with ID ≤ 0 and an Unset point stays at its non-positive ID and gets no
                // node. The triangle test below treats such a fourth corner as absent.
                if (n1 <= 0)
                {
                    if (pt1 != Point3d.Unset)
                    {
                        Point3d pt = new Point3d(pt1.X * dScale, pt1.Y * dScale, pt1.Z * dScale);
                        t1 = AnalysisModel.Analysis.FindOrCreateNodeReport(pt, ref lowNodeID, out bNew);
                        // The node count goes up only for nodes reached through a point here.
                        // Corners given by a positive ID are not counted by this method.
                        n1 = t1.objectId;
                        // ReferenceCount is raised each time an element takes the node. releaseFE later calls
                        // releaseNode for every node of an element it removes.
                        t1.ReferenceCount = t1.ReferenceCount + 1;
                        // The corner point is replaced by the stored node position, in analysis
                        // units, so the later distance and angle checks measure the merged node
                        // rather than the raw CAD point.
                        pt1 = t1.Position;
                    }
                }
                else
                {
                    GSANode t11 = AnalysisModel.Analysis.GsaNodes[n1];
                    if (t11 != null)
                        pt1 = t11.Position;
                    else
                        b = false;
                }
                GSANode t2 = null;
                if (n2 <= 0)
                {
                    if (pt2 != Point3d.Unset)
                    {
                        Point3d pt = new Point3d(pt2.X * dScale, pt2.Y * dScale, pt2.Z * dScale);
                        t2 = AnalysisModel.Analysis.FindOrCreateNodeReport(pt, ref lowNodeID, out bNew);
                        n2 = t2.objectId;
                        t2.ReferenceCount = t2.ReferenceCount + 1;
                        pt2 = t2.Position;
                    }
                }
                else
                {
                    GSANode t11 = AnalysisModel.Analysis.GsaNodes[n2];
                    if (t11 != null)
                        pt2 = t11.Position;
                    else
                        b = false;
                }

                GSANode t3 = null;
                if (n3 <= 0)
                {
                    if (pt3 != Point3d.Unset)
                    {
                        Point3d pt = new Point3d(pt3.X * dScale, pt3.Y * dScale, pt3.Z * dScale);
                        t3 = AnalysisModel.Analysis.FindOrCreateNodeReport(pt, ref lowNodeID, out bNew);
                        n3 = t3.objectId;
                        t3.ReferenceCount = t3.ReferenceCount + 1;
                        pt3 = t3.Position;
                    }
                }
                else
                {
                    GSANode t11 = AnalysisModel.Analysis.GsaNodes[n3];
                    if (t11 != null)
                        pt3 = t11.Position;
                    else
                        b = false;
                }
                GSANode t4 = null;
                // The fourth corner is created from its point only when its ID is non-positive and
                // differs from corners 1 and 3. Every other case goes to the GsaNodes lookup in
                // the else branch.
                if (n4 <= 0 && n4 != n1 && n4 != n3)
                {
                    if (pt4 != Point3d.Unset)
                    {
                        Point3d pt = new Point3d(pt4.X * dScale, pt4.Y * dScale, pt4.Z * dScale);
                        t4 = AnalysisModel.Analysis.FindOrCreateNodeReport(pt, ref lowNodeID, out bNew);
                        n4 = t4.objectId;
                        t4.ReferenceCount = t4.ReferenceCount + 1;
                        pt4 = t4.Position;
                    }
                }
                else
                {
                    GSANode t11 = AnalysisModel.Analysis.GsaNodes[n4];
                    if (t11 != null)
                        pt4 = t11.Position;
                    else
                        b = false;
                }
                GSA2dElem t;
                // A non-positive fourth ID, or one equal to corner 3 or corner 1, makes a triangle
                // from the first three corners.
                if (n4 <= 0 || n3 == n4 || n1 == n4)
                {
                    // Any repeated ID among the three corners returns null and adds no element.
                    // Reference counts raised above are left as they are.
                    if (n1 == n2 || n1 == n3 || n2 == n3)
                        return null;
                    t = new GSATri3(AnalysisModel.Analysis.Elements.NextIndex(lowID), propID, new int[] { n1, n2, n3 });
                    AnalysisModel.Analysis.AddElement(t);
                    // Orientation precedence, repeated for every element built here: an
                    // orientation node wins, then a valid direction vector, and otherwise only the
                    // rotation angle is stored.
                    if (orientNode != null)
                    {
                        t.OrientationNode = orientNode.ID;
                        t.RotationAngle = dAngle;
                    }
                    else if (direction.IsValid)
                        t.SetOrientation(direction, dAngle);
                    else
                        t.RotationAngle = dAngle;
                    t.groupId = atts.mGroup;
                    t.isDummy = atts.mDummy;
                    // atts.Apply runs after groupId and isDummy are set, so anything Apply writes
                    // to those members takes effect over the plain copies.
                    atts.Apply(t);
                    // Midside nodes take their IDs from lowNodeID, which has already been advanced
                    // by the corner nodes created above.
                    if (atts.mAddMidsideNodes)
                        t.AddMidsideNodes(ref lowNodeID);
                    t.objectName = atts.Name;
                }
                else if (shapeCheck == GSA2dElem.ShapeCheckAcceptance.ALL)
                {
                    t = new Quad4Elem(AnalysisModel.Analysis.Elements.NextIndex(lowID), propID, new int[] { n1, n2, n3, n4 });
                    AnalysisModel.Analysis.AddElement(t);
                    if (orientNode != null)
                    {
                        t.OrientationNode = orientNode.ID;
                        t.RotationAngle = dAngle;
                    }
                    else if (direction.IsValid)
                        t.SetOrientation(direction, dAngle);
                    else
                        t.RotationAngle = dAngle;
                    t.groupId = atts.mGroup;
                    t.isDummy = atts.mDummy;
                    atts.Apply(t);
                    if (atts.mAddMidsideNodes)
                        t.AddMidsideNodes(ref lowNodeID);
                }
                else
                {
                    // The element ID is reserved before the checks, because the split path needs
                    // it to pick the second triangle's ID.
                    int i = AnalysisModel.Analysis.Elements.NextIndex(lowID);
                    if (!b)
                    {
                        t = new Quad4Elem(i, propID, new int[] { n1, n2, n3, n4 });
                        AnalysisModel.Analysis.AddElement(t);
                        if (orientNode != null)
                        {
                            t.OrientationNode = orientNode.ID;
                            t.RotationAngle = dAngle;
                        }
                        else if (direction.IsValid)
                            t.SetOrientation(direction, dAngle);
                        else
                            t.RotationAngle = dAngle;
                        t.groupId = atts.mGroup;
                        t.isDummy = atts.mDummy;
                        atts.Apply(t);
                        if (atts.mAddMidsideNodes)
                            t.AddMidsideNodes(ref lowNodeID);
                        return t;
                    }
                    // Shortest and longest of the four edge lengths. For edges 2, 3, 1 and 4, max
                    // ends at 4 and min at 1. The else-if is enough because a new maximum cannot
                    // also be a new minimum.
                    double max = pt1.DistanceTo(pt2), min = max, d = pt2.DistanceTo(pt3);
                    if (d > max)
                        max = d;
                    else if (d < min)
                        min = d;
                    d = pt3.DistanceTo(pt4);
                    if (d > max)
                        max = d;
                    else if (d < min)
                        min = d;
                    d = pt4.DistanceTo(pt1);
                    if (d > max)
                        max = d;
                    else if (d < min)
                        min = d;
                    // The plane through corners 1–3 and the projection of corner 4 onto it measure
                    // how far the quad is from flat.
                    Plane p = new Plane(pt1, pt2, pt3);
                    Vector3d axis = p.ZAxis;
                    Point3d ptp = p.ClosestPoint(pt4);

                    // Each check lowers shape through Math.Min only, to 2, then 1, then ALL as
                    // successive limits are passed. Later checks are skipped once shape reaches 0.
                    // With edges from 1 to 4, the ratio is 4, and it is compared to
                    // AspectRatioLimit1–3 in turn.
                    if (shape != 0) //Check Aspect ratio
                    {
                        double dRat = max / min;
                        if (dRat > AspectRatioLimit1)
                        {
                            shape = (GSA2dElem.ShapeCheckAcceptance)Math.Min((int)shape, 2);
                            if (dRat > AspectRatioLimit2)
                            {
                                shape = (GSA2dElem.ShapeCheckAcceptance)Math.Min((int)shape, 1);
                                if (dRat > AspectRatioLimit3)
                                    shape = GSA2dElem.ShapeCheckAcceptance.ALL;
                            }

                        }
                        if (shape != 0) //Check maximum distortion from plane
                        {
                            // Out-of-plane offset of corner 4 relative to the longest edge. A 0.2
                            // offset on a quad whose longest edge is 4 gives 0.05.
                            double dVal = pt4.DistanceTo(ptp) / max;
                            if (dVal > OffsetRatioLimit1)
                            {
                                shape = (GSA2dElem.ShapeCheckAcceptance)Math.Min((int)shape, 2);
                                if (dVal > MediumTolerance)
                                {
                                    shape = (GSA2dElem.ShapeCheckAcceptance)Math.Min((int)shape, 1);
                                    if (dVal > LargeTolerance)
                                        shape = GSA2dElem.ShapeCheckAcceptance.ALL;
                                }
                            }
                        }
                        // The corner angles between the two edges meeting at each vertex, taken at
                        // corners 1, 2, 3 and 4, are classified by ClassifyShapeCheck. The worst
                        // result is kept.
                        if (shape != 0) //Check for twisted surface
                        {
                            if (shape != 0)
                                shape = (GSA2dElem.ShapeCheckAcceptance)Math.Min((int)shape, (int)ClassifyShapeCheck(ZenviNia.Geometry.BasicOpenNurbs.calcAngleBetweenVectors(pt2 - pt1, pt4 - pt1)));
                            if (shape != 0)
                                shape = (GSA2dElem.ShapeCheckAcceptance)Math.Min((int)shape, (int)ClassifyShapeCheck(ZenviNia.Geometry.BasicOpenNurbs.calcAngleBetweenVectors(pt3 - pt2, pt1 - pt2)));
                            if (shape != 0)
                                shape = (GSA2dElem.ShapeCheckAcceptance)Math.Min((int)shape, (int)ClassifyShapeCheck(ZenviNia.Geometry.BasicOpenNurbs.calcAngleBetweenVectors(pt4 - pt3, pt2 - pt3)));
                            if (shape != 0)
                                shape = (GSA2dElem.ShapeCheckAcceptance)Math.Min((int)shape, (int)ClassifyShapeCheck(ZenviNia.Geometry.BasicOpenNurbs.calcAngleBetweenVectors(pt1 - pt4, pt3 - pt4)));
                        }
                    }
                    // A quad whose resulting level falls below the requested shapeCheck is split
                    // into two triangles. The first keeps ID i, and the second takes the next free
                    // index after i.
                    if (shape < shapeCheck)
                    {
                        int j = AnalysisModel.Analysis.Elements.NextIndex(i + 1);
                        // The split uses the shorter diagonal. Take corners (0,0), (4,0), (5,3)
                        // and (0,3): diagonal 2–4 is 5.0 and diagonal 1–3 is about 5.83, so the
                        // split is along 2–4, giving triangles 1-2-4 and 2-3-4.
                        if (pt2.DistanceTo(pt4) < pt1.DistanceTo(pt3))
                        {
                            t = new GSATri3(i, propID, new int[] { n1, n2, n4 });
                            triAdditional = new GSATri3(j, propID, new int[] { n2, n3, n4 });
                            // The two diagonal nodes are shared by both triangles, so their counts
                            // rise once more. This happens only for nodes this call created or
                            // found from points.
                            if (t2 != null)
                                t2.ReferenceCount = t2.ReferenceCount + 1;
                            if (t4 != null)
                                t4.ReferenceCount = t4.ReferenceCount + 1;
                        }
                        else
                        {
                            t = new GSATri3(i, propID, new int[] { n1, n2, n3 });
                            triAdditional = new GSATri3(j, propID, new int[] { n3, n4, n1 });
                            if (t1 != null)
                                t1.ReferenceCount = t1.ReferenceCount + 1;
                            if (t3 != null)
                                t3.ReferenceCount = t3.ReferenceCount + 1;
                        }
                        AnalysisModel.Analysis.AddElement(t);
                        AnalysisModel.Analysis.AddElement(triAdditional);
                        // triAdditional receives the same orientation, group, dummy flag,
                        // attributes and midside nodes that the shared tail below gives t.
                        if (orientNode != null)
                        {
                            triAdditional.OrientationNode = orientNode.ID;
                            triAdditional.RotationAngle = dAngle;
                        }
                        else if (direction.IsValid)
                            triAdditional.SetOrientation(direction, dAngle);
                        else
                            triAdditional.RotationAngle = dAngle;
                        triAdditional.groupId = atts.mGroup;
                        triAdditional.isDummy = atts.mDummy;
                        atts.Apply(triAdditional);
                        if (atts.mAddMidsideNodes)
                            triAdditional.AddMidsideNodes(ref lowNodeID);
                    }
                    else
                    {
                        // A quad that meets the requested level is kept whole, and triAdditional
                        // is not assigned.
                        t = new Quad4Elem(i, propID, new int[] { n1, n2, n3, n4 });
                        AnalysisModel.Analysis.AddElement(t);
                    }
                    // Shared tail for t from the checked branch, whether it is the first triangle
                    // of a split or the accepted quad.
                    if (orientNode != null)
                    {
                        t.OrientationNode = orientNode.ID;
                        t.RotationAngle = dAngle;
                    }
                    else if (direction.IsValid)
                        t.SetOrientation(direction, dAngle);
                    else
                        t.RotationAngle = dAngle;
                    t.groupId = atts.mGroup;
                    t.isDummy = atts.mDummy;
                    atts.Apply(t);
                    if (atts.mAddMidsideNodes)
                        t.AddMidsideNodes(ref lowNodeID);
                }

                return t;
            }
            catch (Exception e)
            {
            }
            // Reached when any exception is thrown above. The catch discards it, so callers see
            // only null, and any nodes or elements added before the failure stay in the store.
            return null;

        }
        /// <summary>
        /// Returns an unregistered copy of a 2D element. When the store holds an element with the
        /// same ID, that stored element is copied instead of the argument; the cast there throws if
        /// the stored element is not a GSA2dElem. Anything that is not a GSATri3 is copied as a
        /// Quad4Elem.
        /// </summary>
        public static IStructFiniteElement duplicateFE(IStructFiniteElement elem)
        {
            GSA2dElem elementTemp = (GSA2dElem)AnalysisModel.Analysis.Elements[elem.ID];
            if (elementTemp != null)
            {
                if (elementTemp is GSATri3)
                    return new GSATri3((IStructFiniteElement)elementTemp);
                return new Quad4Elem((IStructFiniteElement)elementTemp);
            }
            if (elem is GSATri3)
                return new GSATri3(elem);
            return new Quad4Elem(elem);
        }
        /// <summary>
        /// Removes a 2D element and calls releaseNode for each of its node indices. A missing ID,
        /// or an element that is not a GSA2dElem, does nothing.
        /// </summary>
        public static void releaseFE(int id)
        {
            GSA2dElem elementTemp = AnalysisModel.Analysis.Elements[id] as GSA2dElem;
            if (elementTemp != null)
            {
                // The indices are copied to a list first, so the loop reads a snapshot taken
                // before RemoveElement is called on the element.
                List<int> nodes = elementTemp.NodeIndices.ToList();
                AnalysisModel.Analysis.RemoveElement(elementTemp, false);
                foreach (int nodeId in nodes)
                    releaseNode(nodeId);
                AnalysisModel.Analysis.RemoveElement(elementTemp, true);
            }
        }
        /// <summary>
        /// Adds an axis only for a valid plane, with its ID taken from NextIndex(loID). An invalid
        /// plane or an exception returns null.
        /// </summary>
        public static IStructAxis allocateAxis(int loID, string name, Plane plane, STRUCTAXISTYPE type)
        {
            ValidateLicense();
            try
            {
                if (plane.IsValid)
                {
                    StructAxis a = new StructAxis(AnalysisModel.Analysis.Axes.NextIndex(loID), name, type, plane);
                    AnalysisModel.Analysis.Axes.Add(a);
                    return a;
                }
            }
            catch (Exception e)
            {
            }
            return null;
        }
        public static void releaseAxis(int id)
        {
            // Removal goes by ID only. Elements that still name this axis are not touched here.
            AnalysisModel.Analysis.Axes.RemoveById(id, false);
        }
        /// <summary>
        /// Each ID is removed in turn, with the same false flag used by the other release helpers.
        /// </summary>
        public static void releasePaths(List<int> ids)
        {
            foreach (int id in ids)
                AnalysisModel.Analysis.PathVehicles.RemoveById(id, false);
        }
        /// <summary>
        /// User vehicles always start the ID search at 1. Exceptions from construction or Add are
        /// swallowed and give null.
        /// </summary>
        public static UserVehicle allocateUserVehicle(string name, double width, List<VehicleAxle> axles)
        {
            ValidateLicense();
            try
            {
                UserVehicle uv = new UserVehicle(AnalysisModel.Analysis.UserVehicles.NextIndex(1), name, width, axles);
                AnalysisModel.Analysis.UserVehicles.Add(uv);
                return uv;
            }
            catch (Exception e)
            {
            }
            return null;
        }
        public static void releaseUserVehicle(List<int> ids)
        {
            foreach (int id in ids)
                AnalysisModel.Analysis.UserVehicles.RemoveById(id, false);
        }
        public static void releaseMovingBridgeLoad(List<int> ids)
        {
            foreach (int id in ids)
                AnalysisModel.Analysis.MovingLoads.RemoveById(id, false);
        }
        public static void releasePathLoad(List<int> ids)
        {
            foreach (int id in ids)
                AnalysisModel.Analysis.PathLoads.RemoveById(id, false);
        }
        public static void releaseAlignments(List<int> ids)
        {
            foreach (int id in ids)
                AnalysisModel.Analysis.Alignments.RemoveById(id, false);
        }
        /// <summary>
        /// The stage keeps its own objectId unless that ID is ≤ 0 or Stages[st.ID] is already
        /// occupied. In those cases it is renumbered from NextIndex(1). The final ID is returned.
        /// </summary>
        public static int allocateStage(StructStage st)
        {
            ValidateLicense();
            int lowID = st.objectId;
            if (lowID <= 0 || AnalysisModel.Analysis.Stages[st.ID] != null)
                st.objectId = AnalysisModel.Analysis.Stages.NextIndex(1);
            AnalysisModel.Analysis.Stages.Add(st);
            return st.objectId;
        }
        public static void releaseStage(int id)
        {
            AnalysisModel.Analysis.Stages.RemoveById(id, false);
        }
        /// <summary>
        /// An empty ids list returns null and adds nothing. The ID search starts at loiD, raised to
        /// 1 when it is lower.
        /// </summary>
        public static StructList allocateList(StructListType type, int loiD, string name, List<string> ids, Color col)
        {
            ValidateLicense();
            if (ids.Count == 0) return null;
            int iNum = AnalysisModel.Analysis.ListStore.NextIndex(Math.Max(1, loiD));
            // An empty name is replaced by a prefix from the string table followed by the list
            // number. A null name is not empty, so it passes through unchanged.
            string sName = name == "" ? EncodedStringTable.GetString(11374) + iNum.ToString() : name;
            // The IDs are joined into one definition string with a separator from the string
            // table. expand is called on it before the list is stored.
            string sList = string.Join(EncodedStringTable.GetString(11386), ids);
            StructList l = new StructList(iNum, sName, type, sList, AnalysisModel);
            l.expand();
            l.objectColor = col;
            AnalysisModel.Analysis.ListStore.Add(l);
            return l;
        }
        public static List<int> expandList(StructList list)
        {
            ValidateLicense();
            // Resolution is done against the whole ListStore, so the list's IDs are read in the
            // context of every other list held there.
            return list.getIDs(AnalysisModel.Analysis.ListStore);
        }
        public static void bakeList(int id)
        {
            StructList list = AnalysisModel.Analysis.ListStore[id];
            if (list != null)
            {
                // Adds a fresh StructList built from the stored list's ID, name, type and
                // definition. The stored object's colour is not passed to the constructor.
                AnalysisModel.Analysis.ListStore.Add(new StructList(list.objectId, list.objectName, list.Type, list.Definition, AnalysisModel));
            }
        }
        public static void releaseList(int id)
        {
            AnalysisModel.Analysis.ListStore.RemoveById(id, false);
        }
        public static void remoteOpen(GSAVersion version, string path)
        {
            // A failed access check shows the licence message only once defaults are loaded, but
            // it always throws. The file is opened only on success.
            CommandHelper.ResultCode result = CommandHelper.AccessChecker.bnx();
            if (result != CommandHelper.ResultCode.Success)
            {
                if (DefaultsLoaded)
                    ShowLicenseMessage();
                throw new Exception(EncodedStringTable.GetString(11376) + ErrorMessages.ProductName);
            }
            AnalysisModel.OpenFileWithDialog(path, version);
        }
        public static List<StructLoad> tribAreaLoads(List<IStructBeam> elements, List<Brep> loadings, List<StructLoadCase> cases, Plane StructureReference, Plane loadReference, int maxFaceEdgeCount, double SIscale, Vector3d optLoadDir, bool projectedAreas, List<double> areas, List<Curve> tribAreaPerims)
        {
            string message = "";
            // Same gate as remoteOpen. The checker's message is prefixed to the thrown text.
            CommandHelper.ResultCode result = CommandHelper.AccessChecker.boe(ref message);
            if (result != CommandHelper.ResultCode.Success)
            {
                if (DefaultsLoaded)
                    ShowLicenseMessage();
                throw new Exception(message + EncodedStringTable.GetString(11451) + ErrorMessages.ProductName);
            }
            // A face edge limit of 2 or less means no limit on nodes per face.
            int maxNodes = int.MaxValue;
            if (maxFaceEdgeCount > 2)
                maxNodes = maxFaceEdgeCount;
            TribAreaCalculator m = new TribAreaCalculator(elements, AnalysisModel, false, true, true, maxNodes) { dqm = false };
            Vector3d v2 = Vector3d.Unset;
            if (optLoadDir.IsValid)
                v2 = new Vector3d(optLoadDir.X, optLoadDir.Y, optLoadDir.Z);
            // ComputeNodeLoads also fills tribAreaPerims and areas, which the caller reads back
            // after this method returns.
            List<StructLoadNode> nodeLoads = m.ComputeNodeLoads(loadings, cases, StructureReference, loadReference, optLoadDir, projectedAreas, SIscale, tribAreaPerims, areas);
            List<StructLoad> sl = new List<StructLoad>(nodeLoads.Count);
            // The new loads get consecutive IDs after the current last load ID. With Last equal to
            // 20 and three loads, they become 21, 22 and 23.
            int index = AnalysisModel.Analysis.Loads.Last + 1;
            for (int i = 0; i < nodeLoads.Count; i++)
            {
                StructLoad ld = nodeLoads[i];
                ld.objectId = index++;
                AnalysisModel.Analysis.Loads.Add(ld);
                sl.Add(ld);
            }

            // Perimeter curves are transformed in place back to CAD coordinates, the reverse of
            // the scaling allocateFE applies to input points. Null entries are skipped.
            for (int i = 0; i < tribAreaPerims.Count; i++)
            {
                Curve c = tribAreaPerims[i];
                if (c != null)
                {
                    c.Transform(ZenviNia.SolviFen.SolviFen.mXformToCAD);
                    tribAreaPerims[i] = c;
                }
            }
            return sl;
        }
        /// <summary>
        /// The load case is always renumbered, with the search starting at its own objectId or 1,
        /// whichever is larger. The assigned ID is returned.
        /// </summary>
        public static int allocateLoadCase(StructLoadCase lc)
        {
            ValidateLicense();
            StructLoadCase sla = lc;
            int i = AnalysisModel.Analysis.LoadCases.NextIndex(Math.Max(lc.objectId, 1));
            sla.objectId = i;
            AnalysisModel.Analysis.LoadCases.Add(lc);
            return lc.objectId;
        }
        /// <summary>
        /// The case keeps its ID unless that ID is ≤ 0 or already taken. It is also added to its
        /// task's Cases when that task exists, so releaseAnalysisCase must undo both.
        /// </summary>
        public static int allocateAnalysisCase(StructAnalysisCase ac)
        {
            ValidateLicense();
            int id = ac.objectId;
            if (id <= 0 || AnalysisModel.Analysis.AnalysisCases[ac.objectId] != null)
            {
                StructAnalysisCase sac = ac;
                sac.objectId = AnalysisModel.Analysis.AnalysisCases.NextIndex(Math.Max(1, ac.objectId));
            }
            StructTask st = AnalysisModel.Analysis.Tasks[ac.TaskId];
            if (st != null)
                st.Cases.Add(ac);
            AnalysisModel.Analysis.AnalysisCases.Add(ac);
            return ac.objectId;
        }
        public static void releaseAnalysisCase(int id)
        {
            // The case is detached from its task before it is removed from the store. An ID with
            // no case skips the task step.
            StructAnalysisCase sc = AnalysisModel.Analysis.AnalysisCases[id];
            if (sc != null)
            {
                StructTask st = AnalysisModel.Analysis.Tasks[sc.TaskId];
                if (st != null)
                    st.Cases.Remove(sc);
            }
            AnalysisModel.Analysis.AnalysisCases.RemoveById(id, false);
        }
        public static void releaseLoadCase(int id)
        {
            AnalysisModel.Analysis.LoadCases.RemoveById(id, false);
        }
        public static StructLoadCaseCombination allocateCaseCombination(int loID, string name, string combination)
        {
            ValidateLicense();
            // The search for a free combination ID starts at loID, raised to 1 when it is lower.
            StructLoadCaseCombination c = new StructLoadCaseCombination(AnalysisModel.Analysis.LoadCombinations.NextIndex(Math.Max(1, loID)), name, combination);
            AnalysisModel.Analysis.LoadCombinations.Add(c);
            return c;
        }
        public static void releaseCaseCombination(int id)
        {
            AnalysisModel.Analysis.LoadCombinations.RemoveById(id, false);
        }
        public static void resetDatabase()
        {
            AnalysisModel.Analysis.Reset(false);
        }
        public static void clearLoads(List<int> existing)
        {
            foreach (int id in existing)
                AnalysisModel.Analysis.Loads.RemoveById(id, false);
        }
        public static GSASectionProperty findSection(string name)
        {
            // Name lookups return whatever getByName yields for an unknown name. No entry is
            // created here.
            return AnalysisModel.Analysis.SectionProperties.getByName(name);
        }
        public static StructMaterial findMaterial(string name)
        {
            return AnalysisModel.Analysis.Materials.getByName(name);
        }
        /// <summary>
        /// A null or empty name takes the profile's title. A name starting with either string-table
        /// prefix is parsed, and its title is used when parsing succeeds.
        /// </summary>
        public static GSASectionProperty allocateSection(StructBaseProperties profile, string def, string name, StructMaterial material, StructPropSec.Parameters prms, GSAVersion version)
        {
            ValidateLicense();
            if (string.IsNullOrEmpty(name))
            {
                name = profile.Title;
            }
            else if (name.StartsWith(EncodedStringTable.GetString(11507)) || name.StartsWith(EncodedStringTable.GetString(11522)))
            {
                StructBaseProperties temp_prop = StructBaseProperties.Parse(name);
                if (temp_prop != null)
                    name = temp_prop.Title;
            }

            // The ID search starts at prms.LocalId.
            GSASectionProperty sp = new GSASectionProperty(AnalysisModel.Analysis.SectionProperties.NextIndex(prms.LocalId), name, material, prms);
            {
                StructBaseProperties t = profile;
                // With a profile given, the supplied definition text is used, or the profile's
                // ToString when def is empty. The section is stored straight away.
                if (t != null)
                {
                    sp.SectionProperties = t;
                    if (!string.IsNullOrEmpty(def))
                        sp.DefinitionText = def;
                    else
                        sp.DefinitionText = sp.SectionProperties.ToString();
                    AnalysisModel.Analysis.SectionProperties.Add(sp);
                    return sp;
                }
            }
            // Reached only when profile is null. The section is then built through
            // SetFromProperties, and it is stored only if that returns true; otherwise null is
            // returned.
            if (sp.SetFromProperties(profile, name, 1, version))
            {
                AnalysisModel.Analysis.SectionProperties.Add(sp);
                return sp;
            }
            return null;
        }
        /// <summary>
        /// The ID is worked out before any parsing. It is consumed only when a section is actually
        /// added.
        /// </summary>
        public static GSASectionProperty allocateSection(string profile, string name, StructMaterial material, StructPropSec.Parameters prms)
        {
            ValidateLicense();
            int loId = AnalysisModel.Analysis.SectionProperties.NextIndex(prms.LocalId);
            StructBaseProperties sp = null;
            // An empty profile builds properties from the name itself. A non-empty profile is
            // parsed and, when it parses and no name was given, becomes the name.
            if (string.IsNullOrEmpty(profile))
                sp = new StructBaseProperties(name);
            else
            {
                sp = StructBaseProperties.Parse(profile);
                if (sp != null && string.IsNullOrEmpty(name))
                    name = profile;
            }
            // A name still empty at this point throws rather than returning null.
            if (string.IsNullOrEmpty(name))
                throw new Exception(EncodedStringTable.GetString(11544));
            if (name.StartsWith(EncodedStringTable.GetString(11556)) || name.StartsWith(EncodedStringTable.GetString(11612)))
            {
                StructBaseProperties temp_prop = StructBaseProperties.Parse(name);
                if (temp_prop != null)
                    name = temp_prop.Title;
            }
            // A profile string that failed to parse gives null, after the name checks above.
            if (sp == null)
                return null;

            GSASectionProperty temp = new GSASectionProperty(loId, name, material, prms);
            temp.Name = name;

            temp.SectionProperties = sp;
            temp.DefinitionParseable = false;
            // Catalogue lookup always uses GSAVersion.v10. On success the properties are flagged
            // as catalogue; otherwise the definition text falls back to the properties' ToString.
            if (temp.ApplyCatalogueDefinition(sp.Title, GSAVersion.v10))
                sp.mIsCatalogue = true;
            else
                temp.DefinitionText = sp.ToString();
            AnalysisModel.Analysis.SectionProperties.Add(temp);
            return temp;
        }
        public static GSASectionProperty allocateSection(GeometryBase profile, string name, StructMaterial material, StructPropSec.Parameters prms)
        {
            ValidateLicenseSecondary();
            GSASectionProperty sp = new GSASectionProperty(AnalysisModel.Analysis.SectionProperties.NextIndex(prms.LocalId), name, material, prms);
            // Works on a duplicate of the profile geometry, so SetFromGeometry receives the copy
            // rather than the caller's object.
            GeometryBase g = profile.Duplicate();
            double d = prms.Tolerance;
            // A tolerance below 1e-9, including zero or a negative value, is replaced by 0.0001.
            if (d < 0.000000001)
                d = 0.0001;
            if (sp.SetFromGeometry(g, d, RhinoDoc.ActiveDoc.ModelAngleToleranceRadians))
            {
                AnalysisModel.Analysis.SectionProperties.Add(sp);
                return sp;
            }

            return null;
        }
        public static void releaseSectionProperty(int id)
        {
            // When the ID equals the store's Count, the last entry is removed by position. With
            // Count 5 and ID 5, this is RemoveAt(4).
            if (id == AnalysisModel.Analysis.SectionProperties.Count)
            {
                AnalysisModel.Analysis.SectionProperties.RemoveAt(id - 1);
                return;
            }
            // Any other ID adds a dummy property carrying that ID instead of removing an entry.
            // With Count 5 and ID 3, a dummy with ID 3 is added.
            GSASectionProperty temp = new GSASectionProperty(id) { isDummy = true };
            AnalysisModel.Analysis.SectionProperties.Add(temp);
        }
    }
}
