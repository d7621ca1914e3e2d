/*
 * Wraps section parameters as Grasshopper goo. Its single constructor takes the parameters, so no
 * parameterless instance can be built, and Duplicate wraps the existing Value again. Validity is
 * always true, and ToString, TypeName and TypeDescription all return the fixed type name, never
 * the parameters' contents.
 */
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Data;
using Rhino.Geometry;
using Grasshopper.Kernel;
using ZenviNia.Structure;
using ZenviNia.Structure.Props;
using ZenviNia.Utilities;
using GH_IO.Serialization;

namespace ZenviNia.GH.Structure
{
    class GH_StructPropSecParams : GH_Goo<StructPropSec.Parameters>
    {
        public GH_StructPropSecParams(StructPropSec.Parameters val)
        {
            Value = val;
        }

        public override IGH_Goo Duplicate()
        {
            return new GH_StructPropSecParams(Value);
        }

        public override bool IsValid
        {
            get
            {
                return true;
            }
        }

        public override string ToString()
        {
            return "StructPropSecParams";
        }

        public override string TypeDescription
        {
            get { return "StructPropSecParams"; }
        }

        public override string TypeName
        {
            get { return "StructPropSecParams"; }
        }
    }
}
