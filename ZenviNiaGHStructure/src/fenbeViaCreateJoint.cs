/*
 * Grasshopper components that build structural model objects (joints with their generated slave
 * nodes, ground springs, masses and areas) from their inputs through pelnoVan, and output the
 * results wrapped for the canvas. Each SolveInstance stores the ID of every object it creates in
 * the inherited mExistData list. ClearData later passes each stored ID to the matching pelnoVan
 * release method, empties the list and then calls the base method, so objects from one solution
 * are handed back before the component produces new ones. The two joint components differ only in
 * the stage input, and the ground spring and mass components share one input layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Forms;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using GH = Grasshopper;
using E = ZenviNia.Structure;
using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Creates a joint tied to a master node, with one boolean per translational and rotational
    /// direction, and also outputs the slave node that pelnoVan generates for it.
    /// </summary>
    public class fenbeViaCreateJoint : valroLixCompStructureElement
    {
        public fenbeViaCreateJoint() : base(valroLix.mPref + "CreateJoint", "ggJoint", "Create Structural Joint") { }

        public override GH_Exposure Exposure { get { return GH_Exposure.primary; } }
        /// <summary>
        /// The order of these Add calls fixes the input indices read in SolveInstance (0 master
        /// node, 1 atts, 2 to 7 directions, 8 stage), so inserting or reordering inputs shifts
        /// every index used there.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGeometryParameter("Master Node", "M", "Master Node", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node Atts", "A", "Attributes of generated slave node", GH_ParamAccess.item);
            pManager.AddBooleanParameter("X", "X", "Linked in X Direction", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Y", "Y", "Linked in Y Direction", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Z", "Z", "Linked in Z Direction", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("XX", "XX", "Linked in XX Direction", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("YY", "YY", "Linked in YY Direction", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("ZZ", "ZZ", "Linked in ZZ Direction", GH_ParamAccess.item, true);
            pManager.AddGenericParameter("Stage", "S", "Stage to assign to link", GH_ParamAccess.item);
            // The chained assignment marks both the node attributes and the stage as optional; the
            // six booleans default to true, so the master node is the only input that must be
            // supplied.
            pManager[1].Optional = pManager[8].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Joint", "J", "Structural Joint", GH_ParamAccess.item);
            pManager.AddGeometryParameter("Slave Node", "S", "Generated Structural Slave Node", GH_ParamAccess.item);
        }
        /// <summary>
        /// Releases every joint recorded by earlier solutions through pelnoVan.releaseJoint before
        /// the list is emptied; clearing the list first would leave those joints allocated with no
        /// ID left to release them.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseJoint(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }

        /// <summary>
        /// Produces output only when a master node arrives; without it nothing is allocated and
        /// nothing is added to mExistData.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Node ghn = null;
            if (DA.GetData(0, ref ghn))
            {
                GH_NodeAtts gha = null;
                StructNodeAttributes att = null;
                // Starting ID passed to createJoint: 1 when no attributes are supplied, otherwise
                // the attributes' mLowID, so attributes with mLowID 100 make 100 the index
                // argument.
                int index = 1;
                if (DA.GetData(1, ref gha))
                {
                    att = gha.Value;
                    index = att.mLowID;
                }
                GH_Boolean x = null;
                GH_Boolean y = null;
                GH_Boolean z = null;
                GH_Boolean xx = null;
                GH_Boolean yy = null;
                GH_Boolean zz = null;
                // The return values are ignored because each boolean input has a default of true,
                // so each one receives a value when left unconnected.
                DA.GetData(2, ref x);
                DA.GetData(3, ref y);
                DA.GetData(4, ref z);
                DA.GetData(5, ref xx);
                DA.GetData(6, ref yy);
                DA.GetData(7, ref zz);
                GH_StructStage gh_stage = null;
                // Stage ID stays 0 when no stage is connected, and 0 is what is passed on to
                // createJoint in that case.
                int stageID = 0;
                if (DA.GetData(8, ref gh_stage))
                    stageID = gh_stage.Value.ID;
                StructNode sn = null;
                // createJoint returns the joint and, through the out parameter, the slave node
                // built from the master node and the optional attributes.
                ZenviNia.Structure.StructObj newJoint = pelnoVan.createJoint(ghn.Value, att, index, x.Value, y.Value, z.Value, xx.Value, yy.Value, zz.Value, stageID, out sn);
                // The ID is recorded before the outputs are set so that ClearData can release this
                // joint on the next solution.
                mExistData.Add(newJoint.ID);
                DA.SetData(0, new GH_StructObj(newJoint));
                DA.SetData(1, new GH_Node(sn));
            }
        }

        /// <summary>
        /// This GUID is what saved definitions use to find the component, so it must not change.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{35925DB2-2839-4BF8-B321-1731CB5EC4E4}"); } }

        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.GH.valroLix.mAddNode; } }
    }

    /// <summary>
    /// Earlier joint layout without a stage input, hidden from the toolbar while definitions saved
    /// with its GUID can still load it.
    /// </summary>
    public class fenbeViaCreateJointSS_OBSOLETE : valroLixCompStructureElement
    {
        /// <summary>
        /// This shares its name and nickname with fenbeViaCreateJoint. Only the GUID and the exposure
        /// tell the two apart.
        /// </summary>
        public fenbeViaCreateJointSS_OBSOLETE() : base(valroLix.mPref + "CreateJoint", "ggJoint", "Create Structural Joint") { }

        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGeometryParameter("Master Node", "M", "Master Node", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node Atts", "A", "Attributes of generated slave node", GH_ParamAccess.item);
            // Marked optional as soon as input 1 exists, giving the same indices 0 to 7 as the
            // newer component minus the stage.
            pManager[1].Optional = true;
            pManager.AddBooleanParameter("X", "X", "Linked in X Direction", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Y", "Y", "Linked in Y Direction", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Z", "Z", "Linked in Z Direction", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("XX", "XX", "Linked in XX Direction", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("YY", "YY", "Linked in YY Direction", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("ZZ", "ZZ", "Linked in ZZ Direction", GH_ParamAccess.item, true);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Joint", "J", "Structural Joint", GH_ParamAccess.item);
            pManager.AddGeometryParameter("Slave Node", "S", "Generated Structural Slave Node", GH_ParamAccess.item);
        }
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseJoint(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Node ghn = null;
            if (DA.GetData(0, ref ghn))
            {
                GH_NodeAtts gha = null;
                StructNodeAttributes att = null;
                int index = 1;
                if (DA.GetData(1, ref gha))
                {
                    att = gha.Value;
                    index = att.mLowID;
                }
                GH_Boolean x = null;
                GH_Boolean y = null;
                GH_Boolean z = null;
                GH_Boolean xx = null;
                GH_Boolean yy = null;
                GH_Boolean zz = null;
                DA.GetData(2, ref x);
                DA.GetData(3, ref y);
                DA.GetData(4, ref z);
                DA.GetData(5, ref xx);
                DA.GetData(6, ref yy);
                DA.GetData(7, ref zz);

                StructNode sn = null;
                // The stage argument is fixed at 0 here, the same value the newer component passes
                // when its stage input is left empty.
                ZenviNia.Structure.StructObj newJoint = pelnoVan.createJoint(ghn.Value, att, index, x.Value, y.Value, z.Value, xx.Value, yy.Value, zz.Value, 0, out sn);
                mExistData.Add(newJoint.ID);
                DA.SetData(0, new GH_StructObj(newJoint));
                DA.SetData(1, new GH_Node(sn));
            }
        }

        public override Guid ComponentGuid { get { return new Guid("{B302FEDB-7AEB-495f-B9D4-253671728616}"); } }

        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.GH.valroLix.mAddNode; } }
    }

    /// <summary>
    /// Attaches a ground spring element to a node using a spring property, with optional group,
    /// lowest ID, name and colour.
    /// </summary>
    public class fenbeViaCreateGroundSpring : valroLixCompStructureElement
    {
        public fenbeViaCreateGroundSpring() : base(valroLix.mPref + "GroundSpring", "ggGSpring", "Create Ground Spring") { }

        /// <summary>
        /// Placed in the primary section with the obscure flag, the same exposure as the mass
        /// component.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.primary | GH_Exposure.obscure; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGeometryParameter("Node", "N", "Node", GH_ParamAccess.item);
            pManager.AddGenericParameter("Property", "P", "Ground Spring Property", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Group", "G", "Group", GH_ParamAccess.item, 1);
            // Group and ID both default to 1, so only the node and the property have to be
            // connected.
            pManager.AddIntegerParameter("ID", "I", "Lowest acceptable element ID", GH_ParamAccess.item, 1);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item, "");
            pManager.AddColourParameter("Colour", "C", "Colour", GH_ParamAccess.item);
            pManager[4].Optional = pManager[5].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Ground Spring", "S", "Structural Ground Spring", GH_ParamAccess.item);
        }
        /// <summary>
        /// Ground springs are element objects, so they go back through pelnoVan.releaseElement
        /// rather than the joint release.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseElement(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Added as a Blank-level message on every solve, before any input is read, so it shows
            // even when nothing is created.
            AddRuntimeMessage(GH_RuntimeMessageLevel.Blank, "Ground Spring Element is Depreciated in GSA v10.1 and Greater. Use Spring Support through Node Attributes");
            GH_Node gh_node = null;
            if (DA.GetData(0, ref gh_node))
            {
                GH_StructPropSpring gh_p = null;
                // A property is required as well as a node; if either is missing the component
                // outputs nothing and records no ID.
                if (DA.GetData(1, ref gh_p))
                {
                    int index = 1;
                    int group = 1;
                    DA.GetData(2, ref index);
                    DA.GetData(3, ref group);
                    string name = "";
                    DA.GetData(4, ref name);
                    // Color.Empty is passed on when no colour input is connected.
                    System.Drawing.Color col = System.Drawing.Color.Empty;
                    GH_Colour gh_col = null;
                    if (DA.GetData(5, ref gh_col))
                        col = gh_col.Value;
                    // Only the property's ID reaches allocateGroundSpring, not the property object
                    // itself.
                    ZenviNia.Structure.StructObj newGroundSpring = pelnoVan.allocateGroundSpring(gh_node.Value, name, group, gh_p.Value.ID, index, col);
                    mExistData.Add(newGroundSpring.ID);
                    DA.SetData(0, new GH_StructObj(newGroundSpring));
                }
            }
        }

        public override Guid ComponentGuid { get { return new Guid("{F4A9510B-C44E-4DBD-872E-DE47592551EB}"); } }

        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.GH.valroLix.mAddNode; } }
    }

    /// <summary>
    /// Same inputs and flow as the ground spring component, but it builds a mass element from a
    /// mass property.
    /// </summary>
    public class fenbeViaCreateMass : valroLixCompStructureElement
    {
        public fenbeViaCreateMass() : base(valroLix.mPref + "Mass", "ggMass", "Create Mass Element") { }

        public override GH_Exposure Exposure { get { return GH_Exposure.primary | GH_Exposure.obscure; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGeometryParameter("Node", "N", "Node", GH_ParamAccess.item);
            pManager.AddGenericParameter("Property", "P", "Mass Property", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Group", "G", "Group", GH_ParamAccess.item, 1);
            pManager.AddIntegerParameter("ID", "I", "Lowest acceptable element ID", GH_ParamAccess.item, 1);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item, "");
            pManager.AddColourParameter("Colour", "C", "Colour", GH_ParamAccess.item);
            pManager[4].Optional = pManager[5].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Mass", "M", "Structural Model Mass", GH_ParamAccess.item);
        }
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseElement(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }

        /// <summary>
        /// Needs both a node and a mass property; the integers, name and colour fall back to 1, 1,
        /// an empty string and Color.Empty.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Node gh_node = null;
            if (DA.GetData(0, ref gh_node))
            {
                GH_StructPropMass gh_p = null;
                if (DA.GetData(1, ref gh_p))
                {
                    int index = 1;
                    int group = 1;
                    DA.GetData(2, ref index);
                    DA.GetData(3, ref group);
                    string name = "";
                    DA.GetData(4, ref name);
                    System.Drawing.Color col = System.Drawing.Color.Empty;
                    GH_Colour gh_col = null;
                    if (DA.GetData(5, ref gh_col))
                        col = gh_col.Value;
                    // The returned mass is recorded in mExistData so ClearData can pass it to
                    // releaseElement later.
                    ZenviNia.Structure.StructObj newMass = pelnoVan.allocateMass(gh_node.Value, name, group, gh_p.Value.ID, index, col);
                    mExistData.Add(newMass.ID);
                    DA.SetData(0, new GH_StructObj(newMass));
                }
            }
        }

        public override Guid ComponentGuid { get { return new Guid("{031A2267-E049-4e89-A70F-FAB1C93FE882}"); } }

        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.GH.valroLix.mAddNode; } }
    }

    /// <summary>
    /// Builds a structural area from a property ID and a list of structural lines, with an optional
    /// area type and attributes.
    /// </summary>
    public class fenbeViaCreateArea : valroLixCompStructureElement
    {
        public fenbeViaCreateArea() : base(valroLix.mPref + "CreateArea", "ggArea", "Create Structural Area") { }

        public override GH_Exposure Exposure { get { return GH_Exposure.senary; } }
        /// <summary>
        /// Areas are released through pelnoVan.releaseArea, unlike the element-based components
        /// above.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseArea(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            ggParamAreaType p = new ggParamAreaType();
            // Giving the type parameter persistent data means an unconnected Area Type input still
            // yields a default GH_AreaType.
            p.SetPersistentData(new GH_AreaType());
            pManager.AddParameter(p, "Area Type", "T", "GSA Area Type", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Property", "P", "Property ID", GH_ParamAccess.item);
            pManager.AddGeometryParameter("Lines", "L", "Structural Lines", GH_ParamAccess.list);
            pManager.AddGenericParameter("Area Atts", "A", "Area Attributes", GH_ParamAccess.item);
            // Type and attributes are optional; the property ID and the line list are required for
            // a solve to produce an area.
            pManager[0].Optional = pManager[3].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("StructureArea", "A", "Structural Model Area", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // The defaults set here (a new area type and property 1) remain in place when the
            // matching GetData call finds no data.
            GH_AreaType poType = new GH_AreaType();
            GH_Integer gh_prop = new GH_Integer(1);
            List<int> elemIds = new List<int>();
            DA.GetData(0, ref poType);
            if (DA.GetData(1, ref gh_prop))
            {
                List<GH_StructLine> gh_lines = new List<GH_StructLine>();
                // Only the ID of each line is passed on, collected into elemIds in input order.
                if (DA.GetDataList(2, gh_lines))
                {
                    // Fewer than two lines stops the solve with an error, for example a single
                    // line gives no output and records no ID.
                    if (gh_lines.Count < 2)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Insufficient lines for Area");
                        return;
                    }
                    for (int i = 0; i < gh_lines.Count; i++)
                        elemIds.Add(gh_lines[i].Value.ID);
                    GH_AreaAtts gh_att = new GH_AreaAtts();
                    // When no attributes are connected, the freshly constructed GH_AreaAtts is
                    // kept and its Value is passed to allocateArea.
                    DA.GetData(3, ref gh_att);
                    IStructArea newArea = pelnoVan.allocateArea(gh_att.Value, poType.Value, gh_prop.Value, elemIds);
                    // allocateArea can return null; in that case nothing is output and nothing is
                    // added to mExistData, so ClearData has nothing to release for this solve.
                    if (newArea != null)
                    {
                        GH_SArea ghArea = new GH_SArea(newArea);
                        DA.SetData(0, ghArea);
                        mExistData.Add(newArea.ID);
                    }
                }
            }
        }

        /// <summary>
        /// Fixed GUID that saved definitions use to reload this component.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{1414e17a-738e-4b30-b6ad-e467f4655186}"); } }

        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.Area; } }
    }

}
