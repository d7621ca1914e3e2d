namespace GsaAPI
{
    /// <summary>
    /// Type of a 2D element property
    /// </summary>
    public enum Property2D_Type
    {
        UNDEF = 0,
        PL_STRESS,
        PL_STRAIN,
        AXISYMMETRIC,
        FABRIC,
        PLATE,
        SHELL,
        CURVED_SHELL,
        WALL,
        LOAD
    }

    /// <summary>
    /// How a slab (2D property) is supported along its edges
    /// </summary>
    public enum SupportType
    {
        Undefined,
        Auto,
        AllEdges,
        ThreeEdges,
        TwoEdges,
        TwoAdjacentEdges,
        OneEdge,
        Cantilever
    }

    /// <summary>
    /// Whether a 2D property modifier sets the value (TO) or scales it (BY)
    /// </summary>
    public enum Prop2DModifierOptionType
    {
        TO,
        BY
    }

    /// <summary>
    /// Whether a section modifier sets the value (TO) or scales it (BY)
    /// </summary>
    public enum SectionModifierOptionType
    {
        TO,
        BY
    }
}
