/*
 * Variable UDL choices for path loads, mostly regional variants plus UDL_1KN and UDL_Across_Lane.
 */
using Rhino;
using Rhino.Geometry;

namespace ZenviNia.Structure.GSA
{
    public enum GsaPathLoadVariableUDL
    {
        HA_UK, HA_HONG_KONG, FOOT_UK, FOOT_HONG_KONG, UDL_1KN, AASHTO_SIDE, LFRD_SIDEWALK, 
        EC1UK_FOOT_ON_VERGE, AS5100_FOOTWAY_VARIABLE, AS5100_FOOTWAY_CONSTANT, UDL_Across_Lane
    }
}
