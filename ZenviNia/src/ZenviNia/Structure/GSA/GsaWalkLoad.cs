/*
 * Walk load choice: NONE, VARIABLE, CONSTANT, Left or UDL1.
 */
using Rhino;
using Rhino.Geometry;

namespace ZenviNia.Structure.GSA
{
    public enum GsaWalkLoad
    {
        NONE, VARIABLE, CONSTANT, Left, UDL1
    }
}
