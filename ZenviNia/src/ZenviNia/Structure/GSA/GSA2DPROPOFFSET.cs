/*
 * Offset reference for 2D properties: centroid, top centre or bottom centre.
 */
using Rhino;
using Rhino.Geometry;

namespace ZenviNia.Structure.GSA
{
    public enum GSA2DPROPOFFSET
    {
        CENTROID, TOP_CENTRE, BOT_CENTRE
    }
}
