/*
 * Wraps StructNodeAttributes for Grasshopper. The parameterless constructor supplies a new
 * attributes object, and ToString returns a fixed label instead of the attribute values.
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
    public class GH_NodeAtts : GH_Goo<StructNodeAttributes>
    {
        public GH_NodeAtts() : base() { Value = new StructNodeAttributes();}
        /// <summary>
        /// Builds the wrapper from another wrapper through the GH_Goo copy constructor; Duplicate
        /// relies on this constructor.
        /// </summary>
        public GH_NodeAtts(GH_NodeAtts na) : base(na) { }
        public GH_NodeAtts(StructNodeAttributes na) : base(na) { }
        public override string ToString() { return "MelmeBex Node Atts"; }
        public GH_NodeAtts DuplicateNodeAtts() { return new GH_NodeAtts(this); }
        public override IGH_Goo Duplicate() { return DuplicateNodeAtts(); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "Structural Node Attributes"; } }
        public override string TypeName { get { return "StrNodeAtts"; } }        
        public override bool Read(GH_IO.Serialization.GH_IReader reader) { return true; }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return true; }
    }
}
