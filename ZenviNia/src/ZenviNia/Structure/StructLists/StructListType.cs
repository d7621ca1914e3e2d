/*
 * Kind of entity a structural list holds, from NODE to REGION.
 */
using Rhino;
using Rhino.Geometry;

namespace ZenviNia.Structure.StructLists
{
	public enum StructListType {NODE, ELEMENT, MEMBER, CASE, LINE, AREA, REGION};
}
