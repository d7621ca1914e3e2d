/*
 * Five Grasshopper components build structural model objects: grid planes, grid surfaces, node
 * restraints and rigid constraints. Each SolveInstance reads its inputs, asks pelnoVan to allocate
 * the object, wraps it for the output and adds the new ID to mExistData. Each ClearData passes
 * every recorded ID to the matching pelnoVan release call, empties the list and then runs the base
 * ClearData, so objects from earlier solutions are released before the next one. Lengths and
 * tolerances typed in CAD units are multiplied by SolviFen.SolviFen.mScaleFromCAD before they are
 * stored; angles are stored unscaled.
 */
using System ;
using System.Collections.Generic ;
using System.Drawing ;
using System.Windows.Forms ;

using Grasshopper.Kernel ;
using Grasshopper.Kernel.Parameters ;
using Grasshopper.Kernel.Types ;

using Rhino.Geometry ;

using ZenviNia.Structure ;
using ZenviNia.Structure.GSA;

using ZenviNia.Structure.StructLists ;

namespace ZenviNia.GH.Structure {
    /// <summary>
    /// Component that creates a structural grid plane at a given elevation, optionally tied to a
    /// structural axis and to a list of elements.
    /// </summary>
    public class fenbeViaCreateGridPlane : valroLixCompStructureElement {
        /// <summary>
        /// Reusing the prefix valroLix.mPref keeps all structure components grouped under a common
        /// name.
        /// </summary>
        public fenbeViaCreateGridPlane() : base(valroLix.mPref + "CreateGridPlane", "ggGP", "Create Structural GridPlane") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.secondary ; } }
        /// <summary>
        /// Releases every grid plane recorded in mExistData through pelnoVan.releaseGridPlane. The
        /// list is cleared afterwards so the same ID is not released twice on the next clear.
        /// </summary>
        public override void ClearData() {
            for (int i = 0 ; i < mExistData.Count; i++)
                pelnoVan.releaseGridPlane(mExistData[i]) ;
            mExistData.Clear() ;
            base.ClearData() ;
        }
        /// <summary>
        /// Registration order sets the input indices that SolveInstance reads, 0 to 11, so
        /// inserting or moving a parameter means updating every GetData index below.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager) {
            pManager.AddGenericParameter("Axis", "A", "Structural Axis", GH_ParamAccess.item) ;
            pManager.AddTextParameter("Name", "N", "Name of GridPlane", GH_ParamAccess.item, "") ;
            pManager.AddIntegerParameter("Low ID", "I", "Lowest Acceptable Identification number", GH_ParamAccess.item, 1) ;
            pManager.AddNumberParameter("Elevation", "E", "Elevation", GH_ParamAccess.item) ;
            pManager.AddGenericParameter("Elements", "E", "List of Structural Elements, defaults to all. XXX GSA9 and Greater Use Grid Surface", GH_ParamAccess.item) ;
            // The enum's member names are put into the Span description and attached to the
            // integer parameter. pManager[5] on the next lines must be the Span parameter just
            // added.
            string[] enumNames = System.Enum.GetNames(typeof(StructGridPlane.SPAN)) ;
            pManager.AddIntegerParameter("Span", "S", "Span" + valroLixBasic.summarizeEnum(enumNames) + ". XXX GSA9 and Greater Use Grid Surface", GH_ParamAccess.item, 1) ;
            valroLixBasic.setIntParameterWithEnum(pManager[5] as Param_Integer, enumNames) ;
            pManager.AddNumberParameter("Angle", "A", "Angle. XXX GSA9 and Greater Use Grid Surface", GH_ParamAccess.item, 0) ;
            // The default is divided by mScaleFromCAD because SolveInstance multiplies it back, so
            // an untouched input reaches the model as 0.01.
            pManager.AddNumberParameter("Tol", "T", "Plane Tolerance. XXX GSA9 and Greater Use Grid Surface", GH_ParamAccess.item, 0.01 / SolviFen.SolviFen.mScaleFromCAD) ;
            pManager.AddBooleanParameter("Storey", "S", "Is Storey", GH_ParamAccess.item, true) ;
            // enumNames is reused for the GRID enum, and pManager[9] on the next lines must be the
            // Grid parameter added just before it.
            enumNames = System.Enum.GetNames(typeof(StructGridPlane.GRID)) ;
            pManager.AddIntegerParameter("Grid", "G", "Grid" + valroLixBasic.summarizeEnum(enumNames) + ". XXX GSA9 and Greater Use Grid Surface", GH_ParamAccess.item, 3) ;
            valroLixBasic.setIntParameterWithEnum(pManager[9] as Param_Integer, enumNames) ;
            pManager.AddNumberParameter("Below", "B", "Storey Tolerance Below Plane", GH_ParamAccess.item, 0) ;
            pManager.AddNumberParameter("Above", "A", "Storey Tolerance Above Plane", GH_ParamAccess.item, 0) ;
            // Only axis, name, low ID and elements may be left empty. Elevation has no default, so
            // the component produces nothing until an elevation is connected.
            pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[4].Optional = true ;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) {
            pManager.AddGenericParameter("GridPlane", "G", "Structural Grid Plane", GH_ParamAccess.item) ;
        }
        /// <summary>
        /// Creates the plane only when an elevation value arrives. The remaining inputs are applied
        /// to the new object in index order.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA) {
            GH_StructAxis axis = null ;
            string name = "" ;
            int lowID = 1 ;
            double dElev = 0 ;
            double dTol = 0 ;
            double dAngle = 0 ;
            double dBelow = 0 ;
            double dAbove = 0 ;
            DA.GetData(0, ref axis) ;
            DA.GetData(1, ref name) ;
            DA.GetData(2, ref lowID) ;
            if (DA.GetData(3, ref dElev)) {
                // A missing axis is passed as null. Elevation is scaled into model units, so with
                // a scale of 1000 an elevation of 3.5 is stored as 3500.
                StructGridPlane newObj = pelnoVan.allocateGridPlane(lowID, name, axis == null ? null : axis.Value, dElev * SolviFen.SolviFen.mScaleFromCAD) ;
                if (newObj != null) {
                    GH_List ents = null ;
                    // Elements are set only when a GH_List arrives. The value is cast with "as",
                    // so a list value that is not a StructList becomes null.
                    if (DA.GetData(4, ref ents))
                        newObj.Elements = ents.Value as StructList ;
                    int iSpan = 0 ;
                    DA.GetData(5, ref iSpan) ;
                    // iSpan starts at 0, but input 5 has a default of 1, so GetData normally
                    // replaces it. The integer is cast straight to the SPAN enum.
                    try { newObj.Span = (StructGridPlane.SPAN)(iSpan) ; } catch (System.Exception) { }
                    DA.GetData(6, ref dAngle) ;
                    newObj.Angle = dAngle ;
                    DA.GetData(7, ref dTol) ;
                    newObj.PlaneTolerance = dTol * SolviFen.SolviFen.mScaleFromCAD ;
                    // bStorey starts false, but the Storey input defaults to true, so the value
                    // read from input 8 is the one normally stored.
                    bool bStorey = false ;
                    DA.GetData(8, ref bStorey) ;
                    newObj.IsStorey = bStorey ;
                    // iSpan is reused for the Grid input at index 9, which defaults to 3.
                    DA.GetData(9, ref iSpan) ;
                    try { newObj.Grid = (StructGridPlane.GRID)(iSpan) ; } catch (System.Exception) { }
                    // Below and Above are storey tolerances, scaled into model units just like
                    // elevation and plane tolerance.
                    DA.GetData(10, ref dBelow) ;
                    newObj.Below = dBelow * SolviFen.SolviFen.mScaleFromCAD ;
                    DA.GetData(11, ref dAbove) ;
                    newObj.Above = dAbove * SolviFen.SolviFen.mScaleFromCAD ;
                    DA.SetData(0, new GH_StructGridPlane(newObj)) ;
                    // The ID is recorded only after a successful allocation, so ClearData releases
                    // exactly the planes that were created.
                    mExistData.Add(newObj.ID) ;
                }
            }
        }
        public override Guid ComponentGuid { get { return new Guid("{F78C3D88-F928-440D-AB80-5532DCB2B2FE}"); } }
        protected override Bitmap Icon { get { return Properties.Resources.Axis ; } }
    }
    /// <summary>
    /// Component that creates a structural grid surface on an existing grid plane, with element
    /// selection, load expansion and tributary area options.
    /// </summary>
    public class fenbeViaCreateGridSurface : valroLixCompStructureElement {
        public fenbeViaCreateGridSurface() : base(valroLix.mPref + "CreateGridSurface", "ggGP", "Create Structural Grid Surface") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.secondary ; } }
        /// <summary>
        /// Input indices 0 to 9 follow this order. Low ID is registered last, so SolveInstance
        /// reads it from index 9.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager) {
            pManager.AddGenericParameter("Grid Plane", "P", "Grid Plane", GH_ParamAccess.item) ;
            pManager.AddTextParameter("Name", "N", "Name of Grid Surface", GH_ParamAccess.item) ;
            pManager.AddGenericParameter("Elements", "E", "List of Structural Elements, defaults to all", GH_ParamAccess.item) ;
            string[] enumNames ;
            enumNames = System.Enum.GetNames(typeof(StructGridSurface.LOADELEMENTS)) ;
            pManager.AddIntegerParameter("Element Type", "T", "Element Type: " + valroLixBasic.summarizeEnum(enumNames), GH_ParamAccess.item, 0) ;
            // pManager[3], [5] and [7] must stay the Element Type, Span and Load Expansion
            // parameters just registered, because their enum names are attached by position.
            valroLixBasic.setIntParameterWithEnum(pManager[3] as Param_Integer, enumNames) ;
            pManager.AddNumberParameter("Tol", "T", "Plane Tolerance", GH_ParamAccess.item, 0.01 / SolviFen.SolviFen.mScaleFromCAD) ;
            enumNames = System.Enum.GetNames(typeof(StructGridSurface.SPAN)) ;
            pManager.AddIntegerParameter("Span", "S", "Span" + valroLixBasic.summarizeEnum(enumNames), GH_ParamAccess.item, 1) ;
            valroLixBasic.setIntParameterWithEnum(pManager[5] as Param_Integer, enumNames) ;
            pManager.AddNumberParameter("Angle", "A", "Angle", GH_ParamAccess.item, 0) ;
            enumNames = System.Enum.GetNames(typeof(StructGridSurface.GRID)) ;
            pManager.AddIntegerParameter("Load Expansion", "L", "Load Expansion: " + valroLixBasic.summarizeEnum(enumNames), GH_ParamAccess.item, 3) ;
            valroLixBasic.setIntParameterWithEnum(pManager[7] as Param_Integer, enumNames) ;
            pManager.AddBooleanParameter("Simple Trib Areas", "S", "Simplified Tributary Areas", GH_ParamAccess.item, true) ;
            pManager.AddIntegerParameter("Low ID", "I", "Lowest Acceptable Identification number", GH_ParamAccess.item, 1) ;
            // Only the name and elements may be left empty. The grid plane input has no default,
            // so nothing is created without one.
            pManager[1].Optional = pManager[2].Optional = true ;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) {
            pManager.AddGenericParameter("Grid Surface", "G", "Structural Grid Surface", GH_ParamAccess.item) ;
        }
        /// <summary>
        /// Without a grid plane on input 0 nothing is allocated or output. The surface refers to
        /// the plane by its ID, not by the object.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA) {
            GH_StructGridPlane gridPlane = null ;
            string name = "" ;
            int lowID = 1 ;
            double dTol = 0 ;
            double dAngle = 0 ;
            if (DA.GetData(0, ref gridPlane)) {
                DA.GetData(1, ref name) ;
                DA.GetData(9, ref lowID) ;
                // The allocator receives the grid plane's ID. The plane itself is owned and
                // released by the component that created it.
                StructGridSurface newObj = pelnoVan.allocateGridSurface(lowID, name, gridPlane.Value.ID) ;
                if (newObj != null) {
                    GH_List ents = null ;
                    if (DA.GetData(2, ref ents))
                        newObj.Elements = ents.Value as StructList ;
                    // Input 3 defaults to 0. The integer is cast straight to LOADELEMENTS before
                    // it is stored.
                    int iSpan = 0 ;
                    DA.GetData(3, ref iSpan) ;
                    try { newObj.LoadElementType = (StructGridSurface.LOADELEMENTS)(iSpan) ; } catch (System.Exception) { }
                    DA.GetData(4, ref dTol) ;
                    // As for the grid plane, this tolerance is scaled by mScaleFromCAD, so its
                    // default reaches the model as 0.01.
                    newObj.PlaneTolerance = dTol * SolviFen.SolviFen.mScaleFromCAD ;
                    // iSpan is reset to the registered defaults, 1 for Span and 3 for Load
                    // Expansion, before each read, so a failed read keeps that default rather than
                    // the previous input's value.
                    iSpan = 1 ;
                    DA.GetData(5, ref iSpan) ;
                    try { newObj.Span = (StructGridSurface.SPAN)(iSpan) ; } catch (System.Exception) { }
                    DA.GetData(6, ref dAngle) ;
                    newObj.Angle = dAngle ;
                    iSpan = 3 ;
                    DA.GetData(7, ref iSpan) ;
                    try { newObj.Grid = (StructGridSurface.GRID)(iSpan) ; } catch (System.Exception) { }
                    bool bSimple = true ;
                    DA.GetData(8, ref bSimple) ;
                    // The simplified tributary area flag is written directly to the
                    // mSimpleTribAreas field.
                    newObj.mSimpleTribAreas = bSimple ;
                    DA.SetData(0, new GH_StructGridSurface(newObj)) ;
                    // Recording the ID lets ClearData release this surface on the next recompute.
                    mExistData.Add(newObj.ID) ;
                }
            }
        }
        /// <summary>
        /// Releases each recorded grid surface through pelnoVan.releaseGridSurface and then clears
        /// the list.
        /// </summary>
        public override void ClearData() {
            for (int i = 0 ; i < mExistData.Count; i++)
                pelnoVan.releaseGridSurface(mExistData[i]) ;
            mExistData.Clear() ;
            base.ClearData() ;
        }
        public override Guid ComponentGuid { get { return new Guid("{9B4BBDCE-3524-45F2-A8C3-E2895A66CD48}"); } }
        protected override Bitmap Icon { get { return Properties.Resources.Axis ; } }
    }
    /// <summary>
    /// Component that applies a node restraint, a set of six translational and rotational fixity
    /// flags, to a list of nodes, optionally limited to given stages.
    /// </summary>
    public class fenbeViaCreateRestraint : valroLixCompStructureElement {
        public fenbeViaCreateRestraint() : base(valroLix.mPref + "CreateRestraint", "ggRestraint", "Create Rigid Restraint") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.secondary ; } }
        /// <summary>
        /// By default X, Y and Z are fixed and XX, YY, ZZ are free. Nodes at index 7 is the one
        /// required list, and Stages at index 8 may be left empty.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager) {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item, "") ;
            pManager.AddBooleanParameter("X", "X", "X", GH_ParamAccess.item, true) ;
            pManager.AddBooleanParameter("Y", "Y", "Y", GH_ParamAccess.item, true) ;
            pManager.AddBooleanParameter("Z", "Z", "Z", GH_ParamAccess.item, true) ;
            pManager.AddBooleanParameter("XX", "XX", "XX", GH_ParamAccess.item, false) ;
            pManager.AddBooleanParameter("YY", "YY", "YY", GH_ParamAccess.item, false) ;
            pManager.AddBooleanParameter("ZZ", "ZZ", "ZZ", GH_ParamAccess.item, false) ;
            pManager.AddGeometryParameter("Nodes", "N", "Nodes", GH_ParamAccess.list) ;
            pManager.AddGenericParameter("Stages", "S", "Stages", GH_ParamAccess.list) ;
            pManager[0].Optional = pManager[8].Optional = true ;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) {
            pManager.AddGenericParameter("Restraint", "R", "Restraint", GH_ParamAccess.item) ;
        }
        /// <summary>
        /// Releases every restraint this component allocated through pelnoVan.releaseRestraint.
        /// </summary>
        public override void ClearData() {
            for (int i = 0 ; i < mExistData.Count; i++)
                pelnoVan.releaseRestraint(mExistData[i]) ;
            mExistData.Clear() ;
            base.ClearData() ;
        }
        /// <summary>
        /// A flag is copied onto the new StructNodeRestraint only when its input yields a value.
        /// Otherwise the restraint keeps whatever its constructor set.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA) {
            string name = "" ;
            DA.GetData(0, ref name) ;
            StructNodeRestraint nr = new StructNodeRestraint() ;
            bool res = false ;
            if (DA.GetData(1, ref res))
                nr.X = res ;
            if (DA.GetData(2, ref res))
                nr.Y = res ;
            if (DA.GetData(3, ref res))
                nr.Z = res ;
            if (DA.GetData(4, ref res))
                nr.XX = res ;
            if (DA.GetData(5, ref res))
                nr.YY = res ;
            if (DA.GetData(6, ref res))
                nr.ZZ = res ;
            List<GH_Node> lgsa_nodes = new List<GH_Node>() ;
            // Allocation happens only when at least one node arrives. An empty or missing node
            // list leaves the output empty and records nothing.
            if (DA.GetDataList(7, lgsa_nodes) && lgsa_nodes.Count > 0) {
                // Each node is reduced to its ID. For example, nodes with IDs 4, 9 and 12 become
                // the list [4, 9, 12].
                List<int> lNodes = lgsa_nodes.ConvertAll(x => x.Value.ID) ;
                List<GH_StructStage> stages = new List<GH_StructStage>() ;
                List<int> lStages = new List<int>() ;
                // With no stages connected, lStages stays an empty list rather than null.
                if (DA.GetDataList(8, stages)) {
                    lStages = stages.ConvertAll(x => x.Value.ID) ;
                }
                StructObj newObj = pelnoVan.allocateRestraint(name, lNodes, nr, lStages) ;
                mExistData.Add(newObj.ID) ;
                DA.SetData(0, new GH_StructObj(newObj)) ;
            }
        }
        public override Guid ComponentGuid { get { return new Guid("{739C5ABC-5EC8-4D4A-8712-31EFB42B1D3E}"); } }
        protected override Bitmap Icon { get { return valroLix.mNodeRestraint ; } }
    }
    /// <summary>
    /// Component that creates a rigid constraint between a master node and a set of slave nodes or
    /// named lists, with an optional stage.
    /// </summary>
    public class fenbeViaCreateConstraint : valroLixCompStructureElement {
        public fenbeViaCreateConstraint() : base(valroLix.mPref + "CreateConstraint", "ggConstraint", "Create Rigid Constraint") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.secondary ; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager) {
            pManager.AddGenericParameter("Master Node", "M", "Master Node", GH_ParamAccess.item) ;
            pManager.AddGenericParameter("Slave Nodes", "S", "Slave nodes", GH_ParamAccess.list) ;
            // The constraint type enum names are shown in the description and attached to
            // pManager[2], so that parameter must stay at index 2.
            string[] enumNames = System.Enum.GetNames(typeof(GSARIGIDLINKTYPE)) ;
            pManager.AddIntegerParameter("Constraint Type", "T", "Rigid Constraint Type" + valroLixBasic.summarizeEnum(enumNames), GH_ParamAccess.item, 0) ;
            valroLixBasic.setIntParameterWithEnum(pManager[2] as Param_Integer, enumNames) ;
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item, "") ;
            pManager.AddGenericParameter("Stage", "S", "Stage", GH_ParamAccess.item) ;
            pManager[3].Optional = pManager[4].Optional = true ;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) {
            pManager.AddGenericParameter("Constraint", "C", "Rigid Constraint", GH_ParamAccess.item) ;
        }
        /// <summary>
        /// Releases the rigid constraints this component created. fenbeViaCreateConstraintSS does the
        /// same for its own items.
        /// </summary>
        public override void ClearData() {
            for (int i = 0 ; i < mExistData.Count; i++)
                pelnoVan.releaseRigidConstraint(mExistData[i]) ;
            mExistData.Clear() ;
            base.ClearData() ;
        }
        /// <summary>
        /// Accepts the master node as a node object or as anything that converts to an integer ID.
        /// Otherwise it reports an error and stops before allocating.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA) {
            IGH_Goo inNode = null ;
            if (DA.GetData(0, ref inNode)) {
                int inodeId = 0 ;
                int iNodesTemp = 0 ;
                if (inNode is GH_Node)
                    inodeId = (inNode as GH_Node).Value.ID ;
                else if (!GH_Convert.ToInt32(inNode, out inodeId, GH_Conversion.Secondary)) {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "XXX Unrecognized Master Node") ;
                    return ;
                }
                List<IGH_Goo> inNodes = new List<IGH_Goo>() ;
                // The slave items are written into one space-separated text. Nodes give their ID,
                // lists give their name in double quotes, and other values give an integer if one
                // can be converted.
                if (DA.GetDataList(1, inNodes) && inNodes.Count > 0) {
                    // Each piece is added with a leading space. For example, node 4, list Top and
                    // integer 7 give the text [ 4 "Top" 7] with a leading space, which
                    // Substring(1) trims below.
                    string s = "" ;
                    foreach (IGH_Goo node in inNodes) {
                        if (node is GH_Node)
                            s += " " + (node as GH_Node).Value.ID.ToString() ;
                        else if (node is GH_List)
                            s += " \"" + (node as GH_List).Value.Name + "\"" ;
                        else if (GH_Convert.ToInt32(node, out iNodesTemp, GH_Conversion.Secondary))
                            s += " " + iNodesTemp.ToString() ;
                        else {
                            // The loop stops at the first item that matches none of the three
                            // forms, after reporting the error.
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "XXX Urecognized node or list") ;
                            break ;
                        }
                    }
                    GSARIGIDLINKTYPE iType = GSARIGIDLINKTYPE.ALL ;
                    // ALL stays the link type when input 2 gives no value. Any integer that is
                    // given is cast without a range check.
                    if (DA.GetData(2, ref iNodesTemp)) {
                        try { iType = (GSARIGIDLINKTYPE)(iNodesTemp) ; } catch (Exception) { }
                    }
                    string name = "" ;
                    // Name and stage are optional. A missing stage is passed to the allocator as
                    // null.
                    DA.GetData(3, ref name) ;
                    GH_StructStage stage = null ;
                    DA.GetData(4, ref stage) ;
                    // The master is passed as an ID and the slaves as text, so named lists and
                    // plain node IDs can be mixed in one constraint.
                    StructObj newObj = pelnoVan.allocateRigidConstraint(inodeId, s.Substring(1), iType, name, stage == null ? null : stage.Value as StructStage) ;
                    mExistData.Add(newObj.ID) ;
                    DA.SetData(0, new GH_StructObj(newObj)) ;
                }
            }
        }
        public override Guid ComponentGuid { get { return new Guid("{36AE43DA-C678-495A-A1CC-E49AF9C924E2}"); } }
        protected override Bitmap Icon { get { return valroLix.mAddNode ; } }
    }
    /// <summary>
    /// Variant of the rigid constraint component whose master and slave inputs must both be nodes.
    /// </summary>
    public class fenbeViaCreateConstraintSS : valroLixCompStructureElement {
        public fenbeViaCreateConstraintSS() : base(valroLix.mPref + "CreateConstraint", "ggConstraint", "Create Rigid Constraint") { }
        /// <summary>
        /// This hidden variant has the same name and nickname as fenbeViaCreateConstraint. It accepts
        /// only node objects and never passes a stage.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden ; } }
        /// <summary>
        /// These are geometry inputs read as GH_Node, so the slaves cannot be named lists or bare
        /// integers as they can in fenbeViaCreateConstraint.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager) {
            pManager.AddGeometryParameter("Master Node", "M", "Master Node", GH_ParamAccess.item) ;
            pManager.AddGeometryParameter("Slave Nodes", "S", "Slave nodes", GH_ParamAccess.list) ;
            string[] enumNames = System.Enum.GetNames(typeof(GSARIGIDLINKTYPE)) ;
            pManager.AddIntegerParameter("Constraint Type", "T", "Rigid Constraint Type" + valroLixBasic.summarizeEnum(enumNames), GH_ParamAccess.item, 0) ;
            valroLixBasic.setIntParameterWithEnum(pManager[2] as Param_Integer, enumNames) ;
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item, "") ;
            pManager[3].Optional = true ;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) {
            pManager.AddGenericParameter("Constraint", "C", "Rigid Constraint", GH_ParamAccess.item) ;
        }
        /// <summary>
        /// Releases its constraints through the same pelnoVan.releaseRigidConstraint call as
        /// fenbeViaCreateConstraint.
        /// </summary>
        public override void ClearData() {
            for (int i = 0 ; i < mExistData.Count; i++)
                pelnoVan.releaseRigidConstraint(mExistData[i]) ;
            mExistData.Clear() ;
            base.ClearData() ;
        }
        /// <summary>
        /// Builds the slave text from node IDs only. The first ID starts the text, so no leading
        /// space has to be trimmed.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA) {
            GH_Node inNode = null ;
            if (DA.GetData(0, ref inNode)) {
                List<GH_Node> inNodes = new List<GH_Node>() ;
                if (DA.GetDataList(1, inNodes) && inNodes.Count > 0) {
                    // For example, slave nodes with IDs 3, 5 and 8 give the text "3 5 8".
                    string s = inNodes[0].Value.ID.ToString() ;
                    for (int i = 1 ; i < inNodes.Count; i++) {
                        s += " " + inNodes[i].Value.ID.ToString() ;
                    }
                    // ALL is used as the link type unless input 2 gives an integer, which is then
                    // cast to GSARIGIDLINKTYPE.
                    GSARIGIDLINKTYPE iType = GSARIGIDLINKTYPE.ALL ;
                    int iTemp = 0 ;
                    if (DA.GetData(2, ref iTemp)) {
                        try { iType = (GSARIGIDLINKTYPE)(iTemp) ; } catch (Exception) { }
                    }
                    string name = "" ;
                    DA.GetData(3, ref name) ;
                    // The stage argument is always null here. Only the name is optional.
                    StructObj newObj = pelnoVan.allocateRigidConstraint(inNode.Value.ID, s, iType, name, null) ;
                    mExistData.Add(newObj.ID) ;
                    DA.SetData(0, new GH_StructObj(newObj)) ;
                }
            }
        }
        public override Guid ComponentGuid { get { return new Guid("{D34735F9-4294-496B-9FEE-BA93A5980132}"); } }
        protected override Bitmap Icon { get { return valroLix.mAddNode ; } }
    }
}
