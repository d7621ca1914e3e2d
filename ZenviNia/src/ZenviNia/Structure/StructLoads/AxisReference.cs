/*
 * Load axis reference: GLOBAL, LOCAL, ELEMENT or AXIS; GLOBAL is default.
 */
using Rhino;
using Rhino.Geometry;

namespace ZenviNia.Structure.StructLoads
{
	public enum AxisReference {GLOBAL, LOCAL, ELEMENT, AXIS};
}
