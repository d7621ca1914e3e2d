/*
 * Role of an area: SLAB, WALL, SHEET or Other; SLAB is default.
 */
using Rhino;
using Rhino.Geometry;

namespace ZenviNia.Structure.Props
{
	public enum AreaFunction {SLAB, WALL, SHEET, Other };
}
