/*
 * Two components handle a concrete design code name. fenbeViaSpecConcCode wraps the text in a
 * GsaCodeConcrete and outputs it as GH_DesignCodeConcrete, to be wired into a bake component's
 * project settings; it keeps no state. fenbeViaSpecConcCodeSS_OBSOLETE has no outputs. Instead it
 * sets the code through pelnoVan.setConcreteDesignCode on each solve and resets it to an empty
 * string in ClearData. It is hidden from the toolbar.
 */
using System;
using Grasshopper.Kernel;

using ZenviNia.Structure;
using ZenviNia.Structure.GSA;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// This component allocates nothing, so it needs no ClearData override and no ID list.
    /// </summary>
    public class fenbeViaSpecConcCode : valroLixComp
    {
        public fenbeViaSpecConcCode() : base(valroLix.mPref + "CodeConcreteDesign", "ggConcrete",
               "Specify Concrete Member Code Checking. Wire into the Bake Components Project Settings to Set", valroLix.mGHCat, valroLix.mGHSubCat + "Verify")
        {
        }
        public override GH_Exposure Exposure
        {
            get
            {
                // primary places this component in the first toolbar section, ahead of the
                // secondary components in the Verify subcategory.
                return GH_Exposure.primary;
            }
        }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Code", "C", "Code", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Code", "C", "Code to Wire into Project Settings of Bake component", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string code = "";
            // The result of GetData is ignored, so an unwired input still produces a code object
            // built from the empty string.
            DA.GetData("Code", ref code);
            // The text reaches GsaCodeConcrete unchanged; the code name is not checked here.
            DA.SetData(0, new GH_DesignCodeConcrete(new GsaCodeConcrete(code)));
        }
        /// <summary>
        /// Provides the unique component identifier
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{A063759F-45CE-480F-B6B8-1128E382F90D}"); }
        }

        /// <summary>
        /// Provides an Icon for every component that will be visible in the User Interface.
        /// Icons need to be 24x24 pixels.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return valroLix.mNodeRestraint;
            }
        }
    }
    /// <summary>
    /// Sets the concrete code through pelnoVan as a side effect rather than producing an output.
    /// </summary>
    public class fenbeViaSpecConcCodeSS_OBSOLETE : valroLixComp
    {
        public fenbeViaSpecConcCodeSS_OBSOLETE() : base(valroLix.mPref + "SpecifyConcrete", "ggConcrete",
               "Specify Concrete Member Code Checking", valroLix.mGHCat,valroLix.mGHSubCat + "Verify")
        {
        }
        public override GH_Exposure Exposure
        {
            get
            {
                // hidden keeps this component off the toolbar, though it can still be loaded in
                // definitions that already contain it.
                return GH_Exposure.hidden;
            }
        }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Code", "C", "Code", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager) { }
        public override void ClearData()
        {
            // Resets the code to empty so that it does not remain set after this component's data
            // is cleared.
            pelnoVan.setConcreteDesignCode("");
            base.ClearData();
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string code = "";
            // The result of GetData is ignored: with no input, the empty string is set, which is
            // the same state ClearData leaves.
            DA.GetData("Code", ref code);
            pelnoVan.setConcreteDesignCode(code);
        }
        /// <summary>
        /// Provides the unique component identifier
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{C5F18517-CFDE-48F3-B3D6-8778F1FE6DF8}"); }
        }

        /// <summary>
        /// Provides an Icon for every component that will be visible in the User Interface.
        /// Icons need to be 24x24 pixels.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return valroLix.mNodeRestraint;
            }
        }
    }

}
