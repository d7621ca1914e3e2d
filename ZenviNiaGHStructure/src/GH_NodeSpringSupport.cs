/*
 * Wraps a StructPropSpring for Grasshopper and prints its six stiffness fields. A copy is built
 * from another wrapper through the base constructor.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.Props;

namespace ZenviNia.GH.Structure
{
    public class GH_NodeSpringSupport : GH_Goo<StructPropSpring>
    {
        /// <summary>
        /// The parameterless form supplies a new StructPropSpring, so ToString has fields to read.
        /// </summary>
        public GH_NodeSpringSupport() : base() { Value = new StructPropSpring(); }
        public GH_NodeSpringSupport(StructPropSpring sprt) : base(sprt) { }
        public GH_NodeSpringSupport(GH_NodeSpringSupport sprt) : base(sprt) { }
        /// <summary>
        /// Lists the stiffnesses after "Support", separated by spaces, in the order X, Y, Z, XX,
        /// YY, ZZ. It reads Value directly, so Value must be set.
        /// </summary>
        public override string ToString() { return "Support " + Value.mStiffX.ToString() + " " + Value.mStiffY.ToString() + " " + Value.mStiffZ.ToString() + " " + Value.mStiffXX.ToString() + " " + Value.mStiffYY.ToString() + " " + Value.mStiffZZ.ToString(); }
        public GH_NodeSpringSupport DuplicateNodeSupport() { return new GH_NodeSpringSupport(this); }
        public override bool IsValid { get { return true; } }
        public override IGH_Goo Duplicate() { return DuplicateNodeSupport(); }
        public override string TypeDescription { get { return "Structural Node Spring Support"; } }
        public override string TypeName { get { return "StrSpringSpprts"; } }
    }
}
