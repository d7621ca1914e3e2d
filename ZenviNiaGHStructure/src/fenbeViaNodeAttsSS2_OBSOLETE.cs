/*
 * Builds node attributes from optional inputs: restraint, spring support or spring property,
 * restraint axis, colour, lowest acceptable ID and a detection tolerance. The set flag records
 * whether any recognised input was applied. Output is produced only when set is true or the low ID
 * differs from 1. The tolerance is always stored, but on its own it never causes output. Hidden
 * exposure keeps the component off the toolbar.
 */
using ZenviNia.Structure;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using System;
using System.Drawing;
using System.Windows.Forms;
using GH_IO.Serialization;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Component to define attributes of a GSA ==Node
    /// </summary>
    public class fenbeViaNodeAttsSS2_OBSOLETE : valroLixCompStructureAttributes
    {
        public fenbeViaNodeAttsSS2_OBSOLETE()
          : base(valroLix.mPref + valroLix.mLabelNode + "Atts", "ggNA", "Create Structural " + valroLix.mLabelNode + " Attributes")
        {
        }
        public override GH_Exposure Exposure => GH_Exposure.hidden;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // The restraint parameter is seeded with a default GH_NodeRestraint as persistent
            // data, so input 0 can return a value even with nothing connected.
            ggParamNodeRestraint pRes = new ggParamNodeRestraint();
            pRes.SetPersistentData(new GH_NodeRestraint());
            pManager.AddParameter(pRes, "Restraint", "R", "Restraint", GH_ParamAccess.item);
            pManager.AddGenericParameter("Spring Prop", "S", "Spring Property or Support", GH_ParamAccess.item);
            pManager.AddGenericParameter("Restraint Axis", "A", "Id number of Restraint Axis (Global = 0)", GH_ParamAccess.item);

            pManager.AddColourParameter("Colour", "C", "Colour of Node", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Low ID", "ID", "Lowest Acceptable ID for Node", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Detect Tol", "T", "Tolerance for detection of existing nodes, zero denotes use plugin setting from Rhino document, negative to force Creation", GH_ParamAccess.item, 0);

            pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(valroLix.mLabelNode + " Atts", "A", "Attributes of " + valroLix.mLabelNode, GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            StructNodeAttributes Atts = new StructNodeAttributes();
            bool set = false;

            GH_NodeRestraint rest = null;
            if (DA.GetData(0, ref rest))
            {
                set = true;
                Atts.Restraint = rest.Value;
            }
            IGH_Goo stiff = null;
            if (DA.GetData(1, ref stiff))
            {
                // A GH_NodeSupport supplies spring stiffness, and a GH_StructPropSpring supplies
                // only its property ID. Any other type is ignored with no message and leaves set
                // unchanged.
                if (stiff is GH_NodeSupport)
                {
                    set = true;
                    Atts.mSpringStiff = (stiff as GH_NodeSupport).Value;
                }
                else if (stiff is GH_StructPropSpring)
                {
                    set = true;
                    Atts.mPointSpringProp = (stiff as GH_StructPropSpring).Value.ID;
                }
            }
            IGH_Goo constraintAxis = null;
            if (DA.GetData(2, ref constraintAxis))
            {
                // The axis is accepted as a raw integer or as a GH_StructAxis, which gives its ID.
                // Other types are silently ignored.
                if (constraintAxis is GH_Integer)
                {
                    Atts.ConstraintAxis = (constraintAxis as GH_Integer).Value;
                    set = true;
                }
                else if (constraintAxis is GH_StructAxis)
                {
                    Atts.ConstraintAxis = (constraintAxis as GH_StructAxis).Value.ID;
                    set = true;
                }
            }
            GH_Colour col = null;
             if (DA.GetData(3, ref col))
            {
                 Color c = col.Value;
                // The colour is rebuilt from RGB only, so any alpha in the input is dropped and
                // the stored colour is fully opaque.
                Atts.Color = System.Drawing.Color.FromArgb(c.R, c.G, c.B);
                set = true;
            }
            int low = 1;
            DA.GetData(4, ref low);
            Atts.mLowID = low;
            double tol = 0;
            // If the tolerance input is empty, tol keeps 0.
            DA.GetData(5, ref tol);
            Atts.mDetectionTol = tol;

            // For example, if only Low ID = 5 is supplied, set stays false, but 5 differs from 1,
            // so attributes are still output.
            if (set || Atts.mLowID != 1)
                DA.SetData(0, new GH_NodeAtts(Atts));
        }

        /// <summary>
        /// This adds nothing to the base serialization.
        /// </summary>
        public override bool Write(GH_IWriter writer)
        {
            return base.Write(writer);
        }

        #region Properties
        /// <summary>
        /// Saved definitions refer to this GUID, so it must not change.
        /// </summary>
        public override Guid ComponentGuid
        { get { return new Guid("{BF607217-734C-47F4-8049-754F17A1E2CC}"); } }
        protected override System.Drawing.Bitmap Icon
        { get { return valroLix.mNodeAtt; } }

        #endregion Properties
    }

}
