using System.Collections.Generic;

using Rhino.DocObjects;
using Rhino.Geometry;
using Rhino.Input.Custom;

/// <summary>
/// Object picker of the element commands. Its command-line options set the property, group and
/// first id of the elements the command creates; ReadOptions copies them back after the
/// user changes one.
/// </summary>
internal class NodePickTool : GetObject
{
    internal double Tolerance;
    internal int Property, Group, NextElementId;
    private OptionInteger mProperty, mGroup, mNextElementId;

    internal NodePickTool(string prompt, double tolerance, int property, int group, int nextElementId)
    {
        Tolerance = tolerance;
        Property = property;
        Group = group;
        NextElementId = nextElementId;
        SetCommandPrompt(prompt);
        mProperty = new OptionInteger(property);
        mGroup = new OptionInteger(group);
        mNextElementId = new OptionInteger(nextElementId);
        AddOptionInteger("Property", ref mProperty);
        AddOptionInteger("Group", ref mGroup);
        AddOptionInteger("ElementId", ref mNextElementId);
    }

    internal void ReadOptions()
    {
        Property = mProperty.CurrentValue;
        Group = mGroup.CurrentValue;
        NextElementId = mNextElementId.CurrentValue;
    }
}

/// <summary>
/// A row of picked points: their positions in order along the row, and the document object at
/// each position.
/// </summary>
internal class PointSet
{
    private readonly List<PointObject> mPoints;

    internal PointSet(List<PointObject> points)
    {
        mPoints = points;
    }

    /// <summary>
    /// The positions ordered from one end of the row to the other, one for each group of points
    /// closer than tol. The ends are the two points furthest apart.
    /// </summary>
    internal List<Point3d> GetOrderedPositions(double tol)
    {
        List<Point3d> pts = new List<Point3d>();
        foreach (PointObject p in mPoints)
        {
            Point3d pt = p.PointGeometry.Location;
            if (!pts.Exists(q => q.DistanceTo(pt) < tol))
                pts.Add(pt);
        }
        if (pts.Count < 2)
            return pts;
        Point3d start = pts[0], end = pts[0];
        double max = -1;
        for (int i = 0; i < pts.Count; i++)
            for (int j = i + 1; j < pts.Count; j++)
            {
                double d = pts[i].DistanceTo(pts[j]);
                if (d > max)
                {
                    max = d;
                    start = pts[i];
                    end = pts[j];
                }
            }
        Vector3d dir = end - start;
        pts.Sort((a, b) => ((a - start) * dir).CompareTo((b - start) * dir));
        return pts;
    }

    /// <summary>
    /// The picked object nearest to the position, or null when none was picked.
    /// </summary>
    internal PointObject GetNearestObject(Point3d pt)
    {
        PointObject best = null;
        double min = double.MaxValue;
        foreach (PointObject p in mPoints)
        {
            double d = p.PointGeometry.Location.DistanceTo(pt);
            if (d < min)
            {
                min = d;
                best = p;
            }
        }
        return best;
    }
}
