/*
 * Hidden Grasshopper component that allocates structural finite elements from a 2D property, a
 * group, three or four nodes or points and an axis angle. Inputs are read through a counter that
 * starts at 1 and advances on each read, so reads must stay in registration order. Nodes resolve
 * to IDs or points exactly as the property resolves to an ID, and a failed resolution ends the
 * solve with no output. Attributes are built in place from the angle, and every element allocated
 * is recorded in mExistData for ClearData to release.
 */
using System;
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
    /// Hidden older component that takes an axis angle instead of an attributes input. It always
    /// uses the SEVEREWARNING shape check.
    /// </summary>
    public class ggCreateFESSGSA_OBSOLETE : valroLixCompStructureElement
    {
        /// <summary>
        /// The name, nickname and description passed to the base are what the user sees on the
        /// canvas.
        /// </summary>
        public ggCreateFESSGSA_OBSOLETE() : base(valroLix.mPref + "CreateFiniteElement", "ggFE", "Create Structural Finite Element from points") { }
        /// <summary>
        /// Hidden exposure keeps this component off the toolbar.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        /// <summary>
        /// Each element ID stored by a previous solution is released through pelnoVan.releaseFE,
        /// then the list is cleared before the base runs.
        /// </summary>
        public override void ClearData() { for (int i = 0; i < mExistData.Count; i++) pelnoVan.releaseFE(mExistData[i]); mExistData.Clear(); base.ClearData(); }
        /// <summary>
        /// Seven inputs: 0 property, 1 group, 2 to 5 nodes and 6 angle. SolveInstance reads them
        /// through a running counter in this same order.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Prop", "P", "Struct 2D Property", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Group", "G", "Group id of Finite Element", GH_ParamAccess.item, 1);
            // The group is optional, but it also has a default value of 1.
            pManager[1].Optional = true;
            pManager.AddGenericParameter(ggElement.sGH_Node, "N1", "First Node or Point", GH_ParamAccess.item);
            pManager.AddGenericParameter(ggElement.sGH_Node + " 2", "N2", "Second Node or Point", GH_ParamAccess.item);
            pManager.AddGenericParameter(ggElement.sGH_Node + " 3", "N3", "Third Node or Point", GH_ParamAccess.item);
            pManager.AddGenericParameter(ggElement.sGH_Node + " 4", "N4", "Fourth Node or Point", GH_ParamAccess.item);
            pManager.AddNumberParameter("Angle", "A", "Axis orientation Angle (Degrees)", GH_ParamAccess.item);
            // N4 and the angle may be empty. The property and N1 to N3 are needed for any output.
            pManager[5].Optional = pManager[6].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Structure Model Finite Element", "E", "Structural Model FE", GH_ParamAccess.item); }
        /// <summary>
        /// Returns without output whenever the property or a required node cannot be resolved.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo gh_prop = null;
            if (!DA.GetData(0, ref gh_prop)) return;
            // The property becomes an ID from a GH_Struct2dProp, a GH_Integer, or anything that
            // casts to int. Otherwise the solve ends here.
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
            // indexOffset is post-incremented on every read, so the group reads index 1, the nodes
            // 2 to 5 and the angle 6. Skipping or reordering a read shifts all later inputs.
            int indexOffset = 1;
            GH_Integer ghGroup = new GH_Integer(1);
            // If no group is read, a fresh GH_Integer of 1 is used.
            if (!DA.GetData<GH_Integer>(indexOffset++, ref ghGroup)) ghGroup = new GH_Integer(1);
            IGH_Goo gh_node1 = null, gh_node2 = null, gh_node3 = null, gh_node4 = null;
            Point3d point1 = Point3d.Unset, point2 = Point3d.Unset, point3 = Point3d.Unset, point4 = Point3d.Unset;
            // ID-form nodes leave their point Unset, and point-form nodes keep these negative IDs.
            // For example, N3 given as a point passes id3 = -3.
            int id1 = -1, id2 = -2, id3 = -3, id4 = -4;
            Point3d pt = new Point3d();
            // N1, N2 and N3 are each required by the nesting. Each one is accepted as an integer,
            // a GH_Node or a convertible point.
            if (DA.GetData(indexOffset++, ref gh_node1))
            {
                if (gh_node1 is GH_Integer) id1 = ((GH_Integer)gh_node1).Value;
                else if (gh_node1 is GH_Node) id1 = ((GH_Node)gh_node1).Value.ID;
                else if (GH_Convert.ToPoint3d(gh_node1, ref pt, GH_Conversion.Both)) point1 = pt;
                else return;
                if (DA.GetData(indexOffset++, ref gh_node2))
                {
                    if (gh_node2 is GH_Integer) id2 = ((GH_Integer)gh_node2).Value;
                    else if (gh_node2 is GH_Node) id2 = ((GH_Node)gh_node2).Value.ID;
                    else if (GH_Convert.ToPoint3d_Primary(gh_node2, ref pt) || GH_Convert.ToPoint3d_Secondary(gh_node2, ref pt)) point2 = pt;
                    else return;
                    if (DA.GetData(indexOffset++, ref gh_node3))
                    {
                        if (gh_node3 is GH_Integer) id3 = ((GH_Integer)gh_node3).Value;
                        else if (gh_node3 is GH_Node) id3 = ((GH_Node)gh_node3).Value.ID;
                        else if (GH_Convert.ToPoint3d_Primary(gh_node3, ref pt) || GH_Convert.ToPoint3d_Secondary(gh_node3, ref pt)) point3 = pt;
                        else return;
                        // N4 is read at index 5. When it is absent, id4 stays -4 and point4 stays
                        // Unset.
                        if (DA.GetData(indexOffset++, ref gh_node4))
                        {
                            if (gh_node4 is GH_Integer) id4 = ((GH_Integer)gh_node4).Value;
                            else if (gh_node4 is GH_Node) id4 = ((GH_Node)gh_node4).Value.ID;
                            else if (GH_Convert.ToPoint3d_Primary(gh_node4, ref pt) || GH_Convert.ToPoint3d_Secondary(gh_node4, ref pt)) point4 = pt;
                            else return;
                        }
                        // The angle stays 0 when none is supplied, and it is read at index 6.
                        double angleInDegrees = 0;
                        DA.GetData(indexOffset++, ref angleInDegrees);
                        GSA2dElem extra2d = null;
                        // The attributes are created here with fixed values, and only the angle
                        // comes from the inputs.
                        ZenviNia.Structure.Elements.StructElem.StructFiniteElemAtts atts = new ZenviNia.Structure.Elements.StructElem.StructFiniteElemAtts(1, "", 1, System.Drawing.Color.Empty,false, 1, new StructElementRelease[0], new Vector3d[0], 0, angleInDegrees,false);
                        GSA2dElem.ShapeCheckAcceptance actual = GSA2dElem.ShapeCheckAcceptance.ALL;
                        // The shape check is fixed to SEVEREWARNING whatever inputs are given.
                        GSA2dElem st2d = pelnoVan.allocateFE(prop, id1, id2, id3, id4, point1, point2, point3, point4, null, Vector3d.Unset, atts, ref extra2d, GSA2dElem.ShapeCheckAcceptance.SEVEREWARNING, out actual);
                        // A lone element is output here. When a second element exists, output is
                        // left to the block below, but the first ID is still recorded.
                        if (st2d != null)
                        {
                            if (extra2d == null) DA.SetData(0, new GH_FiniteElem(st2d));
                            mExistData.Add(st2d.ID);
                        }
                        // For a split quad, both elements are written to the output together.
                        // Both IDs are recorded for release.
                        if (extra2d != null)
                        {
                             // If allocateFE returned no first element but did return extra2d,
                             // only extra2d is output.
                             DA.SetDataList(0, st2d != null ? new GH_FiniteElem[] { new GH_FiniteElem(st2d), new GH_FiniteElem(extra2d) } : new GH_FiniteElem[] { new GH_FiniteElem(extra2d) });
                            mExistData.Add(extra2d.ID);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Saved definitions locate the component by this GUID, so it must not change.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{8fca54d4-5db8-40ee-98f3-1cf61d4c4f95}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mAddFE; } }
    }
}
