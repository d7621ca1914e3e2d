/*
 * Carries a bridge-load specification along Grasshopper wires, showing the specification's own
 * text under a fixed label, with Duplicate wrapping the existing Value again through the copy
 * constructor.
 */
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Data;
using Rhino.Geometry;
using Rhino.DocObjects;
using Grasshopper.Kernel;
using ZenviNia.Structure;
using GsaSpecBridge = ZenviNia.Structure.GSA.GsaSpecBridge;

namespace ZenviNia.GH.Structure
{
    public class GH_SpecBridgeLoad : GH_Goo<GsaSpecBridge>
    {
        /// <summary>
        /// The default constructor builds a new specification, so Value starts non-null.
        /// </summary>
        public GH_SpecBridgeLoad() : base(new GsaSpecBridge()) { }

        public GH_SpecBridgeLoad(GH_SpecBridgeLoad ba) : base(ba.Value)
        { }

        public GH_SpecBridgeLoad(GsaSpecBridge ba) : base(ba)
        { }

        public override string ToString()
        {
            // The text comes from the wrapped specification, so a wrapper around null throws here.
            return Value.ToString();
        }

        public override IGH_Goo Duplicate()
        {
            return new GH_SpecBridgeLoad(this);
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
            get { return "BridgeLoadSpec"; }
        }

        public override string TypeName
        {
            get { return "BridgeLoadSpec"; }
        }
    }
}
