/*
 * Adds static helpers to the partial class that build structural analysis data and register it in
 * the shared AnalysisModel.Analysis collections. One helper bakes the model through the COM
 * automation object, reads form-found node positions and moves extracted results back into CAD
 * coordinates. Others chain beams along a curve with sections cut from a brep, or turn meshes into
 * finite elements with ties along shared naked edges. The rest are allocate/release pairs for grid
 * planes, grid surfaces, paths, loads, alignments and influence records. Geometry goes to analysis
 * space through mXformFromCAD or mScaleFromCAD and returns through mXformToCAD.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Rhino;
using Rhino.Geometry;
using Rhino.Commands;
using Rhino.DocObjects;
using Rhino.Collections;
using ZenviNia.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.GSA;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.StructLoads;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.Results;

namespace ZenviNia
{
    public partial class pelnoVan
    {
        /// <summary>
        /// Bakes the model, reads the node positions of load case task into the returned list, and,
        /// when tasks is non-empty, adds and runs further cases. Results land in results and are
        /// converted in place. The COM connection is closed only when closeFile is true.
        /// </summary>
        public static List<Point3d> formFind(StructureAnalysisModel.BakeOptions bakeOptions, bool closeFile, int task, List<StructLoad> prestress, List<int> tasks, List<ResultsExtract> extractResults, List<List<object>> results)
        {
            GSAComAuto gsaCom = bakeOptions.ComAuto;
            GSAComAuto analysis = gsaCom;
            string message = "";
            // BakeModel reports through message, which is not read afterwards here.
            AnalysisModel.BakeModel(bakeOptions, ref message);

            List<Point3d> formFoundPoints = new List<Point3d>();
            // ReadLoadCaseNodes fills formFoundPoints and returns an id that AddAnalysisCases uses
            // as the reference case for the extra tasks.
            int taskID = AnalysisModel.ReadLoadCaseNodes(analysis, task, formFoundPoints, prestress);
            if (tasks.Count > 0)
            {
                AnalysisModel.AddAnalysisCases(analysis, tasks, taskID);
                // Only tasks, extractResults and results carry data here; the other list arguments
                // are empty. The loop below converts whatever the call leaves in results.
                AnalysisModel.ExecuteGwaCommands(false, false, bakeOptions.ComAuto, new List<string>(), tasks, new List<string>(), new List<int>(), new List<string>(), new List<string>(), new List<Point3d>(), extractResults, results);
                for (int i = 0; i < results.Count; i++)
                {
                    foreach (object o in results[i])
                    {
                        // Geometry is transformed in place and then skipped, so it never reaches
                        // the stress check below.
                        GeometryBase gb = o as GeometryBase;
                        if (gb != null) { gb.Transform(SolviFen.SolviFen.mXformToCAD); continue; }

                        ResultSet2dElementsPrincipalStress stressResult = o as ResultSet2dElementsPrincipalStress;
                        if(stressResult != null)
                        {
                            for (int j = 0; j < stressResult.mLocations.Count; j++)
                            {
                                // pt is a local copy of the struct, so the transformed value has
                                // to be written back into mLocations for the change to persist.
                                Point3d pt = stressResult.mLocations[j];
                                pt.Transform(SolviFen.SolviFen.mXformToCAD);
                                stressResult.mLocations[j] = pt;
                            }
                        }
                    }
                }
            }
            if (closeFile) AnalysisModel.CloseComAuto(analysis);
            // OLE alerts are turned back on whether or not the file was closed.
            Rhino.Runtime.HostUtils.DisplayOleAlerts(true);
            return formFoundPoints;
        }
        /// <summary>
        /// Checks the license, then hands off to BakeFromFile, which can set the COM object through
        /// the ref argument.
        /// </summary>
        public static bool saveModel(string filepath, string templatePath, GSAVersion version, bool closeFile, ref object GSAComAuto)
        {
            ValidateLicense();
            return AnalysisModel.BakeFromFile(filepath, templatePath, version, closeFile, ref GSAComAuto);
        }
        /// <summary>
        /// Divides c into num segments and makes a node at each division point plus one line
        /// element per segment. For each segment it cuts brep with a plane through the segment's
        /// midpoint, turns the cut curves into profile polylines in analysis units, and allocates a
        /// perimeter section for that element. For an open curve, num = 3 gives four parameters,
        /// four nodes and three elements. Nodes, elements and sections are appended to the ref
        /// lists. The method returns true in every case.
        /// </summary>
        public static bool generatePerimeterBeams(Curve c, Brep brep, StructMaterial mat, int num, List<Point3d> pts, List<StructElem.StructCurveElemAtts> batts, List<StructPropSec.Parameters> satts, double tol, ref List<StructNode> nodes, ref List<IStructBeam> elems, ref List<StructPropSec> sections)
        {
            double[] cds = c.DivideByCount(num, true);
            StructElem.StructCurveElemAtts elemAtts = new StructElem.StructCurveElemAtts();
            StructPropSec.Parameters secAtts = new StructPropSec.Parameters();
            // The first element attributes decide where the start node is placed, before the loop
            // picks attributes per segment.
            if (batts != null && batts.Count > 0)
                elemAtts = batts[0];

            StructNode startNode = allocateNode(c.PointAtStart, null, elemAtts.mLowNodeID, elemAtts.mTolerance, true);
            nodes.Add(startNode);            

            Point3d[] testPts = new Point3d[0];
            for (int k = 1; k < cds.Length; k++)
            {
                // Segment k uses entry k-1. When a list is shorter than the segment count, the
                // last entry read stays in effect; with no section list, default Parameters are
                // used.
                if (batts != null && k - 1 < batts.Count) elemAtts = batts[k - 1];
                if (satts != null && k - 1 < satts.Count) secAtts = satts[k - 1];
                StructNode endNode = allocateNode(c.PointAt(cds[k]), null, elemAtts.mLowNodeID, elemAtts.mTolerance, true);
                nodes.Add(endNode);

                // The midpoint is taken in parameter space, so on unevenly parameterised curves it
                // need not be the midpoint by length.
                double cd = (cds[k] + cds[k - 1]) / 2.0;
                Point3d pt = c.PointAt(cd);

                GSALineElem elem = CreateLineElement(elemAtts, 0, startNode.ID, endNode.ID, Point3d.Unset, Point3d.Unset, null, 0, Point3d.Unset, 0);
                Vector3d ev = elem.OrientationPlane().ZAxis;
                Vector3d dir = endNode.Point - startNode.Point;
                dir.Unitize();
                ev.Unitize();
                Vector3d cross = Vector3d.CrossProduct(ev, dir);
                // The plane's normal is xAxis × yAxis = (ev × dir) × ev, which is the part of dir
                // perpendicular to ev, so the cut is a cross-section through the segment.
                Plane plane = new Plane(pt, cross, ev);

                Curve[] intxn = new Curve[0];
                // The angle tolerance is used by Simplify and by processProfile; the distance
                // tolerance tol comes from the caller.
                double tol1 = RhinoDoc.ActiveDoc.ModelAngleToleranceRadians;
                // When the intersection fails or gives no curves, no section is made and the
                // element keeps whatever property CreateLineElement gave it.
                if (Rhino.Geometry.Intersect.Intersection.BrepPlane(brep, plane, tol, out intxn, out testPts) && intxn.Length > 0)
                {
                    Curve[] joined = Curve.JoinCurves(intxn);
                    List<Polyline> polys = new List<Polyline>(joined.Length);
                    for (int i1 = 0; i1 < joined.Length; i1++)
                    {
                        Curve crv = joined[i1];
                        // Simplify returns null when it cannot simplify, so the unsimplified curve
                        // is kept.
                        crv = crv.Simplify(CurveSimplifyOptions.All, tol, tol1) ?? crv;
                        // The two basis changes re-express the cut in the cutting plane's local
                        // frame and then reorient it between WorldXY and WorldYZ before scaling
                        // into analysis coordinates.
                        crv.Transform(Transform.ChangeBasis(Plane.WorldXY, plane));
                        crv.Transform(Transform.ChangeBasis(Plane.WorldYZ, Plane.WorldXY));
                        crv.Transform(SolviFen.SolviFen.mXformFromCAD);
                        // The profile tolerances come from the first section entry, when one is
                        // given, for every segment, whichever entry secAtts currently holds.
                        StructPropSec.Parameters tolAtts = (satts != null && satts.Count > 0) ? satts[0] : secAtts;
                        polys.Add(CurveUtils.processProfile(crv, tolAtts.Tolerance, tolAtts.Tolerance * 2.0, tol1));
                    }
                    // All joined loops from one cut go into a single perimeter profile.
                    StructGeoPerim prof = new StructGeoPerim(polys, tol, 1.0);
                    // The section name is the element name plus the segment number, so segment 2
                    // of "Rib" becomes "Rib - 2".
                    StructPropSec section = allocateSection(prof.Title, elemAtts.Name + " - " + (k).ToString(), mat, secAtts);
                    elem.Property = section.ID;
                    sections.Add(section);
                }

                // The end node becomes the next start node, so consecutive elements share a node
                // instead of getting duplicates.
                startNode = endNode;
                elems.Add(elem);
            }

            return true;
        }
        /// <summary>
        /// Works like generatePerimeterBeams, with two differences. The tolerances come from the
        /// active document, and each cut can be offset by half of thick before it becomes a
        /// freeform section that carries thick. It returns true in every case.
        /// </summary>
        public static bool generateLineSegBeams(Curve c, Brep brep, double thick, StructMaterial mat, int num, bool offset, List<StructElem.StructCurveElemAtts> batts, List<StructPropSec.Parameters> satts, ref List<StructNode> nodes, ref List<IStructBeam> elems, ref List<StructPropSec> sections)
        {
            double[] cds = c.DivideByCount(num, true);
            StructElem.StructCurveElemAtts elemAtts = new StructElem.StructCurveElemAtts();
            StructPropSec.Parameters secAtts = new StructPropSec.Parameters();
            if (batts != null && batts.Count > 0)
                elemAtts = batts[0];

            StructNode startNode = allocateNode(c.PointAtStart, null, elemAtts.mLowNodeID, elemAtts.mTolerance, true);
            nodes.Add(startNode);            

            // This tolerance is in CAD units; where it is used after the curves move into analysis
            // space it is multiplied by mScaleFromCAD.
            double tol = RhinoDoc.ActiveDoc.ModelAbsoluteTolerance;
            double tol1 = RhinoDoc.ActiveDoc.ModelAngleToleranceRadians;
            Point3d[] testPts = new Point3d[0];
            for (int k = 1; k < cds.Length; k++)
            {
                if (batts != null && k - 1 < batts.Count) elemAtts = batts[k - 1];
                if (satts != null && k - 1 < satts.Count) secAtts = satts[k - 1];
                StructNode endNode = allocateNode(c.PointAt(cds[k]), null, elemAtts.mLowNodeID, elemAtts.mTolerance, true);
                nodes.Add(endNode);

                double cd = (cds[k] + cds[k - 1]) / 2.0;
                Point3d pt = c.PointAt(cd);

                GSALineElem elem = CreateLineElement(elemAtts, 0, startNode.ID, endNode.ID, Point3d.Unset, Point3d.Unset, null, 0, Point3d.Unset, 0);
                Vector3d ev = elem.OrientationPlane().ZAxis;
                Vector3d dir = endNode.Point - startNode.Point;
                dir.Unitize();
                ev.Unitize();
                Vector3d cross = Vector3d.CrossProduct(ev, dir);
                Plane plane = new Plane(pt, cross, ev);

                Curve[] intxn = new Curve[0];
                if (Rhino.Geometry.Intersect.Intersection.BrepPlane(brep, plane, tol, out intxn, out testPts) && intxn.Length > 0)
                {
                    Curve[] joined = Curve.JoinCurves(intxn);
                    List<Polyline> polys = new List<Polyline>(joined.Length);
                    for (int j = 0; j < joined.Length; j++)
                    {
                        Curve crv = joined[j];
                        crv.Transform(Transform.ChangeBasis(Plane.WorldXY, plane));
                        crv.Transform(Transform.ChangeBasis(Plane.WorldYZ, Plane.WorldXY));
                        crv.Transform(SolviFen.SolviFen.mXformFromCAD);

                        // The offset is half the thickness, measured in the plane whose normal is
                        // the world X axis, toward the side of the origin. Only the first offset
                        // curve is kept.
                        if (offset) crv = crv.Offset(Point3d.Origin, Vector3d.XAxis, thick / 2.0, tol* SolviFen.SolviFen.mScaleFromCAD, CurveOffsetCornerStyle.None)[0];
                        StructPropSec.Parameters tolAtts = (satts != null && satts.Count > 0) ? satts[0] : secAtts;
                        polys.Add(CurveUtils.processProfile(crv, tolAtts.Tolerance, tolAtts.Tolerance * 2.0, tol1));
                    }
                    // The single thickness value applies to every polyline in the profile.
                    FreeformProperties lineThick = new FreeformProperties(polys, new List<double>() { thick });
                    StructPropSec section = allocateSection(lineThick.Title, elemAtts.Name + " - " + (k).ToString(), mat, secAtts);
                    elem.Property = section.ID;
                    sections.Add(section);
                }

                startNode = endNode;
                elems.Add(elem);
            }

            return true;
        }
       
        /// <summary>
        /// Checks access first; on failure it shows the license message when defaults are loaded
        /// and throws with the checker's message. Otherwise it registers a polyline whose index
        /// comes from NextIndex(minId). A failure during creation is printed and null is returned.
        /// </summary>
        public static StructPolyLine allocatePolyline(int minId, string name, Polyline polyline2d)
        {
            string message = "";
            CommandHelper.ResultCode result = CommandHelper.AccessChecker.CheckAccess(ref message);
            if (result != CommandHelper.ResultCode.Success)
            {
                if (DefaultsLoaded) ShowLicenseMessage();
                throw new Exception(message + EncodedStringTable.GetString(685) + ErrorMessages.ProductName);
            }
            try
            {
                StructPolyLine sp = new StructPolyLine(AnalysisModel.Analysis.PolyLines.NextIndex(minId), name, polyline2d);
                AnalysisModel.Analysis.PolyLines.Add(sp);
                return sp;
            }
            catch (Exception e)
            {
                ggBasic.printMessage(e.Message);
            }
            return null;
        }
        public static void releasePolyline(int id)
        {
            // This removal passes true as the second RemoveById argument, where the grid and
            // influence releases pass false.
            AnalysisModel.Analysis.PolyLines.RemoveById(id, true);
        }
    
        /// <summary>
        /// Meshes to finite elements with ties. It collects each mesh's naked edges, splits them at
        /// angTol, moves them to analysis space and keeps one tie builder per distinct edge. It
        /// then turns vertices into shared nodes, records which builders each new node lies on and
        /// makes one element per face. Each builder collects the ids of elements touching its edge.
        /// Builders that yield a tie add its id and CAD-space curve to the ref lists.
        /// </summary>
        public static List<IStructFiniteElement> MeshGenFE(int propID, int groupID, 
            List<Mesh> mesh, int lowNodeID, int lowElemID, double adjTol, double angTol, 
            ref List<int> tiedInterfaces, ref List<PolylineCurve> tiedInterfaceCurves,
            GSA2dElem.ShapeCheckAcceptance shapeCheck, IStructNode orientNode, bool dummy)
        {
            ValidateLicense();

            List<Polyline> edges = new List<Polyline>();
            List<int> listIndex = new List<int>();
            List<int> edgeListIndex = new List<int>();

            int edgeIndex = 0;
            for (int i = 0; i < mesh.Count; i++)
            {
                // GetNakedEdges gives null for a closed mesh; an empty array keeps the loop
                // uniform.
                Rhino.Geometry.Polyline[] nakedPolys = mesh[i].GetNakedEdges() ?? new Rhino.Geometry.Polyline[0];

                List<Polyline> polys = new List<Polyline>(nakedPolys.GetUpperBound(0) + 1);
                for (int j = 0; j < nakedPolys.Length; j++)
                {
                    Polyline pl = nakedPolys[j];
                    polys.AddRange(BasicOpenNurbs.processPolyline(pl, angTol));
                }

                // edgeIndex gains one extra per mesh. A first mesh with 3 polylines records 0 and
                // 3 and leaves edgeIndex at 4, so a second mesh with 2 records 4 and 6.
                listIndex.Add(edgeIndex);
                edgeIndex += polys.Count;
                edgeListIndex.Add(edgeIndex++);

                edges.AddRange(polys);
            }

            List<PolylineTieBuilder> gh_edges = new List<PolylineTieBuilder>(edges.Count);
            double scale = SolviFen.SolviFen.mScaleFromCAD;
            double tol = RhinoDoc.ActiveDoc.ModelAbsoluteTolerance;
            double maxDuplicateDistance = 0;
            double minOverlap = 0, maxOverlap = 0, avOverlap = 0;
            // The tie search distance is adjTol in analysis units. The duplicate tests below
            // compare against the same distance.
            double dist = adjTol* scale;

            for (int i = 0; i < edges.Count; i++)
            {
                PolylineCurve crv = new PolylineCurve(edges[i]);
                crv.Transform(SolviFen.SolviFen.mXformFromCAD);

                bool dup = false;
                for (int j = 0; j < gh_edges.Count; j++)
                {
                    PolylineCurve other = gh_edges[j].Curve;
                    // crv is reversed when its start is nearer to other's end than its own end is,
                    // so both run the same way before the end-to-end tests. The reversal persists
                    // into later comparisons.
                    if (other.PointAtEnd.DistanceTo(crv.PointAtStart) < other.PointAtEnd.DistanceTo(crv.PointAtEnd))
                        crv.Reverse();
                    if (other.PointAtStart.DistanceTo(crv.PointAtStart) < dist)
                        if (other.PointAtEnd.DistanceTo(crv.PointAtEnd) < dist)
                        {
                            // The full curve comparison runs only when both ends already lie
                            // within dist.
                            Curve.GetDistancesBetweenCurves(crv, other, tol * scale, out maxDuplicateDistance, out minOverlap, out maxOverlap, out avOverlap, out _, out _);
                            // An edge counts as a duplicate only when both ends match and the full
                            // curves stay within dist. Shared edges between meshes then produce
                            // a single tie builder.
                            if (maxDuplicateDistance < dist) dup = true;
                        }
                }
                if (dup==false)
                    gh_edges.Add(new PolylineTieBuilder(crv, dist));
            }

            // i1 is passed by ref to every node lookup across all meshes.
            int i1 = 1;
            List<IStructFiniteElement> elements = new List<IStructFiniteElement>();
            for (int i = 0; i < mesh.Count; i++)
            {
                for (int j = 0; j < gh_edges.Count; j++)
                {
                    gh_edges[j].ResetGroup();
                }

                Mesh dm = mesh[i];
                int[] nodeArray = new int[dm.Vertices.Count];
                // indices[j] holds the tie builders that vertex j's node lies on, or null when it
                // lies on none.
                List<int>[] indices = new List<int>[dm.Vertices.Count];
                for (int j = 0; j < dm.Vertices.Count; j++)
                {
                    bool newNode = false;
                    Point3f p = dm.Vertices[j];
                    // Vertices are converted by scale alone, not by the full transform used for
                    // the edges.
                    Point3d pt = new Point3d(p.X * scale, p.Y * scale, p.Z * scale);
                    GSANode nd = AnalysisModel.Analysis.FindOrCreateNodeReport(pt, ref i1, out newNode);
                    // ReferenceCount counts how many vertices refer to this node.
                    nd.ReferenceCount++;
                    if (newNode == true)
                    {
                        for (int k = 0; k < gh_edges.Count; k++)
                        {
                            // A new node goes into the first builder that accepts it. The search
                            // then continues from the next builder for at most one more, so a
                            // vertex where two edges meet is recorded in both.
                            if (gh_edges[k].AddPoint(nd.objectId, pt))
                            {
                                indices[j] = new List<int>();
                                indices[j].Add(k++);
                                for (; k < gh_edges.Count; k++)
                                    if (gh_edges[k].AddPoint(nd.objectId, pt))
                                    {
                                        indices[j].Add(k);
                                        break;
                                    }
                                break;
                            }
                        }
                    }
                    else
                    {
                        // For an existing node, the builder list is copied from an earlier vertex
                        // of this mesh whose nodeArray entry equals nd.objectId. When none
                        // matches, indices[j] stays null and the vertex adds its faces to no
                        // group.
                        for (int k = 0; k < j; k++)
                        {
                            if (nodeArray[k] == nd.objectId)
                            {
                                indices[j] = indices[k];
                                break;
                            }
                        }
                    }
                    // nodeArray maps vertex index to node ID, and the face loop reads element
                    // corners from it.
                    nodeArray[j] = nd.ID;
                }

                for (int j = 0; j < dm.Faces.Count; j++)
                {
                    MeshFace mf = dm.Faces.GetFace(j);
                    int a = mf.A;
                    int b = mf.B;
                    int c = mf.C;
                    // For triangles RhinoCommon sets D equal to C, so the fourth node repeats the
                    // third.
                    int d = mf.D;
                    GSA2dElem extraElem = null;
                    GSA2dElem.ShapeCheckAcceptance failedCheck1;
                    StructElem.StructFiniteElemAtts elemAtts = new StructElem.StructFiniteElemAtts(lowElemID, "", groupID, Color.Empty, dummy, lowNodeID, null, null, 0, 0, false);
                    // allocateFE may also return a second element through extraElem. The
                    // shape-check outcome in failedCheck1 is not used here.
                    GSA2dElem mesher = allocateFE(propID, nodeArray[a], nodeArray[b], nodeArray[c], nodeArray[d], Point3d.Unset, Point3d.Unset, Point3d.Unset, Point3d.Unset, orientNode, Vector3d.Unset, elemAtts, ref extraElem, shapeCheck, out failedCheck1);
                    elements.Add(mesher);

                    if (extraElem != null)
                    {
                        elements.Add(extraElem);

                        // Every builder touched by a face vertex gets this element's id; a builder
                        // can receive the same id from several vertices of one face.
                        if (indices[a] != null)
                        {
                            List<int> a1 = indices[a];
                            for (int k = 0; k < a1.Count; k++)
                            {
                                gh_edges[a1[k]].AddToGroup(mesher.ID);
                                gh_edges[a1[k]].AddToGroup(extraElem.ID);
                            }
                        }
                        if (indices[b] != null)
                        {
                            List<int> a1 = indices[b];
                            for (int k = 0; k < a1.Count; k++)
                            {
                                gh_edges[a1[k]].AddToGroup(mesher.ID);
                                gh_edges[a1[k]].AddToGroup(extraElem.ID);
                            }
                        }
                        if (indices[c] != null)
                        {
                            List<int> a1 = indices[c];
                            for (int k = 0; k < a1.Count; k++)
                            {
                                gh_edges[a1[k]].AddToGroup(mesher.ID);
                                gh_edges[a1[k]].AddToGroup(extraElem.ID);
                            }
                        }
                        if (indices[d] != null)
                        {
                            List<int> a1 = indices[d];
                            for (int k = 0; k < a1.Count; k++)
                            {
                                gh_edges[a1[k]].AddToGroup(mesher.ID);
                                gh_edges[a1[k]].AddToGroup(extraElem.ID);
                            }
                        }
                    }
                    else
                    {
                        // With no extra element, only the main element's id joins the groups,
                        // using the same per-vertex lookup.
                        if (indices[a] != null)
                        {
                            List<int> a1 = indices[a];
                            for (int k = 0; k < a1.Count; k++)
                            {
                                gh_edges[a1[k]].AddToGroup(mesher.ID);
                            }
                        }
                        if (indices[b] != null)
                        {
                            List<int> a1 = indices[b];
                            for (int k = 0; k < a1.Count; k++)
                            {
                                gh_edges[a1[k]].AddToGroup(mesher.ID);
                            }
                        }
                        if (indices[c] != null)
                        {
                            List<int> a1 = indices[c];
                            for (int k = 0; k < a1.Count; k++)
                            {
                                gh_edges[a1[k]].AddToGroup(mesher.ID);
                            }
                        }
                        if (indices[d] != null)
                        {
                            List<int> a1 = indices[d];
                            for (int k = 0; k < a1.Count; k++)
                            {
                                gh_edges[a1[k]].AddToGroup(mesher.ID);
                            }
                        }
                    }
                }
            }

            for (int i = 0; i < gh_edges.Count; i++)
            {
                // BuildTie gives null when it does not produce a tie; such edges add nothing to
                // the output lists.
                ExtraRecord ifd = gh_edges[i].BuildTie();
                if (ifd != null)
                {
                    tiedInterfaces.Add(ifd.objectId);
                    PolylineCurve pc = gh_edges[i].Curve;
                    // The curve is moved back to CAD coordinates before being returned to the
                    // caller.
                    pc.Transform(SolviFen.SolviFen.mXformToCAD);
                    tiedInterfaceCurves.Add(pc);
                }
            }

            return elements;
        }

        /// <summary>
        /// Maps ar onto four bands that mirror each other around a middle range. Values from
        /// Angle45Deg to Angle135Deg are ACCEPTABLE. Going out past 135/45, 145/35 and 155/25 gives
        /// WARNING, SEVEREWARNING and ALL in that order. The comparisons are strict, so a value
        /// equal to a threshold gets the milder result. For example, ar above Angle145Deg but not
        /// above Angle155Deg gives SEVEREWARNING.
        /// </summary>
        static GSA2dElem.ShapeCheckAcceptance ClassifyShapeCheck(double ar)
        {
            if (ar > Angle135Deg)
            {
                if (ar > Angle145Deg)
                {
                    if (ar > Angle155Deg) return GSA2dElem.ShapeCheckAcceptance.ALL;
                    return GSA2dElem.ShapeCheckAcceptance.SEVEREWARNING;
                }
                return GSA2dElem.ShapeCheckAcceptance.WARNING;
            }
            if (ar < Angle45Deg)
            {
                if (ar < Angle35Deg)
                {
                    if (ar < Angle25Deg) return GSA2dElem.ShapeCheckAcceptance.ALL;
                    return GSA2dElem.ShapeCheckAcceptance.SEVEREWARNING;
                }
                return GSA2dElem.ShapeCheckAcceptance.WARNING;
            }
            return GSA2dElem.ShapeCheckAcceptance.ACCEPTABLE;
        }

        public static StructGridPlane allocateGridPlane(int loID, string name, IStructAxis axis, double elev)
        {
            ValidateLicense();
            try
            {
                // A null axis is stored as axis id 0. Any exception from construction or
                // registration is swallowed, and null is returned.
                StructGridPlane gp = new StructGridPlane(AnalysisModel.Analysis.GridPlanes.NextIndex(loID), name, axis == null ? 0 : axis.ID, elev);
                AnalysisModel.Analysis.GridPlanes.Add(gp);
                return gp;
            }
            catch (Exception ) { }
            return null;
        }
        public static void releaseGridPlane(int id)
        {
            AnalysisModel.Analysis.GridPlanes.RemoveById(id, false);
        }
        public static StructGridSurface allocateGridSurface(int loID, string name, int gridPlaneID)
        {
            ValidateLicense();
            try
            {
                // gridPlaneID is stored as given and is not looked up here.
                StructGridSurface gp = new StructGridSurface(AnalysisModel.Analysis.GridSurfaces.NextIndex(loID), name, gridPlaneID);
                AnalysisModel.Analysis.GridSurfaces.Add(gp);
                return gp;
            }
            catch (Exception ) { }
            return null;
        }
        public static void releaseGridSurface(int id)
        {
            AnalysisModel.Analysis.GridSurfaces.RemoveById(id, false);
        }
        public static PathVehicle allocatePath(string name, GsaPathType type, int group, Alignment alignment, double left, double right, double factor)
        {
            ValidateLicense();
            try
            {
                // Path ids start from NextIndex(1); an exception yields null.
                PathVehicle gp = new PathVehicle(AnalysisModel.Analysis.PathVehicles.NextIndex(1), name, type, group, alignment, left, right, factor);
                AnalysisModel.Analysis.PathVehicles.Add(gp);
                return gp;
            }
            catch (Exception ) { }
            return null;
        }
        public static MovingLoadBridge allocateMovingBridgeLoad(string name, int group, PathVehicle path, string vehicle, double start, double end, double interval, double intensity)
        {
            ValidateLicense();
            try
            {
                // The path object is passed in directly, and the vehicle is named by string.
                MovingLoadBridge gp = new MovingLoadBridge(AnalysisModel.Analysis.MovingLoads.NextIndex(1), name, group, path, vehicle, start, end, interval, intensity);
                AnalysisModel.Analysis.MovingLoads.Add(gp);
                return gp;
            }
            catch (Exception ) { }
            return null;
        }
        public static PathLoad allocatePathLoad(PathVehicle path, GsaPathLoadType type, GsaPathLoadVariableUDL vUDL, double vUDLFactor, double kel, string vehicle, double vehicleFactor, double exclusionLength)
        {
            ValidateLicense();
            try
            {
                // Registers a path load for the given path; as with the other allocators here,
                // failure yields null.
                PathLoad gp = new PathLoad(AnalysisModel.Analysis.PathLoads.NextIndex(1), path, type, vUDL, vUDLFactor, kel, vehicle, vehicleFactor, exclusionLength);
                AnalysisModel.Analysis.PathLoads.Add(gp);
                return gp;
            }
            catch (Exception ) { }
            return null;
        }
        public static Alignment allocateAlignment(string name, StructGridPlane gridPlane, List<AlignmentPoint> points)
        {
            ValidateLicense();
            try
            {
                // An alignment links a grid plane to its list of alignment points.
                Alignment gp = new Alignment(AnalysisModel.Analysis.Alignments.NextIndex(1), name, gridPlane, points);
                AnalysisModel.Analysis.Alignments.Add(gp);
                return gp;
            }
            catch (Exception ) { }
            return null;
        }
        public static GsaInfluenceNode allocateInfluenceNode(string name, int effect, GSANode node, double factor, bool displacementInfluence, DIRECTION dir)
        {
            ValidateLicense();
            try
            {
                int index = AnalysisModel.Analysis.InfluenceNodes.NextIndex(1);
                // An effect of 0 means the record uses its own index as its effect id, so index 4
                // with effect 0 gets effect 4.
                GsaInfluenceNode gp = new GsaInfluenceNode(index, name, effect == 0 ? index : effect, node, factor, displacementInfluence, dir);
                AnalysisModel.Analysis.InfluenceNodes.Add(gp);
                return gp;
            }
            catch (Exception ) { }
            return null;
        }
        public static void releaseInfluenceNodes(List<int> ids)
        {
            // Each id is removed in list order; the false flag is passed to every removal.
            foreach (int id in ids)
                AnalysisModel.Analysis.InfluenceNodes.RemoveById(id, false);
        }
        public static GsaInfluenceBeam allocateInfluenceBeam(string name, int effect, GSAElement beam, double pos, double factor, bool displacementInfluence, DIRECTION dir)
        {
            ValidateLicense();
            try
            {
                int index = AnalysisModel.Analysis.InfluenceBeams.NextIndex(1);
                // Same effect rule as the influence nodes: 0 is replaced by the new record's
                // index.
                GsaInfluenceBeam gp = new GsaInfluenceBeam(index, name, effect == 0 ? index : effect, beam, pos, factor, displacementInfluence, dir);
                AnalysisModel.Analysis.InfluenceBeams.Add(gp);
                return gp;
            }
            catch (Exception ) { }
            return null;
        }
        public static void releaseInfluenceBeams(List<int> ids)
        {
            // Removes each listed influence beam id in list order.
            foreach (int id in ids)
                AnalysisModel.Analysis.InfluenceBeams.RemoveById(id, false);
        }
    }
}
