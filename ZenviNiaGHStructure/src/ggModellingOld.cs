/*
 * Two hidden components turn a mixed list of structure objects into structure lists, putting node
 * IDs into a NODE list and element IDs into an ELEMENT list. Each loops over its inputs, records
 * the IDs of GH_Node, valid GH_Beam and GH_FiniteElem items as strings, and skips anything else. A
 * list is created only for a non-empty category, so a solve outputs zero, one or two lists sharing
 * one name. Created list IDs go into mExistData and are released through pelnoVan.releaseList in
 * ClearData. The second class also keeps its latest lists in fields and always passes a lowest ID
 * of 1.
 */
using System;
using System.Collections.Generic;
using Grasshopper.Kernel;
using Rhino.Geometry;
using ZenviNia.Structure;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    /// <summary> Obsolete Grasshopper component to create a StructureList of nodes or elements</summary>
    public class ggCreateListSS2_OBSOLETE : valroLixCompStructureAttributes
    {
        public ggCreateListSS2_OBSOLETE() : base(valroLix.mPref + "CreateList", "ggList", "Create Lists") { }
        public override GH_Exposure Exposure => GH_Exposure.hidden;
	
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("StructObj", "S", "Structure Objects", GH_ParamAccess.list);
            // Flatten mapping merges all branches of input 0, so a single solve sees every object
            // at once.
            pManager[0].DataMapping = GH_DataMapping.Flatten;
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddIntegerParameter("List ID", "LID", "List lowest acceptable ID", GH_ParamAccess.item);
            // Name and lowest ID are optional; SolveInstance pre-fills an empty name and 1, and
            // GetData leaves those in place when nothing arrives.
            pManager[1].Optional = pManager[2].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("List", "L", "Structure List", GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_String ghS = new GH_String("");
            List<IGH_Goo> objs = new List<IGH_Goo>(); DA.GetDataList(0, objs);
            DA.GetData(1, ref ghS);
            List<string> nodeIDs = new List<string>(), elemsIDs = new List<string>();
            for (int i = 0; i < objs.Count; i++)
            {
                IGH_Goo ggs = objs[i];
                // Type checks run in the order node, beam, finite element. A beam failing IsValid
                // is dropped, and any other item, including a null entry, matches no branch and is
                // ignored.
                if (ggs is GH_Node)
                    nodeIDs.Add(((GH_Node)ggs).Value.ID.ToString());
                else if (ggs is GH_Beam)
                {
                    GH_Beam ggb = (GH_Beam)ggs;
                    if (ggb.IsValid)
                        elemsIDs.Add(ggb.Value.ID.ToString());
                }
                else if (ggs is GH_FiniteElem)
                    elemsIDs.Add(((GH_FiniteElem)ggs).Value.ID.ToString());
            }
            // Starting from GH_Integer(1) means a missing lowest-ID input gives 1.
            GH_Integer ghID = new GH_Integer(1);
            DA.GetData(2, ref ghID);
            List<GH_List> lists = new List<GH_List>();
            string name = ghS.Value;
            // Both lists get the same name and lowest ID; for example, 3 nodes and 2 beams give
            // two lists, a NODE list with 3 IDs and an ELEMENT list with 2.
            if(nodeIDs.Count > 0)
            {
                GH_List ggl = new GH_List(ZenviNia.Structure.StructLists.StructListType.NODE);
                ggl.setList(name, ghID.Value, nodeIDs, System.Drawing.Color.Empty);
                lists.Add(ggl);
                // Every created list's ID is recorded so ClearData can release it later.
                mExistData.Add(ggl.Value.ID);
            }
            if (elemsIDs.Count > 0)
            {
                GH_List ggl = new GH_List(ZenviNia.Structure.StructLists.StructListType.ELEMENT);
                ggl.setList(name, ghID.Value, elemsIDs, System.Drawing.Color.Empty);
                mExistData.Add(ggl.Value.ID);
                lists.Add(ggl);
            }
            // When no object was recognised, no output is set and the output stays empty.
            if (lists.Count > 0)
                DA.SetDataList(0, lists);
		}
		
        /// <summary>
        /// Recorded list IDs are released before the list is emptied, and then the base class
        /// clears its own data.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseList(mExistData[i]);
            mExistData.Clear(); base.ClearData();
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }

        public override Guid ComponentGuid => new Guid("{256a2857-c6dd-4720-81e6-2b2f58b42993}");
        protected override System.Drawing.Bitmap Icon => valroLix.mCreateList;
    }
    /// <summary> Obsolete Grasshopper component to create a StructureList of nodes or elements</summary>
    public class ggCreateListSS_OBSOLETE : valroLixCompStructureAttributes
    {
        /// <summary>
        /// These two fields hold the lists made by the most recent solve; each solve assigns new
        /// instances before filling them through setList.
        /// </summary>
        internal GH_List mNodes = new GH_List(ZenviNia.Structure.StructLists.StructListType.NODE);
        internal GH_List mElems = new GH_List(ZenviNia.Structure.StructLists.StructListType.ELEMENT);

        public ggCreateListSS_OBSOLETE() : base(valroLix.mPref + "CreateList", "ggList", "Create Lists") { }
        public override GH_Exposure Exposure => GH_Exposure.hidden;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("StructObj", "S", "Structure Objects", GH_ParamAccess.list);
            // This form has no Flatten mapping and no lowest-ID input; setList below always
            // receives 1.
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager[1].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("List", "L", "Structure List", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_String ghS = new GH_String("");
            List<IGH_Goo> objs = new List<IGH_Goo>(); DA.GetDataList(0, objs);
            DA.GetData(1, ref ghS);
            List<string> nodeIDs = new List<string>(), elemsIDs = new List<string>();
            for (int i = 0; i < objs.Count; i++)
            {
                IGH_Goo ggs = objs[i];
                if (ggs is GH_Node)
                    nodeIDs.Add(((GH_Node)ggs).Value.ID.ToString());
                else if (ggs is GH_Beam)
                {
                    GH_Beam ggb = (GH_Beam)ggs;
                    if (ggb.IsValid)
                        elemsIDs.Add(ggb.Value.ID.ToString());
                }
                else if (ggs is GH_FiniteElem)
                    elemsIDs.Add(((GH_FiniteElem)ggs).Value.ID.ToString());
            }
            List<GH_List> lists = new List<GH_List>();
            if (nodeIDs.Count > 0)
            {
                // A new GH_List replaces mNodes on each solve that finds nodes. When a solve finds
                // none, mNodes still holds the previous solve's list.
                mNodes = new GH_List(ZenviNia.Structure.StructLists.StructListType.NODE);
                mNodes.setList(ghS.Value, 1, nodeIDs, System.Drawing.Color.Empty);
                lists.Add(mNodes);
                // The ID is recorded on each solve that fills mNodes, so mExistData holds one
                // entry per solve before ClearData runs.
                mExistData.Add(mNodes.Value.ID);
            }
            if (elemsIDs.Count > 0)
            {
                // mElems follows the same rule for elements and keeps its previous list when a
                // solve finds none.
                mElems = new GH_List(ZenviNia.Structure.StructLists.StructListType.ELEMENT);
                mElems.setList(ghS.Value, 1, elemsIDs, System.Drawing.Color.Empty);
                mExistData.Add(mElems.Value.ID);
                lists.Add(mElems);
            }
            if (lists.Count > 0)
                DA.SetDataList(0, lists);
        }

        /// <summary>
        /// All recorded list IDs are released before the list is emptied and the base class clears.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseList(mExistData[i]);
            mExistData.Clear(); base.ClearData();
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }

        /// <summary>
        /// Both obsolete classes register the same name and nickname, so this distinct GUID is what
        /// tells them apart in saved files.
        /// </summary>
        public override Guid ComponentGuid => new Guid("{b8f40f1a-44ab-4dc1-87b5-2beb626b3b1b}");
        protected override System.Drawing.Bitmap Icon => valroLix.mCreateList;
    }
}
