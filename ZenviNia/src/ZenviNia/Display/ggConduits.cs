using System.Collections.Generic;
using System.Drawing;

using Rhino.Geometry;

namespace ZenviNia
{
    /// <summary>
    /// A text label at a point in the viewport.
    /// </summary>
    internal class LabelPoint
    {
        internal string Text;
        internal Point3d Point;
        internal LabelPoint(string text, Point3d point)
        {
            Text = text;
            Point = point;
        }
    }

    /// <summary>
    /// A contour-connectivity marker: a point and the contour level of its node.
    /// </summary>
    internal class ContourPoint
    {
        internal int Level;
        internal Point3d Point;
        internal ContourPoint(int level, Point3d point)
        {
            Level = level;
            Point = point;
        }
    }

    /// <summary>
    /// One axis arrow of an element orientation display, from its start to its tip.
    /// </summary>
    internal class OrientationArrow
    {
        internal Point3d From;
        internal Point3d To;
        internal Color Color;
        internal OrientationArrow(Point3d from, Point3d to, Color color)
        {
            From = from;
            To = to;
            Color = color;
        }
    }

    /// <summary>
    /// Shows a list of labels in the viewport while enabled, in one colour and at a screen offset
    /// from their points. It holds the caller's list, so refilling the list changes what is shown.
    /// </summary>
    internal class ggTextConduit
    {
        internal readonly List<LabelPoint> Points;
        internal Color TextColor;
        internal int OffsetX, OffsetY;
        internal bool Enabled;
        internal ggTextConduit(List<LabelPoint> points, Color color, int offsetX, int offsetY)
        {
            Points = points;
            TextColor = color;
            OffsetX = offsetX;
            OffsetY = offsetY;
        }
        internal void Enable()
        {
            Enabled = true;
        }
        internal void Disable()
        {
            Enabled = false;
        }
    }

    /// <summary>
    /// Shows contour points as spheres coloured by their level relative to the highest level,
    /// while enabled. It holds the caller's list.
    /// </summary>
    internal class ggContourSphereConduit
    {
        internal readonly List<ContourPoint> Points;
        internal int MaxLevel;
        internal bool Enabled;
        internal ggContourSphereConduit(List<ContourPoint> points, int maxLevel)
        {
            Points = points;
            MaxLevel = maxLevel;
        }
        internal void SetMaxLevel(int maxLevel)
        {
            MaxLevel = maxLevel;
        }
    }
}
