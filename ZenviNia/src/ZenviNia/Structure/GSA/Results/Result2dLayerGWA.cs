/*
 * Sequential layer codes 0 to 2, unlike Result2dLayer's bit values.
 */
using Rhino;
using Rhino.Geometry;

namespace ZenviNia.Structure.GSA.Results
{
	public enum Result2dLayerGWA {BOTTOM =0, MIDDLE=1, TOP=2};
}
