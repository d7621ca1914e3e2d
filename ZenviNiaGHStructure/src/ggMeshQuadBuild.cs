/*
 * Produces a quad-build meshing tool setup that the region attributes component accepts on its
 * MeshTools input. Three integer inputs select a mesh generation step, a density and a speed. Each
 * input is labelled with the names of its enum and cast into the matching field of a new
 * QUADBUILD. The QUADBUILD is then output wrapped in GH_MESHTOOLS.
 */
using ZenviNia.SolviFen;
using ZenviNia.Structure.GSA;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;

using Rhino.Geometry;

using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ZenviNia.GH.Structure
{
    public class ggMeshQuadBuild : valroLixCompStructureAttributes
    {
        public ggMeshQuadBuild() : base(valroLix.mPref + "MeshQuadBuild", "ggQM", "Create QuadBuildMesh")
        {
        }
        public override GH_Exposure Exposure => GH_Exposure.senary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // For each enum, its names are appended to the input description and attached to the
            // integer parameter by setIntParameterWithEnum. The registered defaults are 0, 1 and
            // 0.
            string[] strs = Enum.GetNames(typeof(MESHGENSTEP));
            pManager.AddIntegerParameter("Step", "S", "MeshGenStep" + valroLixBasic.summarizeEnum(strs), GH_ParamAccess.item, 0);
            valroLixBasic.setIntParameterWithEnum(pManager[0] as Param_Integer, strs);
            strs = Enum.GetNames(typeof(MESHGENDENSITY));
            pManager.AddIntegerParameter("Density", "D", "MeshGenDensity" + valroLixBasic.summarizeEnum(strs), GH_ParamAccess.item, 1);
            valroLixBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, strs);
            strs = Enum.GetNames(typeof(MESHGENSPEED));
            pManager.AddIntegerParameter("Speed", "S", "MeshGenSpeed" + valroLixBasic.summarizeEnum(strs), GH_ParamAccess.item, 0);
            valroLixBasic.setIntParameterWithEnum(pManager[2] as Param_Integer, strs);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("QuadMeshTools", "M", "QuadMeshTools", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // One int is reused for all three reads. Each cast sits inside its own successful-read
            // branch, so a failed read never carries the previous value into the next field.
            int step = 0;
            QUADBUILD qb = new QUADBUILD();
            if (DA.GetData(0, ref step))
            {
                try
                {
                    // An int-to-enum cast does not check range, so an integer with no matching
                    // enum member is stored as it stands.
                    qb.mStep = (MESHGENSTEP)step;
                }
                catch (Exception)
                {
                }
            }
            if (DA.GetData(1, ref step))
            {
                try
                {
                    qb.mDensity = (MESHGENDENSITY)step;
                }
                catch (Exception)
                {
                }
            }
            if (DA.GetData(2, ref step))
            {
                try
                {
                    qb.mSpeed = (MESHGENSPEED)step;
                }
                catch (Exception)
                {
                }
            }
            // Any field whose input did not read keeps the value QUADBUILD's constructor gives it.
            DA.SetData(0, new GH_MESHTOOLS(qb));
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid => new Guid("{40BE436B-EA07-45C2-BDE2-391BBA6639A5}");
        protected override Bitmap Icon => valroLix.mBeamAtt;
    }
}
