using System;
using System.Runtime.Serialization;
using Rhino.Geometry;

namespace ZenviNia.Structure
{
    /// <summary>
    /// A node of a structural model: a point with restraint and support.
    /// </summary>
    public interface IStructNode : IStructObj, ISerializable, IDisposable
    {
        Point3d Point { get; set; }
        StructNodeRestraint Restraint { get; }
        StructNodeSupport Support { get; }
    }
}
