/*
 * Hidden variant of the node create-or-find component that takes the detection tolerance as its
 * own input instead of reading it from the attributes. When attributes are wired, their value
 * object is passed to pelnoVan.allocateNode as it is. When they are not, null is passed together
 * with a lowest ID of 1. Allocated IDs are tracked in mExistData and released in ClearData, as in
 * the current component.
 */
using System;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
    
    public class fenbeViaCreateOrFindNodeSS2_OBSOLETE : valroLixCompStructureElement, valroLixFirstSolve
    {
        internal static string mType = "Node";
        public fenbeViaCreateOrFindNodeSS2_OBSOLETE() : base(valroLix.mPref+"CreateOrFind" + mType, "gg" + mType, "Locate Existing or Create Structural" + mType) { }
        public fenbeViaCreateOrFindNodeSS2_OBSOLETE(String sName, String sAbbreviation, String sDescription) : base(sName, sAbbreviation, sDescription) { }

        /// <summary>
        /// Hidden exposure keeps it off the toolbar while definitions that already contain it still
        /// load.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddPointParameter("Location", "P", "Location of Structural " + mType, GH_ParamAccess.item);
            pManager.AddGenericParameter(mType + " Atts", "A", "Attributes of " + mType, GH_ParamAccess.item);
            pManager[1].Optional = true;
            // The default of 0 means the tolerance input normally has data; its value goes to
            // allocateNode unchanged.
            pManager.AddNumberParameter("Detect Tol", "T", "Tolerance for detection of existing nodes, zero denotes use plugin setting from Rhino document, negative to force Creation", GH_ParamAccess.item, 0);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Node", "N", "Structural Model Node", GH_ParamAccess.item); }

        public override void ClearData()
        {
            // Releases every ID allocated since the last clear, then empties the list.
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
                // Remains null when no attributes are supplied, and allocateNode receives null.
                StructNodeAttributes structuralNodeAtts = null;
                int lowestID = 1;
                if (DA.GetData(1, ref att))
                {
                    structuralNodeAtts = att.Value;
                    lowestID = structuralNodeAtts.mLowID;
                }
                GH_Number tol = null;
                DA.GetData(2, ref tol);
                // The tolerance is passed through as read, so a negative value reaches
                // allocateNode unchanged.
                GH_Node n = new GH_Node(pelnoVan.allocateNode(p.Value, structuralNodeAtts, lowestID, tol.Value, true));
                mExistData.Add(n.Value.ID);
                DA.SetData(0, n);
            }
        }
        public override Guid ComponentGuid { get { return new Guid("{E797C83F-9E87-4d90-A5E7-1C7F368A1125}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mAddNode; } }
    }
}
