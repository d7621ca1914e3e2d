using System;
using System.Runtime.Serialization;

using Rhino.Geometry;

namespace ZenviNia.Structure
{
    /// <summary>
    /// A line of a structural model between nodes.
    /// </summary>
    public interface IStructLine : IStructObj, ISerializable, IDisposable
    {
        int[] NodeIndices { get; }
        /// <summary>The line's curve, null when a node is missing.</summary>
        Curve CentLine { get; }
    }
}
