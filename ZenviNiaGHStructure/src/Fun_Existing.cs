/*
 * Grasshopper components that build structural loads and load helpers in the ZenviNia structure
 * model: a strain load on 2d elements, a load intensity mesh, a load direction value, grid area
 * and grid line loads, and a component that splits a grid area load back into its parts.
 * Components read inputs by position, cast integer inputs to enums, scale numbers by a unit factor
 * and pass them to pelnoVan allocators. The IDs those allocators return go into the inherited
 * mExistData list. Each ClearData override releases those IDs through pelnoVan, empties the list
 * and then calls the base, so model loads last only as long as the component's current solution.
 */
using System;
using System.Collections.Generic;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.StructLoads;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Builds a strain load for a list of 2d elements from a load case, a direction and a strain
    /// value.
    /// </summary>
    public class fenbeViaLoad2dStrain : valroLixComp
    {
        /// <summary>
        /// Registers under the "Loads" subcategory with the shared name prefix; the nickname and
        /// description are what the canvas shows.
        /// </summary>
        public fenbeViaLoad2dStrain()
          : base(valroLix.mPref + "Load2dStrain", "gg2dS", "Create Load 2d Strain", valroLix.mGHCat, valroLix.mGHSubCat + "Loads") { }
        /// <summary>
        /// senary places the component in the sixth toolbar section of its subcategory.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.senary; } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
        protected override void RegisterInputParams(Grasshopper.Kernel.GH_Component.GH_InputParamManager pManager)
        {
            // Generic so any load case value can be wired in; SolveInstance reads it as
            // GH_LoadCase and passes its Value on.
            pManager.AddGenericParameter("LoadCase", "C", "Load case or load case ID", GH_ParamAccess.item);
            // Must hold a StructList whose Type is ELEMENT; any other list type stops
            // SolveInstance with an error.
            pManager.AddGenericParameter("Structural 2d Element List", "E", "Structural 2d Element List", GH_ParamAccess.item);
            ParamLoad2dDirection pDir = new ParamLoad2dDirection();
            // Persistent data gives the direction input a default, so it is satisfied even with
            // nothing wired to it.
            pDir.SetPersistentData(new GH_Load2dDir());
            pManager.AddParameter(pDir, "Direction", "D", "Direction", GH_ParamAccess.item);
            // Defaults to 0, so an unwired strain input still produces a load with zero strain.
            pManager.AddNumberParameter("Strain", "S", "Strain N", GH_ParamAccess.item, 0);
        }
        protected override void RegisterOutputParams(Grasshopper.Kernel.GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Strain 2d Load", "S", "Strain 2d Load", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_LoadCase glc = null;
            // Each input is read only after the previous one succeeded; a missing input leaves the
            // output empty and adds no message.
            if (DA.GetData(0, ref glc))
            {
                GH_List ll = null;
                if (DA.GetData(1, ref ll))
                {
                    // as yields null when the wrapped value is not a StructList, and then nothing
                    // is output and no error is raised.
                    StructList l = ll.Value as StructList;
                    if (l != null)
                    {
                        if (l.Type != StructListType.ELEMENT)
                        {
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "List type must be of Elements!");
                            return;
                        }
                        GH_Load2dDir gD = null;
                        if (DA.GetData(2, ref gD))
                        {
                            GH_Number gvS = null;
                            if (DA.GetData(3, ref gvS))
                            {
                                // The allocator creates the load inside pelnoVan; a null result
                                // means nothing is recorded and nothing is output.
                                StructLoad l2 = pelnoVan.allocateLoad2dStrain(l, glc.Value, gD.Value, gvS.Value);
                                if (l2 != null)
                                {
                                    // Recording the ID lets ClearData remove this load from
                                    // pelnoVan before the next solution, so repeated solves do not
                                    // pile up loads.
                                    mExistData.Add(l2.ID);
                                    DA.SetData(0, new GH_StructLoad(l2));
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Loads made by the previous run are cleared in pelnoVan first, then the list is emptied
        /// so the same IDs are not cleared twice.
        /// </summary>
        public override void ClearData()
        {
            pelnoVan.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary>
        /// The GUID identifies the component in saved definitions and must stay fixed.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("937a2d30-8233-47b5-8db0-8992b14ae30e"); } }
    }
    /// <summary>
    /// Turns a brep into an intensity record held by pelnoVan, returned with the mesh that
    /// represents it.
    /// </summary>
    public class fenbeViaLoadIntensity : valroLixComp
    {
        public fenbeViaLoadIntensity()
          : base(valroLix.mPref + "LoadIntensity", "ggLI", "Define Load Intensity", valroLix.mGHCat, valroLix.mGHSubCat + "Loads") { }
        /// <summary>
        /// hidden keeps the component off the toolbar, though it can still be found by search or
        /// loaded from definitions that use it.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
        protected override void RegisterInputParams(Grasshopper.Kernel.GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddBrepParameter("Brep/Surface representing load Intensity", "B", "Brep/Surface representing load Intensity", GH_ParamAccess.item);
            pManager.AddGenericParameter("Load Units", "L", "Load Units", GH_ParamAccess.item);
            // Both planes default to world XY when unwired.
            pManager.AddPlaneParameter("Basis Plane", "P", "Basis Plane, Load Intensity defined by plane z coordinate", GH_ParamAccess.item, Plane.WorldXY);
            pManager.AddPlaneParameter("Target Plane", "T", "Target Plane, Structure x and y coordinates reference", GH_ParamAccess.item, Plane.WorldXY);
            pManager.AddBooleanParameter("Reverse Magnitude", "R", "Reverse magnitude, eg, positive intensity acts in opposite direction to load vector", GH_ParamAccess.item, true);
        }
        protected override void RegisterOutputParams(Grasshopper.Kernel.GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("Struct Load Intensity", "I", "Struct Load Intensity", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Brep gb = null;
            // Only the brep and the basis plane are read here; both must be present for any
            // output.
            if (DA.GetData(0, ref gb))
            {
                GH_Plane gP = null;
                if (DA.GetData(2, ref gP))
                {
                    Mesh m = null;
                    // pelnoVan returns an integer ID for the intensity and fills m through the ref
                    // argument; m is null until that call.
                    int id = pelnoVan.allocateLoadIntensity(gb.Value, gP.Value, ref m);
                    // The wrapper pairs the ID with the mesh, so downstream code can refer to the
                    // pelnoVan record and still have geometry to display.
                    GH_LoadIntensity gi = new GH_LoadIntensity(id, m);
                    mExistData.Add(id);
                    DA.SetData(0, gi);
                }
            }
        }
        /// <summary>
        /// Intensities are released one ID at a time through releaseLoadIntensity rather than the
        /// list-based clearLoads used by the load components.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseLoadIntensity(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid { get { return new Guid("0c15032f-f099-4945-9438-f75271032956"); } }
    }
    /// <summary>
    /// Builds a load direction from an axis reference and an axis. It derives from GH_Component
    /// directly, so it allocates nothing in pelnoVan and has no ClearData.
    /// </summary>
    public class fenbeViaLoadDirection : GH_Component
    {
        public fenbeViaLoadDirection()
          : base(valroLix.mPref + "LoadDirection", "ggRGL", "Create LoadDirection", valroLix.mGHCat, valroLix.mGHSubCat + "Loads") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.tertiary; } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
        protected override void RegisterInputParams(Grasshopper.Kernel.GH_Component.GH_InputParamManager pManager)
        {
            ParamAxisReference pAxRef = new ParamAxisReference();
            // The persistent defaults, GLOBAL and X, are stored as the underlying integer values of the
            // enums.
            pAxRef.SetPersistentData((int)AxisReference.GLOBAL);
            string[] axRef = Enum.GetNames(typeof(AxisReference));
            // Labels the integer input with the enum names so a value can be picked by name;
            // summarizeEnum lists the names in the description.
            valroLixBasic.setIntParameterWithEnum(pAxRef, axRef);
            pManager.AddParameter(pAxRef, "Axis Reference", "R", "Axis Reference " + valroLixBasic.summarizeEnum(axRef), GH_ParamAccess.item);

            ParameterDirection pDir = new ParameterDirection();
            pDir.SetPersistentData((int)DIRECTION.X);
            // Same labelling for the DIRECTION enum on the second input.
            valroLixBasic.setIntParameterWithEnum(pDir, Enum.GetNames(typeof(DIRECTION)));
            pManager.AddParameter(pDir, "Axis", "A", "Axis " + valroLixBasic.summarizeEnum(Enum.GetNames(typeof(DIRECTION))), GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(Grasshopper.Kernel.GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Struct Load Direction", "D", "Struct Load Direction", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // i is reused for both inputs; when an input has no data, GLOBAL or the DIRECTION zero
            // value stays in place.
            int i = 0;
            AxisReference aR = AxisReference.GLOBAL;
            if (DA.GetData(0, ref i))
            {
                try
                {
                    aR = (AxisReference)i;
                }
                catch (Exception)
                { }
            }
            // Starts at the enum's zero value and is replaced only when input 1 yields data.
            DIRECTION dir = 0;
            if (DA.GetData(1, ref i))
            {
                try
                {
                    dir = (DIRECTION)i;
                }
                catch (Exception)
                { }
            }
            // The pair is wrapped in StructLoadDirection and then GH_LoadDir so it travels as a
            // single item.
            DA.SetData(0, new GH_LoadDir(new StructLoadDirection(aR, dir)));
        }
        public override Guid ComponentGuid { get { return new Guid("f541874c-3999-4e97-8094-b702201aef05"); } }
    }
    /// <summary>
    /// Builds a pressure load over a grid surface or grid plane, optionally bounded by a polyline,
    /// for one axis, axis reference, load case and projection setting.
    /// </summary>
    public class fenbeViaLoadGridArea : valroLixComp
    {
        public fenbeViaLoadGridArea()
          : base(valroLix.mPref + "LoadGridArea", "ggGA", "Create Grid Area load", valroLix.mGHCat, valroLix.mGHSubCat + "Loads") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
        protected override void RegisterInputParams(Grasshopper.Kernel.GH_Component.GH_InputParamManager pManager)
        {
            // Accepts either a GH_StructGridSurface or a GH_StructGridPlane; SolveInstance chooses
            // the allocator overload by type.
            pManager.AddGenericParameter("Grid", "G", "Structural Grid Surface (or Plane in older versions of GSA)", GH_ParamAccess.item);
            pManager.AddGeometryParameter("Polyline", "P", "Structural Polyline", GH_ParamAccess.item);
            pManager.AddNumberParameter("Load Pressure", "P", "Load Pressure", GH_ParamAccess.item);
            string[] axis = Enum.GetNames(typeof(CARTAXIS));
            pManager.AddIntegerParameter("Axis", "A", "Axis" + valroLixBasic.summarizeEnum(axis), GH_ParamAccess.item, (int)CARTAXIS.Z);
            // pManager[3] must be the Axis parameter just added; adding an input before it would
            // shift the index and put the enum labels on the wrong parameter.
            valroLixBasic.setIntParameterWithEnum(pManager[3] as Param_Integer, axis);
            axis = Enum.GetNames(typeof(AxisReference));
            pManager.AddIntegerParameter("AxisRef", "A", "AxisRef" + valroLixBasic.summarizeEnum(axis), GH_ParamAccess.item, (int)AxisReference.GLOBAL);
            // Index 4 is the AxisRef parameter added just above, under the same ordering rule.
            valroLixBasic.setIntParameterWithEnum(pManager[4] as Param_Integer, axis);
            // Polyline and pressure are optional in the manager, but SolveInstance still produces
            // nothing without a pressure.
            pManager[1].Optional = pManager[2].Optional = true;
            pManager.AddGenericParameter("LoadCase", "C", "Load Case", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Projected", "P", "Projected Loads", GH_ParamAccess.item, false);

            // The default stress unit follows the active Rhino document: psi when it is imperial,
            // Pa otherwise.
            Units.Stress units = isActiveRhinoImperial() ? Units.Stress.psi : Units.Stress.Pa;
            axis = Enum.GetNames(typeof(Units.Stress));
            pManager.AddIntegerParameter("Units", "U", "Units" + valroLixBasic.summarizeEnum(axis), GH_ParamAccess.item, (int)units);
            // Index 7 is the Units parameter; it must match the order in which the inputs were
            // added.
            valroLixBasic.setIntParameterWithEnum(pManager[7] as Param_Integer, axis);
        }
        protected override void RegisterOutputParams(Grasshopper.Kernel.GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Load", "L", "Grid Area Load", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_SPolyline gpl = null;
            // A missing polyline is allowed: gpl stays null and gpl?.Value hands null to the
            // allocator.
            DA.GetData(1, ref gpl);
            double dT = 0;
            if (DA.GetData(2, ref dT))
            {
                AxisReference aR = AxisReference.GLOBAL;
                CARTAXIS axis = CARTAXIS.Z;
                GH_LoadCase glc = null;
                int temp = 0;
                // Axis and axis reference have defaults, so these reads are not checked; temp
                // carries each result into the cast.
                DA.GetData(3, ref temp);
                try
                {
                    axis = (CARTAXIS)temp;
                }
                catch (Exception)
                { }
                DA.GetData(4, ref temp);
                try
                {
                    aR = (AxisReference)temp;
                }
                catch (Exception)
                { }
                if (DA.GetData(5, ref glc))
                {
                    GH_Boolean gbProj = null;
                    DA.GetData(6, ref gbProj);
                    // factor stays 1 when the units input is absent or the chosen unit is the
                    // enum's zero value.
                    double factor = 1;
                    if (DA.GetData(7, ref temp))
                    {
                        try
                        {
                            Units.Stress strU = (Units.Stress)temp;
                            // A zero-valued unit skips scaling; otherwise the entered pressure is
                            // divided by the unit's factor, so with GetPressureUnitFactor
                            // returning f, an input of 2 reaches the allocator as 2 / f.
                            if (strU != 0)
                                factor = 1 / Units.GetPressureUnitFactor(strU);
                        }
                        catch (Exception)
                        { }
                    }
                    StructLoad l = null;
                    IGH_Goo gg = null;
                    if (DA.GetData(0, ref gg))
                    {
                        // Pattern matching picks the overload; both branches pass the same
                        // polyline, load case, axis reference, projection flag, axis and scaled
                        // pressure.
                        if (gg is GH_StructGridSurface gss)
                            l = pelnoVan.allocateLoadGridArea(gss.Value, gpl?.Value, glc.Value, aR, gbProj.Value, axis, dT * factor);
                        else if (gg is GH_StructGridPlane gsp)
                            l = pelnoVan.allocateLoadGridArea(gsp.Value, gpl?.Value, glc.Value, aR, gbProj.Value, axis, dT * factor);
                        else
                        {
                            // An unrecognized grid value ends the solve here, before any ID is
                            // recorded.
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized Grid Surface (or grid plane)");
                            return;
                        }
                        // The ID is kept so ClearData can release the load before the next
                        // solution.
                        mExistData.Add(l.ID);
                        DA.SetData(0, new GH_StructLoad(l));
                    }
                }
            }
        }
        public override void ClearData()
        {
            pelnoVan.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid { get { return new Guid("884b3225-5910-4e46-9027-304390c1bfc4"); } }
    }
    /// <summary>
    /// Splits a grid area load into grid plane, polyline, pressure, axis, axis reference, load case
    /// and projection flag. It allocates nothing, so it has no ClearData.
    /// </summary>
    public class fenbeViaDecomposeGridAreaLoad : valroLixComp
    {
        public fenbeViaDecomposeGridAreaLoad()
          : base(valroLix.mPref + "DecomposeGridAreaLoad", "ggDecomposeGAL", "Decompose Grid Area Load", valroLix.mGHCat, valroLix.mGHSubCat + "Loads") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
        protected override void RegisterInputParams(Grasshopper.Kernel.GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Grid Area Load", "L", "Grid Area Load", GH_ParamAccess.item);

            // Uses the same imperial or metric default as the grid area component, so both sides
            // pick matching units unless changed.
            Units.Stress units = isActiveRhinoImperial() ? Units.Stress.psi : Units.Stress.Pa;
            string[] axis = Enum.GetNames(typeof(Units.Stress));
            pManager.AddIntegerParameter("Output Units", "U", "Units" + valroLixBasic.summarizeEnum(axis), GH_ParamAccess.item, (int)units);
            // pManager[1] is the units input just added.
            valroLixBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, axis);
        }
        protected override void RegisterOutputParams(Grasshopper.Kernel.GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("GridPlane", "G", "Structural Grid Plane", GH_ParamAccess.item);
            pManager.AddGeometryParameter("Polyline", "P", "Structural Polyline", GH_ParamAccess.item);
            pManager.AddNumberParameter("Load Pressure", "P", "Load Pressure", GH_ParamAccess.item);

            pManager.AddGenericParameter("Axis", "A", "Axis", GH_ParamAccess.item);
            pManager.AddGenericParameter("AxisRef", "A", "AxisRef", GH_ParamAccess.item);
            pManager.AddGenericParameter("LoadCase", "C", "Load Case", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Projected", "P", "Projected Loads", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_StructLoad gsl = null;
            if (DA.GetData(0, ref gsl))
            {
                double factor = 1;
                int temp = 0;
                if (DA.GetData(1, ref temp))
                {
                    try
                    {
                        Units.Stress strU = (Units.Stress)temp;
                        // Here the unit factor itself, not its inverse, is passed to getLoad; the
                        // grid area component divides by the same unit's factor when the load is
                        // created.
                        if (strU != 0)
                            factor = Units.GetPressureUnitFactor(strU);
                    }
                    catch (Exception)
                    { }
                }
                // Only StructLoadGridArea carries these parts; any other load type gives an error
                // and leaves every output empty.
                if (gsl.Value is StructLoadGridArea l)
                {
                    // Output indices follow the order registered in RegisterOutputParams, so the
                    // two lists must change together.
                    DA.SetData(0, new GH_StructGridPlane(l.GridPlane()));
                    DA.SetData(1, new GH_SPolyline(l.PolyLine()));
                    DA.SetData(2, l.getLoad(factor));
                    DA.SetData(3, new GH_StructAxis(l.StructAxis()));
                    DA.SetData(4, new GH_AxisReference(l.mAxisRef));
                    DA.SetData(5, new GH_LoadCase(l.getLoadCase()));
                    DA.SetData(6, l.mProjected);
                }
                else AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Load type must be a Grid Area Load");
            }
        }
        public override Guid ComponentGuid { get { return new Guid("{71243BC7-5A08-4B1D-BFAD-B9B0CCCCAA33}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
    }
    /// <summary>
    /// Builds a load per length along a polyline on a grid surface or grid plane, with separate
    /// start and end values.
    /// </summary>
    public class fenbeViaLoadGridLine : valroLixComp
    {
        public fenbeViaLoadGridLine()
          : base(valroLix.mPref + "LoadGridLine", "ggGA", "Create Grid Line load", valroLix.mGHCat, valroLix.mGHSubCat + "Loads") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
        protected override void RegisterInputParams(Grasshopper.Kernel.GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Grid", "G", "Structural Grid Surface (or Plane in older versions of GSA)", GH_ParamAccess.item);
            pManager.AddGeometryParameter("Polyline", "P", "Structural Polyline", GH_ParamAccess.item);
            pManager.AddNumberParameter("StartLoad", "L", "Start Load", GH_ParamAccess.item);
            // When the end value is not wired, SolveInstance copies the start value.
            pManager.AddNumberParameter("EndLoad", "L", "End Load, defaults to start", GH_ParamAccess.item);
            string[] axis = Enum.GetNames(typeof(CARTAXIS));
            pManager.AddIntegerParameter("Axis", "A", "Axis" + valroLixBasic.summarizeEnum(axis), GH_ParamAccess.item, (int)CARTAXIS.Z);
            // Index 4 is Axis, 5 is AxisRef and 8 is Units; they must match the order in which the
            // inputs are added.
            valroLixBasic.setIntParameterWithEnum(pManager[4] as Param_Integer, axis);
            axis = Enum.GetNames(typeof(AxisReference));
            pManager.AddIntegerParameter("AxisRef", "A", "AxisRef" + valroLixBasic.summarizeEnum(axis), GH_ParamAccess.item, (int)AxisReference.GLOBAL);
            valroLixBasic.setIntParameterWithEnum(pManager[5] as Param_Integer, axis);
            // Start and end loads are optional in the manager, but a start load is still needed
            // for any output.
            pManager[2].Optional = pManager[3].Optional = true;
            pManager.AddGenericParameter("LoadCase", "C", "Load Case", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Projected", "P", "Projected Loads", GH_ParamAccess.item, false);

            // The default unit follows the active Rhino document: kip_ft when it is imperial,
            // N_m otherwise.
            Units.ForcePerLength units = isActiveRhinoImperial() ? Units.ForcePerLength.kip_ft : Units.ForcePerLength.N_m;
            axis = Enum.GetNames(typeof(Units.ForcePerLength));
            pManager.AddIntegerParameter("Units", "U", "Units" + valroLixBasic.summarizeEnum(axis), GH_ParamAccess.item, (int)units);
            valroLixBasic.setIntParameterWithEnum(pManager[8] as Param_Integer, axis);
        }
        protected override void RegisterOutputParams(Grasshopper.Kernel.GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Load", "L", "Grid Area Load", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_SPolyline gpl = null;
            DA.GetData(1, ref gpl);
            double dT = 0;
            // Example: start 5 with the end unwired passes 5 at both ends, before scaling.
            if (DA.GetData(2, ref dT))
            {
                double dTEnd = 0;
                if (!DA.GetData(3, ref dTEnd))
                    dTEnd = dT;
                AxisReference aR = AxisReference.GLOBAL;
                CARTAXIS axis = CARTAXIS.Z;
                GH_LoadCase glc = null;
                int temp = 0;
                // As in the grid area component, the axis and axis reference reads are not checked
                // because both inputs have defaults.
                DA.GetData(4, ref temp);
                try
                {
                    axis = (CARTAXIS)temp;
                }
                catch (Exception)
                { }
                DA.GetData(5, ref temp);
                try
                {
                    aR = (AxisReference)temp;
                }
                catch (Exception)
                { }
                if (DA.GetData(6, ref glc))
                {
                    GH_Boolean gbProj = null;
                    DA.GetData(7, ref gbProj);
                    double factor = 1;
                    // Unlike the area component, the factor multiplies: with
                    // getForcePerLengthUnitFactor returning f, start 5 and end 3 reach the
                    // allocator as 5f and 3f; a zero-valued unit keeps factor 1.
                    if (DA.GetData(8, ref temp))
                    {
                        try
                        {
                            Units.ForcePerLength strU = (Units.ForcePerLength)temp;
                            if (strU != 0)
                                factor = Units.getForcePerLengthUnitFactor(strU);
                        }
                        catch (Exception)
                        { }
                    }
                    StructLoad l = null;
                    IGH_Goo gg = null;
                    if (DA.GetData(0, ref gg))
                    {
                        // The grid type chooses the overload; both branches pass the same scaled
                        // start and end values.
                        if (gg is GH_StructGridSurface gss)
                            l = pelnoVan.allocateLoadGridLine(gss.Value, gpl?.Value, glc.Value, aR, gbProj.Value, axis, dT * factor, dTEnd * factor);
                        else if (gg is GH_StructGridPlane gsp)
                            l = pelnoVan.allocateLoadGridLine(gsp.Value, gpl?.Value, glc.Value, aR, gbProj.Value, axis, dT * factor, dTEnd * factor);
                        else
                        {
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized Grid Surface (or grid plane)");
                            return;
                        }
                        // The ID is kept so ClearData can release this load from pelnoVan.
                        mExistData.Add(l.ID);
                        DA.SetData(0, new GH_StructLoad(l));
                    }
                }
            }
        }
        /// <summary>
        /// Same cleanup order as the other load components: clear in pelnoVan, empty the list, then
        /// call the base.
        /// </summary>
        public override void ClearData()
        {
            pelnoVan.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid { get { return new Guid("{B8FD25C3-7BA8-4001-9086-362D3A9794F7}"); } }
    }
}
