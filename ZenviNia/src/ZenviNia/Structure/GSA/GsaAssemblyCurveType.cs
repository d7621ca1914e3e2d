/*
 * Selects the assembly curve kind, either LAGRANGE or CIRCULAR.
 */
using Rhino;
using Rhino.Geometry;
using Newtonsoft.Json;

namespace ZenviNia.Structure.GSA
{
	public enum GsaAssemblyCurveType
	{
		LAGRANGE, CIRCULAR
	}
}
