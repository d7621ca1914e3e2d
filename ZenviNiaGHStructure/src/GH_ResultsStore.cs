/*
 * Wraps a structural result set on the shared goo base. Display text, cast refusal, constant
 * validity and skipped saving all come from that base. The default wrapper holds a newly built
 * result, and Duplicate wraps the existing Value rather than building a new one.
 */
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Data;
using Rhino.Geometry;
using Rhino.DocObjects;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Special;
using ZenviNia.Structure;
using ZenviNia.Structure.Props;
using ZenviNia.Ifc;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.GH.Structure
{
    public class GH_ResultsStore : GH_GG_Goo<Result>
    {
        public GH_ResultsStore() : base(new Result()) { }

        public GH_ResultsStore(Result a) : base(a)
        {
        }

        public GH_ResultsStore(GH_ResultsStore a) : base(a.Value)
        { }

        public override IGH_Goo Duplicate()
        {
            return new GH_ResultsStore(this);
        }

        public override string TypeDescription
        {
            get { return "Structural Results"; }
        }

        public override string TypeName
        {
            get { return "StrResults"; }
        }
    }
}
