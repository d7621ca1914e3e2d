/*
 * Heavy load choice, either NONE or one of three named loads.
 */
using Rhino;
using Rhino.Geometry;

namespace ZenviNia.Structure.GSA
{
    public enum GsaHeavyLoad
    {
        NONE, HLP320, HLP400, HICO_UDL
    }
}
