/*
 * Turns a Rhino mesh into structural 2D finite elements and nodes for Grasshopper. Two components
 * here share the same flow. SolveInstance reads the property list, the mesh, optional orientation
 * vectors and rotation angles, and the generation settings. It passes them to pelnoVan.MeshGenFE,
 * wraps the returned elements and nodes as Grasshopper goos, and outputs any mesh of faces that
 * breach shape checks. Each generated element ID is recorded in the inherited mExistData list so
 * that ClearData can release those elements through pelnoVan.releaseFE before the next solve. The
 * hidden obsolete variant takes a group number and an options object instead of an attributes
 * object, and builds the attributes itself.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters;

using Rhino.Geometry;
using ZenviNia.SolviFen;
using static ZenviNia.Structure.Elements.StructElem;
using ZenviNia.Structure.GSA;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;

namespace ZenviNia.GH.Structure
{
    /// <summary>Component to generate finite elements from a mesh</summary>
    public class ggFEConvMesh : valroLixCompStructureElement
    {
        /// <summary>Constructor</summary>
        public ggFEConvMesh() : base(valroLix.mPref + "MeshConvertFiniteElements", "ggMFE", "Create Structural Finite Elements from mesh")
        {
            // Hidden turns off the component's viewport preview; the outputs are still computed
            // and passed downstream.
            Hidden = true;
        }
        /// <summary>
        /// Quinary places the component in the fifth section of its ribbon tab.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
        /// <summary>Clears data</summary>
        public override void ClearData()
        {
            // Releases every element this component generated on earlier solves, using the IDs
            // gathered in SolveInstance. The list is emptied only after all of them are released,
            // because clearing it first would lose the IDs needed to release them.
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseFE(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary>Registers input parameters</summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // The order of registration fixes the indexes SolveInstance reads: 0 properties, 1
            // mesh, 2 orientations, 3 angles, 4 attributes, 5 shape check acceptance.
            pManager.AddGenericParameter("Prop", "P", "Struct 2D Property", GH_ParamAccess.list);
            pManager.AddMeshParameter("Mesh", "M", "Mesh", GH_ParamAccess.item);
            pManager.AddVectorParameter("Orientation", "O", "Orientation Vectors for local axis", GH_ParamAccess.list);
            pManager.AddNumberParameter("Angle", "A", "Local axis rotation angle in DEGREES", GH_ParamAccess.list, 0);
            pManager.AddGenericParameter("Atts", "A", "Finite Element Attributes", GH_ParamAccess.item);
            // The enum member names feed both the description text and the value list of the
            // integer input, so a chosen entry arrives as the member's numeric value; the default
            // 0 selects whichever member has value 0.
            string[] names = Enum.GetNames(typeof(GSA2dElem.ShapeCheckAcceptance));
            pManager.AddIntegerParameter("Quad Shape Check acceptance", "Q", "Quad Shape Check acceptance, set to All if you wish to ignore, particularly for membrane form finding " + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
            // Index 5 is the integer parameter registered just above; the as-cast gives null if
            // that slot is not a Param_Integer.
            valroLixBasic.setIntParameterWithEnum(pManager[5] as Param_Integer, names);
            // Orientation, angle and attributes may be left unconnected, while the property list
            // and the mesh stay required; the angle input also falls back to its default of 0.
            pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = true;
        }
        /// <summary>Registers output parameters</summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("Structure Model Finite Elements", "E", "Structural Model FE", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Structure Model Nodes", "N", "Structural Model Nodes", GH_ParamAccess.list);
            pManager.Register_MeshParam("Mesh identifying faces breaching shape checks", "M", "Mesh identifying faces breaching shape checks");
        }
        /// <summary>solve instance</summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            Mesh mesh = null;
             // When the property list cannot be read, nothing is output and the mesh is never
             // read.
             List<GH_Struct2dProp> l2d = new List<GH_Struct2dProp>();
            if (DA.GetDataList(0, l2d))
            {
                List<int> iL2d = new List< int>(l2d.Count);
                if (l2d.Count < 1)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "At least one valid property must be agggned");
                    return;
                }
                // Every property must hold a value, and one null entry aborts the whole solve with
                // an error rather than being skipped. Only the property IDs are passed on, in
                // input order.
                for (int i = 0; i < l2d.Count; i++)
                {
                    if (l2d[i].Value == null)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "At least one valid property must be agggned");
                        return;
                    }
                    iL2d.Add(l2d[i].Value.ID);
                }
                if (DA.GetData(1, ref mesh))
                {
                    // Orientation vectors and angles are unwrapped into plain lists of Vector3d
                    // and double. An unconnected orientation input gives an empty list, while an
                    // unconnected angle input gives its default 0.
                    List<GH_Vector> orients = new List<GH_Vector>();
                    DA.GetDataList(2, orients);
                    List<Vector3d> libdOrientIn = new List<Vector3d>(orients.Count);
                    for (int i = 0; i < orients.Count; i++)
                        libdOrientIn.Add(orients[i].Value);
                    List<GH_Number> gh_angles = new List<GH_Number>();
                    DA.GetDataList(3, gh_angles);
                    List<double> libdAngleIn = new List<double>(gh_angles.Count);
                    for (int i = 0; i < gh_angles.Count; i++)
                        libdAngleIn.Add(gh_angles[i].Value);

                    // When input 4 is unconnected, the default-constructed wrapper is kept, so
                    // att.Value below is whatever that wrapper holds.
                    GH_FiniteElemAtts att = new GH_FiniteElemAtts();
                    DA.GetData(4, ref att);
                    // Casting the integer to the enum keeps its numeric value; with no input, the
                    // value 0 is used.
                    GSA2dElem.ShapeCheckAcceptance qShapeChecks = 0;
                    int q = 0;
                    if (DA.GetData(5, ref q))
                    {
                        try
                        {
                            qShapeChecks = (GSA2dElem.ShapeCheckAcceptance)q;
                        }
                        catch (Exception)
                        {
                        }
                    }
                    List<StructNode> nodesOut = new List<StructNode>();
                    // MeshGenFE returns the element list and fills nodesOut and badMesh through
                    // out parameters, so the objects created here are replaced by the call.
                    Mesh badMesh = new Mesh();
                    List<IStructFiniteElement> eV = pelnoVan.MeshGenFE(iL2d, mesh, att.Value, out nodesOut, qShapeChecks, libdOrientIn, libdAngleIn, null, out badMesh);
                    List<GH_FiniteElem> feV = new List<GH_FiniteElem>(eV.Count);
                    // Null entries from the generator are skipped, so the element output can be
                    // shorter than eV. Each kept element's ID is logged in mExistData so ClearData
                    // can release it later.
                    for (int i = 0; i < eV.Count; i++)
                    {
                        IStructFiniteElement fe = eV[i];
                        if (fe != null)
                        {
                            mExistData.Add(fe.ID);
                            feV.Add(new GH_FiniteElem(fe));
                        }
                    }
                    DA.SetDataList(0, feV);
                    // Every returned node is output; nodes get no null filtering.
                    List<GH_Node> nV = new List<GH_Node>(nodesOut.Count);
                    for (int i = 0; i < nodesOut.Count; i++)
                        nV.Add(new GH_Node(nodesOut[i]));
                    DA.SetDataList(1, nV);
                    // Output 2 is left empty when the generator hands back no bad-face mesh.
                    if(badMesh != null)
                        DA.SetData(2, new GH_Mesh(badMesh));
                }

            }
        }
        /// <summary>Component Guid</summary>
        public override Guid ComponentGuid
        {
            // The GUID identifies the component in saved definitions, so it must stay the same.
            get { return new Guid("{359E095E-778F-4D06-AB31-6A843A43EB07}"); }
        }
        /// <summary>Icon</summary>
        protected override System.Drawing.Bitmap Icon
        {
            get { return valroLix.mGenFE; }
        }
    }
    /// <summary>
    /// Hidden mesh conversion with the same name and nickname as the component above but its own
    /// GUID, so saved definitions that use it resolve to this class.
    /// </summary>
    public class ggFEConvMeshSSGSA3_OBSOLETE : valroLixCompStructureElement
    {
        public ggFEConvMeshSSGSA3_OBSOLETE() : base(valroLix.mPref + "MeshConvertFiniteElements", "ggMFE", "Create Structural Finite Elements from mesh")
        {
            Hidden = true;
        }
        /// <summary>
        /// Hidden exposure keeps it off the toolbar, while definitions that already contain it
        /// still load it.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        /// <summary>Clears data</summary>
        public override void ClearData()
        {
            // Same release-then-clear sequence as the newer component, for the same reason.
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseFE(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary>Registers input parameters</summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Indexes differ from the newer component: 0 properties, 1 group, 2 mesh, 3
            // orientations, 4 angles, 5 options.
            pManager.AddGenericParameter("Prop", "P", "Struct 2D Property", GH_ParamAccess.list);
            pManager.AddIntegerParameter("Group", "G", "Group id of Finite Element", GH_ParamAccess.item, 1);
            pManager.AddMeshParameter("Mesh", "M", "Mesh", GH_ParamAccess.item);
            pManager.AddVectorParameter("Orientation", "O", "Orientation Vectors for local axis", GH_ParamAccess.list);
            pManager.AddNumberParameter("Angle", "A", "Local axis rotation angle in DEGREES", GH_ParamAccess.list, 0);
            pManager.AddGenericParameter("Options", "O", "Finite Element generation Options", GH_ParamAccess.item);

            // The properties at index 0 and the mesh at index 2 remain required.
            pManager[1].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = true;
        }
        /// <summary>Registers output parameters</summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("Structure Model Finite Elements", "E", "Structural Model FE", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Structure Model Nodes", "N", "Structural Model Nodes", GH_ParamAccess.list);
            pManager.Register_MeshParam("Mesh identifying faces breaching shape checks", "M", "Mesh identifying faces breaching shape checks");
        }
        /// <summary>solve instance</summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            Mesh mesh = null;
             List<GH_Struct2dProp> l2d = new List<GH_Struct2dProp>();
            if (DA.GetDataList(0, l2d))
            {
                List<int> iL2d = new List< int>(l2d.Count);
                if (l2d.Count < 1)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "At least one valid property must be agggned");
                    return;
                }
                for (int i = 0; i < l2d.Count; i++)
                {
                    if (l2d[i].Value == null)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "At least one valid property must be agggned");
                        return;
                    }
                    iL2d.Add(l2d[i].Value.ID);
                }
                // Group falls back to 1 whenever reading input 1 fails.
                int group = 1;
                if(!DA.GetData(1, ref group))
                    group = 1;
                if (DA.GetData(2, ref mesh))
                {
                    List<GH_Vector> orients = new List<GH_Vector>();
                    DA.GetDataList(3, orients);
                    List<Vector3d> libdOrientIn = new List<Vector3d>(orients.Count);
                    for (int i = 0; i < orients.Count; i++)
                        libdOrientIn.Add(orients[i].Value);
                    List<GH_Number> gh_angles = new List<GH_Number>();
                    DA.GetDataList(4, gh_angles);
                    List<double> libdAngleIn = new List<double>(gh_angles.Count);
                    for (int i = 0; i < gh_angles.Count; i++)
                        libdAngleIn.Add(gh_angles[i].Value);

                    // Without an options input, a default-constructed FiniteElementOptions
                    // supplies every generation setting.
                    FiniteElementOptions options = new FiniteElementOptions();
                    GH_FiniteElemOptions gh_o = new GH_FiniteElemOptions();
                    if (DA.GetData(5, ref gh_o))
                        options = gh_o.Value;

                    List<StructNode> nodesOut = new List<StructNode>();
                    Mesh badMesh = new Mesh();
                    // The tolerance is held in metres and scaled to model units. For example,
                    // mToleranceMetre 0.01 with mScaleToCAD 1000 gives 10. A negative tolerance is
                    // replaced by the active Rhino document's absolute tolerance, and keeps its
                    // scaled negative value when no document is open.
                    double toleranceFromCAD = options.mToleranceMetre * SolviFen.SolviFen.mScaleToCAD;
                    if (options.mToleranceMetre < 0)
                    {
                        Rhino.RhinoDoc doc = Rhino.RhinoDoc.ActiveDoc;
                        if (doc != null)
                            toleranceFromCAD = doc.ModelAbsoluteTolerance;
                    }
                    // Attributes are assembled in the argument order the attributes component
                    // uses: low element ID, empty name, group, no colour, dummy flag, low node ID,
                    // no releases, no offsets, tolerance, zero angle and non-parabolic elements.
                    StructFiniteElemAtts savedAtts = new StructFiniteElemAtts(options.mLowElem, "", group, Color.Empty, options.mDummy, options.mLowNode, null, null, toleranceFromCAD, 0, false);
                    // options.mCorrection fills the argument slot where the newer component passes
                    // its shape check acceptance.
                    List<IStructFiniteElement> eV = pelnoVan.MeshGenFE(iL2d, mesh, savedAtts, out nodesOut, options.mCorrection, libdOrientIn, libdAngleIn, null, out badMesh);
                    List<GH_FiniteElem> feV = new List<GH_FiniteElem>(eV.Count);
                    // Output handling matches the newer component: null elements are dropped,
                    // their IDs are logged for ClearData, every node is output, and the bad-face
                    // mesh is set only when it is non-null.
                    for (int i = 0; i < eV.Count; i++)
                    {
                        IStructFiniteElement fe = eV[i];
                        if (fe != null)
                        {
                            mExistData.Add(fe.ID);
                            feV.Add(new GH_FiniteElem(fe));
                        }
                    }
                    DA.SetDataList(0, feV);
                    List<GH_Node> nV = new List<GH_Node>(nodesOut.Count);
                    for (int i = 0; i < nodesOut.Count; i++)
                        nV.Add(new GH_Node(nodesOut[i]));
                    DA.SetDataList(1, nV);
                    if(badMesh != null)
                        DA.SetData(2, new GH_Mesh(badMesh));
                }

            }
        }
        public override Guid ComponentGuid
        {
            // Fixed GUID, distinct from the newer component, so each class keeps its own identity
            // in saved files.
            get { return new Guid("{13ea0ce0-0383-47f2-9c3c-6e47d9298d27}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return valroLix.mGenFE; }
        }
    }
}
