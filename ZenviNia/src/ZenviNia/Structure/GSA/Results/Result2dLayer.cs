/*
 * Powers of two, so layers combine by bitwise OR, e.g. BOTTOM|TOP = 5.
 */
using Rhino;
using Rhino.Geometry;

namespace ZenviNia.Structure.GSA.Results
{
    public enum Result2dLayer {  BOTTOM = 1, MIDDLE = 2, TOP = 4, BENDING = 8 };
}
