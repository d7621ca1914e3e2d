/// <summary>
/// Options of the result extremes tables in ExtremesTables.cs: UseMagnitudes stores an Entry's values as magnitudes.
/// </summary>
internal static class ExtremesTableOptions
{
    internal static bool UseMagnitudes;
}
