namespace ZenviNia.Structure
{
    /// <summary>
    /// Words of the GWA records that the model writes and reads.
    /// </summary>
    internal static class GSA_KEYWORD
    {
        internal const string ALL = "ALL";
        internal const string GLOBAL = "GLOBAL";
        internal const string GRID = "GRID";
        internal const string PLANE = "GRID_PLANE";
        internal const string SURFACE_1D = "GRID_SURFACE";
        internal const string POLY = "POLYLINE";
        internal const string SIMPLE = "SIMPLE";
        internal const string COMPLEX = "COMPLEX";
        internal const string TRUE = "TRUE";
        internal const string FALSE = "FALSE";
    }

    /// <summary>
    /// Parts of a GWA list definition: the whole model, and the quote that encloses the name of
    /// a saved list.
    /// </summary>
    internal static class GSA_LIST
    {
        internal const string ALL = "all";
        internal const string LOWER = "\"";
    }

    internal static class StructulRes
    {
        internal const string STRING_EMPTY = "";
    }
}
