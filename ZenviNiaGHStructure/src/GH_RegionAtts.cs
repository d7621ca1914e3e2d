using Grasshopper;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel;
using ZenviNia.Structure;
using ZenviNia.Structure.GSA;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Holds region attributes; copies share the same attributes object rather than cloning it.
    /// </summary>
    public class GH_RegionAtts : GH_Goo<RegionAttributes>
    {
        /// <summary>
        /// Node tolerance kept on this wrapper only; it starts at zero and is copied by the
        /// copy constructor, so Duplicate keeps it.
        /// </summary>
        internal double mNodeTol = 0;
        public GH_RegionAtts() : base()
        {
            Value = new RegionAttributes();
        }
        public GH_RegionAtts(GH_RegionAtts ba) : base()
        {
            // The attributes reference is shared here; the tolerance is copied along with it.
            Value = ba.Value;
            mNodeTol = ba.mNodeTol;
        }
        public GH_RegionAtts(RegionAttributes ba) : base()
        {
            Value = ba;
        }
        public override string ToString()
        {
            return "MelmeBex Region Atts";
        }
        public override IGH_Goo Duplicate()
        {
            return new GH_RegionAtts(this);
        }
        public override bool IsValid
        {
            get { return true; }
        }
        public override string TypeDescription
        {
            get { return "Structural Region Attributes"; }
        }
        public override string TypeName
        {
            get { return "StrRegionAtts"; }
        }
    }
}
