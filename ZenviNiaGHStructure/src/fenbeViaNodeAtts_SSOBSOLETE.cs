/*
 * Builds node attributes from optional name, restraint, spring support, colour, restraint axis and
 * lowest ID inputs. The set flag tracks whether any of these was applied. Output appears only when
 * set is true or the low ID is not 1. Name and Restraint both carry default persistent data, so
 * their branches can succeed with nothing connected. Hidden exposure keeps the component off the
 * toolbar.
 */
using System;
using System.Windows.Forms;

using System.Drawing;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using GH_IO.Serialization;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Component to define attributes of a GSA ==Node
    /// </summary>
    public class fenbeViaNodeAtts_SSOBSOLETE : valroLixCompStructureAttributes
    {
        public fenbeViaNodeAtts_SSOBSOLETE()
          : base(valroLix.mPref + valroLix.mLabelNode + "Atts", "ggNA", "Create Structural " + valroLix.mLabelNode + " Attributes")
        {
        }
        public override GH_Exposure Exposure => GH_Exposure.hidden;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name of Node", GH_ParamAccess.item, "");
            ggParamNodeRestraint pRes = new ggParamNodeRestraint();
            pRes.SetPersistentData(new GH_NodeRestraint());
            pManager.AddParameter(pRes, "Restraint", "R", "Restraint", GH_ParamAccess.item);
            pManager.AddGenericParameter("Support", "S", "Spring Support", GH_ParamAccess.item);
            pManager.AddColourParameter("Colour", "C", "Colour of Node", GH_ParamAccess.item);
            pManager.AddGenericParameter("Restraint Axis", "A", "Id number of Restraint Axis (Global = 0)", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Low Node ID", "NID", "Lowest Acceptable identifaction for Node", GH_ParamAccess.item, 1);

            // All six inputs are optional, so SolveInstance has to cope with each GetData failing.
            pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(valroLix.mLabelNode + " Atts", "A", "Attributes of " + valroLix.mLabelNode, GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_String name = new GH_String("");
            StructNodeAttributes Atts = new StructNodeAttributes();
            bool set = false;
            if (DA.GetData(0, ref name))
            {
                set = true;
                Atts.Name = name.Value;
            }
            GH_NodeRestraint rest = null;
            if (DA.GetData(1, ref rest))
            {
                set = true;
                Atts.Restraint = rest.Value;
            }
            GH_NodeSupport spring = null;
            // Unlike the other node attributes component, this input must be a GH_NodeSupport, and
            // it writes SupportStiffness.
            if (DA.GetData(2, ref spring))
            {
                set = true;
                Atts.SupportStiffness = spring.Value;
            }
            GH_Colour col = null;
            if (DA.GetData(3, ref col))
            {
                System.Drawing.Color c = col.Value;
                // Only RGB is copied, so the stored colour is always opaque.
                Atts.Color = System.Drawing.Color.FromArgb(c.R, c.G, c.B);
                set = true;
            }
            IGH_Goo constraintAxis = null;
            if (DA.GetData(4, ref constraintAxis))
            {
                // A raw integer or a GH_StructAxis ID is accepted. Anything else is ignored and
                // does not count toward set.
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
            // If input 5 is empty, id keeps its starting value of 1.
            GH_Integer id = new GH_Integer(1);
            DA.GetData(5, ref id);
            Atts.mLowID = id.Value;

            // A low ID other than 1 alone is enough to produce output. For example, a low ID of 3
            // with no other inputs still outputs attributes.
            if (set || Atts.mLowID != 1)
                DA.SetData(0, new GH_NodeAtts(Atts));
        }

        public override bool Write(GH_IWriter writer)
        {
            return base.Write(writer);
        }

        #region Properties
        /// <summary>
        /// This GUID differs from the other node attributes component, so saved files can tell the
        /// two apart.
        /// </summary>
        public override Guid ComponentGuid
        { get { return new Guid("{cce6c71e-f31d-444e-88af-f711ec46122c}"); } }
        protected override System.Drawing.Bitmap Icon
        { get { return valroLix.mNodeAtt; } }

        #endregion Properties

    }
}
