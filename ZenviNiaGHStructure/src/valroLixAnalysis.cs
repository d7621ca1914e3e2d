/*
 * Grasshopper components and parameters for querying and unpacking structural analysis results.
 * The three 2d query components read a flattened list of finite elements, a list of cases and five
 * boolean flags, turn the elements into their integer IDs, and hand everything to a pelnoVan
 * factory whose result is wrapped as a GH_ResultsExtract. The two decompose components unpack a
 * node result set or a node mass result into separate outputs. The two persistent parameters edit
 * one stored value through a custom menu control, where Enter commits and Escape restores a
 * snapshot. The list component allocates a structure list through pelnoVan and records its ID so
 * ClearData can release it.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using ZenviNia.Structure;
using GSA = ZenviNia.Structure.GSA;
using System.Diagnostics;
using ZenviNia.Ifc;
using Grasshopper.Kernel.Parameters;
using GH_IO.Serialization;
using System.Windows.Forms;
using System.Drawing;
using System.Security.Cryptography;
using ZenviNia.GH.Structure;
using ZenviNia.Structure.Results;
using ZenviNia.Structure.StructLoads;
using ZenviNia.Structure.Elements;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Builds a result query for projected 2d element forces, with one flag for each force
    /// component Nx, Ny, Nxy, Qx and Qy.
    /// </summary>
    public class ggResult2dProjForce : GH_Component
    {
        /// <summary>
        /// The display name is valroLix.mPref plus the component name, and the subcategory is
        /// valroLix.mGHSubCat plus "Solver", so every component in this group shares one prefix and
        /// one panel.
        /// </summary>
        public ggResult2dProjForce() : base(valroLix.mPref + "Query2dProjectedForces", "ggQuery2dProjFor", "Query 2d Element Projected Forces", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }

        public override GH_Exposure Exposure
        {
            get
            {
                // Quinary exposure puts the component in the fifth section of its panel, alongside
                // the other 2d query components.
                return GH_Exposure.quinary;
            }
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Finite Elements", "E", "Finite Elements", GH_ParamAccess.list);
            // Flatten mapping collapses any input tree into one list, so a single solve receives
            // every element at once.
            pManager[0].DataMapping = GH_DataMapping.Flatten;
            // Cases arrive as generic goo because they may be analysis cases, load cases or
            // combinations; SolveInstance converts them to strings with GH_ResultsExtract.getCase.
            pManager.AddGenericParameter("Case", "C", "Analysis Case, Load Case or Combination", GH_ParamAccess.list);

            // The five flags sit at input indices 2 to 6, and SolveInstance reads them by index,
            // so adding or reordering inputs here means changing the reads as well.
            pManager.AddBooleanParameter("Nx", "Nx", "Nx", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Ny", "Ny", "Ny", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Nxy", "Nxy", "Nxy", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Qx", "Qx", "Qx", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Qy", "Qy", "Qy", GH_ParamAccess.item, false);

            pManager.AddGenericParameter("Options", "O", "Options", GH_ParamAccess.item);
            // Index 7 is the Options input, the only optional one; when nothing is connected,
            // SolveInstance uses a default-constructed options object instead.
            pManager[7].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("ResultQuery", "Q", "Result Query", GH_ParamAccess.item);
        }

        /// <summary>
        /// Output is set only when both the element list and the case list can be read; if either
        /// read fails, the component produces nothing for that solve.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<GH_FiniteElem> e = new List<GH_FiniteElem>();
            if (DA.GetDataList(0, e))
            {
                List<IGH_Goo> crv = new List<IGH_Goo>();
                if (DA.GetDataList(1, crv))
                {
                    List<string> cases = GH_ResultsExtract.getCase(crv);
                    // Each flag starts as false, so an input that cannot be read counts as
                    // switched off.
                    bool nx = false, ny = false, nxy = false, qx = false, qy = false;
                    DA.GetData(2, ref nx);
                    DA.GetData(3, ref ny);
                    DA.GetData(4, ref nxy);
                    DA.GetData(5, ref qx);
                    DA.GetData(6, ref qy);
                    // GetData leaves the reference unchanged when the optional input is empty, so
                    // o keeps this default-constructed value and its Value is what reaches the
                    // factory.
                    GH_Results2dOptions o = new GH_Results2dOptions();
                    DA.GetData(7, ref o);
                    // IDs are collected in input order, one per element, so three elements give a
                    // list of three IDs in the same order.
                    List<int> ids = new List<int>(e.Count);
                    for (int i = 0; i < e.Count; i++)
                        ids.Add(((GH_FiniteElem)e[i]).Value.ID);
                    // The flags are passed by position in the order Nx, Ny, Nxy, Qx, Qy, and this
                    // order has to match the factory's parameter order.
                    DA.SetData(0, new GH_ResultsExtract(pelnoVan.createProjectedForceExtract(ids, cases, nx, ny, nxy, qx, qy, o.Value)));
                }
            }
        }

        /// <summary>
        /// Nothing beyond the base component state is written to the file.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }

        /// <summary>
        /// Grasshopper finds this component in saved definitions by this GUID, so changing it stops
        /// existing files from loading it.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{eb9a285c-fdfa-4804-ba05-1a58af6fdb3f}"); }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.FEpoints;
            }
        }
    }

    /// <summary>
    /// Builds a result query for derived 2d element forces: moment max and min, force max and min,
    /// and through-thickness shear.
    /// </summary>
    public class ggResult2dDerivedForce : GH_Component
    {
        public ggResult2dDerivedForce() : base(valroLix.mPref + "Query2dDerivedForces", "ggQ2dElemDerivedForces", "Query 2d Element Derived Forces", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }

        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.quinary;
            }
        }

        /// <summary>
        /// Same layout as the projected-force component: flattened elements at 0, cases at 1, five
        /// flags at 2 to 6 and optional options at 7.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Finite Elements", "E", "Finite Elements", GH_ParamAccess.list);
            pManager[0].DataMapping = GH_DataMapping.Flatten;
            pManager.AddGenericParameter("Case", "C", "Analysis Case, Load Case or Combination", GH_ParamAccess.list);

            // The flag order MMax, MMin, NMax, NMin, QMax sets which variable each one lands in
            // when SolveInstance reads by index.
            pManager.AddBooleanParameter("MMax", "Ma", "Moment Max", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("MMin", "Mi", "Moment Min", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("NMax", "Na", "Force Max", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("NMin", "Ni", "Minimum Force", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("QMax", "Qa", "Through Thickness Shear", GH_ParamAccess.item, false);
            pManager.AddGenericParameter("Options", "O", "Options", GH_ParamAccess.item);
            pManager[7].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("ResultQuery", "Q", "Result Query", GH_ParamAccess.item);
        }

        /// <summary>
        /// Reads inputs the same way as the projected-force query, but passes the flags to
        /// pelnoVan.createDerivedForceExtract.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<GH_FiniteElem> e = new List<GH_FiniteElem>();
            if (DA.GetDataList(0, e))
            {
                List<IGH_Goo> crv = new List<IGH_Goo>();
                if (DA.GetDataList(1, crv))
                {
                    List<string> cases = GH_ResultsExtract.getCase(crv);
                    // These variables keep the projected-force names; here nx holds MMax, ny MMin,
                    // nxy NMax, qx NMin and qy QMax.
                    bool nx = false, ny = false, nxy = false, qx = false, qy = false;
                    DA.GetData(2, ref nx);
                    DA.GetData(3, ref ny);
                    DA.GetData(4, ref nxy);
                    DA.GetData(5, ref qx);
                    DA.GetData(6, ref qy);
                    GH_Results2dOptions o = new GH_Results2dOptions();
                    DA.GetData(7, ref o);
                    List<int> ids = new List<int>(e.Count);
                    for (int i = 0; i < e.Count; i++)
                        ids.Add(((GH_FiniteElem)e[i]).Value.ID);
                    // The flags go to the factory by position, so the names of the local variables
                    // do not affect the meaning of the result.
                    DA.SetData(0, new GH_ResultsExtract(pelnoVan.createDerivedForceExtract(ids, cases, nx, ny, nxy, qx, qy, o.Value)));
                }
            }
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }

        /// <summary>
        /// Fixed identity for saved definitions; it must stay unique among the plugin's components.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{4EAEA573-1F2B-445A-BCA7-FD8718B6F708}"); }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.FEpoints;
            }
        }
    }

    /// <summary>
    /// Builds a result query for derived 2d element stresses, and can also request a mesh-based
    /// extract.
    /// </summary>
    public class ggResult2dDerivedStress : GH_Component
    {
        public ggResult2dDerivedStress() : base(valroLix.mPref + "Query2dDerivedStress", "ggQ2dDerStrss", "Query 2d Element Derived Stress", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }

        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.quinary;
            }
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Finite Elements", "E", "Finite Elements", GH_ParamAccess.list);
            pManager[0].DataMapping = GH_DataMapping.Flatten;
            pManager.AddGenericParameter("Case", "C", "Analysis Case, Load Case or Combination", GH_ParamAccess.list);

            // Inputs 2 to 6 are maximum, minimum, max shear, Von Mises and node-average stress,
            // passed on in that order.
            pManager.AddBooleanParameter("Maximum Stress", "Max", "Maximum Stress", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Minimum Stress", "Min", "Minimum Stress", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Max Shear Stress", "S", "Max Shear Stress", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Von Mises Stress", "V", "Von Mises Stress", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Node Average Stress", "A", "Node Average Stress", GH_ParamAccess.item, false);
            pManager.AddGenericParameter("Options", "O", "Options", GH_ParamAccess.item);
            pManager[7].Optional = true;
            // Output Mesh is registered after Options, so it takes index 8; it defaults to true,
            // so the mesh extract is used unless the toggle is set to false.
            pManager.AddBooleanParameter("Output Mesh", "M", "Output Mesh", GH_ParamAccess.item, true);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("ResultQuery", "Q", "Result Query", GH_ParamAccess.item);
        }

        /// <summary>
        /// Reads the same inputs as the other 2d queries, plus the mesh toggle, and chooses between
        /// two pelnoVan factories.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<GH_FiniteElem> e = new List<GH_FiniteElem>();
            if (DA.GetDataList(0, e))
            {
                List<IGH_Goo> crv = new List<IGH_Goo>();
                if (DA.GetDataList(1, crv))
                {
                    List<string> cases = GH_ResultsExtract.getCase(crv);
                    // outputMesh starts as false, but the input's default of true normally
                    // replaces it when index 8 is read.
                    bool nx = false, ny = false, nxy = false, qx = false, qy = false, outputMesh = false;
                    DA.GetData(2, ref nx);
                    DA.GetData(3, ref ny);
                    DA.GetData(4, ref nxy);
                    DA.GetData(5, ref qx);
                    DA.GetData(6, ref qy);
                    GH_Results2dOptions o = new GH_Results2dOptions();
                    DA.GetData(7, ref o);
                    DA.GetData(8, ref outputMesh);
                    List<int> ids = new List<int>(e.Count);
                    for (int i = 0; i < e.Count; i++)
                        ids.Add(((GH_FiniteElem)e[i]).Value.ID);
                    // True selects createMeshDerivedStressExtract and false selects
                    // createDerivedStressExtract; both get the same IDs, cases, flags and options.
                    if (outputMesh)
                        DA.SetData(0, new GH_ResultsExtract(pelnoVan.createMeshDerivedStressExtract(ids, cases, nx, ny, nxy, qx, qy, o.Value)));
                    else
                        DA.SetData(0, new GH_ResultsExtract(pelnoVan.createDerivedStressExtract(ids, cases, nx, ny, nxy, qx, qy, o.Value)));
                }
            }
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }

        /// <summary>
        /// Identity used to restore this component from saved definitions.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{25478da4-627c-41d6-bd5b-8be36bc1abcd}"); }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.FEpoints;
            }
        }
    }

    /// <summary>
    /// Splits a node result set into node IDs, case, result name, unit, the result vectors, and max
    /// and min values.
    /// </summary>
    public class ggResultNodeDecompose : GH_Component
    {
        public ggResultNodeDecompose() : base(valroLix.mPref + "DecomposeResultSetNode", "ggRDN", "Decompose Node Set Result", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }

        public override GH_Exposure Exposure
        {
            get
            {
                // Septenary exposure puts the decompose components in the seventh section of the
                // panel.
                return GH_Exposure.septenary;
            }
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Set", "R", "Node Result Set", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {

            // Outputs are filled by index in SolveInstance, so their order here must match those
            // SetData calls.
            pManager.AddIntegerParameter("Node IDs", "I", "Node IDs", GH_ParamAccess.list);
            pManager.AddTextParameter("Case", "C", "Case", GH_ParamAccess.item);
            pManager.AddTextParameter("Result", "R", "Result", GH_ParamAccess.item);
            pManager.AddTextParameter("Unit", "U", "Unit", GH_ParamAccess.item);
            pManager.AddVectorParameter("Result as Vector", "V", "Result as Vector", GH_ParamAccess.item);
            pManager.AddVectorParameter("Max", "M", "Max", GH_ParamAccess.item);
            pManager.AddVectorParameter("Min", "M", "Min", GH_ParamAccess.item);
        }

        /// <summary>
        /// Nothing is output unless a node result set can be read; when it can, each field of the
        /// underlying ResultSetNode goes to its own output.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_ResultSetNode gRS = null;
            if (DA.GetData(0, ref gRS))
            {
                ResultSetNode rn = gRS.Value;
                // The node ID list is passed on as it is, keeping the order it has in the result
                // set.
                DA.SetDataList(0, rn.mIDs);
                DA.SetData(1, rn.mCase);
                DA.SetData(2, rn.mResult);
                DA.SetData(3, rn.mUnit);
                // Each result vector is wrapped in a GH_Vector, one for each entry in mResults,
                // keeping their order.
                List<GH_Vector> vecs = new List<GH_Vector>(rn.mResults.Count);
                for (int i = 0; i < rn.mResults.Count; i++)
                    vecs.Add(new GH_Vector(rn.mResults[i]));
                DA.SetDataList(4, vecs);
                // mMax and mMin are passed straight to the vector outputs at indices 5 and 6.
                DA.SetData(5, rn.mMax);
                DA.SetData(6, rn.mMin);
            }
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("{df738089-d531-4eb2-9d53-177ace33e799}"); }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.NodeAttribute;
            }
        }
    }

    /// <summary>
    /// Splits a node mass result into node ID, load case, mass and six inertia components.
    /// </summary>
    public class ggResultNodeMassDecompose : GH_Component
    {
        public ggResultNodeMassDecompose() : base(valroLix.mPref + "DecomposeResultSetNodeMass ", "ggRDNodeMass", "Decompose Node Mass Result ", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }

        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.septenary;
            }
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Set", "R", "Node Mass Result Set", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // The inertia outputs follow the order XX, YY, ZZ, XY, YZ, ZX, and SolveInstance
            // writes the matching fields by index.
            pManager.AddIntegerParameter("Node ID", "I", "Node ID", GH_ParamAccess.item);
            pManager.AddTextParameter("LoadCase", "C", "LoadCase", GH_ParamAccess.item);
            pManager.AddNumberParameter("Mass", "M", "Mass", GH_ParamAccess.item);
            pManager.AddNumberParameter("IXX", "IXX", "IXX", GH_ParamAccess.item);
            pManager.AddNumberParameter("IYY", "IYY", "IYY", GH_ParamAccess.item);
            pManager.AddNumberParameter("IZZ", "IZZ", "IZZ", GH_ParamAccess.item);
            pManager.AddNumberParameter("IXY", "IXY", "IXY", GH_ParamAccess.item);
            pManager.AddNumberParameter("IYZ", "IYZ", "IYZ", GH_ParamAccess.item);
            pManager.AddNumberParameter("IZX", "IZX", "IZX", GH_ParamAccess.item);
        }

        /// <summary>
        /// The wrapped value is cast to ResultNodeMass before its fields are read, so a value of
        /// any other type throws an invalid-cast exception.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_ResultNodeMass gRS = null;
            if (DA.GetData(0, ref gRS))
            {
                ResultNodeMass rn = (ResultNodeMass)gRS.Value;
                DA.SetData(0, rn.mID);
                // The case is output as the stored string mCaseStr.
                DA.SetData(1, rn.mCaseStr);
                DA.SetData(2, rn.mMass);
                DA.SetData(3, rn.mIXX);
                DA.SetData(4, rn.mIYY);
                DA.SetData(5, rn.mIZZ);
                DA.SetData(6, rn.mIXY);
                DA.SetData(7, rn.mIYZ);
                DA.SetData(8, rn.mIZX);
            }
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("{672EB2C5-E4A6-42F4-B847-9F631C4CC77A}"); }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.NodeAttribute;
            }
        }
    }

    /// <summary>
    /// Persistent parameter that holds GH_BeamType values and lets the user set one value through a
    /// BeamTypeUI control in the context menu.
    /// </summary>
    public class ggParamBeamType : GH_PersistentParam<GH_BeamType>
    {
        /// <summary>
        /// Snapshot of the stored values, taken when the menu is built and again whenever the
        /// dropdown opens; Escape restores it and closing the dropdown empties it.
        /// </summary>
        protected List<GH_BeamType> m_old_options = new List<GH_BeamType>();
        public ggParamBeamType() : base(new GH_InstanceDescription("Beam Type", "T", "Structural Beam type for Analysis Behaviour", valroLix.mGHCat, valroLix.mGHSubCat), false) { }
        public override Guid ComponentGuid
        {
            get { return new Guid("{f5ebbee8-bb93-46ed-8498-790f1fd448a5}"); }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.BeamAttribute;
            }
        }

        public override GH_Exposure Exposure
        {
            get
            {
                // Hidden exposure keeps the parameter out of the toolbar; it is still available as
                // a component input or output.
                return GH_Exposure.hidden;
            }
        }

        /// <summary>
        /// Builds the menu entry for setting a single value, made of a BeamTypeUI control hosted in
        /// the entry's dropdown.
        /// </summary>
        protected override ToolStripMenuItem Menu_CustomSingleValueItem()
        {
            ToolStripMenuItem menuItem = new ToolStripMenuItem("Beam Type");
            Forms.BeamTypeUI ui = new Forms.BeamTypeUI();
            // With exactly one stored value the control starts from it; with none or with several
            // it starts from GSA.ELEMTYPE.BEAM.
            if (PersistentData.DataCount == 1)
                ui.setArgs(PersistentData.get_FirstItem(true).Value);
            else
                ui.setArgs(GSA.ELEMTYPE.BEAM);

            // Takes the snapshot before the control is attached, so a key press in the freshly
            // built menu can already restore it.
            m_old_options = new List<GH_BeamType>();
            foreach (GH_BeamType opt in PersistentData)
                m_old_options.Add(opt);

            // Hosts the control in the dropdown, 150 wide, and sends its key presses to
            // Menu_LoftOptionsKeyDown.
            Menu_AppendCustomItem(menuItem.DropDown, ui, Menu_LoftOptionsKeyDown, true, 150, true);
            menuItem.DropDownClosed += Menu_LoftOptionsClosed;
            // Taking the snapshot again on opening means Escape goes back to the data as it was
            // when this dropdown was shown, not when the menu was first built.
            menuItem.DropDownOpening += (s, a) => { m_old_options = new List<GH_BeamType>(); foreach (GH_BeamType opt in PersistentData) m_old_options.Add(opt); };
            return menuItem;
        }

        /// <summary>
        /// Empties the snapshot once the dropdown closes; the next opening fills it again.
        /// </summary>
        protected void Menu_LoftOptionsClosed(object sender, EventArgs e)
        {
            m_old_options.Clear();
        }

        /// <summary>
        /// Entering several values through a prompt is refused, so this parameter can only be set
        /// through the single-value path.
        /// </summary>
        protected override GH_GetterResult Prompt_Plural(ref List<GH_BeamType> values)
        {
            return GH_GetterResult.cancel;
        }

        /// <summary>
        /// Setting a single value needs no user input: it stores a default-constructed GH_BeamType
        /// and reports success.
        /// </summary>
        protected override GH_GetterResult Prompt_Singular(ref GH_BeamType value)
        {
            value = new GH_BeamType();
            return GH_GetterResult.success;
        }

        /// <summary>
        /// Enter replaces the stored data with the control's current value, while Escape or Cancel
        /// puts back the snapshot; both expire the solution so downstream components recompute, and
        /// any other key is ignored.
        /// </summary>
        protected void Menu_LoftOptionsKeyDown(Grasshopper.GUI.GH_MenuCustomControl sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    // The data is cleared before appending, so exactly one value remains after
                    // Enter.
                    this.PersistentData.Clear();
                    GH_BeamType bt = new GH_BeamType(((Forms.BeamTypeUI)sender.Control).getArgs());
                    PersistentData.Append(bt);
                    ExpireSolution(true);
                    break;

                case Keys.Escape:
                case Keys.Cancel:
                    this.PersistentData.Clear();
                    // Restoring the snapshot after clearing means Escape leaves precisely the
                    // values that were stored before, whether that is zero, one or several.
                    if (m_old_options != null)
                        this.PersistentData.AppendRange(m_old_options);
                    ExpireSolution(true);
                    break;
            }
        }
    }

    /// <summary>
    /// Persistent parameter holding GH_LoadTempBeamType values, edited through a LoadTempBeamTypeUI
    /// control in the same way as the beam type parameter.
    /// </summary>
    public class ggLoadTempBeamType : GH_PersistentParam<GH_LoadTempBeamType>
    {
        /// <summary>
        /// Snapshot of the stored values for Escape, refilled when the menu is built and when the
        /// dropdown opens, and emptied when it closes.
        /// </summary>
        protected List<GH_LoadTempBeamType> m_old_options = new List<GH_LoadTempBeamType>();

        public ggLoadTempBeamType() : base(new GH_InstanceDescription("Beam Temp Load Gradient", "T", "Beam Temp Load Gradient", valroLix.mGHCat, valroLix.mGHSubCat)) { }
        public override Guid ComponentGuid
        {
            get { return new Guid("{2B77F0F9-8B19-414f-982D-08314C30C3DC}"); }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.BeamAttribute;
            }
        }

        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.hidden;
            }
        }

        /// <summary>
        /// Builds the single-value menu entry that hosts the temperature-gradient control.
        /// </summary>
        protected override ToolStripMenuItem Menu_CustomSingleValueItem()
        {
            ToolStripMenuItem menuItem = new ToolStripMenuItem("Beam Temp Load Gradient");
            Forms.LoadTempBeamTypeUI ui = new Forms.LoadTempBeamTypeUI();
            // With exactly one stored value the control starts from it. Otherwise it starts from
            // StructLoadBeamTemp.TYPE.CONS.
            if (PersistentData.DataCount == 1)
                ui.setArgs(PersistentData.get_FirstItem(true).Value);
            else
                ui.setArgs(StructLoadBeamTemp.TYPE.CONS);

            // Takes the snapshot of the current data before the control is attached to the
            // dropdown.
            m_old_options = new List<GH_LoadTempBeamType>();
            foreach (GH_LoadTempBeamType opt in PersistentData)
                m_old_options.Add(opt);

            Menu_AppendCustomItem(menuItem.DropDown, ui, Menu_LoftOptionsKeyDown, true, 150, true);
            menuItem.DropDownClosed += Menu_LoftOptionsClosed;
            // Taking the snapshot again on opening keeps Escape tied to the data as it was when
            // this dropdown was shown.
            menuItem.DropDownOpening += (s, a) => { m_old_options = new List<GH_LoadTempBeamType>(); foreach (GH_LoadTempBeamType opt in PersistentData) m_old_options.Add(opt); };
            return menuItem;
        }

        protected void Menu_LoftOptionsClosed(object sender, EventArgs e)
        {
            m_old_options.Clear();
        }

        /// <summary>
        /// Prompting for several values is refused.
        /// </summary>
        protected override GH_GetterResult Prompt_Plural(ref List<GH_LoadTempBeamType> values)
        {
            return GH_GetterResult.cancel;
        }

        /// <summary>
        /// A single prompt stores a default-constructed GH_LoadTempBeamType with no user
        /// interaction.
        /// </summary>
        protected override GH_GetterResult Prompt_Singular(ref GH_LoadTempBeamType value)
        {
            value = new GH_LoadTempBeamType();
            return GH_GetterResult.success;
        }

        /// <summary>
        /// Enter stores the control's value as the only item; Escape or Cancel restores the
        /// snapshot. Both recompute the solution.
        /// </summary>
        protected void Menu_LoftOptionsKeyDown(Grasshopper.GUI.GH_MenuCustomControl sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    this.PersistentData.Clear();
                    this.PersistentData.Append(new GH_LoadTempBeamType(((Forms.LoadTempBeamTypeUI)sender.Control).getArgs()));
                    ExpireSolution(true);
                    break;

                case Keys.Escape:
                case Keys.Cancel:
                    this.PersistentData.Clear();
                    if (m_old_options != null)
                        this.PersistentData.AppendRange(m_old_options);
                    ExpireSolution(true);
                    break;
            }
        }
    }

    /// <summary>
    /// Creates a structure list from a type, name and definition string by allocating it through
    /// pelnoVan, and releases every list it allocated when its data is cleared.
    /// </summary>
    public class ggCreateListDef : valroLixCompStructureElement
    {
        /// <summary>
        /// Set back to -1 whenever ClearData runs.
        /// </summary>
        protected int mSuffix = -1;

        /// <summary>
        /// Lets subclasses supply their own name, nickname and description while keeping this
        /// class's inputs and solve logic.
        /// </summary>
        public ggCreateListDef(string sName, string sAbbreviation, string sDescription) : base(sName, sAbbreviation, sDescription) { }

        public ggCreateListDef() : base(valroLix.mPref + "CreateListByDefinition", "ggListDef", "Create List by Definition") { }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("List", "L", "Structure List", GH_ParamAccess.item);
        }

        public override GH_Exposure Exposure => GH_Exposure.septenary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // The names of StructListType are used twice: summarizeEnum appends them to the Type
            // description, and setIntParameterWithEnum receives them together with the integer
            // parameter.
            string[] namesL = Enum.GetNames(typeof(ZenviNia.Structure.StructLists.StructListType));
            pManager.AddIntegerParameter("Type", "T", "List Type" + valroLixBasic.summarizeEnum(namesL), GH_ParamAccess.item, 1);
            valroLixBasic.setIntParameterWithEnum(pManager[0] as Param_Integer, namesL);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddTextParameter("Definition", "D", "Definition", GH_ParamAccess.item);
            // The List ID, default 1, is passed to pelnoVan.allocateList as the lowest acceptable
            // ID; the returned list's ID is what gets recorded.
            pManager.AddIntegerParameter("List ID", "I", "List lowest acceptable ID", GH_ParamAccess.item, 1);
            pManager[3].Optional = true;
        }

        /// <summary>
        /// Any exception thrown while reading inputs or allocating the list becomes error messages
        /// on the component, and no output is set.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string str = "";
            try
            {
                // NODE is the fallback type, but it is replaced whenever the cast below runs.
                ZenviNia.Structure.StructLists.StructListType lsttype = ZenviNia.Structure.StructLists.StructListType.NODE;
                int iType = 0;
                DA.GetData(0, ref iType);
                try
                {
                    // Casting an int to an enum in C# does not check that the value is defined, so
                    // a Type outside the enum's range is passed on as that number.
                    lsttype = (ZenviNia.Structure.StructLists.StructListType)iType;
                }
                catch (Exception) { }
                string sName = "", sDef = "";
                DA.GetData(1, ref sName);
                DA.GetData(2, ref sDef);
                int iID = 1;
                DA.GetData(3, ref iID);
                // Color.Empty is passed as the list colour, and all other list properties come
                // straight from the inputs.
                ZenviNia.Structure.StructLists.StructList sl = pelnoVan.allocateList(lsttype, iID, sName, sDef, Color.Empty);
                // Each successful solve records the new list's ID in the inherited mExistData, so
                // two solves before a clear leave two IDs to release.
                mExistData.Add(sl.ID);
                DA.SetData(0, new GH_List(sl));
            }
            catch (Exception ex)
            {
                // The error is reported as up to three runtime messages: str, then the exception
                // message, then its stack trace.
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, str);
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, ex.Message);
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, ex.StackTrace);
            }
        }
        /// <summary>
        /// Each recorded list is released through pelnoVan.releaseList before the ID collection is
        /// emptied; emptying it first would lose the IDs, and those lists could no longer be
        /// released from here.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseList(mExistData[i]);
            mExistData.Clear();
            mSuffix = -1;
            // The base ClearData runs last, after this component's own allocations have been
            // released.
            base.ClearData();
        }

        /// <summary>
        /// Nothing beyond the base state is saved to the file.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }

        /// <summary>
        /// Identity for this component in saved definitions; subclasses that reuse the constructor
        /// above need their own GUID.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{5343FC3E-9D6B-4778-BE5D-37AA3C2C296A}"); }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                // The icon comes from valroLix.mCreateList rather than the project resources used
                // by the other classes.
                return valroLix.mCreateList;
            }
        }
    }
}
