/*
 * Builds a structural beam from a section property, either a centreline curve or two end nodes, an
 * optional orientation, an angle, a name and beam attributes, and passes them to
 * pelnoVan.allocateBeam. Each end can be a node, an integer id or a point. The orientation can
 * also be a vector or a surface. Anything not supplied keeps a sentinel default. The ID of each
 * valid beam produced is added to mExistData, and ClearData releases those elements through
 * pelnoVan. An unrecognised property raises an error, but other unconvertible inputs end the solve
 * with no output and no message.
 */
using System;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;
using Rhino.Geometry;
using System.Security.Policy;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Component to create a ZenviNia.Beam
    /// </summary>
    public class fenbeViaCreateBeam : valroLixCompStructureElement
    {
        public fenbeViaCreateBeam()
          : base(valroLix.mPref + "Create" + valroLix.mLabelBeam, "gg" + valroLix.mLabelBeam, "Create Structural " + valroLix.mLabelBeam + " part")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Prop", "P", "Model id of Section Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node/CL", "NCL", "First Node or Curve CL", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node 2", "N2", "Second Node", GH_ParamAccess.item);
            pManager.AddGenericParameter("Orientation", "O", "Orientation Node, Vector or Surface Normal", GH_ParamAccess.item);
            // Only Node 2 and Orientation are optional here, because inputs 4 to 6 are not
            // registered yet. Those are marked optional after they are added.
            pManager[2].Optional = pManager[3].Optional = true;
            pManager.AddNumberParameter("Angle", "A", "Section profile orientation Angle (Degrees)", GH_ParamAccess.item, 0.0);
            pManager.AddTextParameter("Name", "N", "Optional Beam Name", GH_ParamAccess.item);
            pManager.AddGenericParameter(valroLix.mLabelBeam + " Atts", "A", "Attributes of " + valroLix.mLabelBeam, GH_ParamAccess.item);
            pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = true;
           
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter(valroLix.mLabelBeam, "B", "Structural Model Beam", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double angle = 0;
            IGH_Goo n1 = null, n2 = null, o1 = null, pGoo = null;
            Point3d pt1 = Point3d.Unset, pt2 = Point3d.Unset, ptOri = Point3d.Unset;
            // The three ids start at different negative values, so each one reaches allocateBeam
            // unchanged when its input is given as a point, curve or vector instead of an id.
            int nodeId = -1;
            int node2Id = -2;
            int oriId = -3;
            Curve crv = null;
            if (DA.GetData(0, ref pGoo))
            {
                int prop = 0;
                GH_BeamAtts gBAtts = new GH_BeamAtts();
                // The return value is ignored, so a missing attributes input leaves a default
                // GH_BeamAtts to seed Atts.
                DA.GetData(6, ref gBAtts);
                StructElem.StructCurveElemAtts Atts = new StructElem.StructCurveElemAtts(gBAtts.Value);
                // The property may be a GH_StructProp, which gives its model ID and may override
                // the element type. Otherwise it must convert to an integer ID, or the solve stops
                // with an error.
                GH_StructProp structProp = pGoo as GH_StructProp;
                if (structProp != null)
                {
                    prop = structProp.Value.ID;
                    StructProp p = structProp.Value as StructProp;
                    // Spacer properties make a spacer element and link properties make a link element;
                    // other properties keep the attribute type.
                    if (p is ZenviNia.Structure.GSA.StructPropSpacer)
                        Atts.mType = ZenviNia.Structure.GSA.ELEMTYPE.SPACER;
                    else if (p is ZenviNia.Structure.GSA.StructPropLink)
                        Atts.mType = ZenviNia.Structure.GSA.ELEMTYPE.LINK;
                }
                else if (!Grasshopper.Kernel.GH_Convert.ToInt32(pGoo, out prop, Grasshopper.Kernel.GH_Conversion.Both))
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, ("XXX Unrecognized Property"));
                    return;
                }

                Point3d p3 = new Point3d();
                if (DA.GetData(1, ref n1))
                {
                    // If the first input converts to a curve, the beam is defined by crv and the
                    // Node 2 input is never read. Otherwise the input is tried as an integer id,
                    // then a GH_Node, then a point, and the solve returns silently if all three
                    // fail.
                    if (!Grasshopper.Kernel.GH_Convert.ToCurve(n1, ref crv, Grasshopper.Kernel.GH_Conversion.Both))
                    {
                        GH_Integer gi = n1 as GH_Integer;
                        if (gi != null)
                            nodeId = gi.Value;
                        else
                        {
                            GH_Node gn = n1 as GH_Node;
                            if (gn != null)
                                nodeId = gn.Value.ID;
                            else if (!Grasshopper.Kernel.GH_Convert.ToPoint3d(n1, ref p3, Grasshopper.Kernel.GH_Conversion.Both))
                                return;
                            else
                                pt1 = p3;
                        }
                    }
                    // mid is the base point for surface and vector orientation. It stays at the
                    // origin unless both ends are points or a curve is given.
                    Point3d mid = new Point3d();
                    if (crv == null)
                    {
                        // Without a curve, Node 2 is required, and its absence ends the solve with
                        // no output.
                        if (DA.GetData(2, ref n2))
                        {
                            GH_Integer gi = (n2 as GH_Integer);
                            if (gi != null)
                                node2Id = gi.Value;
                            else
                            {
                                GH_Node gn = n2 as GH_Node;
                                if (gn != null)
                                    node2Id = gn.Value.ID;
                                else if (!Grasshopper.Kernel.GH_Convert.ToPoint3d(n2, ref p3, Grasshopper.Kernel.GH_Conversion.Both))
                                    return;
                                else
                                    pt2 = p3;
                            }
                            // This is only a true midpoint when both ends are coordinates. For
                            // example, ends (0,0,0) and (4,2,0) give mid (2,1,0).
                            if (pt1.IsValid && pt2.IsValid)
                                mid = new Point3d((pt1.X + pt2.X) / 2, (pt1.Y + pt2.Y) / 2, (pt1.Z + pt2.Z) / 2);
                        }
                        else
                            return;
                    }
                    else
                    {
                        // This is the parametric midpoint of the curve's domain, which is not
                        // necessarily halfway along its length.
                        Point3d pm = crv.PointAt(crv.Domain.Mid);
                        mid = new Point3d(pm.X, pm.Y, pm.Z);
                    }
                    if (DA.GetData(3, ref o1))
                    {
                        Brep b = null;
                        Surface sf = null;
                        // Brep conversion is tried first. A plain surface is converted to a Brep
                        // so that both cases share the closest-point code below.
                        if (!Grasshopper.Kernel.GH_Convert.ToBrep(o1, ref b, Grasshopper.Kernel.GH_Conversion.Both) && Grasshopper.Kernel.GH_Convert.ToSurface(o1, ref sf, Grasshopper.Kernel.GH_Conversion.Both))
                            b = sf.ToBrep();
                        if (b != null)
                        {
                            Point3d ptOriCL;
                            ComponentIndex ci;
                            double u, v;
                            Vector3d normal = new Vector3d();
                            // A maximum distance of 0 places no distance limit on the search. The
                            // surface normal at the point closest to mid, scaled by mScaleToCAD,
                            // gives the orientation point.
                            if (b.ClosestPoint(mid, out ptOriCL, out ci, out u, out v, 0, out normal))
                                ptOri = mid + (normal * ZenviNia.SolviFen.SolviFen.mScaleToCAD);
                            else
                                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Unable to detect orientation point!");
                        }
                        else
                        {
                            GH_Node gn = o1 as GH_Node;
                            if (gn != null)
                                oriId = gn.Value.ID;
                            else
                            {
                                // The order of checks here is node, vector, point, then integer
                                // id, so input that converts to a vector is never read as a point.
                                // An invalid vector leaves ptOri unset without a warning.
                                Vector3d v3 = new Vector3d(1, 0, 0);
                                if (Grasshopper.Kernel.GH_Convert.ToVector3d(o1, ref v3, Grasshopper.Kernel.GH_Conversion.Both))
                                {
                                    if (v3.IsValid)
                                    {
                                        v3.Unitize();
                                        ptOri = mid + (v3 * ZenviNia.SolviFen.SolviFen.mScaleToCAD);
                                    }
                                }
                                else if (Grasshopper.Kernel.GH_Convert.ToPoint3d_Primary(o1, ref p3) || Grasshopper.Kernel.GH_Convert.ToPoint3d_Secondary(o1, ref p3))
                                    ptOri = p3;
                                else if (!Grasshopper.Kernel.GH_Convert.ToInt32(o1, out oriId, Grasshopper.Kernel.GH_Conversion.Both))
                                    return;
                            }
                        }
                    }
                    // If no angle is supplied, it stays at 0.
                    DA.GetData(4, ref angle);
                    string s = "";
                    if (DA.GetData(5, ref s))
                        Atts.Name = s;
                    // An invalid beam produces no output and is not recorded in mExistData.
                    GH_Beam gb = new GH_Beam(pelnoVan.allocateBeam(Atts, prop, nodeId, node2Id, pt1, pt2, crv, oriId, ptOri, angle));
                    if (gb.IsValid)
                    {
                        DA.SetData(0, gb);
                        mExistData.Add(gb.Value.ID);
                    }
                }    
            }
        }
        /// <summary>
        /// This releases every element recorded by earlier solves before the base class clears its
        /// data, so beams from a previous solution do not stay allocated.
        /// </summary>
        public override void ClearData()
        {
            for(int i =0;i< mExistData.Count;i++)
                pelnoVan.releaseElement(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        #region Properties
        /// <summary>
        /// Saved Grasshopper definitions find this component by this GUID, so it must stay fixed.
        /// </summary>
        public override Guid ComponentGuid => new Guid("{78B1DB38-108B-4D5E-828B-54AF88526CC9}");

        protected override System.Drawing.Bitmap Icon => valroLix.mAddBeam;
        #endregion
    }

}
