namespace ZenviNia.Structure.StructLoads
{
    /// <summary>
    /// A load that is spread along a line or over an area (beam and face loads).
    /// </summary>
    public interface IStructDistributedLoad
    {
    }

    /// <summary>
    /// A load that acts in a given direction.
    /// </summary>
    public interface IStructLoadDirected
    {
    }

    /// <summary>
    /// A load applied at points (node loads).
    /// </summary>
    public interface IStructPointLoad
    {
    }
}
