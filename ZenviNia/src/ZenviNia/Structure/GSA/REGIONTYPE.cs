/*
 * Region kinds, with UNDEF as 0 and then GENERAL, TWOD_MESH, RIGID, Internal.
 */
using Rhino;
using Rhino.Geometry;

namespace ZenviNia.Structure.GSA
{
	public enum REGIONTYPE {UNDEF, GENERAL, TWOD_MESH, RIGID, Internal};
}
