/*
 * Wraps a StructObj as a mass property through the GH_StructProp base; its only constructor
 * requires that object.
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
    public class GH_StructPropMass : GH_StructProp
    {
        public GH_StructPropMass(StructObj o) : base(o) { }
    }
}
