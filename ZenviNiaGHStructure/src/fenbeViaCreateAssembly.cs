/*
 * Grasshopper component that builds an assembly from a structure list and three nodes. It passes
 * their IDs to pelnoVan.allocateAssembly, together with a name, a member-or-element choice, an
 * internal-node text and a point count. The ID of each allocated assembly is kept in mExistData.
 * ClearData hands every kept ID to pelnoVan.releaseAssembly before Grasshopper's own clearing, so
 * one solution's allocations are released before the next.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Grasshopper;
using Rhino.Geometry;
using ZenviNia.SolviFen;
using Grasshopper.Kernel.Special;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.GSA;

namespace ZenviNia.GH.Structure
{
   public class fenbeViaCreateAssembly : valroLixCompStructureElement
    {
       public fenbeViaCreateAssembly() : base(valroLix.mPref + "CreateAssembly", "ggA", "Create GSA Assembly") { }
        public override GH_Exposure Exposure => GH_Exposure.quarternary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Member", "M", "Assembly of Members if true, Elements if false", GH_ParamAccess.item, true);
            pManager.AddGenericParameter("List", "L", "Structure List", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node1", "S", "Start Node", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node2", "E", "End Node", GH_ParamAccess.item);
            pManager.AddGenericParameter("Orientation", "O", "Orientation Node", GH_ParamAccess.item);
            pManager.AddTextParameter("Internal", "I", "Internal Nodes, Not validated yet", GH_ParamAccess.item, "");
            pManager.AddIntegerParameter("PointCount", "C", "Point Count", GH_ParamAccess.item, 10);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Assembly", "A", "Assembly", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string sName = "";  
            string sInternal = "";
            GH_Node nes = null, nee = null, noe = null;
            GH_List iInput = null;
            bool bMember = true;
            int iNodeCount = 0;
            // Without a name nothing else is read and nothing is output; bMember stays true if
            // input 1 yields nothing.
            if(DA.GetData<string>(0, ref sName))
            {
                DA.GetData(1, ref bMember);
                // The && chain stops at the first input that fails to read, so a missing list or
                // node leaves the output empty and allocates nothing.
                if (DA.GetData(2, ref iInput) && DA.GetData(3, ref nes) && DA.GetData(4, ref nee) && DA.GetData(5, ref noe) && DA.GetData(6, ref sInternal) && DA.GetData(7, ref iNodeCount))
                {
                    // The list name is wrapped in double quotes, so a list named Beams is passed
                    // as "Beams" with its quotes; the three nodes are passed by their IDs.
                    GsaAssembly s = pelnoVan.allocateAssembly(sName, bMember ? GsaAssemblyType.MEMBER : GsaAssemblyType.ELEMENT, "\"" + (iInput.Value as StructList).Name + "\"", nes.Value.ID, nee.Value.ID, noe.Value.ID, sInternal, iNodeCount);
                    DA.SetData(0, new GH_GsaAssembly(s));
                    // Recording the ID here is what lets ClearData release this assembly later.
                    mExistData.Add(s.ID);
                }
            }
        }

        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseAssembly(mExistData[i]);
            // Emptying the list after the loop keeps a second ClearData call from releasing the
            // same IDs again.
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid => new Guid("{6CCBB859-B001-4A3D-8EBF-578640635D32}");
        protected override System.Drawing.Bitmap Icon
        { get { return valroLix.mAddBeam; } }
    }
}
