/*
 * Builds one thermal load from a load case, a target, a temperature and a gradient type. The
 * target is either an element list or a single valid beam. The gradient type comes from a
 * dedicated parameter holding GH_LoadTempBeamType values. Both branches pass the type's Value and
 * the temperature to pelnoVan.allocateLoadBeamThermal and record the load ID in mExistData.
 * ClearData deletes those loads from the model before the outputs reset. The name and nickname
 * match ggLoadBeamTemp, so only the GUID and the hidden exposure tell the two apart.
 */
using System;
using System.Collections.Generic;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Hidden thermal load component that takes a gradient type parameter instead of an integer and
    /// has no surface location inputs.
    /// </summary>
    public class ssiLoadBeamTempGSASS_OBSOLETE : valroLixComp
    {
        /// <summary>
        /// These name strings are the same as in ggLoadBeamTemp, so the component is identified by
        /// its GUID.
        /// </summary>
        public ssiLoadBeamTempGSASS_OBSOLETE() : base(valroLix.mPref + "LoadCrvTemp", "ggLCT", "Create Temperature Load for Curve Elements", valroLix.mGHCat, valroLix.mGHSubCat + "Loads") { }
        public override GH_Exposure Exposure
        { get { return GH_Exposure.hidden; } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
        /// <summary>
        /// SolveInstance reads inputs 0 to 3 by position. The first three have no default, so all
        /// of them must be supplied.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadCase", "C", "Load case or load case ID", GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Elements", "E", "Loaded Element or List of Elements", GH_ParamAccess.item);
            pManager.AddNumberParameter("Thermal", "T", "Thermal Degrees", GH_ParamAccess.item);
            // The Gradient input uses its own parameter type rather than an integer, so it carries
            // the type object directly.
            ggLoadTempBeamType param = new ggLoadTempBeamType();
            // Persistent default data lets the Gradient input be left unconnected.
            param.SetPersistentData(new GH_LoadTempBeamType());
            pManager.AddParameter(param, "Gradient", "G", "Temperature constant or Gradient", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("CurveThermalLoads", "L", "Curve Element Thermal Loads", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo parent = null;
            GH_LoadCase glc = null;
            if (DA.GetData(0, ref glc) && DA.GetData(1, ref parent))
            {
                // The temperature is read as a GH_Number, and its Value is what reaches the load.
                GH_Number temp = null;
                // Without a temperature, no load is created and no message is shown.
                if (DA.GetData(2, ref temp))
                {
                    // If input 3 yields nothing, the default-constructed type is used.
                    GH_LoadTempBeamType gtype = new GH_LoadTempBeamType();
                    // The gradient is read once, before the target tests, so both branches use the
                    // same type.
                    DA.GetData(3, ref gtype);

                    // The list test comes first. A list whose type is not ELEMENT gets an error
                    // and no load.
                    if (parent is GH_List gh_l && gh_l.Value is StructList list)
                    {
                        if (list.Type != StructListType.ELEMENT)
                            AddRuntimeMessage(Grasshopper.Kernel.GH_RuntimeMessageLevel.Error, "List must comprise of elements");
                        else
                        {
                            // The temperature goes through without unit scaling.
                            StructLoad result = pelnoVan.allocateLoadBeamThermal(list, glc.Value, gtype.Value, temp.Value);
                            // Tracked for removal in ClearData.
                            mExistData.Add(result.ID);
                            DA.SetData(0, new GH_StructLoad(result));
                        }
                    }
                    else if (parent is GH_Beam gh_b && gh_b.IsValid)
                    {
                        // An invalid beam skips this branch and gets the type error below.
                        StructLoad result = pelnoVan.allocateLoadBeamThermal(gh_b.Value, glc.Value, gtype.Value, temp.Value);
                        mExistData.Add(result.ID);
                        DA.SetData(0, new GH_StructLoad(result));
                    }
                    else
                        AddRuntimeMessage(Grasshopper.Kernel.GH_RuntimeMessageLevel.Error, "Input E  must be of type Element List or Element");
                }
            }
        }
        /// <summary>
        /// Removes the loads this component created, then clears its outputs.
        /// </summary>
        public override void ClearData()
        {
            // The IDs must still be present when clearLoads runs, so mExistData is emptied only
            // afterwards.
            pelnoVan.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary>
        /// This GUID identifies the component in saved definitions and must stay unchanged.
        /// </summary>
        public override Guid ComponentGuid
        { get { return new Guid("{5CE9CE39-8ECF-42fb-A217-2635233AE57D}"); } }
    }
}
