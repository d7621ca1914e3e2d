/*
 * Where spacer forces are saved: element, spacer, none, or Stage.
 */
using Rhino;
using Rhino.Geometry;

namespace ZenviNia.Structure.StructLoads
{
	public enum SAVESPACERLOAD {SAVE_SPACER_FORCE_TO_ELEM, SAVE_SPACER_FORCE_TO_SPACER, SAVE_SPACER_FORCE_TO_NONE, Stage};
}
