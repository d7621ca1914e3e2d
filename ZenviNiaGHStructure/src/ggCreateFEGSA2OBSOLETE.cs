/*
 * Hidden Grasshopper component that builds structural finite elements from a 2D property, a group,
 * three or four nodes or points, a shape acceptance value and optional attributes, using
 * pelnoVan.allocateFE. SolveInstance turns the property into an integer ID and every node into
 * either an ID or a point, and returns without output at the first input it cannot resolve. One
 * allocation call may yield one element or two, and both cases feed the single output. Allocated
 * IDs are stored in mExistData, and ClearData releases them through pelnoVan.releaseFE.
 */
using System;
using System.Collections.Generic;
using System.Linq;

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
    /// mExistData, inherited from valroLixCompStructureElement, is filled by SolveInstance and
    /// emptied by ClearData.
    /// </summary>
    public class ggCreateFEGSA2OBSOLETE : valroLixCompStructureElement
    {
        public ggCreateFEGSA2OBSOLETE() : base(valroLix.mPref + "CreateFiniteElement", "ggFE", "Create Structural Finite Element from points") { }
        /// <summary>
        /// Hidden exposure keeps the component off the toolbar.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        /// <summary>
        /// Hands each recorded element ID back to pelnoVan.releaseFE before clearing, so the
        /// elements from the last solution are not left allocated.
        /// </summary>
        public override void ClearData() { for (int i = 0; i < mExistData.Count; i++) pelnoVan.releaseFE(mExistData[i]); mExistData.Clear(); base.ClearData(); }
        /// <summary>
        /// Indexes are 0 property, 1 group, 2 to 5 nodes, 6 shape and 7 attributes. SolveInstance
        /// relies on these positions.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Prop", "P", "Struct 2D Property", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Group", "G", "Group id of Finite Element", GH_ParamAccess.item, 1);
            pManager.AddGenericParameter(ggElement.sGH_Node, "N1", "First Node or Point", GH_ParamAccess.item);
            pManager.AddGenericParameter(ggElement.sGH_Node + " 2", "N2", "Second Node or Point", GH_ParamAccess.item);
            pManager.AddGenericParameter(ggElement.sGH_Node + " 3", "N3", "Third Node or Point", GH_ParamAccess.item);
            pManager.AddGenericParameter(ggElement.sGH_Node + " 4", "N4", "Fourth Node or Point", GH_ParamAccess.item);
            // The same enum names build the Shape description and configure parameter 6, the Shape
            // input added on the next line.
            string[] v = Enum.GetNames(typeof(GSA2dElem.ShapeCheckAcceptance));
            pManager.AddIntegerParameter("Shape", "S", "ShapeAcceptance for splitting quads" + valroLixBasic.summarizeEnum(v), GH_ParamAccess.item, 0);
            valroLixBasic.setIntParameterWithEnum(pManager[6] as Grasshopper.Kernel.Parameters.Param_Integer, v);
            pManager.AddGenericParameter(ggElement.mGH_FiniteElemAtt, "Atts", "Finite Element Attributes", GH_ParamAccess.item);
            // Only N4 and the attributes are optional. A missing property, N1, N2 or N3 means no
            // element.
            pManager[5].Optional = pManager[7].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("StructureFiniteElement", "E", "Structural Finite Element", GH_ParamAccess.item); }
        /// <summary>
        /// Resolves inputs one at a time, giving up silently on anything unusable, and then
        /// allocates.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo gh_prop = null;
            if (!DA.GetData(0, ref gh_prop)) return;
            // The property ID comes from a GH_Struct2dProp, from a GH_Integer, or from a
            // successful cast to int. A failed cast returns before any node is read.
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
            // A node given as an ID leaves its point Unset, and a node given as a point keeps a
            // negative placeholder ID. For example, points on every node pass IDs -1, -2, -3 and
            // -4.
            int id1 = -1, id2 = -2, id3 = -3, id4 = -4;
            Point3d pt = new Point3d();
            // The nesting means N1 to N3 are all required, and each can be an integer ID, a
            // GH_Node or anything convertible to a point.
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
                        // When N4 is absent, id4 stays -4 and point4 stays Unset.
                        if (DA.GetData(5, ref gh_node4))
                        {
                            if (gh_node4 is GH_Integer) id4 = ((GH_Integer)gh_node4).Value;
                            else if (gh_node4 is GH_Node) id4 = ((GH_Node)gh_node4).Value.ID;
                            else if (GH_Convert.ToPoint3d_Primary(gh_node4, ref pt) || GH_Convert.ToPoint3d_Secondary(gh_node4, ref pt)) point4 = pt;
                            else return;
                        }
                        // ALL is kept only when no shape integer is read; otherwise the number is
                        // cast to the enum.
                        GSA2dElem.ShapeCheckAcceptance shapeAccept = GSA2dElem.ShapeCheckAcceptance.ALL;
                        int shape = 0;
                        if (DA.GetData(6, ref shape)) try { shapeAccept = (GSA2dElem.ShapeCheckAcceptance)shape; } catch (System.Exception) { }
                        // A default attributes object is used unless Atts supplies one.
                        GH_FiniteElemAtts ghFEA = new GH_FiniteElemAtts();
                        DA.GetData(7, ref ghFEA);
                        // The group input replaces the attributes' group only when it is above
                        // zero. With G = 1 the group becomes 1, and with G = 0 it is left as it
                        // was.
                        if (group > 0) ghFEA.Value.mGroup = group;
                        GSA2dElem extra2d = null;
                        GSA2dElem.ShapeCheckAcceptance actualShapeCheck = GSA2dElem.ShapeCheckAcceptance.ALL;
                        // Besides the element or null, allocateFE can return a second element in
                        // extra2d.
                        GSA2dElem st2d = pelnoVan.allocateFE(prop, id1, id2, id3, id4, point1, point2, point3, point4, null, Vector3d.Unset, ghFEA.Value, ref extra2d, shapeAccept, out actualShapeCheck);
                        if (st2d != null)
                        {
                            List<GH_FiniteElem> lsFE = new List<GH_FiniteElem>() { new GH_FiniteElem(st2d) };
                            // Recording the ID here ties its lifetime to this component until
                            // ClearData runs.
                            mExistData.Add(st2d.ID);
                            // A pair goes out as a two-item list, and a single element goes out as
                            // one item.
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
        /// This GUID is how saved definitions find the component, so it must stay the same.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{4355d54d-feca-433b-86a9-5c7784ab9092}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mAddFE; } }
    }
}
