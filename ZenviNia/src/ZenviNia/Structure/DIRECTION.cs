namespace ZenviNia.Structure
{
    /// <summary>
    /// Directions of loads and results: the three translations then the three rotations.
    /// </summary>
    public enum DIRECTION { X, Y, Z, XX, YY, ZZ }

    /// <summary>
    /// The three Cartesian axes.
    /// </summary>
    public enum CARTAXIS { X, Y, Z }

    /// <summary>
    /// The axis a result extreme lies along.
    /// </summary>
    public enum AXIS { X, Y, Z }

    /// <summary>
    /// An axis system given by a Cartesian plane, or the local axis of an element.
    /// </summary>
    public enum STRUCTAXISTYPE { CART, LOCAL_AXIS }
}
