/*
 * Mesh generation step choice: CONSTANT, LINEAR or Medium; CONSTANT is 0.
 */
using Rhino;
using Rhino.Geometry;

namespace ZenviNia.Structure.GSA
{
	public enum MESHGENSTEP {CONSTANT, LINEAR, Medium};
}
