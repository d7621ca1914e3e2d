/*
 * Hidden older version of the node attributes component without a mass property input. It follows
 * the same steps as the current one, with the later inputs at shifted positions: axis 2, element
 * size 3, colour 4, lowest ID 5, tolerance 6. Output appears only when restraint, spring or
 * support, axis or colour was set, or when the lowest ID is not 1.
 */
using System;
using System.Drawing;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{

    public class fenbeViaNodeAttsSS3_OBSOLETE : valroLixCompStructureAttributes
    {
        public fenbeViaNodeAttsSS3_OBSOLETE() : base(valroLix.mPref + valroLix.mLabelNode + "Atts", "ggNA", "Create Structural " + valroLix.mLabelNode + " Attributes") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            ggParamNodeRestraint nr = new ggParamNodeRestraint();
            // The restraint input starts with persistent data, so reading input 0 normally
            // succeeds and raises setAtts.
            nr.SetPersistentData(new GH_NodeRestraint());
            pManager.AddParameter(nr, "Restraint", "R", "Restraint", GH_ParamAccess.item);
            pManager.AddGenericParameter("Spring Prop", "S", "Spring Property or Support", GH_ParamAccess.item);
            pManager.AddGenericParameter("Restraint Axis", "A", "Id number of Restraint Axis (Global = 0)", GH_ParamAccess.item);
            pManager.AddNumberParameter("Local Element Size", "S", "Local Element Size", GH_ParamAccess.item, 0.00);
            pManager.AddColourParameter("Colour", "C", "Colour of Node", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Low ID", "ID", "Lowest Acceptable ID for Node", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Detect Tol", "T", "Tolerance for detection of existing nodes, zero denotes use plugin setting from Rhino document, negative to force Creation", GH_ParamAccess.item, 0);
            // Indices 0, 1, 2, 4 and 5 are marked optional; element size and tolerance rely on
            // their defaults instead.
            pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = 
                pManager[4].Optional = pManager[5].Optional = true;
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
                // A support wins over a spring property; other goo types leave the attributes
                // unchanged.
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
            IGH_Goo restraintAxis = null;
            if (DA.GetData(2, ref restraintAxis))
            {
                // Both an integer ID and a structural axis are accepted; for the latter its ID is
                // stored.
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
            // With a scale of 1000, a size of 0.5 becomes 500; the default 0 stays 0.
            double scale = ZenviNia.SolviFen.SolviFen.mScaleFromCAD;
            double elementSize = 0;
            DA.GetData(3, ref elementSize);
            structuralNodeAtts.LocalElementSize = elementSize * scale;
            GH_Colour c = null;
            if (DA.GetData(4, ref c))
            {
                System.Drawing.Color ic = c.Value;
                // Rebuilt from R, G and B only, so alpha is discarded and the stored colour is
                // opaque.
                structuralNodeAtts.Color = System.Drawing.Color.FromArgb(ic.R, ic.G, ic.B);
                setAtts = true;
            }
            int lowestId = 1;
            DA.GetData(5, ref lowestId);
            structuralNodeAtts.mLowID = lowestId;
            double detectTol = 0;
            DA.GetData(6, ref detectTol);
            structuralNodeAtts.mDetectionTol = detectTol;
            // Detection tolerance and element size are set on the object but never cause output by
            // themselves.
            if (setAtts || structuralNodeAtts.mLowID != 1)
                DA.SetData(0, new GH_NodeAtts(structuralNodeAtts));
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            // Serialization is left to the base class.
            return base.Write(writer);
        }

        public override Guid ComponentGuid { get { return new Guid("{80F37DC4-E061-455D-8A3B-9B11AB69AEE5}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mNodeAtt; } }
    }
}
