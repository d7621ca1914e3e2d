/*
 * Grasshopper components that create section properties through pelnoVan: a general one taking a
 * profile as text or planar geometry, a cable property from stiffness and mass, and a line-segment
 * section from polylines and thicknesses, plus two hidden ones. Each allocating component records
 * the ID of what it creates in mExistData. Its ClearData releases those IDs, empties the list and
 * then calls the base ClearData. Because fenbeViaCreatePropCable and
 * ggCreateSectionPropertySS2_OBSOLETE derive from ggCreateSectionProperty, the base release loop
 * runs after theirs on an already empty list. Lengths from Rhino geometry are multiplied by
 * SolviFen.mScaleFromCAD before allocation.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using System.Collections.Generic;
using Rhino.Geometry;
using Grasshopper;
using System.Windows.Forms;
using System.Drawing.Imaging;
using Grasshopper.GUI.Canvas.Interaction;
using ZenviNia.SolviFen;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLists;
using Grasshopper.Kernel.Parameters;
using System;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.GSA;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Base section-property component; its solve allocates a section from a profile text or from a
    /// planar curve or surface, with its material and offset. Derived components inherit its
    /// ClearData, which releases section properties by ID.
    /// </summary>
    public class ggCreateSectionProperty : valroLixCompStructureAttributes
    {
        public ggCreateSectionProperty() : base(valroLix.mPref+"CreateSectionProp", "ggSP", "Create Structural Section Property"){ }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Structure Section Property ", "P", "Structural Section Property", GH_ParamAccess.item);
        }
        /// <summary>
        /// Lets derived components register under their own name, abbreviation and description
        /// while inheriting this class's ClearData.
        /// </summary>
        public ggCreateSectionProperty(string sName, string sAbbreviation, string sDescription) : base(sName, sAbbreviation, sDescription) { }
        public override GH_Exposure Exposure => GH_Exposure.quarternary;
        public override void ClearData()
        {
            // Every section property ID recorded by the solve is released before the list is
            // emptied.
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseSectionProperty(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Profile", "P", "String, planar curve or surface defining property", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name for Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Material", "M", "Optional Property Material, defaults to Steel", GH_ParamAccess.item);
            // The GSASECTIONPROPOFFSET names feed both the input description and the integer
            // parameter's value list, so the integer read in the solve maps back onto that enum;
            // this only holds while Param(3) is the Offset input.
            string[] a = System.Enum.GetNames(typeof(GSASECTIONPROPOFFSET));
            pManager.AddIntegerParameter("Offset", "O", "Section Offset: " + valroLixBasic.summarizeEnum(a), GH_ParamAccess.item, 0);
            valroLixBasic.setIntParameterWithEnum(pManager.Param(3) as Param_Integer, a);
            pManager.AddGenericParameter("Section Property Parameters", "P", "Section Property Parameters", GH_ParamAccess.item);
            // Offset and parameters are optional here, and name and material just below; only the
            // profile must be read for the solve to proceed.
            IGH_Param pi0 = pManager.Param(3), pi1 = pManager.Param(4);
            pi0.Optional = pi1.Optional = true;
            IGH_Param param1 = pManager.Param(1);
            param1.Optional = pManager.Param(2).Optional = true;
        }

        /// <summary>
        /// A profile given as text goes to the text allocator, a curve or surface to the geometry
        /// one; the offset is carried in the parameters.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo profile = null;
            if (!DA.GetData(0, ref profile))
                return;
            // A default Parameters object is used unless input 4 supplies one; the offset is then
            // written into whichever object is kept, replacing any offset it already carried. With
            // no offset input the value 0 is cast to the enum.
            ZenviNia.Structure.Props.StructPropSec.Parameters param = new ZenviNia.Structure.Props.StructPropSec.Parameters();
            GH_StructPropSecParams param_gh = new GH_StructPropSecParams(param);
            if (DA.GetData(4, ref param_gh))
                param = param_gh.Value;
            int offset = 0;
            DA.GetData(3, ref offset);
            param.mSectionOffset = (GSASECTIONPROPOFFSET)offset;
            string name = "";
            DA.GetData(1, ref name);
            IGH_Goo goo = null;
            StructMaterial mat = null;
            // A material wrapper is used as is; any other input is converted to text and, if
            // non-empty, becomes a new StructMaterial with ID 0 and that name. Otherwise mat stays
            // null when passed to the allocator.
            if (DA.GetData(2, ref goo))
            {
                GH_StructMaterial mat_gh = goo as GH_StructMaterial;
                string sMat = "";
                if (mat_gh != null)
                    mat = mat_gh.Value;
                else if (GH_Convert.ToString(goo, out sMat, GH_Conversion.Both) && sMat != "")
                    mat = new StructMaterial(0, sMat);
            }
            // ScriptVariable unwraps the goo to its RhinoCommon value, so curves and surfaces take
            // the geometry allocator; anything else that converts to text, such as a profile
            // string, takes the text allocator.
            GeometryBase geometry = profile.ScriptVariable() as GeometryBase;
            string text = "";
            GSASectionProperty prop = null;
            if (geometry != null)
                prop = pelnoVan.allocateSection(geometry, name, mat, param);
            else if (GH_Convert.ToString(profile, out text, GH_Conversion.Both))
                prop = pelnoVan.allocateSection(text, name, mat, param);
            // Only a successful allocation is recorded and output; a null result leaves the output
            // empty and nothing to release.
            if (prop != null)
            {
                mExistData.Add(prop.ID);
                DA.SetData(0, new GH_StructPropSec(prop));
            }
        }

        public override Guid ComponentGuid => new Guid("{8D6F90F0-AFC0-499F-A929-D943C6C16AE6}");
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.props; } }
    }
    public class ggCreateSectionPropertySS3_OBSOLETE : valroLixCompStructureAttributes
    {
        public ggCreateSectionPropertySS3_OBSOLETE() : base(valroLix.mPref + "CreateSectionProp", "ggSP", "Create Structural Section Property") { }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Structure Section Property ", "P", "Structural Section Property", GH_ParamAccess.item);
        }
        public override GH_Exposure Exposure => GH_Exposure.hidden;

        public override void ClearData()
        {
            // Same release pattern as the base component: release every recorded section property
            // ID, then empty the list.
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseSectionProperty(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary>
        /// Four inputs with no Offset input; Name and the parameters input at index 3 are optional.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Profile", "P", "String, planar curve or surface defining property", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name for Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Material", "M", "Optional Property Material, defaults to Steel", GH_ParamAccess.item);
            pManager.AddGenericParameter("Section Property Parameters", "P", "Section Property Parameters", GH_ParamAccess.item);
            IGH_Param param1 = pManager.Param(1), param3 = pManager.Param(3);
            param1.Optional = param3.Optional = true;
        }

        public override Guid ComponentGuid => new Guid("{0FDA0F5A-B53F-4177-98E4-7724D6741DBD}");
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.props; } }
    }

    public class ggCreateSectionPropertySS2_OBSOLETE : ggCreateSectionProperty
    {
        public ggCreateSectionPropertySS2_OBSOLETE() : base(valroLix.mPref + "CreateSectionProp", "ggSP", "Create Structural Section Property") { }
        public override GH_Exposure Exposure => GH_Exposure.hidden;

        /// <summary>
        /// Its inputs are not the current component's, so it keeps no solve of its own.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA) { }

        /// <summary>
        /// Releases and empties the list before the inherited ClearData, whose own release loop
        /// then finds nothing to release.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseSectionProperty(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary>
        /// Colour (4), modifier (5), tolerance (8), name (1) and material (2) are optional; the
        /// rest rely on defaults or persistent data.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Profile", "P", "String, planar curve or surface defining property", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name for Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Material", "M", "Optional Property Material, defaults to Steel", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Low Prop ID", "I", "Generated property id lowest number", GH_ParamAccess.item, 1);
            pManager.AddColourParameter("Color", "C", "Color", GH_ParamAccess.item);
            pManager.Param(4).Optional = true;
            pManager.AddGenericParameter("Property Section Modifier", "M", "Optional Property Section Modifiers", GH_ParamAccess.item);
            pManager.Param(5).Optional = true;
            // The property-type parameter gets a default GH_PropSecType as persistent data, so it
            // has a value when nothing is connected.
            var pParam = new ggParamPropSecType();
            pParam.SetPersistentData(new GH_PropSecType());
            pManager.AddParameter(pParam, "Property Section Type", "T", "Property Section Type", GH_ParamAccess.item);
            pManager.AddNumberParameter("Cost", "C", "Cost per unit mass", GH_ParamAccess.item, 0);
            // The tolerance default of 0.01 is multiplied by SolviFen.mScaleToCAD, putting it in
            // CAD units.
            pManager.AddNumberParameter("Tolerance for geometry detection", "T", "Tolerance for converting Geometry to user profile", GH_ParamAccess.item, 0.01 * SolviFen.SolviFen.mScaleToCAD);
            pManager.Param(8).Optional = true;
            pManager.Param(1).Optional = pManager.Param(2).Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Structure Section Property ", "P", "Structural Section Property", GH_ParamAccess.item);
        }

        public override Guid ComponentGuid => new Guid("{FE5A0156-4113-4bcd-8F1E-F773F41C060D}");
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.props; } }
    }
    public class fenbeViaCreatePropCable : ggCreateSectionProperty
    {
        public fenbeViaCreatePropCable() : base(valroLix.mPref + "CreatePropCable", "ggCP", "Create Cable Property") { }
        public override void ClearData()
        {
            // Cable IDs go to releaseCableProperty. Because the list is emptied before
            // base.ClearData, the inherited section-property loop does nothing and only the
            // clearing beneath it runs.
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseCableProperty(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        public override GH_Exposure Exposure => GH_Exposure.quarternary | GH_Exposure.obscure;
        /// <summary>
        /// Replaces the inherited inputs entirely, so the solve below reads these indices and not
        /// the profile layout of the base component.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddIntegerParameter("LowPropID", "I", "Lowest Acceptable Property ID", GH_ParamAccess.item, 1);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item, "");
            pManager.AddNumberParameter("AE", "S", "Stiffness (AE) Newtons", GH_ParamAccess.item);
            pManager.AddNumberParameter("Mass", "M", "Mass  kg/m", GH_ParamAccess.item);
            pManager.AddNumberParameter("ThermalExp", "α", "Temperature coefficient of expansion /°C", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("DampingRatio", "%", "Damping Ratio", GH_ParamAccess.item, 0);
            pManager.AddColourParameter("Color", "C", "Color", GH_ParamAccess.item);
            // Damping ratio, colour, thermal expansion and mass are optional; AE has no default
            // and is the only number the solve requires.
            pManager.Param(5).Optional = pManager.Param(6).Optional = true;
            pManager.Param(4).Optional = pManager.Param(3).Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Cable Prop", "P", "Cable Property", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int lowID = 1;
            // Low ID, name and AE must all be read, in that order, before anything is allocated.
            if (DA.GetData(0, ref lowID))
            {
                GH_String name = null;
                if (DA.GetData(1, ref name))
                {
                    // Mass, expansion and damping start as new GH_Number values holding 0, so an
                    // input left empty passes 0; colour falls back to Color.Empty.
                    GH_Number stiff = null, mass = new GH_Number(); GH_Number thermalExp = new GH_Number(), dampRatio = new GH_Number();
                    if (DA.GetData(2, ref stiff))
                    {
                        DA.GetData(3, ref mass);
                        DA.GetData(4, ref thermalExp);
                        DA.GetData(5, ref dampRatio);
                        GH_Colour col = new GH_Colour(System.Drawing.Color.Empty);
                        DA.GetData(6, ref col);
                        ZenviNia.Structure.Props.StructPropSec prop = pelnoVan.allocatePropCable(lowID, name.Value, col.Value, stiff.Value, mass.Value, thermalExp.Value, dampRatio.Value);
                        GH_StructPropSecCable gh = new GH_StructPropSecCable(prop);
                        DA.SetData(0, gh);
                        // Recorded so ClearData can pass this ID to releaseCableProperty.
                        mExistData.Add(prop.ID);
                    }
                }
            }
        }
        public override Guid ComponentGuid => new Guid("{a9f99a14-e88b-45ef-a93a-69fbe7d5bc9e}");
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.props; } }
    }

    public class fenbeViaCreateLineSegSectionProperty : valroLixCompStructureAttributes
    {
        public fenbeViaCreateLineSegSectionProperty() : base(valroLix.mPref + "CreateLineSegSectionProp", "ggLSP", "Create Line Segment Structural Section Property") { }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Structure Section Property ", "P", "Structural Section Property", GH_ParamAccess.item);
        }
        public override GH_Exposure Exposure => GH_Exposure.quarternary;
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseSectionProperty(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary>
        /// Polylines and thicknesses come in as lists and are not optional; name, material and
        /// parameters follow the base component's handling.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name for Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Material", "M", "Optional Property Material, defaults to Steel", GH_ParamAccess.item);
            pManager.AddGenericParameter("Section Property Parameters", "P", "Section Property Parameters", GH_ParamAccess.item);
            pManager.AddCurveParameter("Polylines", "S", "Polyline segments in XY plane", GH_ParamAccess.list);
            pManager.AddNumberParameter("Thicknesses", "T", "Thickness of Segments", GH_ParamAccess.list);
            pManager.Param(1).Optional = pManager.Param(2).Optional = true;
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            ZenviNia.Structure.Props.StructPropSec.Parameters param = new ZenviNia.Structure.Props.StructPropSec.Parameters();
            GH_StructPropSecParams param_gh = new GH_StructPropSecParams(param);
            string name = "";
            if (DA.GetData(2, ref param_gh))
                param = param_gh.Value;
            DA.GetData(0, ref name);
            IGH_Goo goo = null;
            string sMat = "";
            GH_StructMaterial mat_gh = null;
            StructMaterial mat = null;
            // A material wrapper supplies the material and its name; other input is converted to
            // text and, if non-empty, becomes a new StructMaterial with ID 0.
            if (DA.GetData(1, ref goo))
            {
                mat_gh = goo as GH_StructMaterial;
                if (mat_gh != null)
                {
                    mat = mat_gh.Value;
                    sMat = mat.Name;
                }
                else
                {
                    GH_Convert.ToString(goo, out sMat, GH_Conversion.Both);
                    if (sMat != "")
                        mat = new StructMaterial(0, sMat);
                }
            }
            // One factor scales both polyline coordinates and thicknesses, keeping them in the
            // same units; with a factor of 0.001, a thickness of 10 becomes 0.01.
            double scale = SolviFen.SolviFen.mScaleFromCAD;
            List<Curve> lCurves = new List<Curve>();
            if (DA.GetDataList(3, lCurves))
            {
                List<Polyline> lPolys = new List<Polyline>(lCurves.Count);
                foreach (Curve c in lCurves)
                {
                    Polyline poly = new Polyline();
                    // Any curve that is not a polyline stops the whole solve with an error, so no
                    // property is built from a partial set of segments.
                    if (!c.TryGetPolyline(out poly))
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Path curves must be polylines!");
                        return;
                    }
                    // Scaling is about the world origin, so segment positions in the XY plane
                    // scale along with their lengths.
                    poly.Transform(Transform.Scale(Point3d.Origin, scale));
                    lPolys.Add(poly);
                }
                List<double> lThk = new List<double>();
                DA.GetDataList(4, lThk);
                // Thicknesses are scaled element by element and passed alongside the polylines.
                var prop = pelnoVan.allocateLineSection(lPolys, lThk.ConvertAll(x => x * scale), name, mat, param);
                if (prop != null)
                {
                    GH_StructPropSec gh = new GH_StructPropSec(prop);
                    mExistData.Add(prop.ID);
                    DA.SetData(0, gh);
                }
            }
        }

        public override Guid ComponentGuid => new Guid("{E2EC2987-3627-4CBF-A12E-3C4AB8AB274B}");
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.props; } }
    }
}
