/*
 * Converts a mesh into structural finite elements that share one 2D property, and returns the
 * elements together with the structural nodes created for them. SolveInstance resolves the
 * property id and group, then reads the tolerance, the quad acceptance flag, an optional
 * orientation node and the dummy flag, and passes them to pelnoVan.MeshGenFE. Each non-null
 * element id is recorded in mExistData and released through pelnoVan.releaseFE in ClearData before
 * the next solution. The component is hidden from the toolbar and its preview is turned off.
 */
using Grasshopper.Kernel;
using ZenviNia.Structure;
using System;
using System.Collections.Generic;
using System.Drawing;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure.GSA;
using Rhino.Geometry;
using ZenviNia.Structure.Elements;
using System.Linq;
using Grasshopper.Kernel.Parameters;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// <para>Grasshopper Component ggFEConvMeshSSGSA2_OBSOLETE Class.</para>
    /// <para>Component creates StructFiniteElements from Mesh.</para>
    /// <para> Part of the fenbeVia Library for Grasshopper</para> 
    /// </summary>
    public class ggFEConvMeshSSGSA2_OBSOLETE : valroLixCompStructureElement
    {
        public ggFEConvMeshSSGSA2_OBSOLETE() : base(valroLix.mPref + "MeshConvertFiniteElements", "ggMFE", "Create Structural Finite Elements from mesh")
        {
            // Turns off the viewport preview of the component's outputs.
            Hidden = true;
        }
        public override GH_Exposure Exposure => GH_Exposure.hidden;
        public override void ClearData()
        {
            // Releases every recorded element id before the list is emptied, so elements from the
            // previous solution are released first.
            for (int j = 0; j < mExistData.Count; j++)
                pelnoVan.releaseFE(mExistData[j]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Prop", "P", "Struct 2D Property", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Group", "G", "Group id of Finite Element", GH_ParamAccess.item, 1);
            pManager[1].Optional = true;
            pManager.AddMeshParameter("Mesh", "M", "Mesh", GH_ParamAccess.item);
            // A negative tolerance is clamped to zero when the attributes are built, so the
            // default of -1 becomes 0.
            pManager.AddNumberParameter("Tolerance", "T", "Tolerance for locating nodes, negative denotes use Rhino Plugin value", GH_ParamAccess.item, -1);
            pManager.AddBooleanParameter("Quads", "Q", "Ignore Quads with warping or aspect ratios, set to False if you wish to ignore, particularly for membrane form finding", GH_ParamAccess.item, true);
            // Only a structural node is read from this input; its value becomes the orientation
            // node passed to MeshGenFE.
            pManager.AddGenericParameter("Orientation", "O", "Orientation node (initially just structural node, for points or vectors request to Alex)", GH_ParamAccess.item);
            pManager[5].Optional = true;
            pManager.AddBooleanParameter("Dummy", "D", "Dummy Element", GH_ParamAccess.item, false);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("Structure Model Finite Elements", "E", "Structural Model FE", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Structure Model Nodes", "N", "Structural Model Nodes", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Mesh m = null;
            IGH_Goo g = null;
            if (!DA.GetData(0, ref g))
                return;
            int pid = 0;
            // The property id comes from a 2D property object's ID or from casting the value to an
            // integer; if neither works, the solve ends.
            if (g is GH_Struct2dProp p)
                pid = p.Value.ID;
            else if (!g.CastTo(out pid))
                return;
            int index = 1;
            // The group defaults to 1 when the input yields nothing.
            GH_Integer nGroup = new GH_Integer(1);
            if (!DA.GetData(index++, ref nGroup))
                nGroup = new GH_Integer(1);
            // Without a mesh, nothing is generated or output.
            if (DA.GetData(index++, ref m))
            {
                GH_Number e = null;
                DA.GetData(index++, ref e);
                GH_Boolean cq = null;
                DA.GetData(index++, ref cq);
                List<StructNode> nodes = null;
                IStructNode orientn = null;
                GH_Boolean dummy = new GH_Boolean(false);
                GH_Node gn = null;
                // orientn stays null when no orientation node is connected.
                if (DA.GetData(index++, ref gn))
                    orientn = gn.Value;
                DA.GetData(index++, ref dummy);
                Mesh edges = new Mesh();
                // Math.Max(0, e.Value) clamps the tolerance: -1 gives 0, and 0.01 stays 0.01. The
                // group and the dummy flag complete the attributes.
                StructElem.StructFiniteElemAtts atts = new StructElem.StructFiniteElemAtts(1, "", nGroup.Value, Color.Empty, dummy.Value, 1, null, null, Math.Max(0, e.Value));
                // MeshGenFE receives the property id wrapped in a one-item list. It returns the
                // generated elements and fills nodes through the out argument. Quads true requests
                // ACCEPTABLE, and false requests ALL.
                List<IStructFiniteElement> ids = pelnoVan.MeshGenFE(new List<int>() { pid }, m.Value, atts, out nodes, cq.Value ? GSA2dElem.ShapeCheckAcceptance.ACCEPTABLE : GSA2dElem.ShapeCheckAcceptance.ALL, null, null, orientn, out edges);
                List<GH_FiniteElem> objs = new List<GH_FiniteElem>(ids.Count);
                // Null entries are skipped, so the element output can be shorter than ids; only
                // the elements that are output are recorded for release.
                for (int i = 0; i < ids.Count; i++)
                {
                    IStructFiniteElement id = ids[i];
                    if (id != null)
                    {
                        mExistData.Add(id.ID);
                        objs.Add(new GH_FiniteElem(id));
                    }
                }
                DA.SetDataList(0, objs);
                // Every returned node is wrapped and output in the order MeshGenFE gave.
                List<GH_Node> ns = new List<GH_Node>(nodes.Count);
                for (int i = 0; i < nodes.Count; i++)
                    ns.Add(new GH_Node(nodes[i]));
                DA.SetDataList(1, ns);
            }

        }
        /// <summary>
        /// <para>UUID value for the Component</para> 
        /// <para>Needs to be unique</para> 
        /// <para>Used at run-time to identify component component on load and version update</para>
        /// </summary>
        public override Guid ComponentGuid => new Guid("{72D63889-8A4F-4cd4-B7FA-831E14D6FE92}");

        protected override Bitmap Icon
        {
            get { return valroLix.mGenFE; }
        }

    }
}
