/*
 * Converts a mesh into structural finite elements with one 2D property, and outputs the elements
 * and their structural nodes. SolveInstance resolves the property id, then reads the group, mesh,
 * tolerance, quad acceptance flag and optional orientation node, and calls pelnoVan.MeshGenFE.
 * This component has no dummy input, so elements are always built with the dummy attribute false.
 * Element ids are recorded in mExistData so that ClearData can release them through
 * pelnoVan.releaseFE before the next solution.
 */
using Grasshopper.Kernel;
using ZenviNia.Structure;
using System;
using System.Collections.Generic;
using System.Drawing;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.GSA;
using Grasshopper.Kernel.Parameters;

namespace ZenviNia.GH.Structure
{

    /// <summary>
    /// <para>Grasshopper Component ggFEConvMeshSSGSA_OBSOLETE Class.</para>
    /// <para>Component creates StructFiniteElements from Mesh.</para>
    /// <para> Part of the fenbeVia Library for Grasshopper</para> 
    /// </summary>
    public class ggFEConvMeshSSGSA_OBSOLETE : valroLixCompStructureElement
    {
        public ggFEConvMeshSSGSA_OBSOLETE() : base(valroLix.mPref + "MeshConvertFiniteElements", "ggMFE", "Create Structural Finite Elements from mesh")
        {
            // Turns off the viewport preview of the outputs.
            Hidden = true;
        }
        public override GH_Exposure Exposure => GH_Exposure.hidden;
        public override void ClearData()
        {
            // Releases each recorded element id first, then empties the list, so earlier elements
            // do not stay allocated.
            for (int j = 0; j < mExistData.Count; j++)
                pelnoVan.releaseFE(mExistData[j]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Prop", "P", "Struct 2D Property", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Group", "G", "Group id of FE", GH_ParamAccess.item, 1);
            pManager[1].Optional = true;
            pManager.AddMeshParameter("Mesh", "M", "Mesh", GH_ParamAccess.item);
            // A negative tolerance is clamped to zero in the attributes, so the default of -1
            // becomes 0.
            pManager.AddNumberParameter("Tolerance", "T", "Tolerance for locating nodes, negative denotes use Rhino Plugin value", GH_ParamAccess.item, -1);
            pManager.AddBooleanParameter("Quads", "Q", "Ignore Quads with warping or aspect ratios, set to False if you wish to ignore, particularly for membrane form finding", GH_ParamAccess.item, true);
            pManager.AddGenericParameter("Orientation", "O", "Orientation node (initially just structural node, for points or vectors request to Alex)", GH_ParamAccess.item);
            pManager[5].Optional = true;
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
            // Takes a 2D property's ID, or else the value cast to an integer; when the cast fails,
            // nothing is produced.
            if (g is GH_Struct2dProp p)
                pid = p.Value.ID;
            else if (!g.CastTo(out pid))
                return;
            int index = 1;
            // The group is read as a plain integer that starts at 1, and the input itself also
            // defaults to 1.
            int nGroup = 1;
            DA.GetData(index++, ref nGroup);
            // The mesh is required; without it there is no output.
            if (DA.GetData(index++, ref m))
            {
                GH_Number e = null;
                DA.GetData(index++, ref e);
                GH_Boolean cq = null;
                DA.GetData(index++, ref cq);
                List<StructNode> nodes = null;
                IStructNode orientn = null;
                GH_Node gn = null;
                if (DA.GetData(index++, ref gn))
                    orientn = gn.Value;
                Mesh edges = null;
                // The dummy argument is fixed to false here. The tolerance is clamped, so -1 gives
                // 0 and 0.5 stays 0.5.
                StructElem.StructFiniteElemAtts atts = new StructElem.StructFiniteElemAtts(1, "", nGroup, Color.Empty, false, 1, null, null, Math.Max(0, e.Value));
                // Quads true requests ACCEPTABLE and false requests ALL. The generated nodes come
                // back through the out argument for the second output.
                List<IStructFiniteElement> ids = pelnoVan.MeshGenFE(new List<int>() { pid }, m.Value, atts, out nodes, cq.Value ? GSA2dElem.ShapeCheckAcceptance.ACCEPTABLE : GSA2dElem.ShapeCheckAcceptance.ALL, null, null, orientn, out edges);
                List<GH_FiniteElem> objs = new List<GH_FiniteElem>(ids.Count);
                // Null elements are skipped and not recorded, so only the elements that are output
                // are released later.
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
                // Every generated node is wrapped in order and output.
                List<GH_Node> ns = new List<GH_Node>(nodes.Count);
                for (int i = 0; i < nodes.Count; i++)
                    ns.Add(new GH_Node(nodes[i]));
                DA.SetDataList(1, ns);
            }
        }
        /// <summary>
        /// The fixed identifier Grasshopper uses to match this component when a definition is
        /// loaded.
        /// </summary>
        public override Guid ComponentGuid => new Guid("{95ac9db3-2dc1-4749-8cfe-91366735cd94}");
        protected override Bitmap Icon
        {
            get { return valroLix.mGenFE; }
        }
    }
}
