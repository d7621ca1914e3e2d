/*
 * Three Grasshopper components that create structural members through pelnoVan and wrap each
 * result in GH_Member. Each one records the ID of the member it allocates in mExistData, and its
 * ClearData releases those IDs before Grasshopper recomputes. ggCreateMember_OBSOLETE needs a
 * property, a design, a restraint and two nodes. fenbeViaCreateMember1d takes its first end as a
 * centreline curve, node, integer node ID or point, and its orientation as a surface, node,
 * vector, point or integer. fenbeViaCreateMember1dSS_OBSOLETE builds member attributes from
 * optional end conditions and an effective length. In each SolveInstance the reads are nested, so
 * a missing required input ends the solve with no output.
 */
using System;
using System.Data;
using System.Drawing;
using Rhino.Geometry;
using Grasshopper.Kernel;
using Grasshopper.GUI.Canvas;
using Grasshopper;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters;
using ZenviNia.Structure;
using ZenviNia.Ifc;
using System.Windows.Forms;
using ZenviNia.Structure.Elements;

namespace ZenviNia.GH.Structure
{
    public class ggCreateMember_OBSOLETE : valroLixComp
    {
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        public ggCreateMember_OBSOLETE()
          : base(valroLix.mPref + "CreateMember Old", "ggMember", "Create Steel Linear Member", valroLix.mGHCat, valroLix.mGHSubCat + "Verify")
        { }
        /// <summary>
        /// Release each member recorded by earlier solves, then clear the list so no ID is released
        /// twice.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseMember(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddIntegerParameter("ID", "I", "Lowest Acceptable ID", GH_ParamAccess.item, 1);
            pManager.AddIntegerParameter("Prop", "P", "Model id of Section Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Design", "D", "Design", GH_ParamAccess.item);
            pManager.AddGenericParameter("Restraint", "R", "Restraint", GH_ParamAccess.item);
            pManager.AddGenericParameter("NodeA", "A", "First Node", GH_ParamAccess.item);
            pManager.AddGenericParameter("NodeB", "B", "Second Node", GH_ParamAccess.item);
            pManager.AddGenericParameter("Orientation", "O", "Orientation Node", GH_ParamAccess.item);
            pManager.AddNumberParameter("Angle", "A", "Section profile orientation Angle (Degrees)", GH_ParamAccess.item, 0.0);
            pManager.AddBooleanParameter("Beam", "B", "Beam if true, column if false", GH_ParamAccess.item, true);
            pManager.AddGenericParameter("Member Atts", "A", "Attributes of Member", GH_ParamAccess.item);
            // Orientation (index 6) and Member Atts (index 9) are optional; Angle and Beam fall
            // back to their registered defaults of 0 degrees and true.
            pManager[6].Optional = pManager[9].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Structure Member", "B", "Structural Member", GH_ParamAccess.item);
        }

