/*
 * Two components handle a loading code name. fenbeViaSpecLoadCode wraps the text in a GsaCodeLoad
 * and outputs it as GH_DesignCodeLoad so it can be wired into a bake component's project settings;
 * it allocates nothing and keeps no state. fenbeViaSpecLoadCodeSS_OBSOLETE has no outputs and
 * writes the code through pelnoVan.setLoadDesignCode on each solve. Its ClearData sets that code
 * back to an empty string, and it is hidden from the toolbar.
 */
using System;
using Grasshopper.Kernel;

using ZenviNia.Structure;
using ZenviNia.Structure.GSA;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// This component is stateless: each solve builds a new code object from the current text.
    /// </summary>
    public class fenbeViaSpecLoadCode : valroLixComp
    {
        public fenbeViaSpecLoadCode() : base(valroLix.mPref + "CodeLoading", "ggLoad", "Specify Load Member Code Checking. Wire into the Bake Components Project Settings to Set", valroLix.mGHCat, valroLix.mGHSubCat + "Verify")
        {
        }
        public override GH_Exposure Exposure
        {
            get
            {
                // primary puts this component in the first toolbar section of its subcategory.
                return GH_Exposure.primary;
            }
        }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // The text is expected to match a code name defined in GSA; nothing here checks it.
            pManager.AddTextParameter("Code", "C", "String of Code Name as Defined in GSA. Wire into the Bake Components Project Settings to Set", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Code", "C", "Code to Wire into Project Settings of Bake component", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string code = "";
            // The result of GetData is ignored, so an unwired input yields a GsaCodeLoad built
            // from the empty string.
            DA.GetData("Code", ref code);
            // The wrapper is built first and then set, and the code text reaches GsaCodeLoad
            // unchanged.
            GH_DesignCodeLoad gdl = new GH_DesignCodeLoad(new GsaCodeLoad(code));
            DA.SetData(0, gdl);
        }
        /// <summary>
        /// Provides the unique component identifier
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{278F672C-4FF4-45DE-9520-AB16D935C9E4}"); }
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
    /// Writes the loading code through pelnoVan instead of outputting a value.
    /// </summary>
    public class fenbeViaSpecLoadCodeSS_OBSOLETE : valroLixComp
    {
        public fenbeViaSpecLoadCodeSS_OBSOLETE() : base(valroLix.mPref + "SpecifyLoad", "ggLoad",
               "Specify Load Member Code Checking", valroLix.mGHCat,valroLix.mGHSubCat + "Verify")
        {
        }
        public override GH_Exposure Exposure
        {
            get
            {
                // hidden removes this component from the toolbar while still letting existing
                // definitions load it.
                return GH_Exposure.hidden;
            }
        }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Code", "C", "Code", GH_ParamAccess.item);
        }
        /// <summary>
        /// No outputs are registered; the only effect of this component is the call to
        /// setLoadDesignCode.
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager) { }
        public override void ClearData()
        {
            // Setting an empty code undoes what SolveInstance set, so clearing the component
            // leaves no loading code in place.
            pelnoVan.setLoadDesignCode("");
            base.ClearData();
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string code = "";
            // Ignoring the result means a missing input sets the empty string, the same state
            // ClearData leaves.
            DA.GetData("Code", ref code);
            pelnoVan.setLoadDesignCode(code);
        }
        /// <summary>
        /// Provides the unique component identifier
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{CCBEA015-E103-4DF1-B679-09865567F0B5}"); }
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
