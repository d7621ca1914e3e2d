/*
 * Assembles IfcStructuralAnalysisModel.ConvertFromIfcOptions from fifteen inputs and outputs them
 * wrapped as GH_ConvertFromIfcOptions. Five tolerances and two switches go straight into a
 * DetectOptions object. Three lists of planes or closed planar curves become ProjectionPlaneCurve
 * entries for horizontal, projection and restraint planes. Include and exclude class filters are
 * taken from filter objects or from strings. Mapping file paths are checked last, and a path that
 * is set but does not exist stops the solve with no output.
 */
using System;
using System.Collections.Generic;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using ZenviNia.Ifc;
using ZenviNia.SolviFen;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Options-only component: it converts nothing itself and only emits the options object.
    /// </summary>
    public class ggConvertIfcOptions : valroLixComp
    {
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.logo_ifc24x24; } }
        public ggConvertIfcOptions()
            : base(valroLix.mPref + "ConvertIfcOptions", "O", "Options for converting from IFC", valroLix.mGHCat, valroLix.mGHSubCat)
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.primary | GH_Exposure.obscure; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Tolerance defaults are multiples of mScaleToCAD; with a factor of 1000, for example,
            // the plan seek default of 0.2 becomes 200.
            double f = SolviFen.SolviFen.mScaleToCAD;
            pManager.AddNumberParameter("Plan Node Seek", "P", "Radius search zone for existing node within horizontal plane", GH_ParamAccess.item, 0.2 * f);
            pManager.AddNumberParameter("Vertical Node Seek", "V", "Vertical range to search for nodes", GH_ParamAccess.item, 0.5 * f);
            // Brace seek shares the vertical seek's description but is stored in its own
            // BraceNodeSeekTolerance field.
            pManager.AddNumberParameter("Brace Node Seek", "B", "Vertical range to search for nodes", GH_ParamAccess.item, 1.2 * f);
            pManager.AddNumberParameter("Flex Tolerance", "F", "Acceptable deviation distance for resulting member axis", GH_ParamAccess.item, 0.05 * f);
            pManager.AddNumberParameter("Opening Size", "O", "Minimum size of opening to be included", GH_ParamAccess.item, 1 * f);
            pManager.AddBooleanParameter("Split", "Split", "Split members into elements at junctions", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Project", "P", "Project nodes to stories", GH_ParamAccess.item, false);
            pManager.AddGenericParameter("HorizPlanes", "H", "Horizontal Planes or Planar Curves to project nodes onto. If a Planar Curve is provided nodes or members within that bounding of the curve will be snapped or split", GH_ParamAccess.list);
            pManager.AddGenericParameter("ProjectionPlanes", "P", "Other Planes or Planar Curves to project nodes onto. If a Planar Curve is provided nodes or members within that bounding of the curve will be snapped or split", GH_ParamAccess.list);
            pManager.AddGenericParameter("RestraintPlanes", "R", "Planes or Planar Curves to test and create pin restraints at for column and walls.", GH_ParamAccess.list);
            pManager.AddGenericParameter("Include Ifc Class Filter", "I", "Ifc Classes filter to include in analysis element identification. Alternatively you can provide direct string input of classes, comma delimited. An IfcBuilding Element filter is applied automatically.", GH_ParamAccess.list);
            pManager.AddGenericParameter("Exclude Ifc Class Filter", "E", "Ifc Classes filter to exclude in analysis element identification. Alternatively you can provide direct string input of classes, comma delimited", GH_ParamAccess.list);
            pManager.AddTextParameter("MatMapPath", "M", "Path to Material Mapping File", GH_ParamAccess.item, "");
            pManager.AddTextParameter("ProfMapPath", "P", "Path to Profile Mapping File", GH_ParamAccess.item, "");
            pManager.AddBooleanParameter("FiniteElements", "F", "Generate Finite Elements from surface elements rather than members", GH_ParamAccess.item, false);
            // Indices 7 to 11 (the three plane lists and the two filter lists) are optional; the
            // other inputs rely on their defaults.
            for (int i = 7; i < 12; i++)
                pManager[i].Optional = true;
            // Grafting the two filter inputs delivers each filter item as its own single-item
            // list, so the component solves once per filter item.
            pManager[10].DataMapping = pManager[11].DataMapping = GH_DataMapping.Graft;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Options", "O", "Convert From Ifc Options", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // GetData writes straight into the DetectOptions fields by ref, so an input that
            // supplies nothing leaves the constructor's value in place.
            IfcStructuralAnalysisModel.DetectOptions o = new IfcStructuralAnalysisModel.DetectOptions(1);
            DA.GetData<double>(0, ref o.NodeSeekTolerance);
            DA.GetData<double>(1, ref o.VerticalTolerance);
            DA.GetData<double>(2, ref o.BraceNodeSeekTolerance);
            DA.GetData<double>(3, ref o.FlexTolerance);
            DA.GetData<double>(4, ref o.OpeningThresholdTolerance);
            DA.GetData<bool>(5, ref o.SplitMembersToElements);
            DA.GetData<bool>(6, ref o.ProjectNodesToStories);
            string matPath = "", profPath = "";
            List<IfcStructuralAnalysisModel.ProjectionPlaneCurve> hpcs = new List<IfcStructuralAnalysisModel.ProjectionPlaneCurve>();
            List<IfcStructuralAnalysisModel.ProjectionPlaneCurve> ppcs = new List<IfcStructuralAnalysisModel.ProjectionPlaneCurve>();
            List<IfcStructuralAnalysisModel.ProjectionPlaneCurve> rpcs = new List<IfcStructuralAnalysisModel.ProjectionPlaneCurve>();
            List<IGH_Goo> horizPlaneCrvs = new List<IGH_Goo>();
            List<IGH_Goo> projPlaneCrvs = new List<IGH_Goo>();
            List<IGH_Goo> restPlaneCrvs = new List<IGH_Goo>();
            // GetDataList returns false when nothing is supplied, and then no horizontal planes
            // are added.
            if (DA.GetDataList(7, horizPlaneCrvs))
            {
                foreach (IGH_Goo pc in horizPlaneCrvs)
                {
                    Plane temp = new Plane();
                    Curve crv = null;
                    // Planes are recognised by the goo's TypeName and get only the vertical
                    // tolerance; closed planar curves get both the node seek and the vertical
                    // tolerance.
                    if (pc.TypeName == "Plane")
                    {
                        GH_Convert.ToPlane(pc, ref temp, GH_Conversion.Both);
                        hpcs.Add(new IfcStructuralAnalysisModel.ProjectionPlaneCurve(temp, o.VerticalTolerance));
                    }
                    else if (GH_Convert.ToCurve(pc, ref crv, GH_Conversion.Both))
                    {
                        // An open or non-planar curve adds an error, but the loop goes on and the
                        // valid items are still added and output.
                        if (crv.TryGetPlane(out temp) && crv.IsClosed)
                            hpcs.Add(new IfcStructuralAnalysisModel.ProjectionPlaneCurve(temp, crv, o.NodeSeekTolerance, o.VerticalTolerance));
                        else
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input Curves need to be Closed planar curves");
                    }
                    else
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Need to provide plane or planar CLOSED curve");
                }
                o.HorizontalPlanes.AddRange(hpcs);
            }
            if (DA.GetDataList(8, projPlaneCrvs))
            {
                foreach (IGH_Goo pc in projPlaneCrvs)
                {
                    Plane temp = new Plane();
                    Curve crv = null;
                    if (pc.TypeName == "Plane")
                    {
                        GH_Convert.ToPlane(pc, ref temp, GH_Conversion.Both);
                        // Projection planes differ from the horizontal and restraint lists: both
                        // planes and curves here take the node seek tolerance only.
                        ppcs.Add(new IfcStructuralAnalysisModel.ProjectionPlaneCurve(temp, o.NodeSeekTolerance));
                    }
                    else if (GH_Convert.ToCurve(pc, ref crv, GH_Conversion.Both))
                    {
                        if (crv.TryGetPlane(out temp) && crv.IsClosed)
                            ppcs.Add(new IfcStructuralAnalysisModel.ProjectionPlaneCurve(temp, crv, o.NodeSeekTolerance));
                        else
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input Curves need to be Closed planar curves");
                    }
                    else
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Need to provide plane or planar CLOSED curve");
                }
                o.ProjectionPlanes.AddRange(ppcs);
            }
            if (DA.GetDataList(9, restPlaneCrvs))
            {
                foreach (IGH_Goo pc in restPlaneCrvs)
                {
                    Plane temp = new Plane();
                    Curve crv = null;
                    if (pc.TypeName == "Plane")
                    {
                        GH_Convert.ToPlane(pc, ref temp, GH_Conversion.Both);
                        // Restraint entries use the same tolerance pairing as the horizontal
                        // planes.
                        rpcs.Add(new IfcStructuralAnalysisModel.ProjectionPlaneCurve(temp, o.VerticalTolerance));
                    }
                    else if (GH_Convert.ToCurve(pc, ref crv, GH_Conversion.Both))
                    {
                        if (crv.TryGetPlane(out temp) && crv.IsClosed)
                            rpcs.Add(new IfcStructuralAnalysisModel.ProjectionPlaneCurve(temp, crv, o.NodeSeekTolerance, o.VerticalTolerance));
                        else
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input Curves need to be Closed planar curves");
                    }
                    else
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Need to provide plane or planar CLOSED curve");
                }
                o.RestraintPlanes.AddRange(rpcs);
            }
            // The detect options built above are attached here, and AnalysisMembersOnly is forced
            // to false.
            IfcStructuralAnalysisModel.ConvertFromIfcOptions op = new IfcStructuralAnalysisModel.ConvertFromIfcOptions(1) { mDetect = o, AnalysisMembersOnly = false };
            List<IGH_Goo> includedFilters = new List<IGH_Goo>();
            // The initial value is overwritten by the out parameter of each string conversion, so
            // every branch below sets the class name it uses.
            string temp2 = "IfcBuildingElement";
            List<IGH_Goo> excludedFilters = new List<IGH_Goo>();
            if (DA.GetDataList(10, includedFilters))
            {
                foreach (IGH_Goo filter in includedFilters)
                {
                    if (filter is GH_ConvertFromIfcClassFilter)
                    {
                        GH_ConvertFromIfcClassFilter gh = filter as GH_ConvertFromIfcClassFilter;
                        op.includedFilterList.Add(new IfcStructuralAnalysisModel.ConvertFromIfcOptions.ClassFilter(gh.Value.filterClass, gh.Value.typeContains, gh.Value.nameContains, gh.Value.tagContains, gh.Value.descContains));
                    }
                    else
                    {
                        // An item that is neither a filter object nor convertible to text is
                        // replaced by an IfcBuildingElement filter and flagged as an error, so the
                        // include list never loses an entry.
                        if (!GH_Convert.ToString(filter, out temp2, GH_Conversion.Both))
                        {
                            temp2 = "IfcBuildingElement";
                            op.includedFilterList.Add(new IfcStructuralAnalysisModel.ConvertFromIfcOptions.ClassFilter(new ApplicableFilter(temp2)));
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Provide string or class a IfcClassfilter");
                        }
                        else
                            op.includedFilterList.Add(new IfcStructuralAnalysisModel.ConvertFromIfcOptions.ClassFilter(new ApplicableFilter(temp2)));
                    }
                }
            }
            else
            {
                // With no include filters supplied, a single IfcBuiltElement filter is used.
                temp2 = "IfcBuiltElement";
                ApplicableFilter af = new ApplicableFilter(temp2);
                op.includedFilterList.Add(new IfcStructuralAnalysisModel.ConvertFromIfcOptions.ClassFilter(af));
            }
            if (DA.GetDataList(11, excludedFilters))
            {
                foreach (IGH_Goo filter in excludedFilters)
                {
                    if (filter is GH_ConvertFromIfcClassFilter)
                    {
                        GH_ConvertFromIfcClassFilter gh = filter as GH_ConvertFromIfcClassFilter;
                        op.excludedFilterList.Add(new IfcStructuralAnalysisModel.ConvertFromIfcOptions.ClassFilter(gh.Value.filterClass, gh.Value.typeContains, gh.Value.nameContains, gh.Value.tagContains, gh.Value.descContains));
                    }
                    else
                    {
                        // Unlike the include list, an unconvertible exclude item adds no filter,
                        // only an error.
                        if (!GH_Convert.ToString(filter, out temp2, GH_Conversion.Both))
                        {
                            temp2 = "";
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Provide string or class a IfcClassfilter");
                        }
                        else
                            op.excludedFilterList.Add(new IfcStructuralAnalysisModel.ConvertFromIfcOptions.ClassFilter(new ApplicableFilter(temp2)));
                    }
                }
            }
            DA.GetData<string>(12, ref matPath);
            DA.GetData<string>(13, ref profPath);
            bool temp3 = false;
            // GenerateFiniteElements is assigned only when a value is read; otherwise the options
            // object keeps its own default.
            if (DA.GetData<bool>(14, ref temp3))
                op.GenerateFiniteElements = temp3;
            // The paths are validated after all other inputs are parsed; an empty path skips the
            // check and is stored as empty, while a missing file returns before any output is set.
            if (!string.IsNullOrEmpty(matPath) && (!System.IO.File.Exists(matPath)))
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Material Mapping file not found : " + matPath);
                return;
            }
            if (!string.IsNullOrEmpty(profPath) && (!System.IO.File.Exists(profPath)))
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Profile Mapping file not found : " + profPath);
                return;
            }
            op.MappingMaterialsFilename = matPath;
            op.MappingProfilesFilename = profPath;
            DA.SetData(0, new GH_ConvertFromIfcOptions(op));
        }
        /// <summary>
        /// Baking is turned off because the output is an options object, not geometry.
        /// </summary>
        public override bool IsBakeCapable
        {
            get { return false; }
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("d7f2bab0-8cc5-43c9-a98e-d1b52933730a"); }
        }
    }
}
