/*
 * Carries a concrete design-code object along Grasshopper wires, showing the object's own text
 * under fixed type labels, with Duplicate rewrapping the existing Value through the copy
 * constructor.
 */
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Data;
using Rhino.Geometry;
using Rhino.DocObjects;
using Grasshopper.Kernel;
using ZenviNia.Structure;
using GsaCodeConcrete = ZenviNia.Structure.GSA.GsaCodeConcrete;

namespace ZenviNia.GH.Structure
{
    public class GH_DesignCodeConcrete : GH_Goo<GsaCodeConcrete>
    {
        /// <summary>
        /// The default wraps a newly built code object, so a freshly made wrapper is never empty.
        /// </summary>
        public GH_DesignCodeConcrete() : base(new GsaCodeConcrete()) { }

        public GH_DesignCodeConcrete(GH_DesignCodeConcrete ba) : base(ba.Value)
        { }

        public GH_DesignCodeConcrete(GsaCodeConcrete ba) : base(ba)
        { }


        public override string ToString()
        {
            // Display text comes from the wrapped code, so a wrapper built around a null code
            // throws here.
            return Value.ToString();
        }

        public override IGH_Goo Duplicate()
        {
            return new GH_DesignCodeConcrete(this);
        }

        public override bool IsValid
        {
            get
            {
                return true;
            }
        }

        public override string TypeDescription
        {
            get { return "ConcreteCode"; }
        }

        public override string TypeName
        {
            get { return "ConcCode"; }
        }
    }
}
