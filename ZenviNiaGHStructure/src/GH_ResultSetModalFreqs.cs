/*
 * Wraps a modal frequency result set as Grasshopper goo so it can flow between components;
 * Duplicate goes through the copy constructor, which hands the source's Value to the base instead
 * of building a new result set.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;

using ZenviNia.Structure;
using Results = ZenviNia.Structure.Results;

using Rhino.Geometry;

namespace ZenviNia.GH.Structure
{
    public class GH_ResultSetModalFreqs : GH_GG_Goo<Results.ResultSetModalFreq>
    {
        public GH_ResultSetModalFreqs() : base(new Results.ResultSetModalFreq()) { }
        public GH_ResultSetModalFreqs(Results.ResultSetModalFreq a) : base(a) { }
        public GH_ResultSetModalFreqs(GH_ResultSetModalFreqs a) : base(a.Value) { }
        public override IGH_Goo Duplicate() => new GH_ResultSetModalFreqs(this);

        public override string TypeDescription => "Structural ResultSetModalFrequencies";
        public override string TypeName => "StrResultSetModalFrequencies";
    }
}
