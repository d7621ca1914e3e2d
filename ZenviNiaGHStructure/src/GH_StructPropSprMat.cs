/*
 * Gives link, damper and spring properties their own Grasshopper types, each a thin GH_StructProp
 * subclass over a StructObj, and adds a GH_StructObj wrapper for a Props.StructSpringMatrix. These
 * classes only tell the kinds apart, and all their behaviour comes from the base classes.
 */
using Grasshopper.Kernel;
using ZenviNia.Structure;
using Props = ZenviNia.Structure.Props;

namespace ZenviNia.GH.Structure
{
    public class GH_StructPropLink : GH_StructProp
    {
        public GH_StructPropLink(StructObj o) : base(o) { }
        public GH_StructPropLink() : base() { }
    }

    public class GH_StructPropDamper : GH_StructProp
    {
        public GH_StructPropDamper(StructObj o) : base(o) { }
        public GH_StructPropDamper() : base() { }
    }

    public class GH_StructPropSpring : GH_StructProp
    {
        public GH_StructPropSpring(StructObj o) : base(o) { }
        public GH_StructPropSpring() : base() { }
    }

    /// <summary>
    /// Unlike the three classes above, this one derives from GH_StructObj, and its constructor
    /// accepts only a StructSpringMatrix.
    /// </summary>
    public class GH_StructSpringMatrix : GH_StructObj
    {
        public GH_StructSpringMatrix(Props.StructSpringMatrix o) : base (o) { }
        public GH_StructSpringMatrix() : base () { }
    }
}
