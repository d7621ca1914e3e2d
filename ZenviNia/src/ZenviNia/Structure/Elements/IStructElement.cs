/*
 * Declares a serializable, disposable structural object that refers by integer to one property ID
 * and two end nodes, A and B.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Rhino;
using Rhino.Geometry;
using Rhino.Collections;

using ZenviNia.Structure.GSA;

namespace ZenviNia.Structure.Elements
{
    public interface IStructElement : IStructObj, ISerializable, IDisposable
    {
        int PropID { get; }
        int NodeA { get; }
        int NodeB { get; }
    }

}
