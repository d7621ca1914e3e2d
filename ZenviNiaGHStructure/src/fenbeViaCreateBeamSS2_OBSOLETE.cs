/*
 * Three Grasshopper components build structural beam data. Two hidden beam creators read a section
 * property, a centre-line curve or two ends, an optional orientation, an angle and attributes,
 * then pass them to pelnoVan.allocateBeam and output the wrapped beam. Each creator records the id
 * of every valid beam it outputs in mExistData and hands those ids to pelnoVan.releaseElement when
 * Grasshopper clears its data. The attributes component gathers releases, offsets, type, group,
 * colour, id seeds and a tolerance into a GH_BeamAtts, which the creators read from their last
 * input.
 */
using System;
using System.Drawing;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;
using GGUtil = ZenviNia.SolviFen.SolviFen;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Creator whose property input is generic: it accepts a GH_StructProp or anything convertible
    /// to an integer id, and the kind of property can change the element type.
    /// </summary>
    public class fenbeViaCreateBeamSS2_OBSOLETE : valroLixCompStructureElement
    {
        internal static string mLabel = "Beam";
        /// <summary>
        /// The name is valroLix.mPref followed by "CreateBeam", and the nickname is "ggBeam".
        /// </summary>
        public fenbeViaCreateBeamSS2_OBSOLETE()
              : base(valroLix.mPref + "Create" + mLabel, "gg" + mLabel, "Create Structural " + mLabel + " part")
        {
        }
        /// <summary>
        /// Hidden exposure keeps the component off the toolbar, while its ComponentGuid still lets
        /// saved definitions load it.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        /// <summary>
        /// Every recorded id is released before the list is emptied; clearing first would lose the
        /// ids and leave those elements allocated.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseElement(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Prop", "P", "Model id of Section Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node/CL", "NCL", "First Node or Curve CL", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node 2", "N2", "Second Node", GH_ParamAccess.item);
            pManager.AddGenericParameter("Orientation", "O", "Orientation Vector or Surface Normal", GH_ParamAccess.item);
            // Inputs 2 and 3 are flagged here because pManager can index only the parameters added
            // so far.
            pManager[2].Optional = pManager[3].Optional = true;
            pManager.AddNumberParameter("Angle", "A", "Section profile orientation Angle (Degrees)", GH_ParamAccess.item, 0);
            pManager.AddGenericParameter(mLabel + " Atts", "A", "Attributes of " + mLabel, GH_ParamAccess.item);
            // Angle falls back to 0 and attributes fall back to a default GH_BeamAtts, so both may
            // stay unconnected.
            pManager[4].Optional = pManager[5].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("Structure Model Beam", "B", "Structural Model Beam", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // The three id defaults are distinct negatives. Node lookups below run only for ids
            // above zero, so these defaults never reach RetrieveNode.
            double dAngle = 0;
            IGH_Goo goo0 = null, goo1 = null, goo2 = null, goo3 = null;
            Point3d pt0 = Point3d.Unset, pt1 = Point3d.Unset, ptOrientate = Point3d.Unset;
            int iNodeID = -1, iNode2ID = -2, iOrientID = -3;

            Curve crv = null;
            // With no property data the method returns without output.
            if (DA.GetData<IGH_Goo>(0, ref goo3))
            {
                int iPropID = 0;
                // A default-constructed GH_BeamAtts is used when input 5 is empty. Its Value seeds
                // a new StructCurveElemAtts, and the type override below sets mType on that new
                // object.
                GH_BeamAtts ghAtts = new GH_BeamAtts();
                DA.GetData<GH_BeamAtts>(5, ref ghAtts);
                ZenviNia.Structure.Elements.StructElem.StructCurveElemAtts atts = new ZenviNia.Structure.Elements.StructElem.StructCurveElemAtts(ghAtts.Value);

                // A GH_StructProp supplies its own ID. If that fails, the integer conversion below
                // is the fallback.
                GH_StructProp pb = goo3 as GH_StructProp;
                if (pb != null)
                {
                    iPropID = pb.Value.ID;
                    StructProp sp = pb.Value as StructProp;
                    // A spacer property forces SPACER and a link property forces CABLE. Any other
                    // property keeps the type from the attributes.
                    if (sp is ZenviNia.Structure.GSA.StructPropSpacer) atts.mType = ZenviNia.Structure.GSA.ELEMTYPE.SPACER;
                    else if (sp is ZenviNia.Structure.GSA.StructPropLink) atts.mType = ZenviNia.Structure.GSA.ELEMTYPE.CABLE;
                }
                else if (!GH_Convert.ToInt32(goo3, out iPropID, GH_Conversion.Primary))
                {
                    // This is the only failure that reports an error. Other unreadable inputs
                    // return silently with no output.
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "XXX Unrecognized Property");
                    return;
                }

                Point3d pt = new Point3d();
                // A curve is tried before node forms, so anything curve-convertible becomes the
                // centre line and input 2 is never read. Otherwise an integer or GH_Node sets the
                // first node id, a point sets pt0, and anything else ends the solve.
                if (DA.GetData<IGH_Goo>(1, ref goo0))
                {
                    if (!GH_Convert.ToCurve(goo0, ref crv, GH_Conversion.Primary))
                    {
                        if (goo0 is GH_Integer)
                            iNodeID = (goo0 as GH_Integer).Value;
                        else if (goo0 is GH_Node)
                            iNodeID = (goo0 as GH_Node).Value.ID;
                        else if (GH_Convert.ToPoint3d(goo0, ref pt, GH_Conversion.Primary))
                            pt0 = pt;
                        else
                            return;
                    }
                    // pt0a is the reference point for placing the orientation point. It stays at
                    // the origin when no midpoint can be formed.
                    Point3d pt0a = new Point3d();
                    if (crv == null)
                    {
                        // Without a curve, the second end is required despite its optional flag,
                        // and an empty input 2 returns with no output.
                        if (DA.GetData<IGH_Goo>(2, ref goo1))
                        {
                            if (goo1 is GH_Integer)
                                iNode2ID = (goo1 as GH_Integer).Value;
                            else if (goo1 is GH_Node)
                                iNode2ID = (goo1 as GH_Node).Value.ID;
                            else if (GH_Convert.ToPoint3d(goo1, ref pt, GH_Conversion.Primary))
                                pt1 = pt;
                            else
                                return;
                            // The midpoint is the reference for finding the orientation point. A
                            // node id end is taken at its node's point.
                            if (iNodeID > 0) pt0 = pelnoVan.RetrieveNode(iNodeID)?.Point ?? pt0;
                            if (iNode2ID > 0) pt1 = pelnoVan.RetrieveNode(iNode2ID)?.Point ?? pt1;
                            // Example: pt0 (0,0,0) and pt1 (4,2,0) give pt0a (2,1,0). An end that
                            // is still Unset, such as a zero id or a node id with no retrievable
                            // node, skips this and leaves pt0a at the origin.
                            if (pt0.IsValid && pt1.IsValid)
                                pt0a = new Point3d((pt0.X + pt1.X) / 2, (pt0.Y + pt1.Y) / 2, (pt0.Z + pt1.Z) / 2);
                        }
                        else
                            return;
                    }
                    else
                    {
                        // This is the middle of the parameter domain, e.g. 5 for a domain of 0 to
                        // 10. On an unevenly parameterised curve it need not be the point halfway
                        // along the length.
                        Point3d ptx = crv.PointAt(crv.Domain.Mid);
                        pt0a = new Point3d(ptx.X, ptx.Y, ptx.Z);
                    }
                    // With no orientation input, ptOrientate stays Unset and iOrientID keeps -3.
                    if (DA.GetData<IGH_Goo>(3, ref goo2))
                    {
                        Brep b = null;
                        Surface s = null;
                        // Breps are tried first, and a surface is turned into a brep, so both
                        // kinds share the closest-point path below.
                        if (!GH_Convert.ToBrep(goo2, ref b, GH_Conversion.Primary) && GH_Convert.ToSurface(goo2, ref s, GH_Conversion.Primary))
                            b = s.ToBrep();
                        if (b != null)
                        {
                            Point3d v = new Point3d();
                            ComponentIndex ci = new ComponentIndex();
                            double s0 = 0, t0 = 0;
                            Vector3d n = new Vector3d();
                            // A maximum distance of 0 places no limit on the search. The surface
                            // normal at the closest point offsets pt0a by GGUtil.mScaleToCAD. On
                            // failure only a warning is raised and the beam is still allocated
                            // without an orientation point.
                            if (b.ClosestPoint(pt0a, out v, out ci, out s0, out t0, 0, out n))
                                ptOrientate = pt0a + n * GGUtil.mScaleToCAD;
                            else
                                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Unable to detect orientation point!");
                        }
                        else
                        {
                            // A node input sets the orientation by node id rather than by a point.
                            GH_Node node = goo2 as GH_Node;
                            if (node != null)
                                iOrientID = node.Value.ID;
                            else
                            {
                                Vector3d vx = Vector3d.XAxis;
                                // Example: the vector (0,0,3) is unitized to (0,0,1), and the
                                // orientation point becomes pt0a plus that unit vector times
                                // GGUtil.mScaleToCAD. A vector that converts but is invalid leaves
                                // the orientation unset without ending the solve.
                                if (GH_Convert.ToVector3d(goo2, ref vx, GH_Conversion.Primary))
                                {
                                    if (vx.IsValid)
                                    {
                                        vx.Unitize();
                                        ptOrientate = pt0a + vx * GGUtil.mScaleToCAD;
                                    }
                                }
                                else if (GH_Convert.ToPoint3d_Primary(goo2, ref pt) || GH_Convert.ToPoint3d_Secondary(goo2, ref pt))
                                    ptOrientate = pt;
                                else if (!GH_Convert.ToInt32(goo2, out iOrientID, GH_Conversion.Primary))
                                    return;
                            }
                        }
                    }

                    // A missing angle leaves 0 degrees.
                    DA.GetData(4, ref dAngle);
                    // allocateBeam receives both the id and the coordinate of each end, plus the
                    // curve, and it gets the same pair for the orientation. Only a beam whose
                    // wrapper reports IsValid is output and recorded for later release.
                    GH_Beam ghBeam = new GH_Beam(pelnoVan.allocateBeam(atts, iPropID, iNodeID, iNode2ID, pt0, pt1, crv, iOrientID, ptOrientate, dAngle));
                    if (ghBeam.IsValid)
                    {
                        DA.SetData(0, ghBeam);
                        mExistData.Add(ghBeam.Value.ID);
                    }
                }
            }
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{B9B24BF1-C445-4401-9FF6-5AEAE81AD593}"); }
        }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mAddBeam; } }
    }
    /// <summary>
    /// Creator that takes the property as a plain integer id. It reads the attributes only after
    /// the geometry and passes their Value to allocateBeam unchanged.
    /// </summary>
    public class fenbeViaCreateBeamSS_OBSOLETE : valroLixCompStructureElement
    {
        internal static string mLabel = "Beam";
        public fenbeViaCreateBeamSS_OBSOLETE()
              : base(valroLix.mPref + "Create" + mLabel, "gg" + mLabel, "Create Structural " + mLabel + " part")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        /// <summary>
        /// The release order matches the other creator: every id is released before mExistData is
        /// emptied.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseElement(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Unlike the generic property input of fenbeViaCreateBeamSS2_OBSOLETE, this input takes
            // only an integer model id. No element type override from the property kind happens
            // here.
            pManager.AddIntegerParameter("Prop", "P", "Model id of Section Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node/CL", "NCL", "First Node or Curve CL", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node 2", "N2", "Second Node", GH_ParamAccess.item);
            pManager.AddGenericParameter("Orientation", "O", "Orientation Vector or Surface Normal", GH_ParamAccess.item);
            // Inputs 2 and 3 are flagged before the angle and attributes exist, because indexing
            // reaches only the parameters already added.
            pManager[2].Optional = pManager[3].Optional = true;
            pManager.AddNumberParameter("Angle", "A", "Section profile orientation Angle (Degrees)", GH_ParamAccess.item, 0);
            pManager.AddGenericParameter(mLabel + " Atts", "A", "Attributes of " + mLabel, GH_ParamAccess.item);
            pManager[4].Optional = pManager[5].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("Structure Model Beam", "B", "Structural Model Beam", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double dAngle = 0;
            IGH_Goo goo0 = null, goo1 = null, goo2 = null;
            Point3d pt0 = Point3d.Unset, pt1 = Point3d.Unset, ptOrientate = Point3d.Unset;
            // These are distinct negative defaults. Only ids above zero trigger node lookups.
            int iNodeID = -1, iNode2ID = -2, iOrientID = -3;

            Curve crv = null;

            int iPropID = 0;
            // An empty or non-integer property input ends the solve with no message and no output.
            if (DA.GetData(0, ref iPropID))
            {
                Point3d pt = new Point3d();
                if (DA.GetData<IGH_Goo>(1, ref goo0))
                {
                    // The curve is tried first, with the same precedence as in the other creator:
                    // a curve, then an integer, a node or a point for the first end.
                    if (!GH_Convert.ToCurve(goo0, ref crv, GH_Conversion.Primary))
                    {
                        if (goo0 is GH_Integer)
                            iNodeID = (goo0 as GH_Integer).Value;
                        else if (goo0 is GH_Node)
                            iNodeID = (goo0 as GH_Node).Value.ID;
                        else if (GH_Convert.ToPoint3d(goo0, ref pt, GH_Conversion.Primary))
                            pt0 = pt;
                        else
                            return;
                    }
                    Point3d pt0a = new Point3d();
                    if (crv == null)
                    {
                        // An empty second end returns with no output whenever no curve was given.
                        if (DA.GetData<IGH_Goo>(2, ref goo1))
                        {
                            if (goo1 is GH_Integer)
                                iNode2ID = (goo1 as GH_Integer).Value;
                            else if (goo1 is GH_Node)
                                iNode2ID = (goo1 as GH_Node).Value.ID;
                            else if (GH_Convert.ToPoint3d(goo1, ref pt, GH_Conversion.Primary))
                                pt1 = pt;
                            else
                                return;
                            // The midpoint is the reference; a node id end is taken at its node's
                            // point.
                            if (iNodeID > 0) pt0 = pelnoVan.RetrieveNode(iNodeID)?.Point ?? pt0;
                            if (iNode2ID > 0) pt1 = pelnoVan.RetrieveNode(iNode2ID)?.Point ?? pt1;
                            if (pt0.IsValid && pt1.IsValid)
                                pt0a = new Point3d((pt0.X + pt1.X) / 2, (pt0.Y + pt1.Y) / 2, (pt0.Z + pt1.Z) / 2);
                        }
                        else
                            return;
                    }
                    else
                    {
                        // The centre line's reference is the middle of its parameter domain.
                        Point3d ptx = crv.PointAt(crv.Domain.Mid);
                        pt0a = new Point3d(ptx.X, ptx.Y, ptx.Z);
                    }
                    if (DA.GetData<IGH_Goo>(3, ref goo2))
                    {
                        Brep b = null;
                        Surface s = null;
                        if (!GH_Convert.ToBrep(goo2, ref b, GH_Conversion.Primary) && GH_Convert.ToSurface(goo2, ref s, GH_Conversion.Primary))
                            b = s.ToBrep();
                        if (b != null)
                        {
                            Point3d v = new Point3d();
                            ComponentIndex ci = new ComponentIndex();
                            double s0 = 0, t0 = 0;
                            Vector3d n = new Vector3d();
                            // The search is unlimited in distance, and failure only warns while
                            // the beam is still allocated.
                            if (b.ClosestPoint(pt0a, out v, out ci, out s0, out t0, 0, out n))
                                ptOrientate = pt0a + n * GGUtil.mScaleToCAD;
                            else
                                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Unable to detect orientation point!");
                        }
                        else
                        {
                            GH_Node node = goo2 as GH_Node;
                            if (node != null)
                                iOrientID = node.Value.ID;
                            else
                            {
                                Vector3d vx = Vector3d.XAxis;
                                if (GH_Convert.ToVector3d(goo2, ref vx, GH_Conversion.Primary))
                                {
                                    if (vx.IsValid)
                                    {
                                        vx.Unitize();
                                        // A unit-length direction is scaled by GGUtil.mScaleToCAD
                                        // and added to the reference point.
                                        ptOrientate = pt0a + vx * GGUtil.mScaleToCAD;
                                    }
                                }
                                else if (GH_Convert.ToPoint3d_Primary(goo2, ref pt) || GH_Convert.ToPoint3d_Secondary(goo2, ref pt))
                                    ptOrientate = pt;
                                else if (!GH_Convert.ToInt32(goo2, out iOrientID, GH_Conversion.Primary))
                                    return;
                            }
                        }
                    }

                    DA.GetData(4, ref dAngle);
                    GH_BeamAtts gh = new GH_BeamAtts();
                    // Empty attributes leave a default-constructed GH_BeamAtts, whose Value goes
                    // to allocateBeam directly.
                    DA.GetData<GH_BeamAtts>(5, ref gh);
                    GH_Beam ghBeam = new GH_Beam(pelnoVan.allocateBeam(gh.Value, iPropID, iNodeID, iNode2ID, pt0, pt1, crv, iOrientID, ptOrientate, dAngle));
                    // Only a valid beam is output, and its id is kept for release in ClearData.
                    if (ghBeam.IsValid)
                    {
                        DA.SetData(0, ghBeam);
                        mExistData.Add(ghBeam.Value.ID);
                    }
                }
            }
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{f3f85f83-a977-4a16-b8ee-c0b38bada087}"); }
        }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mAddBeam; } }
    }

    /// <summary>
    /// Collects beam attribute inputs into one GH_BeamAtts output, converting lengths from CAD
    /// units on the way.
    /// </summary>
    public class fenbeViaBeamAtts : valroLixCompStructureAttributes
    {
        public fenbeViaBeamAtts() : base(valroLix.mPref + valroLix.mLabelBeam + "Atts", "ggBA", "Create " + valroLix.mLabelBeam + " Attributes")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Each release parameter gets a default GH_ElemRelease as persistent data, so an
            // unconnected release input still yields a value.
            ggParamBeamRelease param0 = new ggParamBeamRelease(); param0.SetPersistentData(new GH_ElemRelease());
            ggParamBeamRelease param1 = new ggParamBeamRelease(); param1.SetPersistentData(new GH_ElemRelease());
            pManager.AddParameter(param0, "Release 1", "R1", valroLix.mLabelBeam + " End Release end 1", GH_ParamAccess.item);
            pManager.AddParameter(param1, "Release 2", "R2", valroLix.mLabelBeam + " End Release end 2", GH_ParamAccess.item);
            pManager.AddVectorParameter("Offset 1", "O1", valroLix.mLabelBeam + " Offset End 1", GH_ParamAccess.item);
            pManager.AddVectorParameter("Offset 2", "O2", valroLix.mLabelBeam + " Offset End 2", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Global Offset", "G", "Global Offset", GH_ParamAccess.item, true);
            String[] sNames = Enum.GetNames(typeof(ZenviNia.Structure.GSA.ELEMTYPE));
            // The description lists the ELEMTYPE names, and setIntParameterWithEnum is applied to
            // index 5, which is this type input. Its default is BEAM.
            pManager.AddIntegerParameter("Beam Type", "T", "GSA Beam Type" + valroLixBasic.summarizeEnum(sNames), GH_ParamAccess.item, (int)ZenviNia.Structure.GSA.ELEMTYPE.BEAM);
            valroLixBasic.setIntParameterWithEnum(pManager[5] as Grasshopper.Kernel.Parameters.Param_Integer, sNames);
            pManager.AddBooleanParameter("Dummy", "D", "Dummy Element", GH_ParamAccess.item, false);
            pManager.AddIntegerParameter("Group", "G", "Beam Group ID", GH_ParamAccess.item);
            pManager.AddColourParameter("Colour", "C", "Colour of Beam", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Low Node ID", "NID", "Generated node id lowest number", GH_ParamAccess.item, 1);
            pManager.AddIntegerParameter("Low Beam ID", "BID", "Generated beam id lowest number", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Detect Tol", "T", "Generated nodes coincidence tolerance for existing, negative to force creation, zero rhino plugin default", GH_ParamAccess.item, 0);
            // Indices 0 to 9 are flagged optional. Indices 10 and 11 carry defaults instead.
            pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = true;
            pManager[6].Optional = pManager[7].Optional = pManager[8].Optional = pManager[9].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(valroLix.mLabelBeam + "Atts", "A", "Attributes of " + valroLix.mLabelBeam + " Part", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // With no colour input the attributes get Color.Empty.
            GH_Colour gh_cNull = new GH_Colour(Color.Empty);
            GH_ElemRelease ghRelease0 = new GH_ElemRelease();
            GH_ElemRelease ghRelease1 = new GH_ElemRelease();
            Vector3d vOffset0 = Vector3d.Zero, vOffset1 = Vector3d.Zero;
            bool isDummy = false, bGlobal = true;
            int group = 1;
            int iNode = 1, iBeam = 1, gType = 0;
            double dDetectTol = 0;

            DA.GetData(0, ref ghRelease0);
            DA.GetData(1, ref ghRelease1);
            DA.GetData(2, ref vOffset0);
            DA.GetData(3, ref vOffset1);
            DA.GetData(4, ref bGlobal);
            ZenviNia.Structure.GSA.ELEMTYPE eType = ZenviNia.Structure.GSA.ELEMTYPE.BEAM;
            // When the type input has data, its integer is cast to ELEMTYPE. Otherwise BEAM is
            // kept.
            if (DA.GetData(5, ref gType))
            {
                try { eType = (ZenviNia.Structure.GSA.ELEMTYPE)gType; }
                catch (Exception) { }
            }
            // Each index is read independently, so reading 7 before 6 does not change the result.
            DA.GetData(7, ref group);
            DA.GetData(6, ref isDummy);
            DA.GetData(8, ref gh_cNull);
            DA.GetData(9, ref iNode);
            DA.GetData(10, ref iBeam);
            DA.GetData(11, ref dDetectTol);

            // Offsets and the detect tolerance are multiplied by GGUtil.mScaleFromCAD. For
            // example, a factor f turns an offset (100,0,0) into (100f,0,0). A zero tolerance
            // stays zero after scaling, so the zero case described on input 11 is kept.
            double dLengthScaleInverse = GGUtil.mScaleFromCAD;
            // GlobalOffset is set through an initializer after the constructor runs. Node and beam
            // id seeds go in unscaled.
            GH_BeamAtts gh = new GH_BeamAtts(new ZenviNia.Structure.Elements.StructElem.StructCurveElemAtts(iBeam, "", group, gh_cNull.Value, isDummy, eType, iNode, ghRelease0.Value, ghRelease1.Value, vOffset0 * dLengthScaleInverse, vOffset1 * dLengthScaleInverse, dDetectTol * dLengthScaleInverse)
            {
                GlobalOffset = bGlobal
            });
            DA.SetData(0, gh);
        }
        /// <summary>
        /// Serialisation adds nothing beyond the base class.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{A8782D77-6E3F-4C93-A205-30A70905C714}"); }
        }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mBeamAtt; } }
    }
}
