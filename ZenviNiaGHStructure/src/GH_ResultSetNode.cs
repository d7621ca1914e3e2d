/*
 * Wraps three result types as Grasshopper goo for passing between components: a footfall summary,
 * a node result set and a node mass. All three share the same shape, with a default constructor, a
 * constructor around an existing value, and a copy constructor that Duplicate is built on.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;

using ZenviNia.Structure;
using Results = ZenviNia.Structure.Results;

using Rhino.Geometry;

namespace ZenviNia.GH.Structure
{
    public class GH_ResultSetFootfallSummary : GH_GG_Goo<Results.ResultSetFootfallSummary>
    {
        public GH_ResultSetFootfallSummary() : base(new Results.ResultSetFootfallSummary()) { }
        public GH_ResultSetFootfallSummary(Results.ResultSetFootfallSummary a) : base(a) { }
        public GH_ResultSetFootfallSummary(GH_ResultSetFootfallSummary a) : base(a.Value) { }
        public override IGH_Goo Duplicate() => new GH_ResultSetFootfallSummary(this);

        public override string TypeDescription => "Structural Result Set Footfall Summary";
        public override string TypeName => "StrResultSetFootfall Summary";
    }

    public class GH_ResultSetNode : GH_GG_Goo<Results.ResultSetNode>
    {
        public GH_ResultSetNode() : base(new Results.ResultSetNode()) { }
        public GH_ResultSetNode(Results.ResultSetNode a) : base(a) { }
        public GH_ResultSetNode(GH_ResultSetNode a) : base(a.Value) { }
        public override IGH_Goo Duplicate() => new GH_ResultSetNode(this);

        /// <summary>
        /// The display strings describe node displacements, though the wrapped type is the general
        /// ResultSetNode.
        /// </summary>
        public override string TypeDescription => "Structural ResultSetNodeDisp";
        public override string TypeName => "StrResultSetNodeDisp";
    }

    public class GH_ResultNodeMass : GH_GG_Goo<Results.ResultNodeMass>
    {
        /// <summary>
        /// Here ResultNodeMass is built with arguments, so the default wrapper creates one from 0
        /// and an empty string.
        /// </summary>
        public GH_ResultNodeMass() : base(new Results.ResultNodeMass(0, "")) { }
        public GH_ResultNodeMass(Results.ResultNodeMass a) : base(a) { }
        public GH_ResultNodeMass(GH_ResultNodeMass a) : base(a.Value) { }
        public override IGH_Goo Duplicate() => new GH_ResultNodeMass(this);

        public override string TypeDescription => "Structural ResultNodeMass";
        public override string TypeName => "StrResultNodeMass";
    }
}
