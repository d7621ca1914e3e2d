/*
 * Wraps StructMaterialRebar attributes for Grasshopper under fixed names. ToString returns the
 * label, not the attribute values, and Duplicate wraps the current Value again.
 */
using ZenviNia.Structure;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    class GH_StructRebarMaterialAtts : GH_Goo<StructMaterialRebar.Attributes>
    {   
        public GH_StructRebarMaterialAtts(StructMaterialRebar.Attributes val) : base(val) { }
        public override IGH_Goo Duplicate() { return new GH_StructRebarMaterialAtts(Value); }        
        public override bool IsValid { get { return true; } }
        public override string ToString() { return "StructRebarMaterialAtts"; }
        public override string TypeDescription { get { return "StructRebarMaterialAtts"; } }
        public override string TypeName { get { return "StructRebarMaterialAtts"; } }
    }
}
