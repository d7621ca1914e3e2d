/*
 * Relaxation solution type, with UNDEF as the zero default value.
 */
using Rhino;
using Rhino.Geometry;

namespace ZenviNia.Structure.StructLoads
{
	public enum SOLUTIONRELAX {UNDEF, STATIC_NL, BUCKLING_NL, FORM_FINDING, BUCKLING_MEMB};
}
