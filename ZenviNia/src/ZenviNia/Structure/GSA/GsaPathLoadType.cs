/*
 * Path load kinds: user vehicle options, UK and Hong Kong HA, HB and FOOT variants, and others.
 */
using Rhino;
using Rhino.Geometry;

namespace ZenviNia.Structure.GSA
{
    public enum GsaPathLoadType
    {
        USER_VEHICLE, USER_VEHICLE_VUDL, USER_VUDL_KEL, HA_UK, HA_HONG_KONG, HB, HB_HA_UK, HB_HA_HONG_KONG, FOOT_UK, FOOT_HONG_KONG, SHADOW_HB_HA_UK, SHADOW_HB_HA_HONG_KONG,
        RL, UIC71_RU, HA_Uniform, UDL
    }
}
