/*
 * A hidden component that turns one valid point into a structural node through
 * pelnoVan.allocateNode. It takes the lowest id and detection tolerance from an optional
 * attributes input. The id of each node it allocates goes into mExistData, and ClearData releases
 * those nodes before the base class clears its own data. Each solve that reads a valid point adds
 * one node and one recorded id.
 */
using ZenviNia.Structure;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using System;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// overidden with too keep backwards with long lost consistency
    /// </summary>
    public class ggCreateOrFindNodeAttsSS_OBSOLETE : valroLixCompStructureElement, valroLixFirstSolve
    {
        public ggCreateOrFindNodeAttsSS_OBSOLETE() : base(valroLix.mPref + "CreateOrFindNode", "ggNode", "Locate Existing or Create Structural Node")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddPointParameter("Point", "P", "Coordinate of Node", GH_ParamAccess.item);
            pManager.AddGenericParameter("Atts", "A", "Attributes of Node", GH_ParamAccess.item);
            pManager[1].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Node", "N", "Structural Model Node", GH_ParamAccess.item);
        }
        /// <summary>
        /// Uses releaseNode rather than releaseElement because this component records node ids, not
        /// element ids.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseNode(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            //extract and create single node.
            GH_Point pt = null;
            // If the point is missing or invalid, nothing is allocated and the output stays empty.
            if (DA.GetData(0, ref pt) && pt.IsValid)
            {
                GH_NodeAtts atts = new GH_NodeAtts();
                DA.GetData(1, ref atts);
                // The lowest acceptable id starts at 1 and is replaced by the attributes' mLowID
                // whenever an attributes object is present.
                GH_Integer first = new GH_Integer(1);
                if (atts != null)
                    first.Value = atts.Value.mLowID;
                // The same attributes object also supplies the detection tolerance passed to
                // allocateNode.
                GH_Node no = new GH_Node(pelnoVan.allocateNode(pt.Value, atts.Value, first.Value, atts.Value.mDetectionTol, true));
                // Recording the id ties the node's lifetime to this component, so the next
                // ClearData releases it.
                mExistData.Add(no.Value.ID);
                DA.SetData(0, no);
            }
        }
        /// <summary>
        /// Adds nothing of its own to serialization and only delegates to the base writer.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid { get { return new Guid("{0c20fc7d-f664-4221-8001-b67838d13964}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mAddNode; } }
    }
}
