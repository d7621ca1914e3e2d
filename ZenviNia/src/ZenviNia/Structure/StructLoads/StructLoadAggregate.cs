/*
 * Defines a load direction value that pairs an axis reference with a direction, and a load
 * aggregate base class whose constructors only forward to StructObj.
 */
using Rhino.Geometry;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.StructDocument;

namespace ZenviNia.Structure.StructLoads
{
    /// <summary>
    /// A plain value pair; the constructor copies both arguments unchanged.
    /// </summary>
    public struct StructLoadDirection
    {
        public AxisReference mDefinedBy;
        public DIRECTION mDir;
        public StructLoadDirection(AxisReference reference, DIRECTION axis)
        {
            mDefinedBy = reference;
            mDir = axis;
        }
    }

    public class StructLoadAggregate : StructObj
    {
        public StructLoadAggregate() {/* required for IFC de serialisation*/}
        public StructLoadAggregate(StructLoadAggregate a) : base(a) { }
        public StructLoadAggregate(int id, string name) : base(id, name)
        {
        }
    }
}
