/*
 * Builds a finite element attributes object from separate Grasshopper inputs, for element
 * generators such as the mesh conversion component. SolveInstance collects up to four releases and
 * four offsets labelled A to D, along with a colour, lowest node and element IDs, a coincident
 * node tolerance, a group, an angle, a dummy flag and, in the current component, a parabolic flag.
 * It packs all of these into one StructFiniteElemAtts. Offsets and the tolerance are multiplied by
 * SolviFen.mScaleFromCAD before they are stored. The hidden obsolete variant lacks the parabolic
 * input and always passes false for it.
 */
using System;
using System.Drawing;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters;
using Grasshopper.GUI;
using Rhino.Geometry;

using ZenviNia.SolviFen;
using static ZenviNia.Structure.Elements.StructElem;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using System.Windows.Forms;

namespace ZenviNia.GH.Structure
{
    /// <summary>Component to create finite element attributes</summary>
    public class ggFiniteElementAtts : valroLixCompStructureAttributes
    {
        /// <summary>Constructor</summary>
        public ggFiniteElementAtts() : base(valroLix.mPref + "FiniteElemAtts", "ggFEA", "Create Finite Element Attributes")
        {
        }
        /// <summary>
        /// Shown in the fifth ribbon section, the same section as the mesh conversion component.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }

