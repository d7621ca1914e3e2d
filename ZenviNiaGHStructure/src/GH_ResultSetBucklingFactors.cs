/*
 * Wraps a buckling load factor result set as Grasshopper goo so it can pass between components,
 * with the same default, wrapping and copy constructors as the other result wrappers; the default
 * starts from a new empty set.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;

using ZenviNia.Structure;
using Results = ZenviNia.Structure.Results;

using Rhino.Geometry;

namespace ZenviNia.GH.Structure
{
    public class GH_ResultSetBucklingFactors : GH_GG_Goo<Results.ResultSetBucklingFactors>
    {
        public GH_ResultSetBucklingFactors() : base(new Results.ResultSetBucklingFactors()) { }
        public GH_ResultSetBucklingFactors(Results.ResultSetBucklingFactors a) : base(a) { }
        public GH_ResultSetBucklingFactors(GH_ResultSetBucklingFactors a) : base(a.Value) { }
        public override IGH_Goo Duplicate() => new GH_ResultSetBucklingFactors(this);

        public override string TypeDescription => "Structural Result Set Buckling Load Factors";
        public override string TypeName => "StrResultSetBucklingLoadFactors";
    }
}
