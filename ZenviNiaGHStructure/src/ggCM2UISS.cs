/*
 * Two Grasshopper components collect meshing settings into a CM2_MESHTOOLS object and output it
 * wrapped in GH_MESHTOOLS. Each SolveInstance reads inputs by index, so the order in
 * RegisterInputParams fixes which value lands in which field. Target size is entered in CAD units
 * and divided by SolviFen.mScaleToCAD before it is stored. The hidden second component registers
 * only the optimum level, target, gradation and shape inputs.
 */
using System;
using System.Windows.Forms;

using ZenviNia.SolviFen;
using ZenviNia.Structure.GSA;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;

using Rhino.Geometry;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Builds CM2 mesh tool settings; each field is set only when its input yields a value.
    /// </summary>
    public class ggMeshCM2 : valroLixCompStructureAttributes
    {
        /// <summary>
        /// The display name is built from valroLix.mPref plus "MeshCM2", the same as the hidden
        /// class, so only ComponentGuid tells the two apart.
        /// </summary>
        public ggMeshCM2() : base(valroLix.mPref + "MeshCM2", "ggCM2", "Create CM2Mesh")
        {
        }
        /// <summary>
        /// Senary places the component in the sixth group of its toolbar tab.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.senary;
        /// <summary>
        /// The indices 0 to 6 given by this registration order are the ones SolveInstance passes to
        /// DA.GetData, so inserting or reordering inputs shifts every read below.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Split Quads", "Q", "Split badly shaped quads into tri elements", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Create Triangles", "T", "Create tri elements during mesh generation", GH_ParamAccess.item, false);
            // Inputs 2 and 3 share the nickname "O", so nickname alone does not identify them.
            pManager.AddBooleanParameter("Allow Odd", "O", "Allow odd number of elements to be genarated along a line", GH_ParamAccess.item, false);
            // The 1 to 10 range is only stated in the description; neither this registration nor
            // SolveInstance clamps the value.
            pManager.AddIntegerParameter("Optimum Level", "O", "Optimum Level Optimization level of MeshTools in range 1 to 10", GH_ParamAccess.item, 3);
            // Default target size is one model unit scaled into CAD units.
            pManager.AddNumberParameter("Target Size", "S", "Target Size", GH_ParamAccess.item, 1.0 * SolviFen.SolviFen.mScaleToCAD);
            pManager.AddNumberParameter("Max Gradation", "M", "Max Gradation smooth gradation from boundary to interior region in range from 0 to 1", GH_ParamAccess.item, 0.5);
            pManager.AddNumberParameter("Shape Wt", "W", "Shape Weight 0 indicates size quality prevails 1 indicates shape quiality prevails ", GH_ParamAccess.item, 0.6);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("CM2MeshTools", "M", "CM2MeshTools", GH_ParamAccess.item);
        }
        /// <summary>
        /// A field is written only when its GetData call returns true; otherwise it keeps the value
        /// from the CM2_MESHTOOLS constructor.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int OL = 3;
            // Local defaults mirror the registered defaults; the fields themselves start from
            // CM2_MESHTOOLS' constructor.
            double target = SolviFen.SolviFen.mScaleToCAD;
            double max = 0.5;
            double shape = 0.6;
            bool splits = true;
            bool tris = false;
            bool odd = false;
            // A fresh object is built on every solve, so no settings carry over between solutions.
            CM2_MESHTOOLS cmtools = new CM2_MESHTOOLS();
            if (DA.GetData(0, ref splits))
                cmtools.mSplitQuads = splits;
            if (DA.GetData(1, ref tris))
                cmtools.mCreateTriangles = tris;
            if (DA.GetData(2, ref odd))
                cmtools.mOddElements = odd;
            if (DA.GetData(3, ref OL))
                cmtools.mOptimumLevel = OL;
            // Converts from CAD units back to model units: with a scale factor of 1000, an input
            // of 500 stores 0.5.
            if (DA.GetData(4, ref target))
                cmtools.mTarget = target / SolviFen.SolviFen.mScaleToCAD;
            if (DA.GetData(5, ref max))
                cmtools.mMaxGradient = max;
            if (DA.GetData(6, ref shape))
                cmtools.mShapeWeight = shape;
            // The tools object is wrapped in GH_MESHTOOLS so it can flow through a generic output
            // parameter.
            DA.SetData(0, new GH_MESHTOOLS(cmtools));
        }

        /// <summary>
        /// Only delegates to the base writer, since the component keeps no extra fields to persist.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        /// <summary>
        /// Saved definitions locate this component by its GUID, so changing the value would break
        /// existing files.
        /// </summary>
        public override Guid ComponentGuid => new Guid("{9273640C-23F2-4AD2-B64B-4C3931B6D692}");
        protected override Bitmap Icon => valroLix.mBeamAtt;
    }

    /// <summary>
    /// Hidden predecessor with the same name and nickname, kept for its GUID; it lacks the split,
    /// triangle and odd inputs.
    /// </summary>
    public class ggMeshCM2SS_OBSOLETE : valroLixCompStructureAttributes
    {
        public ggMeshCM2SS_OBSOLETE() : base(valroLix.mPref + "MeshCM2", "ggCM2", "Create CM2Mesh")
        {
        }
        /// <summary>
        /// Hidden keeps it off the toolbar, while definitions that already reference its GUID can
        /// still load it.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.hidden;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddIntegerParameter("Optimum Level", "O", "Optimum Level Optimization level of MeshTools in range 1 to 10", GH_ParamAccess.item, 3);
            pManager.AddNumberParameter("Target Size", "S", "Target Size", GH_ParamAccess.item, 1.0 * SolviFen.SolviFen.mScaleToCAD);
            pManager.AddNumberParameter("Max Gradation", "M", "Max Gradation smooth gradation from boundary to interior region in range from 0 to 1", GH_ParamAccess.item, 0.5);
            pManager.AddNumberParameter("Shape Wt", "W", "Shape Weight 0 indicates size quality prevails 1 indicates shape quiality prevails ", GH_ParamAccess.item, 0.6);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("CM2MeshTools", "M", "CM2MeshTools", GH_ParamAccess.item);
        }
        /// <summary>
        /// Indices 0 to 3 here match inputs 3 to 6 of ggMeshCM2, so split quads, create triangles
        /// and odd elements always stay at the constructor's values.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int OL = 3;
            double target = SolviFen.SolviFen.mScaleToCAD;
            double max = 0.5;
            double shape = 0.6;
            CM2_MESHTOOLS cmtools = new CM2_MESHTOOLS();
            if (DA.GetData(0, ref OL))
                cmtools.mOptimumLevel = OL;
            // The same CAD-to-model division as in ggMeshCM2 applies, keeping both components'
            // targets in the same units.
            if (DA.GetData(1, ref target))
                cmtools.mTarget = target / SolviFen.SolviFen.mScaleToCAD;
            if (DA.GetData(2, ref max))
                cmtools.mMaxGradient = max;
            if (DA.GetData(3, ref shape))
                cmtools.mShapeWeight = shape;
            DA.SetData(0, new GH_MESHTOOLS(cmtools));
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        /// <summary>
        /// This GUID differs from ggMeshCM2's, so files that reference either one still find the
        /// matching class.
        /// </summary>
        public override Guid ComponentGuid => new Guid("{F045F824-E07F-4438-B447-B7E66605C5E3}");
        protected override Bitmap Icon => valroLix.mBeamAtt;
    }
}
