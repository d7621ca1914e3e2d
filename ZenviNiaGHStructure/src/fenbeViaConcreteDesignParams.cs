/*
 * Builds a concrete design-parameter object from fourteen numeric inputs, for use by the concrete
 * material component. RegisterInputParams declares the inputs in a fixed order and marks every one
 * optional. SolveInstance reads them back by the same indices into local doubles and passes them
 * by position into a StructMaterialConcrete.DesignParameters, which goes out on the single output
 * wrapped as GH_StructConcDesignParams. None of the inputs has persistent data, so any input left
 * unconnected reaches the constructor as zero. The component allocates nothing and keeps no state
 * between solutions.
 */
using ZenviNia.Structure;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Rhino.Geometry;
using System;

using System.Windows.Forms;
using Grasshopper.GUI.HTML;
using Grasshopper.GUI;


namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// A GH Grasshopper Component
    /// </summary>
    public class fenbeViaConcreteDesignParams : valroLixCompStructureAttributes
    {
        /// <summary>
        /// A GH Grasshopper Component Constructor
        /// </summary>
        public fenbeViaConcreteDesignParams() : base(valroLix.mPref + "ConcreteMatDesignParams", "ggCP", "Concrete Material Design Parameters") { }

        /// <summary>
        /// Visibility of Grasshopper Components, here Secondary and Obscure
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.secondary | GH_Exposure.obscure;

        /// <summary>
        /// Registers this Components inputs with Grasshopper
        /// </summary>
        /// <param name="pManager"></param>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Input indices follow the order of the AddParameter calls, so this input is index 0
            // in SolveInstance. Inserting or reordering a parameter here shifts every later index,
            // and the GetData calls and the loop bound at the end of this method must change to
            // match.
            Param_Number pEpsPeak = new Param_Number();
            pEpsPeak.Name = "Strain Peak SLS";
            pEpsPeak.NickName = "EpsP";
            pEpsPeak.Description = "Concrete strain at peak SLS stress";
            pEpsPeak.Access = GH_ParamAccess.item;
            pManager.AddParameter(pEpsPeak);

            Param_Number pEpsM = new Param_Number();
            pEpsM.Name = "Max Strain SLS";
            pEpsM.NickName = "EpsM";
            pEpsM.Description = "Maximum conrete SLS strain";
            pEpsM.Access = GH_ParamAccess.item;
            pManager.AddParameter(pEpsM);

            Param_Number pEpsUlt = new Param_Number();
            pEpsUlt.Name = "Failue Strain ULS";
            pEpsUlt.NickName = "EpsU";
            pEpsUlt.Description = "Concrete ULS failure strain";
            pEpsUlt.Access = GH_ParamAccess.item;
            pManager.AddParameter(pEpsUlt);

            Param_Number pEpsUlt2 =new Param_Number();
            pEpsUlt2.Name = "Max Comp Strain ULS";
            pEpsUlt2.NickName = "EpsAX";
            pEpsUlt2.Description = "Concrete max compressive ULS strain";
            pEpsUlt2.Access = GH_ParamAccess.item;
            pManager.AddParameter(pEpsUlt2);

            Param_Number pEtyUlt = new Param_Number();
            pEtyUlt.Name = "Slab Trans Strain";
            pEtyUlt.NickName = "EpsT";
            pEtyUlt.Description = "Concrete slab transition strain";
            pEtyUlt.Access = GH_ParamAccess.item;
            pManager.AddParameter(pEtyUlt);

            Param_Number pEpsAxUlt = new Param_Number();
            pEpsAxUlt.Name = "Slab Axial Strain";
            pEpsAxUlt.NickName = "EpsA";
            pEpsAxUlt.Description = "Concrete slab axial strain limit";
            pEpsAxUlt.Access = GH_ParamAccess.item;
            pManager.AddParameter(pEpsAxUlt);

            Param_Number pMinRatio = new Param_Number();
            pMinRatio.Name = "Min xd ratio";
            pMinRatio.NickName = "MnR";
            pMinRatio.Description = "Concrete slab axial strain limit";
            pMinRatio.Access = GH_ParamAccess.item;
            pManager.AddParameter(pMinRatio);

            Param_Number pMaxRatio = new Param_Number();
            pMaxRatio.Name = "Max xd ratio";
            pMaxRatio.NickName = "MxR";
            pMaxRatio.Description = "Concrete slab axial strain limit";
            pMaxRatio.Access = GH_ParamAccess.item;
            pManager.AddParameter(pMaxRatio);

            // SolveInstance reads index 8 into a local double named b, which is separate from the
            // bool b declared at the end of this method.
            Param_Number pB = new Param_Number();
            pB.Name = "Stress block depth";
            pB.NickName = "B";
            pB.Description = "Depth of rectangular stress block";
            pB.Access = GH_ParamAccess.item;
            pManager.AddParameter(pB);

            Param_Number pShrink = new Param_Number();
            pShrink.Name = "Shrink Strain";
            pShrink.NickName = "S";
            pShrink.Description = "Shrinkage strain";
            pShrink.Access = GH_ParamAccess.item;
            pManager.AddParameter(pShrink);

            Param_Number pConfStress = new Param_Number();
            pConfStress.Name = "Confining Stress";
            pConfStress.NickName = "CS";
            pConfStress.Description = "Shrinkage strain";
            pConfStress.Access = GH_ParamAccess.item;
            pManager.AddParameter(pConfStress);

            
            // Indices 11 to 13 (fcc, EpsPC, EpsFC) become the last three constructor arguments, in
            // that order.
            Param_Number pSig = new Param_Number();
            pSig.Name = "Confined Conc Strength";
            pSig.NickName = "fcc";
            pSig.Description = "Confined concrete strength";
            pSig.Access = GH_ParamAccess.item;
            pManager.AddParameter(pSig);

            Param_Number pPlast = new Param_Number();
            pPlast.Name = "Confined Plastic Strain";
            pPlast.NickName = "EpsPC";
            pPlast.Description = "Confined ULS plastic strain limit";
            pPlast.Access = GH_ParamAccess.item;
            pManager.AddParameter(pPlast);

            Param_Number pFail = new Param_Number();
            pFail.Name = "Confined Failure Strain";
            pFail.NickName = "EpsFC";
            pFail.Description = "Confined concrete failure strain";
            pFail.Access = GH_ParamAccess.item;
            pManager.AddParameter(pFail);

            // The chained assignment makes the last two inputs (indices 12 and 13) optional and
            // stores true in b. The loop then marks indices 0 to 11 optional, so all fourteen
            // inputs are optional and the component solves with nothing connected. The bound 12
            // works only while there are exactly fourteen inputs; adding an input without changing
            // the bound leaves one input required.
            bool b = pManager[pManager.ParamCount - 2].Optional = pManager[pManager.ParamCount - 1].Optional = true;
            for (int i = 0; i < 12; i++)
                pManager[i].Optional = b;
        }
        /// <summary>
        /// Registers this Components outputs with Grasshopper
        /// </summary>
        /// <param name="pManager"></param>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // A generic output is used because the value is the custom GH_StructConcDesignParams
            // wrapper, which fenbeViaCreateMaterialConcrete takes on its "Design Params" input.
            pManager.AddGenericParameter("Params", "M", "Concrete Material Design Params", GH_ParamAccess.item);
        }
        
        /// <summary>
        /// Gets called when the inputs change and it's time to recalculate
        /// </summary>
        /// <param name="DA"></param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // The zero starting values matter: when an input has no data, GetData returns false
            // and leaves the ref variable unchanged, so every unconnected input contributes 0.
            double ep = 0, em = 0, eu = 0, eta = 0, et = 0, epsax = 0, mnr = 0, mxr = 0, b = 0, e9 = 0, cs = 0, fcs = 0, psc = 0, fe = 0;
            // The boolean results are ignored, so an empty input is not reported and its value
            // simply stays 0.
            DA.GetData<double>(0, ref ep);
            DA.GetData<double>(1, ref em);
            DA.GetData<double>(2, ref eu);
            // Index 3 (EpsAX) is read into eta and index 4 (EpsT) into et. The constructor call
            // below takes et before eta.
            DA.GetData<double>(3, ref eta);
            DA.GetData<double>(4, ref et);
            DA.GetData<double>(5, ref epsax);
            DA.GetData<double>(6, ref mnr);
            DA.GetData<double>(7, ref mxr);
            DA.GetData<double>(8, ref b);
            DA.GetData<double>(9, ref e9);
            DA.GetData<double>(10, ref cs);
            DA.GetData<double>(11, ref fcs);
            DA.GetData<double>(12, ref psc);
            DA.GetData<double>(13, ref fe);
            // Arguments are positional and must follow the DesignParameters constructor's order,
            // which has no slot for the slab axial strain, so epsax is read but not passed on.
            // No ID is reserved, so nothing needs releasing on clear.
            GH_StructConcDesignParams ghatts = new GH_StructConcDesignParams(new StructMaterialConcrete.DesignParameters(ep, em, eu, et, eta, mnr, mxr, b, e9, cs, fcs, psc, fe));
            // Output 0 is the only output, registered as "Params". If nothing is connected, every
            // argument passed to the constructor is 0.
            DA.SetData(0, ghatts);
        }

        /// <summary>
        /// Serializes the component 
        /// </summary>
        /// <param name="writer"></param>
        /// <returns></returns>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            // Delegates entirely to the base class, so this component writes no fields of its own.
            return base.Write(writer);
        }
        /// <summary>
        /// Gets this Compoents unique ID
        /// </summary>
        public override Guid ComponentGuid => new Guid("{9721F9AD-389D-4460-854F-23885B786E4E}");
        /// <summary>
        /// The bitmap image of this Component as shown in the Grasshopper ribbon pane
        /// </summary>
        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.rhMaterial;
    }
}
