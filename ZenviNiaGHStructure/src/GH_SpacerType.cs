/*
 * Wrap the spacer type and spacer length type enums as Grasshopper data; the parameterless
 * constructors start them at NONE and REF, and the others pass the given value on.
 */
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel;
using ZenviNia.Structure.GSA;

namespace ZenviNia.GH.Structure
{
    public class GH_SpacerType : GH_SSIEnum<SPACERTYPE>
    {
        public GH_SpacerType() : base(SPACERTYPE.NONE) { }
        public GH_SpacerType(SPACERTYPE v) : base(v) { }
    }
    public class GH_SpacerTypeLength : GH_SSIEnum<SPACERLENGTHTYPE>
    {
        public GH_SpacerTypeLength() : base(SPACERLENGTHTYPE.REF) { }
        public GH_SpacerTypeLength(SPACERLENGTHTYPE v) : base(v) { }
    }
}
