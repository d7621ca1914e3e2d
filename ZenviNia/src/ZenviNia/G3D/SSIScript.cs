using System.Runtime.InteropServices;

namespace ZenviNia.G3D
{
    /// <summary>
    /// The object the plug-in hands to the host's scripting through GetPlugInObject.
    /// </summary>
    [ComVisible(true)]
    public class SSIScript
    {
    }
}
