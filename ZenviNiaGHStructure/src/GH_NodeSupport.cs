/*
 * Wraps a StructNodeSupport for Grasshopper and prints its six direction values. A copy is built
 * from another wrapper through the base constructor.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using GH_IO.Serialization;
using ZenviNia.Structure;
using System.Runtime.CompilerServices;
using Rhino;

namespace ZenviNia.GH.Structure
{   
    ///Node Support=
    public class GH_NodeSupport : GH_Goo<StructNodeSupport>
    {
        /// <summary>
        /// The parameterless form supplies a new StructNodeSupport, so ToString has values to read.
        /// </summary>
        public GH_NodeSupport() : base() { Value = new StructNodeSupport(); }
        public GH_NodeSupport(StructNodeSupport sprt) : base(sprt) { }
        public GH_NodeSupport(GH_NodeSupport sprt) : base(sprt) { }
        /// <summary>
        /// Prints the X, Y, Z, XX, YY and ZZ values in that order after "Support", separated by
        /// spaces. It reads Value directly, so Value must be set.
        /// </summary>
        public override string ToString() { return "Support " + Value.X.ToString() + " " + Value.Y.ToString()
            + " " + Value.Z.ToString()
            + " " + Value.XX.ToString() + " " + Value.YY.ToString() + " " + Value.ZZ.ToString(); }
        public GH_NodeSupport DuplicateNodeSupport() { return new GH_NodeSupport(this); }
        public override bool IsValid { get { return true; } }
        public override IGH_Goo Duplicate() { return DuplicateNodeSupport(); }
        public override string TypeDescription { get { return "Structural Node Support"; } }
        public override string TypeName { get { return "StrNdSpprts"; } }
    }
}
