/*
 * Grasshopper component that builds one element release from six direction flags, x, y, z, xx, yy
 * and zz, each paired with an optional stiffness. Inputs alternate flag then stiffness, so flags
 * sit at even indices and stiffnesses at odd ones. The release is first built from the flags
 * alone. Every stiffness that receives a value is then stored on it and switches that direction's
 * release on, whatever its flag said. The result goes to the single output wrapped as a
 * GH_ElemRelease.
 */
using System;

using Grasshopper.Kernel;

using ggParamRelease = ZenviNia.GH.Structure.ggParamBeamRelease;
using ggElemRelease = ZenviNia.Structure.Elements.StructElementRelease;
using ZenviNia.Structure.Elements;

namespace ZenviNia.GH.Structure
{
    public class ggBeamReleaseStiffness : valroLixCompStructureAttributeCurve
    {
        public ggBeamReleaseStiffness() : base(valroLix.mPref + valroLix.mLabelBeam + "ReleaseStiffness", "RS", valroLix.mLabelBeam + " Release") { }
        /// <summary>
        /// Quarternary places it in the fourth toolbar group, the same group as ggBeamRelease.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // The order is fixed: SolveInstance reads flags at 0, 2, 4, 6, 8 and 10 and
            // stiffnesses at 1, 3, 5, 7, 9 and 11.
            pManager.AddBooleanParameter("Release x", "x", "Release x Direction", GH_ParamAccess.item, false);
            // Stiffness inputs have no default value, so an unconnected one yields no data and
            // leaves its direction as the flag set it.
            pManager.AddNumberParameter("Stiffness x", "xS", "Stiffness x", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Release y", "y", "Release y Direction", GH_ParamAccess.item, false);
            pManager.AddNumberParameter("Stiffness y", "yS", "Stiffness y", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Release z", "z", "Release z Direction", GH_ParamAccess.item, false);
            pManager.AddNumberParameter("Stiffness z", "zS", "Stiffness z", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Release xx", "xx", "Release xx Direction", GH_ParamAccess.item, false);
            pManager.AddNumberParameter("Stiffness xx", "xxS", "Stiffness xx", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Release yy", "yy", "Release yy Direction", GH_ParamAccess.item, false);
            pManager.AddNumberParameter("Stiffness yy", "yyS", "Stiffness yy", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Release zz", "zz", "Release zz Direction", GH_ParamAccess.item, false);
            pManager.AddNumberParameter("Stiffness zz", "zzS", "Stiffness zz", GH_ParamAccess.item);
            // Steps by two and marks each flag together with its stiffness; with 12 inputs i stops
            // at 10, so i + 1 stays in range only while inputs are added in pairs.
            for (int i = 0; i < pManager.ParamCount; i += 2)
            {
                pManager[i].Optional = true;
                pManager[i + 1].Optional = true;
            }
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Release", "R", valroLix.mLabelBeam + "Element Release", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Fallback values for reads that find no data.
            bool rx = false;
            bool ry = false;
            bool rz = false;
            bool rxx = false;
            bool ryy = false;
            bool rzz = false;
            double sx = 0;
            double sy = 0;
            double sz = 0;
            double sxx = 0;
            double syy = 0;
            double szz = 0;
            DA.GetData(0, ref rx);
            DA.GetData(2, ref ry);
            DA.GetData(4, ref rz);
            DA.GetData(6, ref rxx);
            DA.GetData(8, ref ryy);
            DA.GetData(10, ref rzz);
            // Flags go to the constructor in x, y, z, xx, yy, zz order, matching the order of the
            // input pairs.
            ggElemRelease release = new ggElemRelease(rx, ry, rz, rxx, ryy, rzz);
            // GetData returns true only when the stiffness input holds a value; the stiffness is
            // then stored and the direction forced to released. Example: x = false with xS = 500
            // gives Sx = 500 and ReleaseX true.
            if (DA.GetData(1, ref sx))
            {
                release.Sx = sx;
                release.ReleaseX = true;
            }
            if (DA.GetData(3, ref sy))
            {
                release.Sy = sy;
                release.ReleaseY = true;
            }
            if (DA.GetData(5, ref sz))
            {
                release.Sz = sz;
                release.ReleaseZ = true;
            }
            if (DA.GetData(7, ref sxx))
            {
                release.Sxx = sxx;
                release.ReleaseXx = true;
            }
            if (DA.GetData(9, ref syy))
            {
                release.Syy = syy;
                release.ReleaseYy = true;
            }
            if (DA.GetData(11, ref szz))
            {
                release.Szz = szz;
                release.ReleaseZz = true;
            }
            // Wraps the release for output 0.
            GH_ElemRelease ghRelease = new GH_ElemRelease(release);
            DA.SetData(0, ghRelease);
        }
        /// <summary>
        /// Baking is turned off for this component.
        /// </summary>
        public override bool IsBakeCapable { get { return false; } }
        public override Guid ComponentGuid { get { return new Guid("{C5015FE5-CD7B-40E0-990E-5F19067E4547}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mBeamRel; } }
    }
}
