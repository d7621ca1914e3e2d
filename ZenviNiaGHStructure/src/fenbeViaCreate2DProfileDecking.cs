/*
 * Grasshopper component that turns eight numeric inputs into a decking slab profile definition.
 * SolveInstance reads thickness, depth, the five b values and the optional angle. It multiplies
 * every length by the shared CAD-to-model scale factor and passes the angle through unscaled. It
 * then builds a GSA2DProfileDeckingSlab and outputs it wrapped as a GH_2DProfileDefinition, the
 * type a 2D property component reads from its profile input.
 */
using System;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure.GSA;

namespace ZenviNia.GH.Structure
{
    public class fenbeViaCreate2DProfileDecking : valroLixCompStructureAttributes
    {
        public fenbeViaCreate2DProfileDecking() : base((string)(valroLix.mPref + "Create2DProfileDecking"), "gg2DPD", "Create a user defined 2d decking profile which can be applied to a 2D property") { }
        public override GH_Exposure Exposure
        {
            // Places the component in the fifth exposure group of its toolbar tab.
            get { return GH_Exposure.quinary; }
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddNumberParameter("Thickness", "t", "Decking Thickness", GH_ParamAccess.item);
            pManager.AddNumberParameter("Depth", "d", "Decking Depth", GH_ParamAccess.item);
            pManager.AddNumberParameter("b1", "b1", "Optional Profile Definition which allow for a 2D decking slab profile", GH_ParamAccess.item);
            pManager.AddNumberParameter("b2", "b2", "Optional Material, defaults to Steel", GH_ParamAccess.item);
            pManager.AddNumberParameter("b3", "b3", "2d Property Parameters", GH_ParamAccess.item);
            pManager.AddNumberParameter("b4", "b4", "2d Property Parameters", GH_ParamAccess.item);
            pManager.AddNumberParameter("b5", "b5", "2d Property Parameters", GH_ParamAccess.item);
            pManager.AddNumberParameter("Angle", "Ang", "Decking rotation angle in Degrees", GH_ParamAccess.item);
            // Only the angle input (index 7) is optional; the seven length inputs are required.
            pManager[7].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("2D Profile", "P", "2D Decking Profile", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Every local starts at zero, so an unconnected angle leaves ang at 0 degrees.
            double ang = 0;
            double t = 0;
            double d = 0;
            double b1 = 0;
            double b2 = 0;
            double b3 = 0;
            double b4 = 0;
            double b5 = 0;
            DA.GetData(0, ref t);
            DA.GetData(1, ref d);
            DA.GetData(2, ref b1);
            DA.GetData(3, ref b2);
            DA.GetData(4, ref b3);
            DA.GetData(5, ref b4);
            DA.GetData(6, ref b5);
            DA.GetData(7, ref ang);
            // Lengths are converted from CAD units, e.g. a scale of 0.001 turns t = 1.2 into
            // 0.0012; the angle stays in degrees.
            double scale = ZenviNia.SolviFen.SolviFen.mScaleFromCAD;
            // Depth is passed before thickness here, the reverse of the input order.
            GSA2DProfileDeckingSlab slab = new GSA2DProfileDeckingSlab(ang, d * scale, t * scale, b1 * scale, b2 * scale, b3 * scale, b4 * scale, b5 * scale);
            DA.SetData(0, new GH_2DProfileDefinition(slab));
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{B98EF1CA-736D-430F-AD12-2FD08375F494}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return valroLix.mAddFE; }
        }
    }
}
