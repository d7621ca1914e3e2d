using Rhino.Geometry;

namespace ZenviNia
{
    /// <summary>
    /// Projects points onto the YZ plane: a point's X and Y become its Y and Z.
    /// </summary>
    internal sealed class PointProjector
    {
        internal static readonly PointProjector Instance = new PointProjector();

        internal Point3d ProjectToYZ(Point3d p)
        {
            return new Point3d(0, p.X, p.Y);
        }
    }
}
