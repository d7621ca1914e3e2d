/*
 * Gathers on-screen label and contour data from the current analysis model for drawing in the
 * active Rhino document. Each collector reads the 1-based node or element tables and skips empty
 * slots and objects that are missing from the document or hidden. It moves each position through
 * SolviFen.mXformToCAD and refills one of the lists handed to a conduit at construction. The
 * Set...Visible methods collect before enabling a conduit and only disable it when hiding.
 * UpdateLabelVisibility recollects every kind the document options have switched on without
 * changing conduit state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ZenviNia;
using ZenviNia.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.SolviFen;
using GSA = ZenviNia.Structure.GSA;

using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;

class StructureLabelDisplay
{
    /// <summary>
    /// These lists are readonly and are cleared and refilled in place, so the instances given to
    /// the conduits in the constructor remain the ones being filled.
    /// </summary>
    readonly internal List<LabelPoint> NodePoints = new List<LabelPoint>(); 
    readonly internal List<LabelPoint> ElementPoints = new List<LabelPoint>();
    readonly internal List<LabelPoint> NodeNames = new List<LabelPoint>();
    readonly internal List<LabelPoint> ElementNames = new List<LabelPoint>();
    readonly internal List<ContourPoint> ContourPoints = new List<ContourPoint>(); 
    internal ggTextConduit NodeLabelConduit;
    internal ggTextConduit ElementLabelConduit;
    internal ggContourSphereConduit ContourConduit;
    internal ggTextConduit NodeNameConduit;
    internal ggTextConduit ElementNameConduit;
    /// <summary>
    /// Starts at 1 for the conduit's construction and is recomputed by CollectContours as the
    /// highest ContourLevel among the visible nodes.
    /// </summary>
    internal int ContourMax = 1;

    internal StructureLabelDisplay()
    {
        NodeLabelConduit = new ggTextConduit(NodePoints, System.Drawing.Color.FromArgb(0, 255, 255), 5, -5);
        ElementLabelConduit = new ggTextConduit(ElementPoints, System.Drawing.Color.FromArgb(127, 255, 0), -5, -5);
        NodeNameConduit = new ggTextConduit(NodeNames, System.Drawing.Color.FromArgb(255, 0, 255), 5, -5);
        ElementNameConduit = new ggTextConduit(ElementNames, System.Drawing.Color.FromArgb(0, 255, 255), 5, -5);
        // ContourMax is still 1 here; CollectContours passes the real maximum through SetMaxLevel once it
        // has scanned the nodes.
        ContourConduit = new ggContourSphereConduit(ContourPoints, ContourMax);
    }

    /// <summary>
    /// Node and element names share one switch: both lists are collected together, and both
    /// conduits are enabled or disabled together.
    /// </summary>
    internal bool SetNameLabelsVisible(bool visible)
    {
        if (visible)
        {
            CollectNamePoints(SolviFenUtil.Instance.AnalysisModel);
            NodeNameConduit.Enable(); ElementNameConduit.Enable(); 
        }
        else
        {
            NodeNameConduit.Disable(); ElementNameConduit.Disable();
        }
        return true;
    }
    internal bool SetNodeLabelsVisible(bool visible)
    {
        if (visible)
        {
            CollectNodePoints(SolviFenUtil.Instance.AnalysisModel);
            NodeLabelConduit.Enable();
        }
        else
        {
            NodeLabelConduit.Disable();
        }
        return true;
    }
    internal bool SetElementLabelsVisible(bool visible)
    {
        if (visible)
        {
            CollectElementPoints(SolviFenUtil.Instance.AnalysisModel);
            ElementLabelConduit.Enable();
        }
        else
        {
            ElementLabelConduit.Disable();
        }
        return true;
    }
    /// <summary>
    /// The contour conduit is switched through its Enabled property, not through Enable and Disable
    /// calls.
    /// </summary>
    internal bool SetContourVisible(bool visible)
    {
        if (visible)
        {
            CollectContours(SolviFenUtil.Instance.AnalysisModel);
            ContourConduit.Enabled = true;
        }
        else
        {
            ContourConduit.Enabled = false;
        }
        return true;
    }
    /// <summary>
    /// Refreshes data only; it neither enables nor disables conduits, and every collector called
    /// here returns true.
    /// </summary>
    internal bool UpdateLabelVisibility()
    {
        if (StructureModel.DocOptions.bVisNameLabels)
        {
            CollectNamePoints(SolviFenUtil.Instance.AnalysisModel);
        }
        if (StructureModel.DocOptions.bVisNodeLabels)
        {
            CollectNodePoints(SolviFenUtil.Instance.AnalysisModel);
        }
        if (StructureModel.DocOptions.bVisElemLabels)
        {
            CollectElementPoints(SolviFenUtil.Instance.AnalysisModel);
        }
        if (StructureModel.DocOptions.bVisCountourConn)
        {
            CollectContours(SolviFenUtil.Instance.AnalysisModel);
        }
        return true;
    }

    internal bool CollectNodePoints(StructureAnalysisModel model)
    {
        NodePoints.Clear();
        // Index 0 is never read, and Last is included in the loop.
        for (int i = 1; i <= model.Analysis.GsaNodes.Last; i++)
        {
            GSA.GSANode node = model.Analysis.GsaNodes[i];
            if (node != null)
            {
                RhinoObject rhinoObject = RhinoDoc.ActiveDoc.Objects.Find(node.Guid);
                if (rhinoObject == null || rhinoObject.IsHidden) 
                    continue;
                Point3d point = node.Position;
                point.Transform(SolviFen.mXformToCAD);
                LabelPoint label = new LabelPoint(node.ID.ToString(), point);
                NodePoints.Add(label);
            }
        }
        return true;
    }

    internal bool CollectElementPoints(StructureAnalysisModel model)
    {
        ElementPoints.Clear();
        for (int i = 1; i <= model.Analysis.Elements.Last; i++)
        {
            GSA.GSAElement element = model.Analysis.Elements[i];
            if (element != null)
            {
                RhinoObject rhinoObject = RhinoDoc.ActiveDoc.Objects.Find(element.Guid);
                if (rhinoObject == null || rhinoObject.IsHidden) 
                    continue;
                Point3d point = element.GetCentrePoint();
                point.Transform(SolviFen.mXformToCAD);
                LabelPoint label = new LabelPoint(element.ID.ToString(), point);
                ElementPoints.Add(label);
            }
        }
        return true;
    }

    internal bool CollectNamePoints(StructureAnalysisModel model)
    {
        NodeNames.Clear();
        for (int i = 1; i <= model.Analysis.GsaNodes.Last; i++)
        {
            GSA.GSANode node = model.Analysis.GsaNodes[i];
            // Nodes with an empty name get no label, and the same rule applies to elements below.
            if (node != null && node.Name != "")
            {
                RhinoObject rhinoObject = RhinoDoc.ActiveDoc.Objects.Find(node.Guid);
                if (rhinoObject == null || rhinoObject.IsHidden) 
                    continue;
                Point3d point = node.Position;
                point.Transform(SolviFen.mXformToCAD);
                LabelPoint label = new LabelPoint(node.Name, point);
                NodeNames.Add(label);
            }
        }
        ElementNames.Clear();
        for (int i = 1; i <= model.Analysis.Elements.Last; i++)
        {
            GSA.GSAElement element = model.Analysis.Elements[i];
            if (element != null && element.Name != "")
            {
                RhinoObject rhinoObject = RhinoDoc.ActiveDoc.Objects.Find(element.Guid);
                if (rhinoObject == null || rhinoObject.IsHidden) 
                    continue;
                Point3d point = element.GetCentrePoint();
                point.Transform(SolviFen.mXformToCAD);
                LabelPoint label = new LabelPoint(element.Name, point);
                ElementNames.Add(label);
            }
        }
        return true;
    }

    internal bool CollectContours(StructureAnalysisModel model)
    {
        string message = "";
        // Contours are rebuilt only when the access check returns ZT; otherwise ContourPoints,
        // ContourMax and the conduit keep their earlier state, and the method still returns true.
        if (CommandHelper.AccessChecker.boa(ref message) == CommandHelper.ResultCode.ZT)
        {
            ContourPoints.Clear();
            ContourNode[] nodes = ModelTools.CreateNodeTallies(model);
            // The maximum is reset before the scan, so with no visible nodes it stays 0; for
            // example levels 2, 5 and 3 give 5.
            ContourMax = 0;
            // The tally array is read from index 1 up to its upper bound, matching the 1-based
            // tables used by the other collectors.
            for (int i = 1; i <= nodes.GetUpperBound(0); i++)
            {
                ContourNode node = nodes[i];
                if (node != null)
                {
                    RhinoObject rhinoObject = RhinoDoc.ActiveDoc.Objects.Find(node.Guid);
                    if (rhinoObject != null && !rhinoObject.IsHidden)
                    {
                        int level = node.ContourLevel;
                        Point3d point = node.Position;
                        point.Transform(SolviFen.mXformToCAD);
                        ContourPoints.Add(new ContourPoint(level, point));
                        if (level > ContourMax)
                            ContourMax = level;
                    }
                }
            }
            // The conduit gets the new maximum after every point is added, so any scaling by level
            // uses the full range of this pass.
            ContourConduit.SetMaxLevel(ContourMax);
        }
        return true;
    }
}
