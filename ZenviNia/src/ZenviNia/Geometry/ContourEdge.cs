namespace ZenviNia.Geometry
{
    /// <summary>
    /// An edge between a contour node and one of its neighbours. A ContourNode keeps one slot per
    /// neighbour, in the order of its sorted neighbours; no caller fills or reads the slots yet.
    /// </summary>
    internal class ContourEdge
    {
    }
}
