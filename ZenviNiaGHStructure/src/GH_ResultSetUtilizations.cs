/*
 * Wraps a utilization result set as Grasshopper goo so it can pass between components; the default
 * constructor supplies a new empty set, and Duplicate goes through the copy constructor, which
 * hands the same Value to the base.
 */
using Grasshopper.GUI;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;

using ZenviNia.Structure;
using Results = ZenviNia.Structure.Results;

using Rhino.Geometry;

namespace ZenviNia.GH.Structure
{
    public class GH_ResultSetUtilizations : GH_GG_Goo<Results.ResultSetUtilization>
    {
        public GH_ResultSetUtilizations() : base(new Results.ResultSetUtilization()) { }
        public GH_ResultSetUtilizations(Results.ResultSetUtilization a) : base(a) { }
        public GH_ResultSetUtilizations(GH_ResultSetUtilizations a) : base(a.Value) { }
        public override IGH_Goo Duplicate() => new GH_ResultSetUtilizations(this);

        public override string TypeDescription => "Structural ResultSetUtilizations";
        public override string TypeName => "StrResultSetModalUtilizations";
    }
}
