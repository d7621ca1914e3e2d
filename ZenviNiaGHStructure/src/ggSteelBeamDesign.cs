/*
 * Creates a steel beam design through pelnoVan from a lowest acceptable property ID, a name, a
 * grade, net-to-gross area and plastic-to-elastic ratios, and an exposure class. It then applies
 * optional effective-length overrides and a temperature to the design before outputting it as
 * GH_SteelDesign. The ID of each allocated design is stored in mExistData. ClearData releases
 * every stored ID through pelnoVan, empties the list and then calls the base. Positive length
 * overrides are converted from CAD units with SolviFen.mScaleFromCAD, while negative ones are kept
 * as they are to mark a percentage.
 */
using System;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;

using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.SolviFen;
namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Allocates one steel design per solve iteration and is responsible for releasing each of
    /// them.
    /// </summary>
    public class ggSteelBeamDesign : valroLixComp
    {
        public ggSteelBeamDesign() : base(valroLix.mPref + "CreateSteelBeamDesign", "ggSD",
       "Create Steel Beam Design", valroLix.mGHCat, valroLix.mGHSubCat + "Verify")
        {
        }
        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.secondary;
            }
        }
        public override void ClearData()
        {
            // Releases each design allocated since the last clear; clearing the list afterwards
            // keeps the same IDs from being released twice.
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseSteelDesign(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // The default 1 is passed to allocateSteelDesign as the lowest acceptable property ID.
            pManager.AddIntegerParameter("Property ID", "I", "Lowest Acceptable Property ID", GH_ParamAccess.item, 1);
            pManager.AddTextParameter(name: "Name", nickname: "N", "Name", GH_ParamAccess.item);
            pManager.AddTextParameter(name: "Grade", nickname: "G", "Grade", GH_ParamAccess.item);
            pManager.AddNumberParameter("AreaRatio", "A", "Net : Gross Area Ratio", GH_ParamAccess.item, 1.0);
            pManager.AddNumberParameter("PlasticElastic", "P", "Plastic : Elastic Ratio", GH_ParamAccess.item, 1.0);
            pManager.AddNumberParameter("Lyy", "Lyy", "Effective Length Override Lyy, negative for percentage ie -0.5 for 50%", GH_ParamAccess.item);
            pManager.AddNumberParameter("Lzz", "Lzz", "Effective Length Override Lzz, negative for percentage ie -0.5 for 50%", GH_ParamAccess.item);
            pManager.AddNumberParameter("Llt", "Llt", "Effective Length Override Llt, negative for percentage ie -0.5 for 50%", GH_ParamAccess.item);
            pManager.AddNumberParameter("Temperature", "T", "Temperature", GH_ParamAccess.item, 20.0);
            // Lyy, Lzz and Llt have no default, so when they are unwired GetData fails and
            // SolveInstance leaves both the lengths and CalculatedEffectiveLength alone.
            // Temperature returns its default of 20.0 instead.
            pManager[5].Optional = pManager[6].Optional = pManager[7].Optional = pManager[8].Optional = true;
            string[] exposureEnum = Enum.GetNames(typeof(SteelBeamDesign.Exposure));
            // The default is the integer value of Sheltered; SolveInstance casts the chosen
            // integer straight back to SteelBeamDesign.Exposure.
            pManager.AddIntegerParameter("Exposure", "E", "Exposure " + valroLixBasic.summarizeEnum(exposureEnum), GH_ParamAccess.item, (int)SteelBeamDesign.Exposure.Sheltered); ;
            // pManager[9] is the Exposure parameter, which is registered after the four optional
            // inputs.
            valroLixBasic.setIntParameterWithEnum(pManager[9] as Param_Integer, exposureEnum);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("SteelDesign", "D", "Steel Design", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int dex = 0;
            // Without an ID nothing is allocated and the output stays empty.
            if (DA.GetData(0, ref dex))
            {
                string name = "", grade = "";
                double area_ratio = 1;
                double PL_Elastic_Ratio = 1;
                double Lyy = 1;
                double Lzz = 1;
                double Llt = 1;
                double temderature = 0;

                // Name and grade are both required. The two ratios fall back to their registered
                // defaults of 1.0.
                if (DA.GetData(1, ref name) && DA.GetData(2, ref grade))
                {
                    DA.GetData(3, ref area_ratio);
                    DA.GetData(4, ref PL_Elastic_Ratio);
                    int i = 0;
                    SteelBeamDesign.Exposure e = SteelBeamDesign.Exposure.Sheltered;
                    // Sheltered remains the exposure when no integer arrives.
                    if (DA.GetData(9, ref i))
                    {
                        try { e = (SteelBeamDesign.Exposure)i; } catch (Exception) { }
                    }
                    // The design is allocated before the overrides are read, so every later step
                    // changes this already allocated object.
                    SteelBeamDesign steelDesign = pelnoVan.allocateSteelDesign(dex, name, grade, area_ratio, PL_Elastic_Ratio, e);
                    // The ID is recorded at once so that ClearData can release this design.
                    mExistData.Add(steelDesign.ID);
                    if (DA.GetData(5, ref Lyy))
                    {
                        // Wiring any one of the three length overrides turns off calculated
                        // effective lengths for the whole design.
                        steelDesign.CalculatedEffectiveLength = false;
                        // Positive values are scaled from CAD units; for example, 6 with a scale
                        // of 1000 gives 6000. Zero and negative values, such as -0.5 for 50%, are
                        // stored unscaled.
                        steelDesign.Lyy = Lyy > 0 ? Lyy * SolviFen.SolviFen.mScaleFromCAD : Lyy;
                    }
                    if (DA.GetData(6, ref Lzz))
                    {
                        steelDesign.CalculatedEffectiveLength = false;
                        steelDesign.Lzz = Lzz > 0 ? Lzz * SolviFen.SolviFen.mScaleFromCAD : Lzz;
                    }
                    if (DA.GetData(7, ref Llt))
                    {
                        steelDesign.CalculatedEffectiveLength = false;
                        steelDesign.Llt = Llt > 0 ? Llt * SolviFen.SolviFen.mScaleFromCAD : Llt;
                    }
                    // When Temperature is left unwired it yields its registered default, so the
                    // design gets 20.0.
                    if (DA.GetData(8, ref temderature))
                    {
                        steelDesign.Temperature = temderature;
                    }
                    DA.SetData(0, new GH_SteelDesign(steelDesign));
                }
            }
        }
        /// <summary>
        /// Provides the unique component identifier
        /// </summary>
        public override Guid ComponentGuid
        {
            get
            {
                return new Guid("{14DDC426-F98C-45F2-BA67-038BFFF8D0D3}");
            }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.props;
            }
        }
    }
}
