/// <summary>
/// Options of the result extremes tables in x.cs: ett stores an Entry's values as magnitudes.
/// </summary>
internal static class ia
{
    internal static bool ett;
}
