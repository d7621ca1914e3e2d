/*
 * Creates a structural steel material from a name, strengths, failure strain and elastic
 * constants, registers it with pelnoVan, and outputs it as GH_StructMaterial. It follows the same
 * pattern as the concrete material component: the name gates SolveInstance, the shear modulus is
 * derived when it is zero, and each allocated ID goes into mExistData so ClearData can release it
 * before the next solution. No input is marked optional. All nine inputs have persistent defaults
 * except Name.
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
    public class fenbeViaCreateSteelMaterial : valroLixCompStructureAttributes
    {
        /// <summary>
        /// A GH Grasshopper Component Constructor
        /// </summary>
        public fenbeViaCreateSteelMaterial() : base(valroLix.mPref + "MaterialCreateSteel", "ggSTM", "Create Steel Material") { }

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
            Param_String pName = new Param_String();
            pName.Name = "Name";
            pName.NickName = "N";
            pName.Description = "Name";
            pName.Access = GH_ParamAccess.item;
            // Name is the only input without a default, so an unset name stops the solve.
            pManager.AddParameter(pName);

            Param_Number pYield = new Param_Number();
            pYield.Name = "Yield Strength Pa";
            pYield.NickName = "fy";
            pYield.Description = "Yeild Strength Pascal";
            pYield.Access = GH_ParamAccess.item;
            pYield.SetPersistentData(355e6);
            pManager.AddParameter(pYield);

            Param_Number pUlt = new Param_Number();
            pUlt.Name = "Ultimate Yield Strength Pa";
            pUlt.NickName = "fu";
            pUlt.Description = "Ultimate Yeild Strength Pascal";
            pUlt.Access = GH_ParamAccess.item;
            pUlt.SetPersistentData(510e6);
            pManager.AddParameter(pUlt);

            Param_Number pStrain = new Param_Number();
            pStrain.Name = "Failure Strain eps";
            pStrain.NickName = "eps";
            pStrain.Description = "Ultimate failure strain";
            pStrain.Access = GH_ParamAccess.item;
            // SolveInstance reads index 3 into ys and passes it to StructMaterialSteel directly
            // after fu.
            pStrain.SetPersistentData(0.05);
            pManager.AddParameter(pStrain);

            Param_Number pE = new Param_Number();
            pE.Name = "Elastic Modulus Pa";
            pE.NickName = "E";
            pE.Description = "Elastic Modulus Pascal";
            pE.Access = GH_ParamAccess.item;
            pE.SetPersistentData(200e9);
            pManager.AddParameter(pE);

            Param_Number pPr = new Param_Number();
            pPr.Name = "Poisson's Ratio";
            pPr.NickName = "ν";
            pPr.Description = "Poisson's Ratio";
            pPr.Access = GH_ParamAccess.item;
            pPr.SetPersistentData(0.3);
            pManager.AddParameter(pPr);

            Param_Number pG = new Param_Number();
            pG.Name = "Shear Modulus Pa";
            pG.NickName = "G";
            pG.Description = "Shear Modulus Pascal, 0 autocalc G = E /(2*1+ν)";
            pG.Access = GH_ParamAccess.item;
            // The default already equals E/(2(1+ν)) for the default E and ν: 200e9 / 2.6 ≈
            // 7.69231e10. Entering 0 here therefore gives the same value through the derivation.
            pG.SetPersistentData(7.69231e+10);
            pManager.AddParameter(pG);

            Param_Number pDens = new Param_Number();
            pDens.Name = "Density";
            pDens.NickName = "ρ";
            pDens.Description = "Density kg/m3";
            pDens.Access = GH_ParamAccess.item;
            pDens.SetPersistentData(7850);
            pManager.AddParameter(pDens);

            Param_Number pAlpha = new Param_Number();
            pAlpha.Name = "Coefficient of Thermal expansion";
            pAlpha.NickName = "α";
            pAlpha.Description = "Coefficient of Thermal expansion / degree celsius";
            pAlpha.Access = GH_ParamAccess.item;
            pAlpha.SetPersistentData(0.000012);
            pManager.AddParameter(pAlpha);

        }
        /// <summary>
        /// Registers this Components outputs with Grasshopper
        /// </summary>
        /// <param name="pManager"></param>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Material", "M", "Structural Steel Material", GH_ParamAccess.item);
        }

        /// <summary>
        /// Give back all allocated GSA IDs
        /// </summary>
        public override void ClearData()
        {
            // Releases each recorded steel ID before the list is emptied; emptying the list first
            // would lose the IDs before they could be released.
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseMaterialSteel(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary>
        /// Gets called when the inputs change and it's time to recalculate
        /// </summary>
        /// <param name="DA"></param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = null;
            double fy = 0, fu = 0, ys = 0, E = 0, pr = 0, G = 0, den = 0, tempExp = 0;
            // With no name there is no output and no allocation, so mExistData stays unchanged for
            // this solve.
            if (DA.GetData(0, ref name))
            {
                DA.GetData(1, ref fy);
                DA.GetData(2, ref fu);
                DA.GetData(3, ref ys);
                DA.GetData(4, ref E);
                DA.GetData(5, ref pr);
                DA.GetData(6, ref G);
                // This is an exact comparison, so only a G of exactly 0 is derived; any small
                // nonzero entry is used as entered. Example: E = 210e9 and ν = 0.3 give G = 210e9
                // / 2.6 ≈ 80.77e9 Pa.
                if(G==0)
                    G = E / (2 * (1 + pr));
                DA.GetData(7, ref den);
                DA.GetData(8, ref tempExp);
                // The first argument is the literal 1. The remaining values are passed by position
                // in input order, with the derived G in place of the input when it was 0.
                StructMaterialSteel mc = new StructMaterialSteel(1, name, fy, fu, ys, E, pr, G, den, tempExp);
                // The ID from pelnoVan is recorded so that ClearData can release this allocation
                // at the next recompute.
                mExistData.Add(pelnoVan.allocateSteel(mc).ID);
                GH_StructMaterial gs = new GH_StructMaterial(mc);
                DA.SetData(0, gs);
            }
        }
        /// <summary>
        /// Serializes the component 
        /// </summary>
        /// <param name="writer"></param>
        /// <returns></returns>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            // Delegates entirely to the base class; no component-specific fields are written.
            return base.Write(writer);
        }
        /// <summary>
        /// Gets this Compoents unique ID
        /// </summary>
        public override Guid ComponentGuid => new Guid("{F986E54D-8930-4226-BDF5-1851E4E8460B}");
        /// <summary>
        /// The bitmap image of this Component as shown in the Grasshopper ribbon pane
        /// </summary>
        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.rhMaterial;
    }
}
