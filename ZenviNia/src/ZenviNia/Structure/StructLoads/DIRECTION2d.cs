/*
 * 2D load direction: BOTH, X, Y or LOCAL; BOTH is the default.
 */
using Rhino;
using Rhino.Geometry;

namespace ZenviNia.Structure.StructLoads
{
	public enum DIRECTION2d {BOTH, X, Y, LOCAL};
}
