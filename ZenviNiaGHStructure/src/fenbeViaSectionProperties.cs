/*
 * Grasshopper components that build structural section property data for the ZenviNia structure
 * model. The explicit-section component takes area, second moments, torsion and shear factors in a
 * chosen length unit and rescales them. It merges in an optional material and an optional
 * parameter bundle, then allocates a section through pelnoVan. It keeps the new ID so the section
 * is released the next time the component clears. The parameter components pack ID, colour,
 * modifier, type, cost, tolerance and plate settings into a GH_StructPropSecParams, which the
 * explicit component reads on its third input. The modifier component builds the GH_PropSecMod
 * that the parameter components read on their third input, and the two hidden obsolete variants
 * fill the settings they lack with fixed values.
 */
using System;

using Grasshopper.Kernel;
using Rhino.Geometry;

using ZenviNia.Structure;
using ZenviNia.Structure.Results;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Allocates one explicit section per solve from numeric inputs and exposes it as a
    /// GH_StructPropSec.
    /// </summary>
    public class fenbeViaCreateExplicitSectionProperty : valroLixCompStructureAttributes
    {
        public fenbeViaCreateExplicitSectionProperty() : base(valroLix.mPref + "CreateExplicitSectionProp", "ggESP", "Create Explicit Structural Section Property") { }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Structure Section Property ", "P", "Structural Section Property", GH_ParamAccess.item);
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.obscure; } }
        /// <summary>
        /// Runs before each new solve and on removal: every section ID recorded by SolveInstance is
        /// handed back to pelnoVan, and only then is the list emptied, so each allocation is
        /// released exactly once.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseSectionProperty(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary>
        /// Input order fixes the indexes read in SolveInstance: 0 name, 1 material, 2 parameter
        /// bundle, 3 to 8 the six section values, 9 units.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name for Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Material", "M", "Optional Property Material, defaults to Steel", GH_ParamAccess.item);
            pManager.AddGenericParameter("Section Property Parameters", "P", "Section Property Parameters", GH_ParamAccess.item);
            pManager.AddNumberParameter("Area", "A", "Area", GH_ParamAccess.item);
            pManager.AddNumberParameter("Iyy", "Iyy", "Iyy", GH_ParamAccess.item);
            pManager.AddNumberParameter("Izz", "Izz", "Izz", GH_ParamAccess.item);
            pManager.AddNumberParameter("It", "It", "It", GH_ParamAccess.item);
            pManager.AddNumberParameter("Ky", "Ky", "Ky", GH_ParamAccess.item);
            pManager.AddNumberParameter("Kz", "Kz", "Kz", GH_ParamAccess.item);
            // Defaults to the imperial unit when the active Rhino document is imperial, else to
            // m. Index 9 below must stay in step with the position of this input.
            pManager.AddIntegerParameter("Units", "U", "Base Units " + valroLixBasic.summarizeEnum(Enum.GetNames(typeof(Units.Length))), GH_ParamAccess.item, isActiveRhinoImperial() ? (int)Units.Length.inch : (int)Units.Length.m);
            valroLixBasic.setIntParameterWithEnum(pManager.Param(9) as Grasshopper.Kernel.Parameters.Param_Integer, Enum.GetNames(typeof(Units.Length)));
            // Only Material and the parameter bundle may be left unconnected. SolveInstance then
            // keeps a null material and a default Parameters instance.
            pManager[1].Optional = pManager[2].Optional = true;
        }
        /// <summary>
        /// Reads the section values, rescales them to the model's length basis, resolves parameters
        /// and material, then allocates and outputs the section.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // The default Parameters is wrapped so GetData on input 2 has a target. If that input
            // is empty, param keeps this default.
            ZenviNia.Structure.Props.StructPropSec.Parameters param = new ZenviNia.Structure.Props.StructPropSec.Parameters();
            GH_StructPropSecParams gH_Param = new GH_StructPropSecParams(param);

            string name = "";
            // asy and asz hold the Ky and Kz inputs, which are later multiplied by the area rather
            // than stored as areas.
            double a=0, iyy=0, izz=0, it=0, asy=0, asz=0;
            DA.GetData(3, ref a);
            DA.GetData(4, ref iyy);
            DA.GetData(5, ref izz);
            DA.GetData(6, ref it);
            DA.GetData(7, ref asy);
            DA.GetData(8, ref asz);
            // Units has a default value, so ui normally receives that default when the input is
            // left alone.
            int ui = 0;
            DA.GetData(9, ref ui);
            Units.Length units = Units.Length.m;
            // An enum cast from an int never throws, so an out-of-range number is kept as is; the
            // catch only guards the cast and never restores m.
            try { units = (Units.Length)ui; } catch (Exception) { }
            // Scale factors for lengths, areas and fourth powers. If getLengthUnitFactor returned
            // 1000, fLen would be 0.001, fLen2 1e-6 and fLen4 1e-12, so A = 2500 would become
            // 0.0025 and Iyy = 1e8 would become 1e-4.
            double fLen = 1 / Units.getLengthUnitFactor(units);
            double fLen2 = fLen * fLen;
            double fLen4 = fLen2 * fLen2;
            ZenviNia.Structure.Props.StructBaseProperties bp = new ZenviNia.Structure.Props.StructBaseProperties();
            bp.A = a * fLen2;
            bp.Iyy = iyy * fLen4;
            bp.Izz = izz * fLen4;
            bp.It = it * fLen4;
            // Shear areas are the Ky and Kz factors times the input area, both converted as areas.
            // For example, A = 100 and Ky = 0.8 gives Asy = 80 × fLen2.
            bp.Asy = a * asy * fLen2;
            bp.Asz = a * asz * fLen2;
            // A connected parameter bundle replaces the default built above; its settings pass
            // unchanged to allocateSection.
            if (DA.GetData(2, ref gH_Param))
                param = gH_Param.Value;
            DA.GetData(0, ref name);
            IGH_Goo o = null;
            string szError = "";
            GH_StructMaterial gH_Material = null;
            ZenviNia.Structure.StructMaterial mat = null;
            // A material input is taken as a GH_StructMaterial when it is one. Any other value is
            // converted to text and, if that text is non-empty, becomes the name of a new
            // StructMaterial built with 0 as its first argument.
            if (DA.GetData(1, ref o))
            {
                gH_Material = o as GH_StructMaterial;
                if (gH_Material != null)
                {
                    mat = gH_Material.Value;
                    szError = mat.Name;
                }
                else
                {
                    // Both explicit and implicit conversions are allowed, so numbers or other goo
                    // that Grasshopper can print as text are also accepted as a material name.
                    GH_Convert.ToString(o, out szError, GH_Conversion.Both);
                    if (szError != "")
                        mat = new ZenviNia.Structure.StructMaterial(0, szError);
                }
            }
            // The document settings object supplies the bake version passed to allocateSection.
            valroLixSettingsDocObject settings = valroLixSettingsDocObject.EnsureSettings(this);
            // Every generated section is registered through pelnoVan. Its ID is kept in mExistData
            // so ClearData can release it before the next solve. Without that, sections from
            // earlier solves would stay allocated.
            ZenviNia.Structure.Props.StructPropSec section = pelnoVan.allocateSection(bp, "", name, mat, param, settings.BakeOptions.Version);
            // When allocation returns null, no output is set and nothing is added to mExistData,
            // so ClearData has nothing to release for this solve.
            if (section != null)
            {
                // Marks the section as explicit so it is distinguished from sections built from
                // profiles.
                section.Def = "EXP";
                section.mIsExplicit = true;
                GH_StructPropSec gH_Commit = new GH_StructPropSec(section);
                mExistData.Add(section.ID);
                DA.SetData(0, gH_Commit);
            }
        }
        /// <summary>
        /// Grasshopper uses this GUID to find the component in saved definitions, so changing it
        /// breaks existing files.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{417624D4-1FEB-44FC-975F-1E25A919E1A5}"); }
        }
        /// <summary>
        /// All five components in this file share the same props icon.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get { return ZenviNia.Properties.Resources.props;  }
        }
    }

    /// <summary>
    /// Current parameter bundle component. It reads nine inputs and outputs one
    /// GH_StructPropSecParams per solve.
    /// </summary>
    public class fenbeViaSectionPropertyParameters : valroLixCompStructureAttributes
    {
        public fenbeViaSectionPropertyParameters() : base(valroLix.mPref + "SectionPropertyParameters", "ggSPP", "Structural Section Property Parameters") { }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("SectionParams", "P", "Section Property Parameters", GH_ParamAccess.item);
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.obscure; } }
        /// <summary>
        /// Inputs by index: 0 low ID, 1 colour, 2 modifier, 3 principal, 4 type, 5 cost, 6
        /// tolerance, 7 plate type, 8 CalculateJ. The Param(4) and Param(7) calls attach enum names
        /// to the integer inputs just added, so they must follow their AddIntegerParameter calls.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddIntegerParameter("Low Prop ID", "I", "Generated property id lowest number", GH_ParamAccess.item, 1);
            pManager.AddColourParameter("Color", "C", "Color", GH_ParamAccess.item, System.Drawing.Color.Empty);
            pManager.AddGenericParameter("Property Section Modifier", "M", "Optional Property Section Modifiers", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Principal", "P", "Principal Axis", GH_ParamAccess.item, false);
            pManager.AddIntegerParameter("Type", "T", "Property Section Type " + valroLixBasic.summarizeEnum(Enum.GetNames(typeof(ZenviNia.Structure.Props.StructPropSec.TYPE))),GH_ParamAccess.item, (int)ZenviNia.Structure.Props.StructPropSec.TYPE.STEEL);
            valroLixBasic.setIntParameterWithEnum(pManager.Param(4) as Grasshopper.Kernel.Parameters.Param_Integer, Enum.GetNames(typeof(ZenviNia.Structure.Props.StructPropSec.TYPE)));
            pManager.AddNumberParameter("Cost", "C", "Cost per unit mass", GH_ParamAccess.item, 0);
            // The default tolerance is 0.01 times the CAD scale. SolveInstance uses the same
            // expression as its fallback, so the two must change together.
            pManager.AddNumberParameter("Tolerance for geometry detection", "T", "Tolerance for converting Geometry to user profile", GH_ParamAccess.item, 0.01 * ZenviNia.SolviFen.SolviFen.mScaleToCAD);
            pManager.AddIntegerParameter("PlateType", "P", "Plate Type " + valroLixBasic.summarizeEnum(Enum.GetNames(typeof(ZenviNia.Structure.Props.StructPropSec.PlateType))),GH_ParamAccess.item, (int)ZenviNia.Structure.Props.StructPropSec.PlateType.ELASTIC);
            valroLixBasic.setIntParameterWithEnum(pManager.Param(7) as Grasshopper.Kernel.Parameters.Param_Integer, Enum.GetNames(typeof(ZenviNia.Structure.Props.StructPropSec.PlateType)));
            pManager.AddBooleanParameter("CalculateJ", "J", "Calculate J for perimeter profiles", GH_ParamAccess.item, false);
            // Colour, modifier and tolerance are optional. When left empty, SolveInstance keeps
            // its local defaults for modifier and tolerance.
            pManager[1].Optional = pManager[2].Optional = pManager[6].Optional = true;
        }
        /// <summary>
        /// Gathers the nine inputs and packs them, in constructor order, into one Parameters
        /// instance.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double tol = 0.01 * ZenviNia.SolviFen.SolviFen.mScaleToCAD;
            System.Drawing.Color cCol = System.Drawing.Color.Empty;
            Grasshopper.Kernel.Types.GH_Colour gH_Color = new Grasshopper.Kernel.Types.GH_Colour();
            ZenviNia.Structure.Props.StructPropSec.Section_Analysis sectionMod = null;
            GH_PropSecMod gH_PropSecMod = null;

            int low = 1;
            // i is shared by the type and plate type reads. Each cast runs only when its own
            // GetData succeeds, so a value left over from input 4 never reaches plateType.
            int i = (int)ZenviNia.Structure.Props.StructPropSec.TYPE.STEEL;

            DA.GetData(0, ref low);
            if (DA.GetData(1, ref gH_Color))
                cCol = gH_Color.Value;
            // With no modifier connected, sectionMod stays null and is passed to Parameters as
            // null.
            if (DA.GetData(2, ref gH_PropSecMod))
                sectionMod = gH_PropSecMod.Value;
            bool bPrincipal = true;
            bool bJ = false;
            DA.GetData(3, ref bPrincipal);
            ZenviNia.Structure.Props.StructPropSec.TYPE type = ZenviNia.Structure.Props.StructPropSec.TYPE.STEEL;
            if (DA.GetData(4, ref i))
            {
                try { type = (ZenviNia.Structure.Props.StructPropSec.TYPE)i; } catch (Exception) { }
            }
            double cost = 0;
            DA.GetData(5, ref cost);
            DA.GetData(6, ref tol);
            ZenviNia.Structure.Props.StructPropSec.PlateType plateType = ZenviNia.Structure.Props.StructPropSec.PlateType.ELASTIC;
            if (DA.GetData(7, ref i))
            {
                try { plateType = (ZenviNia.Structure.Props.StructPropSec.PlateType)i; } catch (Exception) { }
            }
            DA.GetData(8, ref bJ);
            // Argument order is low ID, type, modifier, principal, cost, tolerance, colour, plate
            // type, CalculateJ. The colour comes straight from gH_Color, whether or not input 1
            // supplied data.
            ZenviNia.Structure.Props.StructPropSec.Parameters gh = new ZenviNia.Structure.Props.StructPropSec.Parameters(low, type, sectionMod, bPrincipal, cost, tol, gH_Color.Value, plateType, bJ);
            GH_StructPropSecParams param = new GH_StructPropSecParams(gh);
            DA.SetData(0, param);
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{7704AF55-1205-4964-9840-2E6E07CD8D40}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return ZenviNia.Properties.Resources.props; }
        }
    }


    /// <summary>
    /// Hidden older variant with seven inputs. Plate type is fixed to ELASTIC and CalculateJ to
    /// false. It shares the current component's name and nickname and is told apart only by its
    /// GUID.
    /// </summary>
    public class ggSectionPropertyParametersSS2_OBSOLETE : valroLixCompStructureAttributes
    {
        public ggSectionPropertyParametersSS2_OBSOLETE() : base(valroLix.mPref + "SectionPropertyParameters", "ggSPP", "Structural Section Property Parameters") { }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("SectionParams", "P", "Section Property Parameters", GH_ParamAccess.item);
        }
        /// <summary>
        /// Hidden components stay off the toolbar but still load from saved definitions through
        /// their GUID.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddIntegerParameter("Low Prop ID", "I", "Generated property id lowest number", GH_ParamAccess.item, 1);
            pManager.AddColourParameter("Color", "C", "Color", GH_ParamAccess.item, System.Drawing.Color.Empty);
            pManager.AddGenericParameter("Property Section Modifier", "M", "Optional Property Section Modifiers", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Principal", "P", "Principal Axis", GH_ParamAccess.item, false);
            pManager.AddIntegerParameter("Type", "T", "Property Section Type " + valroLixBasic.summarizeEnum(Enum.GetNames(typeof(ZenviNia.Structure.Props.StructPropSec.TYPE))), GH_ParamAccess.item, (int)ZenviNia.Structure.Props.StructPropSec.TYPE.STEEL);
            valroLixBasic.setIntParameterWithEnum(pManager.Param(4) as Grasshopper.Kernel.Parameters.Param_Integer, Enum.GetNames(typeof(ZenviNia.Structure.Props.StructPropSec.TYPE)));
            pManager.AddNumberParameter("Cost", "C", "Cost per unit mass", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Tolerance for geometry detection", "T", "Tolerance for converting Geometry to user profile", GH_ParamAccess.item, 0.01 * ZenviNia.SolviFen.SolviFen.mScaleToCAD);
            pManager[1].Optional = pManager[2].Optional = pManager[6].Optional = true;
        }
        /// <summary>
        /// Same reading sequence as the current component up to the tolerance at index 6. The two
        /// settings this variant lacks are filled with constants.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double tol = 0.01 * ZenviNia.SolviFen.SolviFen.mScaleToCAD;
            System.Drawing.Color cCol = System.Drawing.Color.Empty;
            Grasshopper.Kernel.Types.GH_Colour gH_Color = new Grasshopper.Kernel.Types.GH_Colour();
            ZenviNia.Structure.Props.StructPropSec.Section_Analysis sectionMod = null;
            GH_PropSecMod gH_PropSecMod = null;

            int low = 1;
            int i = (int)ZenviNia.Structure.Props.StructPropSec.TYPE.STEEL;

            DA.GetData(0, ref low);
            if (DA.GetData(1, ref gH_Color))
                cCol = gH_Color.Value;
            if (DA.GetData(2, ref gH_PropSecMod))
                sectionMod = gH_PropSecMod.Value;
            bool bPrincipal = true;
            DA.GetData(3, ref bPrincipal);
            ZenviNia.Structure.Props.StructPropSec.TYPE type = ZenviNia.Structure.Props.StructPropSec.TYPE.STEEL;
            if (DA.GetData(4, ref i))
            {
                try { type = (ZenviNia.Structure.Props.StructPropSec.TYPE)i; } catch (Exception) { }
            }
            double cost = 0;
            DA.GetData(5, ref cost);
            DA.GetData(6, ref tol);
            // ELASTIC and false stand in the plate type and CalculateJ positions of the
            // nine-argument constructor.
            ZenviNia.Structure.Props.StructPropSec.Parameters gh = new ZenviNia.Structure.Props.StructPropSec.Parameters(low, type, sectionMod, bPrincipal, cost, tol, gH_Color.Value, ZenviNia.Structure.Props.StructPropSec.PlateType.ELASTIC, false);
            GH_StructPropSecParams param = new GH_StructPropSecParams(gh);
            DA.SetData(0, param);
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{FD6F0209-58B0-46E9-8367-67D9496DDA72}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return ZenviNia.Properties.Resources.props; }
        }
    }

    /// <summary>
    /// Oldest hidden variant. It takes the section type through a dedicated ggParamPropSecType
    /// input rather than an integer, has six inputs, and always passes false for principal.
    /// </summary>
    public class ggSectionPropertyParametersSS_OBSOLETE : valroLixCompStructureAttributes
    {
        public ggSectionPropertyParametersSS_OBSOLETE() : base(valroLix.mPref + "SectionPropertyParameters", "ggSPP", "Structural Section Property Parameters") { }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("SectionParams", "P", "Section Property Parameters", GH_ParamAccess.item);
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddIntegerParameter("Low Prop ID", "I", "Generated property id lowest number", GH_ParamAccess.item, 1);
            pManager.AddColourParameter("Color", "C", "Color", GH_ParamAccess.item, System.Drawing.Color.Empty);
            // Each Optional flag is set right after its parameter is added, so indexes 1, 2 and 5
            // refer to colour, modifier and tolerance.
            pManager[1].Optional = true;
            pManager.AddGenericParameter("Property Section Modifier", "M", "Optional Property Section Modifiers", GH_ParamAccess.item);
            pManager[2].Optional = true;
            // The type parameter carries persistent data of a new GH_PropSecType, so an
            // unconnected input still yields a type value.
            ggParamPropSecType param = new ggParamPropSecType();
            param.SetPersistentData(new GH_PropSecType());
            pManager.AddParameter(param, "Property Section Type", "T", "Property Section Type", GH_ParamAccess.item);
            pManager.AddNumberParameter("Cost", "C", "Cost per unit mass", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Tolerance for geometry detection", "T", "Tolerance for converting Geometry to user profile", GH_ParamAccess.item,0.01 * ZenviNia.SolviFen.SolviFen.mScaleToCAD );
            pManager[5].Optional = true;
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double tol = 0.01 * ZenviNia.SolviFen.SolviFen.mScaleToCAD;
            System.Drawing.Color cCol = System.Drawing.Color.Empty;
            Grasshopper.Kernel.Types.GH_Colour gH_Color = new   Grasshopper.Kernel.Types.GH_Colour ();
            ZenviNia.Structure.Props.StructPropSec.Section_Analysis sectionMod = null;
            GH_PropSecMod gH_PropSecMod = null;

            int low = 1;

            DA.GetData(0, ref low);
            if (DA.GetData(1, ref gH_Color))
                cCol = gH_Color.Value;
            if (DA.GetData(2, ref gH_PropSecMod))
                sectionMod = gH_PropSecMod.Value;
            // gh_type starts as a fresh GH_PropSecType, so gh_type.Value is defined even if
            // GetData on input 3 returns nothing.
            GH_PropSecType gh_type = new GH_PropSecType();
            DA.GetData(3, ref gh_type);
            
            double cost = 0;
            DA.GetData(4, ref cost);
            DA.GetData(5, ref tol);
            // The type comes from the wrapper, principal is fixed false, and the plate settings
            // are fixed to ELASTIC and false.
            ZenviNia.Structure.Props.StructPropSec.Parameters gh = new ZenviNia.Structure.Props.StructPropSec.Parameters(low, gh_type.Value, sectionMod, false, cost, tol, gH_Color.Value, ZenviNia.Structure.Props.StructPropSec.PlateType.ELASTIC, false);
            GH_StructPropSecParams param = new GH_StructPropSecParams(gh);
            DA.SetData(0, param);
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{ABA81ECF-5299-4d90-B89C-D07AF6853289}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return ZenviNia.Properties.Resources.props; }
        }
    }

    /// <summary>
    /// Builds a Section_Analysis modifier from flag and number pairs plus mass, stress option and
    /// axis settings, and outputs it as GH_PropSecMod for the parameter components.
    /// </summary>
    public class fenbeViaPropSecMod : valroLixCompStructureAttributes
    {
        public fenbeViaPropSecMod() : base(valroLix.mPref + valroLix.mLabelBeam + "PropModifier", "ggSPM", "Create " + valroLix.mLabelBeam + " Section Property Modifier") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.obscure; } }
        /// <summary>
        /// Eighteen inputs: seven pairs at 0 to 13, each a flag followed by its number (area, Iyy,
        /// Izz, J, Ky, Kz, volume), then 14 mass, 15 stress option, 16 principal axis, 17 centroid.
        /// The flags default to false and the numbers to 1.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Area Mod is Value", "A", "Value nominated for Area if true, else multiplier provided", GH_ParamAccess.item,false);
            pManager.AddNumberParameter("Area Mod", "A", "Area Value (m2) or Multiplier", GH_ParamAccess.item,1);
            pManager.AddBooleanParameter("Iyy Mod is Value", "Iyy", "Value nominated for Iyy if true, else multiplier provided", GH_ParamAccess.item, false);
            pManager.AddNumberParameter("Iyy Mod", "Iyy", "Iyy Value (m4) or Multiplier", GH_ParamAccess.item, 1);
            pManager.AddBooleanParameter("Izz Mod is Value", "Izz", "Value nominated for Izz if true, else multiplier provided", GH_ParamAccess.item, false);
            pManager.AddNumberParameter("Izz Mod", "Izz", "Izz Value (m4) or Multiplier", GH_ParamAccess.item, 1);
            pManager.AddBooleanParameter("J Mod is Value", "J", "Value nominated for Torsion if true, else multiplier provided", GH_ParamAccess.item, false);
            pManager.AddNumberParameter("J Mod", "J", "Torsion Value (m4) or Multiplier", GH_ParamAccess.item, 1);
            
            pManager.AddBooleanParameter("Ky Mod is Value", "Ky", "Value nominated for Shear Area Ky if true, else multiplier provided", GH_ParamAccess.item, false);
            pManager.AddNumberParameter("Ky Mod", "Ky", "Shear Area (m2) Ky Value or Multiplier", GH_ParamAccess.item, 1);
            pManager.AddBooleanParameter("Kz Mod is Value", "Kz", "Value nominated for Shear Area Kz if true, else multiplier provided", GH_ParamAccess.item, false);
            pManager.AddNumberParameter("Kz Mod", "Kz", "Shear Area (m2) Kz Value or Multiplier", GH_ParamAccess.item, 1);
            pManager.AddBooleanParameter("Vol Mod is Value", "V", "Value nominated for Volume if true, else multiplier provided", GH_ParamAccess.item, false);
            pManager.AddNumberParameter("Vol Mod", "V", "Volume (m3/m) Kz Value or Multiplier", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Additional Mass", "M", "Additional non-structural mass/length [kg/m]", GH_ParamAccess.item, 0);
            pManager.AddIntegerParameter("Stress Modified", "S", "Stress Modified: " + valroLixBasic.summarizeEnum(Enum.GetNames(typeof(ZenviNia.Structure.Props.StructPropSec.Section_Analysis.STRESSOPT))), GH_ParamAccess.item, (int)ZenviNia.Structure.Props.StructPropSec.Section_Analysis.STRESSOPT.BOUNDING);
            // Param(15) is the stress option input added on the previous line, so this call must
            // stay directly after it.
            valroLixBasic.setIntParameterWithEnum(pManager.Param(15) as Grasshopper.Kernel.Parameters.Param_Integer, Enum.GetNames(typeof(ZenviNia.Structure.Props.StructPropSec.Section_Analysis.STRESSOPT)));

            pManager.AddBooleanParameter("Use Principle Axis", "A", "Stiffness in principal axes if true uses principle axis UV", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Use Centroid", "C", "Use centroid as reference point in analysis, else uses reference point as specified in section", GH_ParamAccess.item, false);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Property Section Modifier", "M", "Property Section Modifier", GH_ParamAccess.item);
        }
        /// <summary>
        /// Reads every input by index and passes them, in the same order, to the Section_Analysis
        /// constructor.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double Am = 1;
            // These defaults match the registered input defaults, so a failed read leaves the same
            // values the inputs would supply.
            double Iyym = 1, Izzm = 1, Jm = 1, Kym = 1, Kzm = 1, Vm = 1, Mass = 0;
            bool bAm = false, bIyym = false, bIzzm = false, bJm = false, bKym = false, bKzm = false, bVm = false;

            DA.GetData(0, ref bAm);
            DA.GetData(1, ref Am);
            DA.GetData(2, ref bIyym);
            DA.GetData(3, ref Iyym);
            DA.GetData(4, ref bIzzm);
            DA.GetData(5, ref Izzm);
            DA.GetData(6, ref bJm);
            DA.GetData(7, ref Jm);
            DA.GetData(8, ref bKym);
            DA.GetData(9, ref Kym);
            DA.GetData(10, ref bKzm);
            DA.GetData(11, ref Kzm);
            DA.GetData(12, ref bVm);
            DA.GetData(13, ref Vm);
            DA.GetData(14, ref Mass);
            ZenviNia.Structure.Props.StructPropSec.Section_Analysis.STRESSOPT stressopt = ZenviNia.Structure.Props.StructPropSec.Section_Analysis.STRESSOPT.BOUNDING;
            // i is seeded with BOUNDING so it holds a valid value before the read. The cast runs
            // only when input 15 returns data.
            int i = (int)stressopt;
            if (DA.GetData(15, ref i))
            {
                try { stressopt = (ZenviNia.Structure.Props.StructPropSec.Section_Analysis.STRESSOPT)i; }
                catch (Exception) { }
            }
            bool bUseP = false, bUseC = false;
            DA.GetData(16, ref bUseP);
            DA.GetData(17, ref bUseC);
            // Argument order pairs each flag with its number, then mass, principal axis, centroid
            // and stress option. Reordering the inputs requires the same change here.
            ZenviNia.Structure.Props.StructPropSec.Section_Analysis mod = new ZenviNia.Structure.Props.StructPropSec.Section_Analysis(bAm, Am, bIyym, Iyym, bIzzm, Izzm, bJm, Jm, bKym, Kym, bKzm, Kzm, bVm, Vm, Mass, bUseP, bUseC, stressopt);
            DA.SetData(0, new GH_PropSecMod(mod));
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{7CEC2235-B95C-4A8A-8748-70C99E0F86DA}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return ZenviNia.Properties.Resources.props; }
        }
    }
}
