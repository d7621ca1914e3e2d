/*
 * Defines the Grasshopper types for structural units, plus a hidden document object that carries
 * bake options. The unit parameter classes fix a ComponentGuid over ggEnumParam, and the GH_*
 * wrappers give GH_SSIEnum a default unit. valroLixSettingsDocObject holds a BakeOptions instance
 * and saves it in a "SettingsData" chunk. It is drawn through attributes that have no size, no
 * grips and no pick regions. A static mOpeningSettings instance stands in for the settings while
 * no document is available. FinishOpeningDoc then moves that instance into the document and clears
 * it.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Drawing;
using System.Windows.Forms;
using ZenviNia.Structure;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;

namespace ZenviNia.GH
{
    /// <summary>
    /// Grasshopper uses ComponentGuid to recreate this type when a saved file is read. Changing the
    /// value stops existing files from loading this parameter.
    /// </summary>
    public class ParameterAreaUnit : ggEnumParam<Units.Area>
    {
        public ParameterAreaUnit() : base() { }
        public override Guid ComponentGuid
        {
            get
            {
                return new System.Guid("{10e1ad6b-8f93-4ac0-aecf-77b065e66a2e}");
            }
        }
    }

    /// <summary>
    /// Makes the settings object invisible and inert on the canvas: it has no grips, no balloon and
    /// no pick, tooltip or menu region, and Render draws nothing.
    /// </summary>
    public sealed class valroLixSettingsAttributes : GH_Attributes<valroLixSettingsDocObject>
    {
        public valroLixSettingsAttributes(valroLixSettingsDocObject owner) : base(owner) { }
        public override bool AllowMessageBalloon { get { return false; } }
        public override bool HasInputGrip { get { return false; } }
        public override bool HasOutputGrip { get { return false; } }
        /// <summary>
        /// Selected always reads false and its setter ignores the value, so the object can never be
        /// selected.
        /// </summary>
        public override bool Selected { get { return false; } set { } }
        /// <summary>
        /// The pivot is fixed at (-50, -50) and both setters discard input, so Bounds is always an
        /// empty rectangle at that point.
        /// </summary>
        public override PointF Pivot { get { return new PointF(-50, -50); } set { } }
        public override RectangleF Bounds
        {
            get
            {
                return new RectangleF(Pivot, SizeF.Empty);
            }

            set { }
        }
        public override bool IsPickRegion(PointF point) { return false; }
        public override bool IsPickRegion(RectangleF box, GH_PickBox method) { return false; }
        public override bool IsTooltipRegion(PointF point) { return false; }
        public override bool IsMenuRegion(PointF point) { return false; }
        protected override void Render(GH_Canvas canvas, Graphics graphics, GH_CanvasChannel channel) { }
    }

    
    public sealed class valroLixSettingsDocObject : GH_DocumentObject
    {
        /// <summary>
        /// Shared across all documents; FindSettings fills it when called with no document, and
        /// FinishOpeningDoc clears it.
        /// </summary>
        internal static valroLixSettingsDocObject mOpeningSettings = null;
        /// <summary>
        /// Write and Read save and restore only the Version, PlaceInClipboard and NewFile fields of
        /// these options.
        /// </summary>
        public ZenviNia.Structure.StructureAnalysisModel.BakeOptions BakeOptions = new ZenviNia.Structure.StructureAnalysisModel.BakeOptions();

        /// <summary>
        /// Name, nickname and description are all "ggGrasshopperSettings"; category and subcategory
        /// are empty.
        /// </summary>
        public valroLixSettingsDocObject() : base("ggGrasshopperSettings", "ggGrasshopperSettings", "ggGrasshopperSettings", string.Empty, string.Empty) { }
        public override void CreateAttributes()
        {
            m_attributes = new valroLixSettingsAttributes(this);
        }
        public override Guid ComponentGuid
        {
            get
            {
                return new System.Guid("{053E10A1-80C1-4DD4-A6F7-260AEC5F2B59}");
            }
        }
        /// <summary>
        /// Hidden exposure keeps the object off the component toolbar, so it only appears through
        /// EnsureSettings or a loaded file.
        /// </summary>
        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.hidden;
            }
        }
        public override bool Obsolete
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// The cached opening instance takes priority over any document. A null document creates
        /// and caches a new instance, so later calls return that same object. Otherwise the first
        /// settings object found in the document is returned, or null if the document has none.
        /// </summary>
        public static valroLixSettingsDocObject FindSettings(GH_Document doc)
        {
            if (mOpeningSettings != null)
                return mOpeningSettings;
            if (doc == null)
            {
                mOpeningSettings = new valroLixSettingsDocObject();
                return mOpeningSettings;
            }
            foreach (IGH_DocumentObject doco in doc.Objects)
            {
                if (doco is valroLixSettingsDocObject settingDocObj)
                    return settingDocObj;
            }
            return null;
        }
        /// <summary>
        /// If OnPingDocument gives null, this resolves to the cached opening instance rather than
        /// failing.
        /// </summary>
        public static valroLixSettingsDocObject EnsureSettings(GH_DocumentObject docObject)
        {
            return EnsureSettings(docObject.OnPingDocument());
        }
        /// <summary>
        /// A null doc never reaches AddObject, because FindSettings always returns an instance in
        /// that case.
        /// </summary>
        public static valroLixSettingsDocObject EnsureSettings(GH_Document doc)
        {
            valroLixSettingsDocObject settings = FindSettings(doc);
            if (settings == null)
            {
                settings = new valroLixSettingsDocObject();
                doc.AddObject(settings, false, int.MaxValue);
            }
            return settings;
        }
        public static void RemoveSettings(GH_Document doc)
        {
            // Copying to an array first lets objects be removed without changing the collection
            // being iterated; every settings object found is removed.
            IGH_DocumentObject[] allObjects = doc.Objects.ToArray();
            foreach (IGH_DocumentObject doco in allObjects)
            {
                if (doco is valroLixSettingsDocObject)
                    doc.RemoveObject(doco, false);
            }
        }
        /// <summary>
        /// The cached instance is added only when the document has no settings object of its own.
        /// The cache is cleared even when doc is null, so the next lookup searches a real document.
        /// </summary>
        public static void FinishOpeningDoc(GH_Document doc)
        {
            if (mOpeningSettings != null)
            {
                if (doc != null && !doc.Objects.Any(o => o is valroLixSettingsDocObject))
                    doc.AddObject(mOpeningSettings, false, int.MaxValue);
                mOpeningSettings = null;
            }
        }
        /// <summary>
        /// The version is stored by its enum name through ToString, which Read parses back with
        /// Enum.TryParse.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            GH_IO.Serialization.GH_IWriter settingsData = writer.CreateChunk("SettingsData");
            settingsData.SetString("Version", BakeOptions.Version.ToString());
            settingsData.SetBoolean("PlaceInClipboard", BakeOptions.PlaceInClipboard);
            settingsData.SetBoolean("NewFile", BakeOptions.NewFile);
            return base.Write(writer);
        }
        /// <summary>
        /// A missing chunk or key leaves the matching current option untouched; the base data is
        /// read in every case.
        /// </summary>
        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            GH_IO.Serialization.GH_IReader settingsData = reader.FindChunk("SettingsData");
            if (settingsData != null)
            {
                string str = "";
                bool b = false;
                if(settingsData.TryGetString("Version",ref str))
                {
                    ZenviNia.Structure.GSAVersion version = ZenviNia.Structure.GSAVersion.v6;
                    // A name that does not parse leaves the current version unchanged; the v6
                    // starting value is only a placeholder for the out parameter.
                    if(Enum.TryParse(str, out version))
                        BakeOptions.Version = version;
                }
                // b is shared by both lookups; each option is assigned only when its own
                // TryGetBoolean succeeds.
                if(settingsData.TryGetBoolean("PlaceInClipboard",ref b))
                    BakeOptions.PlaceInClipboard = b;
                if (settingsData.TryGetBoolean("NewFile", ref b))
                    BakeOptions.NewFile = b;
            }
            return base.Read(reader);
        }
    }

    /// <summary>
    /// Same pattern as ParameterAreaUnit: only a fixed type id over the Units.Force enum.
    /// </summary>
    public class ParameterForceUnit : ggEnumParam<Units.Force>
    {
        public ParameterForceUnit() : base() { }
        public override Guid ComponentGuid
        {
            get
            {
                return new System.Guid("{0AE11A2F-2175-4519-8E31-8AADF10FCEB0}");
            }
        }
    }
    public class ParameterMomentUnit : ggEnumParam<Units.Moment>
    {
        public ParameterMomentUnit(): base() { }
        public override Guid ComponentGuid
        {
            get
            {
                return new System.Guid("{3a12a9a3-7abc-43c4-a8aa-3f6dfd0f05c3}");
            }
        }
    }
    public class ParameterForcePerLength : ggEnumParam<Units.ForcePerLength>
    {
        public ParameterForcePerLength() : base () { }

        public override Guid ComponentGuid
        {
            get
            {
                return new Guid("{dfa3e96a-d990-461d-a715-975dcde27a41}");
            }
        }
    }
    public class ParameterStress : ggEnumParam<Units.Stress>
    {
        public ParameterStress() : base () { }

        public override Guid ComponentGuid
        {
            get
            {
                return new Guid("{6F6EA387-6E7A-457f-A52D-0AD7BE909F64}");
            }
        }
    }
    /// <summary>
    /// Uses the Units.Stress enum, like ParameterStress; only its GUID differs.
    /// </summary>
    public class ParameterPressure: ggEnumParam<Units.Stress>
    {
        public ParameterPressure() : base () { }
        public override Guid ComponentGuid
        {
            get
            {
                return new Guid("{b94760a0-a974-469c-9948-b8eb3b5614f1}");
            }
        }
    }
    public class ParameterMass : ggEnumParam<Units.Mass>
    {
        public ParameterMass() : base () { }

        public override Guid ComponentGuid
        {
            get
            {
                return new Guid("{26a97f08-b687-48ef-b3a6-60cc778d9d35}");
            }
        }
    }
    /// <summary>
    /// The parameterless constructor supplies a default unit, kN_m here, so an instance created
    /// without an argument still holds a value.
    /// </summary>
    public class GH_ForcePerLength : GH_SSIEnum<Units.ForcePerLength>
    {
        public GH_ForcePerLength() : base(Units.ForcePerLength.kN_m) { }
        public GH_ForcePerLength(Units.ForcePerLength x) : base(x) { }
    }
    public class GH_Stress : GH_SSIEnum<Units.Stress>
    {
        public GH_Stress() : base(Units.Stress.MPa) { }
        public GH_Stress(Units.Stress x) : base(x) { }
    }
    /// <summary>
    /// Uses the same Units.Stress enum and MPa default as GH_Stress.
    /// </summary>
    public class GH_Pressure : GH_SSIEnum<Units.Stress>
    {
        public GH_Pressure() : base(Units.Stress.MPa) { }
        public GH_Pressure(Units.Stress x) : base(x) { }
    }
    public class GH_ForceUnit : GH_SSIEnum<Units.Force>
    {
        public GH_ForceUnit() : base(Units.Force.kN) { }
        public GH_ForceUnit(Units.Force x) : base(x) { }
    }
    public class GH_MomentUnit : GH_SSIEnum<Units.Moment>
    {
        public GH_MomentUnit() : base(Units.Moment.kN_m) { }
        public GH_MomentUnit(Units.Moment x) : base(x) { }
    }
    /// <summary>
    /// Defaults to kg when created without an argument.
    /// </summary>
    public class GH_MassUnit : GH_SSIEnum<Units.Mass>
    {
        public GH_MassUnit() : base(Units.Mass.kg) { }
        public GH_MassUnit(Units.Mass x) : base(x) { }
    }

}
