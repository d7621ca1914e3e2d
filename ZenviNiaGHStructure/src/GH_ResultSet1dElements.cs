/*
 * Wraps four structural result and option types from the Results namespace as Grasshopper goo so
 * they can travel along wires between components. Each wrapper follows the same pattern: a default
 * constructor that builds a new empty value, a constructor around an existing value, and a copy
 * constructor that Duplicate calls. TypeName and TypeDescription supply the short and long labels
 * Grasshopper shows for each type.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;

using ZenviNia.Structure;
using Results = ZenviNia.Structure.Results;

using Rhino.Geometry;

namespace ZenviNia.GH.Structure
{
    public class GH_ResultSet1dElements : GH_GG_Goo<Results.ResultSet1dElements>
    {
        /// <summary>
        /// The parameterless constructor gives a usable instance that holds a new empty result set
        /// rather than no value at all.
        /// </summary>
        public GH_ResultSet1dElements() : base(new Results.ResultSet1dElements()) { }
        public GH_ResultSet1dElements(Results.ResultSet1dElements a) : base(a) { }
        public GH_ResultSet1dElements(GH_ResultSet1dElements a) : base(a.Value) { }
        /// <summary>
        /// Duplicate goes through the copy constructor, which passes the source's Value object to
        /// the base; no new result set is built here.
        /// </summary>
        public override IGH_Goo Duplicate() => new GH_ResultSet1dElements(this);

        public override string TypeDescription => "Structural ResultSet1dElements";
        public override string TypeName => "StrResultSet1dElements";
    }
    public class GH_ResultSet1dElementForces : GH_GG_Goo<Results.ResultSet1dElementForces>
    {
        public GH_ResultSet1dElementForces() : base(new Results.ResultSet1dElementForces()) { }
        public GH_ResultSet1dElementForces(Results.ResultSet1dElementForces a) : base(a) { }
        public GH_ResultSet1dElementForces(GH_ResultSet1dElementForces a) : base(a.Value) { }
        public override IGH_Goo Duplicate() => new GH_ResultSet1dElementForces(this);

        /// <summary>
        /// The display strings speak of beam forces, while the wrapped type is
        /// ResultSet1dElementForces.
        /// </summary>
        public override string TypeDescription => "Structural Result Beam Forces";
        public override string TypeName => "StrResultBeamForces";
    }

    public class GH_Results1dOptions : GH_GG_Goo<Results.Results1DOption>
    {
        public GH_Results1dOptions() : base(new Results.Results1DOption()) { }
        public GH_Results1dOptions(Results.Results1DOption a) : base(a) { }
        public GH_Results1dOptions(GH_Results1dOptions a) : base(a.Value) { }
        public override IGH_Goo Duplicate() => new GH_Results1dOptions(this);

        public override string TypeDescription => "Structural Result1dOptions";
        public override string TypeName => "StrResult1dOptions";
    }
    public class GH_Results2dOptions : GH_GG_Goo<Results.Results2DOption>
    {
        public GH_Results2dOptions() : base(new Results.Results2DOption()) { }
        public GH_Results2dOptions(Results.Results2DOption a) : base(a) { }
        public GH_Results2dOptions(GH_Results2dOptions a) : base(a.Value) { }
        public override IGH_Goo Duplicate() => new GH_Results2dOptions(this);

        public override string TypeDescription => "Structural Result2dOptions";
        public override string TypeName => "StrResult2dOptions";
    }
}
