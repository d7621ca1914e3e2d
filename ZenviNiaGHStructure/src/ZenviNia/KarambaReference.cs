/*
 * Internal enum numbering Latest through Preantepenultimate as 0 to 3, with None as 4.
 */
namespace ZenviNia
{
    internal enum KarambaReference
    {
        Latest=0,
        Penultimate =1,
        Antepenultimate = 2,
        Preantepenultimate=3,
        None=4,
    }
}
