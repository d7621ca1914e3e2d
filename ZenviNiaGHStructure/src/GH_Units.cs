/*
 * Wraps unit options on the shared goo base. Its ToString and IsValid overrides repeat what the
 * base already does, showing the value's own text and reporting valid. Only the labels and
 * duplication are new here; the refusal of casts and the skipped saving come from the base.
 */
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Data;
using Rhino.Geometry;
using Rhino.DocObjects;
using Grasshopper.Kernel;
using ZenviNia.Structure;
using GH_IO.Serialization;

namespace ZenviNia.GH.Structure
{
    public class GH_Units : GH_GG_Goo<Units>
    {
        /// <summary>
        /// The default builds a new unit options object, so Value starts non-null and ToString is
        /// safe on a fresh wrapper.
        /// </summary>
        public GH_Units() : base(new Units()) { }

        public GH_Units(GH_Units ba) : base(ba.Value)
        { }

        public GH_Units(Units ba) : base(ba)
        { }

        public override string ToString()
        {
            return Value.ToString();
        }

        public override IGH_Goo Duplicate()
        {
            return new GH_Units(this);
        }

        public override bool IsValid
        {
            get
            {
                return true;
            }
        }

        public override string TypeDescription
        {
            get { return "Unit Options"; }
        }

        public override string TypeName
        {
            get { return "Units"; }
        }
    }
}
