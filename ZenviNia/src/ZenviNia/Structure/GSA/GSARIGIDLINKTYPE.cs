/*
 * Rigid link kinds: ALL, PIN, XY, YZ, ZX and _PIN variants.
 */
using Rhino;
using Rhino.Geometry;

namespace ZenviNia.Structure.GSA
{
	public enum GSARIGIDLINKTYPE {ALL, XY, YZ, ZX, PIN ,XY_PIN, YZ_PIN, ZX_PIN};
}
