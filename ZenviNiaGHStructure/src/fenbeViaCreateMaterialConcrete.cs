/*
 * Creates a concrete structural material, registers it with pelnoVan to get an ID, and outputs it
 * as GH_StructMaterial. SolveInstance runs only when a name is supplied. It reads the strengths
 * and elastic constants and derives the shear modulus from E and Poisson's ratio when G is near
 * zero. It takes optional attribute and design-parameter objects from the two companion components
 * and falls back to default-constructed ones when they are not connected. Each allocated ID is
 * recorded in mExistData, and ClearData releases them all before the base clears its data, so each
 * recompute frees the allocations from the previous solution.
 */
using ZenviNia.Structure;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Rhino.Geometry;
using System;

using System.Windows.Forms;
using Grasshopper.GUI.HTML;
using Grasshopper.GUI;
using static ZenviNia.Structure.StructMaterialConcrete;



namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// A GH Grasshopper Component
    /// </summary>
    public class fenbeViaCreateMaterialConcrete : valroLixCompStructureAttributes
    {
        /// <summary>
        /// A GH Grasshopper Component Constructor
        /// </summary>
        public fenbeViaCreateMaterialConcrete() : base(valroLix.mPref + "MaterialCreateConcrete", "ggCM", "Create Concrete Material") { }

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
            // Name is the only input without persistent data, so it decides whether SolveInstance
            // produces anything.
            pManager.AddParameter(pName);

            Param_Number pFc = new Param_Number();
            pFc.Name = "Concrete Strength Pa";
            pFc.NickName = "fc";
            pFc.Description = "Concrete Strength Passcal";
            pFc.Access = GH_ParamAccess.item;
            pFc.SetPersistentData(32e6);
            pManager.AddParameter(pFc);

            Param_Number pFd = new Param_Number();
            pFd.Name = "Concrete Design Strength Pa";
            pFd.NickName = "fd";
            pFd.Description = "Concrete Design Strength Passcal";
            pFd.Access = GH_ParamAccess.item;
            pFd.SetPersistentData(27.2e6);
            pManager.AddParameter(pFd);

            Param_Boolean pCube = new Param_Boolean();
            pCube.Name = "Is Cube Strenth";
            pCube.NickName = "CUBE";
            pCube.Description = "true if Cube strenth provided else false if Cylinder strength provided, false by default)";
            pCube.Access = GH_ParamAccess.item;
            pCube.SetPersistentData(false);
            pManager.AddParameter(pCube);

            Param_Number pE = new Param_Number();
            pE.Name = "Elastic Modulus";
            pE.NickName = "E";
            pE.Description = "Elastic Modulus Passcal";
            pE.Access = GH_ParamAccess.item;
            pE.SetPersistentData(29.91019e9);
            pManager.AddParameter(pE);

            Param_Number pPr = new Param_Number();
            pPr.Name = "Poisson's Ratio";
            pPr.NickName = "ν";
            pPr.Description = "Poisson's Ratio";
            pPr.Access = GH_ParamAccess.item;
            pPr.SetPersistentData(0.2);
            pManager.AddParameter(pPr);

            Param_Number pG = new Param_Number();
            pG.Name = "Shear Modulus";
            pG.NickName = "G";
            pG.Description = "Shear Modulus Pascal, 0 autocalc G = E /(2*1+ν)";
            pG.Access = GH_ParamAccess.item;
            // The default of 0 triggers the automatic derivation of G in SolveInstance.
            pG.SetPersistentData(0);
            pManager.AddParameter(pG);

            Param_Number pDens = new Param_Number();
            pDens.Name = "Density";
            pDens.NickName = "ρ";
            pDens.Description = "Density kg/m3";
            pDens.Access = GH_ParamAccess.item;
            pDens.SetPersistentData(2400);
            pManager.AddParameter(pDens);

            Param_Number pAlpha = new Param_Number();
            pAlpha.Name = "Coefficient of Thermal expansion";
            pAlpha.NickName = "α";
            pAlpha.Description = "Coefficient of Thermal expansion / degree celsius";
            pAlpha.Access = GH_ParamAccess.item;
            pAlpha.SetPersistentData(0.00001);
            pManager.AddParameter(pAlpha);

            Param_GenericObject pAtts = new Param_GenericObject();
            pAtts.Name = "Atts";
            pAtts.NickName = "A";
            pAtts.Description = "Concrete Grade General attributes";
            pAtts.Access = GH_ParamAccess.item;
            // Expects the GH_StructConcMaterialAtts produced by fenbeViaConcreteGradeAtts.
            pManager.AddParameter(pAtts);

            Param_GenericObject pParams = new Param_GenericObject();
            pParams.Name = "Design Params";
            pParams.NickName = "P";
            pParams.Description = "Advanced concrete parameters for strain and confinement";
            pParams.Access = GH_ParamAccess.item;
            pManager.AddParameter(pParams);

            // Only the last two inputs, Atts and Design Params, are optional. The others are
            // required, though every one except Name has a persistent default.
            pManager[pManager.ParamCount-2].Optional = pManager[pManager.ParamCount - 1].Optional = true;
        }
        /// <summary>
        /// Registers this Components outputs with Grasshopper
        /// </summary>
        /// <param name="pManager"></param>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Material", "M", "Concrete Material", GH_ParamAccess.item);
        }

        /// <summary>
        /// Give back all allocated GSA IDs
        /// </summary>
        public override void ClearData()
        {
            // Releases each ID that SolveInstance recorded, then empties the list so no ID is
            // released twice. Clearing the list before this loop would lose every ID before it
            // could be released.
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseMaterialConcrete(mExistData[i]);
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
            double fc = 0, fd = 0, E = 0, pr = 0, G = 0, den = 0, tempExp = 0;
            bool cube = false;
            // When Name has no data, the method returns with no output and no allocation, so
            // nothing is added to mExistData.
            if (DA.GetData(0, ref name))
            {
                DA.GetData(1, ref fc);
                DA.GetData(2, ref fd);
                DA.GetData(3, ref cube);
                DA.GetData(4, ref E);
                DA.GetData(5, ref pr);
                DA.GetData(6, ref G);
                // The test uses a tolerance rather than an exact zero, so a tiny entered value
                // also triggers the derivation. With the defaults E = 29.91019e9 and ν = 0.2, G =
                // 29.91019e9 / 2.4 ≈ 12.46e9 Pa.
                if(Math.Abs(G)<1e-5)
                    G = E / (2 * (1 + pr));
                DA.GetData(7, ref den);
                DA.GetData(8, ref tempExp);
                // The default-constructed wrappers are created first because GetData leaves the
                // ref target unchanged when an optional input is empty. They are what the material
                // receives when inputs 9 and 10 are unconnected.
                StructMaterialConcrete.Attributes att = new StructMaterialConcrete.Attributes();
                GH_StructConcMaterialAtts ghCAtts = new GH_StructConcMaterialAtts(att);
                DA.GetData(9, ref ghCAtts);
                DesignParameters dp = new DesignParameters();
                GH_StructConcDesignParams ghCDp = new GH_StructConcDesignParams(dp);
                DA.GetData(10, ref ghCDp);
                // The first argument is the literal 1 for every material built here. ghCAtts.Value
                // and ghCDp.Value are the unwrapped objects, taken either from the inputs or from
                // the defaults above.
                StructMaterialConcrete mc = new StructMaterialConcrete(1, name, fc, fd, cube, E, pr, G, den, tempExp, ghCAtts.Value, ghCDp.Value);
                // An allocation happens on every successful solve. The returned ID must be
                // recorded here so that ClearData can release it at the next recompute.
                mExistData.Add(pelnoVan.allocateConcrete(mc).ID);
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
        public override Guid ComponentGuid => new Guid("{A7940CDC-40F2-49C0-89D6-704CFEA2780A}");
        /// <summary>
        /// The bitmap image of this Component as shown in the Grasshopper ribbon pane
        /// </summary>
        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.rhMaterial;
    }
}
