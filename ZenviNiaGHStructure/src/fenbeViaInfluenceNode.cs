/*
 * Grasshopper component that builds one influence node per solve from a name, optional effect
 * number, node, factor, displacement-or-force switch and direction. SolveInstance requires a name
 * and a node, then passes the values unconverted to pelnoVan.allocateInfluenceNode. Allocated IDs
 * are kept in mExistData, and ClearData releases them through pelnoVan.releaseInfluenceNodes
 * before the base class clears the outputs.
 */
using System;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using ZenviNia.Structure.GSA;
using ZenviNia.GH.Structure;

namespace ZenviNia.GH.Structure
{
    public class fenbeViaInfluenceNode : valroLixComp
    {
        /// <summary>
        /// Public Constructor
        /// </summary>
        public fenbeViaInfluenceNode() : base(valroLix.mPref + "InflNode", "ggIN", "GSA Influence Node", valroLix.mGHCat, valroLix.mGHSubCat + "LoadsBridge")
        {
            // The component's preview is hidden by default.
            this.Hidden = true;
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.senary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            // When Effect is absent, 0 is passed to the allocator.
            pManager.AddIntegerParameter("Effect", "E", "Effect, defaults to row index if zero or not provided", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node", "N", "Node", GH_ParamAccess.item);
            pManager.AddNumberParameter("Factor", "F", "Factor", GH_ParamAccess.item, 1);
            pManager.AddBooleanParameter("Displacement", "D", "Displacement Influence if true, Force Influence if false", GH_ParamAccess.item, true);
            pManager.AddGenericParameter("GridPlane", "G", "Structural Grid Plane", GH_ParamAccess.item);
            string[] names = Enum.GetNames(typeof(DIRECTION));
            pManager.AddIntegerParameter("Direction", "D", "Direction" + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, (int)DIRECTION.Z);
            // Param(6) must be the Direction input, so it has to follow any reordering of the
            // inputs.
            valroLixBasic.setIntParameterWithEnum(pManager.Param(6) as Grasshopper.Kernel.Parameters.Param_Integer, names);
            // Effect and GridPlane are optional. The other inputs have defaults or are required.
            pManager[1].Optional = pManager[5].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("InflNode", "I", "Influence Node", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            if (DA.GetData(0, ref name))
            {
                int iDir = 0;
                int iEff = 0;
                DA.GetData(1, ref iEff);
                GH_Node ghNode = null;
                // Without a node nothing is allocated.
                if (DA.GetData(2, ref ghNode))
                {
                    // factor starts at 0, but the Factor input's default of 1 normally replaces
                    // it.
                    double factor = 0;
                    DA.GetData(3, ref factor);
                    bool isDisp = true;
                    DA.GetData(4, ref isDisp);
                    GH_StructGridPlane ghPlane = null;
                    DA.GetData(5, ref ghPlane);
                    // Z remains when Direction cannot be read. Other integers are cast without a
                    // range check.
                    DIRECTION dir = DIRECTION.Z;
                    if (DA.GetData(6, ref iDir))
                    {
                        try { dir = (DIRECTION)iDir; } catch (Exception) { }
                    }
                    // No unit conversion is applied, because a node influence carries no length.
                    // The node value is cast with as to GSANode, so other types arrive as null.
                    GsaInfluenceNode node = pelnoVan.allocateInfluenceNode(name, iEff, ghNode.Value as GSANode, factor, isDisp, dir);
                    mExistData.Add(node.ID);
                    DA.SetData(0, new GH_StructObj(node));
                }
            }
        }
        public override void ClearData()
        {
            // Release runs before Clear so that the recorded IDs reach pelnoVan.
            pelnoVan.releaseInfluenceNodes(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{6B9B2AFC-8F35-4887-ABD1-2324DFE7387E}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return Properties.Resources.NodeCreate; }
        }
    }
}
