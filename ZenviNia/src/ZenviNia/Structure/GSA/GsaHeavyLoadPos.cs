/*
 * Heavy load position: LHS, RHS, BOTHSIDE, USER_DEFINED, Mid or CriticalForMax.
 */
using Rhino;
using Rhino.Geometry;

namespace ZenviNia.Structure.GSA
{
    public enum GsaHeavyLoadPos
    {
        LHS, RHS, BOTHSIDE, USER_DEFINED, Mid, CriticalForMax
    }
}
