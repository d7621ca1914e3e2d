/*
 * Grasshopper component that reads ten optional inputs and wraps them in a single beam attributes
 * object. The inputs are name, end releases, end offsets, colour, lowest node and beam ids, beam
 * type and group. It matches ggBeamAttsSS2_OBSOLETE without the coincident node tolerance input,
 * and passes 0 for that value instead. Inputs are read by a running index, so the registration
 * order and the read order have to match.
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
    public class ggBeamAttsSS_OBSOLETE : valroLixCompStructureAttributeCurve
    {
        public ggBeamAttsSS_OBSOLETE() : base(valroLix.mPref + "BeamAtts", "ggBA", "Create Beam Attributes") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Default releases stored as persistent data keep unconnected release inputs from
            // being empty.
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
            ggParamBeamType param = new ggParamBeamType();
            pManager.AddParameter(param, "Beam Type", "BT", "GSA Beam Type", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Group", "G", "Beam Group ID", GH_ParamAccess.item);
            // Indices 8 and 9 are beam type and group, one lower than in the SS2 variant because
            // this component has no tolerance input.
            pManager[8].Optional = pManager[9].Optional = true;
            // Covers every input but the last, group, which the previous statement already made
            // optional.
            for (int i = 0; i < pManager.ParamCount - 1; i++)
                pManager[i].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("BeamAtts", "A", "Attributes of Beam", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Defaults for inputs without data: empty name, empty colour, zero offsets, and ids
            // and group of 1.
            GH_String name = new GH_String("");
            GH_Colour colour = new GH_Colour(System.Drawing.Color.Empty);
            GH_Integer ghid = new GH_Integer(0);
            // Each read advances j, so reads follow the input order from 0 to 9.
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
            GH_BeamType type = new GH_BeamType();
            DA.GetData(j++, ref type);
            GH_Integer group = new GH_Integer(1);
            DA.GetData(j++, ref group);
            // The last argument, which the SS2 variant fills from its tolerance input, is fixed at
            // 0 here; the others follow the same order as in SS2.
            GH_BeamAtts attach = new GH_BeamAtts(new StructElem.StructCurveElemAtts(BID.Value, name.Value, group.Value, colour.Value, false, type.Value, NID.Value, releaseA.Value, releaseB.Value, offsetA.Value, offsetB.Value, 0));
            DA.SetData(0, attach);
        }
        public override bool Write(GH_IWriter writer) { return base.Write(writer); }
        /// <summary>
        /// Its GUID differs from the SS2 variant's, so the two load as separate component types.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{7532fc41-b25a-4727-a9d4-f963d69979e6}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mBeamAtt; } }
    }
}
