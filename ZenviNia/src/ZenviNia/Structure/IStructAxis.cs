using System;
using System.Runtime.Serialization;

namespace ZenviNia.Structure
{
    /// <summary>
    /// A coordinate axis of a structural model.
    /// </summary>
    public interface IStructAxis : IStructObj, ISerializable, IDisposable
    {
    }
}
