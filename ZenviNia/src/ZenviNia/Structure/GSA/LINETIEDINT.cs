/*
 * Yes/no switch; YES is 0, so an unset value reads YES.
 */
using Rhino;
using Rhino.Geometry;

namespace ZenviNia.Structure.GSA
{
	public enum LINETIEDINT {YES, NO };
}
