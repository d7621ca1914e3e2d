/*
 * Mesh density: FINE, DENSE, SPARSE or Medium, with FINE as default.
 */
using Rhino;
using Rhino.Geometry;

namespace ZenviNia.Structure.GSA
{
	public enum MESHGENDENSITY {FINE, DENSE, SPARSE, Medium};
}
