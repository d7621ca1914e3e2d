using System;
using System.Runtime.Serialization;

namespace ZenviNia.Structure
{
    /// <summary>
    /// A line of a structural model between nodes.
    /// </summary>
    public interface IStructLine : IStructObj, ISerializable, IDisposable
    {
        int[] NodeIndices { get; }
    }
}
