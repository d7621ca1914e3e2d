/*
 * A Grasshopper component builds a damper element between two nodes with pelnoVan.allocateDamper
 * and outputs it wrapped as a GH_Beam. It supplies the damper property's ID along with group,
 * lowest ID, name and colour. Each element ID it creates is stored in mExistData and released
 * through pelnoVan.releaseElement when ClearData runs.
 */
using System;
using System.Drawing;
using Grasshopper.Kernel;

using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using Rhino.Geometry;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class fenbeViaCreateDamper : valroLixCompStructureElement
    {
        public fenbeViaCreateDamper() : base(valroLix.mPref+"Damper", "ggDamper", "Create Damper Element")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary | GH_Exposure.obscure; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGeometryParameter("Node A", "A", "Node A", GH_ParamAccess.item);
            pManager.AddGeometryParameter("Node B", "B", "Node B", GH_ParamAccess.item);
            pManager.AddGenericParameter("Property", "P", "Damper Property", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Group", "G", "Group", GH_ParamAccess.item, 1);
            pManager.AddIntegerParameter("ID", "I", "Lowest acceptable element ID", GH_ParamAccess.item, 1);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item, "");
            pManager.AddColourParameter("Colour", "C", "Colour", GH_ParamAccess.item);
            // Only Name and Colour may be left unconnected; Group and ID are required but carry a
            // default of 1.
            pManager[5].Optional = pManager[6].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Damper", "D", "Structural Model Damper", GH_ParamAccess.item);
        }
        public override void ClearData()
        {
            // IDs are released before the list is emptied, so each damper made by an earlier
            // solution is handed back once.
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseElement(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Node nA = null, nB = null;
            // Both nodes and the property must be read before any element is made; if one is
            // missing the output stays empty and nothing is recorded.
            if (DA.GetData(0, ref nA) && DA.GetData(1, ref nB))
            {
                GH_StructPropDamper propD = null;
                if (DA.GetData(2, ref propD))
                {
                    int group = 1, lowest = 1;
                    DA.GetData(3, ref group);
                    DA.GetData(4, ref lowest);
                    string name = "";
                    DA.GetData(5, ref name);
                    // Color.Empty is passed when no colour is wired in.
                    System.Drawing.Color col = System.Drawing.Color.Empty;
                    GH_Colour gcol = null;
                    if (DA.GetData(6, ref gcol))
                        col = gcol.Value;
                    // The property goes to the allocator by its ID, not as an object. Group and
                    // lowest ID keep 1 if their reads give nothing.
                    IStructBeam cyc = pelnoVan.allocateDamper(nA.Value, nB.Value, name, lowest, propD.Value.ID, group, col);
                    mExistData.Add(cyc.ID);
                    DA.SetData(0, new GH_Beam(cyc));
                }
            }
        }
        public override Guid ComponentGuid
        {
          get { return new Guid("1ED9D24B-40E4-4cb4-84A6-479AD4C3C514"); }
        }
        protected override System.Drawing.Bitmap Icon => valroLix.mAddBeam;
    }
}
