/*
 * Grasshopper component that builds one influence beam per solve: an influence effect at a
 * position along a beam element, with a factor, a displacement-or-force switch and a direction.
 * SolveInstance requires a name and a beam. A positive position is converted to metres in imperial
 * documents, while a negative one is kept as a proportion. The result comes from
 * pelnoVan.allocateInfluenceBeam. Allocated IDs collect in mExistData, and ClearData releases them
 * through pelnoVan.releaseInfluenceBeams.
 */
using System;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using ZenviNia.Structure.GSA;
using ZenviNia.GH.Structure;

namespace ZenviNia.GH.Structure
{
    public class fenbeViaInfluenceBeam : valroLixComp
    {
        /// <summary>
        /// Public Constructor
        /// </summary>
        public fenbeViaInfluenceBeam() : base(valroLix.mPref + "InflBeam", "ggIB", "GSA Influence Beam", valroLix.mGHCat, valroLix.mGHSubCat + "LoadsBridge")
        {
            // The component's preview is hidden by default.
            Hidden = true;
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.senary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            // Effect has no default. When it is absent, iEff stays 0 and that 0 is what the
            // allocator receives.
            pManager.AddIntegerParameter("Effect", "E", "Effect, defaults to row index if zero or not provided", GH_ParamAccess.item);
            pManager.AddGenericParameter("Beam", "B", "Beam", GH_ParamAccess.item);
            // The sign of Pos picks its meaning in SolveInstance: zero or positive is a length,
            // and negative is a proportion such as -0.2.
            pManager.AddNumberParameter("Pos", "P", "Pos in metres or feet, negative for % ie -0.2 for 20%", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Factor", "F", "Factor", GH_ParamAccess.item, 1);
            pManager.AddBooleanParameter("Displacement", "D", "Displacement Influence if true, Force Influence if false", GH_ParamAccess.item, true);
            pManager.AddGenericParameter("GridPlane", "G", "Structural Grid Plane", GH_ParamAccess.item);
            string[] names = Enum.GetNames(typeof(DIRECTION));
            pManager.AddIntegerParameter("Direction", "D", "Direction" + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, (int)DIRECTION.Z);
            // Param(7) must be the Direction input, so it has to track any reordering of the
            // inputs above.
            valroLixBasic.setIntParameterWithEnum(pManager.Param(7) as Grasshopper.Kernel.Parameters.Param_Integer, names);
            // Effect and GridPlane may be left unconnected. All other inputs either have defaults
            // or are required.
            pManager[1].Optional = pManager[6].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("InflBeam", "I", "Influence Beam", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            if (DA.GetData(0, ref name))
            {
                int iDir = 0;
                int iEff = 0;
                DA.GetData(1, ref iEff);
                GH_Beam ghBeam = null;
                // Without a beam nothing is allocated and the output stays empty.
                if (DA.GetData(2, ref ghBeam))
                {
                    // factor starts at 0 here, but the Factor input defaults to 1, so 0 appears
                    // only if reading the input fails.
                    double factor = 0, pos = 0;
                    DA.GetData(3, ref pos);
                    DA.GetData(4, ref factor);
                    bool isDisp = true;
                    DA.GetData(5, ref isDisp);
                    GH_StructGridPlane ghPlane = null;
                    DA.GetData(6, ref ghPlane);
                    // Z is kept when reading Direction fails. An unmatched integer is cast through
                    // unchanged.
                    DIRECTION dir = DIRECTION.Z;
                    if (DA.GetData(7, ref iDir))
                    {
                        try { dir = (DIRECTION)iDir; } catch (Exception) { }
                    }
                    // A negative pos gets a multiplier of 1, so -0.2 reaches the allocator as
                    // -0.2. A positive pos of 5 in an imperial document becomes 5 ×
                    // Units.FeetToMetre.
                    double posFactor = pos < 0 ? 1 : (isActiveRhinoImperial() ? Units.FeetToMetre : 1);
                    // The beam's value is cast with as to GSAElement, so another element type
                    // arrives as null.
                    GsaInfluenceBeam beam = pelnoVan.allocateInfluenceBeam(name, iEff, ghBeam.Value as GSAElement, pos * posFactor, factor, isDisp, dir);
                    mExistData.Add(beam.ID);
                    DA.SetData(0, new GH_StructObj(beam));
                }
            }
        }
        public override void ClearData()
        {
            // IDs are released before the list is cleared, so that none are lost.
            pelnoVan.releaseInfluenceBeams(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{E0C0AA22-45B0-4CAF-B7A2-82027923C089}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return Properties.Resources.BeamCreate; }
        }
    }
}
