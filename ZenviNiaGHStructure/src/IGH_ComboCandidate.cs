/*
 * Declares a contract for objects that expose a read-only integer ID.
 */
namespace ZenviNia.GH.Structure
{
    public interface IGH_ComboCandidate
    {
        int ID { get; }
    }
}
