using System;
using System.Runtime.Serialization;

namespace ZenviNia.Structure.Elements
{
    /// <summary>
    /// A line element with end releases.
    /// </summary>
    public interface IStructBeam : IStructElement, IStructObj, ISerializable, IDisposable
    {
        void setReleaseA(bool x, bool y, bool z, bool xx, bool yy, bool zz);
        void setReleaseB(bool x, bool y, bool z, bool xx, bool yy, bool zz);
        bool[] getReleaseA();
        bool[] getReleaseB();
    }
}
