/*
 * Turns selected Rhino geometry (points, curves, a mesh, two rows of points, or a chain of aligned
 * line elements) into numbered node and element records of the analysis model. Each record's text
 * is added to a string, and that string is copied to the clipboard when the command finishes. The
 * model and the id counters are shared by all commands. The counters are seeded in the constructor
 * and re-read from the model by the commands that need them. Picked coordinates are moved into
 * model space with the shared from-CAD transform, while tolerances are shown to the user scaled
 * into document units. Most commands write the options the user chose back into the shared
 * DocOptions, so they become the next defaults.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

using Rhino;
using Rhino.Commands;
using Rhino.Display;
using Rhino.Geometry;
using Rhino.Geometry.Intersect;
using Rhino.Input;
using Rhino.Input.Custom;
using Rhino.DocObjects;
using Rhino.UI;

using ZenviNia.Structure;
using ZenviNia.Structure.GSA;
using ZenviNia.Structure.Elements;
using ZenviNia.SolviFen;

/// <summary>
/// Holds one analysis model and the id counters and defaults that its picking commands read and
/// advance; each public method runs one interactive command and reports the records it built
/// through the clipboard.
/// </summary>
internal class GsaCommands
{
    /// <summary>
    /// Model every command searches for existing nodes and elements; some commands add new ones to
    /// it, others only emit text.
    /// </summary>
    internal StructureAnalysisModel model;
    internal string label;
    internal int sequence;
    /// <summary>
    /// Id that addNode gives the next new node; it is post-incremented, so ids handed out in one
    /// run are consecutive.
    /// </summary>
    internal int nextNodeId = 1;
    internal int nodeIdStart = 1;
    internal int nextLoadCaseId = 1;
    internal int nextMaterialId = 1;
    internal int nextElementId = 1;
    internal double scaledTolerance = 0.001;
    internal double modelTolerance = 0.001;
    /// <summary>
    /// This initializer and the next one read RhinoDoc.ActiveDoc when the instance is built, so an
    /// active document must exist by then.
    /// </summary>
    internal double angleTolerance = RhinoDoc.ActiveDoc.ModelAngleToleranceRadians;
    internal int currentLayerIndex = RhinoDoc.ActiveDoc.Layers.CurrentLayerIndex;
    internal int nextGroupId = 1;
    internal string cachedCaption = EncodedStringTable.GetString(12185);
    internal int defaultStepCount = 1;
    internal double defaultScale = 1;
    internal int defaultDivisions = 2;
    internal STEPDEFINITION stepDefinition = STEPDEFINITION.STEP_SIZE;
    internal GridNode.GRIDNODECOORDDATUM gridDatum = GridNode.GRIDNODECOORDDATUM.ORIGIN;
    internal string outputText = "";
    internal string pendingText = "";
    internal ZenviNia.ACCEPT acceptMode = ZenviNia.ACCEPT.NO;
    internal int nextSetId = 1;

    /// <summary>
    /// Seeds each counter from the matching model collection's NextIndex(1). The node counter and
    /// nodeIdStart both start from the same value.
    /// </summary>
    internal GsaCommands(StructureAnalysisModel a)
    {
        model = a;
        nextNodeId = model.Analysis.GsaNodes.NextIndex(1);
        nodeIdStart = model.Analysis.GsaNodes.NextIndex(1);
        nextLoadCaseId = model.Analysis.Items.NextIndex(1);
        nextMaterialId = model.Analysis.Members.NextIndex(1);
        nextElementId = model.Analysis.Elements.NextIndex(1);
        nextGroupId = model.Analysis.Entries.NextIndex(1);
    }

    /// <summary>
    /// Returns the model node at pt when FindNode matches it. Otherwise it creates a node with
    /// nextNodeId, adds it to the model, calls wipeOutRhinoGeom and appends the node's record to
    /// sCAD. A node that is reused adds no text, so each node appears in sCAD at most once per run,
    /// as long as FindNode matches points already added.
    /// </summary>
    GSANode addNode(RhinoDoc doc, Point3d pt, ref string sCAD)
    {
        GSANode node = model.Analysis.FindNode(pt);
        if (node == null)
        {
            node = new GSANode(nextNodeId++, pt);
            model.Analysis.AddNode(node);
            node.wipeOutRhinoGeom(doc);
            sCAD += node.ToString() + "\r\n";
        }
        return node;
    }

    /// <summary>
    /// Returns 3 when the access check does not succeed, the cast command result when picking is
    /// cancelled, and 0 after the text has been copied. Each selected curve is split wherever it
    /// meets another selected curve, a connection curve or a selected point, and every piece
    /// becomes an element between shared nodes.
    /// </summary>
    internal int ImportCurvesAsElements(Rhino.RhinoDoc doc)
    {
        string s = "";
        if (CommandHelper.AccessChecker.boe(ref s) != CommandHelper.ResultCode.Success)
            return 3;
        double dScaleToCAD = ZenviNia.SolviFen.SolviFen.mScaleToCAD;
        double dScaleFromCAD = ZenviNia.SolviFen.SolviFen.mScaleFromCAD;
        Transform XformToCAD = ZenviNia.SolviFen.SolviFen.mXformToCAD;
        Transform XformFromCAD = ZenviNia.SolviFen.SolviFen.mXformFromCAD;
        // DocOptions keeps tolerances in model units, and they are multiplied by the to-CAD factor
        // for display. For example, a stored 0.01 with a factor of 1000 is shown as 10, and an
        // entry of 10 is stored back as 10 × 0.001 = 0.01.
        double dTol = ZenviNia.Structure.StructureModel.DocOptions.dNodeTol * dScaleToCAD;
        double dLenTol = ZenviNia.Structure.StructureModel.DocOptions.dLenTol * dScaleToCAD;
        int iProperty = ZenviNia.Structure.StructureModel.DocOptions.defaultProperty;
        int iGroup = ZenviNia.Structure.StructureModel.DocOptions.defaultGroup;

        nextElementId = model.Analysis.Elements.NextIndex(1);
        nextNodeId = model.Analysis.GsaNodes.NextIndex(1);
        Rhino.Input.Custom.OptionInteger index = new Rhino.Input.Custom.OptionInteger(nextElementId);
        Rhino.Input.Custom.OptionInteger node = new Rhino.Input.Custom.OptionInteger(nextNodeId);
        Rhino.Input.Custom.OptionInteger gsaProp = new Rhino.Input.Custom.OptionInteger(iProperty);
        Rhino.Input.Custom.OptionInteger gsaGroup = new Rhino.Input.Custom.OptionInteger(iGroup);
        Rhino.Input.Custom.OptionDouble lenT = new Rhino.Input.Custom.OptionDouble(dLenTol);
        Rhino.Input.Custom.OptionDouble nodeT = new Rhino.Input.Custom.OptionDouble(dTol);
        Rhino.Input.Custom.OptionToggle otConnCurves = new Rhino.Input.Custom.OptionToggle(ZenviNia.Structure.StructureModel.DocOptions.bConnCurves, "No", "Yes");
        Rhino.Input.Custom.GetObject getObject = new Rhino.Input.Custom.GetObject();
        getObject.SubObjectSelect = false;
        getObject.GeometryFilter = Rhino.DocObjects.ObjectType.Point | Rhino.DocObjects.ObjectType.Curve;
        getObject.SetCommandPrompt("Select points or press enter to select object space");
        getObject.AddOptionDouble("NodeTolerance", ref nodeT, "Distance tolerance for searching for duplicate nodes");
        getObject.AddOptionInteger("GSAProperty", ref gsaProp, "GSA Property to assign to new elements");
        getObject.AddOptionInteger("GSAGroup", ref gsaGroup, "Group to assign to new elements");
        getObject.AddOptionInteger("NodeIndex", ref node, "Index of first node created");
        getObject.AddOptionInteger("LineIndex", ref index, "Index of first line created");
        getObject.AddOptionDouble("LengthTolerance", ref lenT, "Tolerance below which curves will not be divided");
        getObject.AddOptionToggle("ConnectCurves", ref otConnCurves);
        // Each option change ends GetMultiple with Option, so it is called again until the user
        // picks objects, presses enter or cancels.
        Rhino.Input.GetResult pointRes = getObject.GetMultiple(0, 0);
        while (pointRes == Rhino.Input.GetResult.Option)
        {
            pointRes = getObject.GetMultiple(0, 0);
        }
        // The options are saved before the result is checked, so values edited in a cancelled
        // command still become the next defaults.
        ZenviNia.Structure.StructureModel.DocOptions.dNodeTol = nodeT.CurrentValue * dScaleFromCAD;
        ZenviNia.Structure.StructureModel.DocOptions.defaultProperty = gsaProp.CurrentValue;
        ZenviNia.Structure.StructureModel.DocOptions.defaultGroup = gsaGroup.CurrentValue;
        ZenviNia.Structure.StructureModel.DocOptions.dLenTol = lenT.CurrentValue * dScaleFromCAD;
        ZenviNia.Structure.StructureModel.DocOptions.bConnCurves = otConnCurves.CurrentValue;
        if (getObject.CommandResult() != Rhino.Commands.Result.Success)
            return (int)getObject.CommandResult();
        // dTol is in document units at this point; it is converted to model units further down,
        // before it is used to compare points.
        dTol = nodeT.CurrentValue;
        nextNodeId = node.CurrentValue;
        nextElementId = index.CurrentValue;

        List<Curve> cConnCurves = new List<Curve>();
        int iConnCurves = 0;
        // Connection curves only supply split parameters below; no elements or nodes are made
        // along them.
        if (ZenviNia.Structure.StructureModel.DocOptions.bConnCurves)
        {
            Rhino.Input.Custom.GetObject go2 = new Rhino.Input.Custom.GetObject();
            go2.SetCommandPrompt("pick breps, surfaces, curves at connections to end surface at these locations");
            go2.GeometryFilter = Rhino.DocObjects.ObjectType.Curve;
            go2.DisablePreSelect();
            go2.GetMultiple(0, 0);
            for (int i = 0; i < go2.ObjectCount; i++)
            {
                Curve c = go2.Object(i).Curve();
                c.Transform(XformFromCAD);
                cConnCurves.Add(c);
            }
        }
        iConnCurves = cConnCurves.Count;

        // Document events are not watched while nodes and elements are baked; watching is switched
        // on again just before the method returns.
        ZenviNia.SolviFenUtil.Instance.EventWatcher.Disable();
        dTol *= dScaleFromCAD;
        double dAbsTol = doc.ModelAbsoluteTolerance;

        string sCAD = model.BuildFileHeader(GSAVersion.v8_7);
        // The layers must exist before their indices are read on the next lines.
        ZenviNia.Structure.StructureModel.LayerManager.createLayers(doc, model, true, true);

        int iLayerIndex = ZenviNia.Structure.StructureModel.LayerManager.layerNodes.LayerIndex;
        int iLayerIndexModel = ZenviNia.Structure.StructureModel.LayerManager.layer1D.LayerIndex;

        List<Curve> cGeom = new List<Curve>();
        List<ObjRef> orConnect = new List<ObjRef>();
        List<Point3d> points = new List<Point3d>();
        List<ObjRef> orPoint = new List<ObjRef>();
        // Curves are duplicated before being moved into model space, so the document geometry is
        // left as it is. orConnect stays parallel to cGeom, so index i later finds the curve's
        // source object. Selected points become nodes at once, so curve ends and splits at those
        // spots reuse them.
        int n1 = getObject.ObjectCount;
        for (int i = 0; i < n1; i++)
        {
            RhinoObject r = RhinoDoc.ActiveDoc.Objects.Find(getObject.Object(i).ObjectId);
            CurveObject co = r as CurveObject;
            if (co != null)
            {
                Curve c = co.CurveGeometry.DuplicateCurve();
                if (c != null)
                {
                    c.Transform(XformFromCAD);
                    cGeom.Add(c);
                    orConnect.Add(getObject.Object(i));
                }
            }
            else
            {
                PointObject p = r as PointObject;
                if (p != null)
                {
                    Point3d pt = p.PointGeometry.Location;
                    pt.Transform(XformFromCAD);
                    points.Add(pt);
                    orPoint.Add(getObject.Object(i));

                    addNode(doc, pt, ref sCAD);
                }
            }
        }
        int nc = cGeom.Count;
        int np = points.Count;

        // Gathers curve parameters from three sources: the other selected curves, the connection
        // curves, and the selected points. An overlap adds both of its ends, so the shared stretch
        // becomes a separate piece.
        for (int i = 0; i < nc; i++)
        {
            Curve c = cGeom[i];
            List<double> pars = new List<double>();
            Point3d pt = c.PointAtStart;
            double t = 0;
            GSANode next = addNode(doc, pt, ref sCAD);
            for (int j = 0; j < nc; j++)
            {
                if (j == i)
                    continue;
                Curve c2 = cGeom[j];
                CurveIntersections intersections = Rhino.Geometry.Intersect.Intersection.CurveCurve(c, c2, dAbsTol, dAbsTol);
                for (int k = 0; k < intersections.Count; k++)
                {
                    Rhino.Geometry.Intersect.IntersectionEvent z = intersections[k];
                    if (z.IsPoint)
                        pars.Add(z.ParameterA);
                    else
                    {
                        pars.Add(z.OverlapA.Min);
                        pars.Add(z.OverlapA.Max);
                    }
                }
            }
            for (int j = 0; j < iConnCurves; j++)
            {
                Curve c2 = cConnCurves[j];
                CurveIntersections intersections = Rhino.Geometry.Intersect.Intersection.CurveCurve(c, c2, dAbsTol, dAbsTol);
                for (int k = 0; k < intersections.Count; k++)
                {
                    Rhino.Geometry.Intersect.IntersectionEvent z = intersections[k];
                    if (z.IsPoint)
                        pars.Add(z.ParameterA);
                    else
                    {
                        pars.Add(z.OverlapA.Min);
                        pars.Add(z.OverlapA.Max);
                    }
                }
            }
            for (int j = 0; j < np; j++)
            {
                // ClosestPoint with a maximum distance returns true only when the point lies
                // within dTol of the curve, so points far from the curve cause no split.
                if (c.ClosestPoint(points[j], out t, dTol))
                    pars.Add(t);
            }
            // Sorting puts the cut points in order along the curve. For a line with domain 0..10
            // that is cut at 7 and at 4, this gives [4, 7] and the elements start→4, 4→7 and
            // 7→end.
            pars.Sort();
            int j0 = 0;

            pt = c.PointAtStart;
            // A cut that lands exactly on the domain start would repeat the start node, so it is
            // skipped. Only exact equality is tested; near matches are left to the node-ID check
            // in the loop.
            if (pars.Count > 0)
            {
                double d = pars[0];
                if (d == c.Domain.Min)
                    j0 = 1;
            }
            next = addNode(doc, pt, ref sCAD);
            int matid = gsaProp.CurrentValue, iPropID = gsaGroup.CurrentValue;
            double angle = 0;
            int orientNode = 0;
            // When the source object carries a parsed element in its user string, that element's
            // property, group, rotation and orientation node replace the option values for every
            // piece cut from this curve.
            string sUD = orConnect[i].Object().Attributes.GetUserString(ZenviNia.Structure.StructureAnalysisModel.UserStringKey);
            if (!string.IsNullOrEmpty(sUD))
            {
                GSAElement e = GSAElement.Parse(sUD, model);
                if (e != null)
                {
                    matid = e.Property;
                    iPropID = e.GroupID;
                    angle = e.RotationAngle;
                    orientNode = e.OrientationNode;
                }
            }
            // Each cut point becomes a node. An element is made only when the new node differs
            // from the previous one, which drops zero-length pieces from duplicate or coincident
            // cuts. next moves on either way.
            for (; j0 < pars.Count; j0++)
            {
                pt = c.PointAt(pars[j0]);
                GSANode n2 = addNode(doc, pt, ref sCAD);
                if (n2.ID != next.ID)
                {
                    GSAElement e = new GSAElement(nextElementId++, matid, next.ID, n2.ID);
                    e.GroupID = iPropID;

                    e.OrientationNode = orientNode;
                    e.RotationAngle = angle;
                    model.Analysis.AddElement(e);

                    e.baked(doc, iLayerIndexModel);

                    sCAD += e.ToString() + "\r\n";
                }
                next = n2;
            }

            // pt is the last cut point, or the start when there were no cuts. The closing piece is
            // made only when the curve end is more than dTol away, so a curve with no cuts yields
            // one element from start to end.
            Point3d end = c.PointAtEnd;
            if (end.DistanceTo(pt) > dTol)
            {
                pt = end;
                GSANode n2 = addNode(doc, pt, ref sCAD);
                if (next.ID != n2.ID)
                {
                    GSALineElem le = new GSALineElem(nextElementId++, matid, next.ID, n2.ID);
                    le.GroupID = iPropID;
                    le.OrientationNode = orientNode;
                    le.RotationAngle = angle;
                    model.Analysis.AddElement(le);
                    le.baked(doc, iLayerIndexModel);
                    le.bake(doc);

                    sCAD += le.ToString() + "\r\n";
                }
            }
        }
        // The clipboard text is the file header followed by node and element records in creation
        // order.
        Clipboard.SetText(sCAD);
        ZenviNia.ggBasic.printMessage("Results have been copied to the clipboard. Paste results into GSA.");

        RhinoDoc.ActiveDoc.Views.Redraw();

        ZenviNia.SolviFenUtil.Instance.EventWatcher.Enable(false);
        return 0;
    }

    /// <summary>
    /// For each element the user picks, this builds a spacer chain. The picked element is replaced
    /// by a spacer, then aligned elements are followed from its end and then from its start, and
    /// each one becomes a spacer. The loop ends on any result other than Option or Object.
    /// </summary>
    internal Result CreateSpacerLines()
    {
        RhinoDoc doc = RhinoDoc.ActiveDoc;
        double dNodeTol = ZenviNia.Structure.StructureModel.DocOptions.dNodeTol * ZenviNia.SolviFen.SolviFen.mScaleToCAD;

        int iProperty = ZenviNia.Structure.StructureModel.DocOptions.defaultProperty;
        int iGroup = ZenviNia.Structure.StructureModel.DocOptions.defaultGroup;
        nextElementId = model.Analysis.Elements.Last + 1;
        NodePickTool props = new NodePickTool("Select Breps, Meshes or Surfaces", dNodeTol, iProperty, iGroup, nextElementId);
        Rhino.Input.GetResult rc = props.GetMultiple(1, 1);
        // Continues when objects were picked or an option was chosen; anything else returns the
        // pick's result.
        if (props.CommandResult() != Rhino.Commands.Result.Success && rc != Rhino.Input.GetResult.Option)
            return props.CommandResult();

        string sCAD = "";
        Layer l = ZenviNia.Structure.StructureModel.LayerManager.layer1D;
        while (rc == Rhino.Input.GetResult.Option || rc == Rhino.Input.GetResult.Object)
        {
            if (rc == Rhino.Input.GetResult.Option)
            {
                props.ReadOptions();
            }
            else
            {
                nextElementId = props.NextElementId;
                iProperty = props.Property;
                iGroup = props.Group;

                // The sub-model is re-read from the document for every pick, so it holds the
                // centre lines and end nodes of the objects as they stand.
                StructureAnalysisModel sub = ModelTools.ReadModelFromRhinoObjects(model, "", false);
                ObjRef oref = props.Object(0);
                oref.Object().Select(true);
                string UD = "";
                UD = oref.Object().Attributes.Duplicate().GetUserString(ZenviNia.Structure.StructureAnalysisModel.UserStringKey);
                // On failure, any spacer text built for earlier picks is still copied before the
                // method returns.
                if (string.IsNullOrEmpty(UD))
                {
                    ZenviNia.ggBasic.printMessage("Cannot mesh elements. Please select plates to divide.");
                    if (sCAD != "")
                        Clipboard.SetText(sCAD);
                    return Result.Failure;
                }
                StructElem s = GSAElement.Parse(UD, model);
                if (s == null)
                {
                    ZenviNia.ggBasic.printMessage("Cannot mesh elements. Please select plates to divide.");
                    if (sCAD != "")
                        Clipboard.SetText(sCAD);
                    return Result.Failure;
                }

                Transform XformFromCAD = Transform.Identity;
                // The element is looked up again in the sub-model read from the document, so its
                // curve (CentreLine) and end nodes (NodeIndices) are available.
                s = sub.Analysis.Elements[s.ID];

                Curve c = s.CentreLine;
                Vector3d z = c.PointAtEnd - c.PointAtStart;
                Point3d pt = c.PointAtEnd;

                // iNode is the ID of the current element, which the search must skip, and
                // iprevMoved is the node where the chain continues. Both are passed to
                // FindAlignedElement with the direction z and the point pt.
                int iNode = s.ID;
                int iprevMoved = s.NodeIndices[1];
                bool bFlipped = false;
                int len = 1;
                string spacers = "";
                StructElem t = null;
                doc.Objects.Hide(oref, true);
                // The first spacer takes the picked element's nodes in reverse order and is the
                // only spacer in the chain that is baked onto the 1D layer.
                GSAElement spacer = new GSAElement(nextElementId++, iProperty, s.NodeIndices[1], s.NodeIndices[0]) { GroupID = iGroup, mElemType = ELEMTYPE.SPACER };
                sCAD += spacer.ToString() + "\r\n";
                model.Analysis.AddElement(spacer);
                spacer.baked(doc, l.LayerIndex);
                // When bFlipped is set, the found element runs against the chain. For example, if
                // s runs from node 3 to 4 and t runs from 5 to 4, the spacer gets nodes 4→5 and
                // the walk continues from t's start node 5. Otherwise it continues from t's end
                // node.
                while (true)
                {
                    t = sub.FindAlignedElement(z, pt, iNode, iprevMoved, false, ref bFlipped);
                    if (t == null)
                        break;

                    doc.Objects.Hide(t.Guid, true);
                    c = t.CentreLine;

                    if (bFlipped == true)
                    {
                        spacer = new GSALineElem(nextElementId++, iProperty, t.NodeIndices[1], t.NodeIndices[0]) { mElemType = ELEMTYPE.SPACER };
                        spacer.GroupID = iGroup;

                        // This walk records only the IDs of flipped elements; the backward walk
                        // records only the IDs of unflipped ones.
                        spacers += t.ID.ToString() + " = ";
                        c = t.CentreLine;
                        pt = c.PointAtStart;
                        z = c.PointAtEnd - pt;
                        iprevMoved = t.NodeIndices[0];
                    }
                    else
                    {
                        spacer = new GSALineElem(nextElementId++, iProperty, t.NodeIndices[0], t.NodeIndices[1]) { mElemType = ELEMTYPE.SPACER };
                        spacer.GroupID = iGroup;

                        pt = c.PointAtEnd;
                        z = pt - c.PointAtStart;
                        iprevMoved = t.NodeIndices[1];
                    }
                    sCAD += spacer.ToString() + "\r\n";
                    model.Analysis.AddElement(spacer);
                    iNode = t.ID;
                    ++len;
                }

                // The second walk starts again at the picked element's start node and keeps the
                // element's own start-to-end direction.
                c = s.CentreLine;
                pt = c.PointAtStart;
                z = c.PointAtEnd - pt;
                iNode = s.ID;
                iprevMoved = s.NodeIndices[0];
                t = null;
                while (true)
                {
                    t = sub.FindAlignedElement(z, pt, iNode, iprevMoved, false, ref bFlipped);
                    if (t == null)
                        break;

                    doc.Objects.Hide(t.Guid, true);
                    c = t.CentreLine;
                    if (bFlipped == true)
                    {
                        spacer = new GSALineElem(nextElementId++, iProperty, t.NodeIndices[1], t.NodeIndices[0]) { mElemType = ELEMTYPE.SPACER };
                        spacer.GroupID = iGroup;

                        pt = c.PointAtStart;
                        z = c.PointAtEnd - pt;
                        iprevMoved = t.NodeIndices[0];
                    }
                    else
                    {
                        spacer = new GSALineElem(nextElementId++, iProperty, t.NodeIndices[0], t.NodeIndices[1]) { mElemType = ELEMTYPE.SPACER };
                        spacer.GroupID = iGroup;

                        spacers += t.ID.ToString() + " = ";
                        pt = c.PointAtEnd;
                        z = pt - c.PointAtStart;
                        iprevMoved = t.NodeIndices[1];
                    }
                    iNode = t.ID;
                    sCAD += spacer.ToString() + "\r\n";
                    model.Analysis.AddElement(spacer);
                    ++len;
                }

                // len counts the picked element plus every element found in both walks.
                ZenviNia.ggBasic.printMessage(len.ToString() + " conical constant strain cirtangular plate elements added");
                if (spacers != "")
                    ZenviNia.ggBasic.printMessage("Creating spacers " + spacers + "\r\n");

                // Pre-selection is turned off for the next pick, and the new tool raises the
                // property by one, so each chain processed gets the next property number while
                // element ids carry on.
                props.EnablePreSelect(false, true);
                props = new NodePickTool("Select Breps, Meshes or Surfaces", dNodeTol, ++iProperty, iGroup, nextElementId);
            }
            rc = props.GetMultiple(1, 1);
        }

        Clipboard.SetText(sCAD);
        doc.Views.Redraw();
        return Result.Success;
    }

    /// <summary>
    /// Gives each selected point a node id and stores the node record in the point's user string
    /// and name, so a later run keeps the same id. Nodes are built in a scratch model; the analysis
    /// model is only read, to skip ids it already uses.
    /// </summary>
    internal int AssignPointNodes()
    {
        Transform XformFromCAD = ZenviNia.SolviFen.SolviFen.mXformFromCAD;
        Rhino.Input.Custom.GetObject getObject = new Rhino.Input.Custom.GetObject();
        getObject.GeometryFilter = Rhino.DocObjects.ObjectType.Point;
        getObject.SetCommandPrompt(EncodedStringTable.GetString(139));
        getObject.GetMultiple(0, 0);
        if (getObject.CommandResult() != Rhino.Commands.Result.Success)
            return (int)getObject.CommandResult();

        StructureAnalysisModel sub = new StructureAnalysisModel();
        Rhino.Input.Custom.GetInteger getInteger = new Rhino.Input.Custom.GetInteger();
        // The start id defaults to one past the model's last node id.
        getInteger.SetCommandPrompt(EncodedStringTable.GetString(189));
        getInteger.SetDefaultInteger(model.Analysis.GsaNodes.Last + 1);
        getInteger.Get();
        string sCAD = "";
        int nodeIndex = getInteger.Number();
        for (int i = 0, count = getObject.ObjectCount; i < count; i++)
        {
            PointObject p = RhinoDoc.ActiveDoc.Objects.Find(getObject.Object(i).ObjectId) as PointObject;
            // A selection that is not a point ends the run with failure. Points already processed
            // keep their new attributes, but nothing is copied to the clipboard.
            if (p == null)
                return (int)Result.Failure;
            Point3d pt = p.PointGeometry.Location;
            pt.Transform(XformFromCAD);
            ObjectAttributes attributes = p.Attributes;
            GSANode node = null;
            string sUD = attributes.GetUserString(ZenviNia.Structure.StructureAnalysisModel.UserStringKey);
            if (!string.IsNullOrEmpty(sUD))
            {
                // Only the first record in the user string is parsed as the node.
                sUD = sUD.Split(EncodedStringTable.GetString(221).ToCharArray())[0];
                node = GSANode.Parse(sub, sUD);
            }
            if (node == null)
            {
                sUD = attributes.GetUserString(ZenviNia.Structure.StructureAnalysisModel.UserStringKey);
                if (!string.IsNullOrEmpty(sUD))
                {
                    sUD = sUD.Split(EncodedStringTable.GetString(221).ToCharArray())[0];
                    node = GSANode.Parse(sub, sUD);
                }
            }
            string prefix = string.Concat(ZenviNia.Structure.StructureAnalysisModel.LayerName, EncodedStringTable.GetString(215));
            // The name prefix is matched without regard to case. If the text after it is not a
            // number, TryParse leaves id at 0 and the node gets ID 0.
            if (node == null && attributes.Name.StartsWith(prefix, true, CultureInfo.CurrentCulture))
            {
                int id = 0;
                int.TryParse(attributes.Name.Substring(prefix.Length), out id);
                node = new GSANode(id, pt);
            }
            if (node == null)
            {
                // Ids already in the model or taken in this run are skipped, so a new point never
                // shares an id.
                while (sub.Analysis.GsaNodes[nodeIndex] != null || model.Analysis.GsaNodes[nodeIndex] != null)
                    nodeIndex++;
                // nodeIndex moves past each id it hands out, so the next new point starts
                // searching from the following id.
                node = new GSANode(nodeIndex++, pt);
            }
            // The node is tied to the point's object id before its record is written into the
            // attributes and the clipboard text.
            node.Guid = p.Id;
            sUD = node.ToString();
            attributes.SetUserString(ZenviNia.Structure.StructureAnalysisModel.UserStringKey, sUD);
            attributes.Name = string.Concat(ZenviNia.Structure.StructureAnalysisModel.LayerName, EncodedStringTable.GetString(215), node.ID.ToString());
            sCAD = string.Concat(sCAD, sUD, EncodedStringTable.GetString(221));
            sub.Analysis.AddNode(node);
            RhinoDoc.ActiveDoc.Objects.ModifyAttributes(p.Id, attributes, true);
        }
        ZenviNia.ggBasic.printMessage(EncodedStringTable.GetString(247));
        Clipboard.SetText(sCAD);
        RhinoDoc.ActiveDoc.Views.Redraw();
        return 0;
    }

    /// <summary>
    /// Builds one strip of quad elements between two rows of points with equal counts. Nodes come
    /// from each point's stored record or are made new; the quads are emitted as text only and are
    /// not added to the model.
    /// </summary>
    internal Result ConnectPointPairsAsQuads()
    {
        Rhino.Input.Custom.GetObject getFirst = new Rhino.Input.Custom.GetObject();
        getFirst.GeometryFilter = Rhino.DocObjects.ObjectType.Point;
        getFirst.SetCommandPrompt(EncodedStringTable.GetString(321));
        getFirst.GetMultiple(1, 0);
        if (getFirst.CommandResult() != Rhino.Commands.Result.Success)
            return getFirst.CommandResult();

        List<PointObject> firstPoints = new List<PointObject>(getFirst.ObjectCount);
        for (int i = 0; i < getFirst.ObjectCount; i++)
        {
            PointObject p = getFirst.Object(i).Object() as PointObject;
            if (p != null)
                firstPoints.Add(p);
        }
        PointSet firstSet = new PointSet(firstPoints);
        // Property and group default to 1, and the first element id to one past the model's last
        // element id. The options on the second pick can change all three.
        int prop = 1;
        int group = 1;
        int index = model.Analysis.Elements.Last + 1;

        Rhino.Input.Custom.GetObject getSecond = new Rhino.Input.Custom.GetObject();
        getSecond.GeometryFilter = Rhino.DocObjects.ObjectType.Point;
        getSecond.SetCommandPrompt(EncodedStringTable.GetString(425));
        getSecond.DisablePreSelect();
        Rhino.Input.Custom.OptionInteger optIndex = new Rhino.Input.Custom.OptionInteger(index);
        Rhino.Input.Custom.OptionInteger optProp = new Rhino.Input.Custom.OptionInteger(prop);
        Rhino.Input.Custom.OptionInteger optGroup = new Rhino.Input.Custom.OptionInteger(group);
        int indexOption = getSecond.AddOptionInteger(EncodedStringTable.GetString(2064), ref optIndex, EncodedStringTable.GetString(2093));
        int propOption = getSecond.AddOptionInteger(EncodedStringTable.GetString(2111), ref optProp, EncodedStringTable.GetString(2098));
        int groupOption = getSecond.AddOptionInteger(EncodedStringTable.GetString(2129), ref optGroup, EncodedStringTable.GetString(2751));
        Rhino.Input.GetResult res = getSecond.GetMultiple(1, 0);
        // After an option change, pre-selection is disabled and the pick is repeated, and it may
        // now end with zero objects.
        while (res == Rhino.Input.GetResult.Option)
        {
            int option = getSecond.Option().Index;
            if (option == indexOption)
                index = optIndex.CurrentValue;
            if (option == propOption)
                prop = optProp.CurrentValue;
            if (option == groupOption)
                group = optGroup.CurrentValue;
            getSecond.EnablePreSelect(false, true);
            res = getSecond.GetMultiple(0, 0);
        }
        if (getSecond.CommandResult() != Rhino.Commands.Result.Success)
            return getSecond.CommandResult();

        List<PointObject> secondPoints = new List<PointObject>(getSecond.ObjectCount);
        for (int i = 0; i < getSecond.ObjectCount; i++)
        {
            PointObject p = getSecond.Object(i).Object() as PointObject;
            if (p != null)
                secondPoints.Add(p);
        }
        PointSet secondSet = new PointSet(secondPoints);
        // GetOrderedPositions orders each point set using the node tolerance. The pairing below depends on both
        // rows coming back in matching order.
        List<Point3d> first = firstSet.GetOrderedPositions(ZenviNia.Structure.StructureModel.DocOptions.dNodeTol);
        List<Point3d> second = secondSet.GetOrderedPositions(ZenviNia.Structure.StructureModel.DocOptions.dNodeTol);
        // Rows of different length cannot be paired point for point, so the command stops before
        // making any nodes.
        if (first.Count != second.Count)
        {
            ZenviNia.ggBasic.printMessage(EncodedStringTable.GetString(3109));
            return Result.Failure;
        }
        // If first[0] is nearer the far end of the second row, that row is reversed so both rows
        // run the same way. For example, with first[0] at (0,0) and the second row ordered
        // (10,5)…(0,5), the distances are about 11.2 and 5, so the row is reversed.
        double distance = first[0].DistanceTo(second[0]);
        if (first[0].DistanceTo(second[second.Count - 1]) < distance)
            second.Reverse();

        int nodeIndex = model.Analysis.GsaNodes.Last + 1;
        GSANode node = null;
        string sCAD = "";
        List<StructNode> firstNodes = new List<StructNode>();
        List<StructNode> secondNodes = new List<StructNode>();
        string sUD = "";
        string key = ZenviNia.Structure.StructureAnalysisModel.UserStringKey;
        for (int i = 0; i < first.Count; i++)
        {
            node = null;
            // GetNearestObject maps each ordered position back to its point object so that the
            // object's stored node record can be read.
            sUD = firstSet.GetNearestObject(first[i]).Attributes.GetUserString(key);
            if (!string.IsNullOrEmpty(sUD))
                node = GSANode.Parse(model, sUD);
            if (node == null)
            {
                // Positions are still in document coordinates, so new nodes are transformed into
                // model space and added to the model.
                node = new GSANode(nodeIndex++, ZenviNia.SolviFen.SolviFen.mXformFromCAD * first[i]);
                model.Analysis.AddNode(node);
                sCAD += node.ToString() + EncodedStringTable.GetString(3152);
            }
            firstNodes.Add(node);
        }
        for (int i = 0; i < second.Count; i++)
        {
            node = null;
            sUD = secondSet.GetNearestObject(second[i]).Attributes.GetUserString(key);
            if (!string.IsNullOrEmpty(sUD))
                node = GSANode.Parse(model, sUD);
            if (node == null)
            {
                node = new GSANode(nodeIndex++, ZenviNia.SolviFen.SolviFen.mXformFromCAD * second[i]);
                model.Analysis.AddNode(node);
                sCAD += node.ToString() + EncodedStringTable.GetString(3152);
            }
            secondNodes.Add(node);
        }
        // n points per row give n − 1 quads. The node order first[i], first[i+1], second[i+1],
        // second[i] runs around the quad's edge.
        for (int i = 0; i < firstNodes.Count - 1; i++)
        {
            Quad4Elem quad = new Quad4Elem(index++, prop, new int[] { firstNodes[i].ID, firstNodes[i + 1].ID, secondNodes[i + 1].ID, secondNodes[i].ID });
            quad.GroupID = group;
            sCAD += quad.ToString() + EncodedStringTable.GetString(3152);
        }
        Clipboard.SetText(sCAD);
        ZenviNia.ggBasic.printMessage(EncodedStringTable.GetString(3200));
        return Result.Success;
    }

    /// <summary>
    /// Converts the first selected mesh into node records, one per vertex, and element records for
    /// the faces. All records are emitted as text only, using the model only to reuse existing node
    /// ids and to skip ids that are taken.
    /// </summary>
    internal int ImportMeshAsElements()
    {
        double dScaleToCAD = ZenviNia.SolviFen.SolviFen.mScaleToCAD;
        double dScaleFromCAD = ZenviNia.SolviFen.SolviFen.mScaleFromCAD;
        double dNodeTol = ZenviNia.Structure.StructureModel.DocOptions.dNodeTol * dScaleToCAD;
        int prop = ZenviNia.Structure.StructureModel.DocOptions.defaultProperty;
        int group = ZenviNia.Structure.StructureModel.DocOptions.defaultGroup;
        Rhino.Input.Custom.OptionInteger inAmendLimit = new Rhino.Input.Custom.OptionInteger(prop);
        Rhino.Input.Custom.OptionInteger inPar2 = new Rhino.Input.Custom.OptionInteger(group);
        Rhino.Input.Custom.OptionDouble nodeT = new Rhino.Input.Custom.OptionDouble(dNodeTol);
        Rhino.Input.Custom.GetObject go2 = new Rhino.Input.Custom.GetObject();
        go2.EnablePreSelect(true, true);
        go2.GeometryFilter = Rhino.DocObjects.ObjectType.Mesh;
        go2.SetCommandPrompt("Select meshes");
        go2.AddOptionDouble(EncodedStringTable.GetString(3573), ref nodeT, EncodedStringTable.GetString(3611));
        go2.AddOptionInteger("AmendLimit", ref inAmendLimit, "prop");
        go2.AddOptionInteger("GSAGroup", ref inPar2, "group");
        Rhino.Input.GetResult res = go2.Get();
        while (res == Rhino.Input.GetResult.Option)
        {
            res = go2.Get();
        }
        if (go2.CommandResult() != Rhino.Commands.Result.Success)
            return (int)go2.CommandResult();

        dNodeTol = nodeT.CurrentValue;
        ZenviNia.Structure.StructureModel.DocOptions.dNodeTol = dNodeTol * dScaleFromCAD;
        prop = inAmendLimit.CurrentValue;
        ZenviNia.Structure.StructureModel.DocOptions.defaultProperty = prop;
        group = inPar2.CurrentValue;
        ZenviNia.Structure.StructureModel.DocOptions.defaultGroup = group;
        // The current number format is saved and switched when bDOT is off, so records are written
        // in that format; it is restored just before the method returns.
        NumberFormatInfo numberFormat = ZenviNia.ggBasic.ni;
        if (!ZenviNia.AppSettings.Preferences.LicenseSettings.bDOT)
            ZenviNia.ggBasic.ni = ZenviNia.ggBasic.niCOMMA;
        dNodeTol *= dScaleFromCAD;

        Mesh m = go2.Object(0).Object().Geometry as Mesh;
        m.Transform(ZenviNia.SolviFen.SolviFen.mXformFromCAD);
        int nc = m.Vertices.Count;
        int index = model.Analysis.GsaNodes.NextIndex(1);

        string sOut = "";

        List<int> il = new List<int>(nc);
        // il maps each mesh vertex index to a node ID so faces can be written with node IDs. A
        // record is written for every vertex, whether its node already existed or is new.
        for (int i = 0; i < nc; i++)
        {
            Point3f pcrd = m.Vertices[i];
            Point3d pd = new Point3d((double)pcrd.X, (double)pcrd.Y, (double)pcrd.Z);

            GSANode nop = model.Analysis.FindNode(pd);
            if (nop == null)
            {
                nop = new GSANode(index, pd);
                // NextIndex(index + 1) moves the id past numbers the model already uses.
                index = model.Analysis.GsaNodes.NextIndex(index + 1);
            }
            sOut += nop.ToString() + "\r\n";
            il.Add(nop.ID);
        }
        index = model.Analysis.Elements.NextIndex(1);
        int nf = m.Faces.Count;

        for (int i = 0; i < nf; i++)
        {
            MeshFace q = m.Faces.GetFace(i);

            if (q.IsQuad)
            {
                int[] indices = new int[4] { il[q.A], il[q.B], il[q.C], il[q.D] };

                Point3d a = new Point3d(m.Vertices[q.A]);
                Point3d b2 = new Point3d(m.Vertices[q.B]);
                Point3d c = new Point3d(m.Vertices[q.C]);
                Point3d d = new Point3d(m.Vertices[q.D]);
                // The longest edge scales the flatness test so it does not depend on the size of
                // the face.
                double longestEdge = a.DistanceTo(b2);
                double compareEdge = b2.DistanceTo(c);
                if (compareEdge > longestEdge)
                    longestEdge = compareEdge;
                compareEdge = c.DistanceTo(d);
                if (compareEdge > longestEdge)
                    longestEdge = compareEdge;
                compareEdge = d.DistanceTo(a);
                if (compareEdge > longestEdge)
                    longestEdge = compareEdge;

                Plane z = new Plane(a, b2, c);
                Vector3d v2 = z.ZAxis;
                Point3d onPlane = z.ClosestPoint(d);
                // A quad is split when its fourth corner lies more than 1% of the longest edge
                // away from the plane through the other three corners. For example, with a longest
                // edge of 2.0 and a fourth corner 0.03 off the plane, 0.03 / 2.0 = 0.015 > 0.01,
                // so the face is split.
                if ((d.DistanceTo(onPlane) / longestEdge) > 0.01)
                {
                    GSATri3 e2;
                    // The face is split along its shorter diagonal. If b–d is 2.5 and a–c is 2.8,
                    // the triangles are (a, b, d) and (b, c, d); otherwise they are (a, b, c) and
                    // (c, d, a).
                    if ((b2.DistanceTo(d) < a.DistanceTo(c)))
                    {
                        e2 = new GSATri3(index, prop, new int[] { indices[0], indices[1], indices[3] }) { analysisModel = model };
                        e2.GroupID = group;
                        sOut += e2.ToString() + "\r\n";
                        index = model.Analysis.Elements.NextIndex(index + 1);
                        e2 = new GSATri3(index, prop, new int[] { indices[1], indices[2], indices[3] }) { analysisModel = model };
                        e2.GroupID = group;
                        sOut += e2.ToString() + "\r\n";
                        index = model.Analysis.Elements.NextIndex(index + 1);
                    }
                    else
                    {
                        e2 = new GSATri3(index, prop, new int[] { indices[0], indices[1], indices[2] }) { analysisModel = model };
                        e2.GroupID = group;
                        sOut += e2.ToString() + "\r\n";
                        index = model.Analysis.Elements.NextIndex(index + 1);
                        e2 = new GSATri3(index, prop, new int[] { indices[2], indices[3], indices[0] }) { analysisModel = model };
                        e2.GroupID = group;
                        sOut += e2.ToString() + "\r\n";
                        index = model.Analysis.Elements.NextIndex(index + 1);
                    }
                }
                else
                {
                    // A quad that is flat enough is kept as one four-node element, with its
                    // corners in the mesh face's order.
                    Quad4Elem e3 = new Quad4Elem(index, prop, indices) { analysisModel = model };
                    e3.GroupID = group;
                    index = model.Analysis.Elements.NextIndex(index + 1);
                    sOut += e3.ToString() + "\r\n";
                }
            }
            else
            {
                // A triangular face keeps its first three corners as a three-node element.
                GSATri3 e2 = new GSATri3(index, prop, new int[] { il[q.A], il[q.B], il[q.C] }) { analysisModel = model };
                e2.GroupID = group;
                index = model.Analysis.Elements.NextIndex(index + 1);
                sOut += e2.ToString() + "\r\n";
            }
        }

        // The clipboard text lists every vertex record first and then every element record.
        Clipboard.SetText(sOut);
        ZenviNia.ggBasic.printMessage("Results have been copied to the clipboard. Paste results into GSA.");
        RhinoDoc.ActiveDoc.Views.Redraw();
        ZenviNia.SolviFenUtil.Instance.EventWatcher.Enable(false);
        ZenviNia.ggBasic.ni = numberFormat;
        return 0;
    }
}
