/*
 * Meshing option; the zero default is SIMPLE, not UNDEF or Internal.
 */
using Rhino;
using Rhino.Geometry;

namespace ZenviNia.Structure.GSA
{
	public enum MESHINGOPTION {SIMPLE, QUAD_BUILD, UNDEF, Internal};
}
