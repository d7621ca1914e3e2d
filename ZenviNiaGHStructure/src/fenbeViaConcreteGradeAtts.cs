/*
 * Produces a concrete grade attribute object from nine inputs. The inputs are declared with
 * defaults through SetPersistentData and are all marked optional. SolveInstance reads them by
 * index, casts the cement-class integer to cementClass, converts the aggregate size out of model
 * units, and passes all values by position into StructMaterialConcrete.Attributes. The result goes
 * out wrapped as GH_StructConcMaterialAtts and feeds the "Atts" input of the concrete material
 * component. Nothing is allocated or kept between solutions.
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
using ZenviNia.SolviFen;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// A GH Grasshopper Component
    /// </summary>
    public class fenbeViaConcreteGradeAtts : valroLixCompStructureAttributes
    {
        /// <summary>
        /// A GH Grasshopper Component Constructor
        /// </summary>
        public fenbeViaConcreteGradeAtts() : base(valroLix.mPref + "ConcreteMatAtts", "ggCA", "Concrete Material Attributes") { }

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
            Param_Number pSc = new Param_Number();
            pSc.Name = "Cracked Strength";
            pSc.NickName = "CrS";
            pSc.Description = "Concrete Cracked Strength Pa";
            pSc.Access = GH_ParamAccess.item;
            // When nothing is connected, the persistent value is used, so input 0 yields 12.8e6
            // (Pa, per the description).
            pSc.SetPersistentData(12.8e6);
            pManager.AddParameter(pSc);

            Param_Number pFt = new Param_Number();
            pFt.Name = "Tensile Strength";
            pFt.NickName = "TS";
            pFt.Description = "Concrete Tensile Strength Pa";
            pFt.Access = GH_ParamAccess.item;
            pFt.SetPersistentData(2.0364e6);
            pManager.AddParameter(pFt);

            Param_Number pEm = new Param_Number();
            pEm.Name = "Peak Strength FIB";
            pEm.NickName = "EM";
            pEm.Description = "peak strength for FIB/Popovics curves";
            pEm.Access = GH_ParamAccess.item;
            // This input has no persistent data, so when it is unconnected SolveInstance keeps its
            // starting value of 0.
            pManager.AddParameter(pEm);

            Param_Boolean pLW = new Param_Boolean();
            pLW.Name = "Lightweight Conc";
            pLW.NickName = "LW";
            pLW.Description = "Lightweight Concrete flag";
            pLW.Access = GH_ParamAccess.item;
            pLW.SetPersistentData(false);
            pManager.AddParameter(pLW);

            Param_Integer pCC = new Param_Integer();
            pCC.Name = "Cement Class";
            pCC.NickName = "C";
            pCC.Description = "Cement Class (0-Normal, 1-Slow, 2-Rapid Hardening)";
            pCC.Access = GH_ParamAccess.item;
            pCC.SetPersistentData(0);
            pManager.AddParameter(pCC);

            Param_Number pAggSize = new Param_Number();
            pAggSize.Name = "Max Aggregate Size";
            pAggSize.NickName = "AS";
            pAggSize.Description = "Maximum aggregate size - m";
            pAggSize.Access = GH_ParamAccess.item;
            // The default is divided by SolviFen.mScaleFromCAD here and multiplied by the same
            // factor in SolveInstance, so the unconnected default reaches Attributes as exactly
            // 0.02. A value the user types in is also treated as model units and scaled.
            pAggSize.SetPersistentData(0.02 / SolviFen.SolviFen.mScaleFromCAD);
            pManager.AddParameter(pAggSize);

            Param_Number pEmod = new Param_Number();
            pEmod.Name = "Elastic Stiff Modifier";
            pEmod.NickName = "EM";
            pEmod.Description = "Modifier on elastic stiffness. Typically in range (0.8:2.0)";
            pEmod.Access = GH_ParamAccess.item;
            pEmod.SetPersistentData(1);
            pManager.AddParameter(pEmod);

            Param_Number pEsr = new Param_Number();
            pEsr.Name = "Elast Secant Ratio";
            pEsr.NickName = "ER";
            pEsr.Description = "Ratio of initial elastic modulus to secant modulus";
            pEsr.Access = GH_ParamAccess.item;
            pEsr.SetPersistentData(1);
            pManager.AddParameter(pEsr);

            Param_Number pPc = new Param_Number();
            pPc.Name = "Parabolic Coef";
            pPc.NickName = "PC";
            pPc.Description = "Parabolic coefficient (normally 2)";
            pPc.Access = GH_ParamAccess.item;
            pPc.SetPersistentData(2);
            pManager.AddParameter(pPc);

            // The chained assignment makes inputs 7 and 8 optional and yields true, and the loop
            // marks indices 0 to 6, so all nine inputs are optional. The loop bound of 7 depends
            // on there being nine inputs in total.
            bool b = pManager[pManager.ParamCount - 2].Optional = pManager[pManager.ParamCount - 1].Optional = true;
            for (int i = 0; i < 7; i++)
                pManager[i].Optional = b;
        }
        /// <summary>
        /// Registers this Components outputs with Grasshopper
        /// </summary>
        /// <param name="pManager"></param>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Atts", "M", "Concrete Material Attributes", GH_ParamAccess.item);
        }

        /// <summary>
        /// Gets called when the inputs change and it's time to recalculate
        /// </summary>
        /// <param name="DA"></param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // These starting values apply only where an input has neither a wire nor persistent
            // data, which here is only index 2.
            double cs = 0, ft = 0, em = 0;
            bool lw = false;
            int i = 0;
            DA.GetData<double>(0, ref cs);
            DA.GetData<double>(1, ref ft);
            DA.GetData<double>(2, ref em);
            DA.GetData<bool>(3, ref lw);
            DA.GetData<int>(4, ref i);
            double d1 = 0, d2 = 0, d3 = 0, d4 = 0;
            DA.GetData<double>(5, ref d1);
            // A C# enum cast does not check the range, so an integer outside 0–2 produces a
            // cementClass value with no name rather than an error.
            cementClass e4 = (cementClass)i;
            DA.GetData<double>(6, ref d2);
            DA.GetData<double>(7, ref d3);
            DA.GetData<double>(8, ref d4);
            // Arguments are passed by position: cracked strength, tensile strength, peak strength,
            // lightweight flag, cement class, scaled aggregate size, stiffness modifier, secant
            // ratio, parabolic coefficient. With all defaults the call receives 12.8e6, 2.0364e6,
            // 0, false, class 0, 0.02, 1, 1, 2.
            GH_StructConcMaterialAtts ghatts = new GH_StructConcMaterialAtts(new StructMaterialConcrete.Attributes(cs, ft, em, lw, e4, d1 * SolviFen.SolviFen.mScaleFromCAD, d2, d3, d4));
            DA.SetData(0, ghatts);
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
        public override Guid ComponentGuid => new Guid("{60CC43D8-904B-4874-886C-6E0DF09DAFFA}");
        /// <summary>
        /// The bitmap image of this Component as shown in the Grasshopper ribbon pane
        /// </summary>
        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.rhMaterial;
    }
}
