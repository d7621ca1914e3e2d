/*
 * Grasshopper component that turns a 2D property, a group, three or four nodes or points, a shape
 * acceptance value, attributes and an optional member into structural finite elements allocated by
 * pelnoVan.allocateFE. SolveInstance resolves the property to an integer ID and each node to
 * either an ID or a point, then makes one allocation call. When that call also yields a second
 * element, both go out together as a list. Every allocated ID is kept in mExistData so that
 * ClearData can hand it back to pelnoVan.releaseFE before the next solution.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

using Rhino.Geometry;

using ZenviNia.Structure;
using ZenviNia.Structure.GSA;
using ZenviNia.Structure.Elements;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Only SolveInstance allocates elements. mExistData is not declared here, so it comes from
    /// valroLixCompStructureElement, and it holds the element IDs this component owns until
    /// ClearData releases them.
    /// </summary>
    public class ggCreateFE : valroLixCompStructureElement
    {
        public ggCreateFE() : base(valroLix.mPref + "CreateFiniteElement", "ggFE", "Create Structural Finite Element from points") { }
        /// <summary>
        /// Quinary exposure places the component in the fifth section of its toolbar panel.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
        /// <summary>
        /// Releases every element ID recorded by earlier solutions, then empties the list and calls
        /// the base, so a recompute does not leave the previous elements allocated.
        /// </summary>
        public override void ClearData() { for (int i = 0; i < mExistData.Count; i++) pelnoVan.releaseFE(mExistData[i]); mExistData.Clear(); base.ClearData(); }
        /// <summary>
        /// Input order is fixed: 0 property, 1 group, 2 to 5 nodes, 6 shape, 7 attributes, 8
        /// member. SolveInstance reads by these indexes, so inserting an input shifts every later
        /// read.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Prop", "P", "Struct 2D Property", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Group", "G", "Group id of Finite Element", GH_ParamAccess.item, 1);
            pManager.AddGenericParameter(ggElement.sGH_Node, "N1", "First Node or Point", GH_ParamAccess.item);
            pManager.AddGenericParameter(ggElement.sGH_Node + " 2", "N2", "Second Node or Point", GH_ParamAccess.item);
            pManager.AddGenericParameter(ggElement.sGH_Node + " 3", "N3", "Third Node or Point", GH_ParamAccess.item);
            pManager.AddGenericParameter(ggElement.sGH_Node + " 4", "N4", "Fourth Node or Point", GH_ParamAccess.item);
            // The enum names feed both the Shape description and the setup of parameter 6, which
            // is the Shape input registered just before that setup call.
            string[] v = Enum.GetNames(typeof(GSA2dElem.ShapeCheckAcceptance));
            pManager.AddIntegerParameter("Shape", "S", "ShapeAcceptance for splitting quads" + valroLixBasic.summarizeEnum(v), GH_ParamAccess.item, 0);
            valroLixBasic.setIntParameterWithEnum(pManager[6] as Grasshopper.Kernel.Parameters.Param_Integer, v);
            pManager.AddGenericParameter(ggElement.mGH_FiniteElemAtt, "Atts", "Finite Element Attributes", GH_ParamAccess.item);
            pManager.AddGenericParameter(valroLix.mGH_Member, "Member", "Member associated with element, advanced use only", GH_ParamAccess.item);
            // Only the fourth node, the attributes and the member may be left empty. Group and
            // shape have defaults, so the solve stops only on a missing property or a missing
            // first, second or third node.
            pManager[5].Optional = pManager[7].Optional = pManager[8].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("StructureFiniteElement", "E", "Structural Finite Element", GH_ParamAccess.item); }
        /// <summary>
        /// Reads the inputs in order and returns with no output at the first one that cannot be
        /// resolved, then allocates one element or a pair.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo gh_prop = null;
            if (!DA.GetData(0, ref gh_prop)) return;
            // The property becomes an integer ID from a GH_Struct2dProp, from a plain integer, or
            // from any goo that casts to int. Anything else ends the solve with no output.
            int prop = 1;
            GH_Struct2dProp s2d = gh_prop as GH_Struct2dProp;
            if (s2d != null) prop = s2d.Value.ID;
            else if (gh_prop is GH_Integer) prop = ((GH_Integer)gh_prop).Value;
            else
            {
                int id = 0;
                if (gh_prop.CastTo<int>(out id)) prop = id;
                else return;
            }
            int group = 1;
            DA.GetData(1, ref group);

            IGH_Goo gh_node1 = null, gh_node2 = null, gh_node3 = null, gh_node4 = null;
            Point3d point1 = Point3d.Unset, point2 = Point3d.Unset, point3 = Point3d.Unset, point4 = Point3d.Unset;
            // Each node ends up as an ID, leaving its point Unset, or as a point, leaving its ID
            // at a distinct negative default. For example, a point on N2 passes id2 = -2 with
            // point2 set.
            int id1 = -1, id2 = -2, id3 = -3, id4 = -4;
            Point3d pt = new Point3d();
            // Nodes are read in nested order, so N1, N2 and N3 must all be present and resolvable
            // before anything is allocated.
            if (DA.GetData(2, ref gh_node1))
            {
                if (gh_node1 is GH_Integer) id1 = ((GH_Integer)gh_node1).Value;
                else if (gh_node1 is GH_Node) id1 = ((GH_Node)gh_node1).Value.ID;
                else if (GH_Convert.ToPoint3d(gh_node1, ref pt, GH_Conversion.Both)) point1 = pt;
                else return;
                if (DA.GetData(3, ref gh_node2))
                {
                    if (gh_node2 is GH_Integer) id2 = ((GH_Integer)gh_node2).Value;
                    else if (gh_node2 is GH_Node) id2 = ((GH_Node)gh_node2).Value.ID;
                    else if (GH_Convert.ToPoint3d_Primary(gh_node2, ref pt) || GH_Convert.ToPoint3d_Secondary(gh_node2, ref pt)) point2 = pt;
                    else return;
                    if (DA.GetData(4, ref gh_node3))
                    {
                        if (gh_node3 is GH_Integer) id3 = ((GH_Integer)gh_node3).Value;
                        else if (gh_node3 is GH_Node) id3 = ((GH_Node)gh_node3).Value.ID;
                        else if (GH_Convert.ToPoint3d_Primary(gh_node3, ref pt) || GH_Convert.ToPoint3d_Secondary(gh_node3, ref pt)) point3 = pt;
                        else return;
                        // N4 is optional. Without it, id4 stays -4 and point4 stays Unset.
                        if (DA.GetData(5, ref gh_node4))
                        {
                            if (gh_node4 is GH_Integer) id4 = ((GH_Integer)gh_node4).Value;
                            else if (gh_node4 is GH_Node) id4 = ((GH_Node)gh_node4).Value.ID;
                            else if (GH_Convert.ToPoint3d_Primary(gh_node4, ref pt) || GH_Convert.ToPoint3d_Secondary(gh_node4, ref pt)) point4 = pt;
                            else return;
                        }
                        // If no shape value is read, acceptance stays ALL. Otherwise the integer
                        // is cast straight to the enum.
                        GSA2dElem.ShapeCheckAcceptance shapeAccept = GSA2dElem.ShapeCheckAcceptance.ALL;
                        int shape = 0;
                        if (DA.GetData(6, ref shape)) try { shapeAccept = (GSA2dElem.ShapeCheckAcceptance)shape; } catch (System.Exception) { }
                        // Attributes start as a fresh default and are replaced only when the Atts
                        // input has data.
                        GH_FiniteElemAtts ghFEA = new GH_FiniteElemAtts();
                        DA.GetData(7, ref ghFEA);
                        // A positive group overrides the attributes' own group. With G = 0 or a
                        // negative value, the group from Atts, or the default, is kept.
                        if (group > 0) ghFEA.Value.mGroup = group;
                        GSA2dElem extra2d = null;
                        GSA2dElem.ShapeCheckAcceptance actualShapeCheck = GSA2dElem.ShapeCheckAcceptance.ALL;
                        // allocateFE returns the element or null, and it may also hand back a
                        // second element through extra2d. The null and Vector3d.Unset arguments
                        // are passed fixed.
                        GSA2dElem st2d = pelnoVan.allocateFE(prop, id1, id2, id3, id4, point1, point2, point3, point4, null, Vector3d.Unset, ghFEA.Value, ref extra2d, shapeAccept, out actualShapeCheck);
                        if (st2d != null)
                        {
                            List<GH_FiniteElem> lsFE = new List<GH_FiniteElem>() { new GH_FiniteElem(st2d) };
                            // The ID is recorded at once so that ClearData can release it.
                            mExistData.Add(st2d.ID);
                            GH_Member ghMember = null;
                            // The member ID is set on the first element only, and only when a
                            // member is actually supplied.
                            if (DA.GetData(8, ref ghMember) && ghMember != null)
                                st2d.MemberId = ghMember.Value.ID;
                            // With a second element, both go out as a list on the one output;
                            // otherwise a single item is set.
                            if (extra2d != null)
                            {
                                lsFE.Add(new GH_FiniteElem(extra2d));
                                mExistData.Add(extra2d.ID);
                                DA.SetDataList(0, lsFE);
                            }
                            else DA.SetData(0, lsFE[0]);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Grasshopper identifies the component in saved definitions by this GUID, so changing it
        /// detaches existing files from this component.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("7b5bcd3c-2750-46b7-94dd-46cab196cf42"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mAddFE; } }
    }
}
