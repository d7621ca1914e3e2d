/*
 * Carries a load design-code object along Grasshopper wires, displaying the object's own text
 * under fixed labels, and duplicating by wrapping the existing Value again.
 */
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Data;
using Rhino.Geometry;
using Rhino.DocObjects;
using Grasshopper.Kernel;
using ZenviNia.Structure;
using GsaCodeLoad = ZenviNia.Structure.GSA.GsaCodeLoad;

namespace ZenviNia.GH.Structure
{
    public class GH_DesignCodeLoad : GH_Goo<GsaCodeLoad>
    {
        /// <summary>
        /// The default constructor builds a new load code, so Value starts non-null.
        /// </summary>
        public GH_DesignCodeLoad() : base(new GsaCodeLoad()) { }

        public GH_DesignCodeLoad(GH_DesignCodeLoad ba) : base(ba.Value)
        { }

        public GH_DesignCodeLoad(GsaCodeLoad ba) : base(ba)
        { }

        public override string ToString()
        {
            // Relies on the wrapped code's ToString; a null code makes this throw.
            return Value.ToString();
        }

        public override IGH_Goo Duplicate()
        {
            return new GH_DesignCodeLoad(this);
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
            get { return "Load Code"; }
        }

        public override string TypeName
        {
            get { return "LoadCode"; }
        }
    }
}
