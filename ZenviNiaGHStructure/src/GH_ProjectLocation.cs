/*
 * Wraps a project location on the shared goo base, which supplies the value-based display text,
 * refusal of casts and the no-op saving. Its IsValid override returns true, just as the base
 * already does. Duplicate goes through the copy constructor, wrapping the existing Value rather
 * than building a new location.
 */
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Data;
using Rhino.Geometry;
using Rhino.DocObjects;
using Grasshopper.Kernel;
using ZenviNia.Structure;
using GsaLocation = ZenviNia.Structure.GSA.GsaLocation;

namespace ZenviNia.GH.Structure
{
    public class GH_ProjectLocation : GH_GG_Goo<GsaLocation>
    {
        public GH_ProjectLocation() : base(new GsaLocation()) { }

        public GH_ProjectLocation(GH_ProjectLocation ba) : base(ba.Value)
        { }

        public GH_ProjectLocation(GsaLocation ba) : base(ba)
        { }


        public override IGH_Goo Duplicate()
        {
            return new GH_ProjectLocation(this);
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
            get { return "Project Location"; }
        }

        public override string TypeName
        {
            get { return "ProjectLocation"; }
        }
    }
}
