using ZenviNia.Structure;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using ZenviNia.Structure.StructLoads;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Class ggLoad2dFace is a component that allows for the definition of uniform face loads on 2d elements.
    /// Must register Inputs and Outputs as well as implements SolveInstance, the function that does the actual work
    /// </summary>
    public class ggLoad2dFace : valroLixComp
    {
        public ggLoad2dFace() : base(mPref +  "Load2dFace", "ggFL", "Create Face Loads for 2d Elements", mGHCat, mGHSubCat + "Loads")
        {
        }
        /// <summary>
        /// Shares senary exposure with the variable-pressure component so both appear in the same
        /// toolbar group. The hidden variants below keep older definitions loading.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.senary; } }
        /// <summary>
        /// In this function, all inPut Parameters are specified.
        /// Note that apart from basic variable types such as int, double, string, etc it is possible to specify a list or tree of objects as an input
        /// </summary>
        /// <param Name="pManager"></param>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Load" + ggLoadCase.mName, ggLoadCase.mAbrev, "Load " + ggLoadCase.mName, GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Elements", "E", "Loaded Elements, List of Elements or 2D Property", GH_ParamAccess.item);
            pManager.AddNumberParameter("Load Pressure", "P", "Load Pressure", GH_ParamAccess.item);
            string[] names = Enum.GetNames(typeof(CARTAXIS));
            pManager.AddIntegerParameter("Axis", "A", "Axis " + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, (int)CARTAXIS.Z);
            // Index 3 must stay the Axis parameter. Reordering the inputs above would attach the
            // enum names to the wrong parameter.
            valroLixBasic.setIntParameterWithEnum(pManager[3] as Param_Integer, names);
            // The integer selects the axis reference. -1 means local, 0 means global, and a
            // positive value is a user axis ID. It is passed through unchanged to
            // allocateLoad2dFace.
            pManager.AddIntegerParameter("Axis Ref", "A", "Axis Ref: -1=Local 0=Global >0=UserAxisID", GH_ParamAccess.item, 0);
            pManager.AddBooleanParameter("Projected", "P", "Projected Loads", GH_ParamAccess.item, false);
            names = Enum.GetNames(typeof(Units.Stress));
            pManager.AddIntegerParameter("Units", "U", "Units " + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, (int)Units.Stress.kN_m2);
            // Index 6 must stay the Units parameter. Inserting inputs before it shifts this index.
            valroLixBasic.setIntParameterWithEnum(pManager[6] as Param_Integer, names);
        }

        /// <summary>
        /// In this function, all outPut parameters are specified
        /// </summary>
        /// <param Name="pManager"></param>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Face Loads", "L", "Face Loads", GH_ParamAccess.list);
        }

        /// <summary>
        /// The solveInstance function is the main function of each component. It is here that all inputs are assigned to variables, calculated and returned as output
        /// </summary>
        /// <param Name="DA"></param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo mm = null;
            GH_LoadCase glc = null;
            if (DA.GetData(0, ref glc))
            {
                if (DA.GetData(1, ref mm))
                {
                    double load = 0;
                    if (DA.GetData(2, ref load))
                    {
                        bool project = false;
                        int i = 0;
                        CARTAXIS up = CARTAXIS.Z;
                        if (DA.GetData(3, ref i))
                        {
                            try
                            {
                                // Casting an int to an enum never throws in C#, so this catch
                                // never runs. An out-of-range integer passes through as an
                                // undefined CARTAXIS value.
                                up = (CARTAXIS)i;
                            }
                            catch (Exception)
                            { }
                        }
                        int axisRef = 0;
                        DA.GetData(4, ref axisRef);
                        DA.GetData(5, ref project);
                        Units.Stress u = Units.Stress.kN_m2;
                        // Reuses i from the axis read. When the unit input supplies no data, i
                        // keeps the axis integer and that number is cast to a stress unit.
                        DA.GetData(6, ref i);
                        try
                        {
                            // Casting an int to an enum never throws, so an out-of-range integer
                            // reaches GetPressureUnitFactor as an undefined Units.Stress value.
                            u = (Units.Stress)i;
                        }
                        catch (Exception)
                        { }
                        double factor = 1;
                        // Pa is the base unit, so the factor stays 1. Other units are divided by
                        // their pressure factor, so a value in kN_m2 reaches the load in the base
                        // unit's terms.
                        if (u != Units.Stress.Pa)
                            factor = 1 / Units.GetPressureUnitFactor(u);
                        // A list input is tried first. Only a GH_List whose value is a StructList
                        // takes this branch. Any other list content falls through to the element
                        // checks below and ends in the error message.
                        GH_List ghl = mm as GH_List;
                        if (ghl != null)
                        {
                            StructList sl = ghl.Value as StructList;
                            if (sl != null)
                            {
                                StructLoad sif = pelnoVan.allocateLoad2dFace(sl, glc.Value, axisRef, project, up, factor * load);
                                // Each created load ID is recorded, so ClearData can remove these
                                // loads from the model before the next solve. Without this, every
                                // recompute would leave a stale load behind.
                                mExistData.Add(sif.ID);
                                DA.SetData(0, new GH_StructLoad(sif));
                                return;
                            }
                        }
                        GH_FiniteElem ggsp = mm as GH_FiniteElem;
                        GH_SFiniteElement gss = mm as GH_SFiniteElement;
                        // This is true when the input is neither element wrapper, or when the
                        // wrapper holds a null value. Either way, the input is then tried as a 2D
                        // property.
                        if ((ggsp == null ? (gss == null ? null : gss.Value) : ggsp.Value) == null)
                        {
                            GH_Struct2dProp ggs2p = mm as GH_Struct2dProp;
                            if (ggs2p == null)
                            {
                                AddRuntimeMessage(Grasshopper.Kernel.GH_RuntimeMessageLevel.Error, "Element input must contain elements or group of elements!");
                                return;
                            }
                            else
                            {
                                StructLoad sif = pelnoVan.allocateLoad2dFace((Struct2DProp)ggs2p.Value, glc.Value, axisRef, project, up, factor * load);
                                mExistData.Add(sif.ID);
                                DA.SetData(0, new GH_StructLoad(sif));
                                return;
                            }
                        }

                        // Reached only with a non-null element from one of the two wrappers,
                        // because the null case returned above.
                        StructLoad slif = pelnoVan.allocateLoad2dFace(ggsp == null ? (gss as GH_SFiniteElement).Value : ggsp.Value, glc.Value, axisRef, project, up, factor * load);
                        mExistData.Add(slif.ID);
                        DA.SetData(0, new GH_StructLoad(slif));
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Loads from the last solve are cleared before the base reset. This keeps the model from
        /// piling up duplicate loads across recomputes. mExistData is emptied after clearLoads has
        /// used it.
        /// </summary>
        public override void ClearData()
        {
            // Must run before mExistData.Clear, because clearLoads needs the recorded IDs.
            pelnoVan.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid
        {
            // The GUID identifies this component in saved definitions. Changing it would break
            // files that already use it.
            get { return new Guid("{A85354B7-E242-4417-8626-33569CA2DC37}"); }
        }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.TributoryLoad; } }
    }

    /// <summary>
    /// Class ggLoad2dFaceSS2_OBSOLETE is a hidden, obsolete component that allows for the definition of uniform face loads on 2d elements.
    /// Must register Inputs and Outputs as well as implements SolveInstance, the function that does the actual work
    /// </summary>
    public class ggLoad2dFaceSS2_OBSOLETE : valroLixComp
    {
        /// <summary>
        /// Same names as ggLoad2dFace but hidden. The distinct GUID lets old files that saved this
        /// component still resolve.
        /// </summary>
        public ggLoad2dFaceSS2_OBSOLETE() : base(mPref + "Load2dFace", "ggFL", "Create Face Loads for 2d Elements", mGHCat, mGHSubCat + "Loads")
        {
        }
        /// <summary>
        /// Hidden, so it loads in existing definitions but is not offered in the toolbar.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        /// <summary>
        /// In this function, all inPut Parameters are specified.
        /// Note that apart from basic variable types such as int, double, string, etc it is possible to specify a list or tree of objects as an input
        /// </summary>
        /// <param Name="pManager"></param>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Load" + ggLoadCase.mName, ggLoadCase.mAbrev, "Load " + ggLoadCase.mName, GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Elements", "E", "Loaded Elements, List of Elements or 2D Property", GH_ParamAccess.item);
            pManager.AddNumberParameter("Load Pressure", "P", "Load Pressure", GH_ParamAccess.item);
            string[] names = Enum.GetNames(typeof(CARTAXIS));
            pManager.AddIntegerParameter("Axis", "A", "Axis " + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, (int)CARTAXIS.Z);
            valroLixBasic.setIntParameterWithEnum(pManager[3] as Param_Integer, names);
            pManager.AddBooleanParameter("Projected", "P", "Projected Loads", GH_ParamAccess.item, false);
            // The boolean takes the place of the integer Axis Ref in the current component. True
            // maps to AxisReference.LOCAL and false to global, so user axes cannot be chosen
            // here.
            pManager.AddBooleanParameter("Local Axis", "A", "Local Axis", GH_ParamAccess.item, false);
            names = Enum.GetNames(typeof(Units.Stress));
            pManager.AddIntegerParameter("Units", "U", "Units " + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, (int)Units.Stress.kN_m2);
            valroLixBasic.setIntParameterWithEnum(pManager[6] as Param_Integer, names);
        }

        /// <summary>
        /// In this function, all outPut parameters are specified
        /// </summary>
        /// <param Name="pManager"></param>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Face Loads", "L", "Face Loads", GH_ParamAccess.list);
        }

        /// <summary>
        /// The solveInstance function is the main function of each component. It is here that all inputs are assigned to variables, calculated and returned as output
        /// </summary>
        /// <param Name="DA"></param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo mm = null;
            GH_LoadCase glc = null;
            // Load case, elements and pressure are required. Any missing one ends the solve with
            // no output and no message.
            if (!DA.GetData(0, ref glc))
                return;
            if (!DA.GetData(1, ref mm))
                return;
            double load = 0;
            if (!DA.GetData(2, ref load))
                return;
            bool project = false, localAxis = false;
            int i = 0;
            CARTAXIS up = CARTAXIS.Z;
            if (DA.GetData(3, ref i))
            {
                try
                {
                    up = (CARTAXIS)i;
                }
                catch (Exception)
                { }
            }
            // The input order here is Projected then Local Axis. This differs from ggLoad2dFace,
            // where Axis Ref comes before Projected.
            DA.GetData(4, ref project);

            DA.GetData(5, ref localAxis);
            Units.Stress u = Units.Stress.kN_m2;
            // Reuses i from the axis read. If the unit input yields no data, the axis integer is
            // taken as the stress unit.
            DA.GetData(6, ref i);
            try
            {
                u = (Units.Stress)i;
            }
            catch (Exception)
            { }
            double factor = 1;
            if (u != Units.Stress.Pa)
                factor = 1 / Units.GetPressureUnitFactor(u);
            GH_List ghl = mm as GH_List;
            if (ghl != null)
            {
                StructList sl = ghl.Value as StructList;
                if (sl != null)
                {
                    StructLoad sif = pelnoVan.allocateLoad2dFace(sl, glc.Value, localAxis ? AxisReference.LOCAL : AxisReference.GLOBAL, project, up, factor * load);
                    mExistData.Add(sif.ID);
                    DA.SetData(0, new GH_StructLoad(sif));
                    return;
                }
            }
            GH_FiniteElem ggsp = mm as GH_FiniteElem;
            GH_SFiniteElement gss = mm as GH_SFiniteElement;
            if ((ggsp == null ? (gss == null ? null : gss.Value) : ggsp.Value) == null)
            {
                GH_Struct2dProp ggs2p = mm as GH_Struct2dProp;
                if (ggs2p == null)
                {
                    AddRuntimeMessage(Grasshopper.Kernel.GH_RuntimeMessageLevel.Error, "Element input must contain elements or group of elements!");
                    return;
                }
                else
                {
                    StructLoad sif = pelnoVan.allocateLoad2dFace((Struct2DProp)ggs2p.Value, glc.Value, localAxis ? AxisReference.LOCAL : AxisReference.GLOBAL, project, up, factor * load);
                    mExistData.Add(sif.ID);
                    DA.SetData(0, new GH_StructLoad(sif));
                    return;
                }
            }

            StructLoad slif = pelnoVan.allocateLoad2dFace(ggsp == null ? (gss as GH_SFiniteElement).Value : ggsp.Value, glc.Value, localAxis ? AxisReference.LOCAL : AxisReference.GLOBAL, project, up, factor * load);
            mExistData.Add(slif.ID);
            DA.SetData(0, new GH_StructLoad(slif));
        }
        
        public override void ClearData()
        {
            pelnoVan.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{F9F82221-8194-430C-9032-06BF4542C4DE}"); }
        }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.TributoryLoad; } }
    }
    /// <summary>
    /// Class ggLoad2dFaceSS_OBSOLETE is a hidden, obsolete component that allows for the definition of uniform face loads on 2d elements.
    /// Must register Inputs and Outputs as well as implements SolveInstance, the function that does the actual work
    /// </summary>
    public class ggLoad2dFaceSS_OBSOLETE : valroLixComp
    {
        public ggLoad2dFaceSS_OBSOLETE() : base(mPref + "Load2dFace", "ggFL", "Create Face Loads for 2d Elements", mGHCat, mGHSubCat + "Loads")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        /// <summary>
        /// In this function, all inPut Parameters are specified.
        /// Note that apart from basic variable types such as int, double, string, etc it is possible to specify a list or tree of objects as an input
        /// </summary>
        /// <param Name="pManager"></param>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Load " + valroLix.mLabelLoadCase, valroLix.mLabelLoadCaseAbr, "Load " + valroLix.mLabelLoadCase, GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Elements", "E", "Loaded Elements, List of Elements or 2D Property", GH_ParamAccess.item);
            pManager.AddNumberParameter("Load Pressure", "P", "Load Pressure", GH_ParamAccess.item);
            ParamAxis ip = new ParamAxis();
            // A default GH_CartAxis is stored as persistent data, so the Axis input has a value
            // even when nothing is wired.
            ip.SetPersistentData(new GH_CartAxis());
            pManager.AddParameter(ip, "Axis", "A", "Axis", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Projected", "P", "Projected Loads", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Local Axis", "A", "Local Axis", GH_ParamAccess.item, false);
            ParameterPressure ipr = new ParameterPressure();
            // The default unit is stored as the raw integer 1 and is read as a Units.Stress index
            // in SolveInstance.
            ipr.SetPersistentData(new GH_Integer(1));
            valroLixBasic.setIntParameterWithEnum(ipr, Enum.GetNames(typeof(Units.Stress)));
            pManager.AddParameter(ipr, "Pressure Unit", "U", "Pressure Unit", GH_ParamAccess.item);
        }

        /// <summary>
        /// In this function, all outPut parameters are specified
        /// </summary>
        /// <param Name="pManager"></param>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Face Loads", "L", "Face Loads", GH_ParamAccess.list);
        }

        /// <summary>
        /// The solveInstance function is the main function of each component. It is here that all inputs are assigned to variables, calculated and returned as output
        /// </summary>
        /// <param Name="DA"></param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo mm = null;
            GH_LoadCase glc = null;
            if (DA.GetData(0, ref glc) && DA.GetData(1, ref mm))
            {
                double load = 0;
                if (DA.GetData(2, ref load))
                {
                    bool project = false, localAxis = false;
                    GH_CartAxis ghca = null;
                    // Unlike the newer components, a missing axis here stops the solve with no
                    // output, because ghca.Value is needed for every load.
                    if (DA.GetData(3, ref ghca))
                    {
                        DA.GetData(4, ref project);
                        DA.GetData(5, ref localAxis);
                        Units.Stress u = Units.Stress.kN_m2;
                        int i = 0;
                        // A local i is used here, so when there is no unit data the value stays 0.
                        // It is not carried over from another input.
                        DA.GetData(6, ref i);
                        try
                        {
                            u = (Units.Stress)i;
                        }
                        catch (Exception)
                        { }
                        double factor = 1;
                        if (u != Units.Stress.Pa)
                            factor = 1 / Units.GetPressureUnitFactor(u);
                        GH_List ghl = mm as GH_List;
                        if (ghl != null)
                        {
                            StructList sl = ghl.Value as StructList;
                            if (sl != null)
                            {
                                StructLoad sif = pelnoVan.allocateLoad2dFace(sl, glc.Value, localAxis ? AxisReference.LOCAL : AxisReference.GLOBAL, project, ghca.Value, factor * load);
                                mExistData.Add(sif.ID);
                                DA.SetData(0, new GH_StructLoad(sif));
                                return;
                            }
                        }
                        GH_FiniteElem ggsp = mm as GH_FiniteElem;
                        GH_SFiniteElement gss = mm as GH_SFiniteElement;
                        if ((ggsp == null ? (gss == null ? null : gss.Value) : ggsp.Value) == null)
                        {
                            GH_Struct2dProp ggs2p = mm as GH_Struct2dProp;
                            if (ggs2p == null)
                            {
                                AddRuntimeMessage(Grasshopper.Kernel.GH_RuntimeMessageLevel.Error, "Element input must contain elements or group of elements!");
                                return;
                            }
                            else
                            {
                                StructLoad sif = pelnoVan.allocateLoad2dFace((Struct2DProp)ggs2p.Value, glc.Value, localAxis ? AxisReference.LOCAL : AxisReference.GLOBAL, project, ghca.Value, factor * load);
                                mExistData.Add(sif.ID);
                                DA.SetData(0, new GH_StructLoad(sif));
                                return;
                            }
                        }

                        StructLoad slif = pelnoVan.allocateLoad2dFace(ggsp == null ? (gss as GH_SFiniteElement).Value : ggsp.Value, glc.Value, localAxis ? AxisReference.LOCAL : AxisReference.GLOBAL, project, ghca.Value, factor * load);
                        mExistData.Add(slif.ID);
                        DA.SetData(0, new GH_StructLoad(slif));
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
        public override Guid ComponentGuid
        {
            get { return new Guid("{12c5bf72-4a3e-4eca-a39a-740d7b1765fb}"); }
        }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.TributoryLoad; } }
    }


    /// <summary>
    /// Class ggLoad2dFaceVar is a component that allows for the definition of variable face loads on 2d elements.
    /// Must register Inputs and Outputs as well as implements SolveInstance, the function that does the actual work
    /// </summary>
    public class ggLoad2dFaceVar : valroLixComp
    {
        /// <summary>
        /// A separate component with its own name and GUID, giving four corner pressures instead of
        /// one uniform value.
        /// </summary>
        public ggLoad2dFaceVar() : base(mPref + "Load2dFaceVar", "ggFLV", "Create Variable Face Loads for 2d Elements", mGHCat, mGHSubCat + "Loads")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.senary; } }
        /// <summary>
        /// In this function, all inPut Parameters are specified.
        /// Note that apart from basic variable types such as int, double, string, etc it is possible to specify a list or tree of objects as an input
        /// </summary>
        /// <param Name="pManager"></param>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Load" + ggLoadCase.mName, ggLoadCase.mAbrev, "Load " + ggLoadCase.mName, GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Elements", "E", "Loaded Elements, List of Elements or 2D Property", GH_ParamAccess.item);
            pManager.AddNumberParameter("Load1", "P", "Load Pressure 1", GH_ParamAccess.item);
            pManager.AddNumberParameter("Load2", "P", "Load Pressure 2", GH_ParamAccess.item);
            pManager.AddNumberParameter("Load3", "P", "Load Pressure 3", GH_ParamAccess.item);
            pManager.AddNumberParameter("Load4", "P", "Load Pressure 4", GH_ParamAccess.item);
            string[] names = Enum.GetNames(typeof(CARTAXIS));
            pManager.AddIntegerParameter("Axis", "A", "Axis " + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, (int)CARTAXIS.Z);
            // The axis sits at index 6 here because of the four pressure inputs. Units is at index
            // 9.
            valroLixBasic.setIntParameterWithEnum(pManager[6] as Param_Integer, names);
            pManager.AddIntegerParameter("Axis Ref", "A", "Axis Ref: -1=Local 0=Global >0=UserAxisID", GH_ParamAccess.item, 0);
            pManager.AddBooleanParameter("Projected", "P", "Projected Loads", GH_ParamAccess.item, false);
            names = Enum.GetNames(typeof(Units.Stress));
            pManager.AddIntegerParameter("Units", "U", "Units " + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, (int)Units.Stress.kN_m2);
            valroLixBasic.setIntParameterWithEnum(pManager[9] as Param_Integer, names);
            // Only Load3 and Load4 are optional. SolveInstance fills them from the earlier
            // pressures when they are left empty.
            pManager[4].Optional = pManager[5].Optional = true;
        }

        /// <summary>
        /// In this function, all outPut parameters are specified
        /// </summary>
        /// <param Name="pManager"></param>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Face Loads", "L", "Face Loads", GH_ParamAccess.list);
        }

        /// <summary>
        /// The solveInstance function is the main function of each component. It is here that all inputs are assigned to variables, calculated and returned as output
        /// </summary>
        /// <param Name="DA"></param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo mm = null;
            GH_LoadCase glc = null;
            if (DA.GetData(0, ref glc))
            {
                if (DA.GetData(1, ref mm))
                {
                    double load1 = 0, load2 = 0;
                    // Load1 and Load2 are required. If either is missing, nothing is produced and
                    // no message is raised.
                    if (DA.GetData(2, ref load1) && DA.GetData(3, ref load2))
                    {
                        double load3 = load2;
                        double load4 = load2;
                        // Optional corners fall back in a chain. A missing Load3 copies Load2, and
                        // a missing Load4 copies Load3. With only 5 and 8 given, the corners
                        // become 5, 8, 8, 8.
                        if (!DA.GetData(4, ref load3))
                            load3 = load2;
                        if (!DA.GetData(5, ref load4))
                            load4 = load3;
                        bool project = false;
                        int i = 0;
                        CARTAXIS up = CARTAXIS.Z;
                        if (DA.GetData(6, ref i))
                        {
                            try
                            {
                                up = (CARTAXIS)i;
                            }
                            catch (Exception)
                            { }
                        }
                        int axisRef = 0;
                        DA.GetData(7, ref axisRef);
                        DA.GetData(8, ref project);
                        Units.Stress u = Units.Stress.kN_m2;
                        // Unlike the single-pressure component, the unit is cast only when this
                        // input supplies data. Otherwise kN_m2 is kept and the axis integer is not
                        // reused.
                        if (DA.GetData(9, ref i))
                        {
                            try
                            {
                                u = (Units.Stress)i;
                            }
                            catch (Exception)
                            { }
                        }
                        double factor = 1;
                        // Pa keeps factor 1. Any other unit uses the reciprocal of
                        // Units.GetPressureUnitFactor, applied to all four pressures alike.
                        if (u != Units.Stress.Pa)
                            factor = 1 / Units.GetPressureUnitFactor(u);
                        GH_List ghl = mm as GH_List;
                        if (ghl != null)
                        {
                            StructList sl = ghl.Value as StructList;
                            if (sl != null)
                            {
                                // The four pressures are each scaled by the same factor and passed
                                // in order Load1 to Load4.
                                StructLoad sif = pelnoVan.allocateLoad2dFace(sl, glc.Value, axisRef, project, up, factor * load1, factor * load2, factor * load3, factor * load4);
                                mExistData.Add(sif.ID);
                                DA.SetData(0, new GH_StructLoad(sif));
                                return;
                            }
                        }
                        GH_FiniteElem ggsp = mm as GH_FiniteElem;
                        GH_SFiniteElement gss = mm as GH_SFiniteElement;
                        if ((ggsp == null ? (gss == null ? null : gss.Value) : ggsp.Value) == null)
                        {
                            GH_Struct2dProp ggs2p = mm as GH_Struct2dProp;
                            if (ggs2p == null)
                            {
                                AddRuntimeMessage(Grasshopper.Kernel.GH_RuntimeMessageLevel.Error, "Element input must contain elements or group of elements!");
                                return;
                            }
                            else
                            {
                                StructLoad sif = pelnoVan.allocateLoad2dFace((Struct2DProp)ggs2p.Value, glc.Value, axisRef, project, up, factor * load1, factor * load2, factor * load3, factor * load4);
                                mExistData.Add(sif.ID);
                                DA.SetData(0, new GH_StructLoad(sif));
                                return;
                            }
                        }

                        StructLoad slif = pelnoVan.allocateLoad2dFace(ggsp == null ? (gss as GH_SFiniteElement).Value : ggsp.Value, glc.Value, axisRef, project, up, factor * load1, factor * load2, factor * load3, factor * load4);
                        mExistData.Add(slif.ID);
                        DA.SetData(0, new GH_StructLoad(slif));
                        return;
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
        public override Guid ComponentGuid
        {
            // The GUID identifies this component in saved definitions. Changing it breaks existing
            // files.
            get { return new Guid("{C36EEDE4-C1D6-4055-984E-FA05753E8F4E}"); }
        }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.TributoryLoad; } }
    }

}
