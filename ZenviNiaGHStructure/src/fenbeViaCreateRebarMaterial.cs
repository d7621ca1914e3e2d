/*
 * Builds a rebar steel material from elastic, strength, strain and grade inputs plus an optional
 * attributes object, registers it with pelnoVan and outputs it as GH_StructMaterial. SolveInstance
 * does nothing until a name arrives. It then constructs the material from the basic elastic values
 * and records its allocated ID in mExistData. Afterwards it overwrites the design, strain, label
 * and attribute fields from inputs 8–16. ClearData releases every recorded ID through
 * releaseMaterialRebar before emptying the list.
 */
using System;
using Grasshopper.Kernel;
using Rhino.Geometry;
using ZenviNia.Structure;
using Grasshopper.Kernel.Types;
using System.Drawing;

namespace ZenviNia.GH.Structure
{
    /// <summary> Grasshopper component to create a rebar steel material</summary>
    public class fenbeViaCreateRebarMaterial : valroLixCompStructureAttributes
    {
        public fenbeViaCreateRebarMaterial() : base(valroLix.mPref + "MaterialCreateRebar", "ggRM", "Create Rebar Material") { }
        public override GH_Exposure Exposure => GH_Exposure.secondary | GH_Exposure.obscure;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddNumberParameter("Yield Strength Pa", "fy", "Yeild Strength Pascal", GH_ParamAccess.item, 500000000);
            pManager.AddNumberParameter("Elastic Modulus Pa", "E", "Elastic Modulus Pascal", GH_ParamAccess.item, 200000000000);
            pManager.AddNumberParameter("Poisson's Ratio", "ν", "Poisson's Ratio", GH_ParamAccess.item, 0.3);
            // The default equals E/(2(1+ν)) for the default E and ν: 200e9/(2 × 1.3) ≈ 76.92e9 Pa.
            pManager.AddNumberParameter("Shear Modulus Pa", "G", "Shear Modulus Pascal, 0 autocalc G = E /(2*1+ν)", GH_ParamAccess.item, 76923076923.076923);
            pManager.AddNumberParameter("Density", "ρ", "Density kg/m3", GH_ParamAccess.item, 7850);
            pManager.AddNumberParameter("Coeff Thermal expansion", "α", "Coefficient of Thermal expansion / degree celsius", GH_ParamAccess.item, 0.000012);
            var load = Enum.GetNames(typeof(StructMaterialRebar.BARTYPE));
            // The description lists the BARTYPE names, and setIntParameterWithEnum ties them to
            // the integer parameter, so input 7 is an index into that enum with 0 as default.
            pManager.AddIntegerParameter("Bar Type", "T", "Bar Type: " + valroLixBasic.summarizeEnum(load), GH_ParamAccess.item, 0);
            valroLixBasic.setIntParameterWithEnum(pManager[7] as Grasshopper.Kernel.Parameters.Param_Integer, load);
            pManager.AddNumberParameter("Hardening Paramater", "k", "Hardening Parameter (EC2)", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Design Yield Str", "fy", "Yeild Strength Pascal", GH_ParamAccess.item, 434700000);
            pManager.AddNumberParameter("Design Yield Str Comp", "fy", "Design Yeild Strength In Compression Pascal", GH_ParamAccess.item, 434700000);
            pManager.AddNumberParameter("Limit Strength", "flim", "limit Strength Pascal", GH_ParamAccess.item, 434700000);
            pManager.AddNumberParameter("Yeild Strain", "eps_y", "Yeild Strain eps_y", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Plastic Strain", "eps_p", "Plastic Strain eps_p", GH_ParamAccess.item, 0.00417);
            pManager.AddNumberParameter("Ultimate Strain", "eps_u", "Ultimate Strain eps_u", GH_ParamAccess.item, 0.00417);
            pManager.AddTextParameter("Grade Label", "G", "Bar grade label (for detailing)", GH_ParamAccess.item);

            pManager.AddGenericParameter("Rebar Mat Atts", "A", "Reinforcement Material Attributes", GH_ParamAccess.item);
            // Only the grade label (15) and the attributes (16) are optional; every other input
            // carries a default value.
            pManager[15].Optional = pManager[16].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Material", "M", "Structural Steel Material", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = null;
            double young = 0, poisson = 0;
            // cdamping holds the shear modulus read from input 4.
            double YieldStress = 0, Density = 0, ThermalCoeff = 0, cdamping = 0;
            if (DA.GetData(0, ref name))
            {
                DA.GetData(1, ref YieldStress);
                DA.GetData(2, ref young);
                DA.GetData(3, ref poisson);
                DA.GetData(4, ref cdamping);
                // A shear modulus of 0 is replaced by E/(2(1+ν)); for example, E = 200e9 and ν =
                // 0.3 give about 76.9e9 Pa. With ν = −1 the denominator is zero and the double
                // division gives infinity or NaN instead of throwing.
                if (cdamping == 0)
                    cdamping = young / (2.0 * (1.0 + poisson));
                DA.GetData(5, ref Density);
                DA.GetData(6, ref ThermalCoeff);
                ZenviNia.Structure.StructMaterialRebar.BARTYPE bt = ZenviNia.Structure.StructMaterialRebar.BARTYPE.STEEL;
                // bt stays STEEL only when input 7 yields no value. Any integer that arrives is
                // cast to BARTYPE unchanged.
                int i = 0; if (DA.GetData(7, ref i)) try { bt = (StructMaterialRebar.BARTYPE)i; } catch (Exception) { }
                // The material is built and allocated with the basic values first; the design
                // strengths, strains, label and attributes are written onto ss after allocation.
                StructMaterialRebar ss = new StructMaterialRebar(1, name, bt, YieldStress, 0, young, poisson, cdamping, Density, ThermalCoeff);
                mExistData.Add(pelnoVan.allocateRebar(ss).ID);
                double k = 0, fyd = 0, fydc = 0, flim = 0, epsy = 0, epsp = 0, epsu = 0;
                string gradeLabel = "";
                // Each field is overwritten only when its input yields a value. Inputs 8–14 have
                // defaults, so these assignments normally run, and a default such as eps_y = 0
                // replaces whatever the constructor set.
                if (DA.GetData(8, ref k)) ss.mk = k;
                if (DA.GetData(9, ref fyd)) ss.mFyd = fyd;
                if (DA.GetData(10, ref fydc)) ss.mFydc = fydc;
                if (DA.GetData(11, ref flim)) ss.mFlim = flim;
                if (DA.GetData(12, ref epsy)) ss.mEpsY = epsy;
                if (DA.GetData(13, ref epsp)) ss.mEpsP = epsp;
                if (DA.GetData(14, ref epsu)) ss.mEpsU = epsu;
                if (DA.GetData(15, ref gradeLabel)) ss.mGradeLabel = gradeLabel;
                GH_StructRebarMaterialAtts gha = null;
                // The null check skips an attributes input that arrives as an empty wrapper; when
                // nothing usable arrives, the material keeps its constructor attributes.
                if (DA.GetData(16, ref gha) && gha != null)
                    ss.setAtts(gha.Value);

                GH_StructMaterial gs = new GH_StructMaterial(ss);
                DA.SetData(0, gs);
            }
        }
        /// <summary>
        /// Recorded IDs are released before the list is cleared, and then the base class clears its
        /// own data.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseMaterialRebar(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary>
        /// Serialisation adds nothing beyond the base class.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid => new Guid("{27704B2A-C070-4520-8D8A-3204F740EDAA}");
        protected override System.Drawing.Bitmap Icon => Properties.Resources.rhMaterial;
    }
}
