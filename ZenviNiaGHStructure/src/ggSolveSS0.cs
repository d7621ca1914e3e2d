/*
 * Builds a StructLoads.Result from on/off switches that pick which result kinds are kept, and
 * wraps it in GH_ResultsStore as the single output. ggResultStore takes fourteen switches, one per
 * constructor argument in input order. ggResultStoreSS_OBSOLETE takes eleven switches and fixes
 * the three others. In both, the locals start at the same values as the registered defaults, and
 * the remaining inputs are read only when the first one yields a value. The two components share a
 * name and nickname but have distinct GUIDs.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using System;

using ZenviNia.Structure;
using StructLoads = ZenviNia.Structure.StructLoads;

namespace ZenviNia.GH.Structure
{
    public class ggResultStore : GH_Component
    {
        public ggResultStore() : base(valroLix.mPref + "Result Store", "ggRS", "Nominate Results to Store", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        { }

        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // Input indices 0 to 13 run in the same order as the Result constructor arguments in
            // SolveInstance, so adding or moving an input means changing both the GetData indices
            // and that call.
            pManager.AddBooleanParameter("Displacements", "Displacement", "Displacements", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Velocities", "Velocity", "Velocities", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Accelerations", "Acceleration", "Accelerations", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Reactions", "Reaction", "Reactions", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Constraints", "Constraint", "Constraints", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Mass", "Mass", "Mass", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("ElementDisplacements", "ElementDisp", "ElementDisplacements", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("ForcesAndMoments", "ForceMoment", "ForcesAndMoments", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("N2DforcesNQAndMoments", "2DForceMoment", "N2DforcesNQAndMoments", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("S2DStresses", "2DStress", "S2DStresses", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Q2DStressesGlobal", "2DStressG", "Q2DStressesGlobal", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("B3DStresses", "3DStress", "B2DStresses", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("H3DStressesGlobal", "3DStressG", "H3DStressesGlobal", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("UStrainEnergy", "Strain", "UStrainEnergy", GH_ParamAccess.item, true);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Struct Result Store", "R", "Struct Result Store", GH_ParamAccess.item); 
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // These starting values equal the defaults registered above, so an input that is never
            // read leaves the same flag the user sees by default.
            bool bdisp = true;
            bool bvelo = false;
            bool bacce = false;
            bool breac = true;
            bool bcon = true;
            bool bmass = false;
            bool bed = false;
            bool bnum = true;
            bool b2d = true;
            bool bstr = true;
            bool bgloc = true;
            bool b3d = false;
            bool bgf = false;
            bool bse = true;
            // GetData returns false when input 0 supplies nothing. In that case none of the other
            // thirteen inputs is read, e.g. Velocities stays false even if it is wired to true.
            if (DA.GetData(0, ref bdisp))
            {
                DA.GetData(1, ref bvelo);
                DA.GetData(2, ref bacce);
                DA.GetData(3, ref breac);
                DA.GetData(4, ref bcon);
                DA.GetData(5, ref bmass);
                DA.GetData(6, ref bed);
                DA.GetData(7, ref bnum);
                DA.GetData(8, ref b2d);
                DA.GetData(9, ref bstr);
                DA.GetData(10, ref bgloc);
                DA.GetData(11, ref b3d);
                DA.GetData(12, ref bgf);
                DA.GetData(13, ref bse);
            }
            // The fourteen flags are passed by position, so bdisp from input 0 comes first and bse
            // from input 13 comes last. The constructor sees no names, and swapping two arguments
            // here would store the wrong result kinds without any error.
            StructLoads.Result res = new StructLoads.Result(bdisp, bvelo, bacce, breac, bcon, bmass, bed, bnum, b2d, bstr, bgloc, b3d, bgf, bse);
            DA.SetData(0, new GH_ResultsStore(res));
        }

        /// <summary>
        /// Grasshopper finds saved instances by this GUID, so changing it stops existing
        /// definitions from locating this component.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{1D75BEB2-6B92-4C02-B4F7-0A3C87FCC991}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.TributoryLoad; } }

    }

    public class ggResultStoreSS_OBSOLETE : GH_Component
    {
        public ggResultStoreSS_OBSOLETE() : base(valroLix.mPref + "Result Store", "ggRS", "Nominate Results to Store", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        { }

        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Displacements", "Displacement", "Displacements", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Velocities", "Velocity", "Velocities", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Accelerations", "Acceleration", "Accelerations", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Reactions", "Reaction", "Reactions", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Constraints", "Constraint", "Constraints", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Mass", "Mass", "Mass", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("ElementDisplacements", "ElementDisp", "ElementDisplacements", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("ForcesAndMoments", "ForceMoment", "ForcesAndMoments", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("N2DforcesNQAndMoments", "2DForceMoment", "N2DforcesNQAndMoments", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("S2DStresses", "2DStress", "S2DStresses", GH_ParamAccess.item, true);
            // Strain energy is input 10 here, not 13 as in ggResultStore, because
            // Q2DStressesGlobal, B3DStresses and H3DStressesGlobal are absent. SolveInstance reads
            // it with index 10.
            pManager.AddBooleanParameter("UStrainEnergy", "Strain", "UStrainEnergy", GH_ParamAccess.item, true);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Struct Result Store", "R", "Struct Result Store", GH_ParamAccess.item); 
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool bdisp = true;
            bool bvelo = false;
            bool bacce = false;
            bool breac = true;
            bool bcon = true;
            bool bmass = false;
            bool bed = false;
            bool bnum = true;
            bool b2d = true;
            bool bstr = true;
            bool bse = true;
            // As in ggResultStore, the other ten inputs are read only when input 0 yields a value.
            if (DA.GetData(0, ref bdisp))
            {
                DA.GetData(1, ref bvelo);
                DA.GetData(2, ref bacce);
                DA.GetData(3, ref breac);
                DA.GetData(4, ref bcon);
                DA.GetData(5, ref bmass);
                DA.GetData(6, ref bed);
                DA.GetData(7, ref bnum);
                DA.GetData(8, ref b2d);
                DA.GetData(9, ref bstr);
                DA.GetData(10, ref bse);
            }
            // The slots that ggResultStore fills from Q2DStressesGlobal, B3DStresses and
            // H3DStressesGlobal get true, false, false here, which are that component's defaults.
            // With equal settings on the shared inputs, both components therefore build the same
            // Result.
            StructLoads.Result res = new StructLoads.Result(bdisp, bvelo, bacce, breac, bcon, bmass, bed, bnum, b2d, bstr, true, false, false, bse);
            DA.SetData(0, new GH_ResultsStore(res));
        }

        /// <summary>
        /// This GUID differs from ggResultStore's, so definitions saved with either component keep
        /// loading the class they were made with.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{6f8fb2c2-4bfb-4353-8b35-520360188134}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.TributoryLoad; } }

    }
}
