/*
 * Declares the settable attributes of a beam: its name and group, end releases and offset vectors
 * at ends A and B, display colour, and a dummy flag.
 */
using System.Drawing;
using Newtonsoft.Json;
using Rhino;
using Rhino.Geometry;
using Rhino.Collections;

using ZenviNia.Structure.GSA;

namespace ZenviNia.Structure.Elements
{
    public interface IStructBeamAtts
    {
        string Name { get; set; }
        int Group { get; set; }
        StructElementRelease ReleaseA { get; set; }
        StructElementRelease ReleaseB { get; set; }
        Vector3d OffsetA { get; set; }
        Vector3d OffsetB { get; set; }
        Color Color { get; set; }
        bool Dummy { get; set; }
    }


}
