/*
 * Builds a single SteelRestraint.Restraint from a node flag, a position text, a load height and a
 * description, and outputs it as GH_SteelRestraint so that the restraint property component can
 * collect it into a list. Inputs are read by name rather than by index. Each input must succeed
 * before the next one is read, so any missing value leaves the output empty. Only the height is
 * converted, using SolviFen.mScaleFromCAD. Nothing is allocated through pelnoVan and no IDs are
 * kept.
 */
using System;

using Grasshopper.Kernel;

using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.SolviFen;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// This class provides an implementation of a Grasshopper component
    /// </summary>
    public class ggSteelRestraint : valroLixComp
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ggSteelRestraint() : base(valroLix.mPref + "CreateSteelRestraint", "ggSR",
       "Create Steel Restraint", valroLix.mGHCat,valroLix.mGHSubCat + "Verify")
        {
        }
        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.secondary;
            }
        }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // Node falls back to true when it is left unwired.
            pManager.AddBooleanParameter("Node", "N", "Restraint at Node",  GH_ParamAccess.item, true);
            pManager.AddTextParameter("Position", "P", "Position index along member", GH_ParamAccess.item);
            // The sign of the height carries meaning and survives scaling: -0.2 with a scale of
            // 1000 becomes -200.
            pManager.AddNumberParameter(name: "Height", nickname: "H", "Load height +ve destabilizing load, -ve stabilizing", GH_ParamAccess.item);
            pManager.AddTextParameter(name: "Description", nickname: "D", "Restraint Description (e.g. F12L MINV)", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("SteelRestraint", "R", "Steel Restraint", GH_ParamAccess.item);
        }
        /// <summary>
        /// Actual routine called to allocate element
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool isNode = true;
            // Inputs are read by name, so the names here must match those registered above.
            if (DA.GetData("Node", ref isNode))
            {
                string position = "";
                // The position stays text and is not parsed to a number here.
                if (DA.GetData("Position", ref position))
                {
                    double height = 0;
                    // Height has no default, so it must be wired for a restraint to be produced.
                    if (DA.GetData("Height", ref height))
                    {
                        string description = "";
                        if (DA.GetData("Description", ref description))
                        {
                            // Only the height is scaled; the node flag, position and description
                            // pass through unchanged.
                            DA.SetData(0, new GH_SteelRestraint(new SteelRestraint.Restraint(isNode, position, height * SolviFen.SolviFen.mScaleFromCAD, description)));
                        }
                    }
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
                return new Guid("{E04B1CED-C10D-4AA1-AB0E-C6EA305F929D}");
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
