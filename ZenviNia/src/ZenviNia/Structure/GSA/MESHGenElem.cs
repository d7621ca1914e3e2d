/*
 * Element shape for mesh generation: QUAD4, QUAD8, QUAD9, Triangles or SAME.
 */
using Rhino;
using Rhino.Geometry;

namespace ZenviNia.Structure.GSA
{
	public enum MESHGenElem {QUAD4, QUAD8, QUAD9, Triangles, SAME};
}
