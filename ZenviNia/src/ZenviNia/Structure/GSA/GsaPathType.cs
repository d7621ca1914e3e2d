/*
 * Path kinds: LANE, FOOTWAY, TRACK, VEHICLE, one- and two-way CWAY, UnitedKingdom.
 */
using Rhino;
using Rhino.Geometry;

namespace ZenviNia.Structure.GSA
{
    public enum GsaPathType
    {
        LANE, FOOTWAY, TRACK, VEHICLE, CWAY_1WAY, CWAY_2WAY, UnitedKingdom
    }
}