        /// <summary>Registers input parameters</summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Seventeen inputs at indexes 0 to 16. SolveInstance reads them by these positions, so
            // inserting one shifts every later read.
            pManager.AddTextParameter("Name", "N", "Name" + valroLix.mLabelBeam, GH_ParamAccess.item, "");
            pManager.AddGenericParameter("ReleaseA", "RA", "Release A", GH_ParamAccess.item);
            pManager.AddGenericParameter("ReleaseB", "RB", "Release B", GH_ParamAccess.item);
            pManager.AddGenericParameter("ReleaseC", "RC", "Release C", GH_ParamAccess.item);
            pManager.AddGenericParameter("ReleaseD", "RD", "Release D", GH_ParamAccess.item);
            pManager.AddVectorParameter("OffsetA", "OA", "Offset A", GH_ParamAccess.item);
            pManager.AddVectorParameter("OffsetB", "OB", "Offset B", GH_ParamAccess.item);
            pManager.AddVectorParameter("OffsetC", "OC", "Offset C", GH_ParamAccess.item);
            pManager.AddVectorParameter("OffsetD", "OD", "Offset D", GH_ParamAccess.item);
            pManager.AddColourParameter("Colour", "C", "Colour", GH_ParamAccess.item, Color.Empty);
            pManager.AddIntegerParameter("Low Node ID", "NID", "Generated node id lowest number", GH_ParamAccess.item, 1);
            pManager.AddIntegerParameter("Low Elem ID", "EID", "Generated element id lowest number", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Coincident Node Tol", "T", "Generated nodes coincidence tolerance for existing, negative to force creation, zero rhino plugin default", GH_ParamAccess.item, 0);
            pManager.AddIntegerParameter("Group", "G", "Beam Group ID", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Angle", "A", "Axis orientation Angle (Degrees)", GH_ParamAccess.item, 0);
            pManager.AddBooleanParameter("Dummy", "D", "Dummy Element", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Parabolic", "P", "Use Parabolic Elements (QUAD8 and TRI6) instead of standard QUAD4 and TRI3 elements", GH_ParamAccess.item, false);
            // Only indexes 0 to 9 are marked optional; inputs 10 to 16 carry default values, so
            // they still yield data when unconnected.
            pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = pManager[7].Optional = pManager[8].Optional = pManager[9].Optional = true;
        }
        /// <summary>Registers output parameters</summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("FiniteElementAtts", "A", "Finite Element Attributes", GH_ParamAccess.item);
        }
        /// <summary>solve instance</summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            // factor is SolviFen.mScaleFromCAD, applied to the offset vectors and the tolerance
            // only; the angle is stored in degrees as entered.
            double colTol = 0, angle = 0, factor = SolviFen.SolviFen.mScaleFromCAD;
            GH_Colour gh_c = new GH_Colour(Color.Empty);
            DA.GetData(0, ref name);
            GH_ElemRelease gh_rel = null;
            // Slots 0 to 3 hold releases A to D, and a slot whose input yields nothing stays null.
            // One gh_rel variable serves every read, and a slot is written only when its own read
            // succeeds.
            StructElementRelease[] releases = new StructElementRelease[4];
            bool bhasReleases = false, bhasOffsets = false, bPara = false;
            if (DA.GetData(1, ref gh_rel))
            {
                bhasReleases = true;
                releases[0] = gh_rel.Value;
            }
            if (DA.GetData(2, ref gh_rel))
            {
                bhasReleases = true;
                releases[1] = gh_rel.Value;
            }
            if (DA.GetData(3, ref gh_rel))
            {
                bhasReleases = true;
                releases[2] = gh_rel.Value;
            }
            if (DA.GetData(4, ref gh_rel))
            {
                bhasReleases = true;
                releases[3] = gh_rel.Value;
            }
            // Offset slots start as zero vectors. For example, supplying only OffsetB as (0,0,100)
            // with a factor of 0.001 gives offsets (0,0,0), (0,0,0.1), (0,0,0), (0,0,0).
            Vector3d[] offsets = new Vector3d[4];
            Vector3d v = new Vector3d();
            if (DA.GetData(5, ref v))
            {
                bhasOffsets = true;
                offsets[0] = v * factor;
            }
            if (DA.GetData(6, ref v))
            {
                bhasOffsets = true;
                offsets[1] = v * factor;
            }
            if (DA.GetData(7, ref v))
            {
                bhasOffsets = true;
                offsets[2] = v * factor;
            }
            if (DA.GetData(8, ref v))
            {
                bhasOffsets = true;
                offsets[3] = v * factor;
            }
            // Colour stays Color.Empty when the input yields nothing.
            DA.GetData(9, ref gh_c);
            // These locals start at the same values as the input defaults, so a read that yields
            // nothing leaves them there.
            int lowNodeID = 1, lowElemID = 1, group = 1;
            bool bDummy = false;
            DA.GetData(10, ref lowNodeID);
            DA.GetData(11, ref lowElemID);
            DA.GetData(12, ref colTol);
            DA.GetData(13, ref group);
            DA.GetData(14, ref angle);
            DA.GetData(15, ref bDummy);
            DA.GetData(16, ref bPara);
            // The release and offset arrays are passed only when at least one entry was set;
            // otherwise null is passed instead of an array of empty slots. The tolerance is scaled
            // here: 5 with factor 0.001 becomes 0.005, and 0 stays 0.
            GH_FiniteElemAtts d = new GH_FiniteElemAtts(new StructFiniteElemAtts(lowElemID, name, group, gh_c.Value, bDummy, lowNodeID, bhasReleases ? releases : null, bhasOffsets ? offsets : null, colTol * factor, angle, bPara));
            DA.SetData(0, d);
        }
        /// <summary>Able to write to 3dm objects</summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            // Adds nothing of its own; serialisation is left entirely to the base class.
            return base.Write(writer);
        }
        /// <summary>Component Guid</summary>
        public override Guid ComponentGuid
        {
            // The GUID ties saved definitions to this class, so it must stay the same.
            get { return new Guid("{6541B063-3263-4832-9F38-04ABB0B85A2B}"); }
        }
        /// <summary>Icon</summary>
        protected override System.Drawing.Bitmap Icon
        {
            get { return valroLix.mBeamAtt; }
        }
    }
    /// <summary>
    /// Hidden attributes component with the same inputs minus Parabolic, so its indexes run 0 to
    /// 15, and with its own GUID.
    /// </summary>
    public class ggFiniteElementAttsSS_OBSOLETE : valroLixCompStructureAttributes
    {
        public ggFiniteElementAttsSS_OBSOLETE() : base(valroLix.mPref + "FiniteElemAtts", "ggFEA", "Create Finite Element Attributes")
        {
        }
        /// <summary>
        /// Hidden exposure keeps it off the toolbar, while existing definitions still load it.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }

        /// <summary>Registers input parameters</summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name" + valroLix.mLabelBeam, GH_ParamAccess.item, "");
            pManager.AddGenericParameter("ReleaseA", "RA", "Release A", GH_ParamAccess.item);
            pManager.AddGenericParameter("ReleaseB", "RB", "Release B", GH_ParamAccess.item);
            pManager.AddGenericParameter("ReleaseC", "RC", "Release C", GH_ParamAccess.item);
            pManager.AddGenericParameter("ReleaseD", "RD", "Release D", GH_ParamAccess.item);
            pManager.AddVectorParameter("OffsetA", "OA", "Offset A", GH_ParamAccess.item);
            pManager.AddVectorParameter("OffsetB", "OB", "Offset B", GH_ParamAccess.item);
            pManager.AddVectorParameter("OffsetC", "OC", "Offset C", GH_ParamAccess.item);
            pManager.AddVectorParameter("OffsetD", "OD", "Offset D", GH_ParamAccess.item);
            pManager.AddColourParameter("Colour", "C", "Colour", GH_ParamAccess.item, Color.Empty);
            pManager.AddIntegerParameter("Low Node ID", "NID", "Generated node id lowest number", GH_ParamAccess.item, 1);
            pManager.AddIntegerParameter("Low Elem ID", "EID", "Generated element id lowest number", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Coincident Node Tol", "T", "Generated nodes coincidence tolerance for existing, negative to force creation, zero rhino plugin default", GH_ParamAccess.item, 0);
            pManager.AddIntegerParameter("Group", "G", "Beam Group ID", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Angle", "A", "Axis orientation Angle (Degrees)", GH_ParamAccess.item, 0);
            pManager.AddBooleanParameter("Dummy", "D", "Dummy Element", GH_ParamAccess.item, false);
            // As in the current component, inputs 10 to 15 are not marked optional and rely on
            // their defaults.
            pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = pManager[7].Optional = pManager[8].Optional = pManager[9].Optional = true;
        }
        /// <summary>Registers output parameters</summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("FiniteElementAtts", "A", "Finite Element Attributes", GH_ParamAccess.item);
        }
        /// <summary>solve instance</summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            // Scaling works as in the current component: offsets and tolerance are multiplied by
            // factor, and the angle is kept in degrees.
            double colTol = 0, angle = 0, factor = SolviFen.SolviFen.mScaleFromCAD;
            GH_Colour gh_c = new GH_Colour(Color.Empty);
            DA.GetData(0, ref name);
            GH_ElemRelease gh_rel = null;
            StructElementRelease[] releases = new StructElementRelease[4];
            bool bhasReleases = false, bhasOffsets = false;
            if (DA.GetData(1, ref gh_rel))
            {
                bhasReleases = true;
                releases[0] = gh_rel.Value;
            }
            if (DA.GetData(2, ref gh_rel))
            {
                bhasReleases = true;
                releases[1] = gh_rel.Value;
            }
            if (DA.GetData(3, ref gh_rel))
            {
                bhasReleases = true;
                releases[2] = gh_rel.Value;
            }
            if (DA.GetData(4, ref gh_rel))
            {
                bhasReleases = true;
                releases[3] = gh_rel.Value;
            }
            Vector3d[] offsets = new Vector3d[4];
            Vector3d v = new Vector3d();
            if (DA.GetData(5, ref v))
            {
                bhasOffsets = true;
                offsets[0] = v * factor;
            }
            if (DA.GetData(6, ref v))
            {
                bhasOffsets = true;
                offsets[1] = v * factor;
            }
            if (DA.GetData(7, ref v))
            {
                bhasOffsets = true;
                offsets[2] = v * factor;
            }
            if (DA.GetData(8, ref v))
            {
                bhasOffsets = true;
                offsets[3] = v * factor;
            }
            DA.GetData(9, ref gh_c);
            int lowNodeID = 1, lowElemID = 1, group = 1;
            bool bDummy = false;
            DA.GetData(10, ref lowNodeID);
            DA.GetData(11, ref lowElemID);
            DA.GetData(12, ref colTol);
            DA.GetData(13, ref group);
            DA.GetData(14, ref angle);
            DA.GetData(15, ref bDummy);
            // The final false turns parabolic elements off, which matches the Parabolic default of
            // the current component.
            GH_FiniteElemAtts d = new GH_FiniteElemAtts(new StructFiniteElemAtts(lowElemID, name, group, gh_c.Value, bDummy, lowNodeID, bhasReleases ? releases : null, bhasOffsets ? offsets : null, colTol * factor, angle, false));
            DA.SetData(0, d);
        }
        /// <summary>Able to write to 3dm objects</summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            // Adds nothing of its own; serialisation is left to the base class.
            return base.Write(writer);
        }
        /// <summary>Component Guid</summary>
        public override Guid ComponentGuid
        {
            // Fixed GUID, distinct from the current attributes component.
            get { return new Guid("{6C0B25A6-8080-4B54-B548-49E881038110}"); }
        }
        /// <summary>Icon</summary>
        protected override System.Drawing.Bitmap Icon
        {
            get { return valroLix.mBeamAtt; }
        }
    }
}
