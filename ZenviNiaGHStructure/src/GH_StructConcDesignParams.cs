/*
 * Wraps StructMaterialConcrete design parameters for Grasshopper under fixed names. ToString gives
 * the type label, not the values, and Duplicate wraps the current Value again.
 */
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
    class GH_StructConcDesignParams : GH_Goo<StructMaterialConcrete.DesignParameters>
    {  
        /// <summary>
        /// The only constructor takes a value, so there is no parameterless form.
        /// </summary>
        public GH_StructConcDesignParams(StructMaterialConcrete.DesignParameters val) : base(val) { }
        public override IGH_Goo Duplicate() { return new GH_StructConcDesignParams(Value); }
        public override bool IsValid { get { return true; } }
        public override string ToString() { return "StructConcreteMaterialDesignParameters"; }
        public override string TypeDescription { get { return "StructConcreteMaterialDesignParameters"; } }
        public override string TypeName { get { return "StructConcreteMaterialDesignParameters"; } }
    }
}
