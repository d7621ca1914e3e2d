/*
 * Hidden component that passes a node ID and a case ID to GSANodeDisplacement.queryString and
 * outputs the returned text as one string.
 */
using System;
using System.Drawing;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class ggQueryNodeDispSS_OBSOLETE : GH_Component
    {
        public ggQueryNodeDispSS_OBSOLETE()
          : base(valroLix.mPref + "Query Node Displacement", "ggQND", "Query Node Displacement", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        {
        }
        /// <summary>
        /// Hidden exposure removes the component from the toolbar but still lets existing
        /// definitions load it.
        /// </summary>
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.hidden; }
        }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddIntegerParameter("Node ID", "N", "Node ID", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Case ID", "C", "Case ID", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Location", "L", "Location", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int nodeID = 0, caseID = 0;
            // Both IDs must be supplied. If the node ID is missing, the case ID is not read and
            // the output stays empty. The initial zeros are used only when a read succeeds.
            if (DA.GetData(0, ref nodeID) && DA.GetData(1, ref caseID))
                DA.SetData(0, new GH_String(ZenviNia.Structure.GSA.Results.GSANodeDisplacement.queryString(nodeID, caseID)));
        }
        /// <summary>
        /// Serialization is left entirely to the base class.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        /// <summary>
        /// This fixed GUID ties saved definitions to this class.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{761dffca-63ad-437f-a39a-9463b29adacc}"); }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get { return valroLix.mNodeAtt; }
        }
    }
}
