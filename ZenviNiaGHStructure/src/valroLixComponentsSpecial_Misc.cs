/*
 * Grasshopper components and parameters for a structural model. Beam decomposers turn a wrapped
 * beam into its property id, axis curve, end nodes and an orientation vector or plane. The load
 * components build load cases and case combinations, register them with pelnoVan, and record the
 * returned IDs in mExistData; ClearData later hands every recorded ID back through the matching
 * release call. The decomposers for cases and combinations reverse this, reading identity fields
 * and the loads or factor/case pairs back out. ParamAxis keeps an axis choice edited through a
 * drop-down control, snapshotting its data so Escape can undo the edit.
 */
using Grasshopper.Kernel;
using System;
using System.Collections.Generic;
using Grasshopper.Kernel.Data;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Forms;
using ZenviNia.Structure.Elements;
using Rhino;
using Grasshopper.GUI;
using System.Windows.Forms;
using System.Drawing;
using ZenviNia.Structure.StructLoads;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure {

    /// <summary>
    /// Hidden from the toolbar. End nodes come out as raw integer ids, and orientation comes out as
    /// a plane built at the curve start rather than as a vector.
    /// </summary>
    public class ggDecomposeBeamSS4_OBSOLETE : valroLixCompStructureElement, valroLixDecomposeComponent
    {
        public ggDecomposeBeamSS4_OBSOLETE() : base(valroLix.mPref + "Decompose" + valroLix.mLabelBeam, "gg" + valroLix.mLabelBeam, "Decompose Structural " + valroLix.mLabelBeam + "Part") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager) { pManager.AddGeometryParameter(valroLix.mLabelBeam + " Element", "B", "Structural Model" + valroLix.mLabelBeam + "Element", GH_ParamAccess.item); }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Prop", "P", "Model id of " + valroLix.mLabelBeam + " Property", GH_ParamAccess.item);
            pManager.AddCurveParameter("Axis", "A", "Axis Curve", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Node A", "A", "First Node", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Node B", "B", "Second Node", GH_ParamAccess.item);
            pManager.AddPlaneParameter("Orientation", "O", "Orientation Vector", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddTextParameter("ID", "I", "Unique Identifier", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Beam ghb = null;
            if (DA.GetData(0, ref ghb))
            {
                IStructBeam beam = ghb.Value;
                DA.SetData(0, new GH_Integer(beam.PropID));
                // The same curve supplies both the start tangent and the start point for the
                // orientation plane below.
                Curve c = beam.Curve;
                DA.SetData(1, new GH_Curve(beam.Curve));
                DA.SetData(2, new GH_Integer(beam.NodeA));
                DA.SetData(3, new GH_Integer(beam.NodeB));
                // The plane's X follows the axis at its start and its Y is Z cross X, so Y is
                // perpendicular to both. For example, Z = (0,0,1) and a start tangent of (1,0,0)
                // give Y = (0,1,0).
                Vector3d z = beam.OrientationPlane().ZAxis;
                Vector3d x = c.TangentAtStart;
                // Unitizing makes the cross product's length the sine of the angle between Z and
                // the tangent. The direction of Y does not depend on these lengths.
                z.Unitize();
                x.Unitize();
                Vector3d y = Vector3d.CrossProduct(z, x);
                DA.SetData(4, new Plane(c.PointAtStart, x, y));
                DA.SetData(5, beam.Name);
                DA.SetData(6, beam.Guid.ToString());
            }
        }
        public override Guid ComponentGuid { get { return new Guid("{C812C996-DEA1-49C4-9E6D-6A01B08DBAB9}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mAddBeam; } }
    }
    /// <summary>
    /// Hidden from the toolbar. Emits only five outputs, with the orientation plane's Z axis passed
    /// out as a plain vector and no plane, name or ID.
    /// </summary>
    public class ggDecomposeBeamSS_OBSOLETE : valroLixCompStructureElement, valroLixDecomposeComponent
    {
        public ggDecomposeBeamSS_OBSOLETE() : base(valroLix.mPref + "Decompose" + valroLix.mLabelBeam, "gg" + valroLix.mLabelBeam, "Decompose Structural " + valroLix.mLabelBeam + "Part") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager) { pManager.AddGeometryParameter("Structure Model Beam", "B", "Structural Model Beam", GH_ParamAccess.item); }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Prop", "P", "Model id of Section Property", GH_ParamAccess.item);
            pManager.AddCurveParameter("Axis", "A", "Axis Curve", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Node A", "A", "First Node", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Node B", "B", "Second Node", GH_ParamAccess.item);
            pManager.AddVectorParameter("Orientation", "O", "Orientation Vector", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Beam ghb = null;
            if (DA.GetData(0, ref ghb))
            {
                IStructBeam beam = ghb.Value;
                DA.SetData(0, new GH_Integer(beam.PropID));
                DA.SetData(1, new GH_Curve(beam.Curve));
                DA.SetData(2, new GH_Integer(beam.NodeA));
                DA.SetData(3, new GH_Integer(beam.NodeB));
                DA.SetData(4, new GH_Vector(beam.OrientationPlane().ZAxis));
            }
        }
        public override Guid ComponentGuid { get { return new Guid("{47E4DF02-6281-49b1-BBC2-BAAB69455675}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mAddBeam; } }
    }

    /// <summary>
    /// Same outputs as the hidden seven-output variant, except that the end nodes are emitted as
    /// node objects. Each one is looked up in pelnoVan by the beam's stored node id.
    /// </summary>
    public class ggDecomposeBeam : valroLixCompStructureElement, valroLixDecomposeComponent
    {
        public ggDecomposeBeam() : base(valroLix.mPref + "Decompose" + valroLix.mLabelBeam, "gg" + valroLix.mLabelBeam, "Decompose Structural " + valroLix.mLabelBeam + " Element") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager) { pManager.AddGeometryParameter(valroLix.mLabelBeam + " Element", "B", "Structural Model" + valroLix.mLabelBeam + "Element", GH_ParamAccess.item); }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Prop", "P", "Model id of " + valroLix.mLabelBeam + " Property", GH_ParamAccess.item);
            pManager.AddCurveParameter("Axis", "A", "Axis Curve", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node A", "A", "First Node", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node B", "B", "Second Node", GH_ParamAccess.item);
            pManager.AddPlaneParameter("Orientation", "O", "Orientation Vector", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddTextParameter("ID", "I", "Unique Identifier", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Beam ghb = null;
            if (DA.GetData(0, ref ghb))
            {
                IStructBeam beam = ghb.Value;
                DA.SetData(0, new GH_Integer(beam.PropID));
                Curve c = beam.Curve;
                DA.SetData(1, new GH_Curve(beam.Curve));
                // NodeA and NodeB are ids into pelnoVan, so the node object comes from the model
                // lookup, not from the beam itself.
                DA.SetData(2, new GH_Node(pelnoVan.RetrieveNode(beam.NodeA)));
                DA.SetData(3, new GH_Node(pelnoVan.RetrieveNode(beam.NodeB)));
                // The orientation plane is built exactly as in ggDecomposeBeamSS4_OBSOLETE: X is
                // the start tangent, Y is Z × X, and the origin is the curve start.
                Vector3d z = beam.OrientationPlane().ZAxis;
                Vector3d x = c.TangentAtStart;
                z.Unitize();
                x.Unitize();
                Vector3d y = Vector3d.CrossProduct(z, x);
                DA.SetData(4, new Plane(c.PointAtStart, x, y));
                DA.SetData(5, beam.Name);
                DA.SetData(6, beam.Guid.ToString());
            }
        }
        public override Guid ComponentGuid { get { return new Guid("{CBE1F2D7-5AB7-4715-AF15-E8D7F153B682}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mAddBeam; } }
    }

    /// <summary>
    /// Persistent parameter holding GH_CartAxis values. Its right-click menu embeds a CartAxisUI;
    /// Enter commits the selection, and Escape or Cancel puts back the data stored when the menu
    /// last opened.
    /// </summary>
    public class ParamAxis : GH_PersistentParam<GH_CartAxis>
    {
        /// <summary>
        /// Copy of PersistentData taken when the menu is built or reopened. The key handler
        /// restores it on Escape or Cancel.
        /// </summary>
        protected List<GH_CartAxis> m_old_options = new List<GH_CartAxis>();
        public ParamAxis() : base(new GH_InstanceDescription("Direction", "D", "Direction", valroLix.mGHCat, valroLix.mGHSubCat)) { }
        public override Guid ComponentGuid { get { return new Guid("{5DFBB1A2-FB55-4bf0-8B14-00B477E6B568}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override ToolStripMenuItem Menu_CustomSingleValueItem()
        {
            ToolStripMenuItem menuItem = new ToolStripMenuItem("Axis");
            CartAxisUI ui = new CartAxisUI();
            // The control shows the stored axis only when exactly one value is stored. With zero
            // or several values it starts at X.
            if (PersistentData.DataCount == 1) ui.setArgs(PersistentData.get_FirstItem(true).Value);
            else ui.setArgs(CARTAXIS.X);
            m_old_options = new List<GH_CartAxis>();
            foreach (GH_CartAxis value in PersistentData) m_old_options.Add(value);
            // The key handler is tied to this control, so the cast of sender.Control to CartAxisUI
            // in Menu_LoftOptionsKeyDown holds.
            Menu_AppendCustomItem(menuItem.DropDown, ui, Menu_LoftOptionsKeyDown, true, 150);
            menuItem.DropDownClosed += Menu_LoftOptionsClosed;
            // The snapshot is retaken on every opening, so Escape reverts only changes made since
            // this opening.
            menuItem.DropDownOpening += (s, args) => { m_old_options = new List<GH_CartAxis>(); foreach (GH_CartAxis value in PersistentData) m_old_options.Add(value); };
            return menuItem;
        }
        /// <summary>
        /// Drops the snapshot once the drop-down closes; the next opening refills it.
        /// </summary>
        protected void Menu_LoftOptionsClosed(object sender, EventArgs e) { m_old_options.Clear(); }
        /// <summary>
        /// Accepts the list as it stands without prompting.
        /// </summary>
        protected override GH_GetterResult Prompt_Plural(ref List<GH_CartAxis> values) { return GH_GetterResult.accept; }
        /// <summary>
        /// Assigns Z to the ref argument but reports cancel for the single-value prompt.
        /// </summary>
        protected override GH_GetterResult Prompt_Singular(ref GH_CartAxis value)
        {
            value = new GH_CartAxis(CARTAXIS.Z);
            return GH_GetterResult.cancel;
        }
        /// <summary>
        /// Enter replaces all stored data with the one axis read from the control. Both Enter and
        /// Escape/Cancel call ExpireSolution(true) so the new data flows downstream immediately.
        /// </summary>
        protected void Menu_LoftOptionsKeyDown(GH_MenuCustomControl sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    PersistentData.Clear();
                    CARTAXIS args = ((CartAxisUI)sender.Control).getArgs();
                    PersistentData.Append(new GH_CartAxis(args));
                    ExpireSolution(true);
                    break;
                case Keys.Escape:
                case Keys.Cancel:
                    PersistentData.Clear();
                    // Escape restores the snapshot taken when the menu opened. The snapshot is
                    // taken again each time the drop-down reopens.
                    if (m_old_options != null) PersistentData.AppendRange(m_old_options);
                    ExpireSolution(true);
                    break;
                default: break;
            }
        }
    }

    /// <summary>
    /// All behaviour comes from ggEnumParam; this class only fixes the enum type and the GUID
    /// Grasshopper uses to match saved definitions.
    /// </summary>
    public class ParameterDirection : ggEnumParam<DIRECTION>
    {
        public ParameterDirection() : base() {  }
        public override Guid ComponentGuid { get { return new Guid("{62B8CE22-02D7-4d2f-9D7C-3C56EC53A905}"); } }
    }

    /// <summary>
    /// Like ParameterDirection, a thin ggEnumParam binding for AxisReference with its own fixed
    /// GUID.
    /// </summary>
    public class ParamAxisReference : ggEnumParam<AxisReference>
    {
        public ParamAxisReference() : base() {  }
        public override Guid ComponentGuid { get { return new Guid("{94D3A6B6-F545-44ee-B55B-9375002A58C6}"); } }
    }
    /// <summary>
    /// Builds a StructLoadCase from name, id, type and bridge flag, outputs it wrapped, and
    /// allocates it in pelnoVan. Both name and ID must be read, otherwise nothing is allocated or
    /// output.
    /// </summary>
    public class ggLoadCase : valroLixComp
    {
        /// <summary>
        /// These feed the output parameter's name, nickname and description, giving "LoadCase", "C"
        /// and "Structural Load Case".
        /// </summary>
        internal static string mName = "Case";
        internal static string mAbrev = "C";
        public ggLoadCase() : base(valroLix.mPref + "LoadCase", "ggLC", "Create Load Case", valroLix.mGHCat, valroLix.mGHSubCat + "Loads") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.secondary; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddIntegerParameter("ID", "I", "ID", GH_ParamAccess.item, 1);
            // The type input stores the enum as an integer, defaulting to UNDEF. The enum's names
            // are attached to the parameter and summarized in its description.
            ParamLoadCaseType ph1 = new ParamLoadCaseType(); ph1.SetPersistentData((int)StructLoadCase.TYPE.UNDEF);
            string[] names = Enum.GetNames(typeof(StructLoadCase.TYPE));
            valroLixBasic.setIntParameterWithEnum(ph1, names);
            pManager.AddParameter(ph1, "Load Case Type", "T", "Load Case Type " + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item);
            pManager.AddBooleanParameter("Bridge", "B", "Bridge", GH_ParamAccess.item, false);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager) { pManager.AddGenericParameter("Load" + mName, mAbrev, "Structural Load " + mName, GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            if (DA.GetData(0, ref name))
            {
                int id = 0;
                if (DA.GetData(1, ref id))
                {
                    StructLoadCase.TYPE type = StructLoadCase.TYPE.UNDEF;
                    int typeInt = 0;
                    // If the type input yields no value, the type stays UNDEF.
                    if (DA.GetData(2, ref typeInt))
                    {
                        // A cast from int to an enum keeps any integer, so a number with no
                        // matching TYPE name passes through as an unnamed value.
                        try { type = (StructLoadCase.TYPE)typeInt; }
                        catch (Exception) { }
                    }
                    bool bridge = false;
                    // The result of this read is ignored. Bridge keeps false unless a value is
                    // read, and the input itself defaults to false.
                    DA.GetData(3, ref bridge);
                    StructLoadCase lc = new StructLoadCase(id, name, type, bridge);
                    GH_LoadCase ghLoadCase = new GH_LoadCase(lc);
                    DA.SetData(0, ghLoadCase);
                    // The case is allocated in pelnoVan after it is output, and its ID is recorded
                    // so ClearData can release it.
                    pelnoVan.allocateLoadCase(lc);
                    mExistData.Add(lc.ID);
                }
            }
        }
        public override Guid ComponentGuid { get { return new Guid("{acfafab5-455d-4ffb-8acc-5a5161f99252}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
        /// <summary>
        /// Releases every ID recorded during earlier solves, then empties the record before the
        /// base class clears outputs. Each allocation is therefore paired with one release.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++) pelnoVan.releaseLoadCase(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
    }
    /// <summary>
    /// Turns a list of cases, or raw strings, plus optional factors into a text definition.
    /// pelnoVan allocates the combination from that definition, and its ID is recorded for release
    /// in ClearData.
    /// </summary>
    public class ggLoadCombination : valroLixComp
    {
        public ggLoadCombination() : base(valroLix.mPref + "CaseCombination", "ggCC", "Create Case Combination", valroLix.mGHCat, valroLix.mGHSubCat + "Loads") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.secondary; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddIntegerParameter("ID", "I", "Lowest Acceptable ID", GH_ParamAccess.item, 1);
            pManager.AddGenericParameter("Cases or Combination String", "C", "Load or Analysis Cases", GH_ParamAccess.list);
            pManager.AddNumberParameter("Factors", "F", "Optional Factors", GH_ParamAccess.list);
            // Only the factor list is optional. Name, ID and the case list must all be read for
            // any output.
            pManager[3].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager) { pManager.AddGenericParameter("CaseCombination", "C", "Struct Case Combination", GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = null;
            if (DA.GetData(0, ref name))
            {
                int id = 0;
                if (DA.GetData(1, ref id))
                {
                    List<IGH_Goo> list = new List<IGH_Goo>();
                    if (DA.GetDataList(2, list))
                    {
                        List<double> factors = new List<double>();
                        DA.GetDataList(3, factors);
                        string definition = "";
                        // An empty case list produces no combination and no output.
                        if (list.Count > 0)
                        {
                            for (int i = 0; i < list.Count; i++)
                            {
                                // Items beyond the end of the factor list get a factor of 1.
                                double factor = factors.Count > i ? factors[i] : 1;
                                // A factor whose magnitude is below 1e-5 drops its item entirely.
                                // The definition then stays empty, so the next kept item is still
                                // formatted as the first term.
                                if (!(Math.Abs(factor) < 1e-5))
                                {
                                    string s = "";
                                    // The first term omits a factor of 1 and has no separator.
                                    // Later terms use " +" for a factor of 1, " +f" for positive
                                    // f, and " f" for negative f, which carries its own minus
                                    // sign. For example, factors [1.5, -0.5] on cases 3 and 5 give
                                    // "1.5A3 -0.5A5", and factors [1, 1] give "A3 +A5".
                                    if (string.IsNullOrEmpty(definition))
                                        s = Math.Abs(factor - 1) < 1e-5 ? "" : factor.ToString(ggBasic.niDOT);
                                    else s = Math.Abs(factor - 1) < 1e-5 ? " +" : (factor > 0 ? " +" : " ") + factor.ToString(ggBasic.niDOT);

                                    // Analysis cases and load cases are both written as "A"
                                    // followed by their ID. Any other item is appended as its own
                                    // text, without the factor prefix or separator.
                                    if (list[i] is GH_AnalysisCase c) definition += s + "A" + c.Value.ID.ToString();
                                    else if (list[i] is GH_LoadCase l) definition += s + "A" + l.Value.ID.ToString();
                                    else definition += list[i].ToString();
                                }
                            }
                            // The ID recorded and later released is the one on the returned
                            // combination, not the id input.
                            StructLoadCaseCombination lc = pelnoVan.allocateCaseCombination(id, name, definition);
                            mExistData.Add(lc.ID);
                            DA.SetData(0, new GH_LoadCaseCombo(lc));
                        }
                    }
                }
            }
        }
        public override Guid ComponentGuid { get { return new Guid("{E7E9A4B3-912A-4e4e-9BF1-AFD77D2E2A87}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++) pelnoVan.releaseCaseCombination(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
    }

    /// <summary>
    /// Outputs a load case's ID, name, loads with their keywords, type, description and bridge
    /// flag. Nothing is output when no load case is read.
    /// </summary>
    public class ggDecomposeLoadCase : valroLixComp
    {
        public ggDecomposeLoadCase() : base(valroLix.mPref + "DecomposeLoadCase", "ggDecomposeLoadCase", "Decompose a LoadCase and retrieve all associated loading", valroLix.mGHCat, valroLix.mGHSubCat + "Loads") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.secondary; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager) { pManager.AddGenericParameter("Load Case", "C", "Load Case", GH_ParamAccess.item); }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("ID", "I", "ID", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddGenericParameter("Loads", "C", "Loads associated with the load case", GH_ParamAccess.list);
            pManager.AddTextParameter("Load Keyword", "K", "Keyword associated with load type", GH_ParamAccess.list);
            pManager.AddTextParameter("Type", "T", "Load Case Type", GH_ParamAccess.item);
            pManager.AddTextParameter("Desc", "T", "Load Case Description", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Bridge", "B", "Is Bridge Load Case", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_LoadCase ac = null;
            if (DA.GetData(0, ref ac))
            {
                StructLoadCase lp = ac.Value;
                DA.SetData(0, lp.ID);
                DA.SetData(1, lp.Name);
                // getLoads fills the keywords list while returning the loads. Both lists are
                // emitted as returned, the loads wrapped one by one.
                List<string> keywords = new List<string>(); List<StructLoad> ph0 = lp.getLoads(keywords);
                DA.SetDataList(2, ph0.ConvertAll(x => new GH_StructLoad(x)));
                DA.SetDataList(3, keywords);
                DA.SetData(4, lp.mType);
                DA.SetData(5, lp.Description);
                DA.SetData(6, lp.mBridge);
            }
        }
        public override Guid ComponentGuid { get { return new Guid("{87DB8520-868C-4F7E-A375-513EE4CA0DD1}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
    }

    /// <summary>
    /// Splits a case combination into ID, name and parallel lists of factors and load cases.
    /// </summary>
    public class ggDecomposeCombo : valroLixComp
    {
        public ggDecomposeCombo() : base(valroLix.mPref + "DecomposeCombo", "ggDecomposeCombo", "Decompose Combo", valroLix.mGHCat, valroLix.mGHSubCat + "Loads") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.secondary; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager) { pManager.AddGenericParameter("LoadCombo", "C", "Load Case Combination", GH_ParamAccess.item); }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("ID", "I", "ID", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddNumberParameter("Case Factors", "F", "Combination Factors", GH_ParamAccess.list);
            pManager.AddGenericParameter("Load Cases", "C", "Cases", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_LoadCaseCombo ac = null;
            if (DA.GetData(0, ref ac))
            {
                // Nothing is output unless the wrapped value is a StructLoadCaseCombination; a
                // null value also fails this test.
                if (ac.Value is StructLoadCaseCombination caseCombo)
                {
                    DA.SetData(0, caseCombo.ID);
                    DA.SetData(1, caseCombo.Name);
                    // Each pair carries a factor and its case. Both outputs are converted from the
                    // same list in the same order, so the factor at index i belongs to the case at
                    // index i.
                    List<Tuple<double, StructLoadCase>> ph0 = caseCombo.Cases();
                    DA.SetDataList(2, ph0.ConvertAll(x => x.Item1));
                    DA.SetDataList(3, ph0.ConvertAll(x => new GH_LoadCase(x.Item2)));
                }
            }
        }
        public override Guid ComponentGuid { get { return new Guid("{6D871085-79D5-4FFC-AEAC-D8D8C753A7D0}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
    }
}
