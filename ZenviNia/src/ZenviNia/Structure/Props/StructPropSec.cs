/*
 * Describes a structural cross-section and converts it between text records, Rhino geometry and
 * IFC material profiles. Records enter through Parse, ParseFields and initFromFields, which fill
 * DefinitionText, option flags and, for explicit sections, a StructBaseProperties object held in
 * SectionProperties. initSection parses DefinitionText into SectionProperties on demand and reads
 * member-end flags from tokens in the object name into TextFlags. The geometry getters (curves,
 * meshes, breps, sweeps and block definitions) call initSection(true) first whenever
 * SectionGenerated is false, so a reset of that flag forces the next call to rebuild.
 * SetFromProperties, SetPropertiesFromSource and SetFromGeometry build SectionProperties from
 * another section or from Rhino geometry, and ToString writes the section back in a
 * version-dependent layout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Drawing;
using ZenviNia.Ifc;
using Rhino;
using Rhino.UI;
using Rhino.Geometry;
using Rhino.DocObjects;
using Rhino.Collections;
using ZenviNia.Structure.GSA;
using ZenviNia.Structure.Elements;
using ZenviNia.Geometry;
using static ZenviNia.Structure.StructureAnalysisModel;
using ZenviNia.Structure.Analysis;
using static ZenviNia.ggBasic;

namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// Serialisation stores the whole section as one text record under
    /// StructureAnalysisModel.UserStringKey, and the deserialising constructor sends that text back
    /// through initFromFields. The record layout written by ToString is therefore also the
    /// persistence format.
    /// </summary>
    [Serializable]
    public class StructPropSec : StructProp
    {
        /// <summary>
        /// Bundle of creation options read by the internal four-argument StructPropSec constructor.
        /// That constructor copies colour, section type, analysis, cost, principal flag, torsion
        /// flag, plate form and offset from it, and does not read LocalId or Tolerance.
        /// </summary>
        public class Parameters
        {
            internal int LocalId = 1;
            internal TYPE SectionType = TYPE.NA;
            internal Section_Analysis Analysis = null;
            internal double Cost;
            internal double Tolerance;
            internal bool Principal = false;
            internal PlateType PlateForm = PlateType.NO_PLATE;
            internal bool CalculateTorsion = false;
            /// <summary>
            /// The four-argument constructor copies this value onto SectionOffset, and the v3+
            /// writer emits SectionOffset after the cost field.
            /// </summary>
            public ZenviNia.Structure.GSA.GSASECTIONPROPOFFSET mSectionOffset;
            internal Color Colour = Color.Empty;

            /// <summary>
            /// Each argument is stored in the matching field. mSectionOffset is not set by this
            /// constructor, so it must be assigned separately when it matters.
            /// </summary>
            public Parameters(int loid, TYPE type, Section_Analysis mod, bool principal, double cost,
                    double tol, Color col, PlateType plateType, bool calculateJ)
            {
                LocalId = loid;
                Cost = cost;
                SectionType = type;
                Principal = principal;
                PlateForm = plateType;
                CalculateTorsion = calculateJ;
                Analysis = mod;
                Tolerance = tol;
                Colour = col;
            }
            /// <summary>
            /// The fields keep their initialisers: LocalId 1, SectionType NA, Analysis null,
            /// Principal false, PlateForm NO_PLATE, CalculateTorsion false and an empty colour.
            /// </summary>
            public Parameters()
            { }
        }
        /// <summary>
        /// The pre-v3 writer emits PlateForm with ToString, so these member names appear in the
        /// output text and renaming one changes the files produced.
        /// </summary>
        public enum PlateType
        {
            NO_PLATE,
            FLAME_CUT,
            AS_ROLLED,
            ELASTIC
        }
        /// <summary>
        /// Legacy records read this with Enum.Parse and the pre-v3 writer emits it with ToString.
        /// The member names are therefore the text tokens, and a token that matches no name makes
        /// Enum.Parse throw.
        /// </summary>
        public enum TYPE
        {
            NA,
            WELDED,
            ROLLED,
            FORMED,
            STEEL,
            GENERIC
        }
        /// <summary>
        /// Holds analysis modifiers for a section. Each value (Area, Iyy, Izz, J, Shear1, Shear2,
        /// Vol) has a companion bool flag, and the writers emit one of two tokens for the flag
        /// followed by the value. All values start at 1 and all flags start false.
        /// </summary>
        public class Section_Analysis : StructObj
        {
            internal bool NotPrincipal = true;
            internal double Area = 1;
            internal bool AreaTo = false;
            internal double Iyy = 1;
            internal bool IyyTo = false;
            internal double Izz = 1;
            internal bool IzzTo = false;
            internal double J = 1;
            internal bool JTo = false;
            internal double Shear1 = 1;
            internal bool Shear1To = false;
            internal double Shear2 = 1;
            internal bool Shear2To = false;
            internal double AddMass = 1;
            internal double Vol = 1;
            internal double Factor = 1;
            internal bool VolTo = false;
            internal bool MassMod = false;
            internal bool Centroid = false;
            internal STRESSOPT StressOption = STRESSOPT.NONE;
            /// <summary>
            /// The writers emit these names with ToString, and initFromFields reads them back with
            /// Enum.Parse, so the names form part of the text format.
            /// </summary>
            public enum STRESSOPT
            {
                NONE,
                UNMOD,
                MOD,
                BOUNDING
            }
            /// <summary>
            /// initFromFields uses this constructor and then assigns each modifier field in record
            /// order.
            /// </summary>
            public Section_Analysis()
            { }
            /// <summary>
            /// The copy takes the flags, values and stress option that the pre-v3 writer uses. Vol,
            /// VolTo, AddMass, Centroid, NotPrincipal and Factor stay at their defaults, so a
            /// copied analysis written at v3+ loses them.
            /// </summary>
            public Section_Analysis(Section_Analysis psm)
            {
                AreaTo = psm.AreaTo;
                IyyTo = psm.IyyTo;
                IzzTo = psm.IzzTo;
                JTo = psm.JTo;
                Shear1To = psm.Shear1To;
                Shear2To = psm.Shear2To;
                MassMod = psm.MassMod;
                StressOption = psm.StressOption;
                Area = psm.Area;
                Iyy = psm.Iyy;
                Izz = psm.Izz;
                J = psm.J;
                Shear1 = psm.Shear1;
                Shear2 = psm.Shear2;
            }
            /// <summary>
            /// Fields with no parameter here keep their initialisers: Vol and AddMass stay 1,
            /// VolTo, Centroid and Factor keep their defaults, and NotPrincipal stays true.
            /// </summary>
            public Section_Analysis(bool areaTo, double area, bool IyyTo, double Iyy, bool IzzTo, double Izz, bool JTo, double J, bool shear1To, double shear1,
                bool shear2To, double shear2, bool massMod, STRESSOPT stressMod)
            {
                AreaTo = areaTo;
                Area = area;
                this.IyyTo = IyyTo; this.Iyy = Iyy;
                this.IzzTo = IzzTo; this.Izz = Izz;
                this.JTo = JTo; this.J = J;
                Shear1To = shear1To; Shear1 = shear1;
                Shear2To = shear2To; Shear2 = shear2;
                MassMod = massMod;
                StressOption = stressMod;
            }
            /// <summary>
            /// This overload has no mass flag and passes false to the chained constructor, so
            /// MassMod is false on every object built through it.
            /// </summary>
            public Section_Analysis(bool areaTo, double area, bool IyyTo, double Iyy, bool IzzTo, double Izz, bool JTo, double J, bool shear1To, double shear1,
                bool shear2To, double shear2, bool volTo, double vol, double addMass,
                       bool principle, bool centroid, STRESSOPT stressMod)
                        : this(areaTo, area, IyyTo, Iyy, IzzTo, Izz, JTo, J, shear1To, shear1, shear2To, shear2, false, stressMod)
            {
                VolTo = volTo;
                Vol = vol;
                AddMass = addMass; Centroid = centroid;
                // NotPrincipal stores the inverse of the principle argument. The v3+ writer picks
                // its token from NotPrincipal, so flipping this changes what gets written.
                NotPrincipal = !principle;
            }
            /// <summary>
            /// Pre-v3 layout: six flag and value pairs in the order Area, Iyy, Izz, J, Shear1 and
            /// Shear2, then a mass token and the StressOption name, all joined by one separator.
            /// Numbers are formatted with the shared ni format, so the decimal character follows
            /// whatever ni holds at call time.
            /// </summary>
            public override string ToString(GSAVersion version)
            {
                // Versions below 3 use the short flat layout. Versions 3 and above return empty
                // here and must use the overload that takes the owning section.
                if ((int)version < 3)
                    return (AreaTo ? EncodedStringTable.GetString(29178) : EncodedStringTable.GetString(29159)) + EncodedStringTable.GetString(29172) + Area.ToString(ni) + EncodedStringTable.GetString(29172) + (IyyTo ? EncodedStringTable.GetString(29178) : EncodedStringTable.GetString(29159)) + EncodedStringTable.GetString(29172) + Iyy.ToString(ni) + EncodedStringTable.GetString(29172) +
                    (IzzTo ? EncodedStringTable.GetString(29178) : EncodedStringTable.GetString(29159)) + EncodedStringTable.GetString(29172) + Izz.ToString(ni) + EncodedStringTable.GetString(29172) + (JTo ? EncodedStringTable.GetString(29178) : EncodedStringTable.GetString(29159)) + EncodedStringTable.GetString(29172) + J.ToString(ni) + EncodedStringTable.GetString(29172) +
                    (Shear1To ? EncodedStringTable.GetString(29178) : EncodedStringTable.GetString(29159)) + EncodedStringTable.GetString(29172) + Shear1.ToString(ni) + EncodedStringTable.GetString(29172) + (Shear2To ? EncodedStringTable.GetString(29178) : EncodedStringTable.GetString(29159)) + EncodedStringTable.GetString(29172) + Shear2.ToString(ni) + EncodedStringTable.GetString(29172) +
                    (MassMod ? EncodedStringTable.GetString(29185) : EncodedStringTable.GetString(29196)) + EncodedStringTable.GetString(29172) + StressOption.ToString();
                return "";
            }
            /// <summary>
            /// Builds the v3+ analysis record for the owning section. The extraText read here
            /// belongs to this analysis object, which inherits it from StructObj, and not to the
            /// section. The id and name come from the structPropSec argument.
            /// </summary>
            public string ToString(GSAVersion version, StructPropSec structPropSec)
            {
                // The section-aware layout exists only from version 3. Versions up to 2 return
                // empty, mirroring the other overload.
                if ((int)version <= 2)
                    return "";
                string elem_text = EncodedStringTable.GetString(29231);
                // The braced option block is added when this analysis has its own extra text or
                // when the owning section's model asks for hidden output. In the second case a
                // hidden-output token is forced into the text first.
                if (!String.IsNullOrEmpty(extraText) || structPropSec.analysisModel.IncludeHidden)
                {
                    // This rewrites extraText in place, so the hidden token stays in this object's
                    // text after the call and is written again on later calls.
                    if (structPropSec.analysisModel.IncludeHidden)
                        extraText = TextParsing.ReplaceMatchingToken(extraText, EncodedStringTable.GetString(29244), EncodedStringTable.GetString(29869));
                    elem_text += EncodedStringTable.GetString(29886) + extraText;
                }
                // Field order after the options: section id, section name, centroid token, stress
                // option, then Area with a principal token, the Iyy, Izz, J, Shear1, Shear2 and
                // Vol flag and value pairs, and finally AddMass without a flag.
                elem_text += EncodedStringTable.GetString(31083) + structPropSec.objectId.ToString() + EncodedStringTable.GetString(31293) + structPropSec.Name + EncodedStringTable.GetString(31299) + (Centroid ? EncodedStringTable.GetString(25659) : EncodedStringTable.GetString(25398)) + EncodedStringTable.GetString(31083) +
                        StressOption.ToString() + EncodedStringTable.GetString(31083) + (AreaTo ? EncodedStringTable.GetString(25664) : EncodedStringTable.GetString(25679)) + EncodedStringTable.GetString(31083) + Area.ToString(ni) + (NotPrincipal ? EncodedStringTable.GetString(26642) : EncodedStringTable.GetString(26655)) + (IyyTo ? EncodedStringTable.GetString(25664) : EncodedStringTable.GetString(25679)) + EncodedStringTable.GetString(31083)
                        + Iyy.ToString(ni) + EncodedStringTable.GetString(31083) + (IzzTo ? EncodedStringTable.GetString(25664) : EncodedStringTable.GetString(25679))
                        + EncodedStringTable.GetString(31083) + Izz.ToString(ni) + EncodedStringTable.GetString(31083) + (JTo ? EncodedStringTable.GetString(25664) : EncodedStringTable.GetString(25679))
                        + EncodedStringTable.GetString(31083) + J.ToString(ni) + EncodedStringTable.GetString(31083) + (Shear1To ? EncodedStringTable.GetString(25664) : EncodedStringTable.GetString(25679))
                        + EncodedStringTable.GetString(31083) + Shear1.ToString(ni) + EncodedStringTable.GetString(31083) + (Shear2To ? EncodedStringTable.GetString(25664) : EncodedStringTable.GetString(25679)) + EncodedStringTable.GetString(31083) + Shear2.ToString(ni) + EncodedStringTable.GetString(31083) + (VolTo ? EncodedStringTable.GetString(25664) : EncodedStringTable.GetString(25679))
                     + EncodedStringTable.GetString(31083) + Vol.ToString(ni) + EncodedStringTable.GetString(31083) + AddMass.ToString(ni);
                return elem_text;
            }
        }

        /// <summary>
        /// Copies the section settings. AnalysisOptions gets a new object through the
        /// Section_Analysis copy constructor, while SectionProperties is assigned by reference, so
        /// both sections share one properties object and a change made through one shows in the
        /// other. SectionGenerated, TextFlags, the depth caches and the cached block definition are
        /// not copied, and Fillets is set to true whatever the source holds.
        /// </summary>
        public StructPropSec(StructPropSec sps) : base(sps)
        {
            mPrincipal = sps.mPrincipal;
            SectionType = sps.SectionType;
            Cost = sps.Cost;
            if (sps.AnalysisOptions != null)
                AnalysisOptions = new Section_Analysis(sps.AnalysisOptions);
            HasAnalysis = sps.HasAnalysis;
            HasCap = sps.HasCap;
            mIsExplicit = sps.mIsExplicit;
            mCardinalPoint = sps.mCardinalPoint;
            DefinitionParseable = sps.DefinitionParseable;
            DefinitionText = sps.DefinitionText;
            PlateForm = sps.PlateForm;
            CalculateTorsion = sps.CalculateTorsion;
            Mesh = sps.Mesh;
            SectionProperties = sps.SectionProperties;
            SectionOffset = sps.SectionOffset;
            Fillets = true;
        }
        /// <summary>
        /// Builds a new list on each call that holds every IfcCardinalPointReference value in the
        /// order Enum.GetValues returns them. BindingList can act as a data source for list
        /// controls.
        /// </summary>
        public static BindingList<IfcCardinalPointReference> findBindingList()
        {
            BindingList<IfcCardinalPointReference> icpr = new BindingList<IfcCardinalPointReference>();
            foreach (IfcCardinalPointReference s in Enum.GetValues(typeof(IfcCardinalPointReference)))
                icpr.Add(s);
            return icpr;
        }

        /// <summary>
        /// Stays null until initSection parses DefinitionText or a setter assigns it. Most geometry
        /// and export methods return null or skip work while it is null.
        /// </summary>
        internal StructBaseProperties SectionProperties = null;
        internal double Cost = 0;
        /// <summary>
        /// Pre-v3 records write this by name and the legacy read path parses it back with
        /// Enum.Parse.
        /// </summary>
        protected ACCEPT mPrincipal = ACCEPT.NO;
        internal Section_Analysis AnalysisOptions = null;
        /// <summary>
        /// The pre-v3 writer emits AnalysisOptions only when this is true and reads AnalysisOptions
        /// without a null check. The constructors and the parser therefore set the two together.
        /// </summary>
        internal bool HasAnalysis = false;
        /// <summary>
        /// Starts true. A token in the object name (initSection) or a braced option in a record
        /// (initFromFields) clears it. The value is passed to the mesh, brep and extrusion
        /// builders, and ToString writes an option for it when it is false.
        /// </summary>
        internal bool HasCap = true;
        /// <summary>
        /// When true, initSection returns before parsing, and both writers output the numeric
        /// property list instead of the definition text.
        /// </summary>
        public bool mIsExplicit { get { return mExplicit; } set { mExplicit = value; } }
        private bool mExplicit = false;
        /// <summary>
        /// Becomes true after initSection(true). ClearSection, the Def setter,
        /// SetPropertiesFromSource and SetFromGeometry set it to false, so the next geometry getter
        /// runs initSection again.
        /// </summary>
        internal bool SectionGenerated = false;
        internal string DefinitionText = "";
        /// <summary>
        /// When false, initSection does not parse DefinitionText. Sections built from a source
        /// object or from geometry set it false so that their properties are kept.
        /// </summary>
        internal bool DefinitionParseable = true;
        internal ZenviNia.Structure.GSA.GSASECTIONPROPOFFSET SectionOffset;
        /// <summary>
        /// Insertion point used whenever a caller passes IfcCardinalPointReference.DEFAULT. It is
        /// set from a braced record option and is part of the block cache key.
        /// </summary>
        private IfcCardinalPointReference mCardinalPoint;
        /// <summary>
        /// Each access builds a new planar brep from the default profile curves and moves it by
        /// mXformToCAD into CAD units. It returns null when no profile can be made.
        /// </summary>
        public Brep Face
        {
            get
            {
                Brep rc = CreateProfileBrep();
                if (rc == null)
                    return null;
                rc.Transform(ZenviNia.SolviFen.SolviFen.mXformToCAD);
                return rc;
            }
        }
        /// <summary>
        /// Backing store for Mesh. When true, straight members and block definitions are built as
        /// meshes rather than breps.
        /// </summary>
        private bool mMesh = false;
        /// <summary>
        /// Backing store for Fillets. Every constructor except the deserialising one sets it to
        /// true, and it is passed to each profile, mesh and brep builder.
        /// </summary>
        private bool mFillets = false;

        internal TYPE SectionType = TYPE.NA;
        internal PlateType PlateForm = PlateType.NO_PLATE;
        internal bool CalculateTorsion = false;
        /// <summary>
        /// Reading this property can run initSection(false), so the first access may parse the
        /// definition text.
        /// </summary>
        public bool IsCatalogue { get { return ReadIsCatalogue(); } }

        /// <summary>
        /// Cached block definition built by GetOrCreateInstanceDefinition. ClearSection drops it so
        /// that the block is looked up or built again.
        /// </summary>
        private InstanceDefinition mInstanceDefinition = null;
        /// <summary>
        /// initSection fills this from tokens in the object name. Its boolean flags are only ever
        /// set there and never cleared, while the lengths, direction and scale factor are
        /// overwritten when their token is present.
        /// </summary>
        internal MemberEndState TextFlags = new MemberEndState();
        /// <summary>
        /// The try block means any exception thrown while the properties produce their text falls
        /// through to DefinitionText, so this getter returns text instead of throwing.
        /// </summary>
        public string Def
        {
            get
            {
                try
                {
                    if (SectionProperties == null)
                        return DefinitionText;
                    // Catalogue and non-explicit sections report their stored text. Only explicit
                    // property sets are turned into text, and an empty result falls back to the
                    // stored text.
                    if (SectionProperties.mIsCatalogue || !SectionProperties.mIsExplicit)
                        return DefinitionText;
                    // Geometry-derived property types also report the stored text rather than
                    // their own ToString.
                    if (SectionProperties is StructGeomProperties)
                        return DefinitionText;
                    string ret = SectionProperties.ToString();
                    return ret == "" ? DefinitionText : ret;
                }
                catch (Exception) {  }
                return DefinitionText;
            }
            set
            {
                // Assigning a definition drops the explicit flag and the generated state, so the
                // next access parses the new text again.
                mExplicit = false;
                SectionGenerated = false;
                DefinitionText = value;
            }
        }
        /// <summary>
        /// IP and mCardinalPoint are the same value. IP exposes it publicly without any conversion.
        /// </summary>
        public IfcCardinalPointReference IP { get { return mCardinalPoint; } set { mCardinalPoint = value; } }
        public bool Cap { get { return HasCap; } set { HasCap = value; } }
        public bool Mesh
        {
            get { return mMesh; }
            set { mMesh = value; }
        }
        public bool Fillets
        {
            get { return mFillets; }
            set { mFillets = value; }
        }
        /// <summary>
        /// Cached results of GetDepth and GetSectionDepth. Zero means not computed, and
        /// ClearSection does not reset either cache.
        /// </summary>
        private double mDepth = 0;
        private double mSectionDepth = 0;

        /// <summary>
        /// Each access returns a new IfcProfileDef created at scale 1.0 under objectName, with an
        /// empty list passed as the last argument.
        /// </summary>
        public IfcProfileDef Profile
        {
            get
            {
                // This builds geometry on first use, or again after ClearSection. The IFC database
                // here is a throwaway, used only to produce the profile.
                if (SectionGenerated == false || SectionProperties == null)
                    initSection(true);
                if (SectionProperties == null)
                    return null;
                return SectionProperties.CreateProfileDef(new DatabaseIfc(false, ModelView.Ifc4NotAssigned), objectName,
                            1.0, new List<int>() { });
            }
        }
        /// <summary>
        /// Every constructor except the deserialising one turns fillets on.
        /// </summary>
        public StructPropSec()
        {
            Fillets = true;
        }
        internal StructPropSec(int a) : base(a)
        {
            Fillets = true;
        }
        internal StructPropSec(int a, string b) : base(a, b)
        {
            Fillets = true;
        }
        /// <summary>
        /// When d.Analysis is set, its object is stored directly rather than copied, so the
        /// Parameters instance and the section share it. A null d leaves every setting at its
        /// default.
        /// </summary>
        internal StructPropSec(int a, string b, StructMaterial c, StructPropSec.Parameters d) : base(a, b, c)
        {
            Fillets = true;
            if (d != null)
            {
                objectColor = d.Colour;
                SectionType = d.SectionType;
                if (d.Analysis != null)
                {
                    HasAnalysis = true;
                    AnalysisOptions = d.Analysis;
                }
                Cost = d.Cost;
                // Parameters.Principal maps inverted onto mPrincipal: true gives ACCEPT.NO and
                // false gives ACCEPT.YES. The copy constructor copies mPrincipal unchanged.
                mPrincipal = d.Principal ? ACCEPT.NO : ACCEPT.YES;
                CalculateTorsion = d.CalculateTorsion;
                PlateForm = d.PlateForm;
                SectionOffset = d.mSectionOffset;
            }
        }
        /// <summary>
        /// Builds an explicit section from numbers. The properties take the section name as their
        /// title, and the Description is set to a fixed string.
        /// </summary>
        public StructPropSec(int ID, string name, StructMaterial material, double area, double Iyy, double Izz, double J,
                    double Ky, double Kz) : base(ID, name, material)
        {
            Fillets = true;
            Description = EncodedStringTable.GetString(25551);
            // Marking the section explicit makes initSection return early, so the properties given
            // here are never replaced by parsing the definition text.
            mExplicit = true;
            // Ky and Kz arrive as factors and are stored as shear areas. For example, area 0.01
            // with Ky 0.8 gives Asy 0.008. The writers divide by A to get the factors back.
            SectionProperties = new StructBaseProperties(name, area, Iyy, Izz, J, Ky * area, Kz * area);
        }
        #region virtual function
        /// <summary>
        /// Uses initSection(false), which parses the definition without building geometry. That
        /// call leaves SectionGenerated false, so a later geometry getter still runs
        /// initSection(true).
        /// </summary>
        internal virtual bool ReadIsCatalogue()
        {
            if (!SectionGenerated)
                initSection(false);
            if (SectionProperties == null)
                return false;
            return SectionProperties.mIsCatalogue;
        }
        #endregion
        #region Virtual Function
        /// <summary>
        /// Normalises a catalogue-style section name and stores it through Def, which clears the
        /// explicit and generated state. Two tokens are removed first. If nothing is left, the
        /// section is not changed.
        /// </summary>
        internal virtual void SetSectionName(string sectionName)
        {
            string section = sectionName.Replace(EncodedStringTable.GetString(25559), "");
            section = section.Replace(EncodedStringTable.GetString(25557), "");
            if (section != "")
            {
                string letter = "";
                string number = "";
                // Collects the leading letters, and the remainder from the first non-letter
                // character on becomes the number part. For example, if the stripped name is
                // "ABC123", letter is "ABC" and number is "123". A name made only of letters
                // leaves number empty.
                for (int i = 0, length = section.Length; i < length; i++)
                {
                    char c = section[i];
                    if (Char.IsLetter(c))
                        letter += c;
                    else
                    {
                        number = section.Substring(i);
                        break;
                    }
                }
                // The prefix test ignores case and uses the current culture. On a match, the
                // section text is rebuilt as the prefix, then the number, then the letters after
                // the first two, and the letter part becomes just the prefix.
                if (letter.StartsWith(EncodedStringTable.GetString(25674), true, System.Globalization.CultureInfo.CurrentCulture))
                {
                    section = EncodedStringTable.GetString(25674) + number + letter.Substring(2);
                    letter = EncodedStringTable.GetString(25674);
                }
                // Def is built as a fixed prefix, the letter part, a separator and the rebuilt
                // section text, and DefinitionParseable is set to true so that initSection parses
                // it.
                Def = EncodedStringTable.GetString(25684) + letter + EncodedStringTable.GetString(25559) + section;
                DefinitionParseable = true;
            }
        }
        #endregion
        #region Virtual Function
        /// <summary>
        /// After this call the next geometry request parses DefinitionText again and rebuilds any
        /// block definition. mDepth and mSectionDepth keep their earlier values.
        /// </summary>
        internal virtual void ClearSection()
        {
            SectionGenerated = false;
            SectionProperties = null;
            mInstanceDefinition = null;
        }
        #endregion

        /// <summary>
        /// Parses the definition if needed, without geometry, and asks the properties object to
        /// compute its attributes. A section whose text does not parse does nothing.
        /// </summary>
        internal void ComputeAttributes()
        {
            if (SectionGenerated == false)
                initSection(false);
            if (SectionProperties != null)
                SectionProperties.computeAttributes();
        }

        /// <summary>
        /// This constructor does not set Fillets, so a deserialised section has fillets off unless
        /// a caller sets them. All other state comes from the tab-separated record.
        /// </summary>
        public StructPropSec(SerializationInfo info, StreamingContext context)
        {
            initFromFields(TextParsing.SplitTabDelimitedLine(info.GetString(StructureAnalysisModel.UserStringKey)));
        }
        /// <summary>
        /// Serialises the section as the text returned by ToString() under the shared user-string
        /// key, the same key the deserialising constructor reads.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(StructureAnalysisModel.UserStringKey, ToString());
        }

        internal void DoNothing()
        {

        }
        
        /// <summary>
        /// Steps in order: record the generation flag, return for negative ids or explicit
        /// sections, parse the definition if no properties exist, read end-state tokens from the
        /// object name into TextFlags and HasCap, and optionally build cross-section geometry.
        /// </summary>
        public virtual void initSection(bool genGeometry)
        {
            // SectionGenerated is set before the early returns. A negative id or an explicit
            // section still counts as generated, and a call with false marks it not generated, so
            // later geometry requests initialise again.
            SectionGenerated = genGeometry;
            if (objectId < 0)
                return;
            if (mExplicit)
                return;
            // Parsing happens only while SectionProperties is null. Properties that were assigned
            // or parsed earlier survive a repeat call, and ClearSection is needed to force a new
            // parse.
            if (SectionProperties == null)
            {
                if (DefinitionParseable && !String.IsNullOrEmpty(DefinitionText))
                {
                    // The shared number format may be switched to comma decimals for parsing and
                    // is put back afterwards. A throw from Parse would skip the restore.
                    NumberFormatInfo old = ni;
                    if (!AppSettings.Preferences.LicenseSettings.bDOT)
                        setComma();
                    SectionProperties = StructBaseProperties.Parse(DefinitionText);
                    // If the definition text does not parse, the object name is tried as a
                    // definition.
                    if (SectionProperties == null && !String.IsNullOrEmpty(objectName))
                        SectionProperties = StructBaseProperties.Parse(objectName);
                    ni = old;
                }
            }
            // The flags below are read from tokens in the object name, matched without regard to
            // case. Each index offset (4 or 5) skips a token of that length before reading the
            // number that follows.
            int ind = objectName.IndexOf(EncodedStringTable.GetString(25711), StringComparison.InvariantCultureIgnoreCase);
            if (ind >= 0)
            {
                // The release flag is set as soon as the token is found, even when no direction
                // numbers follow it.
                TextFlags.StartReleaseX = true;
                ind += 4;
                int a = 0;
                // This scans forward to the first digit or to the marker character, whichever
                // comes first.
                while (ind < objectName.Length && (string.Compare(objectName.Substring(ind, 1), EncodedStringTable.GetString(25715), true) != 0 && int.TryParse(objectName.Substring(ind, 1), out a) == false))
                    ind++;
                // If the scan reached the end of the name, no direction is read and
                // TextFlags.Direction keeps its previous value.
                if (ind < objectName.Length)
                {
                    if (string.Compare(objectName.Substring(ind, 1), EncodedStringTable.GetString(25715), true) == 0)
                    {
                        // The marker character clears the dpi flag, and reading then starts just
                        // after that character.
                        TextFlags.dpi = false;
                        ind++;
                    }
                    // Three separated components are expected. Fewer parts, or non-numeric parts,
                    // throw here because this block has no catch.
                    string[] xy = objectName.Substring(ind).Split(EncodedStringTable.GetString(25713).ToCharArray());
                    // Parsing uses niDOT, so these numbers always use a dot decimal, whatever ni
                    // holds. For example, parts "1", "0" and "0.5" give Direction (1, 0, 0.5).
                    // Parts after the third are ignored.
                    TextFlags.Direction = new Vector3d(double.Parse(xy[0], ggBasic.niDOT), double.Parse(xy[1], ggBasic.niDOT), double.Parse(xy[2], ggBasic.niDOT));
                }
            }
            ind = objectName.IndexOf(EncodedStringTable.GetString(25758), StringComparison.InvariantCultureIgnoreCase);
            if (ind >= 0)
            {
                int a = 0;
                // The number is read from 5 characters after the start of the token, and
                // extractInitialNumber takes its leading numeric part.
                TextFlags.StartLength = ggBasic.extractInitialNumber(objectName.Substring(ind + 5), ref a);
            }
            ind = objectName.IndexOf(EncodedStringTable.GetString(25748), StringComparison.InvariantCultureIgnoreCase);
            if (ind >= 0)
            {
                int a = 0;
                TextFlags.EndLength = ggBasic.extractInitialNumber(objectName.Substring(ind + 5), ref a);
            }
            // Each of the following release tokens only switches its flag on. A name without the
            // token leaves the earlier value unchanged.
            if (objectName.IndexOf(EncodedStringTable.GetString(25761), StringComparison.InvariantCultureIgnoreCase) >= 0)
                TextFlags.StartReleaseZ = true;
            if (objectName.IndexOf(EncodedStringTable.GetString(25764), StringComparison.InvariantCultureIgnoreCase) >= 0)
                TextFlags.StartReleaseY = true;
            ind = objectName.IndexOf(EncodedStringTable.GetString(25805), StringComparison.InvariantCultureIgnoreCase);
            if (ind >= 0)
                TextFlags.EndReleaseX = true;
            ind = objectName.IndexOf(EncodedStringTable.GetString(25818), StringComparison.InvariantCultureIgnoreCase);
            if (ind >= 0)
                TextFlags.EndReleaseY = true;
            ind = objectName.IndexOf(EncodedStringTable.GetString(25820), StringComparison.InvariantCultureIgnoreCase);
            // This token sets the same lengths as the earlier ones but negated. When both tokens
            // are present, this later one wins.
            if (ind >= 0)
            {
                int a = 0;
                TextFlags.StartLength = -1 * ggBasic.extractInitialNumber(objectName.Substring(ind + 5), ref a);
            }
            ind = objectName.IndexOf(EncodedStringTable.GetString(25831), StringComparison.InvariantCultureIgnoreCase);
            if (ind >= 0)
            {
                int a = 0;
                TextFlags.EndLength = -1 * ggBasic.extractInitialNumber(objectName.Substring(ind + 5), ref a);
            }
            ind = objectName.IndexOf(EncodedStringTable.GetString(25855), StringComparison.InvariantCultureIgnoreCase);
            if (ind >= 0)
            {
                int a = 0;
                // The scale factor is read 4 characters after its token.
                // GetOrCreateInstanceDefinition builds a prismatic solid when it is exactly 1 and
                // a tapered loft for any other value.
                TextFlags.ScaleFactor = ggBasic.extractInitialNumber(objectName.Substring(ind + 4), ref a);
            }
            // A lock token sets IsLocked, and the next token sets IsActive to false. Both are
            // matched anywhere in the name without regard to case.
            if (objectName.IndexOf(EncodedStringTable.GetString(25844), StringComparison.InvariantCultureIgnoreCase) >= 0)
                TextFlags.IsLocked = true;
            if (objectName.IndexOf(EncodedStringTable.GetString(27148), StringComparison.InvariantCultureIgnoreCase) >= 0)
                TextFlags.IsActive = false;
            // This name token clears the cap, just as the braced option does in initFromFields.
            if (objectName.IndexOf(EncodedStringTable.GetString(27141), StringComparison.InvariantCultureIgnoreCase) >= 0)
                HasCap = false;
            // A build failure is swallowed, so callers see missing geometry only through null
            // results further on.
            if (genGeometry)
            {
                try
                {
                    // Builds the cross-section geometry with a tolerance of 0.0001. When no
                    // properties exist, a message with the section id and Def is printed instead.
                    if (SectionProperties != null)
                        SectionProperties.genGeomXSect(false, 0.0001);
                    else
                        printMessage(EncodedStringTable.GetString(27164) + objectId.ToString() + EncodedStringTable.GetString(27187) + Def);
                }
                catch (Exception) {  }
            }
        }
        /// <summary>
        /// Splits a record line into fields with StructObj.getFields and hands them to ParseFields.
        /// A null field list gives null.
        /// </summary>
        internal static StructPropSec Parse(string str)
        {
            return ParseFields(StructObj.getFields(str));
        }

        /// <summary>
        /// Chooses how to read a record from its first field. TextParsing.ParseIndexedName returns
        /// the keyword and writes any index into loop, which this method does not use further.
        /// </summary>
        internal static StructPropSec ParseFields(List<string> fields)
        {
            if (fields == null)
                return null;
            int loop = 0;
            string type = TextParsing.ParseIndexedName(fields[0], ref loop);
            // Any of these three record keywords parses directly. The fourth keyword wraps a
            // nested record, which is found by scanning the fields.
            if (string.Compare(type, EncodedStringTable.GetString(27269), true) == 0 || string.Compare(type, EncodedStringTable.GetString(27340), true) == 0 || string.Compare(type, EncodedStringTable.GetString(27360), true) == 0)
            {
                // The parameterless constructor turns fillets on, and initFromFields reads the
                // fields again, including the index that selects the layout.
                StructPropSec pro = new StructPropSec();
                pro.initFromFields(fields);
                return pro;
            }
            if (string.Compare(type, EncodedStringTable.GetString(27379), true) == 0)
            {
                // The nested parse works on a copy starting at index i, so fields i onwards become
                // the nested record and its first field is the section keyword.
                List<string> cpy = new List<string>();
                cpy.AddRange(fields);
                int i = 1;
                while (i < fields.Count)
                {
                    if (fields[i].ToUpper().StartsWith(EncodedStringTable.GetString(27360)))
                    {
                        // The nested record starts at the first field with the section keyword.
                        // Its id and name come from fields 1 and 3 of the outer record, overriding
                        // whatever the nested parse set.
                        StructPropSec pros = ParseFields(cpy.GetRange(i, fields.Count - i));
                        // Uses int.Parse on field 1 of the outer record, so a non-numeric id there
                        // throws out of ParseFields.
                        pros.objectId = int.Parse(fields[1]);
                        pros.objectName = fields[3];
                        return pros;
                    }
                    i++;
                }
            }
            // An unknown keyword, or a wrapper with no nested section, returns null.
            return null;
        }
        /// <summary>
        /// Reads one record. Three keyword families have their own field layouts, and every path
        /// then reads the braced options that follow the keyword in field 0.
        /// </summary>
        protected override void initFromFields(List<string> arrText)
        {
            // skip walks the fields in order. Every read advances it, so the order of the reads
            // below is the record layout.
            int skip = 1, count = arrText.Count;
            if (count < 1)
                return;
            int loop = 0;
            string type = TextParsing.ParseIndexedName(arrText[0], ref loop);
            // First family: six fixed positions and no id. Field 1 is the name, 2 the analysis
            // material, 3 the material type (matched without regard to case), 4 the material
            // reference and 5 the definition text.
            if (string.Compare(type, EncodedStringTable.GetString(27437), true) == 0)
            {
                objectName = arrText[1];
                mStrMaterialAnalysis = arrText[2];
                StructMaterial.MaterialTypes mt = StructMaterial.MaterialTypes.UNDEF;
                if (Enum.TryParse<StructMaterial.MaterialTypes>(arrText[3], true, out mt))
                    MaterialType = mt;
                mStrMaterialReference = arrText[4];
                DefinitionText = arrText[5];
            }
            else if (string.Compare(type, EncodedStringTable.GetString(22010), true) == 0)
            {
                // Second family begins with id, name, colour and material. The material field
                // passes through CreateStandardMaterial, and only the resulting object name is
                // kept.
                objectId = System.Int32.Parse(arrText[skip++]);
                objectName = arrText[skip++];
                objectColor = GwaColorParser.Parse(arrText[skip++]);
                mStrMaterialAnalysis = StructMaterial.CreateStandardMaterial(arrText[skip++]).objectName;
                // Any parse failure inside this block is caught. Fields read before the failure
                // are kept and the rest keep their defaults.
                try
                {
                    // loop holds the index parsed from the record keyword and selects the field
                    // layout. Layouts 2 and 3 read fixed positions, and other values read the
                    // legacy sequence.
                    if (loop == 3)
                    {
                        StructMaterial.MaterialTypes mt = StructMaterial.MaterialTypes.UNDEF;
                        // This TryParse matches case exactly, unlike the first family. An unknown
                        // type leaves MaterialType unchanged.
                        if (Enum.TryParse<StructMaterial.MaterialTypes>(arrText[4], out mt))
                            MaterialType = mt;
                        MaterialId = int.Parse(arrText[5]);
                        // Layout 3 reads the definition at index 7 and does not read index 6.
                        DefinitionText = arrText[7];
                        skip = 8;
                    }
                    else if (loop == 2)
                    {
                        DefinitionText = arrText[5];
                        skip = 6;
                    }
                    else
                    {
                        DefinitionText = arrText[skip++];
                        mPrincipal = (ACCEPT)Enum.Parse(typeof(ACCEPT), arrText[skip++]);
                        SectionType = (StructPropSec.TYPE)Enum.Parse(typeof(StructPropSec.TYPE), arrText[skip++]);
                    }
                    // Cost is read at whatever position skip has reached. The fixed-position
                    // branches move skip past the definition.
                    Cost = double.Parse(arrText[skip++], ni);
                    if (skip < count)
                    {
                        string eStr = arrText[skip++];
                        // An explicit token is followed by six numbers in the order A, Iyy, Izz,
                        // It and then two shear factors. A different token is consumed and
                        // ignored.
                        if (string.Compare(eStr, EncodedStringTable.GetString(22001), true) == 0)
                        {
                            mExplicit = true;
                            if (SectionProperties == null)
                            {
                                SectionProperties = new StructBaseProperties();
                                SectionProperties.mIsExplicit = true;
                            }
                            SectionProperties.A = double.Parse(arrText[skip++], ni);
                            SectionProperties.Iyy = double.Parse(arrText[skip++], ni);
                            SectionProperties.Izz = double.Parse(arrText[skip++], ni);
                            SectionProperties.It = double.Parse(arrText[skip++], ni);
                            // The file stores shear factors and the code keeps areas. For example,
                            // A 0.02 with factor 0.5 gives Asz 0.01.
                            SectionProperties.Asy = SectionProperties.A * double.Parse(arrText[skip++], ni);
                            SectionProperties.Asz = SectionProperties.A * double.Parse(arrText[skip++], ni);
                        }
                    }
                    if (skip < count)
                    {
                        string ind = arrText[skip++];
                        // An analysis token is followed by fourteen fields: six flag and value
                        // pairs, a mass token and a stress option name. A flag is true only when
                        // its field matches the expected token, ignoring case.
                        if (string.Compare(ind, EncodedStringTable.GetString(22062), true) == 0)
                        {
                            HasAnalysis = true;
                            AnalysisOptions = new StructPropSec.Section_Analysis();
                            AnalysisOptions.AreaTo = string.Compare(arrText[skip++], EncodedStringTable.GetString(22208), true) == 0;
                            AnalysisOptions.Area = double.Parse(arrText[skip++], ni);
                            AnalysisOptions.IyyTo = string.Compare(arrText[skip++], EncodedStringTable.GetString(22208), true) == 0;
                            AnalysisOptions.Iyy = double.Parse(arrText[skip++], ni);
                            AnalysisOptions.IzzTo = string.Compare(arrText[skip++], EncodedStringTable.GetString(22208), true) == 0;
                            AnalysisOptions.Izz = double.Parse(arrText[skip++], ni);
                            AnalysisOptions.JTo = string.Compare(arrText[skip++], EncodedStringTable.GetString(22208), true) == 0;
                            AnalysisOptions.J = double.Parse(arrText[skip++], ni);
                            AnalysisOptions.Shear1To = string.Compare(arrText[skip++], EncodedStringTable.GetString(22208), true) == 0;
                            AnalysisOptions.Shear1 = double.Parse(arrText[skip++], ni);
                            AnalysisOptions.Shear2To = string.Compare(arrText[skip++], EncodedStringTable.GetString(22208), true) == 0;
                            AnalysisOptions.Shear2 = double.Parse(arrText[skip++], ni);
                            AnalysisOptions.MassMod = string.Compare(arrText[skip++], EncodedStringTable.GetString(22244), true) == 0;
                            AnalysisOptions.StressOption = (Section_Analysis.STRESSOPT)Enum.Parse(typeof(Section_Analysis.STRESSOPT), arrText[skip++]);
                        }
                    }
                }
                catch (Exception) {  }
            }
            else if (string.Compare(TextParsing.TruncateAtMarker(arrText[0]), EncodedStringTable.GetString(22270), true) == 0)
            {
                objectId = System.Int32.Parse(arrText[skip++]);
                objectName = arrText[skip++];
                mStrMaterialAnalysis = StructMaterial.CreateStandardMaterial(arrText[skip++]).objectName;
                DefinitionText = arrText[skip++];
                SectionType = (StructPropSec.TYPE)Enum.Parse(typeof(StructPropSec.TYPE), arrText[skip++]);
                Cost = double.Parse(arrText[skip++], ni);
                // Any field after the cost means explicit properties. Six numbers are then read in
                // the same order and with the same factor-to-area conversion as the explicit block
                // above.
                if (skip < count)
                {
                    mExplicit = true;
                    if (SectionProperties == null)
                    {
                        SectionProperties = new StructBaseProperties();
                        SectionProperties.mIsExplicit = true;
                    }
                    SectionProperties.A = double.Parse(arrText[skip++], ni);
                    SectionProperties.Iyy = double.Parse(arrText[skip++], ni);
                    SectionProperties.Izz = double.Parse(arrText[skip++], ni);
                    SectionProperties.It = double.Parse(arrText[skip++], ni);
                    SectionProperties.Asy = SectionProperties.A * double.Parse(arrText[skip++], ni);
                    SectionProperties.Asz = SectionProperties.A * double.Parse(arrText[skip++], ni);
                }
            }
            // Options in braces after the record keyword are read on every path, including
            // unrecognised records.
            string extra = TextParsing.GetTextAfterMarker(arrText[0]), token = TextParsing.LookupBracedValue(extra, EncodedStringTable.GetString(22261));
            try
            {
                // Enum.TryParse writes its out value even when it fails. An unrecognised token
                // therefore resets mCardinalPoint to the enum's default value rather than keeping
                // the old one.
                if (!String.IsNullOrEmpty(token))
                    Enum.TryParse<IfcCardinalPointReference>(token, out mCardinalPoint);
            }
            catch (Exception) {  }
            // A non-null lookup result is enough, so the key turns the cap off even when it
            // carries an empty value. The next lookup turns the mesh on in the same way.
            if (TextParsing.LookupBracedValue(extra, EncodedStringTable.GetString(22287)) != null)
                HasCap = false;
            if (TextParsing.LookupBracedValue(extra, EncodedStringTable.GetString(22278)) != null)
                Mesh = true;
            // The raw option text is kept so that ToString can write it back together with any
            // tokens it adds or removes.
            extraText = extra;
        }
        /// <summary>
        /// Writes the section as one record whose keyword and field layout depend on the version.
        /// Pre-v3 mirrors the legacy read sequence, and v3+ writes material type, id and index, the
        /// definition or property list, cost and offset.
        /// </summary>
        public override string ToString(GSAVersion version)
        {
            // Dummy sections produce no record.
            if (isDummy)
                return "";
            string ret = (int)version < 3 ? EncodedStringTable.GetString(22778) : EncodedStringTable.GetString(22744);
            // The option block is written only when something differs from the defaults or hidden
            // output is requested. extraText is rewritten in place, so the toggled tokens persist
            // on the object.
            if ((extraText != "" || mCardinalPoint != IfcCardinalPointReference.CENTROID || HasCap != true || Mesh == true || analysisModel.IncludeHidden))
            {
                if (mCardinalPoint != IfcCardinalPointReference.CENTROID) 
                    extraText = TextParsing.ReplaceMatchingToken(extraText, EncodedStringTable.GetString(22786), mCardinalPoint.ToString());
                if (HasCap == false)
                    extraText = TextParsing.ReplaceMatchingToken(extraText, EncodedStringTable.GetString(22825), "");
                else extraText = TextParsing.ReplaceBracedTokens(extraText, EncodedStringTable.GetString(22825));
                if (Mesh == true)
                    extraText = TextParsing.ReplaceMatchingToken(extraText, EncodedStringTable.GetString(22833), "");
                else extraText = TextParsing.ReplaceBracedTokens(extraText, EncodedStringTable.GetString(22833));
                if (analysisModel.IncludeHidden)
                    extraText = TextParsing.ReplaceMatchingToken(extraText, EncodedStringTable.GetString(22850), EncodedStringTable.GetString(22893));
                ret += EncodedStringTable.GetString(22909) + extraText;
            }
            // Pre-v3 field order: id, name, colour, material, definition, principal, type and
            // cost. Then come the explicit properties or a placeholder, the analysis block or a
            // placeholder, the plate form, and a torsion token.
            if ((int)version < 3)
            {
                ret += EncodedStringTable.GetString(22952) + objectId.ToString() + EncodedStringTable.GetString(22952) + objectName + EncodedStringTable.GetString(22952) + ggBasic.colorString(objectColor) + EncodedStringTable.GetString(22952) + getMaterial() + EncodedStringTable.GetString(22952)
                        + DefinitionText + EncodedStringTable.GetString(22952) + mPrincipal.ToString() + EncodedStringTable.GetString(22952) + SectionType.ToString() + EncodedStringTable.GetString(22952) + Cost.ToString(ni);
                if (mExplicit)
                {
                    StructBaseProperties e = SectionProperties;
                    ret += EncodedStringTable.GetString(23072) + e.A.ToString(ni) + EncodedStringTable.GetString(22952) + e.Iyy.ToString(ni)
                        + EncodedStringTable.GetString(22952) + e.Izz.ToString(ni) + EncodedStringTable.GetString(22952) + e.It.ToString(ni)
                        + (e.A == 0 ? EncodedStringTable.GetString(23164) : EncodedStringTable.GetString(22952) + (e.Asy / e.A).ToString(ni) + EncodedStringTable.GetString(22952) + (e.Asz / e.A).ToString(ni));
                }
                else ret += EncodedStringTable.GetString(23159);
                // Writes an analysis token followed by the pre-v3 analysis text, or a placeholder
                // token when the section has no analysis.
                if (HasAnalysis)
                    ret += EncodedStringTable.GetString(23182) + AnalysisOptions.ToString(version);
                else
                    ret += EncodedStringTable.GetString(23195);
                ret += EncodedStringTable.GetString(22952) + PlateForm.ToString() + EncodedStringTable.GetString(22952) + (CalculateTorsion ? EncodedStringTable.GetString(23209) : EncodedStringTable.GetString(23190));
            }
            else
            {
                // v3+ works on a copy of the definition, so DefinitionText itself is not changed
                // by the substitution below.
                string tmp = DefinitionText;
                // Versions 3 and 4 need a token substituted in the definition. Later versions keep
                // the text as it is.
                if ((int)version <= 4)
                    tmp = tmp.Replace(EncodedStringTable.GetString(23215), EncodedStringTable.GetString(23205));
                // An explicit section replaces the definition text entirely with its property
                // list.
                if (mExplicit)
                {
                    StructBaseProperties e = SectionProperties;
                    tmp = EncodedStringTable.GetString(23263) + e.A.ToString(ni) + EncodedStringTable.GetString(22893) + e.Iyy.ToString(ni)
                        + EncodedStringTable.GetString(22893) + e.Izz.ToString(ni) + EncodedStringTable.GetString(22893) + e.It.ToString(ni) +
                        (e.A == 0 ? EncodedStringTable.GetString(23250) : EncodedStringTable.GetString(22893) + (e.Asy / e.A).ToString(ni) + EncodedStringTable.GetString(22893) + (e.Asz / e.A).ToString(ni));
                }
                // v3+ field order: id, name, colour, material type, material id, mMatIndex, the
                // definition or property list, cost, SectionOffset, and two zeros.
                ret += EncodedStringTable.GetString(22952) + objectId.ToString() + EncodedStringTable.GetString(22952) + objectName + EncodedStringTable.GetString(22952) + ggBasic.colorString(objectColor) + EncodedStringTable.GetString(22952);
                ret += MaterialType.ToString() + EncodedStringTable.GetString(22952) + MaterialId.ToString() + EncodedStringTable.GetString(22952) + mMatIndex.ToString() + EncodedStringTable.GetString(22952);
                ret += tmp + EncodedStringTable.GetString(22952) + Cost.ToString(ni);
                ret += EncodedStringTable.GetString(22952) + SectionOffset.ToString() + EncodedStringTable.GetString(22952) + 0.ToString() + EncodedStringTable.GetString(22952) + 0.ToString();
            }
            return ret;
        }
        /// <summary>
        /// Wraps CreateMaterialProfileSet with a cache keyed by objectId. A null result is stored
        /// as well, so later calls for that id also return null without trying again.
        /// </summary>
        internal IfcMaterialProfileSet GetOrCreateMaterialProfileSet(DatabaseIfc db, StructureAnalysisModel sam, IfcMaterial mat, StructureModel.MaterialCache StructuralData)
        {
            IfcMaterialProfileSet imps;
            // Results are cached per objectId, so each section id gets exactly one profile set per
            // export cache, even if its data changes later.
            if (StructuralData.MaterialProfileSetsById.TryGetValue(objectId, out imps))
                return imps;

            IfcMaterialProfileSet imps2 = CreateMaterialProfileSet(db, sam, mat, StructuralData);

            StructuralData.MaterialProfileSetsById[objectId] = imps2;
            return imps2;
        }

        /// <summary>
        /// Builds a profile set holding the single material profile for this section, named after
        /// the section. It returns null when no profile can be produced.
        /// </summary>
        internal virtual IfcMaterialProfileSet CreateMaterialProfileSet(DatabaseIfc db, StructureAnalysisModel sam, IfcMaterial mat, StructureModel.MaterialCache StructuralData)
        {
            IfcMaterialProfile imp = GetOrCreateMaterialProfile(db, sam, mat, StructuralData);
            if (imp == null)
                return null;
            return new IfcMaterialProfileSet(objectName, imp);
        }
        /// <summary>
        /// Returns the cached profile for this id if there is one. Otherwise it parses the
        /// definition without geometry, resolves the material, builds a profile definition with
        /// mechanical properties, and caches the result.
        /// </summary>
        internal IfcMaterialProfile GetOrCreateMaterialProfile(DatabaseIfc db, StructureAnalysisModel sam, IfcMaterial mat, StructureModel.MaterialCache StructuralData)
        {
            IfcMaterialProfile imp;
            if (StructuralData.MaterialProfilesById.TryGetValue(objectId, out imp))
                return imp;
            if (SectionGenerated == false)
                initSection(false);
            IfcMaterial m = mat;
            // When no material is passed in, the section resolves its own from the export data.
            if (m == null)
                m = GetIfcMaterial(db, sam, StructuralData);
            // The profile description is the section id as text.
            string desc = objectId.ToString();
            string title = (SectionProperties == null || string.IsNullOrEmpty(SectionProperties.Title)) ? objectName : SectionProperties.Title;
            // A title with this prefix is replaced by the object name.
            if (title.StartsWith(EncodedStringTable.GetString(16689)))
                title = objectName;
            // The title is lowercased and passed through sam.NodeLoads.Translate before it names
            // the profile definition.
            title = sam.NodeLoads.Translate(title.ToLower());
            // The length scale passed is 1 / db.ScaleSI. For example, ScaleSI 0.001 gives 1000.
            IfcProfileDef pd = (SectionProperties == null ? null : SectionProperties.CreateProfileDef(db, title, 1 / db.ScaleSI, new List<int>()));
            // When no profile can be derived, IFC4 and later still get a named empty profile
            // definition. IFC2x3 gets none.
            if (pd == null && db.mRelease != ReleaseVersion.IFC2x3) 
                pd = new IfcProfileDef(db, title);
            // Mechanical properties are attached only when some value is positive. Each property
            // is written only if its own value is positive, so zeros are omitted rather than
            // exported.
            if (pd != null && SectionProperties != null && (SectionProperties.A > 0 || SectionProperties.Iyy > 0 || SectionProperties.Izz > 0 || SectionProperties.Iw > 0 || SectionProperties.It > 0 || SectionProperties.weight > 0) && db.mRelease != ReleaseVersion.IFC2x3)
            {
                Pset_ProfileMechanical ppm = new Pset_ProfileMechanical(pd);
                if (SectionProperties.A > 0) ppm.CrossSectionArea = SectionProperties.A;
                if (SectionProperties.Iyy > 0) ppm.MomentOfInertiaY = SectionProperties.Iyy;
                if (SectionProperties.Izz > 0) ppm.MomentOfInertiaZ = SectionProperties.Izz;
                if (SectionProperties.It > 0) ppm.TorsionalConstantX = SectionProperties.It;
                // weight is treated as a force per length and divided by g to give mass. For
                // example, 98.06 gives 10.
                if (SectionProperties.weight > 0) ppm.MassPerLength = SectionProperties.weight / 9.806;
                if (SectionProperties.Asy > 0) ppm.ShearAreaY = SectionProperties.Asy;
                if (SectionProperties.Asz > 0) ppm.ShearAreaZ = SectionProperties.Asz;
            }
            // The material profile takes its name from the section and its description from the
            // id. Its Profile may be null for IFC2x3 when nothing could be derived.
            IfcMaterialProfile imp2 = new IfcMaterialProfile(db)
            {
                Name = objectName,
                Description = desc,
                Material = m,
                Profile = pd
            };
            // The profile is cached before returning, so later sets for the same id reuse it.
            StructuralData.MaterialProfilesById[objectId] = imp2;
            return imp2;
        }
        /// <summary>
        /// The generated name is the base name followed by a separator and the current Def text, so
        /// a change to the definition changes the name.
        /// </summary>
        protected override string genName(int prefixLength)
        {
            return base.genName(prefixLength) + EncodedStringTable.GetString(16764) + Def;
        }
        internal string BuildCacheKey()
        {
            char c = (char)124;
            // Character 124 is the separator. The key encodes id, name, definition, insertion
            // point, cap and mesh state, so any change among these yields a different block
            // definition.
            string ret = keyPrefix + c.ToString() + EncodedStringTable.GetString(16828) + objectId.ToString() + c.ToString()
                    + objectName.Replace(EncodedStringTable.GetString(16848), EncodedStringTable.GetString(16854)) + c.ToString() + Def + c.ToString() + mCardinalPoint.ToString();
            if (!HasCap) ret += c.ToString() + EncodedStringTable.GetString(17157);
            if (Mesh) ret += c.ToString() + EncodedStringTable.GetString(17441);
            return ret;
        }
        /// <summary>
        /// Builds geometry if needed and caches the depth reported by the properties. While
        /// SectionProperties is null the cache stays 0 and this returns 0.
        /// </summary>
        internal double GetDepth()
        {
            // A non-positive depth counts as not yet computed. A section with zero depth is
            // therefore evaluated again on every call.
            if (mDepth <= 0)
            {
                if (SectionGenerated == false)
                    initSection(true);
                if (SectionProperties != null)
                    mDepth = SectionProperties.getDepth();
            }
            return mDepth;
        }
        /// <summary>
        /// Holds its own cache, separate from GetDepth, but fills it from the same getDepth call on
        /// the properties.
        /// </summary>
        internal double GetSectionDepth()
        {
            if (mSectionDepth <= 0)
            {
                if (SectionGenerated == false)
                    initSection(true);
                if (SectionProperties != null)
                    mSectionDepth = SectionProperties.getDepth();
            }
            return mSectionDepth;
        }
        /// <summary>
        /// Returns the outer profile in SI units at the section's insertion point, honouring
        /// Fillets. It returns null when the definition gives no properties.
        /// </summary>
        internal Curve GetOuterProfileCurve()
        {
            if (SectionGenerated == false)
                initSection(true);
            if (SectionProperties == null)
                return null;
            return SectionProperties.getOuterProfileCurveSI(mCardinalPoint, Fillets);
        }
        /// <summary>
        /// DEFAULT means the section's own insertion point. Any other value overrides it for this
        /// call only.
        /// </summary>
        internal Mesh GetMesh(IfcCardinalPointReference loc)
        {
            IfcCardinalPointReference icpr = (loc == IfcCardinalPointReference.DEFAULT ? mCardinalPoint : loc);
            if (SectionGenerated == false)
                initSection(true);
            if (SectionProperties != null)
                return SectionProperties.getMesh(icpr, HasCap, Fillets);
            return null;
        }
        /// <summary>
        /// Same DEFAULT rule as GetMesh, and the section's cap and fillet settings are passed
        /// through.
        /// </summary>
        internal Brep GetBrep(IfcCardinalPointReference loc)
        {
            if (SectionGenerated == false)
                initSection(true);
            if (SectionProperties != null)
                return SectionProperties.GetBrep(loc == IfcCardinalPointReference.DEFAULT ? mCardinalPoint : loc, HasCap, Fillets);
            return null;
        }
        internal List<Curve> GetDefaultProfileCurves()
        {
            return GetProfileCurves(IfcCardinalPointReference.DEFAULT);
        }
        internal List<Curve> GetProfileCurves(IfcCardinalPointReference loc)
        {
            if (SectionGenerated == false)
                initSection(true);
            if (SectionProperties != null)
                return SectionProperties.getProfileCurvesSI(loc == IfcCardinalPointReference.DEFAULT ? mCardinalPoint : loc, Fillets);
            return null;
        }
        /// <summary>
        /// Builds a planar brep from the profile curves at the section's own insertion point. It
        /// returns null when there are no curves or no brep could be made.
        /// </summary>
        internal Brep CreateProfileBrep()
        {
            List<Curve> crvs = GetProfileCurves(IfcCardinalPointReference.DEFAULT);
            if (crvs == null || crvs.Count == 0)
                return null;
            // Only the first planar brep is returned. Extra regions produced from disjoint curves
            // are dropped.
            Brep[] breps = Brep.CreatePlanarBreps(crvs);
            if (breps == null || breps.Length == 0)
                return null;
            return breps[0];
        }
        /// <summary>
        /// Returns a block for the section, in this order: the cached object, a document block with
        /// the same key, or a newly built one. New geometry is added to the document first and then
        /// made into a block.
        /// </summary>
        internal InstanceDefinition GetOrCreateInstanceDefinition(RhinoDoc rdoc)
        {
            if (mInstanceDefinition != null)
                return mInstanceDefinition;
            if (SectionGenerated == false)
                initSection(true);
            if (SectionProperties == null)
                return null;

            string title = BuildCacheKey();
            // A block with the same key already in the document is reused instead of being
            // rebuilt.
            InstanceDefinition rc = rdoc.InstanceDefinitions.Find(title, false);
            if (rc != null)
            {
                mInstanceDefinition = rc;
                return rc;
            }
            // The layer is resolved before the geometry is built and is passed to
            // makeBlockDefinition with the object.
            int ind3DLayer = get3DLayer(rdoc);
            RhinoObject obj;
            double scale = TextFlags.ScaleFactor;
            // A scale of exactly 1 builds a prismatic mesh or brep. Any other value lofts a
            // tapered unit-length solid.
            if (scale == 1)
            {
                if (Mesh == true)
                {
                    Mesh m = SectionProperties.getMesh(mCardinalPoint, HasCap, Fillets);
                    Guid objRef = rdoc.Objects.AddMesh(m);
                    obj = rdoc.Objects.Find(objRef);
                }
                else
                {
                    Brep db = SectionProperties.GetBrep(mCardinalPoint, HasCap, Fillets);
                    Guid objRef = rdoc.Objects.AddBrep(db);
                    obj = rdoc.Objects.Find(objRef);
                }
            }
            else
            {
                List<Curve> crvs = new List<Curve>(2);
                // The two ends are scaled by scale and 1/scale. The second profile is moved one
                // unit along X so that the loft spans unit length.
                crvs.Add(SectionProperties.extrapSect2d(scale).getOuterProfileCurveSI(mCardinalPoint, Fillets));
                crvs.Add(SectionProperties.extrapSect2d(1 / scale).getOuterProfileCurveSI(mCardinalPoint, Fillets));
                if (crvs[0] == null || crvs[1] == null)
                    return null;
                Transform x = Transform.Translation(new Vector3d(1, 0, 0));
                crvs[1].Transform(x);
                // A tight, open loft through the two profiles, of which only the first brep is
                // used.
                Brep[] breps = Brep.CreateFromLoft(crvs, Point3d.Unset, Point3d.Unset, LoftType.Tight, false);
                if (breps == null || breps.Length < 1)
                    return null;
                Brep b = breps[0];
                Guid objRef = rdoc.Objects.AddBrep(b);
                obj = rdoc.Objects.Find(objRef);
            }

            if (obj == null)
                return null;
            // A null result from the block lookup after this call leaves the cache null, so the
            // build is tried again next time.
            ZenviNia.SolviFen.SolviFen.makeBlockDefinition(rdoc, obj, title, ind3DLayer);
            mInstanceDefinition = rdoc.InstanceDefinitions.Find(title);
            return mInstanceDefinition;
        }

        #region SectionCreation
        /// <summary>
        /// Tries to turn s into catalogue definition text for the given version. It returns true
        /// only when DefinitionText was set.
        /// </summary>
        internal bool ApplyCatalogueDefinition(string s, GSAVersion version)
        {
            // Text with the catalogue prefix is taken as it is. The second prefix is rejected.
            if (s.StartsWith(EncodedStringTable.GetString(17558)))
            {
                DefinitionText = s;
                return true;
            }
            if (s.StartsWith(EncodedStringTable.GetString(17577)))
                return false;
            // The tuple starts empty and is overwritten by TryGetValue. On a miss its contents are
            // not used.
            Tuple<string, string> tup = new Tuple<string, string>("", "");
            // Names are normalised before lookup in the mapping table for this version. A hit
            // rebuilds the catalogue text from the table's two parts.
            if (VersionedMappings.GetMappings(version).TryGetValue(s.Replace(EncodedStringTable.GetString(17591), EncodedStringTable.GetString(17612)), out tup))
            {
                DefinitionText = EncodedStringTable.GetString(17558) + tup.Item1 + EncodedStringTable.GetString(18629) + tup.Item2;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Tries the name as a definition first and otherwise falls back to the source properties.
        /// Either way it then offers the text to ApplyCatalogueDefinition, whose result does not
        /// change the return value.
        /// </summary>
        internal bool SetFromProperties(StructBaseProperties gp, string name, double scale, GSAVersion version)
        {
            StructBaseProperties tsr = StructBaseProperties.Parse(name);
            if (tsr != null)
            {
                SectionProperties = tsr;
                // An existing definition is kept. The source only fills an empty definition.
                if (string.IsNullOrEmpty(DefinitionText))
                    DefinitionText = gp.ToString();
                ApplyCatalogueDefinition(name, version);
                return true;
            }
            // The fallback resets the generated and parseable flags, and on success the catalogue
            // step sees the new DefinitionText.
            if (SetPropertiesFromSource(gp, name, scale))
            {
                ApplyCatalogueDefinition(DefinitionText, version);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Tests the source against each property type in turn. Most types are rebuilt under the
        /// given name with lengths multiplied by scale, and DefinitionText is set from the result.
        /// It returns false only when the name does not parse and gp is null.
        /// </summary>
        internal bool SetPropertiesFromSource(StructBaseProperties gp, string name, double scale)
        {
            // Marking the result not parseable stops initSection from replacing these properties
            // by parsing the text.
            SectionGenerated = false;
            DefinitionParseable = false;
            StructBaseProperties parsed = StructBaseProperties.Parse(name);
            if (parsed != null)
            {
                SectionProperties = parsed;
                return true;
            }

            // The welded box is shared by reference with no scaling and keeps its own name.
            StructWeldedBox swb = gp as StructWeldedBox;
            if (swb != null)
            {
                SectionProperties = swb;
                DefinitionText = SectionProperties.ToString();
                return true;
            }
            GSACellularIBeam gcib = gp as GSACellularIBeam;
            if (gcib != null)
            {
                // Dimensions are scaled one by one. For example, with scale 0.001 a depth of 300
                // becomes 0.3, while the castellated flag is copied unchanged.
                SectionProperties = new GSACellularIBeam(name, gcib.h * scale, gcib.b * scale, gcib.tf * scale, gcib.tw * scale,
                            gcib.HoleSize * scale, gcib.Pitch * scale, gcib.Castelated);
                DefinitionText = SectionProperties.ToString();
                return true;
            }
            StructIProperties sip = gp as StructIProperties;
            if (sip != null)
            {
                SectionProperties = new StructIProperties(name, sip.h * scale, sip.b * scale, sip.tw * scale, sip.tf * scale, sip.r * scale);
                DefinitionText = SectionProperties.ToString();
                return true;
            }
            StructRHSProperties srhs = gp as StructRHSProperties;
            if (srhs != null)
            {
                // The last argument is derived as (r - tw) times scale.
                SectionProperties = new StructRHSProperties(name, srhs.h * scale, srhs.b * scale, srhs.tw * scale, srhs.tf * scale, srhs.r * scale, (srhs.r - srhs.tw) * scale);
                DefinitionText = SectionProperties.ToString();
                return true;
            }
            StructRectProperties srt = gp as StructRectProperties;
            if (srt != null)
            {
                SectionProperties = new StructRectProperties(name, srt.h * scale, srt.b * scale);
                DefinitionText = SectionProperties.ToString();
                return true;
            }
            StructAngleDoubleProperties sadp = gp as StructAngleDoubleProperties;
            if (sadp != null)
            {
                // The double types are copied without scaling and get a fixed definition text, so
                // scale is ignored for them.
                SectionProperties = new StructAngleDoubleProperties(sadp);
                DefinitionText = EncodedStringTable.GetString(18659);
                DefinitionParseable = false;
                return true;
            }
            StructAngleProperties sap = gp as StructAngleProperties;
            if (sap != null)
            {
                SectionProperties = new StructAngleProperties(name, sap.h * scale, sap.b * scale, sap.tw * scale, sap.tf * scale, sap.r * scale, sap.er * scale);
                DefinitionText = SectionProperties.ToString();
                return true;
            }
            StructChannelDoubleProperties scdp = gp as StructChannelDoubleProperties;
            if (scdp != null)
            {
                SectionProperties = new StructChannelDoubleProperties(scdp);
                DefinitionText = EncodedStringTable.GetString(18695);
                DefinitionParseable = false;
                return true;
            }
            StructCProperties scp = gp as StructCProperties;
            if (scp != null)
            {
                SectionProperties = new StructCProperties(name, scp.h * scale, scp.b * scale, scp.lipDepth * scale, scp.tw * scale, scp.r * scale);
                DefinitionText = SectionProperties.ToString();
                return true;
            }
            // StructChannelProperties is tested after StructChannelDoubleProperties and
            // StructCProperties. Checks on derived types must come first, or the more general
            // branch catches them.
            StructChannelProperties sixp = gp as StructChannelProperties;
            if (sixp != null)
            {
                SectionProperties = new StructChannelProperties(name, sixp.h * scale, sixp.b * scale, sixp.tw * scale, sixp.tf * scale, sixp.r * scale, sixp.er * scale);
                DefinitionText = SectionProperties.ToString();
                return true;
            }
            StructCHSProperties schsp = gp as StructCHSProperties;
            if (schsp != null)
            {
                SectionProperties = new StructCHSProperties(name, schsp.d * scale, schsp.t * scale);
                DefinitionText = SectionProperties.ToString();
                return true;
            }
            StructCircProperties scircp = gp as StructCircProperties;
            if (scircp != null)
            {
                SectionProperties = new StructCircProperties(name, scircp.d * scale);
                DefinitionText = SectionProperties.ToString();
                return true;
            }
            StructTapIProperties stip = gp as StructTapIProperties;
            if (stip != null)
            {
                SectionProperties = new StructTapIProperties(stip.Title, stip.Depth, stip.flangeWidth, stip.webThickness, stip.flangeThickness, stip.rootRadius, stip.toeRadius, stip.flangeSlope);
                DefinitionText = SectionProperties.ToString();
                return true;
            }
            StructTapTeeProperties sttp = gp as StructTapTeeProperties;
            if (sttp != null)
            {
                // The tapered tee takes the given name, but its dimensions are passed unscaled.
                SectionProperties = new StructTapTeeProperties(name, sttp.Depth, sttp.Width, sttp.webThicknessTop, sttp.webThicknessBottom, sttp.flangeThickness);
                DefinitionText = SectionProperties.ToString();
                return true;
            }
            StructUserCurveProperties sucp = gp as StructUserCurveProperties;
            if (sucp != null)
            {
                // The user-curve section is copied, and its definition text comes from the source
                // object rather than from the copy.
                SectionProperties = new StructUserCurveProperties(sucp);
                DefinitionText = gp.ToString();
                return true;
            }
            FreeformProperties sup = gp as FreeformProperties;
            if (sup != null)
            {
                SectionProperties = new FreeformProperties(sup);
                DefinitionText = sup.ToString();
                return true;
            }
            // Any other non-null type is shared without copying or scaling.
            if (gp != null)
            {
                SectionProperties = gp;
                DefinitionText = gp.ToString();
                return true;
            }
            return false;
        }
        /// <summary>
        /// Builds properties from a planar curve or a single-face brep. The shape is placed in the
        /// YZ plane, then recognised as a circle, a rectangle or a general perimeter. The generated
        /// and parseable flags are cleared before any check, so even a false return leaves them
        /// cleared.
        /// </summary>
        internal bool SetFromGeometry(GeometryBase gb, double tol, double angleTol)
        {
            SectionGenerated = false;
            DefinitionParseable = false;
            if (gb is Curve)
            {
                Curve c = (Curve)gb;
                // The curve is duplicated so that the transforms below do not move the caller's
                // geometry.
                c = c.DuplicateCurve();
                Plane pl = Plane.Unset;
                if (c.TryGetPlane(out pl) == false)
                    return false;
                // Circles are tested before the plane change and give circular properties with an
                // empty name and the circle's diameter.
                if (c.IsCircle(tol))
                {
                    Circle circ;
                    if (c.TryGetCircle(out circ))
                    {
                        SectionProperties = new StructCircProperties("", circ.Diameter);
                        DefinitionText = SectionProperties.ToString();
                        return true;
                    }
                }
                // Curves already lying in the YZ plane at x=0 are left alone. Flat XY curves at
                // z=0 are rotated into YZ, and other curves are mapped from their own plane.
                if (!(Math.Abs(pl.OriginX) <= tol && (pl.ZAxis.IsParallelTo(Vector3d.XAxis, angleTol) != 0)))
                {
                    if (Math.Abs(pl.OriginZ) < tol && (pl.ZAxis.IsParallelTo(Vector3d.ZAxis, angleTol) != 0))
                        c.Transform(Transform.ChangeBasis(Plane.WorldYZ, Plane.WorldXY));
                    else
                        c.Transform(Transform.ChangeBasis(Plane.WorldYZ, pl));
                }
                Point2d bb = ZenviNia.Geometry.BasicOpenNurbs.getRectangleSize(c, tol);
                // When a bounding size is found, the curve is treated as a rectangle with height
                // from Y and width from X. Otherwise it falls back to a general polyline
                // perimeter.
                if (bb != Point2d.Unset)
                {
                    // For example, a bounding size of (0.2, 0.5) gives height 0.5 and width 0.2.
                    SectionProperties = new StructRectProperties("", bb.Y, bb.X);
                    DefinitionText = SectionProperties.ToString();
                    return true;
                }
                Polyline pline = CurveUtils.processProfile(c, tol, tol, angleTol);
                // Any other outline becomes a perimeter section from one simplified polyline, and
                // its title is used as the definition text.
                SectionProperties = new StructGeoPerim(pline, 1);
                DefinitionText = SectionProperties.Title;
                return true;
            }
            else if (gb is Brep && ((Brep)gb).Faces.Count == 1)
            {
                Brep b = (Brep)gb;
                b = b.DuplicateBrep();
                // Shrinking the faces limits the edge set to the trimmed face before its loops are
                // read.
                b.Faces.ShrinkFaces();
                Plane pl = Plane.Unset;
                if (b.Faces[0].TryGetPlane(out pl, tol) == false)
                    return false;
                if (!(Math.Abs(pl.OriginX) <= tol && (pl.ZAxis.IsParallelTo(Vector3d.XAxis, angleTol) != 0)))
                {
                    if (Math.Abs(pl.OriginZ) < tol && (pl.ZAxis.IsParallelTo(Vector3d.ZAxis, angleTol) != 0))
                        b.Transform(Transform.ChangeBasis(Plane.WorldYZ, Plane.WorldXY));
                    else
                        b.Transform(Transform.ChangeBasis(Plane.WorldYZ, pl));
                }
                // Every edge touching the face is duplicated and joined into loops with tol, which
                // gives the outer boundary and any holes.
                int[] adjEdges = b.Faces[0].AdjacentEdges();
                List<Curve> crvs = new List<Curve>(adjEdges.Length);
                for (int i = 0; i < adjEdges.Length; i++)
                    crvs.Add(b.Edges[adjEdges[i]].DuplicateCurve());
                Curve[] joinedCrvs = Curve.JoinCurves(crvs, tol);
                int index = 0;
                // The longest joined loop is taken as the outer boundary and placed first. The
                // other loops follow as holes.
                double len = joinedCrvs[0].GetLength();
                for (int i = 1; i < joinedCrvs.Length; i++)
                {
                    double lenTemp = joinedCrvs[i].GetLength();
                    if (lenTemp > len)
                    {
                        len = lenTemp;
                        index = i;
                    }
                }
                List<Polyline> pline = new List<Polyline>();
                pline.Add(CurveUtils.processProfile(joinedCrvs[index], tol, tol, angleTol));
                for (int i = 0; i < joinedCrvs.Length; i++)
                {
                    if (i != index)
                        pline.Add(CurveUtils.processProfile(joinedCrvs[i], tol, tol, angleTol));
                }
                // This overload also takes tol, unlike the single-polyline perimeter built for
                // curves.
                SectionProperties = new StructGeoPerim(pline, tol, 1);
                DefinitionText = SectionProperties.Title;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Extrudes the section along a line into the active Rhino document and returns the new
        /// object's id, or Guid.Empty when nothing is added. The plane comes from the start of the
        /// line, the insertion point and the rotation.
        /// </summary>
        internal Guid AddExtrusionToDocument(Line ln, Point3d insPt, double rotation, Guid reference, ObjectAttributes loa, IfcCardinalPointReference loc)
        {
            if (SectionGenerated == false)
                initSection(true);
            if (SectionProperties != null)
            {
                LineCurve lnc = new LineCurve(ln);
                double scale = ZenviNia.SolviFen.SolviFen.mScaleToCAD;
                Plane pl = CurveUtils.localAxesPlane(lnc.Domain.Min, insPt, rotation, lnc);
                List<Curve> crvs = GetProfileCurves(loc);
                if (crvs == null)
                    return Guid.Empty;
                Extrusion ext = new Extrusion();
                // The path ends are multiplied by mScaleToCAD, and the plane's Z axis sets the
                // extrusion's up direction.
                Point3d from = ln.From * scale, to = ln.To * scale;
                ext.SetPathAndUp(from, to, pl.ZAxis);
                // Profiles are drawn in YZ and moved into XY for the extrusion, scaled by the same
                // CAD factor as the path ends.
                Transform xform = Transform.Scale(Point3d.Origin,scale) * Transform.ChangeBasis(Plane.WorldXY, Plane.WorldYZ);
                // The first curve is the outer profile and each later one is added as a hole.
                // HasCap decides whether the ends are capped.
                Curve outer = crvs[0];
                outer.Transform(xform);
                ext.SetOuterProfile(outer, HasCap);
                for (int i = 1; i < crvs.Count; i++)
                {
                    outer = crvs[i];
                    outer.Transform(xform);
                    ext.AddInnerProfile(outer);
                }
                if (ext.IsValid)
                {
                    // The old object is deleted only after the new extrusion proves valid, so a
                    // failure keeps the original.
                    if (reference != Guid.Empty)
                        RhinoDoc.ActiveDoc.Objects.Delete(reference, true);
                    // Supplied attributes are applied to the new object. Otherwise the document's
                    // defaults are used.
                    if (loa == null)
                        return RhinoDoc.ActiveDoc.Objects.AddExtrusion(ext);
                    else
                        return RhinoDoc.ActiveDoc.Objects.AddExtrusion(ext, loa);
                }
            }
            return Guid.Empty;
        }
        /// <summary>
        /// Maps each InsertPoint to the IfcCardinalPointReference of the same name.
        /// </summary>
        public static IfcCardinalPointReference convert(InsertPoint ip)
        {
            switch (ip)
            {
                case InsertPoint.BOTLEFT:
                    return IfcCardinalPointReference.BOTLEFT;
                case InsertPoint.BOTMID:
                    return IfcCardinalPointReference.BOTMID;
                case InsertPoint.BOTRIGHT:
                    return IfcCardinalPointReference.BOTRIGHT;
                case InsertPoint.CENTROID:
                    return IfcCardinalPointReference.CENTROID;
                case InsertPoint.DEFAULT:
                    return IfcCardinalPointReference.DEFAULT;
                case InsertPoint.MID:
                    return IfcCardinalPointReference.MID;
                case InsertPoint.MIDLEFT:
                    return IfcCardinalPointReference.MIDLEFT;
                case InsertPoint.MIDRIGHT:
                    return IfcCardinalPointReference.MIDRIGHT;
                case InsertPoint.TOPLEFT:
                    return IfcCardinalPointReference.TOPLEFT;
                case InsertPoint.TOPMID:
                    return IfcCardinalPointReference.TOPMID;
                case InsertPoint.TOPRIGHT:
                    return IfcCardinalPointReference.TOPRIGHT;
            }
            // Values with no case map to DEFAULT.
            return IfcCardinalPointReference.DEFAULT;
        }
        /// <summary>
        /// Sweeps the existing cross-section geometry along the curve. Unlike
        /// CreateGeometryAlongCurve it does not generate mGeom, so a null mGeom makes
        /// CreateSweptBrep return null.
        /// </summary>
        internal Brep CreateBrepAlongCurve(Curve at, Point3d pt, double rotation, double tol)
        {
            if (SectionGenerated == false)
                initSection(true);
            if (SectionProperties != null) 
                return CreateSweptBrep(SectionProperties.mGeom, at, pt, rotation, tol, mCardinalPoint, HasCap, Fillets);
            return null;
        }
        /// <summary>
        /// Places either the outer profile curve or the section brep on the local plane at
        /// parameter t of the curve. It returns null when gp is null or the chosen geometry cannot
        /// be made.
        /// </summary>
        internal static GeometryBase CreateSectionGeometry(StructBaseProperties gp, Curve at, double t, Point3d pt, double rotation, IfcCardinalPointReference loc, bool outer, bool fillets)
        {
            if (gp == null)
                return null;
            Plane localPlane = CurveUtils.localAxesPlane(t, pt, rotation, at);
            Point3d origin = localPlane.Origin;
            origin.Transform(ZenviNia.SolviFen.SolviFen.mXformFromCAD);
            localPlane = new Plane(origin, localPlane.XAxis, localPlane.YAxis);
            // Only the origin is converted from CAD units. The axes are kept as they are, and the
            // geometry is converted back to CAD by mXformToCAD.
            Transform tFrom = Transform.ChangeBasis(localPlane, Plane.WorldXY);
            // The outer flag picks a single profile curve. Otherwise the section brep is built and
            // transformed the same way.
            if (outer)
            {
                Curve c = gp.getOuterProfileCurveSI(loc, fillets);
                if (c == null)
                    return null;
                c.Transform(ZenviNia.SolviFen.SolviFen.mXformToCAD * tFrom);
                return c;
            }
            Brep b = gp.GetBrepSect(loc, fillets);
            if (b == null)
                return null;
            b.Transform(ZenviNia.SolviFen.SolviFen.mXformToCAD * tFrom);
            return b;
        }
        /// <summary>
        /// Places the outer profile at the start of the curve. Fillets are forced on here, and no
        /// CAD unit transform is applied. The curve is duplicated, so the properties' own curve is
        /// not moved.
        /// </summary>
        internal Curve GetAlongCurve(Curve c, Point3d pt, double ptR)
        {
            if (SectionGenerated == false)
                initSection(true);
            if (SectionProperties == null)
                return null;
            Curve crv = SectionProperties.getOuterProfileCurveSI(mCardinalPoint, true);
            if (crv == null)
                return null;
            crv = crv.DuplicateCurve();
            Transform t = Transform.ChangeBasis(CurveUtils.localAxesPlane(c.Domain.Min, pt, ptR, c), Plane.WorldXY);
            crv.Transform(t);
            return crv;
        }
        /// <summary>
        /// Builds a member along a curve: a stretched mesh for straight members when Mesh is on,
        /// otherwise a swept brep. Cross-section geometry is generated at tolerance 0.001 if it is
        /// missing.
        /// </summary>
        internal virtual GeometryBase CreateGeometryAlongCurve(Curve at, Point3d pt, double rotation, double tol, bool outer, IfcCardinalPointReference loc)
        {
            if (SectionGenerated == false)
                initSection(true);
            if (SectionProperties == null)
                return null;

            // The mesh path is used only for straight members. Curved members always get a swept
            // brep.
            if (at.IsLinear(tol) && Mesh == true)
            {
                Mesh m = SectionProperties.getMesh(loc == IfcCardinalPointReference.DEFAULT ? mCardinalPoint : loc, HasCap, Fillets);
                if (m != null)
                {
                    double length = at.GetLength();
                    // The section solid has unit length along X and is stretched to the member
                    // length before being placed.
                    Transform s = Transform.Scale(Plane.WorldXY, length, 1, 1);
                    Transform t = Transform.ChangeBasis(CurveUtils.localAxesPlane(at.Domain.Min, pt, rotation, at), Plane.WorldXY);
                    m.Transform(t * s);
                    return m;
                }
            }
            if (loc == IfcCardinalPointReference.DEFAULT)
                loc = mCardinalPoint;
            if (SectionProperties.mGeom == null)
                SectionProperties.genGeomXSect(true, 0.001);
            return CreateSweptBrep(SectionProperties.mGeom, at, pt, rotation, tol, loc, HasCap, Fillets);
        }
        /// <summary>
        /// Callers pass HasCap as outer, so this flag decides whether the end loops are capped. It
        /// returns null when the section, path, profiles or any sweep is missing.
        /// </summary>
        internal static Brep CreateSweptBrep(GeomXsect gp, Curve at, Point3d pt, double rotation, double tol, IfcCardinalPointReference loc, bool outer, bool fillets)
        {
            if (gp == null)
                return null;
            if (at == null)
                return null;
            Plane localPlane = CurveUtils.localAxesPlane(at.Domain.Min, pt, rotation, at);
            if (at.IsLinear(tol))
            {
                Brep b = gp.GetBrep(loc, outer, fillets);
                // Straight paths skip sweeping: the unit-length section brep is scaled to the path
                // length and then placed.
                b.Transform(Transform.ChangeBasis(localPlane, Plane.WorldXY) * Transform.Scale(Plane.WorldXY, at.GetLength(), 1, 1));
                // The orientation is normalised so that closed solids always face outward.
                if (b.SolidOrientation == BrepSolidOrientation.Inward)
                    b.Flip();
                return b;
            }
            // Curved paths are handled by sweeping each profile curve separately and collecting
            // the pieces for one join.
            List<Curve> crvs = gp.GetSectCurves(loc, fillets);
            if (crvs == null || crvs.Count < 1)
                return null;
            if (crvs[0] == null)
                return null;
            Brep brp = null;
            Transform t = Transform.ChangeBasis(localPlane, Plane.WorldXY);
            List<Curve> crvsl = new List<Curve>(), crvsr = new List<Curve>();
            List<Brep> breps = new List<Brep>();
            for (int i = 0; i < crvs.Count; i++)
            {
                Curve c = crvs[i];
                // Each profile is moved in place onto the local plane at the start of the path
                // before it is swept.
                c.Transform(t);
                brp = ZenviNia.SolviFen.SolviFen.sweepProfile(at, c, false, Vector3d.Unset, tol, RhinoDoc.ActiveDoc.ModelAngleToleranceRadians);
                if (brp == null)
                    return null;
                breps.Add(brp);
                if (outer)
                {
                    List<Curve> ncrvs = ZenviNia.Geometry.BasicOpenNurbs.GetNakedEdgeCurves(brp);
                    if (ncrvs != null)
                    {
                        Curve[] ccs = Curve.JoinCurves(ncrvs, tol);
                        // The first two joined naked loops are taken as the end caps, one for each
                        // end.
                        if (ccs.Length >= 2)
                        {
                            crvsl.Add(ccs[0]);
                            crvsr.Add(ccs[1]);
                        }
                    }
                }
            }
            if (outer)
            {
                // The left and right end loops are each made into planar faces and added to the
                // pieces. No right cap is built when the left cap fails.
                Brep[] bb = Brep.CreatePlanarBreps(crvsl, tol);
                if (bb != null)
                {
                    if (bb.GetUpperBound(0) >= 0)
                        breps.AddRange(bb);
                    bb = Brep.CreatePlanarBreps(crvsr, tol);
                    if (bb != null && bb.GetUpperBound(0) >= 0)
                        breps.AddRange(bb);
                }
            }
            // The join tolerance is slightly over twice tol, so sweep and cap edges that are each
            // off by tol still meet.
            Brep[] joinedBreps = Brep.JoinBreps(breps, 2.1 * tol);
            // Only the first joined brep is kept. If the join gives nothing, brp still holds the
            // last single sweep.
            if (joinedBreps != null && joinedBreps.Length > 0)
                brp = joinedBreps[0];
            if (brp == null)
                return null;
            // Kinked faces are split into smooth faces before the orientation check.
            brp.Faces.SplitKinkyFaces();
            if (brp.SolidOrientation == BrepSolidOrientation.Inward)
                brp.Flip();
            return brp;
        }
        /// <summary>
        /// Finds or creates the Rhino layer for this section, under the structure layer root and in
        /// the section's colour, and caches its index.
        /// </summary>
        public int get3DLayer(RhinoDoc doc)
        {
            // The layer index is cached after the first lookup. A negative value means not yet
            // resolved.
            if (mInd3DLayer >= 0)
                return mInd3DLayer;
            // The digit count of the largest id sets the name prefix width. For example, a largest
            // id of 250 gives 2.
            int ind = (int)Math.Floor(Math.Log10(Math.Max(analysisModel.Analysis.SectionProperties.Last, 1)));
            // The layer name is the generated name with two substrings removed, so it follows Def
            // and changes when the definition changes.
            mInd3DLayer = ZenviNia.SolviFen.SolviFen.findLayer(doc, genName(ind).Replace(EncodedStringTable.GetString(19514),"").Replace(EncodedStringTable.GetString(20321),""), StructureModel.LayerManager.layerRoot, true, objectColor).LayerIndex;
            return mInd3DLayer;
        }
        #endregion
        /// <summary>
        /// The list token is a fixed prefix followed by the section ID.
        /// </summary>
        public override string ListToken()
        {
            return EncodedStringTable.GetString(20393) + ID.ToString();
        }
    }
}
