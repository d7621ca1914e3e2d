/*
 * Form-finding mode; NONE is last, so the zero default is FORM_FIND.
 */
using Rhino;
using Rhino.Geometry;

namespace ZenviNia.Structure.StructLoads
{
	public enum FORMFINDING { FORM_FIND, SOAP_FORM, FORCE_FORM, Tension, NONE };
}
