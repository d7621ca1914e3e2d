/*
 * Wraps a StructLoad for Grasshopper under the name of a structural load; Value is null after the
 * parameterless constructor.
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
    public class GH_StructLoad : GH_Goo<StructLoad>
    {
        public GH_StructLoad() : base() { }
        public GH_StructLoad(StructLoad pl) : base(pl) { }
        public GH_StructLoad(GH_StructLoad pl) : base(pl.Value) { }
        /// <summary>
        /// Copies the wrapper through the copy constructor, so both wrappers reference the same
        /// load object. Duplicate returns this copy.
        /// </summary>
        public GH_StructLoad DuplicatePointLoad() { return new GH_StructLoad(this); }
        public override IGH_Goo Duplicate() { return DuplicatePointLoad(); }
        public override bool IsValid { get { return true; } }
        /// <summary>
        /// A null Value gives an empty string; otherwise the load's own text is used.
        /// </summary>
        public override string ToString() { if(Value != null)
                return (Value as StructLoad).ToString(); return ""; }
        public override string TypeDescription { get { return "Structural Load"; } }
        public override string TypeName { get { return "StrLoad"; } }
    }
}
