/*
 * Creates a structural region from any mix of structural nodes, lines and areas, plus optional
 * region attributes. SolveInstance collects the ids of the supplied objects, passes them with the
 * attributes to pelnoVan.allocateRegion, and outputs the wrapped region. The region id is kept in
 * mExistData so that ClearData can release it through pelnoVan.releaseRegion before the next
 * solution.
 */
using System;
using System.Collections.Generic;
using Grasshopper.Kernel;
using Rhino.Geometry;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure.GSA;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using Grasshopper.Kernel.Parameters;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// <para>Grasshopper Component ggCreateRegion Class.</para>
    /// <para>Component creates StructRegion from input geometry.</para> 
    /// <para> Part of the fenbeVia Library for Grasshopper</para> 
    /// </summary>
    public class ggCreateRegion : valroLixCompStructureElement
    {
        public ggCreateRegion()
          : base(valroLix.mPref + "CreateRegion", "ggRegion", "Create Structural Region")
        {
        }
        /// <summary>
        /// Places the component in the sixth section of its toolbar panel.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.senary;
        public override void ClearData()
        {
            // Releases every recorded region id before emptying the list, so no region from an
            // earlier solution stays allocated.
            for (int j = 0; j < mExistData.Count; j++)
                pelnoVan.releaseRegion(mExistData[j]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGeometryParameter("Nodes", "N", "Structural Nodes", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Lines", "L", "Structural Lines", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Areas", "A", "Structural Areas", GH_ParamAccess.list);
            pManager.AddGenericParameter("Attributes", "P", "Structural Attributes", GH_ParamAccess.item);
            // All four inputs are optional, but at least one of the three lists must supply data
            // before a region is made.
            pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("StructureRegion", "R", "Structural Model Region", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<int> nodeids = new List<int>();
            List<int> lineids = new List<int>();
            List<int> areaids = new List<int>();
            List<GH_Node> nodes = new List<GH_Node>();
            List<GH_StructLine> lines = new List<GH_StructLine>();
            List<GH_SArea> areas = new List<GH_SArea>();
            // found becomes true when any list input returns data; with all three empty, the solve
            // ends without output.
            bool found = false;
            if (DA.GetDataList(0, nodes))
                found = true;
            if (DA.GetDataList(1, lines))
                found = true;
            if (DA.GetDataList(2, areas))
                found = true;
            if (found)
            {
                // Each list is reduced to the IDs of its wrapped objects. An empty list leaves an
                // empty id list, so, for example, a region can be built from nodes alone.
                if (nodes.Count > 0)
                    nodeids = nodes.ConvertAll(x => x.Value.ID);
                if (lines.Count > 0)
                    lineids = lines.ConvertAll(x => x.Value.ID);
                if (areas.Count > 0)
                    areaids = areas.ConvertAll(x => x.Value.ID);
                // When no attributes are connected, the default-constructed GH_RegionAtts is
                // passed on.
                GH_RegionAtts atts = new GH_RegionAtts();
                DA.GetData(3, ref atts);
                IStructRegion se = pelnoVan.allocateRegion(nodeids, lineids, areaids, atts.Value);
                // A null region leaves the output empty and records nothing to release.
                if (se != null)
                {
                    GH_SRegion gm = new GH_SRegion(se);
                    DA.SetData(0, gm);
                    mExistData.Add(se.ID);
                }
            }
        }
        /// <summary>
        /// <para>UUID value for the Component</para> 
        /// <para>Needs to be unique</para> 
        /// <para>Used at run-time to identify component component on load and version update</para>
        /// </summary>
        public override Guid ComponentGuid => new Guid("{94bcdbd6-ee25-40ee-aea8-6004a45e1f5d}");
        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.Area;
    }
}
