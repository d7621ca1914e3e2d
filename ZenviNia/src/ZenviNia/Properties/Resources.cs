/*
 * Exposes bitmaps stored in the assembly's embedded resources. A single ResourceManager is created
 * on first use, and each property looks up one image by name through it and casts the result to
 * Bitmap.
 */
namespace ZenviNia.Properties
{
    /// <summary>
    /// The images of the plug-in's dialogs, from Resources.resx.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Created on the first read of ResourceManager and reused after that.
        /// </summary>
        private static System.Resources.ResourceManager resourceMan;
        /// <summary>
        /// Never assigned here, so it stays null and GetObject looks up resources for the current
        /// UI culture.
        /// </summary>
        private static System.Globalization.CultureInfo resourceCulture;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The manager is built lazily, so nothing is loaded until the first image is
                // requested.
                if (resourceMan == null)
                    resourceMan = new System.Resources.ResourceManager("ZenviNia.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// The name passed to GetObject must match the resource key exactly; an unknown name gives
        /// null.
        /// </summary>
        internal static System.Drawing.Bitmap DragSecRV
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("DragSecRV", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Menu
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Menu", resourceCulture); }
        }

        internal static System.Drawing.Bitmap NewProp
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("NewProp", resourceCulture); }
        }

        internal static System.Drawing.Bitmap json_env
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("json_env", resourceCulture); }
        }

        internal static System.Drawing.Bitmap quy
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("quy", resourceCulture); }
        }

        internal static System.Drawing.Bitmap quz
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("quz", resourceCulture); }
        }

        internal static System.Drawing.Bitmap qva
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("qva", resourceCulture); }
        }

        internal static System.Drawing.Bitmap qvb
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("qvb", resourceCulture); }
        }
    }
}
