// Stand-in for the Grasshopper host: namespaces the plug-in imports with using directives but takes no
// member from (Grasshopper, Grasshopper.Kernel.Special, Grasshopper.Kernel.Categories).
namespace Grasshopper
{
    /// <summary>Host-wide settings.</summary>
    internal static class Instances
    {
    }
}

namespace Grasshopper.Kernel.Special
{
    /// <summary>A canvas group of objects.</summary>
    internal sealed class GH_Group
    {
    }
}

namespace Grasshopper.Kernel.Categories
{
    /// <summary>Names of the host's own component categories.</summary>
    internal static class GH_Categories
    {
    }
}
