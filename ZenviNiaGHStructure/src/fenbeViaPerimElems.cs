/*
 * Two Grasshopper components pass a path curve and a brep to pelnoVan generators and output the
 * beams, section properties and nodes those generators return. One calls generatePerimeterBeams
 * with a segment count and a detection tolerance. The other calls generateLineSegBeams with a
 * thickness, a segment count and an offset flag. Both fall back to a single default entry when no
 * beam or section attributes are wired. Non-null results are wrapped for output, and their IDs go
 * into three lists that ClearData releases before the base clear.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Grasshopper.Kernel;

using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;
using Rhino.Geometry;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using ZenviNia.SolviFen;

namespace ZenviNia.GH.Structure
{
    public class fenbeViaGenPerimBeams : valroLixCompStructureElement
    {
        /// <summary>
        /// Node IDs returned by the generator. mExistData holds the beam element IDs and mSections
        /// the section property IDs; ClearData releases all three.
        /// </summary>
        internal List<int> mNodes = new List<int>();
        internal List<int> mSections = new List<int>();
        public fenbeViaGenPerimBeams()
          : base(valroLix.mPref+"GeneratePerimBeams", "ggPB", "Generate Curve Elements From Brep")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        /// <summary>
        /// Beams are released first, then nodes, then section properties. Each list is emptied
        /// after its loop so a later clear does not release the same IDs again.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseElement(mExistData[i]);
            mExistData.Clear();
            for (int i = 0; i < mNodes.Count; i++)
                pelnoVan.releaseNode(mNodes[i]);
            mNodes.Clear();
            for (int i = 0; i < mSections.Count; i++)
                pelnoVan.releaseSectionProperty(mSections[i]);
            mSections.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddCurveParameter("Path Curve", "P", "Path Curve", GH_ParamAccess.item);
            pManager.AddBrepParameter("Brep", "B", "Brep", GH_ParamAccess.item);
            pManager.AddGenericParameter("Material", "M", "Optional Property Material, defaults to Steel", GH_ParamAccess.item);
            // The material at index 2 is marked optional straight after being added; the later
            // line marks Points and both attribute lists optional.
            pManager[2].Optional = true;
            pManager.AddIntegerParameter("Number of Segments", "N", "Number of elements to generate", GH_ParamAccess.item, 5);
            pManager.AddNumberParameter("Points", "P", "Explicit Points on member required for element end", GH_ParamAccess.list);
            pManager.AddGenericParameter("Beam Atts", "A", "Attributes of beam", GH_ParamAccess.list);
            pManager.AddGenericParameter("Section Prop Atts", "A", "Section Prop Atts", GH_ParamAccess.list);
            // The default tolerance is 0.005 multiplied by mScaleToCAD. The value actually read is
            // multiplied by mScaleFromCAD before the generator call.
            pManager.AddNumberParameter("Tolerance for geometry detection", "T", "Tolerance for converting Geometry to user profile", GH_ParamAccess.item, 0.005 * SolviFen.SolviFen.mScaleToCAD);
            pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("Structure Model Beam", "B", "Structural Model Beam", GH_ParamAccess.list);
            pManager.AddGenericParameter("Structure Sections", "S", "Structure Sections", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Structure Nodes", "N", "Structre Nodes", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Curve gc = null;
            // Path curve, brep, segment count and tolerance must all be read. If any read fails,
            // the outputs stay empty and no new IDs are recorded.
            if (DA.GetData(0, ref gc))
            {
                GH_Brep gb = null;
                if (DA.GetData(1, ref gb))
                {
                    GH_StructMaterial gmat = null;
                    StructMaterial mat = null;
                    if (DA.GetData(2, ref gmat))
                        mat = gmat.Value;
                    GH_Integer gi = null;
                    if (DA.GetData(3, ref gi))
                    {
                        List<GH_Point> pts = new List<GH_Point>();
                        DA.GetDataList<GH_Point>(4, pts);
                        List<GH_BeamAtts> batts = new List<GH_BeamAtts>();
                        List<GH_StructPropSecParams> sectatts = new List<GH_StructPropSecParams>();
                        DA.GetDataList<GH_BeamAtts>(5, batts);
                        DA.GetDataList<GH_StructPropSecParams>(6, sectatts);
                        GH_Number gtol = null;
                        if (DA.GetData(7, ref gtol))
                        {
                            List<Rhino.Geometry.Point3d> points = new List<Rhino.Geometry.Point3d>();
                            List<StructElem.StructCurveElemAtts> beams = new List<StructElem.StructCurveElemAtts>();
                            // With no beam attributes connected, one default StructCurveElemAtts
                            // is supplied, so the generator always receives at least one entry.
                            // Wired values are copied in their input order.
                            if (batts.Count > 0)
                                for (int i = 0; i < batts.Count; i++)
                                    beams.Add(batts[i].Value);
                            else
                                beams.Add(new StructElem.StructCurveElemAtts());
                            List<StructPropSec.Parameters> secs = new List<StructPropSec.Parameters>();
                            // Same fallback for sections: one default Parameters object when the
                            // list is empty.
                            if (sectatts.Count > 0)
                                for (int i = 0; i < sectatts.Count; i++)
                                    secs.Add(sectatts[i].Value);
                            else
                                secs.Add(new StructPropSec.Parameters());
                            // These three lists are filled by the generator through its ref
                            // parameters.
                            List<StructNode> usedNodes = new List<StructNode>();
                            List<IStructBeam> newBeams = new List<IStructBeam>();
                            List<StructPropSec> newSecs = new List<StructPropSec>();
                            pelnoVan.generatePerimeterBeams(gc.Value, gb.Value, mat, gi.Value, points, beams, secs, gtol.Value * SolviFen.SolviFen.mScaleFromCAD, ref usedNodes, ref newBeams, ref newSecs);
                            // Capacities match the returned counts, but null entries are skipped
                            // below, so an output position can differ from the position in the
                            // returned list.
                            List<GH_Node> nodes = new List<GH_Node>(usedNodes.Count);
                            List<GH_Beam> outBeams = new List<GH_Beam>(newBeams.Count);
                            List<GH_StructPropSec> outSecs = new List<GH_StructPropSec>(newSecs.Count);
                            // Each non-null node is output and its ID added to mNodes so ClearData
                            // can release it. The beam and section loops below do the same with
                            // mExistData and mSections.
                            for (int i = 0; i < usedNodes.Count;i++)
                                if (usedNodes[i] != null)
                                {
                                    nodes.Add(new GH_Node(usedNodes[i]));
                                    mNodes.Add(usedNodes[i].ID);
                                }
                            for (int i = 0; i < newBeams.Count; i++)
                                if (newBeams[i] != null)
                                {
                                    outBeams.Add(new GH_Beam(newBeams[i]));
                                    mExistData.Add(newBeams[i].ID);
                                }
                            for (int i = 0; i < newSecs.Count; i++)
                                if (newSecs[i] != null)
                                {
                                    outSecs.Add(new GH_StructPropSec(newSecs[i]));
                                    mSections.Add(newSecs[i].ID);
                                }
                            // Outputs go out as beams, sections, nodes, an order that differs from
                            // the generator's ref lists (nodes, beams, sections).
                            DA.SetDataList(0, outBeams);
                            DA.SetDataList(1, outSecs);
                            DA.SetDataList(2, nodes);
                        }
                    }
                }
            }
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{C505383F-6DDE-4eaa-952E-FC49F06D4219}"); }
        }
        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.props;
    }

    /// <summary>
    /// Builds beams of a given thickness along a path curve against a brep through
    /// generateLineSegBeams. Tracking, fallback attributes and release work as in
    /// fenbeViaGenPerimBeams.
    /// </summary>
    public class fenbeViaGenLineSegmentBeams : valroLixCompStructureElement
    {
        /// <summary>
        /// Node and section IDs from generateLineSegBeams, released by ClearData together with the
        /// beam IDs in mExistData.
        /// </summary>
        internal List<int> mNodes = new List<int>();
        internal List<int> mSections = new List<int>();
        public fenbeViaGenLineSegmentBeams()
          : base(valroLix.mPref+"GenerateLineSegmentBeams", "ggLSB", "Create Line Segment Beam")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        /// <summary>
        /// Releases elements, then nodes, then sections, emptying each list after its loop so no ID
        /// is released twice.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseElement(mExistData[i]);
            mExistData.Clear();
            for (int i = 0; i < mNodes.Count; i++)
                pelnoVan.releaseNode(mNodes[i]);
            mNodes.Clear();
            for (int i = 0; i < mSections.Count; i++)
                pelnoVan.releaseSectionProperty(mSections[i]);
            mSections.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddCurveParameter("Path Curve", "P", "Path Curve", GH_ParamAccess.item);
            pManager.AddBrepParameter("Brep", "B", "Brep", GH_ParamAccess.item);
            pManager.AddNumberParameter("Thickness", "T", "Thickness", GH_ParamAccess.item);
            pManager.AddGenericParameter("Material", "M", "Optional Property Material, defaults to Steel", GH_ParamAccess.item);
            // The material at index 3 may be left out. Index 5 is the offset flag and 6 and 7 are
            // the attribute lists, all marked optional below.
            pManager[3].Optional = true;
            pManager.AddIntegerParameter("Number of Segments", "S", "Number of Segments", GH_ParamAccess.item, 5);
            pManager.AddBooleanParameter("Offset segment lines", "O", "Offset segment lines half thickness", GH_ParamAccess.item, true);
            pManager.AddGenericParameter("Beam Atts", "A", "Attributes of beam", GH_ParamAccess.list);
            pManager.AddGenericParameter("Section Prop Atts", "A", "Section Prop Atts", GH_ParamAccess.list);
            // The segment count at index 4 is not marked optional but defaults to 5.
            pManager[5].Optional = pManager[6].Optional = pManager[7].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("Structure Model Beam", "B", "Structural Model Beam", GH_ParamAccess.list);
            pManager.AddGenericParameter("Structure Sections", "S", "Structure Sections", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Structure Nodes", "N", "Structre Nodes", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Curve gc = null;
            if (DA.GetData(0, ref gc))
            {
                GH_Brep gb = null;
                if (DA.GetData(1, ref gb))
                {
                    GH_Number gnt = null;
                    // Thickness has no default; without it nothing is generated and the outputs
                    // stay empty.
                    if (DA.GetData(2, ref gnt))
                    {
                        GH_StructMaterial gmat = null;
                        StructMaterial mat = null;
                        if (DA.GetData(3, ref gmat))
                            mat = gmat.Value;
                        GH_Integer gi = null;
                        if (DA.GetData(4, ref gi))
                        {
                            // The flag starts true, matching the registered default, so a failed
                            // read still passes true to the generator.
                            GH_Boolean ghb = new GH_Boolean(true);
                            DA.GetData(5, ref ghb);
                            List<GH_BeamAtts> batts = new List<GH_BeamAtts>();
                            List<GH_StructPropSecParams> sectatts = new List<GH_StructPropSecParams>();
                            DA.GetDataList<GH_BeamAtts>(6, batts);
                            DA.GetDataList<GH_StructPropSecParams>(7, sectatts);
                            List<StructNode> usedNodes = new List<StructNode>();
                            List<IStructBeam> newBeams = new List<IStructBeam>();
                            List<StructPropSec> newSecs = new List<StructPropSec>();
                            List<StructElem.StructCurveElemAtts> beams = new List<StructElem.StructCurveElemAtts>();
                            // One default beam attribute set and one default section parameter set
                            // stand in for empty input lists, so the generator always gets at
                            // least one of each.
                            if (batts.Count > 0)
                                for (int i = 0; i < batts.Count; i++)
                                    beams.Add(batts[i].Value);
                            else
                                beams.Add(new StructElem.StructCurveElemAtts());
                            List<StructPropSec.Parameters> secs = new List<StructPropSec.Parameters>();
                            if (sectatts.Count > 0)
                                for (int i = 0; i < sectatts.Count; i++)
                                    secs.Add(sectatts[i].Value);
                            else
                                secs.Add(new StructPropSec.Parameters());
                            // Thickness is multiplied by mScaleFromCAD before the call, as the
                            // perimeter component does with its tolerance. The curve, brep, count
                            // and flag go through as read.
                            pelnoVan.generateLineSegBeams(gc.Value, gb.Value, gnt.Value * SolviFen.SolviFen.mScaleFromCAD, mat, gi.Value, ghb.Value, beams, secs, ref usedNodes, ref newBeams, ref newSecs);
                            List<GH_Node> nodes = new List<GH_Node>(usedNodes.Count);
                            List<GH_Beam> outBeams = new List<GH_Beam>(newBeams.Count);
                            List<GH_StructPropSec> outSecs = new List<GH_StructPropSec>(newSecs.Count);
                            // Only non-null results are wrapped and tracked, so ClearData releases
                            // exactly what was output, and positions may shift where nulls were
                            // skipped.
                            for (int i = 0; i < usedNodes.Count; i++)
                                if (usedNodes[i] != null)
                                {
                                    nodes.Add(new GH_Node(usedNodes[i]));
                                    mNodes.Add(usedNodes[i].ID);
                                }
                            for (int i = 0; i < newBeams.Count; i++)
                                if (newBeams[i] != null)
                                {
                                    outBeams.Add(new GH_Beam(newBeams[i]));
                                    mExistData.Add(newBeams[i].ID);
                                }
                            for (int i = 0; i < newSecs.Count; i++)
                                if (newSecs[i] != null)
                                {
                                    outSecs.Add(new GH_StructPropSec(newSecs[i]));
                                    mSections.Add(newSecs[i].ID);
                                }
                            // As in the perimeter component, outputs are beams at 0, sections at 1
                            // and nodes at 2.
                            DA.SetDataList(0, outBeams);
                            DA.SetDataList(1, outSecs);
                            DA.SetDataList(2, nodes);
                        }
                    }
                }
            }
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{527D24CC-596A-4377-8F93-7868F4D42CE4}"); }
        }
        protected override System.Drawing.Bitmap Icon => valroLix.mAddBeam;
    }
}
