namespace ZenviNia.GH
{
    /// <summary>
    /// Input names shared by the finite element components.
    /// </summary>
    internal class ggElement
    {
        internal static string sGH_Node = "Node";
        internal static string mGH_FiniteElemAtt = "FiniteElementAtts";
    }
}
