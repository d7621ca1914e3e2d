/*
 * Exposes a UserVehicle to Grasshopper through GH_StructObj, adding only a parameterless
 * constructor and one that wraps a given vehicle.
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
    public class GH_StructUserVehicle : GH_StructObj
    {
        public GH_StructUserVehicle() { }
        public GH_StructUserVehicle(UserVehicle v) : base(v) { }

    }
}
