/*
 * Carries a steel design-code object along Grasshopper wires, displaying the code's own text under
 * fixed labels, and duplicating by wrapping the existing Value again through the copy constructor.
 */
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Data;
using Rhino.Geometry;
using Rhino.DocObjects;
using Grasshopper.Kernel;
using ZenviNia.Structure;
using GsaCodeSteel = ZenviNia.Structure.GSA.GsaCodeSteel;

namespace ZenviNia.GH.Structure
{
    public class GH_DesignCodeSteel : GH_Goo<GsaCodeSteel>
    {
        /// <summary>
        /// The default builds a new steel code, so Value starts non-null.
        /// </summary>
        public GH_DesignCodeSteel() : base(new GsaCodeSteel()) { }

        public GH_DesignCodeSteel(GH_DesignCodeSteel ba) : base(ba.Value)
        { }

        public GH_DesignCodeSteel(GsaCodeSteel ba) : base(ba)
        { }


        public override string ToString()
        {
            // Throws if the wrapper was built around a null code.
            return Value.ToString();
        }

        public override IGH_Goo Duplicate()
        {
            return new GH_DesignCodeSteel(this);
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
            get { return "Steel Code"; }
        }

        public override string TypeName
        {
            get { return "SteelCode"; }
        }
    }
}
