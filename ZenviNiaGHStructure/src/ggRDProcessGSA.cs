/*
 * Grasshopper components that unpack structural result sets onto output parameters, build a 2d
 * principal stress query and assemble 2d result display options, plus a persistent parameter that
 * stores a 2d result layer chosen from a context menu. Each decompose component reads one wrapped
 * result set and copies its fields to outputs by index, so output registration order must match
 * the indices used in SolveInstance. The options component produces a GH_Results2dOptions value,
 * which the query component reads from its optional third input and passes on with element IDs and
 * case strings. ggParamResult2dLayer is the options component's layer input and is seeded with a
 * default layer so it has a value without a wire.
 */
using System;
using System.Collections.Generic;
using Rhino.Geometry;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Splits a beam forces result set into flat lists for IDs, case, result and unit, and into
    /// data trees for positions and the six force and moment components, with one branch per
    /// element index.
    /// </summary>
    public class ggResult1dForcesDecompose : GH_Component
    {
        public ggResult1dForcesDecompose()
            : base(valroLix.mPref + "DecomposeResultSetBeamForces", "ggRDBFSet", "Decomposes Beam Forces (1d Forces) Result Set", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        {

        }

        /// <summary>
        /// Septenary places the component in the seventh group of its subcategory panel, next to
        /// the other decompose components.
        /// </summary>
        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.septenary;
            }
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Read in SolveInstance as GH_ResultSet1dElementForces; when the item cannot be read
            // as that type, GetData returns false and no output is set.
            pManager.AddGenericParameter("Results Set", "R", "Beam Forces Result Set", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Element IDs", "I", "Element IDs", GH_ParamAccess.list);
            pManager.AddTextParameter("Case", "C", "Case", GH_ParamAccess.list);
            pManager.AddTextParameter("Result", "R", "Result", GH_ParamAccess.list);
            pManager.AddTextParameter("Unit", "U", "Unit", GH_ParamAccess.list);
            // Registered with list access, but SolveInstance fills this output with SetDataTree,
            // one branch per element holding that element's positions.
            pManager.AddNumberParameter("Pos", "P", "Pos, 1st and last value represent node", GH_ParamAccess.list);
            // Outputs 5 to 10 are trees whose branch i holds the values of element i, matching
            // branch i of the position tree.
            pManager.AddNumberParameter("Fx", "Fx", "Fx", GH_ParamAccess.tree);
            pManager.AddNumberParameter("Fy", "Fy", "Fy", GH_ParamAccess.tree);
            pManager.AddNumberParameter("Fz", "Fz", "Fz", GH_ParamAccess.tree);
            pManager.AddNumberParameter("Mxx", "Mxx", "Mxx", GH_ParamAccess.tree);
            pManager.AddNumberParameter("Myy", "Myy", "Myy", GH_ParamAccess.tree);
            pManager.AddNumberParameter("Mzz", "Mzz", "Mzz", GH_ParamAccess.tree);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_ResultSet1dElementForces resultGoo = null;
            if (DA.GetData(0, ref resultGoo))
            {
                ZenviNia.Structure.Results.ResultSet1dElementForces results = resultGoo.Value;
                // Output 0 receives mIDs in stored order, so entry i of this list lines up with
                // branch i of the trees below.
                DA.SetDataList(0, results.mIDs);
                // Case, result and unit are single strings, wrapped in one-item lists so they fit
                // the list-access outputs.
                DA.SetDataList(1, new List<GH_String> { new GH_String(results.mCase) });
                DA.SetDataList(2, new List<GH_String> { new GH_String(results.mResult) });
                DA.SetDataList(3, new List<GH_String> { new GH_String(results.mUnit) });
                GH_Structure<GH_Number> locationTree = new GH_Structure<GH_Number>();
                // Each branch path is this target path with the element index appended; a target
                // path {0} and three elements give branches {0;0}, {0;1} and {0;2}.
                GH_Path basePath = DA.ParameterTargetPath(4);
                for (int i = 0; i < results.mPos.Count; ++i)
                {
                    // ConvertAll wraps each double in a GH_Number, which AppendRange needs for a
                    // GH_Structure<GH_Number>.
                    List<GH_Number> nodeV = results.mPos[i].ConvertAll(x => new GH_Number(x));
                    locationTree.AppendRange(nodeV, basePath.AppendElement(i));
                }
                DA.SetDataTree(4, locationTree);
                GH_Structure<GH_Number> fxTree = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> fyTree = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> fzTree = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> mxxTree = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> myyTree = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> mzzTree = new GH_Structure<GH_Number>();
                // The element count comes from mResultFx only; the Fy, Fz, Mxx, Myy and Mzz lists
                // are indexed with the same i, so each must have at least this many entries or the
                // indexing throws.
                int nmtresults = results.mResultFx.Count;
                for (int i = 0; i < nmtresults; ++i)
                {
                    List<GH_Number> fxV = results.mResultFx[i].ConvertAll(x => new GH_Number(x));
                    List<GH_Number> fyV = results.mResultFy[i].ConvertAll(x => new GH_Number(x));
                    List<GH_Number> fzV = results.mResultFz[i].ConvertAll(x => new GH_Number(x));
                    List<GH_Number> mxxV = results.mResultMxx[i].ConvertAll(x => new GH_Number(x));
                    List<GH_Number> myyV = results.mResultMyy[i].ConvertAll(x => new GH_Number(x));
                    List<GH_Number> mzzV = results.mResultMzz[i].ConvertAll(x => new GH_Number(x));
                    // The target path is taken per output, so each tree branches under its own
                    // output's path even though all six trees use the same index i.
                    fxTree.AppendRange(fxV, DA.ParameterTargetPath(5).AppendElement(i));
                    fyTree.AppendRange(fyV, DA.ParameterTargetPath(6).AppendElement(i));
                    fzTree.AppendRange(fzV, DA.ParameterTargetPath(7).AppendElement(i));
                    mxxTree.AppendRange(mxxV, DA.ParameterTargetPath(8).AppendElement(i));
                    myyTree.AppendRange(myyV, DA.ParameterTargetPath(9).AppendElement(i));
                    mzzTree.AppendRange(mzzV, DA.ParameterTargetPath(10).AppendElement(i));
                }
                DA.SetDataTree(5, fxTree);
                DA.SetDataTree(6, fyTree);
                DA.SetDataTree(7, fzTree);
                DA.SetDataTree(8, mxxTree);
                DA.SetDataTree(9, myyTree);
                DA.SetDataTree(10, mzzTree);
            }
        }

        /// <summary>
        /// Defers to the base class; the component keeps no extra state to serialize.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }

        /// <summary>
        /// Grasshopper identifies the component by this Guid in saved documents, so changing it
        /// stops existing files from finding this component.
        /// </summary>
        public override Guid ComponentGuid
        {
            get
            {
                return new Guid("{E4F840F3-C521-4D76-BB80-2D4A7B8FD373}");
            }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return ZenviNia.Properties.Resources.BeamAttribute;
            }
        }
    }
    /// <summary>
    /// Unpacks a member utilization result set into single-item outputs: the member ID, the case
    /// and one number per utilization ratio.
    /// </summary>
    public class ggMemberUtilDecompose : GH_Component
    {
        public ggMemberUtilDecompose()
            : base(valroLix.mPref + "DecomposeResultSetMemberUtilization", "ggRDMemberUtil", "Decompose Member Utilization Result Set", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        {

        }

        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.septenary;
            }
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Set", "U", "Member Utilizations Result Set", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // Outputs are set by index in SolveInstance, so inserting or reordering a registration
            // here shifts every value after it onto the wrong output.
            pManager.AddIntegerParameter("Member ID", "I", "Member ID", GH_ParamAccess.item);
            pManager.AddTextParameter("Case", "C", "Case", GH_ParamAccess.item);
            pManager.AddNumberParameter("OverAll", "O", "OverAll", GH_ParamAccess.item);
            pManager.AddNumberParameter("LocalCombined", "LC", "Local Combined", GH_ParamAccess.item);
            pManager.AddNumberParameter("BucklingCombined", "BC", "Buckling Combined", GH_ParamAccess.item);

            pManager.AddNumberParameter("LocalAxial", "LA", "Local Axial", GH_ParamAccess.item);
            pManager.AddNumberParameter("LocalShearMajor", "LS", "Local Shear Major", GH_ParamAccess.item);
            pManager.AddNumberParameter("LocalShearMinor", "LS", "Local Shear Minor", GH_ParamAccess.item);
            pManager.AddNumberParameter("LocalTorsion", "LT", "Local Torsion", GH_ParamAccess.item);
            pManager.AddNumberParameter("LocalMomMajor", "LM", "Local Moment Major", GH_ParamAccess.item);
            pManager.AddNumberParameter("LocalMomMinor", "LM", "Local Moment Minor", GH_ParamAccess.item);


            pManager.AddNumberParameter("BucklingAxialMajor", "BA", "Buckling Axial Major", GH_ParamAccess.item);
            pManager.AddNumberParameter("BucklingAxialMinor", "BA", "Buckling Axial Minor", GH_ParamAccess.item);
            pManager.AddNumberParameter("LateralTorsion", "LT", "Lateral Torsion", GH_ParamAccess.item);
            pManager.AddNumberParameter("BucklingAxialTorsion", "BA", "Buckling Axial Torsion", GH_ParamAccess.item);
            pManager.AddNumberParameter("BucklingAxialFlexuralTorsion", "BA", "Buckling Axial Flexural Torsion", GH_ParamAccess.item);
        }

        /// <summary>
        /// Each output is set once per solve, so a list of result sets on the input produces one
        /// set of outputs per item through Grasshopper's item iteration.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_ResultSetUtilizations resultGoo = null;
            if (DA.GetData(0, ref resultGoo))
            {
                ZenviNia.Structure.Results.ResultSetUtilization results = resultGoo.Value;
                // Only the first entry of mIDs is output; an empty ID list makes this indexing
                // throw.
                DA.SetData(0, results.mIDs[0]);
                DA.SetData(1, results.mCase);
                DA.SetData(2, results.OverAll);
                DA.SetData(3, results.LocalCombined);
                DA.SetData(4, results.BucklingCombined);
                DA.SetData(5, results.LocalAxial);
                DA.SetData(6, results.LocalShearMajor);
                DA.SetData(7, results.LocalShearMinor);
                DA.SetData(8, results.LocalTorsion);
                DA.SetData(9, results.LocalMomMajor);
                DA.SetData(10, results.LocalMomMinor);
                DA.SetData(11, results.BucklingAxialMajor);
                DA.SetData(12, results.BucklingAxialMinor);
                // Output 13, registered as LateralTorsion, receives the BucklingLateralTorsion
                // value.
                DA.SetData(13, results.BucklingLateralTorsion);
                DA.SetData(14, results.BucklingAxialTorsion);
                DA.SetData(15, results.BucklingAxialFlexuralTorsion);
            }
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }

        public override Guid ComponentGuid
        {
            get
            {
                return new Guid("{252FD2BE-04C2-458F-B60F-3D1B25A8823D}");
            }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return ZenviNia.Properties.Resources.BeamAttribute;
            }
        }
    }
    /// <summary>
    /// Builds a result query for 2d element principal stresses from a list of finite elements, one
    /// or more cases and optional display options.
    /// </summary>
    public class ggQueryResult2dPrincipalStress : GH_Component
    {
        public ggQueryResult2dPrincipalStress()
            : base(valroLix.mPref + "Query2dPrincipalStress", "ggQ2dPrinStrss", "Query 2d Element Principal Stress", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        {

        }

        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.senary;
            }
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Finite Elements", "E", "Finite Elements", GH_ParamAccess.list);
            // Flattening merges every input branch into one list, so all elements end up in a
            // single query per solve, whatever the upstream tree structure.
            pManager[0].DataMapping = GH_DataMapping.Flatten;
            pManager.AddGenericParameter("Case", "C", "Analysis Case, Load Case or Combination", GH_ParamAccess.list);
            pManager.AddGenericParameter("Options", "O", "Options", GH_ParamAccess.item);
            // Options may be left unconnected; SolveInstance then keeps the default-constructed
            // options it prepares before reading this input.
            pManager[2].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<GH_FiniteElem> fes = new List<GH_FiniteElem>();
            if (DA.GetDataList(0, fes))
            {
                List<IGH_Goo> cases = new List<IGH_Goo>();
                if (DA.GetDataList(1, cases))
                {
                    // getCase turns the case inputs into strings; when none of them yield a case,
                    // an error is shown and the output stays empty.
                    List<string> sc = GH_ResultsExtract.getCase(cases);

                    if (sc.Count < 1)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "No valid cases found!");
                        return;
                    }
                    GH_Results2dOptions options = new GH_Results2dOptions();
                    // The return value is ignored, so a missing options input falls back to the
                    // default GH_Results2dOptions created just above.
                    DA.GetData<GH_Results2dOptions>(2, ref options);

                    // IDs are collected in input order from each element's Value.ID, one per
                    // element.
                    List<int> ids = new List<int>(fes.Count);
                    for (int i = 0; i < fes.Count; ++i)
                        ids.Add(fes[i].Value.ID);

                    // The query from pelnoVan.createResult2dPrincipalStress is wrapped in
                    // GH_ResultsExtract and sent out as the single Result Query item.
                    DA.SetData(0, new GH_ResultsExtract(pelnoVan.createResult2dPrincipalStress(ids, sc, options.Value)));
                }
            }
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }

        public override Guid ComponentGuid
        {
            get
            {
                return new Guid("{4b18811f-53df-48c1-80f7-a92859c74a31}");
            }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return ZenviNia.Properties.Resources.FEpoints;
            }
        }
    }
    /// <summary>
    /// Gathers a result layer, a node averaging flag, a display floor and ceiling and an absolute
    /// values flag into one Results2DOption, wrapped for downstream query components.
    /// </summary>
    public class ggResult2dOptions : GH_Component
    {
        public ggResult2dOptions()
            : base(valroLix.mPref + "QueryResult2dOptions", "ggQResult2dOpt", "Query Result 2d options", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        {

        }

        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.quinary;
            }
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // The layer input uses the custom parameter seeded with a default GH_Result2dLayer, so
            // the component solves without a connected layer and the value can be changed from the
            // parameter's menu.
            ggParamResult2dLayer resultLayer = new ggParamResult2dLayer();
            resultLayer.SetPersistentData(new GH_Result2dLayer());
            pManager.AddParameter(resultLayer, "Layer", "L", "Layer", GH_ParamAccess.item);
            // Defaults: averaging on, floor 0, ceiling 1, absolute values off.
            pManager.AddBooleanParameter("Average Result at Nodes", "A", "Average Result at Nodes", GH_ParamAccess.item, true);
            pManager.AddNumberParameter("Floor for Result Display", "F", "Floor for Result Display", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Ceiling for Result Display", "C", "Ceiling for Result Display", GH_ParamAccess.item, 1);
            pManager.AddBooleanParameter("Absolute Values", "A", "Absolute Values", GH_ParamAccess.item, false);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Options 2d Result", "O", "Options 2d Result", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Boolean average = null;
            GH_Number floor = null;
            GH_Number ceiling = null;
            // Pre-built so the variable holds a layer before GetData fills it; the solve only runs
            // when the layer input is read.
            GH_Result2dLayer result2dLayer = new GH_Result2dLayer();
            if (DA.GetData<GH_Result2dLayer>(0, ref result2dLayer))
            {
                DA.GetData<GH_Boolean>(1, ref average);
                DA.GetData<GH_Number>(2, ref floor);
                DA.GetData<GH_Number>(3, ref ceiling);
                GH_Boolean absolute = null;
                DA.GetData<GH_Boolean>(4, ref absolute);
                // The constructor order is layer, average, absolute, floor, ceiling, which differs
                // from the input order; with all defaults this builds Results2DOption(layer, true,
                // false, 0, 1). The .Value calls need the boolean and number inputs to have been
                // read, which their registered defaults normally provide.
                GH_Results2dOptions result = new GH_Results2dOptions(new ZenviNia.Structure.Results.Results2DOption(result2dLayer.Value, average.Value, absolute.Value, floor.Value, ceiling.Value));
                DA.SetData(0, result);
            }
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }

        public override Guid ComponentGuid
        {
            get
            {
                return new Guid("{aa4993ae-082d-44d5-abc5-e3a542ef53c6}");
            }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return ZenviNia.Properties.Resources.FEpoints;
            }
        }
    }
    /// <summary>
    /// Unpacks a 2d principal stress result set into element IDs, case, result name, unit,
    /// locations, the max and min stress magnitudes and their direction vectors.
    /// </summary>
    public class ggResult2dPrincipalDecompose : GH_Component
    {
        public ggResult2dPrincipalDecompose()
            : base(valroLix.mPref + "DecomposeResultSet2dPrincipalStress", "ggRDPrincStress", "Decompose 2d Principal Stress Result", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        {

        }

        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.septenary;
            }
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Set", "R", "Principal Stress 2d Elements Results Set", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Element IDs", "I", "Element IDs", GH_ParamAccess.list);
            pManager.AddTextParameter("Case", "C", "Case", GH_ParamAccess.item);
            pManager.AddTextParameter("Result", "R", "Result", GH_ParamAccess.item);
            pManager.AddTextParameter("Unit", "U", "Unit", GH_ParamAccess.item);
            // Location is registered as a point parameter; mLocations is sent to it as a list.
            pManager.Register_PointParam("Location", "L", "Location");
            pManager.AddNumberParameter("Max Stress Magnitude", "S1", "Max Stress Magnitude", GH_ParamAccess.item);
            pManager.AddNumberParameter("Min Stress Magnitude", "S2", "Min Stress Magnitude", GH_ParamAccess.item);
            pManager.AddVectorParameter("Max Stress Direction", "D1", "Max Stress Direction", GH_ParamAccess.item);
            pManager.AddVectorParameter("Min Stress Direction", "D2", "Min Stress Direction", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_ResultSetPrincipalStress resultGoo = null;
            if (DA.GetData<GH_ResultSetPrincipalStress>(0, ref resultGoo))
            {
                ZenviNia.Structure.Results.ResultSet2dElementsPrincipalStress results = resultGoo.Value;
                // A wrapper that holds no result set is skipped, leaving every output empty.
                if (results != null)
                {
                    DA.SetDataList(0, results.mIDs);
                    DA.SetData(1, results.mCase);
                    DA.SetData(2, results.mResult);
                    DA.SetData(3, results.mUnit);
                    // Locations, magnitudes and directions are each passed as a whole list in
                    // stored order, so a downstream component can match them only by index.
                    DA.SetDataList(4, results.mLocations);
                    DA.SetDataList(5, results.mStressMax);
                    DA.SetDataList(6, results.mStressMin);
                    DA.SetDataList(7, results.mDirMax);
                    DA.SetDataList(8, results.mDirMin);
                }
            }
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }

        public override Guid ComponentGuid
        {
            get
            {
                return new Guid("{f6a670f6-838b-431d-81ac-e86129b46abe}");
            }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return ZenviNia.Properties.Resources.FEpoints;
            }
        }
    }
    /// <summary>
    /// Persistent parameter holding a GH_Result2dLayer, with a context menu control for choosing
    /// the layer. Enter applies the choice and Escape restores the value held when the menu was
    /// built or opened.
    /// </summary>
    public class ggParamResult2dLayer : GH_PersistentParam<GH_Result2dLayer>
    {
        /// <summary>
        /// Snapshot of the persistent data taken before an edit, which Escape or Cancel puts back.
        /// </summary>
        protected List<GH_Result2dLayer> m_old_options = new List<GH_Result2dLayer>();
        /// <summary>
        /// Hidden exposure keeps the parameter off the toolbar; it is created in code, as in the
        /// options component's layer input.
        /// </summary>
        public ggParamResult2dLayer() : base(new GH_InstanceDescription("Result 2dLayer", "R", "Result 2dLayer", valroLix.mGHCat, valroLix.mGHSubCat)) { }
        public override Guid ComponentGuid { get { return new Guid("{9E17A664-4D7B-4a6a-8B17-3629F267E89F}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.BakeStructure; } }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }

        /// <summary>
        /// Builds the menu entry hosting a Result2dLayerUI control, which starts at the stored
        /// layer when exactly one value exists and at MIDDLE when there are none or several.
        /// </summary>
        protected override System.Windows.Forms.ToolStripMenuItem Menu_CustomSingleValueItem()
        {
            System.Windows.Forms.ToolStripMenuItem menu_item = new System.Windows.Forms.ToolStripMenuItem("Result2d Layer");
            ZenviNia.Forms.Result2dLayerUI param_control = new ZenviNia.Forms.Result2dLayerUI();
            if (PersistentData.DataCount == 1)
                param_control.setArgs(PersistentData.get_FirstItem(true).Value);
            else
                param_control.setArgs(ZenviNia.Structure.GSA.Results.Result2dLayer.MIDDLE);
            // Snapshot taken when the menu is built, so Escape has a value to restore before the
            // dropdown has opened.
            m_old_options = new List<GH_Result2dLayer>();
            foreach (GH_Result2dLayer option in PersistentData)
                m_old_options.Add(option);
            GH_DocumentObject.Menu_AppendCustomItem(menu_item.DropDown, param_control, Menu_LoftOptionsKeyDown, true, 150, true);
            // Closing the dropdown clears the snapshot, so a later Escape restores nothing unless
            // the opening handler has taken a new snapshot first.
            menu_item.DropDownClosed += Menu_LoftOptionsClosed;
            // Each opening rebuilds the snapshot from the current persistent data, so Escape
            // reverts to the value at that opening.
            menu_item.DropDownOpening += (s, a) => { m_old_options = new List<GH_Result2dLayer>(); foreach (GH_Result2dLayer option in PersistentData) m_old_options.Add(option); };
            return menu_item;
        }
        protected void Menu_LoftOptionsClosed(object sender, EventArgs e) { m_old_options.Clear(); }
        /// <summary>
        /// Picking several values from the canvas prompt is refused by returning cancel.
        /// </summary>
        protected override Grasshopper.Kernel.GH_GetterResult Prompt_Plural(ref List<GH_Result2dLayer> values) { return Grasshopper.Kernel.GH_GetterResult.cancel; }
        /// <summary>
        /// Setting one value from the prompt needs no user input: it stores a default
        /// GH_Result2dLayer and reports success.
        /// </summary>
        protected override Grasshopper.Kernel.GH_GetterResult Prompt_Singular(ref GH_Result2dLayer value)
        {
            value = new GH_Result2dLayer();
            return Grasshopper.Kernel.GH_GetterResult.success;
        }
        /// <summary>
        /// Enter replaces the persistent data with the layer read from the menu control; Escape or
        /// Cancel puts the snapshot back. Both expire the solution with recompute, so downstream
        /// components update at once; other keys change nothing.
        /// </summary>
        protected void Menu_LoftOptionsKeyDown(Grasshopper.GUI.GH_MenuCustomControl sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case System.Windows.Forms.Keys.Enter:
                    PersistentData.Clear();
                    PersistentData.Append(new GH_Result2dLayer(((ZenviNia.Forms.Result2dLayerUI)sender.Control).getArgs()));
                    ExpireSolution(true);
                    break;
                case System.Windows.Forms.Keys.Escape:
                case System.Windows.Forms.Keys.Cancel:
                    PersistentData.Clear();
                    // The null check covers a snapshot field set to null, in which case the data
                    // stays empty after clearing.
                    if (m_old_options != null) PersistentData.AppendRange(m_old_options);
                    ExpireSolution(true);
                    break;
            }
        }
    }
}
