/*
 * Grasshopper component that assembles an options object for converting an IFC model into a
 * structural analysis model and outputs it for other components. It reads node-seek and tolerance
 * numbers into a DetectOptions object first. It then turns three optional lists of planes or
 * closed planar curves into projection-plane entries that take those tolerances, so the numeric
 * inputs must be read before the lists. Include and exclude IFC class filters arrive either as
 * filter objects or as class-name strings, and optional material and profile mapping paths are
 * checked for existence before the options are emitted. A bad item raises an error without
 * stopping the rest from being collected, while a missing mapping file suppresses the output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using System.Drawing;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;

using ZenviNia.SolviFen;
using ZenviNia.Ifc;

using Rhino.Geometry;
using Rhino.Display;
using Rhino.DocObjects;

namespace ZenviNia.GH.Structure
{
    public class ggConvertIfcOptionsGSA_OBSOLETE : valroLixComp
    {
        protected override Bitmap Icon { get { return Properties.Resources.logo_ifc24x24; } }

        public ggConvertIfcOptionsGSA_OBSOLETE() : base(valroLix.mPref + "ConvertIfcOptions", "O", "Options for converting from IFC", valroLix.mGHCat, valroLix.mGHSubCat)
        {
        }

        public override GH_Exposure Exposure
        {
            get
            {
                // Adding the obscure flag to primary keeps the component out of the main toolbar
                // panel, where it would otherwise appear among the primary components.
                return GH_Exposure.primary | GH_Exposure.obscure;
            }
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Default tolerances are scaled by mScaleToCAD; for example, with a scale of 1000 the
            // plan seek default is 0.2 * 1000 = 200 and the flex tolerance default is 0.05 * 1000
            // = 50.
            double cs = SolviFen.SolviFen.mScaleToCAD;
            pManager.AddNumberParameter("Plan Node Seek", "P", "Radius search zone for existing node within horizontal plane", GH_ParamAccess.item, 0.2 * cs);
            pManager.AddNumberParameter("Vertical Node Seek", "V", "Vertical range to search for nodes", GH_ParamAccess.item, 0.5 * cs);
            pManager.AddNumberParameter("Brace Node Seek", "B", "Vertical range to search for nodes", GH_ParamAccess.item, 1.2 * cs);
            pManager.AddNumberParameter("Flex Tolerance", "F", "Acceptable deviation distance for resulting member axis", GH_ParamAccess.item, 0.05 * cs);
            pManager.AddNumberParameter("Opening Size", "O", "Minimum size of opening to be included", GH_ParamAccess.item, 1.0 * cs);
            pManager.AddBooleanParameter("Split", "Split", "Split members into elements at junctions", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Project", "P", "Project nodes to stories", GH_ParamAccess.item, false);
            pManager.AddGenericParameter("HorizPlanes", "H", "Horizontal Planes or Planar Curves to project nodes onto. If a Planar Curve is provided nodes or members within that bounding of the curve will be snapped or split", GH_ParamAccess.list);
            pManager.AddGenericParameter("ProjectionPlanes", "P", "Other Planes or Planar Curves to project nodes onto. If a Planar Curve is provided nodes or members within that bounding of the curve will be snapped or split", GH_ParamAccess.list);
            pManager.AddGenericParameter("RestraintPlanes", "R", "Planes or Planar Curves to test and create pin restraints at for column and walls.", GH_ParamAccess.list);
            pManager.AddGenericParameter("Include Ifc Class Filter", "I", "Ifc Classes filter to include in analysis element identification. Alternatively you can provide direct string input of classes, comma delimited. An IfcBuilding Element filter is applied automatically.", GH_ParamAccess.list);
            pManager.AddGenericParameter("Exclude Ifc Class Filter", "E", "Ifc Classes filter to exclude in analysis element identification. Alternatively you can provide direct string input of classes, comma delimited", GH_ParamAccess.list);
            pManager.AddTextParameter("MatMapPath", "M", "Path to Material Mapping File", GH_ParamAccess.item, "");
            pManager.AddTextParameter("ProfMapPath", "P", "Path to Profile Mapping File", GH_ParamAccess.item, "");

            // Inputs 7 to 13 (the three plane lists, both filter lists and both mapping paths) may
            // be left empty, while inputs 0 to 6 carry defaults.
            pManager[7].Optional = pManager[8].Optional = pManager[9].Optional = pManager[10].Optional = pManager[11].Optional = pManager[12].Optional = pManager[13].Optional = true;
            // Filter inputs are flattened so that filters from every branch arrive in one list.
            pManager[10].DataMapping = pManager[11].DataMapping = GH_DataMapping.Flatten;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Options", "O", "Convert From Ifc Options", GH_ParamAccess.item);
        }

		protected override void SolveInstance (IGH_DataAccess DA)
        {
            // The numeric and boolean inputs are written straight into the DetectOptions fields by
            // ref; a field keeps its constructed value only if reading that input fails.
            IfcStructuralAnalysisModel.DetectOptions detect = new IfcStructuralAnalysisModel.DetectOptions(1.0);
            DA.GetData(0, ref detect.NodeSeekTolerance);
            DA.GetData(1, ref detect.VerticalTolerance);
            DA.GetData(2, ref detect.BraceNodeSeekTolerance);
            DA.GetData(3, ref detect.FlexTolerance);
            DA.GetData(4, ref detect.OpeningThresholdTolerance);
            DA.GetData(5, ref detect.SplitMembersToElements);
            DA.GetData(6, ref detect.ProjectNodesToStories);
            List<IGH_Goo> planesIn = new List<IGH_Goo>();
            List<IGH_Goo> otherPlanesIn = new List<IGH_Goo>();
            List<IGH_Goo> restraintPlanesIn = new List<IGH_Goo>();
            List<IfcStructuralAnalysisModel.ProjectionPlaneCurve> planes = new List<IfcStructuralAnalysisModel.ProjectionPlaneCurve>();
            List<IfcStructuralAnalysisModel.ProjectionPlaneCurve> otherplanes = new List<IfcStructuralAnalysisModel.ProjectionPlaneCurve>();
            List<IfcStructuralAnalysisModel.ProjectionPlaneCurve> restraints = new List<IfcStructuralAnalysisModel.ProjectionPlaneCurve>();
            // Each horizontal item is either a Plane, used with the vertical tolerance, or a
            // closed planar curve, whose plane and outline are used with both the plan and
            // vertical tolerances; anything else adds an error and is skipped while the loop
            // continues.
            if (DA.GetDataList(7, planesIn))
            {
                foreach (IGH_Goo ghVal in planesIn)
                {
                    Plane p = new Plane();
                    Curve c = null;
                    // Items are told apart by their goo TypeName string, and any non-plane item is
                    // tried as a curve, so a closed rectangle becomes a curve-bounded entry while
                    // an open line is rejected.
                    if (ghVal.TypeName != "Plane")
                    {
                        if (GH_Convert.ToCurve(ghVal, ref c, GH_Conversion.Both))
                        {
                            // TryGetPlane runs first, so p holds the curve's plane only when the
                            // curve is planar; a planar but open curve is still rejected by the
                            // IsClosed check.
                            if (c.TryGetPlane(out p) && c.IsClosed)
                                planes.Add(new IfcStructuralAnalysisModel.ProjectionPlaneCurve(p, c, detect.NodeSeekTolerance, detect.VerticalTolerance));
                            else
                                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input Curves need to be Closed planar curves");
                        }
                        else
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Need to provide plane or planar CLOSED curve");
                    }
                    else
                    {
                        GH_Convert.ToPlane(ghVal, ref p, GH_Conversion.Both);
                        planes.Add(new IfcStructuralAnalysisModel.ProjectionPlaneCurve(p, detect.VerticalTolerance));
                    }
                }
                detect.HorizontalPlanes.AddRange(planes);
            }

            // Other projection planes follow the same handling as horizontal planes but pass only
            // the plan seek tolerance, for plane and curve entries alike.
            if (DA.GetDataList(8, otherPlanesIn))
            {
                foreach (IGH_Goo ghVal in otherPlanesIn)
                {
                    Plane p = new Plane();
                    Curve c = null;
                    if (ghVal.TypeName != "Plane")
                    {
                        if (GH_Convert.ToCurve(ghVal, ref c, GH_Conversion.Both))
                        {
                            if (c.TryGetPlane(out p) && c.IsClosed)
                                otherplanes.Add(new IfcStructuralAnalysisModel.ProjectionPlaneCurve(p, c, detect.NodeSeekTolerance));
                            else
                                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input Curves need to be Closed planar curves");
                        }
                        else
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Need to provide plane or planar CLOSED curve");
                    }
                    else
                    {
                        GH_Convert.ToPlane(ghVal, ref p, GH_Conversion.Both);
                        otherplanes.Add(new IfcStructuralAnalysisModel.ProjectionPlaneCurve(p, detect.NodeSeekTolerance));
                    }
                }
                detect.ProjectionPlanes.AddRange(otherplanes);
            }

            // Restraint entries use the same tolerances as horizontal planes and are collected
            // into RestraintPlanes.
            if (DA.GetDataList(9, restraintPlanesIn))
            {
                foreach (IGH_Goo ghVal in restraintPlanesIn)
                {
                    Plane p = new Plane();
                    Curve c = null;
                    if (ghVal.TypeName != "Plane")
                    {
                        if (GH_Convert.ToCurve(ghVal, ref c, GH_Conversion.Both))
                        {
                            if (c.TryGetPlane(out p) && c.IsClosed)
                                restraints.Add(new IfcStructuralAnalysisModel.ProjectionPlaneCurve(p, c, detect.NodeSeekTolerance, detect.VerticalTolerance));
                            else
                                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input Curves need to be Closed planar curves");
                        }
                        else
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Need to provide plane or planar CLOSED curve");
                    }
                    else
                    {
                        GH_Convert.ToPlane(ghVal, ref p, GH_Conversion.Both);
                        restraints.Add(new IfcStructuralAnalysisModel.ProjectionPlaneCurve(p, detect.VerticalTolerance));
                    }
                }
                detect.RestraintPlanes.AddRange(restraints);
            }


            // The detection settings are attached to the conversion options only after all three
            // plane lists have been filled.
            IfcStructuralAnalysisModel.ConvertFromIfcOptions options = new IfcStructuralAnalysisModel.ConvertFromIfcOptions(1.0) { mDetect = detect };

            options.AnalysisMembersOnly = false;

            List<IGH_Goo> includedFilterIn = new List<IGH_Goo>();
            // filterClass is reused as the out target of each string conversion and is reset to a
            // default class name when a conversion fails.
            string filterClass = "IfcBuildingElement";
            List<IGH_Goo> excludedFilterIn = new List<IGH_Goo>();
            // Each include item is either a class filter object, whose class and type, name, tag
            // and description match texts are copied, or a value convertible to a string that is
            // taken as one class name; an unconvertible item adds an IfcBuildingElement filter as
            // well as an error.
            if (DA.GetDataList(10, includedFilterIn))
            {
                foreach (IGH_Goo ghVal in includedFilterIn)
                {
                    if(ghVal is GH_ConvertFromIfcClassFilter)
                    {
                        GH_ConvertFromIfcClassFilter myf = ghVal as GH_ConvertFromIfcClassFilter;
                        options.includedFilterList.Add(new IfcStructuralAnalysisModel.ConvertFromIfcOptions.ClassFilter(myf.Value.filterClass, myf.Value.typeContains, myf.Value.nameContains,
                            myf.Value.tagContains, myf.Value.descContains));
                    }
                    else
                    {
                        if (!GH_Convert.ToString(ghVal, out filterClass, GH_Conversion.Both))
                        {
                            filterClass = "IfcBuildingElement";
                            options.includedFilterList.Add(new IfcStructuralAnalysisModel.ConvertFromIfcOptions.ClassFilter(new ApplicableFilter(filterClass)));
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Provide string or class a IfcClassfilter");
                        }
                        else
                            options.includedFilterList.Add(new IfcStructuralAnalysisModel.ConvertFromIfcOptions.ClassFilter(new ApplicableFilter(filterClass)));
                    }
                }
            }
            else
            {
                // With no include input at all, a single IfcBuiltElement class filter is used.
                filterClass = "IfcBuiltElement";
                ApplicableFilter af = new ApplicableFilter(filterClass);
                options.includedFilterList.Add(new IfcStructuralAnalysisModel.ConvertFromIfcOptions.ClassFilter (af));
            }

            // Exclude items take the same two forms, but an item that cannot become a string adds
            // no filter, only an error.
            if (DA.GetDataList(11, excludedFilterIn))
            {
                foreach (IGH_Goo ghVal in excludedFilterIn)
                {
                    if (ghVal is GH_ConvertFromIfcClassFilter)
                    {
                        GH_ConvertFromIfcClassFilter myf = ghVal as GH_ConvertFromIfcClassFilter;
                        options.excludedFilterList.Add(new IfcStructuralAnalysisModel.ConvertFromIfcOptions.ClassFilter(myf.Value.filterClass, myf.Value.typeContains, myf.Value.nameContains,
                            myf.Value.tagContains, myf.Value.descContains));
                    }
                    else
                    {
                        if (!GH_Convert.ToString(ghVal, out filterClass, GH_Conversion.Both))
                        {
                            filterClass = "";
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Provide string or class a IfcClassfilter");
                        }
                        else
                            options.excludedFilterList.Add(new IfcStructuralAnalysisModel.ConvertFromIfcOptions.ClassFilter(new ApplicableFilter(filterClass)));
                    }
                }
            }

            // An empty mapping path means no mapping file is used; a non-empty path must exist on
            // disk.
            string matMapFilename = ""; DA.GetData(12, ref matMapFilename);
            string profMapFilename = ""; DA.GetData(13, ref profMapFilename);
            // A missing file returns before SetData, so no options object is output for this
            // solve.
            if (!String.IsNullOrEmpty(matMapFilename) && !System.IO.File.Exists(matMapFilename))
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Material Mapping file not found : " + matMapFilename);
                return;
            }
            if (!String.IsNullOrEmpty(profMapFilename) && !System.IO.File.Exists(profMapFilename))
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Profile Mapping file not found : " + profMapFilename);
                return;
            }
            // The paths are stored as given, and the files are not opened in this method.
            options.MappingMaterialsFilename = matMapFilename;
            options.MappingProfilesFilename = profMapFilename;
            // Wrapping the options in GH_ConvertFromIfcOptions lets downstream components receive
            // them as a single goo item.
            DA.SetData(0, new GH_ConvertFromIfcOptions(options));
        }

        /// <summary>
        /// Returning false means the component offers no bake action for its output.
        /// </summary>
        public override bool IsBakeCapable { get { return false; } }
        public override System.Guid ComponentGuid
        {
            get
            {
                // Saved definitions find the component by this GUID, so changing it breaks
                // existing files that use it.
                return new Guid("A33FF8FC-7F91-4515-9FCE-AD380089B53C");
            }
        }
    }
}
