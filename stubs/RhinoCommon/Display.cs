// Stand-in for the Rhino host: display calls, which draw nothing here (there is no viewport).
using System.Collections.Generic;
using System.Drawing;
using Rhino.Geometry;

namespace Rhino.Display
{
    public enum PointStyle
    {
        Simple = 0,
        ControlPoint = 1,
        ActivePoint = 2,
        X = 3
    }

    /// <summary>
    /// DisplayMaterial has no members here; Rhino's carries diffuse colour, transparency and other
    /// shading settings.
    /// </summary>
    public class DisplayMaterial
    {
    }

    public class DisplayPipeline
    {
        public void DrawCurve(Curve curve, Color color) { }
        public void DrawCurve(Curve curve, Color color, int thickness) { }
        public void DrawBrepWires(Brep brep, Color color) { }
        public void DrawBrepWires(Brep brep, Color color, int wireDensity) { }
        public void DrawPoint(Point3d point, PointStyle style, int radius, Color color) { }
        public void DrawPolyline(IEnumerable<Point3d> polyline, Color color, int thickness) { }
        public void DrawMeshFalseColors(Mesh mesh) { }
        public void DrawMeshShaded(Mesh mesh, DisplayMaterial material) { }
        public void DrawMeshWires(Mesh mesh, Color color, int thickness) { }
    }
}
