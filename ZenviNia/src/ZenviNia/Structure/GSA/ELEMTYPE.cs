/*
 * Lists eighteen element types, from BAR and BEAM to COLUMN.
 */
using Rhino;
using Rhino.Geometry;

namespace ZenviNia.Structure.GSA
{
	public enum ELEMTYPE {BAR, BEAM, CABLE, LINK, SPACER, STRUT, TIE, QUAD4, QUAD8, TRI3, TRI6, MASS, GROUND, SPRING, BRICK8, GRD_SPRING, DAMPER, COLUMN};
}
