using System;
using System.Runtime.Serialization;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Base of the model's constraints between nodes (rigid links and the like).
    /// </summary>
    public abstract class StructConstraint : StructObj
    {
        protected StructConstraint() : base()
        {
        }
        protected StructConstraint(int id) : base(id)
        {
        }
        protected StructConstraint(StructConstraint constraint) : base(constraint)
        {
        }
        public StructConstraint(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
