/*
 * Gathers anchorage, bond, cracking, prestress, environmental and relaxation coefficients into a
 * StructMaterialRebar.Attributes value and outputs it as GH_StructRebarMaterialAtts, the type the
 * rebar material component reads on its attributes input. Unlike the material components, it
 * allocates nothing through pelnoVan and records nothing in mExistData, so it needs no ClearData
 * override.
 */
using System;
using Grasshopper.Kernel;
using Rhino.Geometry;
using ZenviNia.Structure;
using System.Drawing;

namespace ZenviNia.GH.Structure
{
    /// <summary> Grasshopper component to create a rebar attributes</summary>
    public class fenbeViaCreateRebarMaterialAtts : valroLixCompStructureAttributes
    {
        public fenbeViaCreateRebarMaterialAtts() : base(valroLix.mPref + "MaterialCreateRebarAtts", "ggRMA", "Create Reinforcement Material Attributes") { }
        public override GH_Exposure Exposure => GH_Exposure.secondary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddNumberParameter("Bond Coeff Anch BS8110", "beta_c", "bond coefficient for anchorage (BS8110)", GH_ParamAccess.item, 0.63);
            pManager.AddNumberParameter("Beta t", "B", "beta_t", GH_ParamAccess.item, 0.5);
            pManager.AddNumberParameter("Bond Coeff Anch EC2", "eta_c", "bond coefficient for anchorage (EC2)", GH_ParamAccess.item, 1.0);
            pManager.AddNumberParameter("eta t", "E", "eta_t", GH_ParamAccess.item, 1.0);
            pManager.AddNumberParameter("Bond Coeff Cracking", "k1", "bond coefficient for cracking (EC2)", GH_ParamAccess.item, 0.8);
            pManager.AddNumberParameter("Prestress bond factor", "xi", "Prestress bond factor", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Enviro Red Factor", "Ce", "environmental reduction factor (ACI 440.1R-17) Table 7.1", GH_ParamAccess.item, 1);
            // Ductility Class is the only input without a default value and is marked optional
            // below.
            pManager.AddIntegerParameter("Ductility Class", "D", valroLixBasic.NotImplementedMsg(), GH_ParamAccess.item);
            pManager.AddNumberParameter("Relax 1000 Hr", "R", "1000 hour relaxation", GH_ParamAccess.item, 0);
            pManager[7].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Rebar Atts", "A", "Structural Rebar Material Attributes", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // A fresh Attributes value is made on every solve. Each GetData writes straight into a
            // field by ref, so a field whose input yields no value keeps what the Attributes
            // constructor set.
            StructMaterialRebar.Attributes att = new StructMaterialRebar.Attributes();
            DA.GetData(0, ref att.mBetaC);
            DA.GetData(1, ref att.mBetaT);
            DA.GetData(2, ref att.mEta1);
            DA.GetData(3, ref att.mEta2);
            DA.GetData(4, ref att.mk1);
            DA.GetData(5, ref att.mXi);
            DA.GetData(6, ref att.mCe);
            // Indices follow registration order, so input 8 is the 1000-hour relaxation.
            DA.GetData(8, ref att.mRelax);
            DA.SetData(0, new GH_StructRebarMaterialAtts(att));
        }
        /// <summary>
        /// Serialisation is left entirely to the base class.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid => new Guid("{A8025087-98B6-4773-BD4C-7A6CAAFED1A1}");
        protected override System.Drawing.Bitmap Icon => Properties.Resources.rhMaterial;
    }
}
