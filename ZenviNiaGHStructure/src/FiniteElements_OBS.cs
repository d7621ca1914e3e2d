/*
 * Grasshopper components that build structural finite elements through pelnoVan, plus one that
 * reports element orientation planes. One component builds an element from a 2D property, a group
 * id and three or four nodes, given as node ids, nodes or points. The others turn a whole mesh
 * into elements and return the nodes created with them. Each solve reads its inputs by a running
 * index counter, so the order of the registered inputs must match the order of the reads. The
 * creating components add the id of every element they make to mExistData. ClearData passes each
 * of those ids to pelnoVan.releaseFE before clearing the list, which pairs each batch of created
 * elements with one release.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.GSA;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using System.Linq;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Builds one finite element from three or four corner inputs. When pelnoVan.allocateFE also
    /// hands back a second element, it outputs both.
    /// </summary>
    public class ggCreateFESS2_OBSOLETE : valroLixCompStructureElement
    {
        public ggCreateFESS2_OBSOLETE() : base(valroLix.mPref + "CreateFiniteElement", "ggFE", "Create Structural Finite Element from points") { }
        public override GH_Exposure Exposure => GH_Exposure.hidden;

        /// <summary>
        /// Releases every element id recorded by earlier solves, then empties the list so no id is
        /// released twice, then lets the base class clear its own data.
        /// </summary>
        public override void ClearData()
        {
            // The ids must be released before mExistData.Clear runs, because once the list is
            // cleared they can no longer be reached.
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseFE(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary>
        /// Input layout read by SolveInstance: 0 property, 1 group, 2 to 5 the four nodes, 6 angle,
        /// 7 dummy. Inserting an input in the middle shifts every later index read through the
        /// counter.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Prop", "P", "Struct 2D Property", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Group", "G", "Group id of Finite Element", GH_ParamAccess.item, 1);
            pManager[1].Optional = true;
            pManager.AddGenericParameter("Node", "N1", "First Node or Point", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node 2", "N2", "Second Node or Point", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node 3", "N3", "Third Node or Point", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node 4", "N4", "Fourth Node or Point", GH_ParamAccess.item);
            pManager.AddNumberParameter("Angle", "A", "Axis orientation Angle (Degrees)", GH_ParamAccess.item);
            // Inputs 5 (fourth node) and 6 (angle) are optional here, and index 4 (third node) is
            // marked below. Only the property and the first two nodes must be supplied.
            pManager[1].Optional = true; // Group
            pManager[5].Optional = true;
            pManager[6].Optional = true;
            pManager.AddBooleanParameter("Dummy", "D", "Dummy", GH_ParamAccess.item, false);
            pManager[5].Optional = true; // 4th node
            pManager[4].Optional = true; // 3rd node
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Structure Model Finite Element", "E", "Structural Model FE", GH_ParamAccess.item);
        }
        /// <summary>
        /// Resolves the property id, reads the group, then reads the nodes in nested order. An
        /// element is only allocated once at least three nodes are present. Any node that can't be
        /// read as an id, a node or a point ends the solve with no output.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo gooProp = null;
            if (DA.GetData(0, ref gooProp))
            {
                // Three forms are accepted for the property: a GH_Struct2dProp gives its ID, a
                // GH_Integer gives its value (a 7 becomes property 7), and anything else must cast
                // to int.
                int struct2dproperty = 1;
                GH_Struct2dProp gsp = gooProp as GH_Struct2dProp;
                if (gsp != null)
                    struct2dproperty = gsp.Value.ID;
                else if (gooProp is GH_Integer ghi)
                    struct2dproperty = ghi.Value;
                else
                {
                    int sn = 0;
                    // If the cast fails the method returns early, so no output is set.
                    if (gooProp.CastTo(out sn))
                        struct2dproperty = sn;
                    else
                        return;
                }
                // i points at the next input to read and is advanced on every read attempt,
                // whether or not data arrives.
                int i = 1;
                GH_Integer gi = new GH_Integer(1);
                // Falls back to group 1 when the group input can't be read.
                if (!DA.GetData(i++, ref gi))
                    gi = new GH_Integer(1);
                IGH_Goo first = null, second = null, third = null, fourth = null;
                Point3d p0 = Point3d.Unset, p1 = Point3d.Unset, p2 = Point3d.Unset, p3 = Point3d.Unset;
                // The four ids start at different negative values. Each keeps its start value
                // whenever its slot is given as a point or not given at all.
                int id0 = -1, id1 = -2, id2 = -3, id3 = -4; 
                // pt is a shared buffer for every point conversion. Point3d is a struct, so
                // assigning it to p0 to p3 copies the value, and later conversions don't overwrite
                // earlier corners.
                Point3d pt = new Point3d();
                if (DA.GetData(i++, ref first))
                {
                    // The type tests run in a fixed order. An integer counts as a node id before
                    // any point conversion is tried, and a node gives its own ID rather than its
                    // location.
                    if (first is GH_Integer)
                        id0 = (first as GH_Integer).Value;
                    else if (first is GH_Node)
                        id0 = (first as GH_Node).Value.ID;
                    else if (GH_Convert.ToPoint3d(first, ref pt, GH_Conversion.Both))
                        p0 = pt;
                    else
                        return;
                    // The second node is read only after the first succeeds. If it is missing,
                    // nothing further is read and no element is made.
                    if (DA.GetData(i++, ref second))
                    {
                        if (second is GH_Integer)
                            id1 = (second as GH_Integer).Value;
                        else if (second is GH_Node)
                            id1 = (second as GH_Node).Value.ID;
                        else if (GH_Convert.ToPoint3d_Primary(second, ref pt) ||
                           GH_Convert.ToPoint3d_Secondary(second, ref pt))
                            p1 = pt;
                        else
                            return;
                        // Allocation sits inside this block, so with only two nodes supplied the
                        // component produces no element.
                        if (DA.GetData(i++, ref third))
                        {
                            if (third is GH_Integer)
                                id2 = (third as GH_Integer).Value;
                            else if (third is GH_Node)
                                id2 = (third as GH_Node).Value.ID;
                            else if (GH_Convert.ToPoint3d_Primary(third, ref pt) ||
                               GH_Convert.ToPoint3d_Secondary(third, ref pt))
                                p2 = pt;
                            else
                                return;
                            // The fourth node is optional. The i++ in this condition runs even
                            // when no data arrives, so the angle is still read from index 6 and
                            // the dummy flag from index 7.
                            if (DA.GetData(i++, ref fourth))
                            {
                                if (fourth is GH_Integer)
                                    id3 = (fourth as GH_Integer).Value;
                                else if (fourth is GH_Node)
                                    id3 = (fourth as GH_Node).Value.ID;
                                else if (GH_Convert.ToPoint3d_Primary(fourth, ref pt) ||
                                   GH_Convert.ToPoint3d_Secondary(fourth, ref pt))
                                    p3 = pt;
                                else
                                    return;
                            }
                            GH_Number gn = null;
                            // With no angle given, 0 degrees is passed.
                            if (!DA.GetData(i++, ref gn))
                                gn = new GH_Number(0);
                            bool dummy = false;
                            DA.GetData(i++, ref dummy);
                            GSA2dElem second_fe = null;
                            var result = default(GSA2dElem.ShapeCheckAcceptance);
                            // The shape check level is fixed at WARNING here. allocateFE may
                            // return a second element through second_fe. The angle in degrees goes
                            // into the last attribute slot, and zero goes into the tolerance slot.
                            GSA2dElem e = pelnoVan.allocateFE(struct2dproperty, id0, id1, id2, id3, p0, p1, p2, p3, null, Vector3d.Unset, new StructElem.StructFiniteElemAtts(1, "", gi.Value, Color.Empty, dummy, 1, null, null, 0, gn.Value), ref second_fe, GSA2dElem.ShapeCheckAcceptance.WARNING, out result);
                            // e can be null while second_fe is set, so each result is checked on
                            // its own.
                            if (e != null)
                            {
                                // A single element is written only when no second one came back.
                                // Otherwise the list written below fills output 0 instead.
                                if (second_fe == null) DA.SetData(0, new GH_FiniteElem(e));
                                mExistData.Add(e.ID);
                            }
                            // For a split quad, both elements are written to the output together.
                            // Both ids are tracked so that ClearData releases each of them.
                            if (second_fe != null)
                            {
                                DA.SetDataList(0, e != null ? new GH_FiniteElem[] { new GH_FiniteElem(e), new GH_FiniteElem(second_fe) } : new GH_FiniteElem[] { new GH_FiniteElem(second_fe) });
                                mExistData.Add(second_fe.ID);
                            }
                        }
                    }
                }
            }
        }
        public override Guid ComponentGuid => new Guid("{24B93974-02EF-427b-8D8A-BC7BD6707531}");
        protected override Bitmap Icon => valroLix.mAddFE;
    }
    /// <summary>
    /// Converts a whole mesh into finite elements with a single property. This variant exposes
    /// tolerance, quad shape check level, an orientation node and a dummy flag, and it also outputs
    /// the faces that breach the shape checks.
    /// </summary>
    public class ggFEConvMeshSS_OBSOLETE : valroLixCompStructureElement
    {
        public ggFEConvMeshSS_OBSOLETE() : base(valroLix.mPref + "MeshConvertFiniteElements", "ggMFE", "Create Structural Finite Elements from mesh") { base.Hidden = true; }
        public override GH_Exposure Exposure => GH_Exposure.hidden;

        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseFE(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary>
        /// Input layout: 0 property, 1 group, 2 mesh, 3 tolerance (default -1), 4 shape check
        /// level, 5 optional orientation node, 6 dummy flag.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Prop", "P", "Struct 2D Property", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Group", "G", "Group id of Finite Element", GH_ParamAccess.item, 1);
            pManager[1].Optional = true;
            pManager.AddMeshParameter("Mesh", "M", "Mesh", GH_ParamAccess.item);
            pManager.AddNumberParameter("Tolerance", "T", "Tolerance for locating nodes, negative denotes use Rhino Plugin value", GH_ParamAccess.item, -1);
            ggParamShapeCheckLevelFE shape = new ggParamShapeCheckLevelFE();
            // Gives the shape check input persistent data, so a value is there even when nothing
            // is wired to it.
            shape.SetPersistentData(new GH_ShapeCheckLevelFE());
            pManager.AddParameter(shape, "Quad Shape Check acceptance", "Q", "Quad Shape Check acceptance, set to All if you wish to ignore, particularly for membrane form finding", GH_ParamAccess.item);
            pManager.AddGenericParameter("Orientation", "O", "Orientation node (initially just structural node, for points or vectors request to Sam)", GH_ParamAccess.item);
            pManager[5].Optional = true;
            pManager.AddBooleanParameter("Dummy", "D", "Dummy Element", GH_ParamAccess.item, false);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("Structure Model Finite Elements", "E", "Structural Model FE", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Structure Model Nodes", "N", "Structural Model Nodes", GH_ParamAccess.list);
            pManager.Register_MeshParam("Mesh identifying faces breaching shape checks", "M", "Mesh identifying faces breaching shape checks");
        }
        /// <summary>
        /// Reads the property, group and mesh, then the remaining settings. It hands everything to
        /// pelnoVan.MeshGenFE in one call and writes elements, added nodes and the offenders mesh
        /// to outputs 0, 1 and 2.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Mesh mesh = null;
            IGH_Goo gooProp = null;
            if (DA.GetData(0, ref gooProp))
            {
                int struct2dproperty = 0;
                // Unlike the single-element component, there is no separate GH_Integer branch. A
                // plain integer is handled by CastTo, and a failed cast ends the solve with no
                // output.
                if (gooProp is GH_Struct2dProp gh2d)
                    struct2dproperty = gh2d.Value.ID;
                else if (!gooProp.CastTo(out struct2dproperty))
                    return;
                int i = 1;
                GH_Integer gi = new GH_Integer(1);
                if (!DA.GetData(i++, ref gi))
                    gi = new GH_Integer(1);
                // Without a mesh nothing is generated and all outputs stay empty.
                if (DA.GetData(i++, ref mesh))
                {
                    GH_Number gh = null;
                    DA.GetData(i++, ref gh);
                    GH_ShapeCheckLevelFE shape = new GH_ShapeCheckLevelFE();
                    DA.GetData(i++, ref shape);
                    List<StructNode> added = null;
                    IStructNode orientationNode = null;
                    GH_Boolean dummy = new GH_Boolean(false);
                    // gooProp is reused for the orientation input. Only a GH_Node is used; any
                    // other type leaves orientationNode null, the same as no input.
                    if (DA.GetData(i++, ref gooProp))
                    {
                        IStructNode sn = null;
                        if (gooProp is GH_Node gn)
                            sn = gn.Value;
                        orientationNode = sn;
                    }
                    DA.GetData(i++, ref dummy);
                    // A negative tolerance means the active document's absolute tolerance is used.
                    // With the default -1 and a document tolerance of 0.001, tol becomes 0.001;
                    // with no active document it becomes 0.0001.
                    double tol = gh.Value;
                    if (gh.Value < 0)
                    {
                        Rhino.RhinoDoc rdoc = Rhino.RhinoDoc.ActiveDoc;
                        if (rdoc != null)
                            tol = rdoc.ModelAbsoluteTolerance;
                        else
                            tol = Math.Pow(10, -4);
                    }
                    Mesh offendersMesh = new Mesh();
                    // The property goes in as a one-item list. The tolerance fills the attribute
                    // slot that receives 0 in the single-element component, and the last attribute
                    // slot gets 0. MeshGenFE returns the elements and supplies the created nodes
                    // and the offenders mesh through its out parameters.
                    List<IStructFiniteElement> fes = pelnoVan.MeshGenFE(new List<int>() { struct2dproperty }, mesh.Value, new StructElem.StructFiniteElemAtts(1, "", gi.Value, Color.Empty, dummy.Value, 1, null, null, tol, 0), out added, shape.Value, null, null, orientationNode, out offendersMesh);
                    List<GH_FiniteElem> efs = new List<GH_FiniteElem>(fes.Count);
                    // Null entries are skipped. Every non-null element is both output and
                    // recorded, so ClearData can release it later.
                    for (int a = 0; a < fes.Count; a++)
                    {
                        IStructFiniteElement e = fes[a];
                        if (e != null)
                        {
                            mExistData.Add(e.ID);
                            efs.Add(new GH_FiniteElem(e));
                        }
                    }
                    DA.SetDataList(0, efs);
                    // added is set by MeshGenFE's out parameter; each created node is wrapped for
                    // output 1.
                    List<GH_Node> gns = new List<GH_Node>(added.Count);
                    for (int a = 0; a < added.Count; a++)
                        gns.Add(new GH_Node(added[a]));
                    DA.SetDataList(1, gns);
                    // The offenders mesh is written only when MeshGenFE returns one. Otherwise
                    // output 2 stays empty.
                    if (offendersMesh != null)
                        DA.SetData(2, new GH_Mesh(offendersMesh));
                }
            }
        }
        public override Guid ComponentGuid => new Guid("{B2A4B906-3381-4b58-AD50-9A2A7FC562AC}");
        protected override Bitmap Icon => valroLix.mGenFE;
    }
    /// <summary>
    /// Older mesh variant with a tolerance input. It uses the WARNING shape check level, no
    /// orientation node and non-dummy elements.
    /// </summary>
    public class ggFEConvMeshSS3_OBSOLETE : valroLixCompStructureElement
    {
        public ggFEConvMeshSS3_OBSOLETE() : base(valroLix.mPref + "MeshConvertFiniteElements", "ggMFE", "Create Structural Finite Elements from mesh") { base.Hidden = true; }
        public override GH_Exposure Exposure => GH_Exposure.hidden;

        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseFE(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary>
        /// Four inputs only: property, group, mesh and a tolerance whose default of -1 selects the
        /// document tolerance.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Prop", "P", "Struct 2D Property", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Group", "G", "Group id of FE", GH_ParamAccess.item, 1);
            pManager[1].Optional = true;
            pManager.AddMeshParameter("Mesh", "M", "Mesh", GH_ParamAccess.item);
            pManager.AddNumberParameter("Tolerance", "T", "Tolerance for locating nodes, negative denotes use Rhino Plugin value", GH_ParamAccess.item, -1);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("Structure Model Finite Elements", "E", "Structural Model FE", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Structure Model Nodes", "N", "Structural Model Nodes", GH_ParamAccess.list);
        }
        /// <summary>
        /// Follows the same read order as the richer mesh component, up to the tolerance input. It
        /// then calls MeshGenFE with fixed settings and writes elements and nodes only.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Mesh mesh = null;
            IGH_Goo gooProp = null;
            if (DA.GetData(0, ref gooProp))
            {
                int struct2dproperty = 0;
                if (gooProp is GH_Struct2dProp gh2d)
                    struct2dproperty = gh2d.Value.ID;
                else if (!gooProp.CastTo(out struct2dproperty))
                    return;
                int i = 1;
                GH_Integer gi = new GH_Integer(1);
                if (!DA.GetData(i++, ref gi))
                    gi = new GH_Integer(1);
                if (DA.GetData(i++, ref mesh))
                {
                    GH_Number gh = null;
                    DA.GetData(i++, ref gh);
                    // This empty list is replaced by MeshGenFE through its out parameter.
                    List<StructNode> added = new List<StructNode>();
                    // Same rule as above: a negative tolerance becomes the document's absolute
                    // tolerance, or 0.0001 when there is no active document.
                    double tol = gh.Value;
                    if (gh.Value < 0)
                    {
                        Rhino.RhinoDoc rdoc = Rhino.RhinoDoc.ActiveDoc;
                        if (rdoc != null)
                            tol = rdoc.ModelAbsoluteTolerance;
                        else
                            tol = Math.Pow(10, -4);
                    }
                    // There is no output for offendersMesh, so the breaching faces that MeshGenFE
                    // reports are dropped after the call.
                    Mesh offendersMesh = new Mesh();
                    List<IStructFiniteElement> fes = pelnoVan.MeshGenFE(new List<int>() { struct2dproperty }, mesh.Value, new StructElem.StructFiniteElemAtts(1, "", gi.Value, Color.Empty, false, 1, null, null, tol, 0), out added, GSA2dElem.ShapeCheckAcceptance.WARNING, null, null, null, out offendersMesh);
                    List<GH_FiniteElem> efs = new List<GH_FiniteElem>(fes.Count);
                    // Only non-null elements are output and tracked for release in ClearData.
                    for (int a = 0; a < fes.Count; a++)
                    {
                        IStructFiniteElement e = fes[a];
                        if (e != null)
                        {
                            mExistData.Add(e.ID);
                            efs.Add(new GH_FiniteElem(e));
                        }
                    }
                    DA.SetDataList(0, efs);
                    List<GH_Node> gns = new List<GH_Node>(added.Count);
                    for (int a = 0; a < added.Count; a++)
                        gns.Add(new GH_Node(added[a]));
                    DA.SetDataList(1, gns);
                }
            }
        }
        public override Guid ComponentGuid => new Guid("{c4dfc876-b239-40eb-833e-233907680932}");
        protected override Bitmap Icon => valroLix.mGenFE;
    }
    /// <summary>
    /// Mesh conversion without a tolerance input. Tolerance always comes from the active document,
    /// falling back to 0.0001. Shape checks use WARNING, and elements are not dummies.
    /// </summary>
    public class ggFEConvMeshSS2_OBSOLETE : valroLixCompStructureElement
    {
        public ggFEConvMeshSS2_OBSOLETE() : base(valroLix.mPref + "MeshConvertFiniteElements", "ggMFE", "Create Structural Finite Elements from mesh") { base.Hidden = true; }
        public override GH_Exposure Exposure => GH_Exposure.hidden;

        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseFE(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Prop", "P", "Struct 2D Property", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Group", "G", "Group id of FE", GH_ParamAccess.item, 1);
            pManager[1].Optional = true;
            pManager.AddMeshParameter("Mesh", "M", "Mesh", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("Structure Model Finite Elements", "E", "Structural Model FE", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Structure Model Nodes", "N", "Structural Model Nodes", GH_ParamAccess.list);
        }
        /// <summary>
        /// Reads the property, group and mesh in order, generates elements with fixed settings, and
        /// writes the elements and the created nodes.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Mesh mesh = null;
            IGH_Goo gooProp = null;
            if (DA.GetData(0, ref gooProp))
            {
                int struct2dproperty = 0;
                if (gooProp is GH_Struct2dProp gh2d)
                    struct2dproperty = gh2d.Value.ID;
                else if (!gooProp.CastTo(out struct2dproperty))
                    return;
                int i = 1;
                GH_Integer gi = new GH_Integer(1);
                if (!DA.GetData(i++, ref gi))
                    gi = new GH_Integer(1);
                if (DA.GetData(i++, ref mesh))
                {
                    List<StructNode> added = null;
                    // The starting value of 0.0001 is kept only when no Rhino document is active;
                    // otherwise the document's absolute tolerance replaces it.
                    double tol = 0.0001;
                    Rhino.RhinoDoc rdoc = Rhino.RhinoDoc.ActiveDoc;
                    if (rdoc != null)
                        tol = rdoc.ModelAbsoluteTolerance;
                    Mesh offendersMesh = new Mesh();
                    // The offenders mesh is requested but not output by this component.
                    List<IStructFiniteElement> fes = pelnoVan.MeshGenFE(new List<int>() { struct2dproperty }, mesh.Value, new StructElem.StructFiniteElemAtts(1, "", gi.Value, Color.Empty, false, 1, null, null, tol, 0), out added, GSA2dElem.ShapeCheckAcceptance.WARNING, null, null, null, out offendersMesh);
                    List<GH_FiniteElem> efs = new List<GH_FiniteElem>(fes.Count);
                    // Each non-null element is recorded in mExistData so that the next ClearData
                    // releases it.
                    for (int a = 0; a < fes.Count; a++)
                    {
                        IStructFiniteElement e = fes[a];
                        if (e != null)
                        {
                            mExistData.Add(e.ID);
                            efs.Add(new GH_FiniteElem(e));
                        }
                    }
                    DA.SetDataList(0, efs);
                    List<GH_Node> gns = new List<GH_Node>(added.Count);
                    for (int a = 0; a < added.Count; a++)
                        gns.Add(new GH_Node(added[a]));
                    DA.SetDataList(1, gns);
                }
            }
        }
        public override Guid ComponentGuid => new Guid("{9b9a7c23-2eb7-41be-b7a4-b26bcf71aa20}");
        protected override Bitmap Icon => valroLix.mGenFE;
    }
    /// <summary>
    /// Looks up an orientation plane for each finite element passed in. It creates nothing, so it
    /// keeps no ids and has no release step.
    /// </summary>
    public class ggElementOrientation : valroLixCompStructureAttributes
    {
        public ggElementOrientation() : base(valroLix.mPref + "Element Orientation", "ggEO", "Element Orientations") { }
        public override GH_Exposure Exposure => GH_Exposure.hidden;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Elements", "E", "Elements", GH_ParamAccess.list);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.Register_PlaneParam("Orientation Planes", "P", "Orientation Planes");
        }
        /// <summary>
        /// Collects element ids in input order and asks pelnoVan.getOrientations for the matching
        /// planes. If the element list can't be read, no planes are output.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<GH_FiniteElem> lin = new List<GH_FiniteElem>();
            if (DA.GetDataList(0, lin))
            {
                List<int> ids = new List<int>(lin.Count);
                // Each input must wrap an element so that its ID can be read.
                for (int i = 0; i < lin.Count; i++)
                    ids.Add(lin[i].Value.ID);
                // The output holds as many planes as getOrientations returns, in the order it
                // returns them.
                List<Plane> planes = pelnoVan.getOrientations(ids);
                List<GH_Plane> gps = new List<GH_Plane>(planes.Count);
                for (int i = 0; i < planes.Count; i++)
                    gps.Add(new GH_Plane(planes[i]));
                DA.SetDataList(0, gps);
            }
        }
        public override Guid ComponentGuid => new Guid("{d38d8b06-c132-4e93-8a99-da7871137bcb}");
        protected override Bitmap Icon => valroLix.mAddFE;
    }
}
