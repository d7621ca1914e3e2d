/*
 * Declares a contract for objects that expose a read-only case description string.
 */
namespace ZenviNia.GH.Structure
{
    public interface IGH_PDeltaCaseCandidate
    {
        string CaseDescription { get; }
    }
}
