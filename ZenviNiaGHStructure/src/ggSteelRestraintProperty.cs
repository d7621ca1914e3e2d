/*
 * Collects GH_SteelRestraint items into a named steel restraint property that pelnoVan allocates,
 * starting from a lowest acceptable property ID, and outputs it as GH_SteelRestraintProperty. Each
 * allocated ID is stored in mExistData. ClearData releases every stored ID through pelnoVan,
 * empties the list and then calls the base, so properties are freed when the component's data is
 * cleared.
 */
using System;
using System.Collections.Generic;

using Grasshopper.Kernel;

using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.SolviFen;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// This class provides an implementation of a Grasshopper component
    /// </summary>
    public class ggSteelRestraintProperty : valroLixComp
    {
        public ggSteelRestraintProperty() : base(valroLix.mPref + "CreateSteelRestraintProperty", "ggSRP",
       "Create Steel Restraint Property", valroLix.mGHCat, valroLix.mGHSubCat + "Verify")
        {
        }
        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.secondary;
            }
        }
        public override void ClearData()
        {
            // Releases each property allocated since the last clear; clearing the list afterwards
            // stops the same ID from being released twice.
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseSteelRestraint(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // The default 1 is the lowest acceptable ID passed to allocateSteelRestraint.
            pManager.AddIntegerParameter("Property ID", "I", "Lowest Acceptable Property ID", GH_ParamAccess.item, 1);
            pManager.AddTextParameter(name: "Name", nickname: "N", "Name", GH_ParamAccess.item);
            // SolveInstance reads these items as GH_SteelRestraint, the wrapper produced by the
            // restraint component.
            pManager.AddGenericParameter("Restraints", "R", "List of Steel Restraints", GH_ParamAccess.list);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("SteelRestraintProperty", "R", "Steel Restraint Property", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int dex = 0;
            if (DA.GetData(0, ref dex))
            {
                string name = "";
                List<GH_SteelRestraint> restraints = new List<GH_SteelRestraint>();
                // Name and the restraint list must both be read; otherwise nothing is allocated.
                if (DA.GetData(1, ref name) && DA.GetDataList(2, restraints))
                {
                    // Each wrapper is unwrapped with Value, so the property receives plain
                    // restraint objects in input order.
                    SteelRestraint raint = pelnoVan.allocateSteelRestraint(dex, name, restraints.ConvertAll(x => x.Value));
                    // One ID is added per solve iteration, to be released in ClearData.
                    mExistData.Add(raint.ID);
                    DA.SetData(0, new GH_SteelRestraintProperty(raint));
                }
            }
        }
        /// <summary>
        /// Provides the unique component identifier
        /// </summary>
        public override Guid ComponentGuid
        {
            get
            {
                return new Guid("{723F3867-61E0-41CC-939A-DFC18BE95227}");
            }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.props;
            }
        }
    }
}
