using System;
using System.Runtime.Serialization;

using Rhino.Geometry;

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
        /// <summary>The element's axis curve.</summary>
        Curve Curve { get; }
        /// <summary>The element's local axes at its first node.</summary>
        Plane OrientationPlane();
    }
}
