/*
 * Oldest hidden variant of node create-or-find. It takes a point, optional attributes and a
 * detection tolerance, and allocates a node through pelnoVan.allocateNode. Its tolerance defaults
 * to -1 and is clamped to at least 0 before the call, so a negative value can never reach
 * allocateNode from here. Allocated IDs are recorded in mExistData and released in ClearData.
 */
using System;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
    public class fenbeViaCreateOrFindNodeSS_OBSOLETE : valroLixCompStructureElement, valroLixFirstSolve
    {
        internal static string mType = "Node";
        public fenbeViaCreateOrFindNodeSS_OBSOLETE() : base(valroLix.mPref+"CreateOrFind" + mType, "gg" + mType, "Locate Existing or Create Structural" + mType) { }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddPointParameter("Location", "P", "Location of Structural " + mType, GH_ParamAccess.item);
            pManager.AddGenericParameter("Atts", "A", "Attributes of Node", GH_ParamAccess.item);
            pManager[1].Optional = true;
            // The default is -1, but the clamp in SolveInstance turns it into 0.
            pManager.AddNumberParameter("Tolerance for detection of Existing Nodes", "T", "Tolerance for detection of existing nodes, negative denotes use plugin setting from Rhino document", GH_ParamAccess.item, -1.0);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Node", "N", "Structural Model Node", GH_ParamAccess.item); }

         public override void ClearData()
        {
            // Releases the nodes allocated since the last clear, then forgets their IDs.
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseNode(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Point p = null;
            if (DA.GetData(0, ref p) && p.IsValid)
            {
                GH_NodeAtts att = null;
                // Stays null without attributes, and the lowest ID stays at 1.
                StructNodeAttributes structuralNodeAtts = null;
                int lowestID = 1;
                if (DA.GetData(1, ref att))
                {
                    structuralNodeAtts = att.Value;
                    lowestID = structuralNodeAtts.mLowID;
                }
                GH_Number tol = null;
                DA.GetData(2, ref tol);
                // Math.Max clamps the tolerance: -1 becomes 0, and 0.5 stays 0.5.
                GH_Node n = new GH_Node(pelnoVan.allocateNode(p.Value, structuralNodeAtts, lowestID, Math.Max(0, tol.Value), true));
                mExistData.Add(n.Value.ID);
                DA.SetData(0, n);
            }
        }
        public override Guid ComponentGuid { get { return new Guid("{d7fa89ca-df39-433c-a89d-bd5bdb6b683b}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mAddNode; } }
    }
}
