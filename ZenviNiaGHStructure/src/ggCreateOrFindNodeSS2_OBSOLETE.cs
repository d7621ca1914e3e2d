/*
 * A hidden component that allocates one structural node from a valid point. It passes no
 * attributes, a lowest id of 1 and a tolerance of 0 to pelnoVan.allocateNode. Each allocated node
 * id goes into mExistData, and ClearData later releases those ids through pelnoVan.releaseNode
 * before calling the base. An invalid or missing point produces no node and no output.
 */
using ZenviNia.GH;
using ZenviNia.Structure;
using ZenviNia.SolviFen;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using System;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// overidden keep consistent with original
    /// </summary>
    public class ggCreateOrFindNodeSS2_OBSOLETE : valroLixCompStructureElement, valroLixFirstSolve
    {
        public ggCreateOrFindNodeSS2_OBSOLETE() : base(valroLix.mPref + "CreateOrFindNode", "ggNode", "Locate Existing or Create Structural Node")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddPointParameter("Point", "P", "Coordinate of Node", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("Node", "N", "Structural Model Node", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            //create single node
            GH_Point pt = null;
            if (DA.GetData(0, ref pt) && pt.IsValid)
            {
                // The cast gives the null argument the type StructNodeAttributes for overload
                // resolution. The fixed 1 and 0 stand in for the lowest id and detection tolerance
                // that the attributes variant reads from its input.
                GH_Node no = new GH_Node(pelnoVan.allocateNode(pt.Value, (StructNodeAttributes)null, 1, 0, true));
                // Without this record, ClearData could not release the node and it would stay
                // allocated in pelnoVan.
                mExistData.Add(no.Value.ID);
                DA.SetData(0, no);
            }
        }
        public override void ClearData()
        {
            // Releases nodes in the order they were recorded, and only afterwards empties the list
            // and defers to the base class.
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseNode(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid { get { return new Guid("{e549aaf6-6367-4a08-98d2-ae49b1d94692}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mAddNode; } }
    }
}
