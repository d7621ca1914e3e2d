using System;
using System.Collections.Generic;
using System.Drawing;

using Grasshopper.Kernel;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Persistent parameter holding node restraints. Its value is set as persistent data by the
    /// components that register it, or comes from a connected source; it has no picker of its
    /// own, so prompting changes nothing.
    /// </summary>
    public class ggParamNodeRestraint : GH_PersistentParam<GH_NodeRestraint>
    {
        public ggParamNodeRestraint()
          : base(new GH_InstanceDescription("Node Restraint", "R", "Node Restraint", valroLix.mGHCat, valroLix.mGHSubCat))
        {
        }
        public override Guid ComponentGuid { get { return new Guid("{98B1FEF5-FFB5-479D-B2D6-2C0349076979}"); } }
        protected override Bitmap Icon { get { return Properties.Resources.NodeRestraint; } }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override GH_GetterResult Prompt_Plural(ref List<GH_NodeRestraint> values) { return GH_GetterResult.cancel; }
        protected override GH_GetterResult Prompt_Singular(ref GH_NodeRestraint value) { return GH_GetterResult.cancel; }
    }
}
