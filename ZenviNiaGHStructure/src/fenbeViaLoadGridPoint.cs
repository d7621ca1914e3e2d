/*
 * Creates a point load on a structural grid from a location, load value, axis, axis reference,
 * load case, projection flag and force unit. pelnoVan allocates the load on either a grid surface
 * or a grid plane. The reads are nested, so nothing is allocated unless the point, the load value
 * and the load case are all supplied. Each allocated load's ID goes into mExistData, and ClearData
 * passes that list to pelnoVan.clearLoads before emptying it.
 */
using System;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Rhino.Geometry;

using ZenviNia.Structure;
using StructLoads = ZenviNia.Structure.StructLoads;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class fenbeViaLoadGridPoint : valroLixComp
    {
        public fenbeViaLoadGridPoint()
            : base(valroLix.mPref + "LoadGridPoint", "ggGA", "Create Grid Point load", valroLix.mGHCat, valroLix.mGHSubCat + "Loads")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
        protected override System.Drawing.Bitmap Icon
        {
            get { return Properties.Resources.TributoryLoad; }
        }
        /// <summary>
        /// SolveInstance reads these inputs by position: 0 grid, 1 location, 2 load, 3 axis, 4 axis
        /// reference, 5 load case, 6 projected, 7 units. Marking index 2 optional after inputs 3
        /// and 4 are added still targets the load input.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Grid", "G", "Structural Grid Surface (or Plane in older versions of GSA)", GH_ParamAccess.item);
            pManager.AddPointParameter("Location", "L", "Location", GH_ParamAccess.item);
            pManager.AddNumberParameter("Load", "L", "Load", GH_ParamAccess.item);
            string[] names = System.Enum.GetNames(typeof(CARTAXIS));
            pManager.AddIntegerParameter("Axis", "A", "Axis" + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, (int)CARTAXIS.Z);
            valroLixBasic.setIntParameterWithEnum(pManager[3] as Param_Integer, names);
            names = System.Enum.GetNames(typeof(StructLoads.AxisReference));
            pManager.AddIntegerParameter("AxisRef", "A", "AxisRef" + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
            valroLixBasic.setIntParameterWithEnum(pManager[4] as Param_Integer, names);
            pManager[2].Optional = true;
            pManager.AddGenericParameter("LoadCase", "C", "Load Case", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Projected", "P", "Projected Loads", GH_ParamAccess.item, false);
            // The default force unit is set once, at registration: kN when the active document is
            // imperial, N otherwise.
            Units.Force uF = isActiveRhinoImperial() ? Units.Force.kN : Units.Force.N;
            names = System.Enum.GetNames(typeof(Units.Force));
            pManager.AddIntegerParameter("Units", "U", "Units" + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, (int)uF);
            valroLixBasic.setIntParameterWithEnum(pManager[7] as Param_Integer, names);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Load", "L", "Grid Area Load", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Point3d.Unset marks "no point", and only a successful read replaces it.
            Point3d pt = Point3d.Unset;
            if (DA.GetData<Point3d>(1, ref pt))
            {
                double load = 0;
                if (DA.GetData<double>(2, ref load))
                {
                    StructLoads.AxisReference iAxisRef = StructLoads.AxisReference.GLOBAL;
                    CARTAXIS axis = CARTAXIS.Z;
                    GH_LoadCase glc = null;
                    // One integer i is reused for the axis, the axis reference and the unit, so
                    // each cast uses whatever the latest read left in i.
                    int i = 0;
                    DA.GetData<int>(3, ref i);
                    try { axis = (CARTAXIS)i; }
                    catch (Exception) { }
                    DA.GetData<int>(4, ref i);
                    try { iAxisRef = (StructLoads.AxisReference)i; }
                    catch (Exception) { }
                    if (DA.GetData<GH_LoadCase>(5, ref glc))
                    {
                        GH_Boolean gBProject = null;
                        DA.GetData<GH_Boolean>(6, ref gBProject);
                        // The factor stays 1 when no unit is given or the unit is Default, so
                        // the load passes through unscaled.
                        double factor = 1;
                        // A chosen unit with factor f turns a load L into L / f. For example, a
                        // factor of 2 turns a load of 10 into 5.
                        if (DA.GetData<int>(7, ref i))
                        {
                            try
                            {
                                Units.Force uI = (Units.Force)i;
                                if (uI != Units.Force.Default)
                                    factor = 1 / Units.getForceUnitFactor(uI);
                            }
                            catch (Exception) { }
                        }
                        // Only X and Y of the location are scaled by mScaleFromCAD and passed on;
                        // the point's Z is not used.
                        double scale = ZenviNia.SolviFen.SolviFen.mScaleFromCAD;
                        StructLoads.StructLoad sl = null;
                        IGH_Goo gS = null;
                        // If no grid data arrives, sl stays null and the method returns below with
                        // no output.
                        if (DA.GetData<IGH_Goo>(0, ref gS))
                        {
                            // Grid surfaces and grid planes go to separate allocateLoadGridPoint
                            // overloads with identical remaining arguments.
                            if (gS is GH_StructGridSurface)
                                sl = pelnoVan.allocateLoadGridPoint((gS as GH_StructGridSurface).Value, pt.X * scale, pt.Y * scale, glc.Value, iAxisRef, gBProject.Value, axis, load * factor);
                            else if (gS is GH_StructGridPlane)
                                sl = pelnoVan.allocateLoadGridPoint((gS as GH_StructGridPlane).Value, pt.X * scale, pt.Y * scale, glc.Value, iAxisRef, gBProject.Value, axis, load * factor);
                            else
                            {
                                // Any other grid type stops the solve with an error before
                                // anything is allocated or recorded.
                                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized Grid Surface (or grid plane)");
                                return;
                            }
                        }
                        // A null result, whether from a missing grid or from the allocator, leaves
                        // the output empty and records nothing for release.
                        if (sl == null)
                            return;
                        // The ID is recorded so ClearData can hand this load back to pelnoVan.
                        mExistData.Add(sl.ID);
                        DA.SetData(0, new GH_StructLoad(sl));
                    }
                }
            }
        }
        /// <summary>
        /// Every load ID allocated since the last clear is released through pelnoVan. The list is
        /// emptied before the base clear, so a second clear releases nothing again.
        /// </summary>
        public override void ClearData()
        {
            pelnoVan.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{05D05BAF-1A17-4E80-8EB7-21EC5ECBAFFB}"); }
        }
    }
}
