/*
 * Hidden Grasshopper component that creates a face pressure load on an element, a list or a 2D
 * property, using up to four pressure values. SolveInstance first reads the load case and target.
 * It fills missing third and fourth pressures from the earlier ones and turns the axis and unit
 * integers into enums. It then scales every pressure by the reciprocal of the unit's pressure
 * factor and calls the pelnoVan.allocateLoad2dFace overload that matches the target's type. Each
 * created load ID is kept in mExistData, and ClearData passes these IDs to pelnoVan.clearLoads
 * before emptying the list.
 */
using System;
using System.Collections.Generic;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.StructLoads;
using ggUnits = ZenviNia.Units;
using System.Windows.Forms;
using Grasshopper.GUI;
using static ZenviNia.Structure.StructLoads.StructLoadCase;

namespace ZenviNia.GH.Structure
{
    public class ggLoad2dFaceVarSS_OBSOLETE : valroLixComp
    {
        public ggLoad2dFaceVarSS_OBSOLETE() : base(valroLix.mPref + "Load2dFaceVar", "ggFLV", "Create Variable Face Loads for 2d Elements", valroLix.mGHCat, valroLix.mGHSubCat + "Loads") { }
        public override GH_Exposure Exposure
        { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Load" + ggLoadCase.mName, ggLoadCase.mAbrev, "Load " + ggLoadCase.mName, GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Elements", "E", "Loaded Elements, List of Elements or 2D Property", GH_ParamAccess.item);
            pManager.AddNumberParameter("Load1", "P", "Load Pressure 1", GH_ParamAccess.item);
            pManager.AddNumberParameter("Load2", "P", "Load Pressure 2", GH_ParamAccess.item);
            pManager.AddNumberParameter("Load3", "P", "Load Pressure 3", GH_ParamAccess.item);
            pManager.AddNumberParameter("Load4", "P", "Load Pressure 4", GH_ParamAccess.item);

            string[] axes = Enum.GetNames(typeof(CARTAXIS));
            // The axis defaults to Z. setIntParameterWithEnum addresses the parameter by index 6,
            // so that index must stay on this axis input if inputs are added or reordered.
            pManager.AddIntegerParameter("Axis", "A", "Axis " + valroLixBasic.summarizeEnum(axes), GH_ParamAccess.item, (int)CARTAXIS.Z);
            valroLixBasic.setIntParameterWithEnum(pManager[6] as Param_Integer, axes);

            pManager.AddBooleanParameter("Projected", "P", "Projected Loads", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Local Axis", "A", "Local Axis", GH_ParamAccess.item, false);
            string[] punits = Enum.GetNames(typeof(ggUnits.Stress));
            // The unit defaults to kPa and is addressed by index 9 on the next line, which ties it
            // to this position in the input order.
            pManager.AddIntegerParameter("Units", "U", "Units " + valroLixBasic.summarizeEnum(punits), GH_ParamAccess.item, (int)ggUnits.Stress.kPa);
            valroLixBasic.setIntParameterWithEnum(pManager[9] as Param_Integer, punits);
            // Pressures 1 and 2 are required; if either is missing, SolveInstance produces no load
            // at all.
            pManager[4].Optional = pManager[5].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Face Loads", "L", "Face Loads", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo parent = null;
            GH_LoadCase gh_lc = null;
            if (DA.GetData(0, ref gh_lc) && DA.GetData(1, ref parent))
            {
                double load1 = 0, load2 = 0;
                if (DA.GetData(2, ref load1) && DA.GetData(3, ref load2))
                {
                    // Missing pressures cascade: a missing third pressure copies the second, and a
                    // missing fourth copies the third. For example, inputs 10 and 20 with nothing
                    // else give 10, 20, 20, 20.
                    double load3 = load2, load4 = load2;
                    if (!DA.GetData(4, ref load3))
                        load3 = load2;
                    if (!DA.GetData(5, ref load4))
                        load4 = load3;
                    bool projected = false, axis = false;
                    int iaxis = (int)CARTAXIS.Z;
                    CARTAXIS type = CARTAXIS.Z;
                    // An axis integer that is read replaces the Z default through a direct enum
                    // cast.
                    if (DA.GetData(6, ref iaxis))
                        try { type = (CARTAXIS)iaxis; } catch (Exception) { }
                    DA.GetData(7, ref projected);
                    DA.GetData(8, ref axis);
                    ggUnits.Stress unit = ggUnits.Stress.kPa;
                    // iaxis is reused to read the unit integer. If input 9 yields nothing the cast
                    // is skipped, so unit keeps kPa rather than taking the axis value.
                    if (DA.GetData(9, ref iaxis))
                        try { unit = (ggUnits.Stress)iaxis; } catch (Exception) { }
                    // dulf stays 1 for the Default unit and otherwise becomes the reciprocal of
                    // the unit's pressure factor. A factor of 2, for example, gives dulf 0.5, so a
                    // pressure of 8 is passed as 4.
                    double dulf = 1;
                    if (unit != ggUnits.Stress.Default)
                        dulf = 1 / ggUnits.GetPressureUnitFactor(unit);

                    if (parent is GH_List gh_l && gh_l.Value is StructList list)
                    {
                        // The Local Axis flag selects the LOCAL or GLOBAL reference, and every
                        // branch applies dulf to all four pressures in the same way.
                        StructLoad result = pelnoVan.allocateLoad2dFace(list, gh_lc.Value, axis ? AxisReference.LOCAL : AxisReference.GLOBAL,
                            projected, type, dulf * load1, dulf * load2, dulf * load3, dulf * load4);
                        mExistData.Add(result.ID);
                        DA.SetData(0, new GH_StructLoad(result));
                    }
                    else if (((parent as GH_FiniteElem)?.Value ?? (parent as GH_SFiniteElement)?.Value) != null)
                    {
                        StructLoad result = pelnoVan.allocateLoad2dFace(((parent as GH_FiniteElem)?.Value ?? (parent as GH_SFiniteElement)?.Value), gh_lc.Value, axis ? AxisReference.LOCAL : AxisReference.GLOBAL,
                            projected, type, dulf * load1, dulf * load2, dulf * load3, dulf * load4);
                        mExistData.Add(result.ID);
                        DA.SetData(0, new GH_StructLoad(result));
                    }
                    else if (parent is GH_Struct2dProp gh_2d)
                    {
                        // Casting to Struct2DProp selects the property overload of
                        // allocateLoad2dFace, which loads the property rather than individual
                        // elements.
                        StructLoad result = pelnoVan.allocateLoad2dFace((Struct2DProp)gh_2d.Value, gh_lc.Value, axis ? AxisReference.LOCAL : AxisReference.GLOBAL,
                            projected, type, dulf * load1, dulf * load2, dulf * load3, dulf * load4);
                        mExistData.Add(result.ID);
                        DA.SetData(0, new GH_StructLoad(result));
                    }
                    else
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Element input must contain elements or group of elements!");
                }
            }
        }
        public override void ClearData()
        {
            // IDs from earlier solutions are released before the list is emptied; after the Clear
            // they would no longer be reachable here.
            pelnoVan.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid
        { get { return new Guid("{76450268-9A2D-4994-BA0E-DCCE8C46D1DC}"); } }
        protected override System.Drawing.Bitmap Icon => Properties.Resources.TributoryLoad;
    }
}
