/*
 * Shape of a hole in a section: circle or square.
 */
using Rhino;
using Rhino.Geometry;

namespace ZenviNia.Structure.GSA
{
	public enum GSASECTIONHOLESHAPE {CIRCLE, SQUARE};
}
