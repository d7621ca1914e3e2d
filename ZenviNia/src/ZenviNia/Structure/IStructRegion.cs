using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZenviNia.Structure
{
    /// <summary>
    /// A region of a structural model made of nodes, lines and areas.
    /// </summary>
    public interface IStructRegion : IStructObj, ISerializable, IDisposable
    {
        List<IStructArea> Areas { get; }
    }
}
