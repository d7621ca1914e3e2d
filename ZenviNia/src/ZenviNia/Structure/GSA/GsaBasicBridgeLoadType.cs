/*
 * Basic bridge load kinds: UDL, KEL, VEHICLE and HA_first.
 */
using Rhino;
using Rhino.Geometry;

namespace ZenviNia.Structure.GSA
{
    public enum GsaBasicBridgeLoadType
    {
        UDL, KEL, VEHICLE, HA_first
    }
}
