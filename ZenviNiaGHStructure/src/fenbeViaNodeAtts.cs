/*
 * Gathers optional node settings into a StructNodeAttributes and outputs them as GH_NodeAtts only
 * when something meaningful was set. The setAtts flag is raised by restraint, spring or support,
 * mass, restraint axis or colour. Element size and detection tolerance are always written but do
 * not raise the flag. A lowest ID other than 1 also causes output. Inputs are read by position, so
 * their registration order must match the GetData indices.
 */
using System;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{

    public class fenbeViaNodeAtts : valroLixCompStructureAttributes
    {
        public fenbeViaNodeAtts() : base(valroLix.mPref + valroLix.mLabelNode + "Atts", "ggNA", "Create Structural " + valroLix.mLabelNode + " Attributes") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.tertiary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Because of this persistent default, input 0 has data even when nothing is wired, and
            // reading it sets setAtts.
            ggParamNodeRestraint nr = new ggParamNodeRestraint();
            nr.SetPersistentData(new GH_NodeRestraint());
            pManager.AddParameter(nr, "Restraint", "R", "Restraint", GH_ParamAccess.item);
            pManager.AddGenericParameter("Spring Prop", "S", "Spring Property or Support", GH_ParamAccess.item);
            pManager.AddGenericParameter("Mass Prop", "M", "Mass Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Restraint Axis", "A", "Id number of Restraint Axis (Global = 0)", GH_ParamAccess.item);
            pManager.AddNumberParameter("Local Element Size", "S", "Local Element Size", GH_ParamAccess.item, 0.00);
            pManager.AddColourParameter("Colour", "C", "Colour of Node", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Low ID", "ID", "Lowest Acceptable ID for Node", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Detect Tol", "T", "Tolerance for detection of existing nodes, zero denotes use plugin setting from Rhino document, negative to force Creation", GH_ParamAccess.item, 0);
            // Inputs 0 to 6 are optional; Detect Tol is not marked optional but has a default of
            // 0.
            pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional =
                pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(valroLix.mLabelNode + " Atts", "A", "Attributes of " + valroLix.mLabelNode, GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            StructNodeAttributes structuralNodeAtts = new StructNodeAttributes();
            bool setAtts = false;
            GH_NodeRestraint r = null;
            if (DA.GetData(0, ref r))
            {
                setAtts = true;
                structuralNodeAtts.Restraint = r.Value;
            }
            IGH_Goo prop = null;
            if (DA.GetData(1, ref prop))
            {
                // A node support takes precedence over a spring property; any other type on this
                // input is ignored without raising setAtts.
                GH_NodeSupport suppt = prop as GH_NodeSupport;
                if (suppt != null)
                {
                    setAtts = true;
                    structuralNodeAtts.mSpringStiff = suppt.Value;
                }
                else
                {
                    GH_StructPropSpring gass = prop as GH_StructPropSpring;
                    if (gass != null)
                    {
                        setAtts = true;
                        structuralNodeAtts.mPointSpringProp = gass.Value.ID;
                    }
                }
            }
            GH_StructPropMass gasm = null;
            if (DA.GetData(2, ref gasm))
            {
                structuralNodeAtts.mMassProperty = gasm.Value.ID;
                setAtts = true;
            }
            IGH_Goo restraintAxis = null;
            if (DA.GetData(3, ref restraintAxis))
            {
                // The axis can be given as a plain integer ID or as a GH_StructAxis, whose ID is
                // used; other types are ignored.
                if (restraintAxis is GH_Integer)
                {
                    structuralNodeAtts.ConstraintAxis = ((GH_Integer)restraintAxis).Value;
                    setAtts = true;
                }
                else if (restraintAxis is GH_StructAxis)
                {
                    structuralNodeAtts.ConstraintAxis = ((GH_StructAxis)restraintAxis).Value.ID;
                    setAtts = true;
                }
            }
            // Element size is multiplied by the CAD scale: an input of 2 with a scale of 1000
            // gives 2000, and the default 0 stays 0.
            double scale = ZenviNia.SolviFen.SolviFen.mScaleFromCAD;
            double elementSize = 0;
            DA.GetData(4, ref elementSize);
            structuralNodeAtts.LocalElementSize = elementSize * scale;
            GH_Colour c = null;
            if (DA.GetData(5, ref c))
            {
                System.Drawing.Color ic = c.Value;
                // FromArgb with only R, G and B gives an opaque colour, so any transparency on the
                // input is dropped.
                structuralNodeAtts.Color = System.Drawing.Color.FromArgb(ic.R, ic.G, ic.B);
                setAtts = true;
            }
            int lowestId = 1;
            DA.GetData(6, ref lowestId);
            structuralNodeAtts.mLowID = lowestId;
            double detectTol = 0;
            DA.GetData(7, ref detectTol);
            structuralNodeAtts.mDetectionTol = detectTol;
            // For example, wiring only Low ID = 5 still produces output, while element size or
            // tolerance alone with Low ID 1 produces none.
            if (setAtts || structuralNodeAtts.mLowID != 1)
                DA.SetData(0, new GH_NodeAtts(structuralNodeAtts));
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            
            // Adds nothing to the base serialization.
            return base.Write(writer);
        }

        public override Guid ComponentGuid { get { return new Guid("ad1f2524-9ac9-434b-9574-3336100beac9"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mNodeAtt; } }
    }
}
