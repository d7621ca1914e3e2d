/*
 * Declares a contract for material objects that expose a read-only string Name.
 */
using Grasshopper.Kernel;

namespace ZenviNia.GH.Structure
{
    public interface IGH_StructMaterial
    {
        string Name { get; }
    }
}
