/*
 * Extends the two-node structural element with a Rhino mesh face and two more integer nodes, C and
 * D.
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
    public interface IStructFiniteElement : IStructElement, IStructObj, ISerializable, IDisposable
    {
        Mesh Face { get; }
        int NodeC { get; }
        int NodeD { get; }
    }

}
