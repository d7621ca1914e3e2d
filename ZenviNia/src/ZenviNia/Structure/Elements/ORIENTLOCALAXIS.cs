/*
 * Chooses the Y or the Z axis for local axis orientation.
 */
using Rhino;
using Rhino.Geometry;

namespace ZenviNia.Structure.Elements
{
	public enum ORIENTLOCALAXIS {AxisY,AxisZ};
}
