/*
 * Grasshopper component that creates a thermal load, in a given load case, on either a single
 * finite element or a list of elements. SolveInstance reads the load case, the target, a required
 * temperature and an optional second temperature, then passes them to
 * pelnoVan.allocateLoad2DThermal. It outputs the resulting load and records the load's ID in
 * mExistData. ClearData passes those recorded IDs to pelnoVan.clearLoads before emptying the list,
 * so loads from earlier solutions are handed back whenever the component's data is cleared.
 */
using System;
using System.Collections.Generic;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLoads;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;
namespace ZenviNia.GH.Structure
{
    public class ggLoad2DTemp : valroLixComp
    {
        public ggLoad2DTemp() : base(valroLix.mPref + "Load2DTemp", "ggL2DT", "Create Temperature Load for 2d Elements", valroLix.mGHCat, valroLix.mGHSubCat + "Loads") { }
        public override GH_Exposure Exposure
        { get { return GH_Exposure.senary; } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadCase", "C", "Load case or load case ID", GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Elements", "E", "Loaded Element or List of Elements", GH_ParamAccess.item);
            pManager.AddNumberParameter("Thermal", "T", "Thermal Degrees", GH_ParamAccess.item);
            pManager.AddNumberParameter("Thermal Bottom", "T", "Optional Gradient Thermal Degrees", GH_ParamAccess.item);
            // Only the gradient temperature is optional. When it is left unset, SolveInstance
            // passes NaN in its place.
            pManager[3].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("2dThermalLoads", "L", "2D Element Thermal Loads", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo parent = null;
            GH_LoadCase glc = null;
            if (DA.GetData(0, ref glc) && DA.GetData(1, ref parent))
            {
                double temp = 0;
                // NaN marks a missing bottom temperature, because GetData leaves the variable
                // unchanged when input 3 is empty.
                double temp2 = double.NaN;
                // No load is produced unless the main temperature is present.
                if (DA.GetData(2, ref temp))
                {
                    DA.GetData(3, ref temp2);

                    // A list is accepted only when its type is ELEMENT; any other list type raises
                    // an error and produces no output.
                    if (parent is GH_List gh_l && gh_l.Value is StructList list)
                    {
                        if (list.Type != StructListType.ELEMENT)
                            AddRuntimeMessage(Grasshopper.Kernel.GH_RuntimeMessageLevel.Error, "List must comprise of elements");
                        else
                        {
                            StructLoad result = pelnoVan.allocateLoad2DThermal(list, glc.Value, temp, temp2);
                            // Recording the ID lets ClearData release this load on the next clear.
                            mExistData.Add(result.ID);
                            DA.SetData(0, new GH_StructLoad(result));
                        }
                    }
                    else if ((parent as GH_FiniteElem) is GH_FiniteElem gh_eb && gh_eb.IsValid)
                    {
                        StructLoad result = pelnoVan.allocateLoad2DThermal(gh_eb.Value, glc.Value, temp, temp2);
                        mExistData.Add(result.ID);
                        DA.SetData(0, new GH_StructLoad(result));
                    }
                    else
                        AddRuntimeMessage(Grasshopper.Kernel.GH_RuntimeMessageLevel.Error, "Input E  must be of type Element List or Element");
                }
            }
        }
        public override void ClearData()
        {
            // This call must run before the Clear, because afterwards mExistData no longer holds
            // the IDs of the allocated loads.
            pelnoVan.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid
        { get { return new Guid("{FDEF3C9E-558F-43A2-9042-0CD314A59788}"); } }
    }
}
