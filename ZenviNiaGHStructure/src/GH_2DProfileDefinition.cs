/*
 * Wraps a GSA2DProfileDefinition so it can pass through Grasshopper wires under fixed type names,
 * and reports every instance as valid.
 */
using Grasshopper.Kernel.Types;
using ZenviNia.Structure.GSA;

namespace ZenviNia.GH.Structure
{
    class GH_2DProfileDefinition : GH_Goo<GSA2DProfileDefinition>
    {  
        /// <summary>
        /// The parameterless form starts from a newly constructed GSA2DProfileDefinition, so Value
        /// is set from the start.
        /// </summary>
        public GH_2DProfileDefinition() : base(new GSA2DProfileDefinition()) { }
        public GH_2DProfileDefinition(GSA2DProfileDefinition val) : base(val) { }
        /// <summary>
        /// Puts the current Value into a new wrapper; the profile definition itself is not rebuilt
        /// here.
        /// </summary>
        public override IGH_Goo Duplicate() { return new GH_2DProfileDefinition(base.Value); }
        public override bool IsValid { get { return true; } }
        public override string ToString() { return Value.ToString(); }
        public override string TypeDescription { get { return "2DProfileDefinition"; } }
        public override string TypeName { get { return "2DProfileDefinition"; } }
    }
}
