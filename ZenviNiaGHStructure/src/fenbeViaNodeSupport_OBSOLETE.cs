/*
 * Hidden Grasshopper component that wraps six support values, named X, Y, Z, XX, YY and ZZ, into a
 * StructNodeSupport and outputs it as a GH_NodeSupport. It allocates nothing through pelnoVan and
 * records no IDs, so it needs no ClearData of its own.
 */
using System;
using System.Windows;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Grasshopper;
using Rhino.Geometry;
using ZenviNia.SolviFen;
using Grasshopper.Kernel.Special;
using ZenviNia.Structure;
using Grasshopper.Kernel.Parameters;

namespace ZenviNia.GH.Structure
{
    public class fenbeViaNodeSupport_OBSOLETE : valroLixCompStructureAttributes
    {
        public fenbeViaNodeSupport_OBSOLETE() : base(valroLix.mPref + "NodeSupport", "ggNS", "Create Node Support") { }
        public override GH_Exposure Exposure => GH_Exposure.hidden;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddNumberParameter("Support X", "X", "Support X Direction", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Support Y", "Y", "Support Y Direction", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Support Z", "Z", "Support Z Direction", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Support XX", "XX", "Support XX Direction", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Support YY", "YY", "Support YY Direction", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Support ZZ", "ZZ", "Support ZZ Direction", GH_ParamAccess.item, 0);
            // Casting to Param_Number lets all six be marked optional in one statement; with their
            // 0 defaults an unconnected input yields 0.
            Param_Number pnx = pManager.Param(0) as Param_Number, pny = pManager.Param(1) as Param_Number, pnz = pManager.Param(2) as Param_Number,
                pnxx = pManager.Param(3) as Param_Number, 
                pnyy = pManager.Param(4) as Param_Number, pnzz = pManager.Param(5) as Param_Number;
            pnx.Optional = pny.Optional = pnz.Optional = pnxx.Optional = pnyy.Optional = pnzz.Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("NodeSupport", "S", "Node Support", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Starting at 0 means a value stays 0 when its GetData call yields nothing; the
            // results are not checked, so every solve outputs a support.
            double x = 0, y = 0, z = 0, xx = 0, yy = 0, zz = 0;
            DA.GetData(0, ref x);
            DA.GetData(1, ref y);
            DA.GetData(2, ref z);
            DA.GetData(3, ref xx);
            DA.GetData(4, ref yy); 
            DA.GetData(5, ref zz);
            // Argument order X, Y, Z, XX, YY, ZZ matches input indices 0 to 5.
            GH_NodeSupport s = new GH_NodeSupport(new StructNodeSupport(x, y, z, xx, yy, zz));
            DA.SetData(0, s);
        }

        /// <summary>
        /// The output carries no Rhino geometry, so baking is turned off.
        /// </summary>
        public override bool IsBakeCapable => false;

        public override Guid ComponentGuid => new Guid("{16904613-1982-4382-a470-d5b99f05c615}");
        protected override System.Drawing.Bitmap Icon
        { get { return valroLix.mNodeSupport; } }
    }
}
