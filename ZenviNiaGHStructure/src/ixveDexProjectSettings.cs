/*
 * Two Grasshopper components build project-level inputs for a GSA bake. One gathers optional
 * wrapped project objects into a GSAProjectSettings, and the other turns integer picks into a
 * Units value. Each component reads its inputs in SolveInstance and puts one wrapped result,
 * GH_ProjectSettings or GH_Units, on output 0. The bake component below reads these through its
 * Project Settings and Units inputs. Every solve starts from a new settings object or from default
 * enum values, so neither component carries values from one solve to the next.
 */
using ZenviNia.SolviFen;
using ZenviNia.Structure;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using System;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Accepts nine optional generic inputs and copies the values of the first six into one
    /// GSAProjectSettings.
    /// </summary>
    public class fenbeViaProjectSettings : valroLixCompProject
    {
        /// <summary>
        /// The display name is built from valroLix.mPref, so it follows whatever prefix that class
        /// holds; the nickname is ggPS.
        /// </summary>
        public fenbeViaProjectSettings()
            : base(valroLix.mPref + "ProjectSettings", "ggPS", "Project setting options to be set to the associated " + valroLix.mPref + "Project File.")
        { }

        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.secondary; }
        }

        /// <summary>
        /// All inputs are generic, so any data can be wired in; the expected wrapper type is
        /// applied only in SolveInstance, by the typed GetData calls.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Project Title", "I", "Project Title Information", GH_ParamAccess.item);
            pManager.AddGenericParameter("Project Location", "L", "Project Location Information", GH_ParamAccess.item);
            pManager.AddGenericParameter("Steel Design Code", "SD", "Model Automatic mesh options for floors and slabs", GH_ParamAccess.item);
            pManager.AddGenericParameter("Concrete Design Code", "CD", "Model Automatic mesh options for floors and slabs", GH_ParamAccess.item);
            pManager.AddGenericParameter("Load Design Code", "LD", "Model Automatic mesh options for floors and slabs", GH_ParamAccess.item);
            pManager.AddGenericParameter("Bridge Load Spec", "B", "Bridge Load Specification", GH_ParamAccess.item);
            pManager.AddGenericParameter("Raft Spec", "R", "Raft Analysis Specification" + valroLixBasic.NotImplementedMsg(), GH_ParamAccess.item);
            pManager.AddGenericParameter("Enviromental Impact", "E", "Enviromental Impact" + valroLixBasic.NotImplementedMsg(), GH_ParamAccess.item);
            pManager.AddGenericParameter("Tolerances", "T", "GSA Tolerances Values " + valroLixBasic.NotImplementedMsg(), GH_ParamAccess.item);
            
            // With every input optional, the component still solves when nothing is connected and
            // then outputs a GSAProjectSettings with only its constructor values.
            pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional =
                pManager[5].Optional = pManager[6].Optional = pManager[7].Optional = pManager[8].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Project Settings", "S", "Project Settings", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // A new settings object on each solve means a field whose input is empty keeps
            // whatever the constructor gives it, not a value from an earlier solve.
            StructureAnalysisModel.GSAProjectSettings settings = new StructureAnalysisModel.GSAProjectSettings();
            GH_ProjectInfo ghTitle = null;
            GH_ProjectLocation ghLoc = null;
            GH_DesignCodeSteel ghSteelCode = null;
            GH_DesignCodeConcrete ghConcCode = null;
            GH_DesignCodeLoad ghLoadCode = null;
            GH_SpecBridgeLoad ghSpecBridge = null;
            // GetData returns false for an empty input, so each field is assigned only when its
            // input supplied data; the wrapper's Value is unpacked into the matching settings
            // field.
            if (DA.GetData(0, ref ghTitle))
                settings.mModelInformation = ghTitle.Value;
            if (DA.GetData(1, ref ghLoc))
                settings.mLocation = ghLoc.Value;
            if (DA.GetData(2, ref ghSteelCode))
                settings.mSteelDesignCode = ghSteelCode.Value;
            if (DA.GetData(3, ref ghConcCode))
                settings.mConcDesignCode = ghConcCode.Value;
            if (DA.GetData(4, ref ghLoadCode))
                settings.mLoadDesignCode = ghLoadCode.Value;
            if (DA.GetData(5, ref ghSpecBridge))
                settings.mSpecBridge = ghSpecBridge.Value;

            // The settings are wrapped in GH_ProjectSettings so that the bake component's Project
            // Settings input can unpack them through Value.
            DA.SetData(0, new GH_ProjectSettings(settings));
        }

        /// <summary>
        /// Grasshopper uses this fixed identifier to match saved instances to this class, so
        /// changing it stops existing definitions from loading this component.
        /// </summary>
        public override System.Guid ComponentGuid
        {
            get { return new Guid("{940F8133-1D92-4C3D-9081-7931AF0DB9E0}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return ZenviNia.Properties.Resources.props; }
        }
    }

    /// <summary>
    /// Turns seven integer choices (force, three lengths, stress, mass, temperature) into one Units
    /// value.
    /// </summary>
    public class fenbeViaUnits : valroLixCompProject
    {
        /// <summary>
        /// Setting Hidden to true turns off this component's viewport preview from the moment it is
        /// created.
        /// </summary>
        public fenbeViaUnits()
            : base(valroLix.mPref + "Units", "ggU", "Specify GSA Project Units. Note this will change the Units Once the Baking Process has been completed (baked in SI units) so you do not need to complete the step manually.")
        { Hidden = true; }

        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.secondary; }
        }

        /// <summary>
        /// Each integer input is tied to the names of one Units enum by setIntParameterWithEnum,
        /// and its description lists those names; every default is 0, the enum value 0.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            string[] force = Enum.GetNames(typeof(Units.Force));
            pManager.AddIntegerParameter("Force", "C", "Force Unit: " + valroLixBasic.summarizeEnum(force), GH_ParamAccess.item, 0);
            valroLixBasic.setIntParameterWithEnum(pManager[0] as Param_Integer, force);

            // All three length inputs share one names array, so they offer the same choices from
            // Units.Length.
            string[] names = Enum.GetNames(typeof(Units.Length));
            pManager.AddIntegerParameter("Length - Large", "Ll", "Length Unit - Large: " + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
            valroLixBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, names);
            pManager.AddIntegerParameter("Length - Small", "Ls", "Length Unit - Small: " + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
            valroLixBasic.setIntParameterWithEnum(pManager[2] as Param_Integer, names);
            pManager.AddIntegerParameter("Length - Section", "Lc", "Length Unit - Sections: " + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
            valroLixBasic.setIntParameterWithEnum(pManager[3] as Param_Integer, names);

            string[] stress = Enum.GetNames(typeof(Units.Stress));
            pManager.AddIntegerParameter("Stress", "S", "Stress Units: " + valroLixBasic.summarizeEnum(stress), GH_ParamAccess.item, 0);
            valroLixBasic.setIntParameterWithEnum(pManager[4] as Param_Integer, stress);

            string[] mass = Enum.GetNames(typeof(Units.Mass));
            pManager.AddIntegerParameter("Mass", "M", "Mass Unit: " + valroLixBasic.summarizeEnum(mass), GH_ParamAccess.item, 0);
            valroLixBasic.setIntParameterWithEnum(pManager[5] as Param_Integer, mass);

            string[] temp = Enum.GetNames(typeof(Units.Temperature));
            pManager.AddIntegerParameter("Temp", "T", "Temperature Unit: " + valroLixBasic.summarizeEnum(temp), GH_ParamAccess.item, 0);
            valroLixBasic.setIntParameterWithEnum(pManager[6] as Param_Integer, temp);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Unit Settings", "U", "Unit Settings for Project", GH_ParamAccess.item);
        }
        /// <summary>
        /// Reads the seven integers by input index, casts each to its enum and builds one Units
        /// value.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // These integer locals are matched to inputs by the GetData index below, not by their
            // names.
            int li = 0;
            int lii = 0;
            int iv = 0;
            int liv = 0;
            int i = 0;
            int ii = 0;
            int iii = 0;
            Units.Length ll = default(Units.Length);
            Units.Length lls = default(Units.Length);
            Units.Length llc = default(Units.Length);
            Units.Force force = default(Units.Force);
            Units.Stress stress = default(Units.Stress);
            Units.Mass mass = default(Units.Mass);
            Units.Temperature temp = default(Units.Temperature);
            // If the input gives no data, GetData returns false and i stays 0, so force becomes
            // the enum value 0.
            DA.GetData(0, ref i);
            try
            {
                // Casting an int to an enum does no range check, so a number with no named member
                // reaches Units unchanged.
                force = (Units.Force)i;
            }
            catch (Exception) { }
            // Input 1 (Length - Large) goes into lls and input 2 (Length - Small) goes into ll;
            // the constructor below takes them in the order force, lls, ll, llc.
            DA.GetData(1, ref li);
            try
            {
                lls = (Units.Length)li;
            }
            catch (Exception) { }
            DA.GetData(2, ref lii);
            try
            {
                ll = (Units.Length)lii;
            }
            catch (Exception) { }
            DA.GetData(3, ref liv);
            try
            {
                llc = (Units.Length)liv;
            }
            catch (Exception) { }
            DA.GetData(4, ref iii);
            try
            {
                stress = (Units.Stress)iii;
            }
            catch (Exception) { }
            DA.GetData(5, ref ii);
            try
            {
                mass = (Units.Mass)ii;
            }
            catch (Exception) { }
            DA.GetData(6, ref iv);
            try
            {
                temp = (Units.Temperature)iv;
            }
            catch (Exception) { }
            // Arguments go to the Units constructor in the order force, lls, ll, llc, stress,
            // mass, temperature, and the result is wrapped in GH_Units for the bake component's
            // Units input.
            DA.SetData(0, new GH_Units(new Units(force, lls, ll, llc, stress, mass, temp)));
        }

        public override System.Guid ComponentGuid
        {
            get { return new Guid("{4838A40E-B7E5-4CF1-9D41-20394C20BA5D}"); }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get { return ZenviNia.Properties.Resources.SSI_IFC_Building; }
        }
    }
}
