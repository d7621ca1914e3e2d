/*
 * Spacer kinds; GEODESIC is 0 and the default, while NONE is last.
 */
using Rhino;
using Rhino.Geometry;

namespace ZenviNia.Structure.GSA
{
	public enum SPACERTYPE {GEODESIC, FREE, BAR, GENERIC, NONE };
}
