// Stand-in for the Rhino host: host utilities the geometry library lacks. The extensions sit in
// the global namespace so that every call site sees them without a using directive.
using Rhino.Runtime;

public static class RhinoHostUtilsExtensions
{
    extension(HostUtils)
    {
        /// <summary>
        /// Whether the host shows its OLE busy alerts while an automation call runs; there are none
        /// here.
        /// </summary>
        public static void DisplayOleAlerts(bool display)
        {
        }
    }
}
