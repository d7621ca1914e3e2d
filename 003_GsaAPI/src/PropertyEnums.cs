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

    /// <summary>
    /// Repeats MaterialType member for member with the same values; the 2D and 3D properties name
    /// their material type through it.
    /// </summary>
    internal enum MaterialType_duplicate2
    {
        UNDEF = -2,
        NONE = -1,
        GENERIC = 0,
        STEEL = 1,
        FIRST = STEEL,
        CONCRETE = 2,
        ALUMINIUM = 3,
        GLASS = 4,
        FRP = 5,
        REBAR = 6,
        TIMBER = 7,
        FABRIC = 8,
        SOIL = 9,
        NUM_MT = SOIL + 1,
        COMPOUND = 0x100,
        BAR = 0x1000,
        TENDON = BAR + COMPOUND,
        FRPBAR = BAR + 2 * COMPOUND,
        CFRP = FRPBAR + COMPOUND,
        GFRP = BAR + 4 * COMPOUND,
        AFRP = BAR + 5 * COMPOUND,
        ARGFRP = BAR + 6 * COMPOUND,
        BARMAT = 0xff00
    }
}
