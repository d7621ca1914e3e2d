/*
 * Area kinds from UNDEF to SLAB; UNDEF is 0, the default.
 */
using Rhino;
using Rhino.Geometry;

namespace ZenviNia.Structure.GSA
{
	public enum AREATYPE {UNDEF, VOID, ONE_WAY, TWO_WAY, MULTI_WAY, AREA, SHELL_MEMBRANE, SLAB};
}
