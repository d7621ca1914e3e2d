/*
 * Wraps project settings on the shared goo base, which handles cast refusal, validity and the
 * no-op saving. Unlike its siblings it overrides ToString with a fixed label, so the displayed
 * text never reflects the settings' contents. Because that label never touches Value, a wrapper
 * holding null settings still displays without throwing.
 */
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Data;
using Rhino.Geometry;
using Rhino.DocObjects;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Special;
using ZenviNia.Structure;
using GSAProjectSettings = ZenviNia.Structure.StructureAnalysisModel.GSAProjectSettings;

namespace ZenviNia.GH.Structure
{
    public class GH_ProjectSettings : GH_GG_Goo<GSAProjectSettings>
    {
        public GH_ProjectSettings() : base(new GSAProjectSettings()) { }

        /// <summary>
        /// Wraps the given settings as they are; passing null is not rejected.
        /// </summary>
        public GH_ProjectSettings(GSAProjectSettings a) : base(a)
        {

        }

        public GH_ProjectSettings(GH_ProjectSettings a) : base(a.Value)
        { }

        public override string ToString()
        {
            return "GSA Project Settings";
        }

        public override IGH_Goo Duplicate()
        {
            return new GH_ProjectSettings(this);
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
            get { return "Project Settings"; }
        }

        public override string TypeName
        {
            get { return "ProjectSettings"; }
        }
    }
}
