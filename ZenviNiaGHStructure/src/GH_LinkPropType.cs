/*
 * Wraps a link property type enum as Grasshopper data, starting at GENERIC; the copy constructor
 * passes on the source's value.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure.GSA;

namespace ZenviNia.GH.Structure
{
    public class GH_LinkPropType : GH_SSIEnum<StructPropLink.TYPE>
    {
        public GH_LinkPropType() : base(StructPropLink.TYPE.GENERIC) { }
        public GH_LinkPropType(StructPropLink.TYPE v) : base(v) { }
        public GH_LinkPropType(GH_LinkPropType v) : base(v.Value) { }
    }
}
