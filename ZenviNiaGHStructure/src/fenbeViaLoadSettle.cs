/*
 * Grasshopper component that creates settlement loads on one restrained node or on a list of
 * nodes. SolveInstance reads the load case, the node input and a vector giving direction and
 * magnitude. It moves the vector out of CAD space with SolviFen.mXformFromCAD, then asks
 * pelnoVan.allocateLoadSettlements for a list of loads. Every returned load is wrapped for the
 * list output, and its ID is recorded in mExistData, which ClearData passes to
 * pelnoVan.clearLoads.
 */
using Grasshopper.Kernel;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.StructLoads;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

namespace ZenviNia.GH.Structure
{
    public class fenbeViaLoadSettle : valroLixComp
    {
        public fenbeViaLoadSettle()
          : base(valroLix.mPref + "LoadNodeSettlement", "ggSL", "Create Settlement Load, node should have restraint in applied directions", valroLix.mGHCat, valroLix.mGHSubCat + "Loads")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.TributoryLoad;
            }
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadCase", "C", "Load case or load case ID", GH_ParamAccess.item);
            pManager.AddGenericParameter("Restrained Node or list of nodes", "N", "Restrained Node or list of restrained nodes", GH_ParamAccess.item);
            // One vector carries both direction and magnitude, so its length is the settlement
            // size.
            pManager.AddVectorParameter("Vector representing Settlement Direction and Magnitude", "S", "Vector representing Settlement Direction and Magnitude", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Settlement Loads", "S", "Settlement Loads", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_LoadCase lc = null;
            if (!DA.GetData(0, ref lc))
                return;
            IGH_Goo iL = null;
            if (!DA.GetData(1, ref iL))
                return;
            GH_Vector gv = null;
            if (!DA.GetData(2, ref gv))
                return;
            Vector3d vec = gv.Value;
            // Vector3d is a struct, so the transform changes this local copy and not the value
            // held by the input goo.
            vec.Transform(SolviFen.SolviFen.mXformFromCAD);
            GH_List gL = iL as GH_List;
            if (gL != null)
            {
                StructList list = gL.Value as StructList;
                if (list != null)
                {
                    // A node list is required; element or other lists stop with an error and
                    // create no loads.
                    if (list.Type != StructListType.NODE)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "List must be of type Node!");
                        return;
                    }
                    // The allocator returns a list, and each entry's ID is recorded so ClearData
                    // can remove all of them. An empty list gives an empty output.
                    List<StructLoad> loads = pelnoVan.allocateLoadSettlements(list, lc.Value, vec); //Currently not local axis support
                    int iCount = loads.Count;
                    List<GH_StructLoad> ghloads = new List<GH_StructLoad>(iCount);
                    for (int i = 0; i < iCount; i++)
                    {
                        mExistData.Add(loads[i].ID);
                        ghloads.Add(new GH_StructLoad(loads[i]));
                    }
                    DA.SetDataList(0, ghloads);
                    return;
                }
            }
            // A GH_List whose value is not a StructList also reaches here, fails the node test and
            // produces the error.
            GH_Node ghNode = iL as GH_Node;
            if (ghNode != null)
            {
                List<StructLoad> loads = pelnoVan.allocateLoadSettlements(ghNode.Value, lc.Value, vec); //Currently not local axis support
                List<GH_StructLoad> ghloads = new List<GH_StructLoad>(loads.Count);
                for (int i = 0; i < loads.Count; i++)
                {
                    mExistData.Add(loads[i].ID);
                    ghloads.Add(new GH_StructLoad(loads[i]));
                }
                DA.SetDataList(0, ghloads);
            }
            else
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input must be a node or list of nodes");
        }

        public override void ClearData()
        {
            // IDs are used to delete the loads before the list is emptied, then the base class
            // clears its own data.
            pelnoVan.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("{8F402976-389B-4448-9649-3B7B9680336D}"); }
        }
    }
}
