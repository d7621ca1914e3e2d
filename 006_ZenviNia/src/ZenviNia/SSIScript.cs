using System.Runtime.InteropServices;

namespace ZenviNia
{
    /// <summary>
    /// The object the plug-in hands to scripts that ask the host for it (GetPlugInObject).
    /// </summary>
    [ComVisible(true)]
    public class SSIScript
    {
    }
}
