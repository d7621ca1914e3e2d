/*
 * Wraps two 2D element result types as Grasshopper goo: the general 2D element result set and its
 * principal stress set. Each wrapper has a default constructor that starts from a new empty set, a
 * constructor around an existing set, and a copy constructor, used by Duplicate, that passes on
 * the source's Value.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;

using ZenviNia.Structure;
using Results = ZenviNia.Structure.Results;

using Rhino.Geometry;

namespace ZenviNia.GH.Structure
{
    public class GH_ResultSet2dElements : GH_GG_Goo<Results.ResultSet2dElements>
    {
        public GH_ResultSet2dElements() : base(new Results.ResultSet2dElements()) { }
        public GH_ResultSet2dElements(Results.ResultSet2dElements a) : base(a) { }
        public GH_ResultSet2dElements(GH_ResultSet2dElements a) : base(a.Value) { }
        public override IGH_Goo Duplicate() => new GH_ResultSet2dElements(this);

        public override string TypeDescription => "Structural ResultSet2dElements";
        public override string TypeName => "StrResultSet2dElements";
    }
    public class GH_ResultSetPrincipalStress : GH_GG_Goo<Results.ResultSet2dElementsPrincipalStress>
    {
        public GH_ResultSetPrincipalStress() : base(new Results.ResultSet2dElementsPrincipalStress()) { }
        public GH_ResultSetPrincipalStress(Results.ResultSet2dElementsPrincipalStress a) : base(a) { }
        public GH_ResultSetPrincipalStress(GH_ResultSetPrincipalStress a) : base(a.Value) { }
        public override IGH_Goo Duplicate() => new GH_ResultSetPrincipalStress(this);

        public override string TypeDescription => "Structural ResultSetPrincipalStress";
        /// <summary>
        /// TypeName is the short label Grasshopper shows for this data, and TypeDescription the
        /// longer one.
        /// </summary>
        public override string TypeName => "StrResultSetPrincipalStress";
    }
}
