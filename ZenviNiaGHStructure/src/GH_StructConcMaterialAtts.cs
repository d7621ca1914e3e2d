/*
 * Wraps StructMaterialConcrete attributes for Grasshopper under fixed names. ToString returns the
 * label, not the attribute values, and Duplicate wraps the current Value again.
 */
using ZenviNia.Structure;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    class GH_StructConcMaterialAtts : GH_Goo<StructMaterialConcrete.Attributes>
    {   
        public GH_StructConcMaterialAtts(StructMaterialConcrete.Attributes val) : base(val) { } 
        public override IGH_Goo Duplicate() { return new GH_StructConcMaterialAtts(Value); }        
        public override bool IsValid { get { return true; } }
        public override string ToString() { return "StructConcreteMaterialAtts"; }
        public override string TypeDescription { get { return "StructConcreteMaterialAtts"; } }
        public override string TypeName { get { return "StructConcreteMaterialAtts"; } }
    }
}
