/*
 * Grasshopper component that creates a thermal load, in a given load case, on either a single beam
 * or an element list. SolveInstance reads a uniform temperature, a gradient type, and optional
 * lower and upper surface locations with their temperatures. The gradient type decides which form
 * of pelnoVan.allocateLoadBeamThermal is called: one takes the surface data, the other only the
 * uniform temperature. The created load is output and its ID is stored in mExistData, which
 * ClearData passes to pelnoVan.clearLoads before clearing.
 */
using System;
using System.Collections.Generic;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.GH.Structure
{
    public class ggLoadBeamTemp : valroLixComp
    {
        public ggLoadBeamTemp() : base(valroLix.mPref + "LoadCrvTemp", "ggLCT", "Create Temperature Load for Curve Elements", valroLix.mGHCat, valroLix.mGHSubCat + "Loads") { }
        public override GH_Exposure Exposure
        { get { return GH_Exposure.quinary; } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadCase", "C", "Load case or load case ID", GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Elements", "E", "Loaded Element or List of Elements", GH_ParamAccess.item);
            pManager.AddNumberParameter("Thermal", "T", "Thermal Degrees", GH_ParamAccess.item);
            // Thermal is optional, so the uniform temperature stays 0 when it is not supplied.
            pManager[2].Optional = true;
            string[] types = Enum.GetNames(typeof(StructLoadBeamTemp.TYPE));
            // The gradient defaults to CONS and is addressed by index 3 on the next line, which
            // fixes its position in the input order.
            pManager.AddIntegerParameter("Gradient", "G", "Gradient " + valroLixBasic.summarizeEnum(types), GH_ParamAccess.item, (int)StructLoadBeamTemp.TYPE.CONS);
            valroLixBasic.setIntParameterWithEnum(pManager[3] as Param_Integer, types);

            pManager.AddNumberParameter("Location Lower", "LL", "Lower/Negative Surface Location", GH_ParamAccess.item);
            pManager.AddNumberParameter("Temp Lower", "TL", "Lower/Negative Surface Location", GH_ParamAccess.item);
            pManager.AddNumberParameter("Location Upper", "LU", "Lower/Negative Surface Location", GH_ParamAccess.item);
            pManager.AddNumberParameter("Temp Upper", "TU", "Lower/Negative Surface Location", GH_ParamAccess.item);
            // All four surface inputs are optional; any that is left unset stays at the 0 it is
            // initialised with in SolveInstance.
            pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = pManager[7].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("CurveThermalLoads", "L", "Curve Element Thermal Loads", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo parent = null;
            GH_LoadCase glc = null;
            double lowerLocation = 0, upperLocation = 0, lowerTemp = 0, upperTemp = 0;
            if (DA.GetData(0, ref glc) && DA.GetData(1, ref parent))
            {
                double load = 0;
                DA.GetData(2, ref load);
                StructLoadBeamTemp.TYPE grad = StructLoadBeamTemp.TYPE.CONS;
                int igrad = 0;
                // A gradient integer that is read replaces the CONS default through a direct enum
                // cast.
                if (DA.GetData(3, ref igrad))
                    try { grad = (StructLoadBeamTemp.TYPE)igrad; } catch (Exception) { }
                DA.GetData(4, ref lowerLocation);
                DA.GetData(5, ref lowerTemp);
                DA.GetData(6, ref upperLocation);
                DA.GetData(7, ref upperTemp);

                // A list is accepted only when its type is ELEMENT; other list types raise an
                // error and produce no load.
                if (parent is GH_List gh_g && gh_g.Value is StructList list)
                {
                    if (list.Type != StructListType.ELEMENT)
                        AddRuntimeMessage(Grasshopper.Kernel.GH_RuntimeMessageLevel.Error, "List must comprise of elements");
                    else 
                    {
                        StructLoad result;
                        // Only the two linear variable gradient types use the surface data, and
                        // both locations are multiplied by SolviFen.mScaleFromCAD first. With a
                        // scale of 2, for example, locations -5 and 5 are passed as -10 and 10.
                        // Every other type uses only the uniform temperature.
                        if (grad == StructLoadBeamTemp.TYPE.LINEAR_VARIABLE_EQUAL || grad == StructLoadBeamTemp.TYPE.LINEAR_VARIABLE_EQUAL_GENERAL)
                        {
                            StructLoad load1 = pelnoVan.allocateLoadBeamThermal(list, glc.Value, grad, lowerLocation * SolviFen.SolviFen.mScaleFromCAD, lowerTemp, 
                                upperLocation * SolviFen.SolviFen.mScaleFromCAD, upperTemp);
                            mExistData.Add(load1.ID);
                            DA.SetData(0, new GH_StructLoad(load1));
                        }
                        else
                        {
                            result = pelnoVan.allocateLoadBeamThermal(list, glc.Value, grad, load);
                            mExistData.Add(result.ID);
                            DA.SetData(0, new GH_StructLoad(result));
                        }
                    }
                }
                else if (parent is GH_Beam gh_b && gh_b.IsValid)
                {
                    // This branch follows the same gradient rule as the list branch, with the same
                    // scaling applied to both surface locations.
                    if (grad == StructLoadBeamTemp.TYPE.LINEAR_VARIABLE_EQUAL || grad == StructLoadBeamTemp.TYPE.LINEAR_VARIABLE_EQUAL_GENERAL)
                    {
                        StructLoad load1 = pelnoVan.allocateLoadBeamThermal(gh_b.Value, glc.Value, grad, lowerLocation * SolviFen.SolviFen.mScaleFromCAD, lowerTemp,
                            upperLocation * SolviFen.SolviFen.mScaleFromCAD, upperTemp);
                        mExistData.Add(load1.ID);
                        DA.SetData(0, new GH_StructLoad(load1));
                    }
                    else
                    {
                        StructLoad result = pelnoVan.allocateLoadBeamThermal(gh_b.Value, glc.Value, grad, load);
                        mExistData.Add(result.ID);
                        DA.SetData(0, new GH_StructLoad(result));
                    }
                }
                else
                    AddRuntimeMessage(Grasshopper.Kernel.GH_RuntimeMessageLevel.Error, "Input E  must be of type Element List or Element");
            }
        }
        public override void ClearData()
        {
            // The recorded IDs must be handed to clearLoads before the Clear, since mExistData is
            // the only place here that still holds them.
            pelnoVan.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid
        { get { return new Guid("{642B330D-AA32-4150-997D-8E51C7049D15}"); } }
    }
}
