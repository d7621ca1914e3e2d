/*
 * Declares a serializable, disposable structural object that exposes its links as a list of Rhino
 * line segments.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Rhino;
using Rhino.Geometry;
using Rhino.Collections;

using ZenviNia.Structure.GSA;

namespace ZenviNia.Structure.Elements
{
    public interface IStructRigidLink : IStructObj, ISerializable, IDisposable
    {
        List<Line> LinkLines { get; }
    }



}
