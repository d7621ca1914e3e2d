/*
 * Builds one or two structural finite elements from a 2D property, a group id and up to four
 * nodes, where each node may be an existing structural node, an integer id or a point.
 * SolveInstance reduces the property and node inputs to ids or points, gathers the remaining
 * options into a StructFiniteElemAtts, and hands everything to pelnoVan.allocateFE. Every element
 * id it outputs is stored in mExistData. ClearData passes those ids back to pelnoVan.releaseFE
 * before the next solution, so elements from an earlier run are released before new ones are made.
 * The component is hidden from the toolbar.
 */
using Grasshopper.Kernel;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Drawing;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure.GSA;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using Grasshopper.Kernel.Parameters;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// <para>Grasshopper Component ggCreateFEGSASS_OBSOLETE Class.</para>
    /// <para>Component creates StructFiniteElements from points.</para>
    /// <para> Part of the fenbeVia Library for Grasshopper</para> 
    /// </summary>
    public class ggCreateFEGSASS_OBSOLETE : valroLixCompStructureElement
    {
        public ggCreateFEGSASS_OBSOLETE() : base(valroLix.mPref + "CreateFiniteElement", "ggFE", "Create Structural Finite Element from points")
        {
        }
        /// <summary>
        /// Hidden exposure keeps the component off the toolbar, while definitions that already
        /// contain it still load it.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.hidden;
        public override void ClearData()
        {
            // Releases every element id recorded by earlier solutions before emptying the list;
            // clearing the list first would lose the ids and leave those elements allocated in
            // pelnoVan.
            for (int j = 0; j < mExistData.Count; j++)
                pelnoVan.releaseFE(mExistData[j]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // Accepts a 2D property object, an integer, or anything castable to an integer;
            // SolveInstance reduces the value to a property id.
            pManager.AddGenericParameter("Prop", "P", "Struct 2D Property", GH_ParamAccess.item);
            // Left unconnected, the group falls back to 1.
            pManager.AddIntegerParameter("Group", "G", "Group id of Finite Element", GH_ParamAccess.item, 1);
            pManager[1].Optional = true;
            pManager.AddGenericParameter("Node", "N1", "First Node or Point", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node 2", "N2", "Second Node or Point", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node 3", "N3", "Third Node or Point", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node 4", "N4", "Fourth Node or Point", GH_ParamAccess.item);
            pManager.AddNumberParameter("Angle", "A", "Axis orientation Angle (Degrees)", GH_ParamAccess.item, 0);
            pManager.AddBooleanParameter("Quad", "Q", "Split non-compliant Quad Elements", GH_ParamAccess.item, true);
            // Marks Node 4 and Angle as optional, so an element can be built from three node
            // inputs.
            pManager[5].Optional = pManager[6].Optional = true;
            // The Dummy value is read last and passed into the element attributes.
            pManager.AddBooleanParameter("Dummy", "D", "Dummy", GH_ParamAccess.item, false);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Structure Model Finite Element", "E", "Structural Model FE", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo i = null;
            if (!DA.GetData(0, ref i))
                return;
            int ip = 1;
            // Property resolution example: an integer 5 gives ip = 5, and a property object gives
            // its ID. A value that matches neither type and does not cast to an integer ends the
            // solve with no output.
            if (i is GH_Struct2dProp sp)
                ip = sp.Value.ID;
            else if (i is GH_Integer gp)
                ip = gp.Value;
            else
            {
                int insp = 0;
                if (i.CastTo(out insp))
                    ip = insp;
                else
                    return;
            }
            // index walks the inputs in registration order. Each GetData call advances it, even
            // when the input is empty, so the later inputs stay aligned with their slots.
            int index = 1;
            GH_Integer nGroup = new GH_Integer(1);
            if (!DA.GetData(index++, ref nGroup))
                nGroup = new GH_Integer(1);
            IGH_Goo ng = null;
            // Distinct negative starting ids. A node slot keeps its value when that input is a
            // point, which goes into p1 to p4 instead, or, for the fourth node, when the input is
            // empty.
            int n1 = -1;
            int n2 = -2;
            int n3 = -3;
            int n4 = -4;
            Point3d p1 = Point3d.Unset;
            Point3d p2 = Point3d.Unset;
            Point3d p3 = Point3d.Unset;
            Point3d p4 = Point3d.Unset;
            Point3d p = Point3d.Unset;
            // Each node is tried first as an integer id, then as a structural node's ID, then as a
            // point; anything else ends the solve. Nodes 2 and 3 are nested inside node 1, so if
            // any of the first three inputs is missing, nothing is output.
            if (DA.GetData(index++, ref ng))
            {
                if (ng is GH_Integer gin)
                    n1 = gin.Value;
                else if (ng is GH_Node gs)
                    n1 = gs.Value.ID;
                else if (GH_Convert.ToPoint3d(ng, ref p, GH_Conversion.Both))
                    p1 = p;
                else
                    return;
                if (DA.GetData(index++, ref ng))
                {
                    if (ng is GH_Integer gin1)
                        n2 = gin1.Value;
                    else if (ng is GH_Node gs1)
                        n2 = gs1.Value.ID;
                    else if (GH_Convert.ToPoint3d_Primary(ng, ref p) || GH_Convert.ToPoint3d_Secondary(ng, ref p))
                        p2 = p;
                    else
                        return;
                    if (DA.GetData(index++, ref ng))
                    {
                        if (ng is GH_Integer gin2)
                            n3 = gin2.Value;
                        else if (ng is GH_Node gs2)
                            n3 = gs2.Value.ID;
                        else if (GH_Convert.ToPoint3d_Primary(ng, ref p) || GH_Convert.ToPoint3d_Secondary(ng, ref p))
                            p3 = p;
                        else
                            return;
                        // The fourth node is optional: when it is absent, n4 and p4 keep their
                        // starting values and allocation still goes ahead.
                        if (DA.GetData(index++, ref ng))
                        {
                            if (ng is GH_Integer gin3)
                                n4 = gin3.Value;
                            else if (ng is GH_Node gs3)
                                n4 = gs3.Value.ID;
                            else if (GH_Convert.ToPoint3d_Primary(ng, ref p) || GH_Convert.ToPoint3d_Secondary(ng, ref p))
                                p4 = p;
                            else
                                return;
                        }
                        // The angle is in degrees and defaults to 0.
                        double angle = 0;
                        DA.GetData(index++, ref angle);
                        bool aln = false;
                        bool cq = true;
                        // Quad is read before Dummy because it was registered first; at this point
                        // index is 7, then 8.
                        DA.GetData(index++, ref cq);
                        DA.GetData(index++, ref aln);
                        // The group value, the Dummy flag and the angle go into the attributes;
                        // the other arguments are fixed.
                        StructElem.StructFiniteElemAtts atts = new StructElem.StructFiniteElemAtts(1, "", nGroup.Value, Color.Empty, aln, 1, null, null, 0, angle);
                        GSA2dElem fe2 = null;
                        GSA2dElem.ShapeCheckAcceptance acceptance = default(GSA2dElem.ShapeCheckAcceptance);
                        // allocateFE returns the main element and may also fill fe2 through the
                        // ref argument. Quad true requests ShapeCheckAcceptance.ACCEPTABLE, and
                        // false requests ALL.
                        GSA2dElem fe = pelnoVan.allocateFE(ip, n1, n2, n3, n4, p1, p2, p3, p4, null, Vector3d.Unset, atts, ref fe2, cq ? GSA2dElem.ShapeCheckAcceptance.ACCEPTABLE : GSA2dElem.ShapeCheckAcceptance.ALL, out acceptance);
                        // A null result leaves the output empty and records nothing.
                        if (fe != null)
                        {
                            List<GH_FiniteElem> objs = new List<GH_FiniteElem>();
                            objs.Add(new GH_FiniteElem(fe));
                            mExistData.Add(fe.ID);
                            // When a second element is produced, both go out as a list and both
                            // ids are recorded for release. Otherwise the single element is set as
                            // the item.
                            if (fe2 != null)
                            {
                                objs.Add(new GH_FiniteElem(fe2));
                                mExistData.Add(fe2.ID);
                                DA.SetDataList(0, objs);
                            }
                            else
                                DA.SetData(0, objs[0]);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// <para>UUID value for the Component</para> 
        /// <para>Needs to be unique</para> 
        /// <para>Used at run-time to identify component component on load and version update</para>
        /// </summary>
        public override Guid ComponentGuid => new Guid("{C207CE14-11B9-4ce8-89AB-79F47561C3CB}");

        protected override Bitmap Icon
        {
            // The toolbar icon comes from valroLix.
            get { return valroLix.mAddFE; }
        }

    }
}
