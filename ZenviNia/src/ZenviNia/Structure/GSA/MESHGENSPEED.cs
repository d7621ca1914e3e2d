/*
 * Mesh generation speed: FAST, RIGOROUS or Automatic; FAST is the default.
 */
using Rhino;
using Rhino.Geometry;

namespace ZenviNia.Structure.GSA
{
	public enum MESHGENSPEED {FAST, RIGOROUS, Automatic};
}
