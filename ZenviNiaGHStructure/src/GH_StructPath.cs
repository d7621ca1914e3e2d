/*
 * Exposes a PathVehicle to Grasshopper through GH_StructObj, adding only a parameterless
 * constructor and one that wraps a given path.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino;
using Rhino.Geometry;
using Rhino.DocObjects;
using GH_IO.Serialization;
using ZenviNia.Structure;
using System.Runtime.CompilerServices;

namespace ZenviNia.GH.Structure
{
    public class GH_StructPath : GH_StructObj
    {
        public GH_StructPath() { }
        public GH_StructPath(PathVehicle p) : base(p) { }
    }
}
