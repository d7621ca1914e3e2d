/*
 * Wraps model information on the shared goo base. That base supplies its value-based display text,
 * refusal of all casts, constant validity and skipped saving. The default wrapper holds a newly
 * built information object, and Duplicate rewraps the existing Value through the copy constructor.
 */
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Data;
using Rhino.Geometry;
using Rhino.DocObjects;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Special;
using ZenviNia.Structure;
using ModelInformation = ZenviNia.Structure.StructureAnalysisModel.ModelInformation;

namespace ZenviNia.GH.Structure
{
    public class GH_ProjectInfo : GH_GG_Goo<ModelInformation>
    {
        public GH_ProjectInfo() : base(new ModelInformation()) { }

        public GH_ProjectInfo(GH_ProjectInfo ba) : base(ba.Value)
        { }

        public GH_ProjectInfo(ModelInformation ba) : base(ba)
        { }


        public override IGH_Goo Duplicate()
        {
            return new GH_ProjectInfo(this);
        }

        public override string TypeDescription
        {
            get { return "Project Information"; }
        }

        public override string TypeName
        {
            get { return "ProjectInfo"; }
        }
    }
}
