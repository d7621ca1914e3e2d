namespace ZenviNia
{
    class ggAssemblyInfo
    {
        internal static string mName = "solviFenGSA";
        internal static string Version { get { return mVersion; } }
        internal static string mVersion = "25.4.22.8";
    }
}
