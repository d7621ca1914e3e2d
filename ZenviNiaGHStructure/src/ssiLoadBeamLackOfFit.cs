/*
 * Turns a load case, a target and a length change into one lack-of-fit load in the model.
 * SolveInstance reads inputs 0 to 2 and tests the target in a fixed order: an element list first,
 * then a valid beam, then a valid section property. It calls the matching
 * pelnoVan.allocateLoadBeamLackOfFit overload with the length scaled by SolviFen.mScaleFromCAD.
 * Each new load ID goes into the inherited mExistData list. ClearData later hands that list to
 * pelnoVan.clearLoads, so earlier loads leave the model before the outputs reset.
 */
using System;
using System.Collections.Generic;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using ZenviNia.SolviFen;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Creates a lack-of-fit load, a change in length, on curve elements, element lists or section
    /// properties.
    /// </summary>
    public class ssiLoadBeamLackOfFit : valroLixComp
    {
        public ssiLoadBeamLackOfFit() : base(valroLix.mPref + "LoadCrvLackOfFit", "ggCLOF", "Create Lack of Fit Load for Curve Elements", valroLix.mGHCat, valroLix.mGHSubCat + "Loads") { }
        public override GH_Exposure Exposure
        { get { return GH_Exposure.quinary; } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
        /// <summary>
        /// SolveInstance reads these inputs by position, so their order must stay fixed. None is
        /// marked optional, and without the load case, the target or the length no load is made and
        /// no message is shown.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadCase", "C", "Load case or load case ID", GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Elements", "E", "Loaded Element or List of Elements", GH_ParamAccess.item);
            pManager.AddNumberParameter("Lack of Fit", "F", "Lack of Fit - Change in length  (Rhino document units)", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Curve Element Strain Loads", "L", "Curve Element Strain Loads", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo parent = null;
            GH_LoadCase glc = null;
            if (DA.GetData(0, ref glc) && DA.GetData(1, ref parent))
            {
                // The length is read as a GH_Number, so its Value is scaled in each branch below.
                GH_Number lenDif = null;
                if (DA.GetData(2, ref lenDif))
                {
                    if (parent is GH_List gh_l && gh_l.Value is StructList list)
                    {
                        // Only element lists are accepted; lists of other kinds get an error and
                        // no load.
                        if (list.Type != StructListType.ELEMENT)
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "List must comprise of elements");
                        else
                        {
                            // The length change is entered in Rhino document units and scaled into
                            // model units before the load is allocated.
                            StructLoad result = pelnoVan.allocateLoadBeamLackOfFit(list, glc.Value, SolviFen.SolviFen.mScaleFromCAD * lenDif.Value);
                            // Recorded so ClearData can delete the load from the model later.
                            mExistData.Add(result.ID);
                            GH_StructLoad temp = new GH_StructLoad(result);
                            DA.SetData(0, temp);
                        }
                    }
                    else if (parent is GH_Beam gh_b && gh_b.IsValid)
                    {
                        // The scaling matches the list branch: with a factor of 0.001, an input of
                        // 5 becomes 0.005. An invalid beam falls through to the section property
                        // test and then to the error.
                        StructLoad result = pelnoVan.allocateLoadBeamLackOfFit(gh_b.Value, glc.Value, SolviFen.SolviFen.mScaleFromCAD * lenDif.Value);
                        GH_StructLoad temp = new GH_StructLoad(result);
                        mExistData.Add(result.ID);
                        DA.SetData(0, temp);
                    }
                    else if ((parent as GH_StructPropSec) is GH_StructPropSec str1 && str1.IsValid)
                    {
                        // The goo value is cast to StructPropSec so that the section property
                        // overload of allocateLoadBeamLackOfFit is chosen.
                        StructLoad result = pelnoVan.allocateLoadBeamLackOfFit((StructPropSec)str1.Value, glc.Value, SolviFen.SolviFen.mScaleFromCAD * lenDif.Value);
                        GH_StructLoad temp = new GH_StructLoad(result);
                        mExistData.Add(result.ID);
                        DA.SetData(0, temp);
                    }
                    else
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input E  must be of type Element List or Element");
                }
            }
        }
        /// <summary>
        /// Loads created by earlier solutions are removed from the model before the outputs are
        /// reset.
        /// </summary>
        public override void ClearData()
        {
            // clearLoads must run before mExistData.Clear, or the IDs would be gone and the loads
            // would stay in the model.
            pelnoVan.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary>
        /// Grasshopper uses this GUID to find the component in saved definitions, so changing it
        /// breaks existing files.
        /// </summary>
        public override Guid ComponentGuid
        { get { return new Guid("{3f305494-1e7b-483f-accc-0e89b8438300}"); } }
    }
}
