/*
 * Grasshopper component that reads eleven optional inputs and packs them into one beam attributes
 * object on its single output. The inputs are name, end releases A and B, end offsets A and B,
 * colour, lowest node and beam ids, a coincident node tolerance, beam type and group.
 * SolveInstance reads them through a running index rather than by name, so RegisterInputParams and
 * SolveInstance must list them in the same order. The component is hidden from the toolbar but
 * keeps its own GUID.
 */
using System;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using GH_IO.Serialization;

using ggParamRelease = ZenviNia.GH.Structure.ggParamBeamRelease;
using ZenviNia.Structure.Elements;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Differs from ggBeamAttsSS_OBSOLETE only by the tolerance input at index 8, which moves beam
    /// type and group to indices 9 and 10.
    /// </summary>
    public class ggBeamAttsSS2_OBSOLETE : valroLixCompStructureAttributeCurve
    {
        public ggBeamAttsSS2_OBSOLETE() : base(valroLix.mPref + "BeamAtts", "ggBA", "Create Beam Attributes") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Each release input gets a default release as persistent data, so an unconnected
            // release input still yields a value.
            ggParamRelease release_start = new ggParamRelease();
            release_start.SetPersistentData(new GH_ElemRelease());
            ggParamRelease release_end = new ggParamRelease();
            release_end.SetPersistentData(new GH_ElemRelease());
            pManager.AddTextParameter("Name", "N", "Name of Beam", GH_ParamAccess.item,"");
            pManager.AddParameter(release_start, "ReleaseA", "RA", "Beam End Release end A", GH_ParamAccess.item);
            pManager.AddParameter(release_end, "ReleaseB", "RB", "Beam End Release end B", GH_ParamAccess.item);
            pManager.AddVectorParameter("OffsetA", "OA", "Beam offset end A", GH_ParamAccess.item);
            pManager.AddVectorParameter("OffsetB", "OB", "Beam offset end B", GH_ParamAccess.item);
            pManager.AddColourParameter("Colour", "C", "Colour of Beam", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Low Node ID", "NID", "Generated node id lowest number", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Low Beam ID", "BID", "Generated beam id lowest number", GH_ParamAccess.item);
            // The tolerance defaults to 0 and goes unchanged into the last constructor argument in
            // SolveInstance.
            pManager.AddNumberParameter("Coincident Node Tol", "T", "Generated nodes coincidence tolerance for existing, negative to force creation, zero rhino plugin default", GH_ParamAccess.item,0);
            ggParamBeamType param = new ggParamBeamType();
            pManager.AddParameter(param, "Beam Type", "BT", "GSA Beam Type", GH_ParamAccess.item);
            // Index 9 is the beam type here: name 0, releases 1 and 2, offsets 3 and 4, colour 5,
            // NID 6, BID 7, tolerance 8.
            pManager[9].Optional = true;
            pManager.AddIntegerParameter("Group", "G", "Beam Group ID", GH_ParamAccess.item);
            pManager[10].Optional = true;
            // Stops one short of the last input, group at index 10, which was marked optional just
            // before, so all eleven inputs end up optional.
            for (int i = 0; i < pManager.ParamCount - 1; i++)
                pManager[i].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("BeamAtts", "A", "Attributes of Beam", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // These starting values stand for inputs that deliver no data: empty name, empty
            // colour, zero offsets, ids and group of 1, and tolerance 0.
            GH_String name = new GH_String("");
            GH_Colour colour = new GH_Colour(System.Drawing.Color.Empty);
            GH_Integer ghid = new GH_Integer(0);
            // j goes up by one per read and reaches 11 after the last one, so a new input must be
            // registered and read at the same position.
            int j = 0;
            DA.GetData(j++, ref name);
            GH_ElemRelease releaseA = new GH_ElemRelease(), releaseB = new GH_ElemRelease();
            DA.GetData(j++, ref releaseA);
            DA.GetData(j++, ref releaseB);
            GH_Vector offsetA = new GH_Vector(new Vector3d());
            GH_Vector offsetB = new GH_Vector(new Vector3d());
            DA.GetData(j++, ref offsetA);
            DA.GetData(j++, ref offsetB);
            DA.GetData(j++, ref colour);
            GH_Integer NID = new GH_Integer(1), BID= new GH_Integer(1);
            DA.GetData(j++, ref NID);
            DA.GetData(j++, ref BID);
            GH_Number coincidentnodeid = new GH_Number(0);
            DA.GetData(j++, ref coincidentnodeid);
            GH_BeamType type = new GH_BeamType();
            DA.GetData(j++, ref type);
            GH_Integer group = new GH_Integer(1);
            DA.GetData(j++, ref group);
            // The argument order differs from the input order: beam id comes first, then name,
            // group, colour, a literal false, type, node id, both releases, both offsets and the
            // tolerance.
            GH_BeamAtts attach = new GH_BeamAtts(new StructElem.StructCurveElemAtts(BID.Value, name.Value, group.Value, colour.Value, false, type.Value, NID.Value, releaseA.Value, releaseB.Value, offsetA.Value, offsetB.Value, coincidentnodeid.Value));
            DA.SetData(0, attach);
        }
        /// <summary>
        /// Writes nothing beyond what the base class writes.
        /// </summary>
        public override bool Write(GH_IWriter writer) { return base.Write(writer); }
        /// <summary>
        /// This fixed GUID identifies the component in saved documents, so changing it breaks files
        /// that already use it.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{747faa49-d02c-4d4d-bfd3-3f5e257aed02}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mBeamAtt; } }
    }
}
