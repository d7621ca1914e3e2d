/*
 * Analysis solution type; UNDEF is 0, so it is the default.
 */
using Rhino;
using Rhino.Geometry;

namespace ZenviNia.Structure.StructLoads
{
	public enum SOLUTION {UNDEF, STATIC, MODAL, RITZ, BUCKLING, STATIC_PD, MODAL_PD, RITZ_PD, MASS, STATIC_NL_PD, INFLUENCE };
}
