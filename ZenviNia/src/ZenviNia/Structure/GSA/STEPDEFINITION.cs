/*
 * Step source: region step size, explicit step size, or a segment count.
 */
using Rhino;
using Rhino.Geometry;

namespace ZenviNia.Structure.GSA
{
	public enum STEPDEFINITION {USE_REGION_STEP_SIZE, STEP_SIZE, NUM_SEGMENTS};
}
