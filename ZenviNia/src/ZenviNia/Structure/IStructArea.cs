using System;
using System.Runtime.Serialization;

namespace ZenviNia.Structure
{
    /// <summary>
    /// An area of a structural model bounded by lines.
    /// </summary>
    public interface IStructArea : IStructObj, ISerializable, IDisposable
    {
    }
}
