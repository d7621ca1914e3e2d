/*
 * Breaks a structure list back into its ID, name, type text and items. The items are fetched by
 * list ID through pelnoVan.GetListElements and wrapped by list type: ELEMENT lists give GH_Beam
 * objects and NODE lists give GH_Node objects. The same file also declares ggAreaType, an enum
 * parameter component over AREATYPE.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Forms = System.Windows.Forms;


using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.GSA;
using ZenviNia.Structure.StructLists;

using Rhino.Geometry;


namespace ZenviNia.GH.Structure
{
    public class ggDecomposeList : valroLixCompStructureElement
    {
        public ggDecomposeList() : base(valroLix.mPref + "DecomposeList", "ggDecomposeList", "Decompose List") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager) { pManager.AddGenericParameter("Structure List", "L", "Structural List", GH_ParamAccess.item); }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("ListID", "L", "List ID", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddTextParameter("Type", "T", "Type", GH_ParamAccess.item);
            pManager.AddGenericParameter("Items", "I", "Items", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_List glList = null;
            if (DA.GetData(0, ref glList))
            {
                // The ID of this list is used for the ID output and for the item lookup below.
                StructList sl = glList.Value as StructList;
                DA.SetData(0, sl.ID);
                DA.SetData(1, sl.Name);
                DA.SetData(2, sl.Type.ToString());
                List<StructObj> lstStructs = pelnoVan.GetListElements(sl.ID);
                // Items are set only when the lookup returns at least one object. Lists of any
                // type other than ELEMENT or NODE leave the Items output empty.
                if(lstStructs != null && lstStructs.Count > 0)
                {
                    if(sl.Type==StructListType.ELEMENT)
                    {
                        // Each object is cast to IStructBeam before it is wrapped as a GH_Beam.
                        DA.SetDataList(3, lstStructs.ConvertAll(x => new GH_Beam(x as IStructBeam)));
                        return;
                    }
                    else if (sl.Type == StructListType.NODE)
                    {
                        // Each object is cast to StructNode before it is wrapped as a GH_Node.
                        DA.SetDataList(3, lstStructs.ConvertAll(x => new GH_Node(x as StructNode)));
                        return;
                    }
                }
            }
        }
        public override Guid ComponentGuid { get { return new Guid("{3F10A7C7-B623-48E3-984A-D3A85148C981}"); } }
        protected override Bitmap Icon { get { return valroLix.mCreateList; } }
    }
    /// <summary>
    /// Passes "ReferenceData" and "AreaElemType" to the ggEnumParam base for the AREATYPE enum, and
    /// supplies its own GUID and icon.
    /// </summary>
    public class ggAreaType : ggEnumParam<AREATYPE>
    {
        public ggAreaType() : base("ReferenceData", "AreaElemType") { }
        public override Guid ComponentGuid { get { return new Guid("{ec936a65-1a2f-488e-a8a2-360a32bfe957}"); } }
        protected override Bitmap Icon { get { return Properties.Resources.NodeRestraint; } }
    }

}
