/*
 * Grasshopper components that turn canvas inputs into structural load objects: gravity loads, node
 * loads, tributary-area loads over a beam grid, and patch loads on curve elements. Each component
 * reads its inputs, converts the chosen unit to a scale factor, and passes the geometry, load case
 * and factors to a pelnoVan allocation method. It wraps each returned load in a GH_StructLoad for
 * output. Each component records the IDs of the loads it created in the inherited mExistData. On
 * ClearData it passes that set to pelnoVan.clearLoads and empties it before calling the base
 * class, so the next solve starts with an empty set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

using System.Windows.Forms;

using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

using ZenviNia.Structure;
using StructLoads = ZenviNia.Structure.StructLoads;
using StructList = ZenviNia.Structure.StructLists.StructList;
using StructListType = ZenviNia.Structure.StructLists.StructListType;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Gravity load component: it builds one load per solve from a load case, an optional element
    /// list or list name, and three gravity factors.
    /// </summary>
    public class ggLoadGravity: valroLixComp
    {
        public ggLoadGravity() : base(valroLix.mPref + "LoadGravity", "ggGL", "Create Gravity Load", valroLix.mGHCat, valroLix.mGHSubCat + "Loads")
        {
        }
        /// <summary>
        /// The tertiary exposure places this component in the third group of the Loads subcategory
        /// on the toolbar.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.tertiary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // This input is required: without a load case SolveInstance produces nothing.
            pManager.AddGenericParameter("LoadCase", "C", "Load case or load case ID", GH_ParamAccess.item);
            pManager.AddGenericParameter("Structural Element List", "E", "Structural Element List, All by Default", GH_ParamAccess.item);
            pManager[1].Optional = true;
            // With the defaults X 0, Y 0 and Z -1, the factor vector is (0, 0, -1).
            pManager.AddNumberParameter("X Gravity Factor", "X", "X  Gravity Factor", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Y Gravity Factor", "Y", "Y  Gravity Factor", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Z Gravity Factor", "Z", "Z  Gravity Factor", GH_ParamAccess.item, -1);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Gravity Load", "G", "Gravity Loads", GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // All further work sits inside this check, so a missing load case leaves the output
            // empty and raises no message.
            GH_LoadCase lc = null; 
            if (DA.GetData(0, ref lc))
            {
                double xml = 0, yml = 0, zml = 0;
                // gList keeps "ALL" only when input 1 is empty; any connected value replaces it.
                string gList = "ALL";
                IGH_Goo ggList = null;
                // Input 1 is tried in this order: a StructList wrapped in GH_List, then a
                // GH_String, then any goo that can cast to a string.
                if (DA.GetData(1, ref ggList))
                {
                    GH_List gl = ggList as GH_List;
                    StructList sl = gl == null ? null : gl.Value as StructList;
                    if(sl != null)
                    {
                        if(sl.Type != StructListType.ELEMENT)
                        {
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "List type must be of Elements!");
                            return;
                        }
                        // A list's name is wrapped in double quotes, so a list named Beams becomes
                        // "Beams" with the quote characters included, while a plain string input
                        // is used exactly as typed.
                        gList = "\"" + sl.Name + "\"";
                    }
                    else
                    {
                        // This branch handles a GH_List whose value is not a StructList, as well
                        // as every other goo type.
                        GH_String ghs = ggList as GH_String;
                        if (ghs != null)
                            gList = ghs.Value;
                        else
                        {
                            // If the value cannot cast to a string, the solve stops with no output
                            // and no runtime message.
                            if (!ggList.CastTo(out ghs))
                                return;
                            gList = ghs.Value;
                        }
                    }
                }
                // These reads keep the 0 defaults only if the parameter supplies nothing, because
                // the registered defaults of 0, 0 and -1 normally arrive here.
                DA.GetData(2, ref xml);
                DA.GetData(3, ref yml);
                DA.GetData(4, ref zml);
                // A null result from the allocator leaves the output empty and records no ID.
                StructLoads.StructLoad sl1 = pelnoVan.allocateLoadGravity(gList, lc.Value, new Vector3d(xml, yml, zml));
                if (sl1 != null)
                {
                    // The ID is recorded before output so that ClearData can pass it to
                    // pelnoVan.clearLoads on the next clear.
                    mExistData.Add(sl1.ID);
                    DA.SetData(0, new GH_StructLoad(sl1));
                }
            }
        }
        /// <summary>
        /// The order matters: loads are cleared from the recorded IDs before the set is emptied,
        /// and only then does the base class clear its data.
        /// </summary>
        public override void ClearData()
        {
            pelnoVan.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary>
        /// Grasshopper identifies the component by this GUID in saved definitions, so changing it
        /// stops existing files from finding this component.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{c91dce54-9e97-43d0-ac6e-2e4f995fbbb0}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
    }

    /// <summary>
    /// Node load component, hidden from the toolbar: it converts a force vector by the selected
    /// unit and creates loads on a node list or on a single node.
    /// </summary>
    public class ggLoadNodeSS_OBSOLETE : valroLixComp
    {
        public ggLoadNodeSS_OBSOLETE() : base(valroLix.mPref + "LoadNode", "ggNL", "Create Node Load", valroLix.mGHCat, valroLix.mGHSubCat + "Loads")
        {
        }
        /// <summary>
        /// Hidden exposure keeps the component out of the toolbar while still letting saved
        /// definitions load it.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadCase", "C", "Load case", GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Nodes", "N", "Loaded Nodes List or individual nodes", GH_ParamAccess.item);
            pManager.AddVectorParameter("Load Direction and Magnitude", "V", "Load Direction and Magnitude", GH_ParamAccess.item);
            // The force unit parameter has persistent data 1 and is populated from the names of
            // Units.Force, so it yields an integer index into that enum.
            ParameterForceUnit p = new ParameterForceUnit();
            p.SetPersistentData(1);
            valroLixBasic.setIntParameterWithEnum(p, Enum.GetNames(typeof(Units.Force)));
            pManager.AddParameter(p, "Load Unit", "U", "Load Unit", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Node Loads", "S", "Node Loads", GH_ParamAccess.list); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo ggo = null;
            GH_LoadCase lc = null;
            // Both the load case and the node input must be present; otherwise nothing is output.
            if(DA.GetData(0, ref lc) && DA.GetData(1, ref ggo))
            {
                GH_Vector ghv = null;
                if(DA.GetData(2, ref ghv))
                {
                    Units.Force fu = Units.Force.kip;
                    int u = 0;
                    DA.GetData(3, ref u);
                    try { fu = (Units.Force)u; }
                    catch(Exception) { }
                    Vector3d v = ghv.Value;
                    // For N the vector is used unchanged; for any other unit each component is
                    // divided by that unit's factor. For example, (0, 0, 10) with a factor f
                    // becomes (0, 0, 10/f).
                    if (fu != Units.Force.N)
                    {
                        double fuf = Units.getForceUnitFactor(fu);
                        v = new Vector3d(v.X / fuf, v.Y / fuf, v.Z / fuf);
                    }
                    // A StructList of nodes is handled first. A GH_List holding anything other
                    // than a StructList falls through to the single-node check.
                    GH_List ghl = ggo as GH_List;
                    if(ghl != null)
                    {
                        StructList sl = ghl.Value as StructList;
                        if(sl != null)
                        {
                            if (sl.Type != StructListType.NODE)
                            {
                                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Structural List must comprise of nodes");
                                return;
                            }
                            else
                            {
                                // The allocator returns a list of loads. Each one is recorded in
                                // mExistData and wrapped for the list output, and the method
                                // returns so that the node branch is not reached.
                                List<StructLoads.StructLoad> ls = pelnoVan.allocateLoadNode(sl, lc.Value, v, Vector3d.Unset, "");
                                List<GH_StructLoad> ghsl = new List<GH_StructLoad>(ls.Count);
                                for (int i = 0; i < ls.Count; i++)
                                {
                                    mExistData.Add(ls[i].ID);
                                    ghsl.Add(new GH_StructLoad(ls[i]));
                                }
                                DA.SetDataList(0, ghsl);
                                return;
                            }
                        }
                    }
                    // This branch handles one node. It runs the same record-and-wrap loop as the
                    // list branch.
                    GH_Node gho = ggo as GH_Node;
                    if (gho != null)
                    {
                        List<StructLoads.StructLoad> ls1 = pelnoVan.allocateLoadNode(gho.Value, lc.Value, v, Vector3d.Unset, "");
                        List<GH_StructLoad> ghsl = new List<GH_StructLoad>(ls1.Count);
                        for (int i = 0; i < ls1.Count; i++)
                        {
                            mExistData.Add(ls1[i].ID);
                            ghsl.Add(new GH_StructLoad(ls1[i]));
                        }
                        DA.SetDataList(0, ghsl);
                        return;
                    }
                    // This is reached only when the input is neither a node StructList nor a
                    // GH_Node. A StructList of the wrong type has already returned with its own
                    // message.
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input must be a structural node or an list of nodes");
                }
            }
        }
        /// <summary>
        /// This follows the same clear sequence as the gravity component: release the recorded
        /// loads, empty the set, then clear the base data.
        /// </summary>
        public override void ClearData()
        {
            pelnoVan.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid { get { return new Guid("{011aa9ab-7902-49dc-bc4d-e4c50811f3c6}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
    }

    /// <summary>
    /// Tributary-area component, hidden: it distributes load-intensity breps over a grid of linear
    /// elements for several load cases at once. It outputs the loads, the computed areas and the
    /// area perimeter curves.
    /// </summary>
    public class ggLoadGridTribAreaNode : valroLixComp
    {
        public ggLoadGridTribAreaNode() : base(valroLix.mPref + "LoadNetworkTribArea", "ggTAL", "Create Tributory Area Loads for structure grid", valroLix.mGHCat, valroLix.mGHSubCat + "Loads")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadCases", "C", "Load cases", GH_ParamAccess.list);
            pManager.AddGenericParameter("Elements", "E", "Linear Elements in Grid Network", GH_ParamAccess.list);
            // The Flatten mapping collapses any data tree on the element input into one list, so
            // the whole grid is processed in a single solve.
            pManager[1].DataMapping = GH_DataMapping.Flatten;
            // Per the description, faces with more edges than this limit are treated as perimeter;
            // the default is 10.
            pManager.AddIntegerParameter("FaceEdgeCountMax", "FEM", "Maximum edges acceptable per face, else edges are considered perimeter", GH_ParamAccess.item, 10);
            pManager.AddBrepParameter("Breps Representing Load Intensity Mapping", "B", "Brep Surfaces definining load intensity", GH_ParamAccess.list);
            ParameterPressure pp = new ParameterPressure();
            pp.SetPersistentData(1);
            valroLixBasic.setIntParameterWithEnum(pp, Enum.GetNames(typeof(Units.Stress)));
            pManager.AddParameter(pp, "Pressure Unit", "U", "Pressure Unit", GH_ParamAccess.item);
            pManager.AddPlaneParameter("Structure Reference Plane", "S", "Structure Reference/Mapping Plane", GH_ParamAccess.item, Plane.WorldXY);
            pManager.AddPlaneParameter("Loading Reference Plane", "L", "Loading Reference/Mapping Plane", GH_ParamAccess.item, Plane.WorldXY);
            pManager.AddVectorParameter("Optional Vector Load Direction", "V", "Vector defing load direction, orthogonal to local plane if not provided", GH_ParamAccess.item);
            // Only the edge limit and the direction vector are marked optional. The planes and the
            // PA flag have defaults instead.
            pManager[2].Optional = pManager[7].Optional = true;
            pManager.AddBooleanParameter("Projected Area", "PA", "Projected area orthogonal to load direction", GH_ParamAccess.item, false);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Loads", "L", "Loads", GH_ParamAccess.list);
            pManager.AddNumberParameter("Computed Tributory Areas", "A", "Computed Tributory Area", GH_ParamAccess.list);
            pManager.Register_CurveParam("Computed Tributory Area Perimeters", "P", "Computed Tributory Area Perimeters", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<GH_LoadCase> ghlc = new List<GH_LoadCase>();
            List<GH_Beam> ghb = new List<GH_Beam>();
            // Both the load case list and the element list are required before anything else is
            // read.
            if (DA.GetDataList(0, ghlc) && DA.GetDataList(1, ghb))
            {
                int iFaceEdgeMax = 10;
                int unitStress = 0;
                DA.GetData(2, ref iFaceEdgeMax);
                List<GH_Brep> ghbs = new List<GH_Brep>();
                // Without at least one brep the component outputs nothing, including no areas and
                // no curves.
                if (DA.GetDataList(3, ghbs))
                {
                    Units.Stress p = Units.Stress.kPa;
                    DA.GetData(4, ref unitStress);
                    try { p = (Units.Stress)unitStress; }
                    catch (Exception) { }
                    // xf is the reciprocal of the pressure unit factor, so a factor of 4 gives
                    // 0.25; for Pa, xf stays 1.
                    double xf = 1;
                    if (p != Units.Stress.Pa)
                        xf = 1 / Units.GetPressureUnitFactor(p);
                    GH_Plane ghl = null, ghp1 = null;
                    Vector3d v = Vector3d.Unset;
                    DA.GetData(5, ref ghl);
                    DA.GetData(6, ref ghp1);
                    GH_Vector gv = null;
                    // When no vector is connected, v stays Vector3d.Unset and is passed to the
                    // allocator in that form.
                    if (DA.GetData(7, ref gv))
                        v = gv.Value;
                    GH_Boolean gbp = new GH_Boolean(false);
                    DA.GetData(8, ref gbp);

                    // Null entries are dropped from the beams, load cases and breps, so the lists
                    // passed on may be shorter than the inputs.
                    List<ZenviNia.Structure.Elements.IStructBeam> beams = new List<ZenviNia.Structure.Elements.IStructBeam>(ghb.Count);
                    for (int i = 0; i < ghb.Count; i++)
                        if (ghb[i].Value != null)
                            beams.Add(ghb[i].Value);
                    List<StructLoads.StructLoadCase> slcs = new List<StructLoads.StructLoadCase>(ghlc.Count);
                    for (int i = 0; i < ghlc.Count; i++)
                        if (ghlc[i].Value != null)
                            slcs.Add(ghlc[i].Value);
                    List<Brep> breps = new List<Brep>();
                    for (int i = 0; i < ghbs.Count; i++)
                        if (ghbs[i].Value != null)
                            breps.Add(ghbs[i].Value);
                    List<Curve> tribArea = new List<Curve>();
                    List<double> areas = new List<double>();
                    // areas and tribArea start empty and are passed in to be filled. Their
                    // contents are read back after the call for outputs 1 and 2.
                    List<StructLoads.StructLoad> sls = pelnoVan.tribAreaLoads(beams, breps, slcs, ghl.Value, ghp1.Value, iFaceEdgeMax, xf, v, gbp.Value, areas, tribArea);
                    int ll = sls.Count;
                    List<GH_StructLoad> ghs = new List<GH_StructLoad>(ll);
                    for (int i = 0; i < ll; i++)
                    {
                        StructLoads.StructLoad sl = sls[i];
                        ghs.Add(new GH_StructLoad(sl));
                        mExistData.Add(sl.ID);
                    }
                    DA.SetDataList(0, ghs);
                    // Curves are wrapped one by one rather than copied as a whole list so that
                    // null results can be kept.
                    List<GH_Curve> ghc = new List<GH_Curve>(tribArea.Count);
                    for (int i = 0; i < tribArea.Count; i++)
                    {
                        Curve c = tribArea[i];
                        // A null perimeter stays as a null entry, so the output keeps the same
                        // count and order as tribArea.
                        if (c == null) ghc.Add(null);
                        else ghc.Add(new GH_Curve(c));
                    }
                    DA.SetDataList(2, ghc);
                    // Output 1 receives the area values exactly as the allocator filled them, with
                    // no unit conversion here.
                    DA.SetDataList(1, areas);
                }
            }
        }

        public override Guid ComponentGuid { get { return new Guid("{a49cca11-5cf4-49cf-8199-861d0fc62fa7}"); } }
        public override void ClearData()
        {
            pelnoVan.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
    }

    /// <summary>
    /// Patch load component for curve elements: it applies a linearly defined load between two
    /// positions, in a chosen direction, axis reference and force-per-length unit, to an element
    /// list or to one element.
    /// </summary>
    public class ggLoadBeamPatch : valroLixComp
    {
        public ggLoadBeamPatch() : base(valroLix.mPref + "LoadCrvPatch", "ggCP", "Create Patch Loads for Curve Elements", valroLix.mGHCat, valroLix.mGHSubCat + "Loads")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadCase", "C", "Load case or load case ID", GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Elements", "E", "Loaded Element or List of Elements", GH_ParamAccess.item);
            pManager.AddNumberParameter("Pos1", "A", "Position 1, -ve propotional, +ve distance from start rhino document units", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Load Intensity", "L", "Load Intensity at Position 1", GH_ParamAccess.item);
            pManager.AddNumberParameter("Pos2", "B", "Position 2, -ve propotional, +ve distance from start rhino document units", GH_ParamAccess.item, -1);
            pManager.AddNumberParameter("Load Intensity", "L", "Load Intensity at position 2, defaults to load at 1", GH_ParamAccess.item);
            pManager[5].Optional = true;
            ParameterDirection p = new ParameterDirection();
            p.SetPersistentData(new GH_Direction(DIRECTION.Z));
            string[] directions = Enum.GetNames(typeof(DIRECTION));
            valroLixBasic.setIntParameterWithEnum(p, directions);
            pManager.AddParameter(p, "Direction", "D", "Direction " + valroLixBasic.summarizeEnum(directions), GH_ParamAccess.item);
            pManager.AddBooleanParameter("Projected", "P", "Projected Loads", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Local Axis", "A", "Local Axis", GH_ParamAccess.item, false);
            ParameterForcePerLength plu = new ParameterForcePerLength();
            plu.SetPersistentData(1);
            valroLixBasic.setIntParameterWithEnum(plu, Enum.GetNames(typeof(Units.ForcePerLength)));
            pManager.AddParameter(plu, "Load Units", "U", "Load Unit", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Curve Element Patch Loads", "L", "Curve Element Patch Loads", GH_ParamAccess.list); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo ggo = null;
            GH_LoadCase lc = null;
            if (DA.GetData(0, ref lc))
            {
                if (DA.GetData(1, ref ggo))
                {
                    // These values are overwritten by the registered defaults of 0 and -1 whenever
                    // those inputs supply them.
                    double pos1 = 0, pos2 = -1;
                    DA.GetData(2, ref pos1);
                    DA.GetData(4, ref pos2);

                    double pos1Mag = 0;

                    // The first intensity is the only numeric input without a default, so a
                    // missing value stops the solve with no output.
                    if (DA.GetData(3, ref pos1Mag))
                    {
                        // Seeding pos2Mag with pos1Mag gives a uniform load when input 5 is empty.
                        // For example, an intensity of 3 at position 1 with nothing at position 2
                        // gives 3 at both ends.
                        double pos2Mag = pos1Mag;
                        DA.GetData(5, ref pos2Mag);
                        // j walks inputs 6 to 9 in registration order: direction, projected flag,
                        // local-axis flag, then unit.
                        int j = 6;

                        DIRECTION dir = DIRECTION.Z;
                        int d = 0;
                        // The direction arrives as an integer index into DIRECTION, and the value
                        // Z is kept when input 6 supplies nothing.
                        if (DA.GetData(j++, ref d))
                        {
                            try { dir = (DIRECTION)d; }
                            catch (Exception) { }
                        }
                        bool bpro = false, bloc = false;
                        DA.GetData(j++, ref bpro);
                        DA.GetData(j++, ref bloc);
                        // The variable d is reused for the unit index. The unit stays kip_ft only
                        // if input 9 supplies nothing.
                        Units.ForcePerLength p = Units.ForcePerLength.kip_ft;
                        if (DA.GetData(j++, ref d))
                        {
                            try { p = (Units.ForcePerLength)d; }
                            catch (Exception) { }
                        }
                        // xf multiplies the intensities, and N_m keeps xf at 1. m converts
                        // document units to model units and is applied only to positive positions.
                        // For example, with m = 1000, a position of 2.5 becomes 2500, while -0.5
                        // stays proportional and unscaled.
                        double xf = 1, m = ZenviNia.SolviFen.SolviFen.mScaleFromCAD;
                        if (p != Units.ForcePerLength.N_m)
                            xf = Units.getForcePerLengthUnitFactor(p);
                        // A StructList is tried first. Its type is not checked here, so any list
                        // kind reaches the allocator.
                        GH_List ghl = ggo as GH_List;
                        if (ghl != null)
                        {
                            StructList sl = ghl.Value as StructList;
                            if (sl != null)
                            {
                                // Only positions greater than 0 are scaled by m. With the defaults
                                // pos1 = 0 and pos2 = -1, both fail that test and arrive
                                // unchanged, while both intensities are multiplied by xf.
                                StructLoads.StructLoad sl1 = pelnoVan.allocateLoadBeamPatch(sl, lc.Value, bloc ? StructLoads.AxisReference.LOCAL : StructLoads.AxisReference.GLOBAL, dir,
                                    pos1 > 0 ? m * pos1 : pos1, xf * pos1Mag, pos2 > 0 ? m * pos2 : pos2, xf * pos2Mag, bpro);
                                mExistData.Add(sl1.ID);
                                DA.SetData(0, new GH_StructLoad(sl1));
                                return;
                            }
                        }
                        // This is the single-element branch, which makes the same allocator call
                        // with the beam itself in place of the list.
                        GH_Beam ghb = ggo as GH_Beam;
                        if (ghb != null)
                        {
                            if (ghb.IsValid)
                            {
                                StructLoads.StructLoad sl1 = pelnoVan.allocateLoadBeamPatch(ghb.Value, lc.Value, bloc ? StructLoads.AxisReference.LOCAL : StructLoads.AxisReference.GLOBAL, dir,
                                    pos1 > 0 ? m * pos1 : pos1, xf * pos1Mag, pos2 > 0 ? m * pos2 : pos2, xf * pos2Mag, bpro);
                                GH_StructLoad gsl = new GH_StructLoad(sl1);
                                mExistData.Add(sl1.ID);
                                DA.SetData(0, gsl);
                                return;
                            }
                            // This message is raised only for a GH_Beam that is not valid. Any
                            // other input type ends the solve silently.
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input E  must be of type Element List or Element");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Loads from either branch share mExistData, so one clear releases all the patch loads
        /// this component created.
        /// </summary>
        public override void ClearData()
        {
            pelnoVan.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid { get { return new Guid("{13724a3b-6e69-4778-8ba7-982a23f3b7f3}"); } }
    }
}
