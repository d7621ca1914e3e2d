/*
 * Builds a timber material from strength, elastic, density, thermal and damping inputs, registers
 * it through pelnoVan.allocateTimber and outputs it as GH_StructMaterial. Nothing happens until a
 * name arrives. Each allocated ID goes into mExistData, and ClearData releases them through
 * releaseMaterialTimber before emptying the list and calling the base class.
 */
using System;
using Grasshopper.Kernel;
using Rhino.Geometry;
using ZenviNia.Structure;
using System.Drawing;

namespace ZenviNia.GH.Structure
{
    public class fenbeViaCreateTimberMaterial : valroLixCompStructureAttributes
    {
        public fenbeViaCreateTimberMaterial() : base(valroLix.mPref + "MaterialCreateTimber", "ggCTM", "Create Timber Material") { }
        public override GH_Exposure Exposure => GH_Exposure.secondary | GH_Exposure.obscure;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddNumberParameter("Strength", "fmk", "Design Strength Pa", GH_ParamAccess.item,2e6);
            pManager.AddNumberParameter("Elastic Modulus Pa", "E", "Elastic Modulus Pascal", GH_ParamAccess.item, 10e9);
            pManager.AddNumberParameter("Poisson's Ratio", "ν", "Poisson's Ratio", GH_ParamAccess.item, 0.0);
            // This default is not derived from the other defaults: 630e6 Pa is used as given, and
            // the formula in SolveInstance runs only when 0 is entered.
            pManager.AddNumberParameter("Shear Modulus Pa", "G", "Shear Modulus Pascal, 0 autocalc G = E /(2*1+ν)", GH_ParamAccess.item, 630e6);
            pManager.AddNumberParameter("Density", "ρ", "Density kg/m3", GH_ParamAccess.item, 410);
            pManager.AddNumberParameter("Coefficient of Thermal expansion", "α", "Coefficient of Thermal expansion / degree celsius", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Damping Ratio", "%", "Damping Ratio", GH_ParamAccess.item, 0);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Material", "M", "Structural Steel Material", GH_ParamAccess.item);
        }
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseMaterialTimber(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = null;
            // YieldStrength receives the input labelled Strength (fmk) and is passed to the
            // constructor as the first strength value.
            double YieldStrength = 0, young = 0, poisson = 0, cshear = 0;
            double Density = 0, ThermalCoeff = 0, damping = 0;
            if(DA.GetData(0, ref name))
            {
                DA.GetData(1, ref YieldStrength);
                DA.GetData(2, ref young);
                DA.GetData(3, ref poisson);
                DA.GetData(4, ref cshear);
                // A zero shear modulus is derived from E and ν; for example, E = 10e9 and ν = 0
                // give 5e9 Pa. A ν of −1 would make the denominator zero.
                if (cshear == 0)
                    cshear = young / (2.0 * (1.0 + poisson));
                DA.GetData(5, ref Density);
                DA.GetData(6, ref ThermalCoeff);
                DA.GetData(7, ref damping);
                ZenviNia.Structure.StructMaterialTimber ss = new ZenviNia.Structure.StructMaterialTimber(1, name, YieldStrength, 0, young, poisson,
                    cshear, Density, ThermalCoeff, damping);

                // The ID of the allocated object is kept for ClearData, while the output wraps the
                // local ss.
                mExistData.Add(pelnoVan.allocateTimber(ss).ID);
                GH_StructMaterial gs = new GH_StructMaterial(ss);
                DA.SetData(0, gs);
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }


        /// <summary>
        /// Saved definitions locate this component by this GUID, so it must stay fixed.
        /// </summary>
        public override Guid ComponentGuid => new Guid("{548AD800-27C2-4FCA-BA9D-8940F8004706}");
        protected override System.Drawing.Bitmap Icon => Properties.Resources.rhMaterial;
    }
}
