/*
 * Section offset reference: centroid or one of eight edge or corner positions.
 */
using Rhino;
using Rhino.Geometry;

namespace ZenviNia.Structure.GSA
{
	public enum GSASECTIONPROPOFFSET {CENTROID, TOP_LEFT, TOP_CENTRE, TOP_RIGHT, 
        MID_LEFT, MID_RIGHT, BOT_LEFT, BOT_CENTRE, BOT_RIGHT};
}
