/*
 * Insertion point: DEFAULT as 0, CENTROID, or a top/mid/bottom by left/mid/right position.
 */
using Rhino;
using Rhino.Geometry;

namespace ZenviNia.Structure.Props
{
	public enum InsertPoint { DEFAULT,
		CENTROID, TOPLEFT, TOPMID, TOPRIGHT, MIDLEFT, MID, MIDRIGHT, BOTLEFT, BOTMID, BOTRIGHT };
}
