// Stand-in for the Grasshopper host: namespaces the plug-in imports with using directives but takes no
// member from (Grasshopper, Grasshopper.Kernel.Special, Grasshopper.Kernel.Categories).
namespace Grasshopper
{
    internal static class RootNamespace
    {
    }
}

namespace Grasshopper.Kernel.Special
{
    internal sealed class SpecialNamespace
    {
    }
}

namespace Grasshopper.Kernel.Categories
{
    internal static class CategoriesNamespace
    {
    }
}
