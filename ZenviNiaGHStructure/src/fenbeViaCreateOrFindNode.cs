/*
 * Turns a point into a structural model node through pelnoVan.allocateNode, which either locates
 * an existing node or creates a new one. Optional attributes supply the lowest acceptable ID and
 * the detection tolerance, and an optional name replaces the name in the attributes. The ID of
 * each allocated node is recorded in mExistData. ClearData releases every recorded ID before
 * clearing, so nodes taken during one solution are handed back before the next one.
 */
using System;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{

    public class fenbeViaCreateOrFindNode : valroLixCompStructureElement, valroLixFirstSolve
    {
        /// <summary>
        /// Shared by the component name, abbreviation and parameter labels.
        /// </summary>
        internal static string mType = "Node";
        public fenbeViaCreateOrFindNode() : base(valroLix.mPref+"CreateOrFind" + mType, "gg" + mType, "Locate Existing or Create Structural" + mType) { }
        public fenbeViaCreateOrFindNode(String sName, String sAbbreviation, String sDescription) : base(sName, sAbbreviation, sDescription) { }
        public override GH_Exposure Exposure { get { return GH_Exposure.primary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddPointParameter("Location", "P", "Location of Structural " + mType, GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name of " + mType, GH_ParamAccess.item);
            pManager.AddGenericParameter(mType + " Atts", "A", "Attributes of " + mType, GH_ParamAccess.item);
            // Only the location is required; name and attributes may be left unwired.
            pManager[1].Optional = pManager[2].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Node", "N", "Structural Model Node", GH_ParamAccess.item); }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Point p = null;
            // A missing or invalid point produces no output and allocates nothing.
            if (DA.GetData(0, ref p) && p.IsValid)
            {
                GH_NodeAtts att = null;
                // Without attributes, default StructNodeAttributes are used with a lowest ID of 1.
                StructNodeAttributes structuralNodeAtts = new StructNodeAttributes();
                int lowestID = 1;
                if (DA.GetData(2, ref att))
                {
                    // Attributes are constructed from the incoming value, and the lowest ID is
                    // taken from them.
                    structuralNodeAtts = new StructNodeAttributes(att.Value);
                    lowestID = structuralNodeAtts.mLowID;
                }
                string sName = "";
                if (DA.GetData(1, ref sName))
                    structuralNodeAtts.mName = sName;
                // The detection tolerance comes from the attributes rather than from its own
                // input.
                GH_Node n = new GH_Node(pelnoVan.allocateNode(p.Value, structuralNodeAtts, lowestID, structuralNodeAtts.mDetectionTol, true));
                // Recording the ID lets ClearData release this node later.
                mExistData.Add(n.Value.ID);
                DA.SetData(0, n);
            } 
        }
        public override void ClearData()
        {
            // Each ID recorded since the last clear is released before the list is emptied.
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseNode(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid { get { return new Guid("{A0B6CEE2-9182-4BD3-9BBA-AE0371CDD4D9}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mAddNode; } }
    }
}
