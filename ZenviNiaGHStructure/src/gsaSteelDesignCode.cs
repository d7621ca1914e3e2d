/*
 * fenbeViaSpecSteelCode builds a GsaCodeSteel from a code name plus nine settings for secondary
 * member restraint and angles, and outputs it as GH_DesignCodeSteel for a bake component's project
 * settings. It allocates nothing: it creates the code object first, then copies each input into
 * one public field of that object, in input order. fenbeViaSpecSteelCodeSS_OBSOLETE takes only the
 * name and sets it through pelnoVan.setSteelDesignCode, clearing it to an empty string in
 * ClearData. It has no outputs and is hidden from the toolbar.
 */
using System;
using Grasshopper.Kernel;

using ZenviNia.Structure;
using ZenviNia.Structure.GSA;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// This component is stateless; every solve builds a fresh GsaCodeSteel.
    /// </summary>
    public class fenbeViaSpecSteelCode : valroLixComp
    {
        public fenbeViaSpecSteelCode() : base(valroLix.mPref + "CodeSteelDesign", "ggSteel",
           "Specify Steel Member Code Checking. Wire into the Bake Components Project Settings to Set", valroLix.mGHCat, valroLix.mGHSubCat + "Verify")
        {
        }
        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.primary;
            }
        }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Code", "C", "String of Code Name as Defined in GSA. Wire into the Bake Components Project Settings to Set", GH_ParamAccess.item);
            // Every input after Code has a registered default, so only Code needs to be wired.
            pManager.AddBooleanParameter("Rest Axial Buckling Maj", "Bmaj", "", GH_ParamAccess.item, true);
            pManager.AddNumberParameter("Angle Maj Secondary", "Amaj", "", GH_ParamAccess.item, 15.0);
            pManager.AddBooleanParameter("Rest Axial Buckling Min", "Bmin", "", GH_ParamAccess.item, true);
            pManager.AddNumberParameter("Angle Min Secondary", "Amin", "", GH_ParamAccess.item, 15.0);
            pManager.AddBooleanParameter("Lat Rest Top", "LT", "", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Lat Rest Btm", "LB", "", GH_ParamAccess.item, true);
            // Index 7 feeds mMaxAngleAxisSecondaryLateral, the lateral angle, not either buckling
            // angle.
            pManager.AddNumberParameter("Angle minor and sec", "Amin", "", GH_ParamAccess.item, 15.0);
            // The two lateral-torsional flags default to false, unlike the four restraint flags
            // above them, which default to true.
            pManager.AddBooleanParameter("Rest LatTorsion Top", "LtT", "", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Rest LatTorsion Bot", "LtB", "", GH_ParamAccess.item, false);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Code", "C", "Code to Wire into Project Settings of Bake component", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string code = "";
            // These starting values are used only when an input yields no value; unwired inputs
            // return their registered defaults, such as 15.0 for the angles.
            double dblmaj = 0, dblmin = 0, dblLat = 0;
            bool majBucklingResAt2ndary = true;
            bool minBucklingResAt2ndary = true;
            bool topFlgResAt2ndary = true;
            bool btmFlgResAt2ndary = true;
            bool latrestopFlgAt2ndary = false;
            bool latrestbtmFlgAt2ndary = false;
            // The result is ignored, so an empty input still produces a GsaCodeSteel built from
            // the empty string.
            DA.GetData(0, ref code);
            // The object must exist before the steps below, since each step writes one of its
            // fields.
            GsaCodeSteel gs = new GsaCodeSteel(code);

            DA.GetData(1, ref majBucklingResAt2ndary);
            // Each field is assigned whether or not GetData succeeded, so a failed read stores the
            // local's starting value.
            gs.mSecRestrainAxialBucklingMajor = majBucklingResAt2ndary;
            DA.GetData(2, ref dblmaj);
            // With defaults this gets 15.0; if input 2 yields nothing, it gets 0 from the local's
            // starting value.
            gs.mMaxAngleMajorAxisSecondaryBuckling = dblmaj;

            DA.GetData(3, ref minBucklingResAt2ndary);
            gs.mSecRestrainAxialBucklingMinor = minBucklingResAt2ndary;
            DA.GetData(4, ref dblmin);
            gs.mMaxAngleMinorAxisSecondaryBuckling = dblmin;

            DA.GetData(5, ref topFlgResAt2ndary);
            // Input 5 controls the top flange lateral restraint flag only; the bottom flange flag
            // is read separately from input 6.
            gs.mSecProvidesLatRestraintTopFlange = topFlgResAt2ndary;

            DA.GetData(6, ref btmFlgResAt2ndary);
            gs.mSecProvidesLatRestraintBotFlange = btmFlgResAt2ndary;

            // The lateral angle follows the same rule: 15.0 by default, 0 if no value arrives.
            DA.GetData(7, ref dblLat);
            gs.mMaxAngleAxisSecondaryLateral = dblLat;

            DA.GetData(8, ref latrestopFlgAt2ndary);
            // Inputs 8 and 9 set the lateral-torsional flags, whose defaults are false.
            gs.mRestrainLatTorsionTopFlange = latrestopFlgAt2ndary;

            DA.GetData(9, ref latrestbtmFlgAt2ndary);
            gs.mRestrainLatTorsionBtmFlange = latrestbtmFlgAt2ndary;

            // Output happens only after all ten inputs have been copied into gs.
            DA.SetData(0, new GH_DesignCodeSteel(gs));
        }
        /// <summary>
        /// Provides the unique component identifier
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{9FFBBFDD-011D-474A-BE31-3AA276B7DAC0}"); }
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
    /// Writes the steel code through pelnoVan instead of producing an output.
    /// </summary>
    public class fenbeViaSpecSteelCodeSS_OBSOLETE : valroLixComp
    {
        public fenbeViaSpecSteelCodeSS_OBSOLETE() : base(valroLix.mPref + "SpecifySteel", "ggSteel",
           "Specify Steel Member Code Checking", valroLix.mGHCat, valroLix.mGHSubCat + "Verify")
        {
        }
        public override GH_Exposure Exposure
        {
            get
            {
                // hidden keeps this component off the toolbar while definitions that contain it
                // still load.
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
            // Clearing sets the steel code back to empty, undoing the value set in SolveInstance.
            pelnoVan.setSteelDesignCode("");
            base.ClearData();
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string code = "";
            // The result of GetData is ignored, so a missing input sets the empty string, the same
            // state ClearData leaves.
            DA.GetData("Code", ref code);
            pelnoVan.setSteelDesignCode(code);
        }
        /// <summary>
        /// Provides the unique component identifier
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{CDDA5546-05B2-4F28-996D-2CE3DA1997EE}"); }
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
