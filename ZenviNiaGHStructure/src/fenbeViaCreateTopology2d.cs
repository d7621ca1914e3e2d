/*
 * Turns perimeter, void, line and point inputs into a Topology2dMember for a 2D member. The main
 * component accepts node lists, curves or a Brep. Curve inputs pass through curveToNodeList, which
 * converts them to polylines, moves them out of CAD units with mXformFromCAD and allocates their
 * nodes through pelnoVan. Every node ID allocated during a solve goes into mExistData, and
 * ClearData releases them with pelnoVan.releaseNode before the next solve. A hidden variant
 * accepts only ready-made node lists, and fenbeViaNodeList packs a list of nodes into such a node
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using Rhino.Collections;
using System.Drawing;
using ZenviNia.Structure;
using static ZenviNia.Structure.Elements.StructMember2d;
using ZenviNia.Structure.Elements;
using Grasshopper.Kernel.Parameters;
using Grasshopper.GUI.Gradient;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Perimeter is the only required input; voids, lines and points may be left empty. Void or
    /// line curves that cannot be converted are dropped with a warning, while an unusable perimeter
    /// stops the solve with an error.
    /// </summary>
    public class fenbeViaCreateMember2dTopology : valroLixCompStructureElement
    {
        public fenbeViaCreateMember2dTopology()
          : base(valroLix.mPref+"Create2dTopology", "gg2dTopology", "Create 2d Member Topology")
        {
        }
        public override GH_Exposure Exposure => GH_Exposure.tertiary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Perimeter", "P", "Perimeter as list of nodes, Polyline Curve Outline or Brep", GH_ParamAccess.item);
            pManager.AddGenericParameter("Voids", "V", "Void Perimeters as list of nodes or Polyline", GH_ParamAccess.list);
            pManager.AddGenericParameter("Lines", "L", "Lines as list of nodes or Polyline", GH_ParamAccess.list);
            pManager.AddGenericParameter("Points", "P", "Structure Nodes or Points to Be included in Mesh", GH_ParamAccess.list);

            pManager.AddBooleanParameter("Inc Brep Voids", "D", "If Perimeter is Brep Search and add Internal Voids to Void list", GH_ParamAccess.item, false);
            pManager.AddNumberParameter("Detect Tol", "T", "Tolerance for detection of existing nodes, zero denotes use plugin setting from Rhino document, negative to force Creation", GH_ParamAccess.item, 0);

            // Inputs 4 and 5 carry default values, so they supply data even when left unconnected.
            pManager[1].Optional =     pManager[2].Optional =     pManager[3].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Topology", "T", "Member2d Topology", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            NodeList perimeter = null;
            List<GH_NodeList> gPerimeter = new List<GH_NodeList>();
            List<NodeList> voids = new List<NodeList>();
            List<GH_NodeList> gVoids = new List<GH_NodeList>();
            List<NodeList> lines = new List<NodeList>();
            List<StructNode> nodes = new List<StructNode>();
            double tol = 0;
            // The tolerance is read before any conversion because every node allocation below, for
            // perimeter, voids, lines and points alike, receives this same value unchanged.
            DA.GetData(5, ref tol);
            IGH_Goo gPer = null;
            Brep brep = null;
            Curve curve = null;
            List<Curve> curves = new List<Curve>();
            List<IGH_Goo> gV = new List<IGH_Goo>();
            List<IGH_Goo> gL = new List<IGH_Goo>();
            List<IGH_Goo> gNodes = new List<IGH_Goo>();
            if (DA.GetData(0, ref gPer))
            {
                // The perimeter input is tried as a node list first, then as a Brep, then as a
                // curve. A node list is used as given, and its nodes are not recorded in
                // mExistData because this component did not allocate them.
                GH_NodeList ggNdLst = gPer as GH_NodeList;
                if (ggNdLst != null)
                    perimeter = ggNdLst.Value;
                else if (GH_Convert.ToBrep(gPer, ref brep, GH_Conversion.Both))
                {
                    bool interiorVoids = false;
                    DA.GetData(4, ref interiorVoids);
                    if (brep != null)
                    {
                        // A Brep perimeter is reduced to its outline curve. If that curve cannot
                        // become a closed polyline, the solve ends here with only the warning from
                        // curveToNodeList.
                        curve = Topology2dMember.GetPerimeterCurve(brep);
                        NodeList per = curveToNodeList(curve,tol, true);
                        if (per != null)
                        {
                            perimeter = per;
                            // Node IDs are recorded as soon as they are allocated, so ClearData
                            // can release them even if a later step returns early.
                            mExistData.AddRange(per.Select(x => x.ID));
                        }
                        else
                            return;
                    }
                    // Voids taken from the Brep are added before the Voids input is read, so they
                    // come first in the void list. A Brep void that fails conversion is skipped.
                    if (interiorVoids)                    
                    {
                        curves.AddRange(Topology2dMember.GetVoidCurves(brep));
                        foreach(Curve crv in curves)
                        {
                            NodeList nl = curveToNodeList(crv, tol, true);
                            if (nl != null)
                            {
                                voids.Add(nl);
                                mExistData.AddRange(nl.Select(x=>x.ID));
                            }
                        }
                    }
                }
                else if (GH_Convert.ToCurve(gPer, ref curve, GH_Conversion.Both))
                {
                    NodeList per = curveToNodeList(curve, tol, true);
                    if (per != null)
                    {
                        perimeter = per;
                        mExistData.AddRange(per.Select(x => x.ID));
                    }
                }

                // Reached when no branch produced nodes. This happens when the input is neither a
                // node list, a Brep nor a curve, when a plain curve fails conversion, or when a
                // node list is empty.
                if (perimeter == null || perimeter.Count == 0)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "XX Error gerating perimeter curve");
                    return;
                }
                if (DA.GetDataList(1, gV))
                {
                    foreach (IGH_Goo v in gV)
                    {
                        // The same conversion variables are reused for each item. A node list is
                        // added as is, while a curve must be closed with at least three vertices
                        // to become a void.
                        ggNdLst = v as GH_NodeList;
                        if (ggNdLst != null)
                            voids.Add(ggNdLst.Value);
                        else if (GH_Convert.ToCurve(v, ref curve, GH_Conversion.Both))
                        {
                            NodeList nl = curveToNodeList(curve,tol, true);
                            if (nl != null)
                            {
                                voids.Add(nl);
                                mExistData.AddRange(nl.Select(x => x.ID));
                            }
                        }
                    }
                }
                if (DA.GetDataList(2, gL))
                {
                    foreach (IGH_Goo l in gL)
                    {
                        ggNdLst = l as GH_NodeList;
                        if (ggNdLst != null)
                            lines.Add(ggNdLst.Value);
                        else if (GH_Convert.ToCurve(l, ref curve, GH_Conversion.Both))
                        {
                            // Lines are passed with testClosed false, so open polylines are
                            // accepted here, unlike perimeters and voids.
                            NodeList nl = curveToNodeList(curve, tol, false);
                            if (nl != null)
                            {
                                lines.Add(nl);
                                mExistData.AddRange(nl.Select(x => x.ID));
                            }
                        }
                    }
                }

                Point3d pt = Point3d.Unset;
                if (DA.GetDataList(3, gNodes))
                {
                    foreach (IGH_Goo n in gNodes)
                    {
                        GH_Node ggNd = n as GH_Node;
                        if (ggNd != null)
                            nodes.Add(ggNd.Value);
                        else if (GH_Convert.ToPoint3d(n, ref pt, GH_Conversion.Both))
                        {
                            // A plain point becomes a node through pelnoVan.allocateNode with the
                            // shared tolerance. Only nodes allocated here are recorded, not
                            // GH_Node inputs.
                            StructNode nd = pelnoVan.allocateNode(pt,null, 1, tol, true);
                            if(nd != null)
                            {
                                nodes.Add(nd);
                                mExistData.Add(nd.ID);
                            }
                        }
                    }
                }
                // Topology2dMember receives the collected lists in input order. Void, line and
                // point lists with no input are passed as empty lists, never null.
                Topology2dMember topo = new Topology2dMember(perimeter, voids, lines, nodes);
                DA.SetData(0, new GH_Topology2dMember(topo));
            }
        }
        public override void ClearData()
        {
            // Releases each node ID recorded during the last solve, from perimeter, voids, lines
            // and points alike. It then empties the list so no ID is released twice.
            for (int icounter = 0; icounter < mExistData.Count; icounter++)
                pelnoVan.releaseNode(mExistData[icounter]);
            mExistData.Clear();
            base.ClearData();
        }

        public override Guid ComponentGuid
        {
          get { return new Guid("{0CD1FB25-1A81-4754-8C85-FD27B16D3EE7}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return valroLix.mAddFE; }
        }
        /// <summary>
        /// Returns null with a warning when the curve is not a polyline, or, if testClosed is set,
        /// when the polyline is open or has fewer than three points. Polyline.Count includes the
        /// repeated closing point, so a closed square counts 5.
        /// </summary>
        private NodeList curveToNodeList(Curve curve, double tol, bool testClosed)
        {
            Polyline laPoly = new Polyline();
            bool success = curve.TryGetPolyline(out laPoly);
            if (success)
            {
                if (testClosed && (!laPoly.IsClosed || laPoly.Count < 3))
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "XX Perimeter or Void Curve must be closed and have 3 or more vertex");
                    return null;
                }
                // The transform is applied before allocation so the nodes are created in the
                // converted units.
                laPoly.Transform(SolviFen.SolviFen.mXformFromCAD);
                return pelnoVan.allocateNodeList(laPoly, null, 1, tol);
            }
            AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "XX Perimeter or Void Curve cannot be converted to Polyline");
            return null;
        }
    }
    /// <summary>
    /// Hidden exposure keeps this variant off the toolbar while its own GUID still resolves in
    /// existing definitions. It takes only node lists and allocates nothing, so it has no ClearData
    /// override.
    /// </summary>
    public class fenbeViaCreateMember2dTopologySS_OBSOLETE : valroLixCompStructureElement
    {
        public fenbeViaCreateMember2dTopologySS_OBSOLETE()
          : base(valroLix.mPref + "Create2dTopology", "gg2dTopology", "Create 2d Member Topology")
        {
        }
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.hidden; }
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Perimeter", "P", "Perimeter as list of nodes", GH_ParamAccess.item);
            pManager.AddGenericParameter("Voids", "V", "Void Perimeters as list of nodes", GH_ParamAccess.list);
            pManager.AddGenericParameter("Lines", "L", "Lines as list of nodes", GH_ParamAccess.list);
            pManager.AddGenericParameter("Points", "P", "List of Points", GH_ParamAccess.list);

            pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Topology", "T", "Member2d Topology", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_NodeList gPerimeter = null;
            List<GH_NodeList> gVoids = new List<GH_NodeList>();
            List<GH_NodeList> gLines = new List<GH_NodeList>();
            List<GH_Node> gPoints = new List<GH_Node>();
            if (DA.GetData(0, ref gPerimeter))
            {
                // Optional lists that are not connected simply stay empty, so the topology gets
                // empty void, line and point lists.
                DA.GetDataList(1, gVoids);
                DA.GetDataList(2, gLines);
                DA.GetDataList(3, gPoints);
                // Each wrapper is unwrapped through its Value, with no unit conversion or node
                // allocation.
                Topology2dMember topo = new Topology2dMember(gPerimeter.Value, gVoids.ConvertAll(x => x.Value), gLines.ConvertAll(x => x.Value), gPoints.ConvertAll(x => x.Value));
                DA.SetData(0, new GH_Topology2dMember(topo));
            }
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("{726D390B-CD2D-462B-8F4B-B1934F1BC6BF}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return valroLix.mAddFE; }
        }
    }
    /// <summary>
    /// Packs connected nodes into one NodeList in input order, the form the topology component
    /// accepts for perimeters, voids and lines. Nothing is allocated here, so nothing is released
    /// on ClearData.
    /// </summary>
    public class fenbeViaNodeList : valroLixCompStructureElement
    {
        public fenbeViaNodeList() : base(valroLix.mPref + "NodeList", "ggNodeList", "Create List of Nodes for 2d Member Topology") { }
        public override GH_Exposure Exposure => GH_Exposure.tertiary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Nodes", "N", "Nodes", GH_ParamAccess.list);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("List Node", "N", "List of Nodes for 2d Member Topology", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<GH_Node> gNodes = new List<GH_Node>();
            if (DA.GetDataList(0, gNodes))
                DA.SetData(0, new GH_NodeList(new NodeList(gNodes.ConvertAll(x => x.Value))));
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("{E7DEA7FC-6540-4F7B-95BF-3617361687D5}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return valroLix.mNodeAtt; }
        }
    }
}
