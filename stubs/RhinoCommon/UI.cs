// Stand-in for the Rhino host: its user-interface entry points.
using Eto.Forms;

namespace Rhino.UI
{
    public static class RhinoEtoApp
    {
        /// <summary>
        /// The host's main window; a console host has none, so dialogs get no owner.
        /// </summary>
        public static Window MainWindow { get { return null; } }
    }
}
