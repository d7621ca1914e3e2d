/*
 * How assembly points are defined: points, spacing, storey or explicit.
 */
using Rhino;
using Rhino.Geometry;
using Newtonsoft.Json;

namespace ZenviNia.Structure.GSA
{
	public enum GsaAssemblyPointDefinition
	{
		POINTS, SPACING, STOREY, EXPLICIT
	}
}
