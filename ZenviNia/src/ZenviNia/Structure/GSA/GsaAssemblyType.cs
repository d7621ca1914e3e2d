/*
 * Whether an assembly is built from members or from elements.
 */
using Rhino;
using Rhino.Geometry;
using Newtonsoft.Json;

namespace ZenviNia.Structure.GSA
{
	public enum GsaAssemblyType
	{
        MEMBER,
		ELEMENT,
    }
}
