/*
 * Exposes an Alignment to Grasshopper through GH_StructObj, which supplies the wrapper behaviour;
 * this class only adds its two constructors.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using GH_IO.Serialization;
using ZenviNia.Structure;
using System.Runtime.CompilerServices;
using Rhino;

namespace ZenviNia.GH.Structure
{
    ///Alignment=
    public class GH_StructAlignment : GH_StructObj
    {
        public GH_StructAlignment() : base() { }
        public GH_StructAlignment(Alignment a) : base(a) { }
   }
}
