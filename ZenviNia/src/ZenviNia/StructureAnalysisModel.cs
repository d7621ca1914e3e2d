/*
 * Reads and writes a structural analysis model held in the Analysis stores. Tab-separated text
 * records from the clipboard, a file or a program session go through ParseRecord and
 * CreateObjectFromFields into those stores. BakeModel writes the model back to a session through
 * GSAComAuto.GwaCommand, to a text buffer, or to both: InitializeBake runs first, then the Bake
 * steps in a fixed order. Other methods draw the stored objects into a Rhino document, show or
 * select them through saved lists, and convert the model to IFC. The static ggBasic.ni number
 * format is shared state that several methods change and restore.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;

using Rhino;
using Rhino.DocObjects;
using Rhino.Commands;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;

using ZenviNia.Ifc;
using ZenviNia.Structure;
using ZenviNia.Utilities;

using ZenviNia.Structure.StructLoads;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.GSA.Results;
using ZenviNia.Structure.GSA;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;

using Rhino.UI;


namespace ZenviNia
{
   namespace Structure
   {
        public partial class StructureAnalysisModel : StructureModel
        {
            /// <summary>
            /// Set once by the static constructor from fixed entries of the encoded string table.
            /// UserStringKey is the user-string key that links a Rhino object to a model record;
            /// its value is cut at the first '@' and parsed back into a node or an element.
            /// ImportFileFilter is handed to the file picker, WriterName starts the summary printed
            /// after a file is written, and LayerName names the root layer looked up when baked
            /// objects are cleared and appears in the file-write error text.
            /// </summary>
            internal static string LeadingText;
            internal static string ImportFileFilter;
            internal static string WriterName;
            internal static string OutputFooter;
            internal static string UserStringKey;
            internal static string LayerName;
            /// <summary>
            /// Project settings copied in by parseProjectSettings. InitializeBake writes each one
            /// that is not null, both as a SET command to the session and as a line of the text
            /// buffer, so a null setting produces no record at all in either target.
            /// </summary>
            internal GsaTolerance Tolerance;
            internal GsaLocation Location;
            internal GsaSpecBridge SpecBridge;
            internal GsaCodeSteel SteelDesignCode;
            internal GsaCodeConcrete ConcreteDesignCode;
            internal GsaCodeLoad LoadDesignCode;
            internal bool IncludeHidden;

            /// <summary>
            /// Static constructor. It runs once, before the first use of the type, so the static
            /// strings are filled before any import, bake, selection or file write reads them. Each
            /// value comes from a fixed index of the string table.
            /// </summary>
            static StructureAnalysisModel()
            {
                LeadingText = EncodedStringTable.GetString(54446);
                ImportFileFilter = EncodedStringTable.GetString(54565);
                WriterName = EncodedStringTable.GetString(54662);
                OutputFooter = EncodedStringTable.GetString(55109);
                UserStringKey = EncodedStringTable.GetString(55123);
                LayerName = EncodedStringTable.GetString(55125);
            }

            /// <summary>
            /// Carrier for optional project settings passed to a bake through
            /// BakeOptions.ProjectSettings. Every field left null clears the matching setting of
            /// the model when parseProjectSettings copies it, so handing over this object replaces
            /// all seven settings together rather than merging them with the model's current ones.
            /// </summary>
            public class GSAProjectSettings
            {
                public ModelInformation mModelInformation = null;
                public GsaLocation mLocation = null;
                public GsaTolerance mTolerance = null;
                public GsaSpecBridge mSpecBridge = null;
                public GsaCodeSteel mSteelDesignCode = null;
                public GsaCodeConcrete mConcDesignCode = null;
                public GsaCodeLoad mLoadDesignCode = null;
                public GSAProjectSettings() { }
            }
            /// <summary>
            /// Copies every setting from a onto the model. Each if/else ends the same as a plain
            /// assignment, so a null field sets the model's value to null. A null a leaves all
            /// settings unchanged. Because ModelInfo can be set to null here, InitializeBake then
            /// writes no GSA_INFO record for that bake.
            /// </summary>
            private void parseProjectSettings(GSAProjectSettings a)
            {
                if (a != null)
                {
                    if (a.mModelInformation != null)
                        ModelInfo = a.mModelInformation;
                    else
                        ModelInfo = null;
                    if (a.mLocation != null)
                       Location = a.mLocation;
                    else
                        Location = null;
                    if (a.mTolerance != null)
                        Tolerance = a.mTolerance;
                    else
                        Tolerance = null;
                    if (a.mSpecBridge != null)
                        SpecBridge = a.mSpecBridge;
                    else
                        SpecBridge = null;
                    if (a.mSteelDesignCode != null)
                        SteelDesignCode = a.mSteelDesignCode;
                    else
                        SteelDesignCode = null;
                    if (a.mConcDesignCode != null)
                        ConcreteDesignCode = a.mConcDesignCode;
                    else
                        ConcreteDesignCode = null;
                    if (a.mLoadDesignCode != null)
                        LoadDesignCode = a.mLoadDesignCode;
                    else
                        LoadDesignCode = null;
                }
            }
            /// <summary>
            /// Per-bake state shared by the Bake steps. BakeModel creates a fresh one on every
            /// call, so the spring cache only merges identical support stiffnesses within one bake,
            /// and springs made in an earlier bake are not looked up again.
            /// </summary>
            public class BakeFactory
            {
                /// <summary>
                /// Key is the six support stiffnesses of a node joined with ';'; the value is the
                /// spring that BakeNodes created and wrote for that combination, so later nodes
                /// with the same key reuse its ID.
                /// </summary>
                internal Dictionary<string, StructPropSpring> SpringCache = new Dictionary<string, StructPropSpring>();
            }
            /// <summary>
            /// Seven unit texts gathered during one bake. InitializeBake fills six of them from the
            /// session's replies; BakeModel then replaces any of them with a U_ line when the
            /// matching unit in BakeOptions.UnitSettings is not Default. At the end the texts go to
            /// the text buffer and the non-empty ones are sent to the session with SET.
            /// </summary>
            internal class BakeUnitText
            {
                internal string ForceUnits
                {
                    get
                    {
                        return forceUnits;
                    }
                    set
                    {
                        forceUnits = value;
                    }
                }
                internal string LengthUnits
                {
                    get
                    {
                        return lengthUnits;
                    }
                    set
                    {
                        lengthUnits = value;
                    }
                }
                internal string ProjectUnits
                {
                    get
                    {
                        return projectUnits;
                    }
                    set
                    {
                        projectUnits = value;
                    }
                }
                internal string SectionUnits
                {
                    get
                    {
                        return sectionUnits;
                    }
                    set
                    {
                        sectionUnits = value;
                    }
                }
                internal string StressUnits
                {
                    get
                    {
                        return stressUnits;
                    }
                    set
                    {
                        stressUnits = value;
                    }
                }
                internal string MassUnits
                {
                    get
                    {
                        return massUnits;
                    }
                    set
                    {
                        massUnits = value;
                    }
                }
                internal string TemperatureUnits
                {
                    get
                    {
                        return temperatureUnits;
                    }
                    set
                    {
                        temperatureUnits = value;
                    }
                }

                /// <summary>
                /// All seven start as empty strings. An unset unit is therefore skipped by the
                /// IsNullOrEmpty checks before SET in BakeModel, but still gives an empty line in
                /// the text buffer, because the buffer appends all seven unconditionally.
                /// </summary>
                string forceUnits = "", lengthUnits = "", projectUnits = "", sectionUnits = "", stressUnits = "", massUnits = "", temperatureUnits = "";
            }

            /// <summary>
            /// Model heading record. Its text form is a tab-separated line keyed GSA_INFO;
            /// FromFields reads the same layout back, so ToString and FromFields must keep the
            /// field order in step.
            /// </summary>
            public class ModelInformation
            {
                public string Title { get { return title; } set { title = value; } }
                public string SubTitle { get { return subTitle; } set { subTitle = value; } }
                /// <summary>
                /// calcHeader, secondaryJobReference and initials have no public properties. The
                /// five-argument constructor and FromFields set them, ToString writes them, and
                /// ConvertToIfc uses calcHeader as the building description.
                /// </summary>
                internal string calcHeader = null;
                public string JobNumber { get { return jobNumber; } set { jobNumber = value; } }
                internal string secondaryJobReference = null;
                internal string initials = null;
                string title = "", subTitle = "", jobNumber = "";

                public ModelInformation() { }
                /// <summary>
                /// The jobnumber argument is stored in secondaryJobReference, not in JobNumber, so
                /// a record read back through FromFields leaves JobNumber as an empty string and
                /// only the secondary reference carries the value.
                /// </summary>
                public ModelInformation(string title, string subtitle, string calcHeader, string jobnumber, string initials)
                {
                    Title = title;
                    SubTitle = subtitle;
                    this.calcHeader = calcHeader;
                    secondaryJobReference = jobnumber;
                    this.initials = initials;
                }
                /// <summary>
                /// Six tab-separated fields in a fixed order, the order FromFields reads: keyword,
                /// Title, SubTitle, calcHeader, secondaryJobReference, initials. For Title "Deck",
                /// SubTitle "Span 2", calcHeader "Calc", reference "J1" and initials "AB" the line
                /// is those values after GSA_INFO, joined by tabs. A null field concatenates as an
                /// empty field, so the count stays at six.
                /// </summary>
                public override string ToString()
                {
                    return "GSA_INFO" + "\t" + Title + "\t" + SubTitle + "\t" + calcHeader + "\t" + secondaryJobReference + "\t" + initials;
                }
                /// <summary>
                /// Splits a raw line with StructObj.getFields and passes the fields on, so Parse
                /// and FromFields accept exactly the same records and give the same result for
                /// them.
                /// </summary>
                internal static ModelInformation Parse(string str)
                {
                    return FromFields(StructObj.getFields(str));
                }
                /// <summary>
                /// Returns null for a null list or for a first field other than GSA_INFO, compared
                /// without case after TruncateAtMarker cuts the field at its marker. Fields 1 to 4
                /// are read directly. Only the sixth field, the initials, may be absent, and then
                /// it becomes an empty string.
                /// </summary>
                internal static ModelInformation FromFields(List<string> vs_)
                {
                    if (vs_ != null && string.Compare(TextParsing.TruncateAtMarker(vs_[0]), "GSA_INFO", true) == 0)
                    {
                        string tmp = "";
                        if (vs_.Count > 5)
                            tmp = vs_[5];
                        return new ModelInformation(vs_[1], vs_[2], vs_[3], vs_[4], tmp);
                    }
                    else
                        return null;
                }
            }
            /// <summary>
            /// Case-insensitive text map. AddTranslation and Translate normalise a name the same
            /// way: trim, lower-case, then ggBasic.ASCII. After AddTranslation(" Steel ", "S355 "),
            /// Translate("STEEL") gives "S355". Translate("Timber") finds nothing and returns
            /// "Timber" exactly as passed, without the normalisation.
            /// </summary>
            internal class NameMap
            {
                internal void AddTranslation(string a, string b)
                {
                    // The dictionary indexer overwrites an existing key, so a name given twice
                    // keeps the replacement from its last line.
                    translations[ggBasic.ASCII(a.ToLower().Trim())] = b.Trim();
                }
                internal string Translate(string a)
                {
                    string b = ggBasic.ASCII(a.ToLower().Trim());
                    string c = "";
                    if (translations.TryGetValue(b, out c))
                        return c;
                    else
                        return a;
                }
                Dictionary<string, string> translations = new Dictionary<string, string>();
            }
            /// <summary>
            /// Reads a map from a file of "name,replacement" lines (a tab also separates). An
            /// empty file name gives an empty map; with report set, a file that cannot be found
            /// is reported and also gives an empty map.
            /// </summary>
            internal static NameMap ReadNameMap(string fileName, bool report)
            {
                // The map is created before the checks so that every return path hands back a
                // usable map, empty when there is no file name or no file.
                NameMap map = new NameMap();
                if (string.IsNullOrEmpty(fileName))
                    return map;
                if (!File.Exists(fileName))
                {
                    if (report)
                        ggBasic.printMessage(fileName + " not found");
                    return map;
                }
                foreach (string line in File.ReadAllLines(fileName))
                {
                    // The split count of 2 cuts only at the first comma or tab, so the replacement
                    // keeps any later separators: "steel, S355, grade" maps "steel" to "S355,
                    // grade". A line with no separator, or with a blank name before it, is
                    // skipped.
                    string[] fields = line.Split(new char[] { ',', '\t' }, 2);
                    if (fields.Length == 2 && fields[0].Trim() != "")
                        map.AddTranslation(fields[0], fields[1]);
                }
                return map;
            }
            /// <summary>
            /// Options for ConvertToIfc. NodeNameFilter and ElementNameFilter are file names handed
            /// to ReadNameMap; when one is empty its map is empty and no name is translated through
            /// it. The public flags decide whether an analysis model is generated at all.
            /// </summary>
            public class ConvertToIfcOptions
            {
                public bool IgnoreDummyElements = true, VerticalElementsAsColumns = true, GenerateStructureAnalysis = true, MergeAdjacentCurveElements = true;
                internal string NodeNameFilter = "", ElementNameFilter = "";
                internal bool UseDefaults = false;
            }
            internal enum ExportMode { Standard, Extended, Legacy }
            /// <summary>
            /// Copy constructor. It chains to the tolerance constructor with the source's node
            /// tolerance, so tolerances and DocOptions are set up as for a new model, and then
            /// replaces Analysis with a StructureModelData built for this model from the source's
            /// data.
            /// </summary>
            internal StructureAnalysisModel(StructureAnalysisModel a) : this(a.Analysis.NodeTolerance)
            {
                Analysis = new StructureModelData(this, a.Analysis);
            }
            
            /// <summary>
            /// Settings for one bake. ComAuto null means there is no program session and only text
            /// is produced; OutputText null means no text is produced. BakeModel copies the
            /// caller's options into a fresh instance, so the buffers it fills belong to that copy.
            /// </summary>
            public class BakeOptions
            {
                /// <summary>
                /// The public constructor leaves ComAuto null and OutputText null, and asks
                /// GSAComAuto for the version to target.
                /// </summary>
                public BakeOptions() { Version = GSAComAuto.DetectVersion(); }
                /// <summary>
                /// Used by BakeModel. a is the session, b picks a new file over clearing the open
                /// one, c asks for a text buffer and d writes objects regardless of status. Version
                /// keeps its field default of v10 here, so the caller sets it afterwards.
                /// </summary>
                internal BakeOptions(GSAComAuto a, bool b, bool c, bool d)
                {
                    ComAuto = a;
                    if (c)
                        OutputText = new StringBuilder();
                    NewFile = b;
                    BakeAll = d;
                    SummaryText = new StringBuilder();
                }
                /// <summary>
                /// Copy constructor. The settings are copied, but OutputText and SummaryText start
                /// empty, and OutputText exists only if the source had one. CommaDelimeter keeps
                /// its default of false.
                /// </summary>
                public BakeOptions(BakeOptions options)
                {
                    ComAuto = options.ComAuto;
                    Version = options.Version;
                    UnitSettings = options.UnitSettings;
                    ProjectSettings = options.ProjectSettings;
                    PlaceInClipboard = options.PlaceInClipboard;
                    NewFile = options.NewFile;
                    BakeAll = options.BakeAll;
                    if (options.OutputText != null)
                        OutputText = new StringBuilder();
                    SummaryText = new StringBuilder();
                    DocumentPath = options.DocumentPath;
                    TemplatePath = options.TemplatePath;
                }
                public GSAComAuto ComAuto { get { return comAuto; } set { comAuto = value; } }
                public GSAVersion Version { get { return version; } set { version = value; } }
                /// <summary>
                /// With BakeAll true, the Bake steps that check status write objects of any status;
                /// with false, they write only ACTIVE ones. NewFile true starts a new file in the
                /// session; false deletes every record of the open model instead.
                /// </summary>
                public bool BakeAll = true, NewFile = true, PlaceInClipboard = false;
                /// <summary>
                /// Receives every written record as a line. BakeModel puts its whole text on the
                /// clipboard and, when there is no session, writes it to DocumentPath.
                /// </summary>
                internal System.Text.StringBuilder OutputText = null;
                /// <summary>
                /// Collects short count pieces from the Bake steps; BakeModel prints it at the end
                /// without its first two characters.
                /// </summary>
                internal StringBuilder SummaryText = new StringBuilder();
                public string DocumentPath = "", TemplatePath = "";
                /// <summary>
                /// Used only when there is no session: it picks the comma number format for the
                /// text. With a session InitializeBake always uses the dot format.
                /// </summary>
                public bool CommaDelimeter { get { return commaDelimiter; } set { commaDelimiter = value; } }
                public Units UnitSettings = null;
                public GSAProjectSettings ProjectSettings = null;
                private GSAComAuto comAuto = null;
                private GSAVersion version = GSAVersion.v10;
                private bool commaDelimiter = false;
            }
            /// <summary>
            /// Starts as an empty ModelInformation, so a bake writes a GSA_INFO record with empty
            /// fields unless project settings or an imported GSA_INFO line replace it.
            /// </summary>
            internal ModelInformation ModelInfo = new ModelInformation();
            /// <summary>
            /// Filled by ParseRecord with the node and 1D result lines it recognises;
            /// ClearBakedObjects empties it.
            /// </summary>
            internal ResultDatabase Results = new ResultDatabase();
            /// <summary>
            /// Tolerance constructor. DocOptions is read before it is replaced: if the base
            /// constructor already set one, DistanceTol takes its pointTol, and only then is a
            /// fresh StructDocOptions installed. AngleCosTol starts as the cosine of one degree,
            /// about 0.99985, until a PREF_UNIT_ROTATION line changes it.
            /// </summary>
            internal StructureAnalysisModel(double a) : base(a)
            {
                if (DocOptions != null)
                    DistanceTol = DocOptions.pointTol;
                IsReady = true; AngleCosTol = Math.Cos(Math.PI / 180.0);
                DocOptions = new StructDocOptions();
            }
            internal bool IsReady = true;
            internal int Counter = 1;
            #region Clipboard Methods
            private BakeUnitText InitializeBake(GSAComAuto a, BakeOptions b)
            {
                BakeUnitText c = new BakeUnitText();
                // Built from the model's node tolerance. Its text form is the tolerance record
                // sent to the session and written to the text buffer below.
                GsaTolerance curTol = new GsaTolerance(Analysis.NodeTolerance);
                if (a != null)
                {
                    // The session is set to the EN_GB locale below, so the dot format is chosen to
                    // match the numbers that every later ToString writes. BakeModel saves the
                    // previous format and restores it after the session work.
                    ggBasic.ni = ggBasic.niDOT;
                    if (b.NewFile)
                        a.NewFile();
                    else
                        a.Delete("ALL");
                    // b.ComAuto is the same session as a when BakeModel calls this, since
                    // BakeModel builds b from the same options.
                    b.ComAuto.SetLocale(Gsa_10_0.Locale.LC_EN_GB);
                    // Each GET reply is cast to string and kept. These replies are what BakeModel
                    // sends back at the end unless UnitSettings overrides them.
                    c.ForceUnits = (string)a.GwaCommand("GET,UNIT_LENGTH");
                    c.LengthUnits = (string)a.GwaCommand("GET,UNIT_DATA,LENGTH");
                    c.ProjectUnits = (string)a.GwaCommand("GET,UNIT_DATA,DISP");
                    c.SectionUnits = (string)a.GwaCommand("GET,UNIT_DATA,FORCE");
                    c.StressUnits = (string)a.GwaCommand("GET,UNIT_DATA,STRESS");
                    c.MassUnits = (string)a.GwaCommand("GET,UNIT_DATA,MASS");
                    // The tolerance record goes to the session before the settings records; the
                    // text buffer receives the same record further down, after the location.
                    a.GwaCommand("SET," + curTol.ToString());
                    // Five further fixed commands from the string table follow, all sent before
                    // any object is written.
                    a.GwaCommand(EncodedStringTable.GetString(4648));
                    a.GwaCommand(EncodedStringTable.GetString(4684));
                    a.GwaCommand(EncodedStringTable.GetString(5562));
                    a.GwaCommand(EncodedStringTable.GetString(5768));
                    a.GwaCommand(EncodedStringTable.GetString(5934));
                }
                else
                    ggBasic.ni = (b.CommaDelimeter ? ggBasic.niCOMMA : ggBasic.niDOT);
                // Project settings are applied only now, after the session has been cleared or
                // renewed, and they overwrite the model's own settings, ModelInfo included.
                if (b.ProjectSettings != null)
                    parseProjectSettings(b.ProjectSettings);
                // ModelInfo, location, bridge specification and design codes each go to both
                // targets when present; with no session only the text buffer receives them.
                if (ModelInfo != null)
                {
                    if (a != null)
                        a.GwaCommand("SET," + ModelInfo.ToString());
                    if (b.OutputText != null)
                        b.OutputText.Append(ModelInfo.ToString() + '\n');
                }
                if (Location != null)
                {
                    if (a != null)
                        a.GwaCommand("SET," + Location.ToString());
                    if (b.OutputText != null)
                        b.OutputText.Append(Location.ToString() + '\n');
                }
                // The tolerance line is appended to the text buffer here, between location and
                // bridge specification.
                if(b.OutputText != null)
                    b.OutputText.Append(curTol.ToString() + '\n');
                if (SpecBridge != null)
                {
                    if (a != null)
                        a.GwaCommand("SET," + SpecBridge.ToString());
                    if (b.OutputText != null)
                        b.OutputText.Append(SpecBridge.ToString() + '\n');
                }
                if(SteelDesignCode != null)
                {
                    // The steel and concrete design codes are written in the form of the target
                    // version.
                    string tmpStr = SteelDesignCode.ToString(b.Version);
                    if (a != null)
                        a.GwaCommand("SET," + tmpStr);
                    if (b.OutputText != null)
                        b.OutputText.Append(tmpStr + '\n');
                }
                if (ConcreteDesignCode != null)
                {
                    string tmpStr = ConcreteDesignCode.ToString(b.Version);
                    if (a != null)
                        a.GwaCommand("SET," + tmpStr);
                    if (b.OutputText != null)
                        b.OutputText.Append(tmpStr + '\n');
                }
                if (LoadDesignCode != null)
                {
                    string tmpStr = LoadDesignCode.ToString();
                    if (a != null)
                        a.GwaCommand("SET," + LoadDesignCode.ToString(b.Version));
                    if (b.OutputText != null)
                        b.OutputText.Append(tmpStr + '\n');
                }
                // Alignments whose extra text carries the braced tag are blanked before anything
                // is written. Every index from 1 to HIGHEST is checked with EXIST first, so a
                // missing index costs one query and is then passed over.
                if (a != null)
                {
                    int his = (int)a.GwaCommand("HIGHEST,ALIGN");
                    for (int curAlign = 1; curAlign <= his; curAlign++)
                    {
                        if (Convert.ToBoolean(a.GwaCommand("EXIST,ALIGN," + curAlign.ToString())))
                        {
                            MarkerRecord curA = MarkerRecord.Parse((string)a.GwaCommand("GET,ALIGN," + curAlign.ToString()));
                            if (TextParsing.LookupBracedValue(curA.extraText, EncodedStringTable.GetString(7031)) != null)
                                a.GwaCommand("BLANK,ALIGN," + curAlign.ToString());
                        }
                    }
                }
                return c;
            }
            internal string BuildFileHeader(GSAVersion a)
            {
                DateTime curTime = DateTime.Now;
                // Builds the SET_AT header line: the target version, this assembly's version, the
                // product name and the current time in STEP date format, separated by tabs and
                // followed by two fixed texts from the string table. BakeModel puts it only at the
                // top of the text buffer.
                return "SET_AT\t" + a.ToString() + "\tVERSION\t" + ggAssembly.Version + "\tPROGRAM\t" + ErrorMessages.ProductName + "\tDATE\t" + IfcDateTime.FormatSTEP(curTime) + EncodedStringTable.GetString(1093) + EncodedStringTable.GetString(1119);
            }
            /// <summary>
            /// Returns an empty string, so appending it after the last object adds nothing to the
            /// text buffer.
            /// </summary>
            internal string BakeFooter()
            {
                return "";
            }
            #endregion

            #region Interface Methods
            /// <summary>
            /// Tries each record parser in turn and returns on the first match, so the order of the
            /// checks decides which parser claims a line. Returns false for an unrecognised line,
            /// and also for a line whose parse threw; in that case the message is appended to e.
            /// </summary>
            bool ParseRecord(string a, StructObj.STATUS b, List<GSANode> c, List<GSAElement> d, ref List<string> e)
            {
                try
                {
                    // A line that splits into no fields returns false at once, before any parser
                    // runs.
                    List<string> vs_ = TextParsing.SplitTabDelimitedLine(a);
                    if (vs_.Count < 1)
                        return false;
                    // Node, element and the other model objects are tried before model info and
                    // results, so a line that one of the object parsers accepts never reaches the
                    // result parsers.
                    StructObj curSO = CreateObjectFromFields(vs_);
                    if (curSO != null)
                    {
                        // Status is set on every recognised object, but only nodes and elements go
                        // to the caller's lists; every other object has already been stored by
                        // CreateObjectFromFields.
                        curSO.Status = b;
                        if (curSO is GSAElement curE)
                            d.Add(curE);
                        else if (curSO is GSANode curN)
                            c.Add(curN);
                        return true;
                    }
                    // Each GSA_INFO line replaces ModelInfo, so with several such lines in one
                    // input the last one wins.
                    ModelInformation curMI = ModelInformation.FromFields(vs_);
                    if (curMI != null)
                    {
                        ModelInfo = curMI;
                        return true;
                    }
                    // The result parsers are tried in a fixed order and append to the matching
                    // list in Results in the order the lines arrive.
                    GSANodeDisplacement nd = GSANodeDisplacement.ParseDisplacement(vs_);
                    if (nd != null)
                    {
                        Results.NodeDisplacementList.Add(nd);
                        return true;
                    }
                    GSANodeRotation nr = GSANodeRotation.ParseRotation(vs_);
                    if (nr != null)
                    {
                        Results.NodeRotationList.Add(nr);
                        return true;
                    }
                    GSANodeReactionForce nrf = GSANodeReactionForce.ParseReactionForce(vs_);
                    if (nrf != null)
                    {
                        Results.NodeReactionForceList.Add(nrf);
                        return true;
                    }
                    GSANodeReactionMoment nrm = GSANodeReactionMoment.ParseReactionMoment(vs_);
                    if (nrm != null)
                    {
                        Results.NodeReactionMomentList.Add(nrm);
                        return true;
                    }
                    GSA1DForce r1f = GSA1DForce.ParseForce1D(vs_);
                    if (r1f != null)
                    {
                        Results.CurveElementForceList.Add(r1f);
                        return true;
                    }
                    GSA1DMoment r1m = GSA1DMoment.ParseMoment1D(vs_);
                    if (r1m != null)
                    {
                        Results.CurveElementMomentList.Add(r1m);
                        return true;
                    }
                    // A version line or a doctype line means the text is a whole file rather than
                    // clipboard records, so parsing stops with an exception; the catch below turns
                    // it into a problem message.
                    string keyword = TextParsing.TruncateAtMarker(vs_[0]);
                    if (string.Compare(keyword, "GSA_VERSION", true) == 0)
                        throw (new System.Exception("This Rhino object is not a valid clipboard for GSA."));
                    if (string.Compare(keyword, "<DOCTYPE", true) == 0)
                        throw (new System.Exception("This Rhino object is not a valid clipboard for GSA."));
                    // A PROP_SEC line that reaches this point changes the section property already
                    // stored at the index in field 1; when there is none, the line counts as
                    // unrecognised and returns false.
                    if (0 == String.Compare(keyword, "PROP_SEC", true))
                    {
                        // A non-numeric index throws here, and the catch turns it into a problem
                        // message.
                        int index = int.Parse(vs_[1]);
                        GSASectionProperty tmpProp = Analysis.SectionProperties[index];
                        if (tmpProp == null)
                            return false;
                        if (tmpProp.SectionProperties == null)
                        {
                            // initSection(true) is asked to build the base properties first; a
                            // blank StructBaseProperties is used only if that leaves them null, so
                            // the modifiers below always have an object to act on.
                            tmpProp.initSection(true);
                            if (tmpProp.SectionProperties == null)
                                tmpProp.SectionProperties = new StructBaseProperties();
                        }
                        tmpProp.HasAnalysis = true;
                        // Each property comes as a pair of fields: a modifier and then an absolute
                        // value. A nonzero modifier scales the existing value and a zero modifier
                        // replaces it. For example, mod 0.5 turns A = 200 into 100, while mod 0
                        // with value 150 sets A to 150.
                        double mod = double.Parse(vs_[2], ggBasic.ni);
                        if (mod != 0)
                            tmpProp.SectionProperties.A *= mod;
                        else
                            tmpProp.SectionProperties.A = double.Parse(vs_[3], ggBasic.ni);
                        mod = double.Parse(vs_[4], ggBasic.ni);
                        if (mod != 0)
                            tmpProp.SectionProperties.Iyy *= mod;
                        else
                            tmpProp.SectionProperties.Iyy = double.Parse(vs_[5], ggBasic.ni);
                        mod = double.Parse(vs_[6], ggBasic.ni);
                        if (mod != 0)
                            tmpProp.SectionProperties.Izz *= mod;
                        else
                            tmpProp.SectionProperties.Izz = double.Parse(vs_[7], ggBasic.ni);
                        mod = double.Parse(vs_[8], ggBasic.ni);
                        if (mod != 0)
                            tmpProp.SectionProperties.It *= mod;
                        else
                            tmpProp.SectionProperties.It = double.Parse(vs_[9], ggBasic.ni);
                        // The shear areas differ from the other pairs: their absolute field is a
                        // ratio of A, and A has already been updated above. With A set to 150 and
                        // a field value of 0.8, Asy becomes 120.
                        mod = double.Parse(vs_[10], ggBasic.ni);
                        if (mod != 0)
                            tmpProp.SectionProperties.Asy *= mod;
                        else
                            tmpProp.SectionProperties.Asy = double.Parse(vs_[11], ggBasic.ni) * tmpProp.SectionProperties.A;
                        mod = double.Parse(vs_[12], ggBasic.ni);
                        if (mod != 0)
                            tmpProp.SectionProperties.Asz *= mod;
                        else
                            tmpProp.SectionProperties.Asz = double.Parse(vs_[13], ggBasic.ni) * tmpProp.SectionProperties.A;
                        return true;
                    }
                    else if (0 == String.Compare(keyword, "PREF_UNIT_ROTATION", true))
                    {
                        // The field is used directly as an angle in radians, and its cosine
                        // becomes the tolerance for comparing directions.
                        AngleCosTol = Math.Cos(double.Parse(vs_[1], ggBasic.ni));
                        return true;
                    }
                    if (0 == String.Compare(keyword, "UNIT_DATA", true))
                    {
                        // The raw line a is passed, and ParseUnitsRecord splits it again. The
                        // scales it sets in ScaleFactors2 apply to geometry and load lines parsed
                        // after it, so the unit line has to come before them in the input.
                        ParseUnitsRecord(this, a, ScaleFactors2);
                        return true;
                    }
                    return false;
                }
                catch (System.Exception ex)
                {
                    // Any exception ends up here, including a failed number parse or a field index
                    // past the end of a short line. The message uses ex.ToString(), so it carries
                    // the stack trace, and the line is reported to the caller as not parsed.
                    string msg = "Exception processing for " + a + " : " + ex.ToString();
                    e.Add(msg);
                }
                return false;
            }
            /// <summary>
            /// The while loop runs at most once and works as a guarded if: when the access check
            /// fails, nothing is parsed and the method returns false. Lines that no parser accepts
            /// are kept in Analysis.Names so that they are not lost.
            /// </summary>
            internal bool ParseRecordList(List<string> a, StructObj.STATUS b, bool c, ref List<string> d)
            {
                // The access check runs once per call; when it passes, every line is parsed in a
                // single pass and the method returns true.
                CommandHelper.ResultCode curState = CommandHelper.AccessChecker.bnx();
                while (curState == CommandHelper.ResultCode.cgc)
                {
                    // Nodes and elements from all lines are gathered first and registered together
                    // after the loop, so each store is resized only once.
                    List<GSANode> nodes = new List<GSANode>();
                    List<GSAElement> elements = new List<GSAElement>();
                    foreach (string curLin in a)
                    {
                        string ln = curLin;
                        // d collects the messages of lines whose parse threw; since ParseRecord
                        // then returns false, those lines also land in Analysis.Names.
                        if (!ParseRecord(ln, b, nodes, elements, ref d))
                            Analysis.Names.Add(ln);
                    }
                    RegisterParsedObjects(nodes, elements);
                    return true;
                }
                return false;
            }
            /// <summary>
            /// Each store is resized to the objectId of the last parsed item. This assumes the
            /// records arrived in ascending id order; if a later record had a smaller id, the store
            /// would be sized too small for the earlier ones.
            /// </summary>
            internal void RegisterParsedObjects(List<GSANode> a, List<GSAElement> b)
            {
                // An empty list is skipped, so a store is never resized from an item that does not
                // exist. With nodes parsed in the order 1, 2, 7, GsaNodes is resized to 7 and each
                // node is then added.
                if (a.Count > 0)
                {
                    Analysis.GsaNodes.resize(a[a.Count - 1].objectId);
                    foreach (GSANode curN in a)
                        Analysis.AddNode(curN);
                }
                if (b.Count > 0)
                {
                    Analysis.Elements.resize(b[b.Count - 1].objectId);
                    foreach (GSAElement curE in b)
                        Analysis.AddElement(curE);
                }
            }
            /// <summary>
            /// Most branches add the object to its store here. Elements and nodes are the
            /// exception: they are only returned, so that the caller can collect them and register
            /// them in bulk.
            /// </summary>
            internal StructObj CreateObjectFromFields(List<string> a)
            {
                // Elements are tried first and nodes second; the remaining parsers run in the
                // fixed order below, and the first that returns an object claims the line. A
                // parser placed earlier can therefore take lines that a later one would also
                // accept.
                GSAElement curEl = GSAElement.CreateFromFields(a, this);
                if (curEl != null)
                    return curEl;
                GSANode curNode = GSANode.CreateNodeFromFields(this, a);
                if (curNode != null)
                    return curNode;
                StructStage curStructStage = StructStage.ParseStageFields(a);
                if (curStructStage != null)
                {
                    Analysis.Stages.Add(curStructStage);
                    return curStructStage;
                }
                GsaArea curArea = GsaArea.FromFields(a, this);
                if (curArea != null)
                {
                    Analysis.Items.Add(curArea);
                    return curArea;
                }
                // Axes, grid lines and polylines take ScaleFactors2.NodeScale, while line members
                // and loads take the whole ScaleFactors2, so their coordinates use whatever scale
                // the last unit line set.
                StructAxis tmpAxis = StructAxis.ParseFieldsScaled(a, ScaleFactors2.NodeScale);
                if (tmpAxis != null)
                {
                    Analysis.AddAxis(tmpAxis);
                    return tmpAxis;
                }
                StructGridLine curGL = StructGridLine.ParseFieldsScaled(a, ScaleFactors2.NodeScale);
                if (curGL != null)
                {
                    Analysis.GridLines.Add(curGL);
                    return curGL;
                }
                StructGridPlane curGP = StructGridPlane.FromFields(a);
                if (curGP != null)
                {
                    Analysis.AddGridPlane(curGP);
                    return curGP;
                }
                GSAList tmp = GSAList.CreateListFromFields(a);
                if (tmp != null)
                {
                    // A list with an empty Definition is still returned, so the record counts as
                    // recognised, but it is not stored.
                    if (tmp.Definition != "")
                        Analysis.AddList(tmp);
                    return tmp;
                }
                LineMember curLine = LineMember.ParseLineFieldsScaled(a, ScaleFactors2);
                if (curLine != null)
                {
                    Analysis.AddLine(curLine);
                    return curLine;
                }
                ZenviNia.Structure.Elements.StructMember curMem = ZenviNia.Structure.Elements.StructMember.FromFields(a);
                if (curMem != null)
                {
                    Analysis.Members.Add(curMem);
                    return curMem;
                }
                StructPolyLine curPolyline = StructPolyLine.FromFieldsWithScale(a, ScaleFactors2.NodeScale);
                if (curPolyline != null)
                {
                    Analysis.PolyLines.Add(curPolyline);
                    return curPolyline;
                }
                Struct2DProp cur2DProp = Struct2DProp.FromFieldList(a);
                if (cur2DProp != null)
                {
                    Analysis.Properties2D.Add(cur2DProp);
                    return cur2DProp;
                }
                GsaRegion curRegion = GsaRegion.FromFields(a, this);
                if (curRegion != null)
                {
                    Analysis.Entries.Add(curRegion);
                    return curRegion;
                }
                GSASectionProperty cpg = GSASectionProperty.ParseSection(a);
                if (cpg != null)
                {
                    Analysis.SectionProperties.Add(cpg);
                    return cpg;
                }
                StructPropSpring sps = StructPropSpring.FromFields(a);
                if (sps != null)
                {
                    Analysis.Springs.Add(sps);
                    return sps;
                }
                StructLoadCase cLC = StructLoadCase.ParseCaseFields(a);
                if (cLC != null)
                {
                    Analysis.LoadCases.Add(cLC);
                    return cLC;
                }
                StructLoadCaseCombination cSLC = StructLoadCaseCombination.ParseCombinationFields(a);
                if (cSLC != null)
                {
                    Analysis.LoadCombinations.Add(cSLC);
                    return cSLC;
                }
                StructLoad curS = StructLoad.ParseWithScale(a, ScaleFactors2);
                if (curS != null)
                {
                    // Loads and rigid links are given the next free id from their store instead of
                    // an id from the record.
                    curS.objectId = Analysis.Loads.NextIndex(1);
                    Analysis.Loads.Add(curS);
                    return curS;
                }
                // Joint records go to PendingMarkers; DrawNodes reads their master and slave nodes
                // to mark those nodes as used.
                MarkerRecord curList = MarkerRecord.ParseJointFields(a);
                if (curList != null)
                {
                    Analysis.PendingMarkers.Add(curList);
                    return curList;
                }
                // Concrete and steel materials go to their own stores; a material of any other
                // type goes to the general Materials store.
                StructMaterial curM = StructMaterial.parseFields(a);
                if (curM != null)
                {
                    if (curM is StructMaterialConcrete c)
                        Analysis.ConcreteMaterials.Add(c);
                    else if (curM is StructMaterialSteel s)
                        Analysis.SteelMaterials.Add(s);
                    else
                        Analysis.Materials.Add(curM);
                    return curM;
                }
                RigidLink tmpSSL = RigidLink.ParseRigidLink(a);
                if (tmpSSL != null)
                {
                    tmpSSL.objectId = Analysis.Constraints.NextIndex(1);
                    Analysis.Constraints.Add(tmpSSL);
                    return tmpSSL;
                }
                GSACableProperty scp = GSACableProperty.ParseCable(a);
                if (scp != null)
                {
                    Analysis.CableProperties.Add(scp);
                    return scp;
                }

                return null;
            }
            /// <summary>
            /// Updates the model's units and the parse scale from one unit line. A line that splits
            /// into no fields, or whose keyword is neither PREF_UNIT nor UNIT_DATA, changes
            /// nothing. Only the length and force kinds are applied; any other kind is read and
            /// then ignored.
            /// </summary>
            internal static void ParseUnitsRecord(StructureAnalysisModel a, string b, ScaleFactors c)
            {
                List<string> curVS = TextParsing.SplitTabDelimitedLine(b);
                if (curVS.Count > 0)
                {
                    // A UNIT_DATA record names its length unit LENGTH where PREF_UNIT says DIST.
                    if (0 == string.Compare(TextParsing.TruncateAtMarker(curVS[0]), "PREF_UNIT", true) || 0 == string.Compare(TextParsing.TruncateAtMarker(curVS[0]), "UNIT_DATA", true))
                    {
                        // The fourth field is the unit's factor. Model coordinates and loads are
                        // then scaled by its reciprocal; for example, a factor of 1000 gives
                        // NodeScale 0.001.
                        double mod = double.Parse(curVS[3], ggBasic.ni);
                        // Field 1 is the kind, field 2 the unit name and field 3 the factor. The
                        // factor is parsed before the kind is checked, so a line of any kind must
                        // carry a number there. For FORCE with a factor of 0.001, LoadScale
                        // becomes 1000.
                        if (0 == string.Compare(curVS[1], "DIST", true) || 0 == string.Compare(curVS[1], "LENGTH", true))
                        {
                            a.Analysis.Units.LengthUnit = Units.convertToUnits(curVS[2], mod);
                            // The division is done in double, so a factor of 0 gives an infinite
                            // scale rather than an exception.
                            c.NodeScale = 1.0 / mod;
                        }
                        else if (0 == string.Compare(curVS[1], "FORCE", true))
                        {
                            a.Analysis.Units.ForceUnit = Units.convertToForceUnits(curVS[2], mod);
                            c.LoadScale = 1.0 / mod;
                        }
                    }
                }
            }
            #endregion

            #region Materials
            /// <summary>
            /// Each built-in grade creates its IFC material once per cache and reuses it
            /// afterwards. Any other grade is read as a material index, either "M" followed by a
            /// number or a bare number. Returns null when no material matches.
            /// </summary>
            internal IfcMaterial GetIfcMaterial(string a, DatabaseIfc b, MaterialCache c)
            {
                // The built-in grades match without case but otherwise exactly, so "c35/45"
                // matches the second branch while "C35 / 45" does not and falls through to the
                // index lookup.
                string grade = a;
                if (0 == String.Compare(grade, "steel", true))
                {
                    // Each built-in grade checks its own cache field, creates the material on
                    // first use and then returns that same object for every later call with the
                    // same cache.
                    if (c.StandardMaterial == null)
                    {
                        string sName = ElementLoads.Translate("steel");
                        // The name passes through ElementLoads.Translate, so the name map loaded
                        // by ConvertToIfc can rename the built-in material.
                        c.StandardMaterial = new IfcMaterial(b, sName) { Category = "Steel", };
                        // The shear modulus is E / (2(1+ν)): 2.05E11 / 2.6 = 7.8846E10.
                        c.StandardMaterial.SetMechanical(0.0, 2.05E11, 7.884615384615384E10, 0.3, 1.2E-05, 7850.0, new List<int>());
                    }
                    return c.StandardMaterial;
                }
                else if (0 == String.Compare(grade, "C35/45", true))
                {
                    if (c.SteelMaterial == null)
                    {
                        string sName = ElementLoads.Translate(EncodedStringTable.GetString(3065));
                        c.SteelMaterial = new IfcMaterial(b, sName) { Category = "Concrete", };
                        c.SteelMaterial.SetMechanical(0.0, 2.8E10, 1.0769230769230768E10, 0.2, 1.2E-05, 2400.0, new List<int>());
                    }
                    return c.SteelMaterial;
                }
                else if (0 == String.Compare(grade, "C25/30", true))
                {
                    if (c.TimberMaterial == null)
                    {
                        string sName = ElementLoads.Translate(EncodedStringTable.GetString(3101));
                        c.TimberMaterial = new IfcMaterial(b, sName) { Category = "Concrete", };
                        c.TimberMaterial.SetMechanical(0.0, 1.4E10, 5.384615384615384E9, 0.2, 1.2E-05, 2400.0, new List<int>());
                    }
                    return c.TimberMaterial;
                }
                else if (0 == String.Compare(grade, "TIMBER", true))
                {
                    if (c.ConcreteMaterial == null)
                    {
                        string sName = ElementLoads.Translate(EncodedStringTable.GetString(3757));
                        c.ConcreteMaterial = new IfcMaterial(b, sName) { Category = EncodedStringTable.GetString(3757) };
                        c.ConcreteMaterial.SetMechanical(0.0, 7.0E10, 2.6923076923076923E10, 0.34, 2.3E-05, 2710.0, new List<int>());
                    }
                    return c.ConcreteMaterial;
                }
                else if (0 == String.Compare(grade, "ALUMINIUM", true))
                {
                    if (c.CompositeMaterial == null)
                    {
                        string sName = ElementLoads.Translate(EncodedStringTable.GetString(29004));
                        c.CompositeMaterial = new IfcMaterial(b, sName) { Category = EncodedStringTable.GetString(29004), };
                        c.CompositeMaterial.SetMechanical(0.0, 7.03E10, 2.7038461538461536E10, 0.22, 8E-06, 2470.0, new List<int>());
                    }
                    return c.CompositeMaterial;
                }
                else
                {
                    StructMaterial mat = null;
                    // The "M" prefix is case-sensitive. "M3" and "3" both look up Materials[3],
                    // while "m3" fails the number parse and the method returns null.
                    int id = -1;
                    // An empty grade string would throw here, because grade[0] is read without a
                    // length check.
                    if (grade[0] == 'M')
                    {
                        if (int.TryParse(grade.Substring(1), out id))
                        {
                            // Only the general Materials store is searched by index; materials
                            // held in the steel or concrete stores are not reached this way.
                            mat = Analysis.Materials[id];
                            if (mat != null)
                                return mat.GetOrAddIfcMaterial(b, c);
                        }
                    }
                    else if (int.TryParse(grade, out id))
                    {
                        mat = Analysis.Materials[id];
                        if (mat != null)
                            return mat.GetOrAddIfcMaterial(b, c);
                    }
                }
                return null;
            }
            #endregion

            #region Import Methods
            internal bool BakeFromFile(string a, string b, GSAVersion c, bool d, ref object e)
            {
                // When the path ends in the text-file extension, the model is written as text with
                // no program session. Otherwise the program is driven through COM, and b is an
                // existing model that is opened and written over.
                BakeOptions opt = new BakeOptions() { DocumentPath = a };
                {
                    BakeOptions options = opt;
                    options.Version = c;
                }
                // The text-file branch returns true at once: no session is opened, and BakeModel
                // writes DocumentPath itself because a text buffer is created when there is a path
                // and no session.
                if (a.EndsWith(EncodedStringTable.GetString(29691)))
                {
                    string curTmp = "";
                    BakeModel(opt, ref curTmp);
                    return true;
                }
                else
                {
                    // The session is fetched with the opening flag set, for the version c.
                    opt.ComAuto = GSAComAuto.GetComAuto(c, true);
                    if (!string.IsNullOrEmpty(b))
                    {
                        // With NewFile false, InitializeBake clears the opened model with
                        // Delete("ALL") rather than starting a new file, so the opened model is
                        // emptied before the bake writes into it.
                        opt.NewFile = false;
                        opt.ComAuto.Open(b);
                    }
                }
                string tmp = "";
                // With a session and a path, BakeModel also saves to DocumentPath, so the file at
                // a is written there and again by SaveModelAs below; e receives the session's COM
                // object from that second save.
                BakeModel(opt, ref tmp);
                // The file is saved through a separate GetComAuto call with no opening flag, so it
                // relies on that call returning the session that was just filled. d decides
                // whether that session is closed afterwards.
                bool curSuccess = SaveModelAs(a, c, ref e);
                if (d)
                    opt.ComAuto.Close();
                return curSuccess;

            }
            /// <summary>
            /// Saves the current session to a and discards the COM object.
            /// </summary>
            internal bool SaveModel(string a, GSAVersion b)
            {
                object curTmp = null;
                return SaveModelAs(a, b, ref curTmp);
            }
            /// <summary>
            /// Gets the session without the opening flag, hands its COM object back through c, and
            /// reports success when SaveAs returns 0.
            /// </summary>
            internal bool SaveModelAs(string a, GSAVersion b, ref object c)
            {
                GSAComAuto curCA = GSAComAuto.GetComAuto(b, false);
                c = curCA.ComAuto;
                return curCA.SaveAs(a) == 0;
            }
            /// <summary>
            /// Opens a model file in the session and imports it into this model. With no path, a
            /// dialog asks for one; cancelling returns before anything is opened or imported.
            /// </summary>
            internal void OpenGsaModel(GSAVersion a, string b)
            {
                GSAComAuto curCA = GSAComAuto.GetComAuto(a, false);
                if (string.IsNullOrEmpty(b))
                {
                    OpenFileDialog ofd = new OpenFileDialog() { CheckFileExists = true, Filter = "Structural Files |*.gwb;*.sdb|All Files|*" };
                    if (ofd.ShowDialog() == DialogResult.OK)
                        b = ofd.FileName;
                    else
                        return;
                }
                string tmpFile = "";
                // The session opens b before the extension check, so the file is open in the
                // program even when it is then imported directly as text.
                curCA.Open(b);
                // For files with this extension, the model is saved to a temporary copy in text
                // format under the EN_GB locale and then reopened. The copy is what gets imported,
                // and it is deleted afterwards.
                if (0 == String.Compare(Path.GetExtension(b), EncodedStringTable.GetString(29775), true))
                {
                    curCA.SetLocale(Gsa_10_0.Locale.LC_EN_GB);
                    // A random name in the temporary folder, with the extension changed to the
                    // fixed text extension; any file already there is deleted so the existence
                    // check below refers to this export.
                    tmpFile = Path.ChangeExtension(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), EncodedStringTable.GetString(30824));
                    if (File.Exists(tmpFile))
                        File.Delete(tmpFile);
                    curCA.SaveAs(Path.Combine(tmpFile));
                    curCA.Close();
                    // The locale is set back to EN_US after the export, so that later work in the
                    // program runs in its usual locale.
                    curCA.SetLocale(Gsa_10_0.Locale.LC_EN_US);
                    if (!File.Exists(tmpFile))
                        throw (new System.Exception("Error extracting results"));
                    curCA.Open(b);
                }
                // tmpFile stays empty for any other extension, and then b itself is imported by
                // ImportFile.
                if (string.IsNullOrEmpty(tmpFile))
                    ImportFile(b);
                else
                {
                    ImportFile(tmpFile);
                    File.Delete(tmpFile);
                }
                // The message is printed after the import, on every path that reaches this line.
                ggBasic.printMessage(b + " is now open in GSA");
            }
            /// <summary>
            /// Only opens the picked file in the session; nothing is imported into this model.
            /// </summary>
            internal void OpenFileWithDialog(string a, GSAVersion b)
            {
                GSAComAuto curCA = GSAComAuto.GetComAuto(b, false);
                OpenFileDialog ofd = new OpenFileDialog() { CheckFileExists = true, Filter = "Text Files |*.txt|All Files|*" };
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    curCA.Open(ofd.FileName);
                    ggBasic.printMessage(ofd.FileName + " is now open in GSA");
                }
            }
            #endregion
            #region Send to GSA Methods
            /// <summary>
            /// Runs setup commands, then analyses, then result commands, and finally reads node
            /// positions, in that fixed order. h and i receive one reply per command, with "Null"
            /// standing in for a null reply, so their indexes line up with d and f.
            /// </summary>
            internal bool ExecuteGwaCommands(bool a, bool b, GSAComAuto c, List<string> d, List<int> e, List<string> f, List<int> g, List<string> h, List<string> i, List<Rhino.Geometry.Point3d> l, List<ZenviNia.Structure.Results.ResultsExtract> m, List<List<object>> n)
            {
                try
                {
                    // OLE alerts are turned off for the run and turned back on just before the
                    // successful return.
                    bool curAlerts = false;
                    Rhino.Runtime.HostUtils.DisplayOleAlerts(curAlerts);
                    c.VersionString();
                    // a picks a new file; otherwise every record of the open model is deleted. The
                    // locale is then set to EN_GB for all the commands that follow.
                    if (a)
                        c.NewFile();
                    else
                        c.Delete(@"All");
                    c.SetLocale(Gsa_10_0.Locale.LC_EN_GB);
                    foreach (string curSetAt in d)
                    {
                        // Every reply is stored, including replies to SET commands; a null reply
                        // becomes the text "Null", so h has one entry per command.
                        object curIJ = c.GwaCommand(curSetAt);
                        if (curIJ == null)
                            h.Add(@"Null");
                        else
                            h.Add(curIJ.ToString());
                    }
                    // e holds the case numbers to analyse, one Analyse call each, in list order;
                    // the first failed solve ends the run.
                    for(int j = 0; j < e.Count; j++)
                    {
                        // A return code of 2 from Analyse marks a failed solve, and it stops the
                        // whole run.
                        if ((int)c.Analyse(e[j]) == 2)
                        {
                            ggBasic.printMessage("Model could not be solved for case: " + e[j]);
                            // When b is set the session is closed on every exit path: here, at the
                            // end of the run, and in the catch.
                            if (b)
                                c.Close();
                            return false;
                        }
                    }

                    foreach (string curSetAt in f)
                    {
                        object curIJ = c.GwaCommand(curSetAt);
                        if (curIJ == null)
                            i.Add(@"Null");
                        else
                            i.Add(curIJ.ToString());
                    }
                    // m is enumerated as GSAResultsExtract, so each entry must be of that type; a
                    // different one throws, and the catch returns false.
                    foreach (GSAResultsExtract curRE in m)
                        n.Add(curRE.getResults(c));
                    // One point per id in g, in order. A node that cannot be parsed gives
                    // Point3d.Unset, so l[j] always belongs to g[j]. Positions are moved into
                    // drawing space with mXformToCAD.
                    for (int j = 0; j < g.Count; j++)
                    {
                        object curIJ = c.GwaCommand("GET,NODE," + g[j].ToString());
                        GSANode curN = GSANode.Parse(this, (string)curIJ);
                        if (curN != null)
                        {
                            Rhino.Geometry.Point3d curP = curN.Position;
                            curP.Transform(SolviFen.SolviFen.mXformToCAD);
                            l.Add(curP);
                        }
                        else
                            l.Add(Rhino.Geometry.Point3d.Unset);
                    }
                    if (b)
                        c.Close();
                    Rhino.Runtime.HostUtils.DisplayOleAlerts(true);
                    return true;
                }
                catch (System.Exception e1)
                {
                    ggBasic.printMessage("GSA could not establish connection due to the following: " + e1.Message);
                    if (b)
                        c.Close();
                    return false;
                }
            }
            /// <summary>
            /// Returns the highest case number whose name matches the prefix, or 0 when there is
            /// none. Only in that case are loads belonging to that case added to d. c receives one
            /// point per node index starting at 0, with Unset for gaps, so that c[n] is node n.
            /// </summary>
            internal int ReadLoadCaseNodes(GSAComAuto a, int b, List<Point3d> c, List<ZenviNia.Structure.StructLoads.StructLoad> d)
            {
                // Results are deleted and case b is analysed first, under the EN_GB locale, with
                // OLE alerts off.
                Rhino.Runtime.HostUtils.DisplayOleAlerts(false);
                a.Delete("RES");
                a.SetLocale(Gsa_10_0.Locale.LC_EN_GB);
                a.Analyse(b);
                // How many nodes are read comes from the local store's Last, not from the session:
                // ids 0 to Last are requested, and c is cleared before filling.
                int hnn = Analysis.GsaNodes.Last + 1;
                c.Clear();
                // The unit query must answer with text: an empty reply, or one with fewer than
                // four fields, throws before any node is read.
                string curKey = a.GwaCommand("UNIT_DATA.6,LENGTH") as string;
                if (string.IsNullOrEmpty(curKey))
                    throw (new System.Exception("Key words not found"));
                List<string> projectSettings = TextParsing.SplitTabDelimitedLine(curKey);
                if (projectSettings.Count < 4)
                    throw (new System.Exception("Incorrect project scale" + curKey));
                // The drawing scale is divided by the unit factor given in the fourth field.
                double projectScale = SolviFen.SolviFen.mScaleToCAD / double.Parse(projectSettings[3], System.Globalization.CultureInfo.InvariantCulture);
                for (int n = 0; n < hnn; n++)
                {
                    curKey = a.GwaCommand("GET,NODE," + n.ToString()) as string;
                    if (string.IsNullOrEmpty(curKey))
                        c.Add(Point3d.Unset);
                    else
                    {
                        GSANode curN = GSANode.Parse(this, curKey);
                        if (curN != null)
                        {
                            // With mScaleToCAD at 1 and a factor of 1000 in the fourth field,
                            // positions are multiplied by 0.001. The factor is parsed with the
                            // invariant culture, unlike most parsing here, which uses ggBasic.ni.
                            Point3d curP = projectScale * curN.Position;
                            c.Add(curP);
                        }
                        else
                            c.Add(Rhino.Geometry.Point3d.Unset);
                    }
                }
                // A null reply to HIGHEST,case returns 0 before any case or load is read.
                object curReturn = a.GwaCommand("HIGHEST,case");
                if (curReturn == null)
                    return 0;
                int cases = (int)curReturn;
                // Counts down from the highest case; break keeps the first match from the top, and
                // with no match the loop ends with cases at 0.
                for (; cases > 0; cases--)
                {
                    projectSettings = TextParsing.SplitTabDelimitedLine((string)a.GwaCommand("GET,COMBINATION," + cases.ToString()));
                    StructLoadCase curLC = StructLoadCase.ParseCaseFields(projectSettings);
                    // The case name is tested for a fixed prefix from the string table, ignoring
                    // case.
                    if(curLC.objectName.StartsWith(EncodedStringTable.GetString(31416), true, System.Globalization.CultureInfo.CurrentCulture))
                        break;
                }
                if(cases > 0)
                {
                    object curReturn2 = a.GwaCommand("Highest LOAD_CASE");
                    int lcc = (int)curReturn2;
                    // Load ids 0 to the highest are read inclusive; a load is kept only when it
                    // parses and its caseId equals the case found above.
                    for (int j = 0; j <= lcc; j++)
                    {
                        curReturn2 = a.GwaCommand(EncodedStringTable.GetString(31458) + j.ToString());
                        StructLoad curS = StructLoad.Parse((string)curReturn2);
                        if (curS != null && curS.caseId == cases)
                        {
                            d.Add(curS);
                        }
                    }
                }
                return cases;
            }

            /// <summary>
            /// For every task id in b that exists, each of its analysis cases is rebuilt as a new
            /// StructAnalysisCase, its description gets a fixed text and the number c appended, and
            /// it is sent with SET. Task ids missing from the store are skipped.
            /// </summary>
            internal void AddAnalysisCases(GSAComAuto a, List<int> b, int c)
            {
                for (int i = 0; i < b.Count; i++)
                {
                    StructTask curTask = Analysis.Tasks[b[i]];
                    if (curTask != null)
                    {
                        for (int j = 0; j < curTask.Cases.Count; j++)
                        {
                            StructAnalysisCase curAC = new StructAnalysisCase(curTask.Cases[j]);
                            curAC.Description = curAC.Description + EncodedStringTable.GetString(31498) + c.ToString();
                            a.GwaCommand("SET," + curAC.ToString());
                        }
                    }
                }
            }

            /// <summary>
            /// Closes the session and turns OLE alerts back on, the counterpart of runs that turned
            /// them off.
            /// </summary>
            internal void CloseComAuto(GSAComAuto a)
            {
                a.Close();
                Rhino.Runtime.HostUtils.DisplayOleAlerts(true);
            }
            /// <summary>
            /// Every object type follows the same pattern. Local objects are written with SET.
            /// Indexes that are missing locally but exist in the program are blanked, but only if
            /// their extra text carries the tag, which marks them as objects this plug-in wrote
            /// earlier. Indexes above the local maximum are swept in the same way.
            /// </summary>
            internal void WriteVehicleAndInfluenceObjects(BakeOptions a, BakeFactory b)
            {
                GSAComAuto curCA = a.ComAuto;
                string blankKey = EncodedStringTable.GetString(31639);
                // Local loops run from 1 to Last. With alignments up to 3 locally and HIGHEST at 6
                // in the session, indexes 1 to 3 are written or blanked here and 4 to 6 are swept
                // below.
                int hnn = Analysis.Alignments.Last + 1;
                for (int n = 1; hnn > n; n++)
                {
                    Alignment curAlign = Analysis.Alignments[n];
                    if (curAlign != null)
                    {
                        // An object whose text is empty is skipped in both targets.
                        string curKey = curAlign.ToString(a.Version);
                        if (curKey != "")
                        {
                            if (a.OutputText != null)
                                a.OutputText.Append(curKey + '\n');
                            if (curCA != null)
                                curCA.GwaCommand("SET," + curKey);
                        }
                    }
                    else if (curCA != null && Convert.ToBoolean(curCA.GwaCommand("EXIST,ALIGN," + n.ToString())))
                    {
                        // A slot missing locally but present in the session is read back and
                        // blanked only when its extra text holds the tag; untagged records are
                        // left as they are.
                        curAlign = Alignment.Parse((string)curCA.GwaCommand("GET,ALIGN," + n.ToString()));
                        if (TextParsing.LookupBracedValue(curAlign.extraText, blankKey) != null)
                            curCA.GwaCommand("BLANK,ALIGN,"+ n.ToString());
                    }
                }
                // The sweeps need a session; without one, only the text buffer is filled and
                // nothing is blanked.
                if (curCA != null)
                {
                    int highest = (int)curCA.GwaCommand("HIGHEST,ALIGN");
                    for (int n = hnn; n <= highest; n++)
                    {
                        if (Convert.ToBoolean(curCA.GwaCommand("EXIST,ALIGN," + n.ToString())))
                        {
                            Alignment curAlign = Alignment.Parse((string)curCA.GwaCommand("GET,ALIGN," + n.ToString()));
                            if (TextParsing.LookupBracedValue(curAlign.extraText, blankKey) != null)
                                curCA.GwaCommand("BLANK,ALIGN,"+ n.ToString());
                        }
                    }
                }
                hnn = Analysis.PathVehicles.Last + 1;
                for (int n = 1; hnn > n; n++)
                {
                    PathVehicle curPV = Analysis.PathVehicles[n];
                    if (curPV != null)
                    {
                        string curKey = curPV.ToString(a.Version);
                        if (curKey != "")
                        {
                            if (a.OutputText != null)
                                a.OutputText.Append(curKey + '\n');
                            if (curCA != null)
                                curCA.GwaCommand("SET," + curKey);
                        }
                    }
                    else if (curCA != null && Convert.ToBoolean(curCA.GwaCommand("EXIST,VEHICLE," + n.ToString())))
                    {
                        curPV = PathVehicle.Parse((string)curCA.GwaCommand("GET,VEHICLE," + n.ToString()));
                        if (TextParsing.LookupBracedValue(curPV.extraText, blankKey) != null)
                            curCA.GwaCommand("BLANK,VEHICLE," + n.ToString());
                    }
                }
                if (curCA !=null)
                {
                    int highest = (int)curCA.GwaCommand("HIGHEST,VEHICLE");
                    for (int n = hnn; n <= highest; n++)
                    {
                        if (Convert.ToBoolean(curCA.GwaCommand("EXIST,VEHICLE," + n.ToString())))
                        {
                            PathVehicle curPV = PathVehicle.Parse((string)curCA.GwaCommand("GET,VEHICLE," + n.ToString()));
                            if (TextParsing.LookupBracedValue(curPV.extraText, blankKey) != null)
                                curCA.GwaCommand("BLANK,VEHICLE," + n.ToString());
                        }
                    }
                }

                if(curCA !=null)
                {
                    int highest = (int)curCA.GwaCommand("HIGHEST,INF_NODE");
                    // Influence objects are scanned from the highest index downwards, so objects
                    // written earlier are checked before the new SET commands below add any.
                    for (int n = highest; n > 0; n--)
                    {
                        // No EXIST check is made before GET here; a reply that does not parse is
                        // only reported, and that index is left as it is.
                        string curKey = (string)curCA.GwaCommand("GET,INF_NODE," + n.ToString());
                        GsaInfluenceNode curN = GsaInfluenceNode.Parse(curKey);
                        if (curN == null)
                        {
                            ggBasic.printMessage(EncodedStringTable.GetString(31750) + curKey + EncodedStringTable.GetString(31781));
                        } else if (TextParsing.LookupBracedValue(curN.extraText, blankKey) != null)
                        {
                            curCA.GwaCommand("BLANK,INF_NODE," + n.ToString());
                        }
                    }
                    highest = (int)curCA.GwaCommand("HIGHEST,INF_BEAM");
                    for (int n = highest; n > 0; n--)
                    {
                        string curKey = (string)curCA.GwaCommand("GET,INF_BEAM," + n.ToString());
                        GsaInfluenceBeam curN = GsaInfluenceBeam.Parse(curKey);
                        if (curN == null)
                        {
                            ggBasic.printMessage(EncodedStringTable.GetString(31750) + curKey + EncodedStringTable.GetString(31781));
                        }
                        else if (TextParsing.LookupBracedValue(curN.extraText, blankKey) != null)
                        {
                            curCA.GwaCommand("BLANK,INF_BEAM," + n.ToString());
                        }
                    }
                }

                // Influence nodes and beams rely on the downward sweeps above for clean-up; their
                // missing local slots are not checked again here.
                hnn = Analysis.InfluenceNodes.Last + 1;
                for (int n = 1; hnn > n; n++)
                {
                    GsaInfluenceNode curPV = Analysis.InfluenceNodes[n];
                    if (curPV != null)
                    {
                        string curKey = curPV.ToString(a.Version);
                        if (curKey != "")
                        {
                            if (a.OutputText != null)
                                a.OutputText.Append(curKey + '\n');
                            if (curCA != null)
                                curCA.GwaCommand("SET," + curKey);
                        }
                    }
                }
                hnn = Analysis.InfluenceBeams.Last + 1;
                for (int n = 1; hnn > n; n++)
                {
                    GsaInfluenceBeam curPV = Analysis.InfluenceBeams[n];
                    if (curPV != null)
                    {
                        string curKey = curPV.ToString(a.Version);
                        if (curKey != "")
                        {
                            if (a.OutputText != null)
                                a.OutputText.Append(curKey + '\n');
                            if (curCA != null)
                                curCA.GwaCommand("SET," + curKey);
                        }
                    }
                }
                // User vehicles are only written; this loop blanks nothing.
                hnn = Analysis.UserVehicles.Last + 1;
                for (int n = 1; hnn > n; n++)
                {
                    UserVehicle curUV = Analysis.UserVehicles[n];
                    if (curUV != null)
                    {
                        string curKey = curUV.ToString(a.Version);
                        if (curKey != "")
                        {
                            if (a.OutputText != null)
                                a.OutputText.Append(curKey + '\n');
                            if (curCA != null)
                                curCA.GwaCommand("SET," + curKey);
                        }
                    }
                }
                // Moving loads are matched under the PATH_LOAD keyword, and the path loads below
                // under PATH_LOAD2.
                hnn = Analysis.MovingLoads.Last + 1;
                for (int n = 1; hnn > n; n++)
                {
                    MovingLoadBridge curPV = Analysis.MovingLoads[n];
                    if (curPV != null)
                    {
                        string curKey = curPV.ToString(a.Version);
                        if (curKey != "")
                        {
                            if (a.OutputText != null)
                                a.OutputText.Append(curKey + '\n');
                            if (curCA != null)
                                curCA.GwaCommand("SET," + curKey);
                        }
                    }
                    else if (curCA != null && Convert.ToBoolean(curCA.GwaCommand("EXIST,PATH_LOAD," + n.ToString())))
                    {
                        curPV = MovingLoadBridge.Parse((string)curCA.GwaCommand("GET,PATH_LOAD," + n.ToString()));
                        if (TextParsing.LookupBracedValue(curPV.extraText, blankKey) != null)
                            curCA.GwaCommand("BLANK,PATH_LOAD," + n.ToString());
                    }
                }
                hnn = Analysis.PathLoads.Last + 1;
                for (int n = 1; hnn > n; n++)
                {
                    PathLoad curPV = Analysis.PathLoads[n];
                    if (curPV != null)
                    {
                        string curKey = curPV.ToString(a.Version);
                        if (curKey != "")
                        {
                            if (a.OutputText != null)
                                a.OutputText.Append(curKey + '\n');
                            if (curCA != null)
                                curCA.GwaCommand("SET," + curKey);
                        }
                    }
                    else if (curCA != null && Convert.ToBoolean(curCA.GwaCommand("EXIST,PATH_LOAD2," + n.ToString())))
                    {
                        curPV = PathLoad.Parse((string)curCA.GwaCommand("GET,PATH_LOAD2," + n.ToString()));
                        if (TextParsing.LookupBracedValue(curPV.extraText, blankKey) != null)
                            curCA.GwaCommand("BLANK,PATH_LOAD2," + n.ToString());
                    }
                }
                if (curCA != null)
                {
                    int highest = (int)curCA.GwaCommand("HIGHEST,PATH_LOAD2");
                    // This sweep requests PATH_LOAD2 records but parses them as MovingLoadBridge,
                    // so it depends on that parser handling both record kinds.
                    for (int n = hnn; n <= highest; n++)
                    {
                        if (Convert.ToBoolean(curCA.GwaCommand("EXIST,PATH_LOAD2," + n.ToString())))
                        {
                            MovingLoadBridge curPV = MovingLoadBridge.Parse((string)curCA.GwaCommand("GET,PATH_LOAD2," + n.ToString()));
                            if (TextParsing.LookupBracedValue(curPV.extraText, blankKey) != null)
                                curCA.GwaCommand("BLANK,PATH_LOAD2," + n.ToString());
                        }
                    }
                }
            }
            /// <summary>
            /// The writing order matters: materials and properties come before nodes and elements,
            /// which refer to them, and loads and tasks come last. The text buffer is created when
            /// the clipboard is requested, or when there is no COM session and a path is given, so
            /// that the file can be written from it.
            /// </summary>
            internal bool BakeModel(BakeOptions a, ref string b)
            {
                string curPath = a.DocumentPath;
                // OLE warnings are turned off for the bake and turned on again before the
                // clipboard and file steps.
                ggBasic.warningsOLE(false);
                // The options are copied into curCOMO with fresh buffers, so the caller's
                // OutputText and SummaryText are not filled by this call.
                BakeOptions curCOMO = new BakeOptions(a.ComAuto, a.NewFile, a.PlaceInClipboard || (a.ComAuto == null && !string.IsNullOrEmpty(curPath)), a.BakeAll) { Version = a.Version, UnitSettings = a.UnitSettings, ProjectSettings = a.ProjectSettings, CommaDelimeter = a.CommaDelimeter };
                string curMessage = "";
                // Without full access nothing is written: the checker's message is printed and
                // false returned.
                if (CommandHelper.AccessChecker.boe(ref curMessage) != CommandHelper.ResultCode.cgc)
                {
                    ggBasic.printMessage(curMessage);
                    return false;
                }
                // ggBasic.ni is changed by InitializeBake. It is restored only on the COM path
                // below; on a text-only run the changed format is left in place.
                System.Globalization.NumberFormatInfo curNI = ggBasic.ni;
                GSAComAuto curCA = a.ComAuto;
                try
                {
                    // InitializeBake has to come first: it clears or creates the target, sets the
                    // number format that every later ToString relies on, and writes the settings
                    // records.
                    BakeUnitText curCo = InitializeBake(curCA, curCOMO);
                    BakeFactory curFactory = new BakeFactory();
                    if (curCOMO.OutputText != null)
                        curCOMO.OutputText.Append(BuildFileHeader(a.Version) + "\r\n");
                    // BakeMaterials and BakeProperties catch their own exceptions, and the bake
                    // goes on; an exception in any later step reaches the catch below and stops
                    // the steps after it.
                    BakeMaterials(curCOMO, curFactory);
                    BakeProperties(curCOMO, curFactory);
                    BakeAxesAndGrids(curCOMO, curFactory);
                    BakeNodes(curCOMO, curFactory);
                    BakeElements(curCOMO, curFactory);
                    BakeLinesAndAreas(curCOMO);
                    BakeGridLines(curCOMO, curFactory);
                    BakeLists(curCOMO);
                    BakeLinks(curCOMO, curFactory);
                    BakeLoads(curCOMO, curFactory);
                    BakeTasks(curCOMO);
                    if (curCOMO.OutputText != null)
                        curCOMO.OutputText.Append(BakeFooter());
                    // UnitSettings overrides the reported units one at a time; a unit left at
                    // Default keeps the text InitializeBake read. Each override has the form
                    // "U_LENGTH: name-1 = factor", with the factor from the unit's factor table
                    // written in the current number format.
                    if (curCOMO.UnitSettings != null)
                    {
                        double tmp;
                        Units li = curCOMO.UnitSettings;
                        if (li.ForceUnit != Units.Force.Default)
                        {
                            Units.Force curForce = li.ForceUnit;
                            tmp = Units.forceUnitFactors[(int)curForce];
                            curCo.ForceUnits = "U_FORCE: " + curForce.ToString() + "-1 = " + tmp.ToString(ggBasic.ni);
                        }
                        if(li.LengthUnit != Units.Length.Default)
                        {
                            Units.Length curLength = li.LengthUnit;
                            tmp = Units.lengthUnitFactors[(int)curLength];
                            curCo.LengthUnits = "U_LENGTH: " + curLength.ToString() + "-1 = " + tmp.ToString(ggBasic.ni);
                        }
                        if (li.DisplacementUnit != Units.Length.Default)
                        {
                            Units.Length curLength = li.DisplacementUnit;
                            tmp = Units.lengthUnitFactors[(int)curLength];
                            curCo.ProjectUnits = "U_DISP: " + curLength.ToString() + "-1 = " + tmp.ToString(ggBasic.ni);
                        }
                        if (li.SectionUnit != Units.Length.Default)
                        {
                            Units.Length curLength = li.SectionUnit;
                            tmp = Units.lengthUnitFactors[(int)curLength];
                            curCo.SectionUnits = "U_SECTION: " + curLength.ToString() + "-1 = " + tmp.ToString(ggBasic.ni);
                        }
                        if (li.StressUnit != Units.Stress.Default)
                        {
                            Units.Stress curStress = li.StressUnit;
                            tmp = Units.stressFactors[(int)curStress];
                            string currCurr = curStress.ToString();
                            // Three stress units and two temperature units get a written name
                            // instead of the enum name; for example Nmm2 is written as N/mm^2.
                            if(curStress == Units.Stress.Nmm2)
                                currCurr = "N/mm^2";
                            else if (curStress == Units.Stress.Nm2)
                                currCurr = "N/m^2";
                            else if (curStress == Units.Stress.kipin2)
                                currCurr = "kip/in^2";
                            curCo.StressUnits = "U_STRESS: " + currCurr + "-1 = " + tmp.ToString(ggBasic.ni);
                        }
                        if (li.MassUnit != Units.Mass.Default)
                        {
                            Units.Mass curMass = li.MassUnit;
                            tmp = Units.massFactors[(int)curMass];
                            curCo.MassUnits = "U_MASS: " + curMass.ToString() + "-1 = " + tmp.ToString(ggBasic.ni);
                        }
                        if (li.TemperatureUnit != Units.Temperature.Default)
                        {
                            Units.Temperature curTemperature = li.TemperatureUnit;
                            tmp = Units.temperatureFactors[(int)curTemperature];
                            string currCurr = curTemperature.ToString();
                            if (curTemperature == Units.Temperature.C)
                                currCurr = "Celsius";
                            else if (curTemperature == Units.Temperature.F)
                                currCurr = "Fahrenheit";
                            curCo.TemperatureUnits = "U_TEMPERATURE: " + currCurr + "-1 = " + tmp.ToString(ggBasic.ni);
                        }
                    }
                    // The unit lines go to the text buffer after all objects, in the order length,
                    // displacement, section, force, stress, mass, temperature.
                    if (curCOMO.OutputText != null)
                        curCOMO.OutputText.Append(curCo.LengthUnits + "\r\n" + curCo.ProjectUnits + "\r\n" + curCo.SectionUnits + "\r\n" + curCo.ForceUnits + "\r\n" + curCo.StressUnits + "\r\n" + curCo.MassUnits + "\r\n" + curCo.TemperatureUnits + "\r\n");
                    if (curCA != null)
                    {
                        if (!string.IsNullOrEmpty(curCo.LengthUnits))
                            curCA.GwaCommand("SET," + curCo.LengthUnits);
                        if (!string.IsNullOrEmpty(curCo.ProjectUnits))
                            curCA.GwaCommand("SET," + curCo.ProjectUnits);
                        if (!string.IsNullOrEmpty(curCo.SectionUnits))
                            curCA.GwaCommand("SET," + curCo.SectionUnits);
                        if (!string.IsNullOrEmpty(curCo.ForceUnits))
                            curCA.GwaCommand("SET," + curCo.ForceUnits);
                        if (!string.IsNullOrEmpty(curCo.StressUnits))
                            curCA.GwaCommand("SET," + curCo.StressUnits);
                        if (!string.IsNullOrEmpty(curCo.MassUnits))
                            curCA.GwaCommand("SET," + curCo.MassUnits);
                        if (!string.IsNullOrEmpty(curCo.TemperatureUnits))
                            curCA.GwaCommand("SET," + curCo.TemperatureUnits);
                        // After the unit records, the session locale returns to EN_US, the saved
                        // number format is restored and the views are refreshed.
                        curCA.SetLocale(Gsa_10_0.Locale.LC_EN_US);
                        ggBasic.ni = curNI;
                        curCA.UpdateViews();
                    }
                    ggBasic.warningsOLE(true);
                    // The clipboard is filled whenever a text buffer exists, so a text-file bake
                    // also leaves the text on the clipboard.
                    if (curCOMO.OutputText != null)
                        Clipboard.SetText(curCOMO.OutputText.ToString());
                    if (!string.IsNullOrEmpty(curPath))
                    {
                        if (curCA != null)
                        {
                            if (!string.IsNullOrEmpty(curPath))
                                curCA.SaveAs(curPath);
                            curCOMO.SummaryText.Insert(0, WriterName + " written to file: ");
                        }
                        else
                        {
                            // Without a session the text buffer is written to the path as UTF-8,
                            // after any existing file is deleted; if the file is missing
                            // afterwards an exception is raised, which the catch prints.
                            if (File.Exists(curPath))
                                File.Delete(curPath);
                            StreamWriter outputFile = new StreamWriter(curPath, false, System.Text.Encoding.GetEncoding(@"utf-8"));
                            outputFile.Write(curCOMO.OutputText.ToString());
                            outputFile.Close();
                            if (!File.Exists(curPath))
                                throw (new System.Exception("Error with creating " + LayerName + " file: permission denied or check path"));
                        }
                    }
                    // Substring(2) drops the leading separator that each summary piece is assumed
                    // to begin with. It would throw if the summary were shorter than two
                    // characters.
                    ggBasic.printMessage(curCOMO.SummaryText.ToString().Substring(2));
                }
                catch (System.Exception ex)
                {
                    ggBasic.printMessage(ex.Message + "\n" + ex.StackTrace + "\n");
                    return false;
                }
                ggBasic.warningsOLE(true);
                return true;
            }
            /// <summary>
            /// Writes materials by kind: steel, rebar, concrete, FRP and timber, then curve
            /// materials, then general materials. Each store is scanned from 1 to Last; a slot
            /// whose text is empty is skipped and not counted. No status check applies: every
            /// material present is written.
            /// </summary>
            private void BakeMaterials(BakeOptions a, BakeFactory b)
            {
                try
                {
                    GSAComAuto curCA = a.ComAuto;
                    int n = 0;
                    int hnn = Analysis.SteelMaterials.Last + 1;
                    bool version = false;
                    for (int i = 1; i < hnn; i++)
                    {
                        StructMaterialSteel cms = Analysis.SteelMaterials[i];
                        if (cms != null)
                        {
                            // Program versions before 3 in this enum do not take these material
                            // records. The first such material stops the loop and sets a flag, and
                            // a single message is printed below.
                            if ((int)a.Version < 3)
                            {
                                version = true;
                                break;
                            }
                            string cur = cms.ToString(a.Version);
                            if (cur != "")
                            {
                                n++;
                                if (a.OutputText != null)
                                    a.OutputText.Append(cur + '\n');
                                if (curCA != null)
                                    curCA.GwaCommand("SET," + cur);
                            }
                        }
                    }
                    // A count piece is appended only when something was written; the
                    // general-materials count at the end is appended even when it is 0.
                    if (n > 0)
                        a.SummaryText.Append(EncodedStringTable.GetString(21671) + n.ToString());
                    n = 0;
                    hnn = Analysis.RebarMaterials.Last + 1;
                    for (int i = 1; i < hnn; i++)
                    {
                        StructMaterialRebar cms = Analysis.RebarMaterials[i];
                        if (cms != null)
                        {
                            if ((int)a.Version < 3)
                            {
                                version = true;
                                break;
                            }
                            string cur = cms.ToString(a.Version);
                            if (cur != "")
                            {
                                n++;
                                if (a.OutputText != null)
                                    a.OutputText.Append(cur + '\n');
                                if (curCA != null)
                                    curCA.GwaCommand("SET," + cur);
                            }
                        }
                    }
                    if (n > 0)
                        a.SummaryText.Append(EncodedStringTable.GetString(21671) + n.ToString());

                    n = 0;
                    hnn = Analysis.ConcreteMaterials.Last + 1;
                    for (int i = 1; i < hnn; i++)
                    {
                        StructMaterialConcrete cms = Analysis.ConcreteMaterials[i];
                        if (cms != null)
                        {
                            if ((int)a.Version < 3)
                            {
                                version = true;
                                break;
                            }
                            string cur = cms.ToString(a.Version);
                            if (cur != "")
                            {
                                n++;
                                if (a.OutputText != null)
                                    a.OutputText.Append(cur + '\n');
                                if (curCA != null)
                                    curCA.GwaCommand("SET," + cur);
                            }
                        }
                    }
                    if (n > 0)
                        a.SummaryText.Append(EncodedStringTable.GetString(21780) + n.ToString());

                    n = 0;
                    hnn = Analysis.FrpMaterials.Last + 1;
                    for (int i = 1; i < hnn; i++)
                    {
                        StructMaterialFRP cms = Analysis.FrpMaterials[i];
                        if (cms != null)
                        {
                            if ((int)a.Version < 3)
                            {
                                version = true;
                                break;
                            }
                            string cur = cms.ToString(a.Version);
                            if (cur != "")
                            {
                                n++;
                                if (a.OutputText != null)
                                    a.OutputText.Append(cur + '\n');
                                if (curCA != null)
                                    curCA.GwaCommand("SET," + cur);
                            }
                        }
                    }
                    if (n > 0)
                        a.SummaryText.Append(EncodedStringTable.GetString(21817) + n.ToString());

                    n = 0;
                    hnn = Analysis.TimberMaterials.Last + 1;
                    for (int i = 1; i < hnn; i++)
                    {
                        StructMaterialTimber cms = Analysis.TimberMaterials[i];
                        if (cms != null)
                        {
                            if ((int)a.Version < 3)
                            {
                                version = true;
                                break;
                            }
                            string cur = cms.ToString(a.Version);
                            if (cur != "")
                            {
                                n++;
                                if (a.OutputText != null)
                                    a.OutputText.Append(cur + '\n');
                                if (curCA != null)
                                    curCA.GwaCommand("SET," + cur);
                            }
                        }
                    }
                    if (n > 0)
                        a.SummaryText.Append(EncodedStringTable.GetString(21825) + n.ToString());
                    // version can be set by any of the five loops above, so a single message
                    // covers all of them.
                    if (version)
                        ggBasic.printMessage("GSA versions below 8.0 anticipate a predetermined number of materials, other materials will be bake as cataloge materials.");

                    n = 0;
                    hnn = Analysis.CurveMaterials.Last + 1;
                    for (int i = 1; i < hnn; i++)
                    {
                        StructMaterialCurve cms = Analysis.CurveMaterials[i];
                        if (cms != null)
                        {
                            string cur = ((StructObj)cms).ToString(a.Version);
                            if (cur != "")
                            {
                                n++;
                                if (a.OutputText != null)
                                    a.OutputText.Append(cur + '\n');
                                if (curCA != null)
                                    curCA.GwaCommand("SET," + cur);
                            }
                        }
                    }
                    n = 0;
                    hnn = Analysis.Materials.Last + 1;
                    for (int i = 1; i < hnn; i++)
                    {
                        StructMaterial cms = Analysis.Materials[i];
                        if (cms != null)
                        {
                            // On old versions, catalogue materials are skipped because the program
                            // already defines them.
                            if ((int)a.Version >= 3 || !cms.IsCatalouge)
                            {
                                string cur = cms.ToString(a.Version);
                                if (cur != "")
                                {
                                    n++;
                                    if (a.OutputText != null)
                                        a.OutputText.Append(cur + '\n');
                                    if (curCA != null)
                                        curCA.GwaCommand("SET," + cur);
                                }
                            }
                        }
                    }
                    a.SummaryText.Append(EncodedStringTable.GetString(22148) + n.ToString());
                }
                catch (System.Exception e)
                {
                    // Errors are printed and not rethrown, so BakeModel goes on with properties
                    // even after a material fails.
                    ggBasic.printMessage("There was a problem baking materials: " + e.Message);
                }
            }
            /// <summary>
            /// Writes section properties with clean-up of earlier plug-in copies, then the other
            /// property kinds, which are only written. Only section and 2D properties take BakeAll
            /// and status into account.
            /// </summary>
            private void BakeProperties(BakeOptions a, BakeFactory b)
            {
                try
                {
                    int hnn = 0;
                    int n = 0;
                    string blankKey = EncodedStringTable.GetString(23055);
                    hnn = Analysis.SectionProperties.Last + 1;
                    n = 0;
                    GSAComAuto curCA = a.ComAuto;
                    for (int i = 1; i < hnn; i++)
                    {
                        GSASectionProperty cps = Analysis.SectionProperties[i];

                        if (cps != null)
                        {
                            if (a.BakeAll || cps.Status == StructObj.STATUS.ACTIVE)
                            {
                                if (!cps.isDummy)
                                {
                                    // EXTERNAL properties belong to the target model and are never
                                    // written over. Empty strings and dummy properties are also
                                    // not written.
                                    if (cps.Status == StructObj.STATUS.EXTERNAL)
                                        continue;
                                    cps.initSection(false);
                                    string cur = cps.ToString(a.Version);
                                    if (cur == "")
                                        continue;
                                    n++;
                                    if (a.OutputText != null)
                                        a.OutputText.Append(cur + '\n');
                                    if (curCA != null)
                                        curCA.GwaCommand("SET," + cur);
                                    // Section analysis records exist only for versions above 2.
                                    if ((int)a.Version <= 2)
                                        continue;
                                    // A section without analysis options gets a default
                                    // Section_Analysis, so every section written for these
                                    // versions is followed by an analysis record.
                                    StructPropSec.Section_Analysis cAnRes = cps.AnalysisOptions;
                                    if (cAnRes == null)
                                        cAnRes = new StructPropSec.Section_Analysis();
                                    string cRes = cAnRes.ToString(a.Version, (StructPropSec)cps);
                                    if (a.OutputText != null)
                                        a.OutputText.Append(cRes + '\n');
                                    if (curCA != null)
                                        curCA.GwaCommand("SET," + cRes);
                                    continue;
                                }
                            }
                        }
                        // Reached for every null, inactive or dummy slot, so that an earlier
                        // plug-in copy at this index can be blanked.
                        if (curCA != null && Convert.ToBoolean(curCA.GwaCommand("EXIST,PROP_SEC," + i.ToString())))
                        {
                            cps = GSASectionProperty.Parse((string)curCA.GwaCommand("GET,PROP_SEC," + i.ToString()));
                            if (cps != null && TextParsing.LookupBracedValue(cps.extraText, blankKey) != null)
                                curCA.GwaCommand("BLANK,PROP_SEC," + i.ToString());
                        }
                    }
                    if (curCA != null)
                    {
                        int highest = (int)curCA.GwaCommand("HIGHEST,PROP_SEC");
                        for (int i = hnn; i <= highest; i++)
                        {
                            if (Convert.ToBoolean(curCA.GwaCommand("EXIST,PROP_SEC," + i.ToString())))
                            {
                                string curKey = (string)curCA.GwaCommand("GET,PROP_SEC," + i.ToString());
                                GSASectionProperty curP = GSASectionProperty.Parse(curKey);
                                if (curP != null && TextParsing.LookupBracedValue(curP.extraText, blankKey) != null)
                                    curCA.GwaCommand("BLANK,PROP_SEC," + i.ToString());
                            }
                        }
                    }
                    if (n > 0)
                        a.SummaryText.Append(EncodedStringTable.GetString(23113) + n.ToString());
                    // Slab Properties
                    hnn = Analysis.ConcreteSlabProperties.Last + 1;
                    // From here on each property kind is written whenever its slot exists and its
                    // text is not empty; nothing is blanked, and only 2D properties are counted.
                    for (int i = 1; i < hnn; i++)
                    {
                        GSAConcreteSlabProp cpsp = Analysis.ConcreteSlabProperties[i];
                        if (cpsp != null)
                        {
                            string cur = cpsp.ToString(a.Version);
                            if (cur != "")
                            {
                                if (a.OutputText != null)
                                    a.OutputText.Append(cur + '\n');
                                if (curCA != null)
                                    curCA.GwaCommand("SET," + cur);
                            }
                        }
                    }

                    n = 0;
                    hnn = Analysis.Properties2D.Last + 1;
                    for (int i = 1; i < hnn; i++)
                    {
                        Struct2DProp cps = Analysis.Properties2D[i];
                        if (cps != null)
                        {
                            if (a.BakeAll || cps.Status == StructObj.STATUS.ACTIVE)
                            {
                                string cur = cps.ToString(a.Version);
                                if (cur != "")
                                {
                                    n++;
                                    if (a.OutputText != null)
                                        a.OutputText.Append(cur + '\n');
                                    if (curCA != null)
                                        curCA.GwaCommand("SET," + cur);
                                }
                            }
                        }
                    }
                    if (n > 0)
                        a.SummaryText.Append(EncodedStringTable.GetString(23145) + n.ToString());

                    hnn = Analysis.ForceDensities.Last + 1;
                    for (int i = 1; i < hnn; i++)
                    {
                        ForceDensity1D cps = Analysis.ForceDensities[i];
                        if (cps != null)
                        {
                            string cur = cps.ToString(a.Version);
                            if (cur != "")
                            {
                                if (a.OutputText != null)
                                    a.OutputText.Append(cur + '\n');
                                if (curCA != null)
                                    curCA.GwaCommand("SET," + cur);
                            }
                        }
                    }

                    // 1D Spacer
                    hnn = Analysis.Spacers.Last + 1;
                    for (int i = 1; i < hnn; i++)
                    {
                        StructPropSpacer cps = Analysis.Spacers[i];
                        if (cps != null)
                        {
                            string cur = cps.ToString(a.Version);
                            if (cur != "")
                            {
                                if (a.OutputText != null)
                                    a.OutputText.Append(cur + '\n');
                                if (curCA != null)
                                    curCA.GwaCommand("SET," + cur);
                            }
                        }
                    }

                    hnn = Analysis.SoapStresses1D.Last + 1;
                    for (int i = 1; i < hnn; i++)
                    {
                        StructSoapStress1D cps = Analysis.SoapStresses1D[i];
                        if (cps != null)
                        {
                            string cur = cps.ToString(a.Version);
                            if (cur != "")
                            {
                                if (a.OutputText != null)
                                    a.OutputText.Append(cur + '\n');
                                if (curCA != null)
                                    curCA.GwaCommand("SET," + cur);
                            }
                        }
                    }

                    hnn = Analysis.SoapStresses2D.Last + 1;
                    for (int i = 1; i < hnn; i++)
                    {
                        StructSoapStress2D cps = Analysis.SoapStresses2D[i];
                        if (cps != null)
                        {
                            string cur = cps.ToString(a.Version);
                            if (cur != "")
                            {
                                if (a.OutputText != null)
                                    a.OutputText.Append(cur + '\n');
                                if (curCA != null)
                                    curCA.GwaCommand("SET," + cur);
                            }
                        }
                    }

                    //Additional mass
                    hnn = Analysis.MassProperties.Last + 1;
                    for (int i = 1; i < hnn; i++)
                    {
                        StructPropMass cps = Analysis.MassProperties[i];
                        if (cps != null)
                        {
                            string cur = cps.ToString(a.Version);
                            if (cur != "")
                            {
                                if (a.OutputText != null)
                                    a.OutputText.Append(cur + '\n');
                                if (curCA != null)
                                    curCA.GwaCommand("SET," + cur);
                            }
                        }
                    }
                    //Link
                    hnn = Analysis.LinkProperties.Last + 1;
                    for (int i = 1; i < hnn; i++)
                    {
                        StructPropLink cps = Analysis.LinkProperties[i];
                        if (cps != null)
                        {
                            string cur = cps.ToString(a.Version);
                            if (cur != "")
                            {
                                if (a.OutputText != null)
                                    a.OutputText.Append(cur + '\n');
                                if (curCA != null)
                                    curCA.GwaCommand("SET," + cur);
                            }
                        }
                    }
                    //Damper
                    hnn = Analysis.DamperProperties.Last + 1;
                    for (int i = 1; i < hnn; i++)
                    {
                        StructPropDamper cps = Analysis.DamperProperties[i];
                        if (cps != null)
                        {
                            string cur = cps.ToString(a.Version);
                            if (cur != "")
                            {
                                if (a.OutputText != null)
                                    a.OutputText.Append(cur + '\n');
                                if (curCA != null)
                                    curCA.GwaCommand("SET," + cur);
                            }
                        }
                    }
                    // Spring matix prop
                    hnn = Analysis.SpringMatrices.Last + 1;
                    for (int i = 1; i < hnn; i++)
                    {
                        StructSpringMatrix cps = Analysis.SpringMatrices[i];
                        if (cps != null)
                        {
                            string cur = cps.ToString(a.Version);
                            if (cur != "")
                            {
                                if (a.OutputText != null)
                                    a.OutputText.Append(cur + '\n');
                                if (curCA != null)
                                    curCA.GwaCommand("SET," + cur);
                            }
                        }
                    }
                    //Spring
                    hnn = Analysis.Springs.Last + 1;
                    for (int i = 1; i < hnn; i++)
                    {
                        StructPropSpring cps = Analysis.Springs[i];
                        if (cps != null)
                        {
                            string cur = cps.ToString(a.Version);
                            if (cur != "")
                            {
                                if (a.OutputText != null)
                                    a.OutputText.Append(cur + '\n');
                                if (curCA != null)
                                    curCA.GwaCommand("SET," + cur);
                            }
                        }
                    }
                    //Cable
                    hnn = Analysis.CableProperties.Last + 1;
                    for (int i = 1; i < hnn; i++)
                    {
                        GSACableProperty cps = Analysis.CableProperties[i];
                        if (cps != null)
                        {
                            // Cable properties are written with the unversioned ToString.
                            string cur = cps.ToString();
                            if (cur != "")
                            {
                                if (a.OutputText != null)
                                    a.OutputText.Append(cur + '\n');
                                if (curCA != null)
                                    curCA.GwaCommand("SET," + cur);
                            }
                        }
                    }
                    //Restraint
                    hnn = Analysis.SteelRestraints.Last + 1;
                    for (int i = 1; i < hnn; i++)
                    {
                        SteelRestraint cps = Analysis.SteelRestraints[i];
                        if (cps != null)
                        {
                            string cur = cps.ToString(a.Version);
                            if (cur != "")
                            {
                                if (a.OutputText != null)
                                    a.OutputText.Append(cur + '\n');
                                if (curCA != null)
                                    curCA.GwaCommand("SET," + cur);
                            }
                        }
                    }
                    //Beam Design
                    hnn = Analysis.SteelBeamDesigns.Last + 1;
                    for (int i = 1; i < hnn; i++)
                    {
                        SteelBeamDesign cps = Analysis.SteelBeamDesigns[i];
                        if (cps != null)
                        {
                            string cur = cps.ToString(a.Version);
                            if (cur != "")
                            {
                                if (a.OutputText != null)
                                    a.OutputText.Append(cur + '\n');
                                if (curCA != null)
                                    curCA.GwaCommand("SET," + cur);
                            }
                        }
                    }
                }
                catch (System.Exception e1)
                {
                    ggBasic.printMessage("There was a problem baking properties: " + e1.Message);
                }
            }
            /// <summary>
            /// Axes, grid planes and grid surfaces each follow the write-or-blank pattern. These
            /// loops use Last itself as the inclusive bound, and each sweep starts at Last + 1.
            /// Only axes check BakeAll and status; every grid plane and surface present is written.
            /// </summary>
            private void BakeAxesAndGrids(BakeOptions a, BakeFactory b)
            {
                string blankKey = EncodedStringTable.GetString(16452);
                GSAComAuto curCA = a.ComAuto;
                int n = 0;
                int hy = Analysis.Axes.Last;
                for (int i = 1; i <= hy; i++)
                {
                    StructAxis cs = Analysis.Axes[i];
                    if (cs != null && (cs.Status == StructObj.STATUS.ACTIVE || a.BakeAll))
                    {
                        n++;
                        string cur = cs.ToString(a.Version);
                        if (a.OutputText != null)
                            a.OutputText.Append(cur + '\n');
                        if (curCA != null)
                            curCA.GwaCommand("SET," + cur);
                    }
                    else if (curCA != null && Convert.ToBoolean(curCA.GwaCommand("EXIST,AXIS," + i.ToString())))
                    {
                        // Any axis index not written locally, inactive ones included when BakeAll
                        // is off, is blanked in the session if its record carries the tag.
                        cs = StructAxis.Parse((string)curCA.GwaCommand("GET,AXIS," + i.ToString()));
                        if (TextParsing.LookupBracedValue(cs.extraText, blankKey) != null)
                            curCA.GwaCommand("BLANK,AXIS," + i.ToString());
                    }
                }
                if (curCA != null)
                {
                    int highest = (int)curCA.GwaCommand("HIGHEST,AXIS");
                    for (int i = (hy + 1); i <= highest; i++)
                    {
                        if (Convert.ToBoolean(curCA.GwaCommand("EXIST,AXIS," + i.ToString())))
                        {
                            StructAxis cs = StructAxis.Parse((string)curCA.GwaCommand("GET,AXIS," + i.ToString()));
                            if (TextParsing.LookupBracedValue(cs.extraText, blankKey) != null)
                                curCA.GwaCommand("BLANK,AXIS," + i.ToString());
                        }
                    }
                }
                if (n > 0)
                    a.SummaryText.Append(EncodedStringTable.GetString(16509) + n.ToString());

                hy = Analysis.GridPlanes.Last;
                for (int i = 1; i <= hy; i++)
                {
                    StructGridPlane cs = Analysis.GridPlanes[i];
                    if (cs != null)
                    {
                        n++;
                        string cur = cs.ToString(a.Version);
                        if (a.OutputText != null)
                            a.OutputText.Append(cur + '\n');
                        if (curCA != null)
                            curCA.GwaCommand("SET," + cur);
                    }
                    else if (curCA != null && Convert.ToBoolean(curCA.GwaCommand("EXIST,GRID_PLANE," + i.ToString())))
                    {
                        cs = StructGridPlane.Parse((string)curCA.GwaCommand("GET,GRID_PLANE," + i.ToString()));
                        if (TextParsing.LookupBracedValue(cs.extraText, blankKey) != null)
                            curCA.GwaCommand("BLANK,GRID_PLANE," + i.ToString());
                    }
                }
                if (curCA != null)
                {
                    int highest = (int)curCA.GwaCommand("HIGHEST,GRID_PLANE");
                    for (int i = (hy + 1); i <= highest; i++)
                    {
                        if (Convert.ToBoolean(curCA.GwaCommand("EXIST,GRID_PLANE," + i.ToString())))
                        {
                            StructGridPlane cs = StructGridPlane.Parse((string)curCA.GwaCommand("GET,GRID_PLANE," + i.ToString()));
                            if (TextParsing.LookupBracedValue(cs.extraText, blankKey) != null)
                                curCA.GwaCommand("BLANK,GRID_PLANE," + i.ToString());
                        }
                    }
                }
                if (n > 0)
                    a.SummaryText.Append(EncodedStringTable.GetString(16597) + n.ToString());

                hy = Analysis.GridSurfaces.Last;
                for (int i = 1; i <= hy; i++)
                {
                    StructGridSurface cs = Analysis.GridSurfaces[i];
                    if (cs != null)
                    {
                        n++;
                        string cur = cs.ToString(a.Version);
                        if (a.OutputText != null)
                            a.OutputText.Append(cur + '\n');
                        if (curCA != null)
                            curCA.GwaCommand("SET," + cur);
                    }
                    else if (curCA != null && Convert.ToBoolean(curCA.GwaCommand("EXIST,GRID_SURFACE," + i.ToString())))
                    {
                        cs = StructGridSurface.Parse((string)curCA.GwaCommand("GET,GRID_SURFACE," + i.ToString()));
                        if (TextParsing.LookupBracedValue(cs.extraText, blankKey) != null)
                            curCA.GwaCommand("BLANK,GRID_SURFACE," + i.ToString());
                    }
                }
                if (curCA != null)
                {
                    int highest = (int)curCA.GwaCommand("HIGHEST,GRID_SURFACE");
                    for (int i = (hy + 1); i <= highest; i++)
                    {
                        if (Convert.ToBoolean(curCA.GwaCommand("EXIST,GRID_SURFACE," + i.ToString())))
                        {
                            StructGridSurface cs = StructGridSurface.Parse((string)curCA.GwaCommand("GET,GRID_SURFACE," + i.ToString()));
                            if (TextParsing.LookupBracedValue(cs.extraText, blankKey) != null)
                                curCA.GwaCommand("BLANK,GRID_SURFACE," + i.ToString());
                        }
                    }
                }
                if (n > 0)
                    a.SummaryText.Append(EncodedStringTable.GetString(17581) + n.ToString());
            }
            /// <summary>
            /// Writes nodes and the automatic springs they need, then blanks tagged nodes that are
            /// missing or not written locally, and those above the local maximum. The node count is
            /// always added to the summary.
            /// </summary>
            private void BakeNodes(BakeOptions a, BakeFactory b)
            {
                string blankKey = EncodedStringTable.GetString(18988);
                GSAComAuto curCA = a.ComAuto;
                int hnn = Analysis.GsaNodes.Last + 1;
                int n = 0;
                for (int i = 1; i < hnn; i++)
                {
                    GSANode cs = Analysis.GsaNodes[i];
                    if (cs != null && (cs.Status == StructObj.STATUS.ACTIVE || a.BakeAll))
                    {
                        n++;
                        // On versions above 4, a nonzero support stiffness becomes a spring
                        // property. Identical stiffness sets share one spring through the cache,
                        // which is keyed by the six values.
                        if ((int)a.Version > 4)
                        {
                            StructNodeSupport curNS = cs.Support;
                            if (curNS != null)
                            {
                                double tol = 0.000001;
                                if (Math.Abs(curNS.X) > tol || Math.Abs(curNS.Y) > tol || Math.Abs(curNS.Z) > tol || Math.Abs(curNS.XX) > tol || Math.Abs(curNS.YY) > tol || Math.Abs(curNS.ZZ) > tol)
                                {
                                    // The key uses each stiffness's default ToString, so only
                                    // nodes whose six values give the same text share a spring.
                                    string sprKey = curNS.X.ToString() + ';' + curNS.Y.ToString() + ';' + curNS.Z.ToString() + ';' + curNS.XX.ToString() + ';' + curNS.YY.ToString() + ';' + curNS.ZZ.ToString();
                                    StructPropSpring csp = null;
                                    if (!b.SpringCache.TryGetValue(sprKey, out csp))
                                    {
                                        // Springs made in this bake take ids past the model's own.
                                        int index = Analysis.Springs.Last + 1 + b.SpringCache.Count;
                                        // With Springs.Last at 4 and an empty cache, the first
                                        // automatic spring gets id 5 and the next 6, named
                                        // "AUTOGEN 5" and so on. Only the X stiffness goes through
                                        // the constructor; the other five are set on the fields
                                        // after it.
                                        csp = new StructPropSpring(index, "AUTOGEN " + index.ToString(), System.Drawing.Color.Empty, 0, StructPropSpring.TYPE.GENERAL, curNS.X, 0.0);
                                        csp.mStiffY = curNS.Y;
                                        csp.mStiffZ = curNS.Z;
                                        csp.mStiffXX = curNS.XX;
                                        csp.mStiffYY = curNS.YY;
                                        csp.mStiffZZ = curNS.ZZ;
                                        b.SpringCache.Add(sprKey, csp);
                                        string cur = csp.ToString(a.Version);
                                        if (a.OutputText != null)
                                            a.OutputText.Append(cur + "\r\n");
                                        // The spring is written before the node that refers to it.
                                        // When the cache holds a spring, it is not written a
                                        // second time.
                                        if (curCA != null)
                                            curCA.GwaCommand("SET," + cur);
                                    }
                                    // The node gets the spring's ID before it is serialised, so
                                    // its record refers to a spring that is already written.
                                    cs.mSpringProperty = csp.ID;
                                }
                            }
                        }
                        string cur2 = cs.ToString(a.Version);
                        if (a.OutputText != null)
                            a.OutputText.Append(cur2 + "\r\n");
                        if (curCA != null)
                            curCA.GwaCommand("SET," + cur2);
                    }
                    else if (curCA != null && Convert.ToBoolean(curCA.GwaCommand("EXIST,NODE," + i.ToString())))
                    {
                        string curKey = (string)curCA.GwaCommand("GET,NODE," + i.ToString());
                        cs = GSANode.Parse(this, curKey);
                        if (TextParsing.LookupBracedValue(cs.extraText, blankKey) != null)
                            curCA.GwaCommand("BLANK,NODE," + i.ToString());
                    }
                }
                if (curCA != null)
                {
                    int highest = (int)curCA.GwaCommand("HIGHEST,NODE");
                    for (int i = hnn; i <= highest; i++)
                    {
                        if (Convert.ToBoolean(curCA.GwaCommand("EXIST,NODE," + i.ToString())))
                        {
                            string curKey = (string)curCA.GwaCommand("GET,NODE," + i.ToString());
                            GSANode curN = GSANode.Parse(this, curKey);
                            if (TextParsing.LookupBracedValue(curN.extraText, blankKey) != null)
                                curCA.GwaCommand("BLANK,NODE," + i.ToString());
                        }
                    }
                }
                a.SummaryText.Append(EncodedStringTable.GetString(19012) + n.ToString());
            }

            /// <summary>
            /// Four pairs of steps: blank tagged CONST_CON records, write Extras; blank tagged
            /// LINK_EXPLICIT, write Markers; blank tagged LINK_GENERIC, write Records; blank tagged
            /// LINK_SPRING, write Constraints. Each blanking pass covers every index down from
            /// HIGHEST, not only local gaps, and runs before the write that follows it.
            /// </summary>
            private void BakeLinks(BakeOptions a, BakeFactory b)
            {
                string blankKey = EncodedStringTable.GetString(19820);
                GSAComAuto curCA = a.ComAuto;
                if (curCA != null)
                {
                    int highest = (int)curCA.GwaCommand("HIGHEST,CONST_CON");
                    for (int i = highest; i > 0; i--)
                    {
                        if (Convert.ToBoolean(curCA.GwaCommand("EXIST,CONST_CON," + i.ToString())))
                        {
                            string curKey = (string)curCA.GwaCommand("GET,CONST_CON," + i.ToString());
                            // For these three kinds the tag is looked up in the text after the
                            // marker of the first field, without parsing the whole record.
                            string curExtra = TextParsing.GetTextAfterMarker(TextParsing.SplitTabDelimitedLine(curKey)[0]);
                            if (TextParsing.LookupBracedValue(curExtra, blankKey) != null)
                                curCA.GwaCommand("BLANK,CONST_CON," + i.ToString());
                        }
                    }
                }
                int hh = Analysis.Extras.Last + 1;
                for (int i = 1; i < hh; i++)
                {
                    ExtraRecord cu = Analysis.Extras[i];
                    if (cu != null)
                    {
                        string cur = cu.ToString(a.Version);
                        if (a.OutputText != null)
                            a.OutputText.Append(cur + "\n");
                        if (curCA != null)
                            curCA.GwaCommand("SET," + cur);
                    }
                }
                if (curCA != null)
                {
                    int highest = (int)curCA.GwaCommand("HIGHEST,LINK_EXPLICIT");
                    for (int i = highest; i > 0; i--)
                    {
                        if (Convert.ToBoolean(curCA.GwaCommand("EXIST,LINK_EXPLICIT," + i.ToString())))
                        {
                            string curKey = (string)curCA.GwaCommand("GET,LINK_EXPLICIT," + i.ToString());
                            string curExtra = TextParsing.GetTextAfterMarker(TextParsing.SplitTabDelimitedLine(curKey)[0]);
                            if (TextParsing.LookupBracedValue(curExtra, blankKey) != null)
                                curCA.GwaCommand("BLANK,LINK_EXPLICIT," + i.ToString());
                        }
                    }
                }
                hh = Analysis.Markers.Last + 1;
                for (int i = 1; i < hh; i++)
                {
                    MarkerRecord cu = Analysis.Markers[i];
                    if (cu != null)
                    {
                        string cur = cu.ToString(a.Version);
                        if (a.OutputText != null)
                            a.OutputText.Append(cur + "\n");
                        if (curCA != null)
                            curCA.GwaCommand("SET," + cur);
                    }
                }
                if (curCA != null)
                {
                    int highest = (int)curCA.GwaCommand("HIGHEST,LINK_GENERIC");
                    for (int i = highest; i > 0; i--)
                    {
                        if (Convert.ToBoolean(curCA.GwaCommand("EXIST,LINK_GENERIC," + i.ToString())))
                        {
                            string curKey = (string)curCA.GwaCommand("GET,LINK_GENERIC," + i.ToString());
                            string curExtra = TextParsing.GetTextAfterMarker(TextParsing.SplitTabDelimitedLine(curKey)[0]);
                            if (TextParsing.LookupBracedValue(curExtra, blankKey) != null)
                                curCA.GwaCommand("BLANK,LINK_GENERIC," + i.ToString());
                        }
                    }
                }
                hh = Analysis.Records.Last + 1;
                for (int i = 1; i < hh; i++)
                {
                    RestraintAssignment cu = Analysis.Records[i];
                    if (cu != null)
                    {
                        string cur = cu.ToString(a.Version);
                        if (a.OutputText != null)
                            a.OutputText.Append(cur + "\n");
                        if (curCA != null)
                            curCA.GwaCommand("SET," + cur);
                    }
                }
                if (curCA != null)
                {
                    int highest = (int)curCA.GwaCommand("HIGHEST,LINK_SPRING");
                    for (int i = highest; i > 0; i--)
                    {
                        if (Convert.ToBoolean(curCA.GwaCommand("EXIST,LINK_SPRING," + i.ToString())))
                        {
                            RigidLink curL = RigidLink.Parse((string)curCA.GwaCommand("GET,LINK_SPRING," + i.ToString()));
                            if (curL != null && TextParsing.LookupBracedValue(curL.extraText, blankKey) != null)
                                curCA.GwaCommand("BLANK,LINK_SPRING," + i.ToString());
                        }
                    }
                }

                int vv = Analysis.Constraints.Last + 1;
                for (int i = 1; i < vv; i++)
                {
                    // Only RigidLink entries are written; a slot holding anything else, or null,
                    // fails the type pattern and is skipped.
                    if (Analysis.Constraints[i] is RigidLink cu)
                    {
                        string cur = cu.ToString(a.Version);
                        if (a.OutputText != null)
                            a.OutputText.Append(cur + "\n");
                        if (curCA != null)
                            curCA.GwaCommand("SET," + cur);
                    }
                }

            }
            /// <summary>
            /// Writes elements, member ends, members and assemblies. Elements, members and
            /// assemblies follow the write-or-blank pattern; member ends are only written, and only
            /// for older versions. Elements take BakeAll and status into account; members and
            /// assemblies are written whenever present. The element, member and assembly counts are
            /// always appended.
            /// </summary>
            private void BakeElements(BakeOptions a, BakeFactory b)
            {
                string blankKey = EncodedStringTable.GetString(47412);
                GSAComAuto curCA = a.ComAuto;
                int hnn = Analysis.Elements.Last + 1;
                int n = 0;
                for (int i = 1; i < hnn; i++)
                {
                    ZenviNia.Structure.Elements.StructElem cs = Analysis.Elements[i];
                    if (cs != null && (cs.Status == StructObj.STATUS.ACTIVE || a.BakeAll))
                    {
                        n++;
                        string cur = cs.ToString(a.Version);
                        if (a.OutputText != null)
                            a.OutputText.Append(cur + '\n');
                        if (curCA != null)
                            curCA.GwaCommand("SET," + cur);
                    }
                    else if (curCA != null && Convert.ToBoolean(curCA.GwaCommand("EXIST,EL," + i.ToString())))
                    {
                        cs = GSAElement.Parse((string)curCA.GwaCommand("GET,EL," + i.ToString()), this);
                        if (TextParsing.LookupBracedValue(cs.extraText, blankKey) != null)
                            curCA.GwaCommand("BLANK,EL," + i.ToString());
                    }
                }
                a.SummaryText.Append(EncodedStringTable.GetString(48052) + n.ToString());
                if (curCA != null)
                {
                    // The highest-index queries for these kinds use the dotted forms EL.HIGHEST,
                    // MEMB.HIGHEST and ASSEMBLY.HIGHEST rather than HIGHEST,keyword.
                    int highest = (int)curCA.GwaCommand("EL.HIGHEST");
                    for (int i = hnn; i <= highest; i++)
                    {
                        if (Convert.ToBoolean(curCA.GwaCommand("EXIST,EL," + i.ToString())))
                        {
                            GSAElement cs = GSAElement.Parse((string)curCA.GwaCommand("GET,EL," + i.ToString()), this);
                            if (TextParsing.LookupBracedValue(cs.extraText, blankKey) != null)
                                curCA.GwaCommand("BLANK,EL," + i.ToString());
                        }
                    }
                }

                // Member-end records are written only for versions below 5.
                if ((int)a.Version < 5)
                {
                    hnn = Analysis.MemberEnds.Last + 1;
                    for (int i = 1; i < hnn; i++)
                    {
                        StructMemberEnd cs = Analysis.MemberEnds[i];
                        if (cs != null)
                        {
                            n++;
                            string cur = cs.ToString(a.Version);
                            if (a.OutputText != null)
                                a.OutputText.Append(cur + '\n');
                            if (curCA != null)
                                curCA.GwaCommand("SET," + cur);
                        }
                    }
                }
                hnn = Analysis.Members.Last + 1;
                n = 0;
                for (int i = 1; i < hnn; i++)
                {
                    ZenviNia.Structure.Elements.StructMember cs = Analysis.Members[i];
                    if (cs != null)
                    {
                        n++;
                        string cur = cs.ToString(a.Version);
                        if (a.OutputText != null)
                            a.OutputText.Append(cur + '\n');
                        if (curCA != null)
                            curCA.GwaCommand("SET," + cur);
                    }
                    else if (curCA != null && Convert.ToBoolean(curCA.GwaCommand("EXIST,MEMB,"  + i.ToString())))
                    {
                        cs = ZenviNia.Structure.Elements.StructMember.Parse((string)curCA.GwaCommand("GET,MEMB,"  +  i.ToString()), this);
                        if (cs != null && TextParsing.LookupBracedValue(cs.extraText, blankKey) != null)
                            curCA.GwaCommand("BLANK,MEMB,"  +  i.ToString());
                    }
                }
                a.SummaryText.Append(EncodedStringTable.GetString(48178) + n.ToString());
                if (curCA != null)
                {
                    int highest = (int)curCA.GwaCommand("MEMB.HIGHEST");
                    for (int i = hnn; i <= highest; i++)
                    {
                        if (Convert.ToBoolean(curCA.GwaCommand("EXIST,MEMB,"  + i.ToString())))
                        {
                            GSAElement cs = GSAElement.Parse((string)curCA.GwaCommand("GET,MEMB,"  +  i.ToString()), this);
                            if (cs != null && TextParsing.LookupBracedValue(cs.extraText, blankKey) != null)
                                curCA.GwaCommand("BLANK,MEMB,"  +  i.ToString());
                        }
                    }
                }

                hnn = Analysis.Assemblies.Last + 1;
                n = 0;
                for (int i = 1; i < hnn; i++)
                {
                    GsaAssembly cs = Analysis.Assemblies[i];
                    if (cs != null)
                    {
                        n++;
                        string cur = cs.ToString(a.Version);
                        if (a.OutputText != null)
                            a.OutputText.Append(cur + '\n');
                        if (curCA != null)
                            curCA.GwaCommand("SET," + cur);
                    }
                    else if (curCA != null && Convert.ToBoolean(curCA.GwaCommand("EXIST,ASSEMBLY," + i.ToString())))
                    {
                        cs = GsaAssembly.Parse((string)curCA.GwaCommand("GET,ASSEMBLY," + i.ToString()));
                        if (cs != null && TextParsing.LookupBracedValue(cs.extraText, blankKey) != null)
                            curCA.GwaCommand("BLANK,ASSEMBLY," + i.ToString());
                    }
                }
                a.SummaryText.Append(EncodedStringTable.GetString(48472) + n.ToString());
                if (curCA != null)
                {
                    int highest = (int)curCA.GwaCommand("ASSEMBLY.HIGHEST");
                    for (int i = hnn; i <= highest; i++)
                    {
                        if (Convert.ToBoolean(curCA.GwaCommand("EXIST,ASSEMBLY," + i.ToString())))
                        {
                            GsaAssembly cs = GsaAssembly.Parse((string)curCA.GwaCommand("GET,ASSEMBLY," + i.ToString()));
                            if (cs != null && TextParsing.LookupBracedValue(cs.extraText, blankKey) != null)
                                curCA.GwaCommand("BLANK,ASSEMBLY," + i.ToString());
                        }
                    }
                }
            }
            /// <summary>
            /// Grid lines are sent with the GRID_LINE.4A prefix in place of SET, from 1 to Last
            /// inclusive, with no status check and no blanking.
            /// </summary>
            private void BakeGridLines(BakeOptions a, BakeFactory b)
            {
                GSAComAuto curCA = a.ComAuto;
                int hh = Analysis.GridLines.Last;
                for (int i = 1; i <= hh; i++)
                {
                    StructGridLine cs = Analysis.GridLines[i];
                    if (cs != null)
                    {
                        string cur = cs.ToString(a.Version);
                        if (a.OutputText != null)
                            a.OutputText.Append(cur + '\n');
                        if (curCA != null)
                            curCA.GwaCommand("GRID_LINE.4A," + cur);
                    }
                }
            }
            /// <summary>
            /// Line members are matched in the session under the POLYLINE keyword, areas under AM
            /// and regions under INF_DEFN; polylines are only written. Lines and areas take BakeAll
            /// and status into account; polylines and regions are written whenever present.
            /// </summary>
            private void BakeLinesAndAreas(BakeOptions a)
            {
                string blankKey = EncodedStringTable.GetString(41610);
                int hh = Analysis.Lines.Last + 1;
                GSAComAuto curCA = a.ComAuto;
                int n = 0;
                for (int i = 1; i < hh; i++)
                {
                    LineMember cs = Analysis.Lines[i];
                    if ((cs != null && (cs.Status == StructObj.STATUS.ACTIVE || a.BakeAll)))
                    {
                        n++;
                        string cur = cs.ToString(a.Version);
                        if (a.OutputText != null)
                            a.OutputText.Append(cur + '\n');
                        if (curCA != null)
                            curCA.GwaCommand("SET," + cur);
                    }
                    else if (curCA != null && Convert.ToBoolean(curCA.GwaCommand("EXIST,POLYLINE," + i.ToString())))
                    {
                        cs = LineMember.Parse((string)curCA.GwaCommand("GET,POLYLINE," + i.ToString()));
                        if (cs != null && TextParsing.LookupBracedValue(cs.extraText, blankKey) != null)
                            curCA.GwaCommand("BLANK,POLYLINE," + i.ToString());
                    }
                }
                if (n > 0)
                    a.SummaryText.Append(EncodedStringTable.GetString(41625) + n.ToString());

                hh = Analysis.PolyLines.Last + 1;
                n = 0;
                for (int i = 1; i < hh; i++)
                {
                    StructPolyLine cs = Analysis.PolyLines[i];
                    if (cs != null)
                    {
                        n++;
                        string cur = cs.ToString(a.Version);
                        if (a.OutputText != null)
                            a.OutputText.Append(cur + '\n');
                        if (curCA != null)
                            curCA.GwaCommand("SET," + cur);
                    }
                }
                if (n > 0)
                    a.SummaryText.Append(EncodedStringTable.GetString(41659) + n.ToString());

                n = 0;
                hh = Analysis.Items.Last + 1;
                for (int i = 1; i < hh; i++)
                {
                    GsaArea cs = Analysis.Items[i];
                    if (cs != null)
                    {
                        if (cs.Status == StructObj.STATUS.ACTIVE || a.BakeAll)
                        {
                            n++;
                            string cur = cs.ToString(a.Version);
                            if (a.OutputText != null)
                                a.OutputText.Append(cur + '\n');
                            if (curCA != null)
                                curCA.GwaCommand("SET," + cur);
                            // continue skips the blank check for a written area; inactive and null
                            // slots fall through to it.
                            continue;
                        }
                    }
                    if (curCA != null && Convert.ToBoolean(curCA.GwaCommand("EXIST,AM," + i.ToString())))
                    {
                        cs = GsaArea.Parse((string)curCA.GwaCommand("GET,AM," + i.ToString()), this);
                        if (TextParsing.LookupBracedValue(cs.extraText, blankKey) != null)
                            curCA.GwaCommand("BLANK,AM," + i.ToString());
                    }
                }
                if (n > 0)
                    a.SummaryText.Append(EncodedStringTable.GetString(44814) + n.ToString());

                n = 0;
                hh = Analysis.Entries.Last + 1;
                for (int i = 1; i < hh; i++)
                {
                    GsaRegion cs = Analysis.Entries[i];
                    if (cs != null)
                    {
                        n++;
                        string cur = cs.ToString(a.Version);
                        if (a.OutputText != null)
                            a.OutputText.Append(cur + '\n');
                        if (curCA != null)
                            curCA.GwaCommand("SET," + cur);
                    }
                    else if (curCA != null && Convert.ToBoolean(curCA.GwaCommand("EXIST,INF_DEFN," + i.ToString())))
                    {
                        cs = GsaRegion.Parse((string)curCA.GwaCommand("GET,INF_DEFN," + i.ToString()), this);
                        if (TextParsing.LookupBracedValue(cs.extraText, blankKey) != null)
                            curCA.GwaCommand("BLANK,INF_DEFN," + i.ToString());
                    }
                }
                if (n > 0)
                    a.SummaryText.Append(EncodedStringTable.GetString(37120) + n.ToString());
            }
            /// <summary>
            /// Lists take BakeAll and status into account and are written from 1 to Last inclusive;
            /// nothing is blanked in the session.
            /// </summary>
            private void BakeLists(BakeOptions a)
            {
                int hh = Analysis.ListStore.Last;
                GSAComAuto curCA = a.ComAuto;
                int n = 0;
                for (int i = 1; i <= hh; i++)
                {
                    StructList cs = Analysis.ListStore[i];
                    if (cs != null && ((cs.Status == StructObj.STATUS.ACTIVE || a.BakeAll)))
                    {
                        n++;
                        string cur = cs.ToString(a.Version);
                        if (a.OutputText != null)
                            a.OutputText.Append(cur + '\n');
                        if (curCA != null)
                            curCA.GwaCommand("SET," + cur);
                    }
                }
                if (n > 0)
                    a.SummaryText.Append(EncodedStringTable.GetString(38094) + n.ToString());
            }
            /// <summary>
            /// Writes response spectra, then each task with its settings records and analysis
            /// cases, then stages and stage properties with clean-up, then load combinations.
            /// </summary>
            private void BakeTasks(BakeOptions a)
            {
                string blankKey = EncodedStringTable.GetString(38812);
                int hnn = 0;
                int n = 0;
                GSAComAuto curCA = a.ComAuto;
                hnn = Analysis.ResponseSpectra.Last + 1;
                // hnn above 1 means the store has at least one index to visit.
                if (hnn > 1)
                {
                    for (int i = 1; i < hnn; i++)
                    {
                        ResponseSpectra cs = Analysis.ResponseSpectra[i];
                        if (cs != null)
                        {
                            string cur = (cs as GSAResponseSpectra).ToString(a.Version);
                            if (cur != "")
                            {
                                if (a.OutputText != null)
                                    a.OutputText.Append(cur + '\n');
                                if (curCA != null)
                                    curCA.GwaCommand("SET," + cur);
                            }
                        }
                    }
                }
                hnn = Analysis.Tasks.Last + 1;
                for (int i = 1; i < hnn; i++)
                {
                    StructTask cs = Analysis.Tasks[i];
                    if (cs != null)
                    {
                        string cur = cs.ToString(a.Version);
                        if (cur != "")
                        {
                            if (a.OutputText != null)
                                a.OutputText.Append(cur + '\n');
                            if (curCA != null)
                                curCA.GwaCommand("SET," + cur);
                        }
                        // A task that is a StructTaskGss with Param also writes its Param record
                        // and, when present, its Info record, both keyed to the task's objectId;
                        // the task's analysis cases follow.
                        StructTaskGss curT = cs as StructTaskGss;
                        if (curT != null && curT.Param != null)
                        {
                            cur = curT.Param.ToString(cs.objectId, a.Version);
                            if (cur != "")
                            {
                                if (a.OutputText != null)
                                    a.OutputText.Append(cur + '\n');
                                if (curCA != null)
                                    curCA.GwaCommand("SET," + cur);
                            }
                            if (curT.Info != null)
                            {
                                cur = curT.Info.ToString(cs.objectId, a.Version);
                                if (cur != "")
                                {
                                    if (a.OutputText != null)
                                        a.OutputText.Append(cur + '\n');
                                    if (curCA != null)
                                        curCA.GwaCommand("SET," + cur);
                                }
                            }
                        }
                        for (int j = 0; j < cs.Cases.Count; j++)
                        {
                            cur = cs.Cases[j].ToString(a.Version);
                            if (cur != "")
                            {
                                if (a.OutputText != null)
                                    a.OutputText.Append(cur + '\n');
                                if (curCA != null)
                                    curCA.GwaCommand("SET," + cur);
                            }
                        }
                    }
                }
                hnn = Analysis.Stages.Last + 1;
                for (int i = 1; i < hnn; i++)
                {
                    StructStage cs = Analysis.Stages[i];
                    if (cs != null)
                    {
                        string cur = cs.ToString(a.Version);
                        if (cur != "")
                        {
                            if (a.OutputText != null)
                                a.OutputText.Append(cur + '\n');
                            if (curCA != null)
                                curCA.GwaCommand("SET," + cur);
                        }
                    }
                    else if (curCA != null && Convert.ToBoolean(curCA.GwaCommand("EXIST,ANAL," + i.ToString())))
                    {
                        cs = StructStage.Parse((string)curCA.GwaCommand("GET,ANAL," + i.ToString()));
                        if (cs != null && TextParsing.LookupBracedValue(cs.extraText, blankKey) != null)
                            curCA.GwaCommand("BLANK,ANAL," + i.ToString());
                    }
                }
                if (curCA != null)
                {
                    int highest = (int)curCA.GwaCommand("ANAL.HIGHEST");
                    for (int i = hnn; i <= highest; i++)
                    {
                        if (Convert.ToBoolean(curCA.GwaCommand("EXIST,ANAL," + i.ToString())))
                        {
                            StructStage cs = StructStage.Parse((string)curCA.GwaCommand("GET,ANAL," + i.ToString()));
                            if (cs != null && TextParsing.LookupBracedValue(cs.extraText, blankKey) != null)
                                curCA.GwaCommand("BLANK,ANAL," + i.ToString());
                        }
                    }
                }
                hnn = Analysis.StageProperties.Last + 1;
                for (int i = 1; i < hnn; i++)
                {
                    StructStageProp cs = Analysis.StageProperties[i];
                    if (cs != null)
                    {
                        string cur = cs.ToString(a.Version);
                        if (cur != "")
                        {
                            if (a.OutputText != null)
                                a.OutputText.Append(cur + '\n');
                            if (curCA != null)
                                curCA.GwaCommand("SET," + cur);
                        }
                    }
                    else if (curCA != null && Convert.ToBoolean(curCA.GwaCommand("EXIST,ANAL_STAGE_DEFN," + i.ToString())))
                    {
                        cs = StructStageProp.Parse((string)curCA.GwaCommand("GET,ANAL_STAGE_DEFN," + i.ToString()));
                        if (cs != null && TextParsing.LookupBracedValue(cs.extraText, blankKey) != null)
                            curCA.GwaCommand("BLANK,ANAL_STAGE_DEFN," + i.ToString());
                    }
                }
                if (curCA != null)
                {
                    int highest = (int)curCA.GwaCommand("ANAL_STAGE_DEFN.HIGHEST");
                    for (int i = hnn; i <= highest; i++)
                    {
                        if (Convert.ToBoolean(curCA.GwaCommand("EXIST,ANAL_STAGE_DEFN," + i.ToString())))
                        {
                            StructStageProp cs = StructStageProp.Parse((string)curCA.GwaCommand("GET,ANAL_STAGE_DEFN," + i.ToString()));
                            if (cs != null && TextParsing.LookupBracedValue(cs.extraText, blankKey) != null)
                                curCA.GwaCommand("BLANK,ANAL_STAGE_DEFN," + i.ToString());
                        }
                    }
                }

                hnn = Analysis.LoadCombinations.Last + 1;
                n = 0;
                for (int i = 1; i < hnn; i++)
                {
                    StructLoadCaseCombination cs = Analysis.LoadCombinations[i];
                    if (cs != null)
                    {
                        string cur = cs.ToString(a.Version);
                        if (cur != "")
                        {
                            if (a.OutputText != null)
                                a.OutputText.Append(cur + '\n');
                            if (curCA != null)
                                curCA.GwaCommand("SET," + cur);
                        }
                    }
                }
                if (n > 0)
                    a.SummaryText.Append(EncodedStringTable.GetString(40217) + n.ToString());

            }
            /// <summary>
            /// Load cases are written first. Every tagged load of each load keyword is then blanked
            /// from the highest index down, every local load is written, and finally
            /// WriteVehicleAndInfluenceObjects writes vehicles, paths and influence objects.
            /// </summary>
            private void BakeLoads(BakeOptions a, BakeFactory b)
            {
                int n = 0;
                GSAComAuto curCA = a.ComAuto;
                int hnn = Analysis.LoadCases.Last + 1;
                // Load cases are enumerated with foreach over the store rather than by index; null
                // entries and dummy cases are skipped.
                foreach (StructLoadCase curLC in Analysis.LoadCases)
                {
                    if (curLC != null && !curLC.isDummy)
                    {
                        string cur = curLC.ToString(a.Version);
                        if (!string.IsNullOrEmpty(cur))
                        {
                            n++;
                            if (a.OutputText != null)
                                a.OutputText.Append(cur + "\r\n");
                            if (curCA != null)
                                curCA.GwaCommand("SET," + cur);
                        }
                    }
                }
                if (n > 0)
                    a.SummaryText.Append(EncodedStringTable.GetString(40475) + n.ToString());
                n = 0;
                if (curCA != null)
                {
                    string[] loadKeys = new string[] { EncodedStringTable.GetString(33196), EncodedStringTable.GetString(33223), EncodedStringTable.GetString(33232), EncodedStringTable.GetString(33708), EncodedStringTable.GetString(33718), EncodedStringTable.GetString(34074), EncodedStringTable.GetString(61537), EncodedStringTable.GetString(61597), EncodedStringTable.GetString(61602), EncodedStringTable.GetString(61618), EncodedStringTable.GetString(62469), EncodedStringTable.GetString(62485), EncodedStringTable.GetString(62500), EncodedStringTable.GetString(62651), EncodedStringTable.GetString(62658), EncodedStringTable.GetString(62701) };
                    // One downward sweep per keyword in the list above; a reply that does not
                    // parse is reported and left in place.
                    foreach (string curKey in loadKeys)
                    {
                        int highest = (int)curCA.GwaCommand("HIGHEST,LOAD," + curKey);
                        for (int i = highest; i > 0; i--)
                        {
                            string curKey2 = (string)curCA.GwaCommand("GET,LOAD," + curKey + ',' + i.ToString());
                            StructLoad curLB = StructLoad.Parse(curKey2);
                            if (curLB == null)
                                ggBasic.printMessage("GSA method \'Get LOAD " + curKey2 + EncodedStringTable.GetString(62781));
                            else if (TextParsing.LookupBracedValue(curLB.extraText, EncodedStringTable.GetString(62790)) != null)
                            {
                                curCA.GwaCommand("BLANK,LOAD," + curKey + ',' + i.ToString());
                            }
                        }
                    }
                }
                n = 0;
                hnn = Analysis.Loads.Last + 1;
                for (int i = 1; i < hnn; i++)
                {
                    StructLoad cs = Analysis.Loads[i];
                    if (cs != null)
                    {
                        string cur = cs.ToString(a.Version);
                        // Every non-null load is counted and written, whatever its text.
                        n++;
                        if (a.OutputText != null)
                            a.OutputText.Append(cur + "\r\n");
                        if (curCA != null)
                            curCA.GwaCommand("SET," + cur);
                    }
                }
                if (n > 0)
                    a.SummaryText.Append(EncodedStringTable.GetString(63057) + n.ToString());

                WriteVehicleAndInfluenceObjects(a, b);
            }
            #endregion
            /// <summary>
            /// When there is no document, the node tolerance defaults to 0.001.
            /// </summary>
            internal StructureAnalysisModel() : this(RhinoDoc.ActiveDoc == null ? 0.001 : RhinoDoc.ActiveDoc.ModelAbsoluteTolerance) { }
            /// <summary>
            /// Resets the analysis data, passing b to Reset, clears the results and sets
            /// LayerManager.hasLayers to false. Always returns 0.
            /// </summary>
            internal int ClearBakedObjects(RhinoDoc a, bool b)
            {
                Layer curTop = LayerManager.findRootLayer(a, LayerName, false);
                if (Analysis != null)
                    Analysis.Reset(b);
                if (Results != null)
                    Results.ClearResults();
                LayerManager.hasLayers = false;
                return 0;
            }
            /// <summary>
            /// Draws the model into document a under the dot number format, with the event watcher
            /// paused; both are put back at the end. The order is nodes, elements, lines, areas,
            /// polylines, grid lines, and each part runs only when its store has entries and its
            /// option is on. Always returns Success.
            /// </summary>
            internal Rhino.Commands.Result DrawModel(RhinoDoc a)
            {
                System.Globalization.NumberFormatInfo curNI = ggBasic.ni;
                ggBasic.ni = ggBasic.niDOT;
                bool curWarn = false;
                if (SolviFenUtil.Instance.EventWatcher.IsEnabled())
                {
                    curWarn = true;
                    SolviFenUtil.Instance.EventWatcher.Disable();
                }
                LayerManager.createLayers(a, this, true, false);
                // The sum of the two Last values is tested, so nodes are drawn when either node
                // store has entries.
                if (DocOptions.optDrawNodes && Analysis.GsaNodes.Last + Analysis.Nodes.Last > 0)
                {
                    DrawNodes(a);
                    a?.Views.Redraw();
                }
                if (Analysis.Elements.Last > 0)
                {
                    if (DocOptions.optDrawCL)
                    {
                        // List layers are made before the elements are drawn on them, and the
                        // section-property layers are moved under them afterwards.
                        if (DocOptions.optDrawCLon3dLayer)
                            CreateListLayers(a);
                        DrawElements(a, DocOptions.optDraw2DCL, DocOptions.optDrawCLon3dLayer);
                        if (DocOptions.optDrawCLon3dLayer)
                            AssignListLayerParents(a);
                        a?.Views.Redraw();
                    }
                    if (DocOptions.optDraw3D)
                    {
                        CreateListLayers(a);
                        DrawElements3D(a);
                        AssignListLayerParents(a);
                        a?.Views.Redraw();
                    }
                }
                if (Analysis.Lines.Last > 0 && DocOptions.optDrawLines)
                    DrawLines(a);
                if (Analysis.Items.Last > 0 && DocOptions.optDrawArea)
                    DrawAreas(a);
                if (Analysis.PolyLines.Last > 0)
                    DrawPolyLines(a);
                if (Analysis.GridLines.Last > 0)
                    DrawGridLines(a);
                if (curWarn)
                    SolviFenUtil.Instance.EventWatcher.Enable(true);
                ggBasic.ni = curNI;
                return Rhino.Commands.Result.Success;
            }

            internal bool DrawNodes(RhinoDoc a)
            {
                int hnn = Analysis.GsaNodes.Last;
                string curErrMsg = "";
                // Without full access, drawing stops after 150 nodes.
                CommandHelper.ResultCode curState = CommandHelper.AccessChecker.boe(ref curErrMsg);
                if (curState != CommandHelper.ResultCode.cgc)
                {
                    int curCount = 0;
                    int curMax = 150;
                    for (int i = 1; i <= hnn; i++)
                    {
                        StructNode curN = Analysis.GsaNodes[i];
                        if (curN != null)
                        {
                            curN.wipeOutRhinoGeom(a);
                            // The count is checked after the draw call, so the node that takes the
                            // count to 151 is drawn before the method stops.
                            curCount++;
                            if (curCount > curMax)
                            {
                                ggBasic.printMessage(@"Only " + curMax.ToString() + @" nodes drawn due to performance considerations");
                                return true;
                            }
                        }
                    }
                    return true;
                }
                // When both dummy and unused nodes are wanted, every node is drawn and the usage
                // scan below is not needed.
                if (DocOptions.optDrawDummyNodes && DocOptions.optDrawUnused)
                {
                    for (int i = 1; i <= hnn; i++)
                    {
                        StructNode curN = Analysis.GsaNodes[i];
                        if (curN != null)
                            curN.wipeOutRhinoGeom(a);
                    }
                    return true;
                }
                int hy = Analysis.Elements.Last;
                // Arrays indexed by node id: the first marks nodes used by real elements, links
                // and markers, the second nodes used only by dummy elements. A node is drawn when
                // it is used, or dummy-only and dummy drawing is on, or unused and unused drawing
                // is on.
                bool[] curNIBEM = new bool[hnn + 1];
                bool[] curNFEM = new bool[hnn + 1];

                for (int i = 1; i <= hy; i++)
                {
                    GSAElement curEl = Analysis.Elements[i];
                    if (curEl != null)
                    {
                        // With dummy-node drawing on, dummy elements take the else branch, so
                        // their nodes count as used.
                        if (curEl.isDummy && !DocOptions.optDrawDummyNodes)
                        {
                            for (int k = 0, curG_gf_Length = curEl.NodeIndices.GetUpperBound(0); curG_gf_Length >= k; k++)
                            {
                                int curJ = curEl.NodeIndices[k];
                                if (curJ <= hnn && curJ >= 0)
                                    curNFEM[curJ] = true;
                            }
                        }
                        else
                        {
                            for (int k = 0, curG_gf_Length = curEl.NodeIndices.GetUpperBound(0); curG_gf_Length >= k; k++)
                            {
                                int curJ = curEl.NodeIndices[k];
                                if (curJ <= hnn && curJ >= 0)
                                    curNIBEM[curJ] = true;
                            }
                        }
                    }
                }
                int hb = Analysis.Constraints.Count;
                for (int i = 0; i < hb; i++)
                {
                    // Every Constraints entry is cast to RigidLink; its start node and every node
                    // of its node list are marked as used.
                    RigidLink curL = (RigidLink)Analysis.Constraints[i];
                    if (curL != null)
                    {
                        int curI = curL.StartNodeIndex;
                        if (curI >= 0 && curI <= hnn)
                            curNIBEM[curI] = true;
                        // A temporary NODE list built from the link's NodeList text resolves that
                        // text into ids through the list store.
                        StructList curG = new StructList(0, "", StructListType.NODE, curL.NodeList);
                        List<int> tmpG_gf = curG.getIDs(Analysis.ListStore);
                        int curTmp = tmpG_gf.Count;
                        for (int j = 0; j < curTmp; j++)
                        {
                            curI = tmpG_gf[j];
                            if (curI >= 0 && curI <= hnn)
                                curNIBEM[curI] = true;
                        }
                    }
                }
                hb = Analysis.PendingMarkers.Count;
                for (int i = 0; i < hb; i++)
                {
                    MarkerRecord curL = Analysis.PendingMarkers[i];
                    if (curL != null)
                    {
                        int curI = curL.slave;
                        if (curI >= 0 && curI <= hnn)
                            curNIBEM[curI] = true;
                        curI = curL.master;
                        if (curI >= 0 && curI <= hnn)
                            curNIBEM[curI] = true;
                    }
                }
                bool curUnused = DocOptions.optDrawUnused;
                bool curDummyNodes = DocOptions.optDrawDummyNodes;
                for (int i = 1; i <= hnn; i++)
                {
                    GSANode curN = Analysis.GsaNodes[i];
                    if (curN != null && (curNIBEM[i] || (curDummyNodes && curNFEM[i]) || (!curNFEM[i] && curUnused)))
                        curN.wipeOutRhinoGeom(a);
                }
                return true;
            }
            internal bool DrawElements(RhinoDoc a, bool b, bool c)
            {
                int hh = Analysis.Elements.Last;
                // The loop body always breaks or returns, so it runs at most once and only guards
                // against an empty element store.
                for (; hh > 0; hh--)
                {
                    // Without full access, drawing stops after 150 elements and returns false
                    // before the final redraw.
                    int curLimit = 150;
                    bool curFL = CommandHelper.AccessChecker.bnx() == CommandHelper.ResultCode.cgc;
                    // c false draws every element on the 1D layer; c true puts each element on the
                    // 3D layer of its section property, or on layer 0 when the property is
                    // missing.
                    if (!c)
                    {
                        if (curFL)
                        {
                            for (int i = 1; i <= hh; i++)
                            {
                                ZenviNia.Structure.Elements.StructElem cs = Analysis.Elements[i];
                                if (cs != null)
                                    cs.baked(a, LayerManager.layer1D.LayerIndex);
                            }
                            break;
                        }
                        else
                        {
                            int curTE = 0;
                            for (int i = 1; i <= hh; i++)
                            {
                                ZenviNia.Structure.Elements.StructElem cs = Analysis.Elements[i];
                                if (cs != null)
                                {
                                    cs.baked(a, LayerManager.layer1D.LayerIndex);
                                    curTE++;
                                    if (curTE > curLimit)
                                        return false;
                                }
                            }
                            break;
                        }
                        
                    }
                    if (curFL)
                    {
                        for (int i = 1; i <= hh; i++)
                        {
                            ZenviNia.Structure.Elements.StructElem cs = Analysis.Elements[i];
                            if (cs != null)
                            {
                                StructPropSec curProp = Analysis.SectionProperties[cs.Property];
                                int tmpLayerIndex = 0;
                                if (curProp != null)
                                    tmpLayerIndex = curProp.get3DLayer(a);
                                cs.baked(a, tmpLayerIndex);
                            }
                        }
                        break;
                    }
                    else
                    {
                        int curTE = 0;
                        for (int i = 1; i <= hh; i++)
                        {
                            ZenviNia.Structure.Elements.StructElem cs = Analysis.Elements[i];
                            if (cs != null)
                            {
                                StructPropSec curProp = Analysis.SectionProperties[cs.Property];
                                int tmpLayerIndex = 0;
                                if (curProp != null)
                                    tmpLayerIndex = curProp.get3DLayer(a);
                                cs.baked(a, tmpLayerIndex);
                                curTE++;
                                if (curTE > curLimit)
                                    return false;
                            }
                        }
                        break;
                    }
                    
                }
                if (RhinoDoc.ActiveDoc != null)
                    RhinoDoc.ActiveDoc.Views.Redraw();
                return true;
            }
            /// <summary>
            /// Each line draws itself; a is used only for the redraw.
            /// </summary>
            internal bool DrawLines(RhinoDoc a)
            {
                int hh = Analysis.Lines.Last;
                for (int i = 1; i <= hh; i++)
                {
                    StructLine cs = Analysis.Lines[i];
                    if (cs != null)
                        cs.drawLine();
                }
                a.Views.Redraw();
                return true;
            }
            internal bool DrawPolyLines(RhinoDoc a)
            {
                int hh = Analysis.PolyLines.Last;
                for (int i = 1; i <= hh; i++)
                {
                    StructPolyLine cs = Analysis.PolyLines[i];
                    if (cs != null)
                        cs.AddToDocument(LayerManager.layerPolylines.LayerIndex);
                }
                a.Views.Redraw();
                return true;
            }
            /// <summary>
            /// Each grid line is added to the document and, when it has a curve, a named
            /// construction plane "WorkPlane.&lt;name&gt;" is set at its start point, with the x
            /// axis along the start tangent and the y axis towards world Z.
            /// </summary>
            internal bool DrawGridLines(RhinoDoc a)
            {
                int hh = Analysis.GridLines.Last;
                for (int i = 1; i <= hh; i++)
                {
                    StructGridLine curSPL = Analysis.GridLines[i];
                    if (curSPL != null)
                    {
                        curSPL.AddToDocument();
                        Curve curC = curSPL.getCurve(true);
                        if (curC != null)
                        {
                            Point3d curPt = curC.PointAtStart;
                            Plane curP = new Rhino.Geometry.Plane(curPt, curPt + curC.TangentAt(curC.Domain.Min), curPt + new Vector3d(0, 0, 1));
                            string curStr = "WorkPlane." + curSPL.objectName;
                            // A plane of that name is not added again; the else branch assigns the
                            // new plane to entry 0 of the named-plane table.
                            if (a.NamedConstructionPlanes.Find(curStr) < 0)
                                a.NamedConstructionPlanes.Add(@"WorkPlane." + curSPL.objectName, curP);
                            else
                                a.NamedConstructionPlanes[0].Plane = curP;
                        }
                    }
                }
                a.Views.Redraw();
                return true;
            }
            internal bool DrawAreas(RhinoDoc a)
            {
                int hh = Analysis.Items.Last;
                for (int i = 1; i <= hh; i++)
                {
                    GsaArea curSAdd = Analysis.Items[i];
                    if (curSAdd != null)
                    {
                        curSAdd.drawArea(a);
                        if(DocOptions.optDraw3D && DocOptions.optExtrudeArea)
                            curSAdd.IsExcludedFromRhino(a);
                    }
                }
                a.Views.Redraw();
                return true;
            }
            /// <summary>
            /// The element baking runs only with full access; the contour layers and the redraw
            /// happen in either case.
            /// </summary>
            internal bool DrawElements3D(RhinoDoc a)
            {
                bool curFull = CommandHelper.AccessChecker.bnx() == CommandHelper.ResultCode.cgc;
                if (curFull)
                {
                    int hnn = Analysis.Elements.Last;
                    for (int i = 1; i <= hnn; i++)
                    {
                        GSAElement cs = Analysis.Elements[i];
                        if (cs != null)
                        {
                            // 2D elements are baked only when extrusion of 2D elements is on. For
                            // other elements the value bake returns becomes the loop index, so the
                            // bake decides where the scan goes on.
                            if (cs.Is2D())
                            {
                                if (DocOptions.optExtrude2d)
                                    cs.bake(a);
                            }
                            else
                                i = cs.bake(a);
                        }
                    }
                }
                if (DocOptions.optContourLayers)
                    SolviFen.SolviFen.contourSubLayers(LayerManager.layerRoot, true, 0.0, 1.0);
                a.Views.Redraw();
                return true;
            }
            /// <summary>
            /// Makes a layer under the root for each list whose name is not empty after
            /// StripGuidSuffix.
            /// </summary>
            internal bool CreateListLayers(RhinoDoc a)
            {
                int hnn = Analysis.ListStore.Last;
                for (int i = 1; i <= hnn; i++)
                {
                    StructList cs = Analysis.ListStore[i];
                    if (cs != null)
                    {
                        string curName = cs.GetLayerName();
                        curName = StripGuidSuffix(curName);
                        if (!string.IsNullOrEmpty(curName))
                            SolviFen.SolviFen.findLayer(a, curName, LayerManager.layerRoot, true);
                    }
                }
                return true;
            }
            /// <summary>
            /// Removes the first "_guid" marker and its five characters, keeping whatever comes
            /// after it. A name without the marker gives "", so that list gets no layer.
            /// </summary>
            private string StripGuidSuffix(string a)
            {
                // The marker "_guid" is itself five characters long, so "Level1_guid" gives
                // "Level1" and "A_guidB" gives "AB"; the match ignores case.
                int curIndex = a.IndexOf("_guid", StringComparison.InvariantCultureIgnoreCase);
                if (0 <= curIndex)
                    return a.Substring(0, curIndex) + a.Substring(curIndex + 5, a.Length - curIndex - 5);
                return "";
            }
            /// <summary>
            /// For each list with a layer name, resolves its definition into words and, for every
            /// word starting with "B", moves that section property's 3D layer under the list's
            /// layer.
            /// </summary>
            internal bool AssignListLayerParents(RhinoDoc a)
            {
                int hnn = Analysis.ListStore.Last;
                for (int i = 1; i <= hnn; i++)
                {
                    StructList curList = Analysis.ListStore[i];
                    if (curList != null)
                    {
                        string curLayerName = curList.GetLayerName();
                        curLayerName = StripGuidSuffix(curLayerName);
                        if (string.IsNullOrEmpty(curLayerName))
                            continue;
                        string[] curFullName = StructList.splitWords(curList.getResolvedDefinition(Analysis.ListStore));
                        Layer curTop = SolviFen.SolviFen.findLayer(a, curLayerName, LayerManager.layerRoot, true);
                        for (int k = 0; k <= curFullName.GetUpperBound(0); k++)
                        {
                            string curNodeName = curFullName[k];
                            // Entries starting with "B" refer to section properties. The 3D layer
                            // of such a property is placed under the list's layer.
                            if (curNodeName.Length >= 1 && curNodeName.Substring(0, 1) == "B")
                            {
                                // The rest of the word must be a number; ids above
                                // SectionProperties.Last and properties without a 3D layer (a
                                // negative index) are skipped.
                                int curIndex = int.Parse(curNodeName.Substring(1));
                                if (curIndex <= Analysis.SectionProperties.Last)
                                {
                                    StructPropSec curProp = Analysis.SectionProperties[curIndex];
                                    if (curProp != null)
                                    {
                                        int curLayerIndex = curProp.get3DLayer(a);
                                        if (curLayerIndex >= 0)
                                        {
                                            // The layers are changed through RhinoDoc.ActiveDoc
                                            // rather than through a.
                                            Layer curLayer = RhinoDoc.ActiveDoc.Layers[curLayerIndex];
                                            curLayer.ParentLayerId = curTop.Id;
                                            RhinoDoc.ActiveDoc.Layers.Modify(curLayer, curLayerIndex, true);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return true;
            }

            /// <summary>
            /// a is the wanted direction, b the point, c the id to leave out and d the node the
            /// candidate must share. For a = (1,0,0), a candidate at 30 degrees is taken, a later
            /// one at 10 degrees replaces it, and one at 50 degrees never qualifies.
            /// </summary>
            internal ZenviNia.Structure.Elements.StructElem FindAlignedElement(Vector3d a, Point3d b, int c, int d, bool e, ref bool f)
            {
                ZenviNia.Structure.Elements.StructElem curElem = null;
                double curAngle = ggBasic.DEGREES_TO_RADIANS * 45.0;
                a.Unitize();
                int hh = Analysis.Elements.Last;
                // Scans elements 1 to Last. The search keeps the element whose direction is
                // closest to a, within 45 degrees, among elements with an end at node d near
                // point b. An exact match sets the angle to 0,
                // so no later candidate can replace it.
                for (int j = 1; j <= hh; j++)
                {
                    ZenviNia.Structure.Elements.StructElem curG = Analysis.Elements[j];
                    if (curG != null && curG.IsLinear() && curG.objectId != c)
                    {
                        if (curG.NodeIndices[0] == d)
                        {
                            Curve curNC = curG.CentreLine;
                            curNC.Transform(SolviFen.SolviFen.mXformToCAD);
                            if (curNC.PointAtStart.DistanceTo(b) < DocOptions.dNodeTol)
                            {
                                // At the first node the tangent at the start is compared; at the
                                // second node, below, the chord from start to end is used instead.
                                Vector3d curV2 = curNC.TangentAtStart;
                                curV2.Unitize();
                                Vector3d curV = curV2 - a;
                                if (curV.IsTiny(RhinoDoc.ActiveDoc.ModelAbsoluteTolerance))
                                {
                                    curAngle = 0.0;
                                    f = false;
                                    curElem = curG;
                                    // continue skips the second-node test for this element after
                                    // an exact match.
                                    continue;
                                }
                                else
                                {
                                    double angle = System.Math.Acos(a * curV2);
                                    if (angle < curAngle)
                                    {
                                        curAngle = angle;
                                        f = false;
                                        curElem = curG;
                                    }
                                }
                            }
                        }
                        if (curG.NodeIndices[1] == d)
                        {
                            Curve curNC = curG.CentreLine;
                            curNC.Transform(SolviFen.SolviFen.mXformToCAD);
                            // The second-node case also measures distance from the end point. f
                            // set to true means the chosen element is flipped before it is
                            // returned.
                            if (curNC.PointAtEnd.DistanceTo(b) < DocOptions.dNodeTol)
                            {
                                Vector3d curV = curNC.PointAtEnd - curNC.PointAtStart;
                                curV.Unitize();
                                if ((curV - a).IsTiny(RhinoDoc.ActiveDoc.ModelAbsoluteTolerance))
                                {
                                    curAngle = 0.0;
                                    f = true;
                                    curElem = curG;
                                }
                                else
                                {
                                    double angle = Rhino.Geometry.Vector3d.Multiply(a, curV) / a.Length / curV.Length;
                                    angle = System.Math.Acos(angle);
                                    if (angle < curAngle)
                                    {
                                        curAngle = angle;
                                        f = true;
                                        curElem = curG;
                                    }
                                }
                            }
                        }
                    }
                }
                // f stays as the caller passed it when no element qualifies; the flip happens only
                // for a found element.
                if (curElem != null && f)
                    curElem.flipElem();
                return curElem;
            }
            /// <summary>
            /// Shows every object carrying the user-string key whose text, cut at the first '@',
            /// parses as an element or a node. For an element, the stored element's original
            /// geometry is shown too.
            /// </summary>
            internal bool ShowElementsByUserString()
            {
                ObjectEnumeratorSettings settings = new ObjectEnumeratorSettings { IncludeLights = false, IncludeGrips = false };
                string curStr = "";
                foreach (RhinoObject curRO in RhinoDoc.ActiveDoc.Objects.GetObjectList(settings))
                {
                    curStr = curRO.Attributes.GetUserString(UserStringKey);
                    if (curStr != null)
                    {
                        string curKey = curStr.Split('@')[0];
                        GSAElement curEl = GSAElement.Parse(curKey, this);
                        if (curEl != null)
                        {
                            RhinoDoc.ActiveDoc.Objects.Show(curRO, true);
                            GSAElement curEl2 = Analysis.Elements[curEl.objectId];
                            if (curEl2 != null)
                                RhinoDoc.ActiveDoc.Objects.Show(curEl2.originalGuid, true);
                        }
                        else
                        {
                            StructNode curN = GSANode.Parse(this, curKey);
                            if (curN != null)
                                RhinoDoc.ActiveDoc.Objects.Show(curRO, true);
                        }
                    }
                }
                return true;
            }
            /// <summary>
            /// b selects objects instead of showing and hiding them; c includes hidden objects.
            /// When the list resolves to plain ids, objects are matched by id. Otherwise they are
            /// matched by geometry or by text. Objects linked through element nodes are shown or
            /// hidden too when filtering.
            /// </summary>
            internal bool ApplyListSelection(StructList a, bool b, bool c, StructList.StructListStore d)
            {
                int hnn;
                double curTol = DocOptions.pointTol;
                int hh = Analysis.GsaNodes.Last;
                int hy = Analysis.Elements.Last;
                StructList.Selection curNList, curElList;
                // Two selection sets cover all node and element ids. The list fills the one of its
                // own type; the other is filled from it later, nodes from selected elements.
                if (a.Type == StructListType.NODE)
                {
                    curNList = new StructList.Selection(a, hh);
                    curElList = new StructList.Selection(null, hy);
                    hnn = hh;
                }
                else
                {
                    curNList = new StructList.Selection(null, hh);
                    curElList = new StructList.Selection(a, hy);
                    hnn = hy;
                }
                StructList.SelectionFlag curListNI = StructList.SelectionFlag.NotSelected;
                // getIDString gives the list's ids as text; it is split into words only for
                // numeric lists.
                string fp_gf = a.getIDString(d);
                StructListType curT = a.Type;

                string curStr = "";
                ObjectEnumeratorSettings settings = new ObjectEnumeratorSettings
                {
                    IncludeLights = false,
                    IncludeGrips = false
                };
                if (!c)
                    settings.HiddenObjects = false;
                if (a.isNumeric(Analysis.ListStore))
                {
                    string[] curJ = StructList.splitWords(fp_gf);
                    int curFull_gf_Length = curJ.GetUpperBound(0);
                    if (curT == StructListType.NODE)
                    {
                        for (int k = 0; k <= curFull_gf_Length; k++)
                        {
                            // Each word must be an integer, or the parse throws.
                            int curIndex = int.Parse(curJ[k]);
                            curNList.markSelected(curIndex);
                        }
                        foreach (RhinoObject curRO in RhinoDoc.ActiveDoc.Objects.GetObjectList(settings))
                        {
                            curStr = curRO.Attributes.GetUserString(UserStringKey);
                            if (curStr != null)
                            {
                                curStr = curStr.Split('@')[0];
                                curListNI = StructList.SelectionFlag.NotSelected;
                                StructNode curN = GSANode.Parse(this, curStr);
                                if (curN != null)
                                {
                                    // getState receives the id wrapped in plus signs, the "+id+"
                                    // token used throughout this method.
                                    curListNI = curNList.getState(curN.objectId, new string[] { @"+" + curN.objectId.ToString() + @"+" });
                                    if (curListNI == StructList.SelectionFlag.Selected)
                                    {
                                        if (b)
                                            curRO.Select(true);
                                        else
                                            RhinoDoc.ActiveDoc.Objects.Show(curRO, true);
                                    }
                                    else if (!b)
                                        RhinoDoc.ActiveDoc.Objects.Hide(curRO, true);
                                }
                            }
                        }
                        // A second pass, only when showing and hiding: an element is shown with
                        // its original geometry when any of its nodes is selected, and hidden
                        // otherwise.
                        if (!b)
                        {
                            foreach (RhinoObject curRO in RhinoDoc.ActiveDoc.Objects.GetObjectList(settings))
                            {
                                curStr = curRO.Attributes.GetUserString(UserStringKey);
                                if (curStr != null)
                                {
                                    curStr = curStr.Split('@')[0];
                                    GSAElement curEl = GSAElement.Parse(curStr, this);
                                    curListNI = StructList.SelectionFlag.NotSelected;
                                    if (curEl != null)
                                    {
                                        {
                                            // The stored element replaces the parsed one when it
                                            // exists, so its current node indices and originalGuid
                                            // are used.
                                            GSAElement curEl2 = Analysis.Elements[curEl.objectId];
                                            if (curEl2 != null)
                                                curEl = curEl2;
                                        }
                                        if (curEl.NodeIndices != null)
                                        {
                                            for (int k = 0; k <= curEl.NodeIndices.GetUpperBound(0); k++)
                                            {
                                                int curW = curEl.NodeIndices[k];
                                                if (curNList.getState(curW, null) == StructList.SelectionFlag.Selected)
                                                {
                                                    curListNI = StructList.SelectionFlag.Selected;
                                                    RhinoDoc.ActiveDoc.Objects.Show(curRO, true);
                                                    RhinoDoc.ActiveDoc.Objects.Show(curEl.originalGuid, true);
                                                    break;
                                                }
                                            }
                                            if (curListNI != StructList.SelectionFlag.Selected)
                                            {
                                                RhinoDoc.ActiveDoc.Objects.Hide(curRO, true);
                                                RhinoDoc.ActiveDoc.Objects.Hide(curEl.originalGuid, true);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (curT == StructListType.ELEMENT)
                    {
                        for (int k = 0; k <= curFull_gf_Length; k++)
                        {
                            int curIndex = int.Parse(curJ[k]);
                            curElList.markSelected(curIndex);
                        }
                        foreach (RhinoObject curRO in RhinoDoc.ActiveDoc.Objects.GetObjectList(settings))
                        {
                            curStr = curRO.Attributes.GetUserString(UserStringKey);
                            if (curStr != null)
                            {
                                curStr = curStr.Split('@')[0];
                                ZenviNia.Structure.Elements.StructElem curEl = GSAElement.Parse(curStr, this);
                                if (curEl != null)
                                {
                                    {
                                        GSAElement curEl2 = Analysis.Elements[curEl.objectId];
                                        if (curEl2 != null)
                                            curEl = curEl2;
                                    }
                                    curListNI = curElList.getState(curEl.objectId, new string[] { @"+" + curEl.objectId.ToString() + @"+" });
                                    if (curListNI == StructList.SelectionFlag.Selected)
                                    {
                                        // Nodes of a selected element are marked so that the later
                                        // node pass shows them.
                                        for (int k = 0; k <= curEl.NodeIndices.GetUpperBound(0); k++)
                                        {
                                            int curW = curEl.NodeIndices[k];
                                            curNList.markSelected(curW);
                                        }
                                        if (b)
                                            curRO.Select(true);
                                        else
                                        {
                                            RhinoDoc.ActiveDoc.Objects.Show(curRO, true);
                                            RhinoDoc.ActiveDoc.Objects.Show(curEl.originalGuid, true);
                                        }
                                    }
                                    else if (!b)
                                    {
                                        RhinoDoc.ActiveDoc.Objects.Hide(curRO, true);
                                        RhinoDoc.ActiveDoc.Objects.Hide(curEl.originalGuid, true);
                                    }
                                }
                            }
                        }
                        if (!b)
                        {
                            foreach (RhinoObject curRO in RhinoDoc.ActiveDoc.Objects.GetObjectList(settings))
                            {
                                curStr = curRO.Attributes.GetUserString(UserStringKey);
                                if (!string.IsNullOrEmpty(curStr))
                                {
                                    curStr = curStr.Split('@')[0];
                                    StructNode curN = GSANode.Parse(this, curStr);
                                    if (curN != null)
                                    {
                                        if (curNList.getState(curN.objectId, null) == StructList.SelectionFlag.Selected)
                                        {
                                            if (b)
                                                RhinoDoc.ActiveDoc.Objects.Select(curRO.Id);
                                            else
                                                RhinoDoc.ActiveDoc.Objects.Show(curRO.Id, true);
                                        }
                                        else if (!b)
                                            RhinoDoc.ActiveDoc.Objects.Hide(curRO.Id, true);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Non-numeric lists are expanded first, then matched by position when
                    // geometric, or by text otherwise.
                    a.expand();
                    if (a.isGeometric(Analysis.ListStore))
                    {
                        if (curT == StructListType.NODE)
                        {
                            for (int k = 1; k <= hh; k++)
                            {
                                StructNode curN = Analysis.GsaNodes[k];
                                // Nodes are matched by position within pointTol.
                                if (curN != null && a.containsGeometry(new string[] { @"+" + k.ToString() + @"+" }, new List<Point3d> { curN.Position }, curTol) == StructList.SelectionFlag.Selected)
                                    curNList.markSelected(k);
                            }
                            foreach (RhinoObject curRO in RhinoDoc.ActiveDoc.Objects.GetObjectList(settings))
                            {
                                curStr = curRO.Attributes.GetUserString(UserStringKey);
                                if (curStr != null)
                                {
                                    curStr = curStr.Split('@')[0];
                                    StructNode curN = GSANode.Parse(this, curStr);
                                    if (curN != null)
                                    {
                                        Rhino.DocObjects.PointObject curPO = curRO as Rhino.DocObjects.PointObject;
                                        // For point objects, the stored node must lie within
                                        // dNodeTol of the object's location before the list state
                                        // is read; other objects use the list state directly.
                                        if (curN.objectId > 0 && curN.objectId <= hh)
                                        {
                                            if (curPO == null)
                                                curListNI = curNList.getState(curN.objectId, null);
                                            else
                                            {
                                                Point3d curPt = curPO.PointGeometry.Location;
                                                if (curPt.DistanceTo(Analysis.GsaNodes[curN.objectId].Position) < DocOptions.dNodeTol)
                                                    curListNI = curNList.getState(curN.objectId, null);
                                            }
                                        }
                                        // Fallback: the parsed node's own position is tested
                                        // against the list geometry with dNodeTol.
                                        if (curListNI == StructList.SelectionFlag.NotSelected)
                                        {
                                            Point3d curPt = curN.Position;
                                            curPO?.PointGeometry.Location.Transform(SolviFen.SolviFen.mXformFromCAD);
                                            curListNI = a.containsGeometry(new string[] { @"+" + curN.objectId.ToString() + @"+" }, new List<Point3d> { curPt }, DocOptions.dNodeTol);
                                        }
                                        if (curListNI == StructList.SelectionFlag.Selected)
                                        {
                                            if (b)
                                                curPO.Select(true);
                                            else
                                                RhinoDoc.ActiveDoc.Objects.Show(curRO, true);
                                        }
                                        else if (!b)
                                            RhinoDoc.ActiveDoc.Objects.Hide(curRO, true);
                                    }
                                }
                            }
                            if (!b)
                            {
                                foreach(RhinoObject curRO in RhinoDoc.ActiveDoc.Objects.GetObjectList(settings))
                                {
                                    curStr = curRO.Attributes.GetUserString(UserStringKey);
                                    if(!string.IsNullOrEmpty(curStr))
                                    {
                                        curStr = curStr.Split('@')[0];
                                        GSAElement curEl = GSAElement.Parse(curStr, this);
                                        curListNI = StructList.SelectionFlag.NotSelected;
                                        if(curEl != null)
                                        {
                                            GSAElement curEl2 = Analysis.Elements[curEl.objectId];
                                            if (curEl2 != null)
                                                curEl = curEl2;

                                            for (int k = 0; k <= curEl.NodeIndices.GetUpperBound(0); k++)
                                            {
                                                int curW = curEl.NodeIndices[k];
                                                if (curNList.getState(curW, null) == StructList.SelectionFlag.Selected)
                                                {
                                                    curListNI = StructList.SelectionFlag.Selected;
                                                    RhinoDoc.ActiveDoc.Objects.Show(curRO.Id, true);
                                                    RhinoObject curMesh = RhinoDoc.ActiveDoc.Objects.Find(curEl.originalGuid);
                                                    if (curMesh == null)
                                                        break;
                                                    RhinoDoc.ActiveDoc.Objects.Show(curMesh.Id, true);
                                                    break;
                                                }
                                            }
                                            if (curListNI != StructList.SelectionFlag.Selected)
                                            {
                                                RhinoDoc.ActiveDoc.Objects.Hide(curRO.Id, true);
                                                RhinoObject curMesh = RhinoDoc.ActiveDoc.Objects.Find(curEl.originalGuid);
                                                if (curMesh != null)
                                                    RhinoDoc.ActiveDoc.Objects.Hide(curMesh.Id, true);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else if (curT == StructListType.ELEMENT)
                        {
                            for (int k = 1; k <= hnn; k++)
                            {
                                GSAElement curEl = Analysis.Elements[k];
                                // An element is matched by its text lines and its node coordinates
                                // together.
                                if (curEl != null && a.containsGeometry(curEl.GetDatabaseLines(), curEl.GetNodeCoordinates(), curTol) == StructList.SelectionFlag.Selected)
                                    curElList.markSelected(curEl.objectId);
                            }
                            foreach (RhinoObject curRO in RhinoDoc.ActiveDoc.Objects.GetObjectList(settings))
                            {
                                curStr = curRO.Attributes.GetUserString(UserStringKey);
                                if (curStr != null)
                                {
                                    curStr = curStr.Split('@')[0];
                                    curListNI = StructList.SelectionFlag.NotSelected;
                                    ZenviNia.Structure.Elements.StructElem curEl = GSAElement.Parse(curStr, this);
                                    if (curEl != null)
                                    {
                                        GSAElement curEl2 = Analysis.Elements[curEl.objectId];
                                        if (curEl2 != null)
                                            curEl = curEl2;
                                        curListNI = curElList.getState(curEl.objectId, null);
                                        if (curListNI == StructList.SelectionFlag.Selected)
                                        {
                                            for (int k = 0; k <= curEl.NodeIndices.GetUpperBound(0); k++)
                                            {
                                                int curW = curEl.NodeIndices[k];
                                                curNList.markSelected(curW);
                                            }
                                            if (b)
                                                curRO.Select(true);
                                            else
                                            {
                                                RhinoDoc.ActiveDoc.Objects.Show(curRO, true);
                                                RhinoDoc.ActiveDoc.Objects.Show(curEl.originalGuid, true);
                                            }
                                        }
                                        else if (!b)
                                        {
                                            RhinoDoc.ActiveDoc.Objects.Hide(curRO, true);
                                            RhinoDoc.ActiveDoc.Objects.Hide(curEl.originalGuid, true);
                                        }
                                    }
                                }
                            }
                            if (!b)
                            {
                                foreach (RhinoObject curRO in RhinoDoc.ActiveDoc.Objects.GetObjectList(settings))
                                {
                                    curStr = curRO.Attributes.GetUserString(UserStringKey);
                                    if (!string.IsNullOrEmpty(curStr))
                                    {
                                        curStr = curStr.Split('@')[0];
                                        StructNode curN = GSANode.Parse(this, curStr);
                                        if (curN != null)
                                        {
                                            if (curNList.getState(curN.objectId, null) == StructList.SelectionFlag.Selected)
                                                RhinoDoc.ActiveDoc.Objects.Show(curRO.Id, true);
                                            else
                                                RhinoDoc.ActiveDoc.Objects.Hide(curRO.Id, true);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (curT == StructListType.NODE)
                    {
                        for (int k = 1; k <= hh; k++)
                        {
                            if (Analysis.GsaNodes[k] != null && a.contains(new string[] { @"+" + k.ToString() + @"+" }) == StructList.SelectionFlag.Selected)
                                curNList.markSelected(k);
                        }
                        foreach (RhinoObject curRO in RhinoDoc.ActiveDoc.Objects.GetObjectList(settings))
                        {
                            curStr = curRO.Attributes.GetUserString(UserStringKey);
                            if (!string.IsNullOrEmpty(curStr))
                            {
                                curStr = curStr.Split('@')[0];
                                curListNI = StructList.SelectionFlag.NotSelected;
                                StructNode curN = GSANode.Parse(this, curStr);
                                if (curN != null)
                                {
                                    curListNI = curNList.getState(curN.objectId, new string[] { @"+" + curN.objectId.ToString() + @"+" });
                                    if (curListNI == StructList.SelectionFlag.Selected)
                                    {
                                        if (b)
                                            curRO.Select(true);
                                        else
                                            RhinoDoc.ActiveDoc.Objects.Show(curRO, true);
                                    }
                                    else if (!b)
                                        RhinoDoc.ActiveDoc.Objects.Hide(curRO, true);
                                }
                            }
                        }
                        if (!b)
                        {
                            foreach (RhinoObject curRO in RhinoDoc.ActiveDoc.Objects.GetObjectList(settings))
                            {
                                curStr = curRO.Attributes.GetUserString(UserStringKey);
                                if (!string.IsNullOrEmpty(curStr))
                                {
                                    curStr = curStr.Split('@')[0];
                                    GSAElement curEl = GSAElement.Parse(curStr, this);
                                    curListNI = StructList.SelectionFlag.NotSelected;
                                    if (curEl != null)
                                    {
                                        {
                                            GSAElement curEl2 = Analysis.Elements[curEl.objectId];
                                            if (curEl2 != null)
                                                curEl = curEl2;
                                        }
                                        for (int k = 0; k <= curEl.NodeIndices.GetUpperBound(0); k++)
                                        {
                                            int curW = curEl.NodeIndices[k];
                                            if (curNList.getState(curW, null) == StructList.SelectionFlag.Selected)
                                            {
                                                curListNI = StructList.SelectionFlag.Selected;
                                                RhinoDoc.ActiveDoc.Objects.Show(curRO.Id, true);
                                                RhinoObject curMesh = RhinoDoc.ActiveDoc.Objects.Find(curEl.originalGuid);
                                                if (curMesh == null)
                                                    break;
                                                RhinoDoc.ActiveDoc.Objects.Show(curMesh.Id, true);
                                                break;
                                            }
                                        }
                                        if (curListNI != StructList.SelectionFlag.Selected)
                                        {
                                            RhinoDoc.ActiveDoc.Objects.Hide(curRO.Id, true);
                                            RhinoObject curMesh = RhinoDoc.ActiveDoc.Objects.Find(curEl.originalGuid);
                                            if (curMesh != null)
                                                RhinoDoc.ActiveDoc.Objects.Hide(curMesh.Id, true);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (curT == StructListType.ELEMENT)
                    {
                        foreach (RhinoObject curRO in RhinoDoc.ActiveDoc.Objects.GetObjectList(settings))
                        {
                            curStr = curRO.Attributes.GetUserString(UserStringKey);
                            if (curStr != null)
                            {
                                curStr = curStr.Split('@')[0];
                                curListNI = StructList.SelectionFlag.NotSelected;
                                GSAElement curEl = GSAElement.Parse(curStr, this);
                                if (curEl != null)
                                {
                                    GSAElement curEl2 = Analysis.Elements[curEl.objectId];
                                    if (curEl2 != null)
                                        curEl = curEl2;
                                    // For text lists, elements are matched by their database
                                    // lines.
                                    curListNI = a.contains(curEl.GetDatabaseLines());
                                    if (curListNI == StructList.SelectionFlag.Selected)
                                    {
                                        for (int k = 0; k <= curEl.NodeIndices.GetUpperBound(0); k++)
                                        {
                                            int curW = curEl.NodeIndices[k];
                                            curNList.markSelected(curW);
                                        }
                                        if (b)
                                            curRO.Select(true);
                                        else
                                        {
                                            RhinoDoc.ActiveDoc.Objects.Show(curRO, true);
                                            RhinoDoc.ActiveDoc.Objects.Show(curEl.originalGuid, true);
                                        }
                                    }
                                    else if (!b)
                                    {
                                        RhinoDoc.ActiveDoc.Objects.Hide(curRO, true);
                                        RhinoDoc.ActiveDoc.Objects.Hide(curEl.originalGuid, true);
                                    }
                                }
                            }
                        }
                        if (!b)
                        {
                            foreach (RhinoObject curRO in RhinoDoc.ActiveDoc.Objects.GetObjectList(settings))
                            {
                                curStr = curRO.Attributes.GetUserString(UserStringKey);
                                if (curStr != null)
                                {
                                    curStr = curStr.Split('@')[0];
                                    StructNode curN = GSANode.Parse(this, curStr);
                                    if (curN != null)
                                    {
                                        if (curNList.getState(curN.objectId, null) == StructList.SelectionFlag.Selected)
                                            RhinoDoc.ActiveDoc.Objects.Show(curRO.Id, true);
                                        else
                                            RhinoDoc.ActiveDoc.Objects.Hide(curRO.Id, true);
                                    }
                                }
                            }
                        }
                    }
                }
                // The message and the redraw follow every mode, and the method returns true in
                // every case.
                ggBasic.printMessage(@"Analysis Layers activated with regards to Save Lists.");
                RhinoDoc.ActiveDoc.Views.Redraw();
                return true;
            }
            /// <summary>
            /// An empty d opens the list dialog, and any result other than OK is returned as it is.
            /// The name is then looked up, ignoring case, among the saved lists of type a.
            /// </summary>
            internal DialogResult ChooseList(StructListType a, bool b, bool c, string d)
            {
                string[] fv_ = Analysis.ListStore.GetNames(a);
                string curNomList = d;
                if (curNomList == "")
                {
                    ListDlg objLB3 = new ListDlg(fv_, ((b) ? "Nodes in Save Lists" : "Elements in Save Lists"), @"Select (use ctrl + click for multi select)", ((b) ? @"Show Nodes?" : @"Show Elements?"), true);
                    DialogResult dr = objLB3.ShowDialog();
                    if (dr != DialogResult.OK)
                        return dr;
                    curNomList = objLB3.nomList;
                }
                StructList curSL;
                int hnn = fv_.GetUpperBound(0);
                int k;
                for (k = 0; k <= hnn; k++)
                {
                    if (string.Compare(fv_[k], curNomList, true) == 0)
                        break;
                }
                // A name that is not in the saved lists is used as a list definition of its own.
                if (k > hnn)
                    curSL = new StructList(0, "Selection by Force Block", a, curNomList, (StructureAnalysisModel)null);
                else
                    curSL = Analysis.ListStore.getByName(curNomList);
                // The list is expanded before ApplyListSelection, which always returns true, so a
                // completed choice returns OK.
                curSL.expand();
                if (ApplyListSelection(curSL, b, c, Analysis.ListStore))
                    return DialogResult.OK;
                return DialogResult.Abort;

            }
            /// <summary>
            /// With no path, the user picks a file, and the records are parsed under the comma
            /// format unless dot is preferred. With a path, the file is read line by line as UTF-8.
            /// </summary>
            internal bool ImportFile(string a)
            {
                // Without full access nothing is read.
                CommandHelper.ResultCode curState = CommandHelper.AccessChecker.bnx();
                if (curState != CommandHelper.ResultCode.cgc)
                    return false;
                ggBasic.printMessage(@"LoadBeamModelFromFile");
                List<string> vs_ = new List<string>();
                List<string> problems = new List<string>();
                string curFile = a;
                if (string.IsNullOrEmpty(a))
                {
                    vs_ = TextParsing.PickAndReadFile(ImportFileFilter, out curFile);
                    Analysis.Tag = curFile;
                    Analysis.Label = Path.GetFileNameWithoutExtension(curFile);
                    if (vs_ == null)
                        return false;
                    System.Globalization.NumberFormatInfo tmpNumFormat = ggBasic.ni;
                    if (!AppSettings.Preferences.LicenseSettings.bDOT)
                        ggBasic.setComma();
                    ParseRecordList(vs_, StructObj.STATUS.ACTIVE, true, ref problems);
                    ggBasic.ni = tmpNumFormat;
                    return true;
                }
                // With a path, lines are parsed with the current number format, and lines that no
                // parser accepts are dropped rather than kept in Analysis.Names; parse messages
                // stay in the local problems list.
                List<GSANode> nodes = new List<GSANode>();
                List<GSAElement> elements = new List<GSAElement>();
                using (StreamReader inputFile = new StreamReader(curFile, System.Text.Encoding.GetEncoding(@"utf-8")))
                {
                    string curLin = inputFile.ReadLine();
                    while (curLin != null)
                    {
                        ParseRecord(curLin, StructObj.STATUS.ACTIVE, nodes, elements, ref problems);
                        curLin = inputFile.ReadLine();
                    }
                }
                RegisterParsedObjects(nodes, elements);
                return true;
            }

            /// <summary>
            /// b reads a file, otherwise the clipboard. With c, the user picks a file when d is
            /// empty; without c, d is the path. The document is then prepared, options are asked
            /// for, records are parsed and the model is drawn, in that order.
            /// </summary>
            internal bool ImportModel(RhinoDoc a, bool b, bool c, string d)
            {
                string curFile = "";
                CommandHelper.ResultCode curState = CommandHelper.AccessChecker.bnx();
                if (curState != CommandHelper.ResultCode.cgc)
                    return false;
                ggBasic.printMessage(@"LoadModelFromFile");
                List<string> vs_ = new List<string>();
                if (b)
                {
                    if (c)
                    {
                        if (d == "")
                            vs_ = TextParsing.PickAndReadFile(ImportFileFilter, out curFile);
                        else
                            curFile = d;
                        Analysis.Tag = curFile;
                        Analysis.Label = Path.GetFileNameWithoutExtension(curFile);
                        if (vs_ == null)
                            return false;
                    }
                    else
                        curFile = d;
                    // A file named by the caller is read here; a picked one was read above.
                    if (d != "")
                        vs_ = TextParsing.ReadFileLines(d);
                }
                else
                {
                    // Clipboard text is parsed with the current culture's number format.
                    ggBasic.ni = System.Globalization.NumberFormatInfo.CurrentInfo;
                    if (!Clipboard.ContainsText())
                    {
                        MessageBox.Show(@"The clipboard does not contain text", @"RESULTS", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return false;
                    }
                    vs_ = TextParsing.ReadClipboardLines();
                }
                PrepareDocument(a);
                if (!ShowImportOptions(c, b))
                    return false;
                // The format is saved after the clipboard branch, so after a clipboard import the
                // restored format is the current culture's.
                System.Globalization.NumberFormatInfo tmpNumFormat = ggBasic.ni;
                if (!AppSettings.Preferences.LicenseSettings.bDOT)
                    ggBasic.setComma();
                List<string> problems = new List<string>();
                if (!ParseRecordList(vs_, ZenviNia.Structure.StructObj.STATUS.ACTIVE, true, ref problems))
                    return false;
                if (DrawModel(a) == Rhino.Commands.Result.Success)
                    ggBasic.ni = tmpNumFormat;
                else
                {
                    ggBasic.ni = tmpNumFormat;
                    return false;
                }
                return true;
            }
            /// <summary>
            /// With a, a dialog is shown; otherwise command-line toggles are offered in a loop.
            /// Each toggle is written to DocOptions as soon as it is clicked, so cancelling later
            /// does not undo it. Enter accepts; cancel and any other result return false.
            /// </summary>
            internal bool ShowImportOptions(bool a, bool b)
            {
                if (a)
                {
                    InterpretOptions tmpDiag = new InterpretOptions(b);
                    if (tmpDiag.ShowModal(Rhino.UI.RhinoEtoApp.MainWindow) == false)
                        return false;
                    return true;
                }
                GetOption curGO = new GetOption();
                curGO.SetCommandPrompt("Interpret Reults options");
                curGO.AcceptNothing(true);
                OptionToggle curNOption = new OptionToggle(DocOptions.optDrawNodes, "No", "Yes");
                OptionToggle curCLOption = new OptionToggle(DocOptions.optDrawCL, "No", "Yes");
                OptionToggle curOption3D = new OptionToggle(DocOptions.optDrawCLon3dLayer, "No", "Yes");
                OptionToggle curEOption = new OptionToggle(DocOptions.optDraw3D, "No", "Yes");
                OptionToggle curOption3DByLayer = new OptionToggle(DocOptions.optDraw3DbyLayer, "No", "Yes");
                while (true)
                {
                    curGO.ClearCommandOptions();
                    int curN = curGO.AddOptionToggle("Nodes", ref curNOption);
                    int curCL = curGO.AddOptionToggle("CentreLine", ref curCLOption);
                    int cur3D = curGO.AddOptionToggle("3DLine", ref curOption3D);
                    int curE = curGO.AddOptionToggle("3DElements", ref curEOption);
                    int cur3DByLayer = curGO.AddOptionToggle("Get3DinLayers", ref curOption3DByLayer);

                    GetResult curGR_K = curGO.Get();
                    if (curGR_K == GetResult.Nothing)
                        return true;
                    else if (curGR_K == GetResult.Cancel)
                        return false;
                    else if (curGR_K != GetResult.Option)
                        return false;
                    int tmp_o = curGO.Option().Index;
                    if (tmp_o == curN)
                        DocOptions.optDrawNodes = curNOption.CurrentValue;
                    if (tmp_o == curCL)
                        DocOptions.optDrawCL = curCLOption.CurrentValue;
                    if (tmp_o == cur3D)
                        DocOptions.optDrawCLon3dLayer = curOption3D.CurrentValue;
                    if (tmp_o == curE)
                        DocOptions.optDraw3D = curEOption.CurrentValue;
                    if (tmp_o == cur3DByLayer)
                        DocOptions.optDraw3DbyLayer = curOption3DByLayer.CurrentValue;
                }
            }
            /// <summary>
            /// Material strings are collected but never added to result, so the output is nodes,
            /// sections, 2D properties, 1D elements, 2D elements, lists, cases and combinations.
            /// </summary>
            internal List<List<string>> ExportModelToLists(List<StructNode> a, List<IStructBeam> b, List<IStructFiniteElement> c, List<StructMaterial> d, List<StructPropSec> e, List<Struct2DProp> f, List<StructList> g, List<StructLoadCase> h, List<StructLoadCaseCombination> i)
            {
                // The caller's lists a to i receive the objects themselves, materials in d
                // included.
                int hnn = Analysis.GsaNodes.Last;
                List<List<string>> result = new List<List<string>>();
                List<string> curStrings = new List<string>(hnn + 1);
                List<string> curStrings2D;
                for (int j = 1; j <= hnn; j++)
                {
                    GSANode curN = Analysis.GsaNodes[j];
                    if (curN != null)
                    {
                        a.Add(curN);
                        curStrings.Add(curN.ToString());
                    }
                }
                result.Add(curStrings);
                hnn = Analysis.SectionProperties.Last;
                curStrings = new List<string>(hnn + 1);
                for (int j = 1; j <= hnn; j++)
                {
                    GSASectionProperty curP = Analysis.SectionProperties[j];
                    if (curP != null)
                    {
                        e.Add(curP);
                        curStrings.Add(curP.ToString());
                    }
                }
                result.Add(curStrings);
                curStrings = new List<string>();
                hnn = Analysis.Materials.Last;
                for (int j = 1; j <= hnn; j++)
                {
                    StructMaterial curM = Analysis.Materials[j];
                    if (curM != null)
                    {
                        d.Add(curM);
                        curStrings.Add(curM.ToString());
                    }
                }
                hnn = Analysis.Properties2D.Last;
                curStrings = new List<string>(hnn + 1);
                for (int j = 1; j <= hnn; j++)
                {
                    Struct2DProp curP = Analysis.Properties2D[j];
                    if (curP != null)
                    {
                        f.Add(curP);
                        curStrings.Add(curP.ToString());
                    }
                }
                result.Add(curStrings);
                hnn = Analysis.Elements.Last;
                curStrings = new List<string>(hnn + 1);
                curStrings2D = new List<string>(hnn);
                for (int j = 1; j <= hnn; j++)
                {
                    GSAElement curEl = Analysis.Elements[j];
                    if (curEl != null)
                    {
                        if (curEl.IsLinear())
                        {
                            // The casts go through object, so the element has to be a GSALineElem
                            // or GSA2dElem at run time; an element that is neither linear nor 2D
                            // is left out.
                            b.Add((IStructBeam)(GSALineElem)(object)curEl);
                            curStrings.Add(curEl.ToString());
                        }
                        else if (curEl.Is2D())
                        {
                            c.Add((IStructFiniteElement)(GSA2dElem)(object)curEl);
                            curStrings2D.Add(curEl.ToString());
                        }
                    }
                }
                result.Add(curStrings);
                result.Add(curStrings2D);
                hnn = Analysis.ListStore.Last;
                curStrings = new List<string>(hnn + 1);
                for (int j = 1; j <= hnn; j++)
                {
                    StructList curL = Analysis.ListStore[j];
                    if (curL != null)
                    {
                        g.Add(curL);
                        curStrings.Add(curL.ToString());
                    }
                }
                result.Add(curStrings);
                hnn = Analysis.LoadCases.Last;
                curStrings = new List<string>(hnn + 1);
                for (int j = 1; j <= hnn; j++)
                {
                    StructLoadCase curLC = Analysis.LoadCases[j];
                    if (curLC != null)
                    {
                        h.Add(curLC);
                        curStrings.Add(curLC.ToString());
                    }
                }
                result.Add(curStrings);
                hnn = Analysis.LoadCombinations.Last;
                curStrings = new List<string>(hnn + 1);
                for (int j = 1; j <= hnn; j++)
                {
                    StructLoadCaseCombination curC = Analysis.LoadCombinations[j];
                    if (curC != null)
                    {
                        i.Add(curC);
                        curStrings.Add(curC.ToString());
                    }
                }
                result.Add(curStrings);
                return result;
            }
            /// <summary>
            /// Three modes. With multiple models, the data is reset with Reset(false) and, when
            /// deleting, the root layer's objects are removed. With deletion alone, a full
            /// Reset(true) runs. Otherwise nothing is reset and every object carrying the
            /// user-string key is selected. Always returns true.
            /// </summary>
            internal bool PrepareDocument(RhinoDoc a)
            {
                if (DocOptions.optMultipleModel)
                {
                    ClearBakedObjects(a, false);
                    if (DocOptions.optDeleteExisting && LayerManager.layerRoot != null)
                        ModelTools.DeleteLayerObjects(this, LayerManager.layerRoot);
                    return true;
                }
                if (DocOptions.optDeleteExisting)
                {
                    ClearBakedObjects(a, true);
                    return true;
                }
                if (a != null)
                {
                    foreach (RhinoObject curRO in a.Objects.GetObjectList(new ObjectEnumeratorSettings()))
                    {
                        if (!string.IsNullOrEmpty(curRO.Attributes.GetUserString(UserStringKey)))
                            a.Objects.Select(curRO.Id);
                    }
                }
                return true;
            }
            /// <summary>
            /// Draws the model with the watcher paused and nothing selected, then refreshes the
            /// lists and prints two fixed messages, the first only when existing objects were kept.
            /// </summary>
            internal bool FinishImport(RhinoDoc a)
            {
                bool curResult = SolviFenUtil.Instance.EventWatcher.IsEnabled();
                SolviFenUtil.Instance.EventWatcher.Disable();
                a.Objects.UnselectAll();
                DrawModel(a);
                if (curResult)
                    SolviFenUtil.Instance.EventWatcher.Enable(true);
                Analysis.RefreshLists();
                if (!DocOptions.optDeleteExisting)
                    ggBasic.printMessage(EncodedStringTable.GetString(61150));
                ggBasic.printMessage(EncodedStringTable.GetString(61258));
                return true;
            }
            internal DatabaseIfc ConvertToIfc(ModelView a, ConvertToIfcOptions b)
            {
                // GetIfcMaterial translates built-in material names through ElementLoads, so the
                // file named by NodeNameFilter renames those materials.
                ElementLoads = ReadNameMap(b.NodeNameFilter, true);
                NodeLoads = ReadNameMap(b.ElementNameFilter, true);
                MaterialCache materials = new MaterialCache();
                ModelView view = a;
                // Producing an analysis model needs a view that carries analysis entities, so
                // coordination views are switched to a NotAssigned view.
                if (b.GenerateStructureAnalysis)
                {
                    if (view == ModelView.Ifc2x3Coordination)
                        view = ModelView.Ifc2x3NotAssigned;
                    else if ((int)view < 5)
                        view = ModelView.Ifc4NotAssigned;
                }
                DatabaseIfc db = new DatabaseIfc(view);
                db.Factory.Options.GenerateOwnerHistory = false;
                string projectName = EncodedStringTable.GetString(61339);
                string buildingName = EncodedStringTable.GetString(61360);
                string description = EncodedStringTable.GetString(61422);
                // A title replaces both the project and the building name; whenever ModelInfo
                // exists, the description becomes calcHeader, even when that is empty.
                if (ModelInfo != null)
                {
                    if (!string.IsNullOrEmpty(ModelInfo.Title))
                    {
                        projectName = ModelInfo.Title;
                        buildingName = ModelInfo.Title;
                    }
                    description = ModelInfo.calcHeader;
                }
                IfcBuilding building = new IfcBuilding(db, buildingName) { Description = description };
                IfcProject project = new IfcProject(building, projectName, IfcUnitAssignment.Length.Metre);
                project.UnitsInContext.AddStructuralUnits();
                int hnn = Analysis.GridLines.Last + 1;
                List<IfcGridAxis> numberedAxes = new List<IfcGridAxis>();
                List<IfcGridAxis> letteredAxes = new List<IfcGridAxis>();
                for (int i = 1; i < hnn; i++)
                {
                    StructGridLine curGL = Analysis.GridLines[i];
                    if (curGL != null)
                    {
                        IfcGridAxis axis = curGL.ToIfcGridAxis(db);
                        if (axis != null)
                        {
                            // An axis whose name holds any digit goes to the first list, any other
                            // to the second: "1" and "A1" are numbered, "A" is lettered.
                            if (curGL.Name.Any(char.IsDigit))
                                numberedAxes.Add(axis);
                            else
                                letteredAxes.Add(axis);
                        }
                    }
                }
                if (numberedAxes.Count > 0 || letteredAxes.Count > 0)
                    new IfcGrid(building, numberedAxes, letteredAxes, (List<IfcGridAxis>)null, new List<int>());
                hnn = Analysis.GridPlanes.Last + 1;
                List<IfcBuildingStorey> storeys = new List<IfcBuildingStorey>();
                Dictionary<string, IfcBuildingStorey> storeysByName = new Dictionary<string, IfcBuildingStorey>();
                for (int i = 1; i < hnn; i++)
                {
                    StructGridPlane curGP = Analysis.GridPlanes[i];
                    if (curGP != null && curGP.IsStoreyValue)
                    {
                        // Elevations 3, 0, 6 are inserted as [3], then [0, 3], then [0, 3, 6].
                        int index = 0;
                        // Storeys are kept sorted by elevation through insertion. A storey at the
                        // same elevation is placed after the existing ones.
                        for (; index < storeys.Count; index++)
                        {
                            if (storeys[index].Elevation > curGP.Elevation)
                                break;
                        }
                        IfcLocalPlacement placement = new IfcLocalPlacement(building.ObjectPlacement, new IfcAxis2Placement3D(new IfcCartesianPoint(db, 0, 0, curGP.Elevation)));
                        IfcBuildingStorey storey = new IfcBuildingStorey(building, placement, (IfcProductDefinitionShape)null) { Name = curGP.Name, Elevation = curGP.Elevation };
                        storeys.Insert(index, storey);
                        storeysByName[storey.Name] = storey;
                    }
                }
                // Stories from the story store are merged into the same sorted list and name map.
                hnn = Analysis.Stories.Last + 1;
                for (int i = 1; i < hnn; i++)
                {
                    BuildingStory curStory = Analysis.Stories[i];
                    if (curStory != null)
                    {
                        int index = 0;
                        for (; index < storeys.Count; index++)
                        {
                            if (storeys[index].Elevation > curStory.mElevation)
                                break;
                        }
                        IfcLocalPlacement placement = new IfcLocalPlacement(building.ObjectPlacement, new IfcAxis2Placement3D(new IfcCartesianPoint(db, 0, 0, curStory.mElevation)));
                        IfcBuildingStorey storey = new IfcBuildingStorey(building, placement, (IfcProductDefinitionShape)null) { Name = curStory.Name, Elevation = curStory.mElevation };
                        storeys.Insert(index, storey);
                        storeysByName[storey.Name] = storey;
                    }
                }
                // Every material is registered in the cache before elements and slabs look
                // materials up.
                hnn = Analysis.Materials.Last + 1;
                for (int i = 1; i < hnn; i++)
                {
                    StructMaterial curM = Analysis.Materials[i];
                    if (curM != null)
                        curM.GetOrAddIfcMaterial(db, materials);
                }
                // analysisModel stays null when no analysis model is wanted, and the element and
                // region conversions below receive that null.
                IfcStructuralAnalysisModel analysisModel = null;
                if (b.GenerateStructureAnalysis)
                {
                    analysisModel = new IfcStructuralAnalysisModel(building, "", IfcAnalysisModelTypeEnum.LOADING_3D);
                    hnn = Analysis.GsaNodes.Last + 1;
                    for (int i = 1; i < hnn; i++)
                    {
                        StructNode curN = Analysis.GsaNodes[i];
                        if (curN != null)
                            curN.ConvertToIfc(analysisModel, b, new List<int>());
                    }
                }
                List<IfcStructuralSurfaceMember.StoreyFaces> surfaceMembers = storeys.ConvertAll(x => new IfcStructuralSurfaceMember.StoreyFaces(x));
                // When there are no storeys, a default one is created so that surface members
                // always have a host.
                if (storeys.Count == 0)
                    surfaceMembers.Add(new IfcStructuralSurfaceMember.StoreyFaces(new IfcBuildingStorey((IfcFacility)building, EncodedStringTable.GetString(53255), 0)));
                hnn = Analysis.Elements.Last + 1;
                List<ZenviNia.Structure.Elements.StructElem> elements = new List<ZenviNia.Structure.Elements.StructElem>();
                for (int i = 1; i < hnn; i++)
                {
                    GSAElement curEl = Analysis.Elements[i];
                    if (curEl != null)
                    {
                        curEl.edj = null;
                        curEl.edi = null;
                        curEl.ConvertToIfc(analysisModel, b, materials);
                        // Lumped elements are converted but get no faces.
                        if (!curEl.IsLumpedElement)
                            elements.Add(curEl);
                    }
                }
                // Starts at 1 and stops at Count-1, using Count rather than Last.
                for (int i = 1; i < Analysis.Entries.Count; i++)
                {
                    GsaRegion curRegion = Analysis.Entries[i];
                    if (curRegion != null)
                        curRegion.ConvertToIfcMember(analysisModel, b);
                }
                for (int i = 0; i < elements.Count; i++)
                    elements[i].AddFaceToIfcStorey(building, b, materials, surfaceMembers);
                foreach (IfcStructuralSurfaceMember.StoreyFaces surfaceMember in surfaceMembers)
                {
                    IfcSpatialElement host = surfaceMember.Storey;
                    // With exactly one storey, the faces are placed on the building itself.
                    if (storeys.Count == 1)
                        host = building;
                    foreach (KeyValuePair<int, IfcConnectedFaceSet> pair in surfaceMember.FaceSetsById)
                    {
                        Struct2DProp prop = Analysis.Properties2D[pair.Key];
                        StructMaterial mat = prop == null ? null : Analysis.Materials[prop.mMatIndex];
                        if (mat != null)
                        {
                            IfcMaterial ifcMaterial = mat.GetOrAddIfcMaterial(db, materials);
                            IfcSlabType slabType = null;
                            // Slab types are created once per 2D property ID and reused after
                            // that.
                            if (!materials.SlabTypesById.TryGetValue(prop.ID, out slabType) && slabType == null)
                            {
                                slabType = new IfcSlabType(prop.Name, new IfcMaterialLayerSet(new IfcMaterialLayer(ifcMaterial, prop.mThickness, ""), prop.Name), IfcSlabTypeEnum.FLOOR);
                                materials.SlabTypesById[prop.ID] = slabType;
                            }
                            IfcMaterialLayerSet layerSet = slabType.GetMaterialLayerSet();
                            // The face set is optimised with an octree over its bounding box
                            // before its faces are turned into breps.
                            ZenviNia.Geometry.NodeOctree octree = new ZenviNia.Geometry.NodeOctree(Analysis.NodeTolerance, pair.Value.GetBoundingBox(false));
                            pair.Value.Optimize(new IfcRepresentationItem.GeometryOptimizeOptions(Analysis.NodeTolerance, db.Tolerance, db.ToleranceAngleRadians), octree);
                            foreach (IfcFace face in pair.Value.CfsFaces)
                            {
                                Brep brep = face.GetBrep(new IfcRepresentationItem.GeometryGenerateOptions(Analysis.NodeTolerance, db.Tolerance, db.ToleranceAngleRadians) { Precise = true });
                                if (brep != null)
                                {
                                    try
                                    {
                                        IfcRepresentationItem.ConvertCurveOptions curveOptions = new IfcRepresentationItem.ConvertCurveOptions(db);
                                        // The slab is given minus the layer set's total thickness;
                                        // a face that fails is reported and the next face goes on.
                                        new IfcSlab((IfcObjectDefinition)host, slabType, brep, -layerSet.TotalThickness, true, (List<Plane>)null, curveOptions, new List<int>());
                                    }
                                    catch (System.Exception ex)
                                    {
                                        ggBasic.printMessage(ex.Message);
                                    }
                                }
                            }
                        }
                    }
                }
                if (b.GenerateStructureAnalysis)
                {
                    // Load cases are created before loads, which look up their case's ifcLoadCase;
                    // a load whose case has none, or whose conversion throws, is skipped without a
                    // message.
                    hnn = Analysis.LoadCases.Last + 1;
                    for (int i = 1; i < hnn; i++)
                    {
                        StructLoadCase curLC = Analysis.LoadCases[i];
                        if (curLC != null)
                            curLC.CreateIfcLoadCase(analysisModel);
                    }
                    hnn = Analysis.Loads.Last + 1;
                    for (int i = 1; i < hnn; i++)
                    {
                        StructLoad curLoad = Analysis.Loads[i];
                        if (curLoad != null)
                        {
                            try
                            {
                                StructLoadCase curLC = Analysis.LoadCases[curLoad.caseId];
                                if (curLC != null && curLC.ifcLoadCase != null)
                                    curLoad.UpdateIfcLoad(analysisModel, curLC.ifcLoadCase);
                            }
                            catch (System.Exception) { }
                        }
                    }
                    hnn = Analysis.LoadCombinations.Last + 1;
                    for (int i = 1; i < hnn; i++)
                    {
                        StructLoadCaseCombination curC = Analysis.LoadCombinations[i];
                        if (curC != null)
                            curC.AssignIfcGroup(analysisModel, new List<int>());
                    }
                    hnn = Analysis.ListStore.Last + 1;
                    for (int i = 1; i < hnn; i++)
                    {
                        StructList curL = Analysis.ListStore[i];
                        if (curL != null)
                            curL.AssignIfcGroup(analysisModel);
                    }
                }
                return db;
            }
            /// <summary>
            /// Example of the fallback: with a document tolerance of 0.01, nodes within 0.021 of
            /// each other are merged.
            /// </summary>
            internal bool CreateLineElementsFromCurves(List<Curve> a, bool b, double c)
            {
                double tol = c;
                if (tol < 0)
                {
                    RhinoDoc doc = RhinoDoc.ActiveDoc;
                    if (doc != null)
                        tol = doc.ModelAbsoluteTolerance * 2.1;
                    else
                        tol = 0.001;
                }
                int count = a.Count;
                // Both counters start at 1 on every call. nodeIndex is passed by ref, so node
                // creation can move it on, while element ids count up from 1, one for each element
                // created.
                int nodeIndex = 1;
                int elementIndex = 1;
                bool created;
                for (int i = 0; i < count; i++)
                {
                    Curve curC = a[i];
                    // Curves shorter than c are skipped. When c is negative, the length check
                    // passes for every curve, and only the node tolerance takes the fallback of
                    // 2.1 times the document tolerance.
                    if (curC.GetLength() < c)
                        continue;
                    Point3d curPt = curC.PointAtStart;
                    GSANode startNode = Analysis.FindOrCreateNodeWithTolerance(curPt, ref nodeIndex, tol, out created);
                    curPt = curC.PointAtEnd;
                    GSANode endNode = Analysis.FindOrCreateNodeWithTolerance(curPt, ref nodeIndex, tol, out created);
                    // When b is set, a second element is not added between two nodes that are
                    // already joined.
                    if (b && startNode.connectedLine(endNode.objectId) != null)
                        continue;
                    GSALineElem curEl = GSALineElem.CreateFromId(elementIndex++);
                    curEl.NodeIndices = new int[] { startNode.objectId, endNode.objectId };
                    curEl.mAxisCurve = curC;
                    Analysis.AddElement(curEl);
                }
                return true;
            }
            /// <summary>
            /// Shows a fixed message built around the product name when full access is not granted.
            /// </summary>
            internal void ShowActivationWarning()
            {
                if (CommandHelper.AccessChecker.bnx() != CommandHelper.ResultCode.cgc)
                    MessageBox.Show(EncodedStringTable.GetString(53491) + ErrorMessages.ProductName + EncodedStringTable.GetString(53595), EncodedStringTable.GetString(53807), MessageBoxButtons.OK);
            }
            internal StructObj ParseObject(string a)
            {
                if (a == "")
                    return null;
                List<string> fields = TextParsing.SplitTabDelimitedLine(a);
                if (fields.Count < 1)
                    return null;
                // A line that parses as a node returns null; only elements are returned.
                if (GSANode.CreateNodeFromFields(this, fields) != null)
                    return null;
                GSAElement curEl = GSAElement.CreateFromFields(fields, this);
                if (curEl != null)
                    return curEl;
                return null;
            }
            /// <summary>
            /// Tries node, element, section, 2D property and material, in that order, and adds each
            /// object directly to its store. Empty lines and lines holding a newline are skipped.
            /// The first exception stops the rest of the list and is printed, and the method still
            /// returns true.
            /// </summary>
            internal bool ParseRecordLines(List<string> a)
            {
                try
                {
                    for (int i = 0; i < a.Count; i++)
                    {
                        string curLine = a[i];
                        if (curLine == "")
                            continue;
                        if (TextParsing.ContainsNewLine(curLine))
                            continue;
                        List<string> fields = TextParsing.SplitTabDelimitedLine(curLine);
                        if (fields.Count >= 1)
                        {
                            GSANode curN = GSANode.CreateNodeFromFields(this, fields);
                            if (curN != null)
                                Analysis.AddNode(curN);
                            else
                            {
                                GSAElement curEl = GSAElement.CreateFromFields(fields, this);
                                if (curEl != null)
                                    Analysis.AddElement(curEl);
                                else
                                {
                                    // Section and 2D properties are parsed from the raw line, the
                                    // others from the split fields.
                                    GSASectionProperty curP = GSASectionProperty.Parse(curLine);
                                    if (curP != null)
                                        Analysis.SectionProperties.Add(curP);
                                    else
                                    {
                                        Struct2DProp cur2D = Struct2DProp.Parse(this, curLine);
                                        if (cur2D != null)
                                            Analysis.Properties2D.Add(cur2D);
                                        else
                                        {
                                            StructMaterial curM = StructMaterial.parseFields(fields);
                                            if (curM != null)
                                                Analysis.Materials.Add(curM);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    ggBasic.printMessage(ex.Message);
                }
                return true;
            }
        }
   }
}
