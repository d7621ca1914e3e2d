/*
 * Supplies a base for wrappers that refuse every cast out, show their value's ToString, always
 * report valid, and skip persistence: Write stores nothing yet reports success, while Read reports
 * failure.
 */
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;

namespace ZenviNia.GH.Structure
{
    public abstract class GH_GG_Goo<T> : GH_Goo<T>
    {
        public GH_GG_Goo() { }
        public GH_GG_Goo(T a) : base(a) { }
        public override bool CastTo<Q>(ref Q target)
        {
            target = default(Q);
            return false;
        }
        public override string ToString() { return Value.ToString(); }
        public override bool IsValid { get { return true; } }
        public override bool Read(GH_IReader reader) { return false; }
        public override bool Write(GH_IWriter writer) { return true; }
    }
}