        /// <summary>
        /// Each required input is read inside the previous success branch, so the member is
        /// allocated only when property, design, restraint and both nodes are all present.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double angle = 0;
            int id = 1, prop = 0;
            // The ID keeps 1 if the read fails, which matches the registered default.
            DA.GetData(0, ref id);
            if (DA.GetData(1, ref prop))
            {
                GH_SteelDesign design = null;
                if (DA.GetData(2, ref design))
                {
                    GH_SteelRestraintProperty restr = null;
                    if (DA.GetData(3, ref restr))
                    {
                        GH_Node nodeA = null;
                        GH_Node nodeB = null;
                        GH_Node nodeO = null;
                        if (DA.GetData(4, ref nodeA) && DA.GetData(5, ref nodeB))
                        {
                            bool beam = true;
                            DA.GetData(8, ref beam);
                            // Allocation takes only the IDs of the wrapped design, restraint and
                            // nodes; orientation and angle are then set on the returned member.
                            StructMember m = pelnoVan.allocateMember_Obsolete(id, prop, design.Value.ID,
                                restr.Value.ID, nodeA.Value.ID, nodeB.Value.ID, beam);
                            // The orientation node is optional, so OrientationNode is assigned
                            // only when one is supplied.
                            if (DA.GetData(6, ref nodeO))
                                m.OrientationNode = nodeO.Value.ID;
                            if (DA.GetData(7, ref angle))
                                m.RotationAngle = angle;
                            DA.SetData(0, new GH_Member(m));
                            // Record the member's ID so ClearData can release it on the next
                            // recompute.
                            this.mExistData.Add(m.ID);
                        }
                    }
                }
            }
        }
        public override Guid ComponentGuid { get { return new Guid("{2A350D46-FA8F-4C6A-81D2-14E141B4048B}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mAddBeam; } }
    }


    /// <summary>
    /// Unlike the other two components there is no ID input; the member's ID comes from the
    /// allocation, and the base gets only names and a description.
    /// </summary>
    public class fenbeViaCreateMember1d : valroLixCompStructureElement
    {
        public override GH_Exposure Exposure { get { return GH_Exposure.secondary; } }
        public fenbeViaCreateMember1d()
          : base(valroLix.mPref + "CreateMember1d", "ggMember1d", "Create Linear Member")
        { }
     
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddIntegerParameter("Prop", "P", "Model id of Section Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node 1/CL", "N1", "First Node", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node 2", "N2", "Second Node", GH_ParamAccess.item);
            pManager.AddGenericParameter("Orientation", "O", "Orientation Node, Vector or Surface Normal", GH_ParamAccess.item);
            pManager.AddNumberParameter("Angle", "A", "Section profile orientation Angle (Degrees)", GH_ParamAccess.item, 0.0);
            pManager.AddTextParameter("Name", "N", "Optional Name of Member", GH_ParamAccess.item);
            pManager.AddGenericParameter("Beam Atts", "BA", "Attributes for definition of Standard Beam Properties", GH_ParamAccess.item);
            pManager.AddGenericParameter("Member1d Atts", "A", "Attributes of Member 1d", GH_ParamAccess.item);
            pManager[6].Optional = pManager[7].Optional = true;
            // Optional inputs are Node 2, Orientation, Name, Beam Atts and Member1d Atts; Prop and
            // Node 1/CL are required, and Angle has a default of 0.
            pManager[5].Optional = pManager[2].Optional = pManager[3].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Member 1d", "m", "Structural Member 1d", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int mainProp = 0;
            double angle = 0;
            IGH_Goo nodeSGoo = null;
            IGH_Goo nodeEGoo = null;
            IGH_Goo orientGoo = null; // optional node, vector or surface normal
            Point3d ptS = Point3d.Unset, ptE = Point3d.Unset, ptO = Point3d.Unset;
            // Distinct negative sentinels mean no node ID was given for that role; the node
            // lookups below run only for positive IDs, so an end given as a point keeps its
            // sentinel and carries its geometry in ptS or ptE.
            int nodeS = -1, nodeE = -2, orientatID = -3;
            Curve clCurve = null;
            // Without a property ID nothing is allocated and the output stays empty.
            if (DA.GetData(0, ref mainProp))
            {
                Point3d tmpPt = new Point3d();
                if (DA.GetData(1, ref nodeSGoo)) // Centre Line Curve, Point3d or StructuralNode for single line member
                {
                    // The curve conversion is tried first; if it succeeds the input is a
                    // centreline, and Node 2 is never read.
                    if (!GH_Convert.ToCurve(nodeSGoo, ref clCurve, GH_Conversion.Both))
                    {
                        // An integer is taken as a node ID and a GH_Node gives its ID; anything
                        // else must convert to a point, or the solve ends with no output.
                        if (nodeSGoo is GH_Integer)
                            nodeS = ((GH_Integer)nodeSGoo).Value;
                        else if (nodeSGoo is GH_Node)
                            nodeS = ((GH_Node)nodeSGoo).Value.ID;
                        else
                        {
                            if (!GH_Convert.ToPoint3d(nodeSGoo, ref tmpPt, GH_Conversion.Both))
                                return;
                            ptS = tmpPt;
                        }
                    }
                    
                   
                    // Midpoint of the member, used as the base point for orientation. A node ID end
                    // is taken at its node's point.
                    Point3d midPt = new Point3d();
                    // Without a centreline the second end is required; if it is missing the solve
                    // returns and nothing is allocated.
                    if (clCurve == null)
                    {
                        if (DA.GetData(2, ref nodeEGoo))
                        {
                            if (nodeEGoo is GH_Integer)
                                nodeE = ((GH_Integer)nodeEGoo).Value;
                            else if (nodeEGoo is GH_Node)
                                nodeE = ((GH_Node)nodeEGoo).Value.ID;
                            else
                            {
                                if (!GH_Convert.ToPoint3d(nodeEGoo, ref tmpPt, GH_Conversion.Both))
                                    return;
                                ptE = tmpPt;
                            }
                            // A positive node ID is replaced by that node's point for the midpoint
                            // calculation; if RetrieveNode returns null, the previous value
                            // (Unset) stays.
                            if (nodeS > 0) ptS = pelnoVan.RetrieveNode(nodeS)?.Point ?? ptS;
                            if (nodeE > 0) ptE = pelnoVan.RetrieveNode(nodeE)?.Point ?? ptE;
                            // Example: ptS (0,0,0) and ptE (10,4,2) give midPt (5,2,1); if either
                            // end is still invalid, midPt stays at its default (0,0,0).
                            if (ptS.IsValid && ptE.IsValid)
                                midPt = new Point3d((ptS.X + ptE.X) / 2, (ptS.Y + ptE.Y) / 2, (ptS.Z + ptE.Z) / 2);                         
                        }
                        else
                            return;
                    }
                    else
                    {
                        // This is the point at the middle of the curve's parameter domain, which
                        // need not be the halfway point along its length.
                        Point3d pt = clCurve.PointAt(clCurve.Domain.Mid);
                        midPt = new Point3d(pt.X, pt.Y, pt.Z);
                    }
                    if (DA.GetData(3, ref orientGoo)) // optional node, vector or surface normal
                    {
                        Brep b = null;
                        Surface s = null;
                        // A brep is tried first, and a surface is turned into a brep, so both go
                        // through the same closest-point search.
                        if (!GH_Convert.ToBrep(orientGoo, ref b, GH_Conversion.Both))
                        {
                            if (GH_Convert.ToSurface(orientGoo, ref s, GH_Conversion.Both))
                                b = s.ToBrep();
                        }
                        if (b != null)
                        {
                            Point3d ptC;
                            ComponentIndex index = new ComponentIndex();
                            double u, v;
                            Vector3d normal;
                            // A maximum distance of 0 puts no limit on the search; the orientation
                            // point is midPt offset along the surface normal at the closest point,
                            // scaled by mScaleToCAD.
                            if (b.ClosestPoint(midPt, out ptC, out index, out u, out v, 0, out normal))
                                ptO = midPt + normal * ZenviNia.SolviFen.SolviFen.mScaleToCAD;
                            else
                                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Unable to detect orientation point!");
                        }
                        else if (orientGoo is IStructNode)
                            orientatID = ((IStructNode)orientGoo).ID;
                        else
                        {                            
                            // XAxis is only a placeholder; it is used only if the conversion
                            // succeeds and overwrites it.
                            Vector3d vector = Vector3d.XAxis;
                            if (GH_Convert.ToVector3d(orientGoo, ref vector, GH_Conversion.Both))
                            {
                                if (vector.IsValid)
                                {
                                    // Unitizing makes the offset length equal mScaleToCAD whatever
                                    // the input's magnitude, e.g. (0,3,4) becomes (0,0.6,0.8).
                                    vector.Unitize();
                                    ptO = midPt + vector * ZenviNia.SolviFen.SolviFen.mScaleToCAD;
                                }
                            }
                            else
                            {
                                // A point is used as the orientation point itself; otherwise an
                                // integer is read as a node ID, and input that is neither ends the
                                // solve with no output.
                                if (GH_Convert.ToPoint3d_Primary(orientGoo, ref tmpPt) || GH_Convert.ToPoint3d_Secondary(orientGoo, ref tmpPt))
                                    ptO = tmpPt;
                                else if (!GH_Convert.ToInt32(orientGoo, out orientatID, GH_Conversion.Both))
                                    return;
                                // ptO is set only when a point conversion succeeded.
                            }
                        }
                    }
                    // The angle keeps 0 when not read, matching the registered default.
                    DA.GetData(4, ref angle);
                }
                GH_BeamAtts beamAtts = new GH_BeamAtts();
                DA.GetData(6, ref beamAtts);
                string name = "";
                // The Name input is written after Beam Atts is read, so a supplied name replaces
                // the name carried in the attributes.
                if (DA.GetData(5, ref name))
                    beamAtts.Value.Name = name;
                GH_Member1DAtts mbrAtts = new GH_Member1DAtts();
                DA.GetData(7, ref mbrAtts);
                // Every form of end and orientation is passed; whichever was not supplied arrives
                // as its sentinel ID, Point3d.Unset or a null curve.
                StructMember mbr1d = pelnoVan.allocateMember1d(mainProp, nodeS, nodeE, ptS, ptE, clCurve, orientatID, ptO, angle, beamAtts.Value, mbrAtts.Value);
                DA.SetData(0, new GH_Member(mbr1d));
                // Record the ID so ClearData releases this member before the next solve.
                this.mExistData.Add(mbr1d.ID);
            }
        }

        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseMember(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid { get { return new Guid("{E496EBA7-1886-40A8-86BC-F8BCDD4056EE}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mAddBeam; } }
    }
    public class fenbeViaCreateMember1dSS_OBSOLETE : valroLixCompStructureElement
    {
        /// <summary>
        /// Hidden exposure keeps the component off the toolbar, while definitions that already
        /// contain it still load through its ComponentGuid.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        /// <summary>
        /// The names match fenbeViaCreateMember1d, so the two are told apart only by their
        /// ComponentGuid values.
        /// </summary>
        public fenbeViaCreateMember1dSS_OBSOLETE()
          : base(valroLix.mPref + "CreateMember1d", "ggMember1d", "Create Linear Member")
        { }
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseMember(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddIntegerParameter("ID", "I", "Lowest Acceptable ID", GH_ParamAccess.item, 1);
            string[] mts = Enum.GetNames(typeof(StructMember.MemberType));
            // The member type is chosen by integer over the MemberType enum names, with a default
            // of 2.
            pManager.AddIntegerParameter("Type", "T", "Type " + valroLixBasic.summarizeEnum(mts), GH_ParamAccess.item, 2);
            valroLixBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, mts);
            pManager.AddIntegerParameter("Prop", "P", "Model id of Section Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("NodeA", "A", "First Node", GH_ParamAccess.item);
            pManager.AddGenericParameter("NodeB", "B", "Second Node", GH_ParamAccess.item);
            pManager.AddGenericParameter("Orientation", "O", "Orientation Node", GH_ParamAccess.item);
            pManager.AddNumberParameter("Angle", "A", "Section profile orientation Angle (Degrees)", GH_ParamAccess.item, 0.0);
            pManager.AddGenericParameter("End1", "E", "End1 Condition", GH_ParamAccess.item);
            pManager.AddGenericParameter("End2", "E", "End2 Condition", GH_ParamAccess.item);
            pManager.AddGenericParameter("EffLen", "L", "Member Effective Length", GH_ParamAccess.item);
            pManager.AddGenericParameter("Member Atts", "A", "Attributes of Member" + valroLixBasic.NotImplementedMsg(), GH_ParamAccess.item);
            // Optional inputs are Orientation, End1, End2, EffLen and Member Atts; the property
            // and both nodes are required.
            pManager[5].Optional = pManager[7].Optional = pManager[8].Optional = true;
            pManager[9].Optional = pManager[10].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Structure Member", "m", "Structural Member", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double angle = 0;
            int id = 1, prop = 0, mbrTp = 0;
            DA.GetData(0, ref id);
            DA.GetData(1, ref mbrTp);

            if (DA.GetData(2, ref prop))
            {
                GH_Node nodeA = null;
                GH_Node nodeB = null;
                GH_Node nodeO = null;
                if (DA.GetData(3, ref nodeA) && DA.GetData(4, ref nodeB))
                {
                    StructMemberEnd end1 = null;
                    StructMemberEnd end2 = null;
                    GH_MemberEnd mptmp = null;
                    // The same holder is reused for both ends; `as` leaves an end null when the
                    // wrapped value is not a StructMemberEnd.
                    if (DA.GetData(7, ref mptmp) && mptmp != null)
                        end1 = mptmp.Value as StructMemberEnd;
                    if (DA.GetData(8, ref mptmp) && mptmp != null)
                        end2 = mptmp.Value as StructMemberEnd;
                    StructMember1d.MemberEffectiveLength eff = null;
                    GH_MemberEffectiveLength meltmp = null;
                    // The effective length stays null when EffLen is not supplied.
                    if (DA.GetData(9, ref meltmp))
                        eff = meltmp.Value;
                    // A fresh attribute set is built for each solve; end restraint IDs are filled
                    // only for ends that were supplied, and the effective length is assigned even
                    // when null.
                    StructMember1d.StructMember1dAtts atts = new StructMember1d.StructMember1dAtts();
                    if (end1 != null)
                        atts.mRestraintEnd1 = end1.ID;
                    if (end2 != null)
                        atts.mRestraintEnd2 = end2.ID;
                    atts.mEffectiveLength = eff;
                    // Allocation uses the node IDs and a new default StructCurveElemAtts;
                    // orientation and angle are applied to the returned member afterwards.
                    StructMember m = pelnoVan.allocateMember1d(id, prop, nodeA.Value.ID, nodeB.Value.ID, new StructElem.StructCurveElemAtts(), atts);
                    if (DA.GetData(5, ref nodeO))
                        m.OrientationNode = nodeO.Value.ID;
                    if (DA.GetData(6, ref angle))
                        m.RotationAngle = angle;
                    DA.SetData(0, new GH_Member(m));
                    // Record the member's ID for release in ClearData.
                    this.mExistData.Add(m.ID);
                }
            }
        }
        public override Guid ComponentGuid { get { return new Guid("5D61791C-CE11-4EEC-B557-7CC7BBFEF374"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mAddBeam; } }
    }

}
