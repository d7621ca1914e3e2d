/*
 * Two Grasshopper components that each turn boolean inputs into one element release and send it
 * out wrapped in a GH_ElemRelease. ggBeamRelease takes all six directions, x, y, z, xx, yy and zz.
 * The hidden ggBeamReleaseSS_OBSOLETE takes only xx, yy and zz and leaves x, y and z false. Every
 * input is optional and defaults to false, so with nothing connected both components output a
 * release with all flags false.
 */
using System;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

using ggParamRelease = ZenviNia.GH.Structure.ggParamBeamRelease;
using ggElemRelease = ZenviNia.Structure.Elements.StructElementRelease;
using ZenviNia.Structure.Elements;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Flag-only counterpart of ggBeamReleaseStiffness, with the same base class, exposure and
    /// icon.
    /// </summary>
    public class ggBeamRelease : valroLixCompStructureAttributeCurve
    {
        public ggBeamRelease() : base(valroLix.mPref + valroLix.mLabelBeam + "Release", "R", valroLix.mLabelBeam + " Release") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Input index matches the position in the constructor call: x 0, y 1, z 2, xx 3, yy 4,
            // zz 5.
            pManager.AddBooleanParameter("Release x", "x", "Release x Direction", GH_ParamAccess.item,false);
            pManager.AddBooleanParameter("Release y", "y", "Release y Direction", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Release z", "z", "Release z Direction", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Release xx", "xx", "Release xx Direction", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Release yy", "yy", "Release yy Direction", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Release zz", "zz", "Release zz Direction", GH_ParamAccess.item, false);
            // All six inputs are optional, and each falls back to its false default.
            for (int i = 0; i < pManager.ParamCount; i++)
                pManager[i].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Release", "R", valroLix.mLabelBeam + "Element Release", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Each flag starts false, so a read that finds no data leaves that direction
            // unreleased.
            GH_Boolean rx = new GH_Boolean(false);
            GH_Boolean ry = new GH_Boolean(false);
            GH_Boolean rz = new GH_Boolean(false);
            GH_Boolean rxx = new GH_Boolean(false);
            GH_Boolean ryy = new GH_Boolean(false);
            GH_Boolean rzz = new GH_Boolean(false);
            DA.GetData(0, ref rx);
            DA.GetData(1, ref ry);
            DA.GetData(2, ref rz);
            DA.GetData(3, ref rxx);
            DA.GetData(4, ref ryy);
            DA.GetData(5, ref rzz);
            GH_ElemRelease ghRelease = new GH_ElemRelease();
            // The release is assigned after construction and replaces the value of the
            // parameterless GH_ElemRelease.
            ghRelease.Value = new ggElemRelease(rx.Value, ry.Value, rz.Value, rxx.Value, ryy.Value, rzz.Value);
            DA.SetData(0, ghRelease);
        }
        /// <summary>
        /// Baking is turned off for this component.
        /// </summary>
        public override bool IsBakeCapable { get { return false; } }
        public override Guid ComponentGuid { get { return new Guid("{5DC22397-D3C9-4A23-BCA5-92D0B3C4969D}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mBeamRel; } }
    }
    /// <summary>
    /// Derives from valroLixCompStructureAttributes rather than the curve base class. It shares its
    /// name with ggBeamRelease but has the nickname ggBR and its own GUID.
    /// </summary>
    public class ggBeamReleaseSS_OBSOLETE : valroLixCompStructureAttributes
    {
        public ggBeamReleaseSS_OBSOLETE() : base(valroLix.mPref + valroLix.mLabelBeam + "Release", "ggBR", valroLix.mLabelBeam + " Release") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Input indices 0, 1 and 2 map to xx, yy and zz, not to x, y and z.
            pManager.AddBooleanParameter("Release xx", "xx", "Release xx Direction", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Release yy", "yy", "Release yy Direction", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Release zz", "zz", "Release zz Direction", GH_ParamAccess.item, false);
            for (int i = 0; i < pManager.ParamCount; i++)
                pManager[i].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Beam Release", "BR", "Beam Release", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // rx, ry and rz are never read from an input, so they always reach the constructor as
            // false.
            GH_Boolean rx = new GH_Boolean(false);
            GH_Boolean ry = new GH_Boolean(false);
            GH_Boolean rz = new GH_Boolean(false);
            GH_Boolean rxx = new GH_Boolean(false);
            GH_Boolean ryy = new GH_Boolean(false);
            GH_Boolean rzz = new GH_Boolean(false);
            // Reads land in rxx, ryy and rzz, following the xx, yy, zz mapping of the inputs.
            DA.GetData(0, ref rxx);
            DA.GetData(1, ref ryy);
            DA.GetData(2, ref rzz);
            GH_ElemRelease ghRelease = new GH_ElemRelease();
            // Example: with only yy connected and true, the output release has just yy set.
            ghRelease.Value = new ggElemRelease(rx.Value, ry.Value, rz.Value, rxx.Value, ryy.Value, rzz.Value);
            DA.SetData(0, ghRelease);
        }
        public override bool IsBakeCapable { get { return false; } }
        /// <summary>
        /// Its GUID differs from ggBeamRelease's, so the two load as separate component types.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{b0f97c60-f711-441a-a67f-33a56b9a5462}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mBeamRel; } }
    }
}
