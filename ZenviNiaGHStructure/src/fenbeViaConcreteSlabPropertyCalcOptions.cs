/*
 * Builds one set of concrete slab property calculation options from fourteen inputs and outputs it
 * wrapped as GH_ConcreteSlabPropCalcOpts for use by other components. RegisterInputParams fixes
 * the order of the inputs, and SolveInstance reads them back by position. Each GetData index
 * therefore has to match that order, and inserting or moving an input shifts every later read.
 * Every input has a default value, so each option field receives either the wired value or that
 * default.
 */
using System;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
    public class fenbeViaConcreteSlabPropertyCalcOptions : valroLixCompStructureDesign
    {
        public fenbeViaConcreteSlabPropertyCalcOptions() : base(valroLix.mPref + "ConcreteSlabPropertyCalcOptions", "ggCSPO", "Concrete Slab Property Calculation Options") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.tertiary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // The integer chosen on input 0 is later cast straight to the enum, so it selects a
            // member by underlying value; the default 0 picks whichever member has value 0.
            string[] sa = System.Enum.GetNames(typeof(ZenviNia.Structure.GSA.GSAConcreteSlabProp.SOLUTIONMETHOD));
            pManager.AddIntegerParameter("Solution Method", "M", "Solution Method " + valroLixBasic.summarizeEnum(sa), GH_ParamAccess.item, 0);
            // Index 0 is the Solution Method input because it is the first one registered above.
            valroLixBasic.setIntParameterWithEnum(pManager[0] as Param_Integer, sa);
            // The number is copied unchanged into mBarAreaToForceRigorous with no scaling here, so
            // the default 0.04 arrives as 0.04.
            pManager.AddNumberParameter("Enforce Rig Cutoff %", "R", "Enforce rigourous method when bar area exceeds this percentage", GH_ParamAccess.item, 0.04);
            // Each Override flag is followed by the numeric input it governs; this component
            // stores both exactly as given and never clears the user value when the flag is false.
            pManager.AddBooleanParameter("Override Min Ecc", "Oe", "Override Code Minimum Eccentricity", GH_ParamAccess.item, false);
            pManager.AddNumberParameter("User Min Ecc", "Ue", "User defined Min eccentricity. Only taken into account if Override Code value is set to true", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Additional Ecc", "Ae", "Additional eccentricity.", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Two Way Modifier", "S", "Two-Way spanning modifier. 0 for one-way spanning. 0.5 to 1 for two-way spanning", GH_ParamAccess.item, 0);
            pManager.AddBooleanParameter("Override (x/d)max", "O", "Override Code(x/d)max", GH_ParamAccess.item, false);
            pManager.AddNumberParameter("User (x/d)max", "U", "User defined (x/d)max. Only taken into account if Override Code value is set to true", GH_ParamAccess.item, 0);
            pManager.AddBooleanParameter("Override Strain Lim", "O", "Override Code design strain limit", GH_ParamAccess.item, false);
            pManager.AddNumberParameter("User Strain Lim", "U", "User defined design strain limit. Only taken into account if Override Code value is set to true", GH_ParamAccess.item, 0);
            pManager.AddBooleanParameter("Override Crack Rot Lim", "O", "Override Code design strain limit", GH_ParamAccess.item, false);
            pManager.AddNumberParameter("User Crack Rot Lim", "U", "User defined design crack rotation limit. Only taken into account if Override Code value is set to true", GH_ParamAccess.item, 0);
            // Both strength reduction factors default to 0, and 0 is stored when nothing is wired.
            pManager.AddNumberParameter("Axial Str Red Factor", "SF", "Strength reduction factor for axial compression (ASSHTO, ACI & Australia codes)", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Comb Str Red Factor", "CF", "Strength reduction factor for axial tension and bending (ASSHTO, ACI & Australia codes)", GH_ParamAccess.item, 0);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Slab Prop Atts", "A", "Attributes of Concrete Slab Design Property", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // A fresh options object is created on every solve, so no values carry over from an
            // earlier solution.
            ZenviNia.Structure.GSA.GSAConcreteSlabProp.CalculationOptions ccopts = new ZenviNia.Structure.GSA.GSAConcreteSlabProp.CalculationOptions();
            int m = 0;
            // If the input cannot be read, m stays 0 and the first-valued enum member is used.
            DA.GetData(0, ref m);
            try { ccopts.mSolutionMethod = (ZenviNia.Structure.GSA.GSAConcreteSlabProp.SOLUTIONMETHOD)m; } 
            catch (Exception) { }
            // GetData writes directly into the field by reference; when a read fails, the field
            // keeps the value the CalculationOptions constructor gave it.
            DA.GetData(1, ref ccopts.mBarAreaToForceRigorous);
            DA.GetData(2, ref ccopts.mOverrideCodeMinEccentricity);
            DA.GetData(3, ref ccopts.mMinimumEccentricity);
            DA.GetData(4, ref ccopts.mAdditionalEcentricity);
            DA.GetData(5, ref ccopts.mTwoWaySpanningModifier);
            DA.GetData(6, ref ccopts.mOverrideXonDmax);
            DA.GetData(7, ref ccopts.mXonDmaxOverride);
            DA.GetData(8, ref ccopts.mOverrideStrainLimit);
            DA.GetData(9, ref ccopts.mDesignStrainLimitOverride);
            DA.GetData(10, ref ccopts.mOverrideCrackRotationLimit);
            DA.GetData(11, ref ccopts.mCrackRotationOverride);
            DA.GetData(12, ref ccopts.mPhiC);
            DA.GetData(13, ref ccopts.mPhiT);

            // Only the wrapped options object is output; nothing is kept on the component.
            DA.SetData(0, new GH_ConcreteSlabPropCalcOpts(ccopts));
        }
        /// <summary>
        /// Adds nothing to the base serialization.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }

        public override Guid ComponentGuid { get { return new Guid("{8F2A3310-A08A-43A9-86C9-97FE02E3E44E}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mAddFE; } }
    }
}
