/*
 * Spacer length choice: PROPORTIONAL, ratio variants, Clear or REF; PROPORTIONAL is default.
 */
using Rhino;
using Rhino.Geometry;

namespace ZenviNia.Structure.GSA
{
	public enum SPACERLENGTHTYPE { PROPORTIONAL, RATIO, PROJECTED_RATIO_XY, PROJECTED_RATIO_XX, Clear, REF };
}
