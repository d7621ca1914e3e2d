/*
 * Wraps an IStructDistributedLoad for Grasshopper under the name of a structural line load; Value
 * is null after the parameterless constructor.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino;
using Rhino.Geometry;
using Rhino.DocObjects;
using GH_IO.Serialization;
using ZenviNia.Structure;
using System.Runtime.CompilerServices;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.GH.Structure
{
    public class GH_DistLoad : GH_Goo<IStructDistributedLoad>
    {
        public GH_DistLoad() : base() { }
        public GH_DistLoad(IStructDistributedLoad pl) : base(pl) { }
        public GH_DistLoad(GH_DistLoad pl) : base(pl.Value) { }
        /// <summary>
        /// Copies the wrapper through the copy constructor, so both wrappers reference the same
        /// load object. Duplicate returns this copy.
        /// </summary>
        public GH_DistLoad DuplicatePointLoad() { return new GH_DistLoad(this); }
        public override IGH_Goo Duplicate() { return DuplicatePointLoad(); }
        public override bool IsValid { get { return true; } }
        /// <summary>
        /// A null Value prints as an empty string instead of throwing.
        /// </summary>
        public override string ToString() { if(Value != null)
                return Value.ToString(); return ""; }
        public override string TypeDescription { get { return "Structural Line Load"; } }
        public override string TypeName { get { return "StrLineLoad"; } }
    }
}
