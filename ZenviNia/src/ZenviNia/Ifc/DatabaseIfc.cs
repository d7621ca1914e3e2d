/*
 * Keeps the entities of one IFC model in a map sorted by STEP id and turns them into ISO-10303-21
 * text and back. New entities get the next free id through appendObject, while entities read from
 * a file keep their own ids through setObject. ReadSTEP works in two passes: it first creates an
 * empty entity for every known keyword, then lets each one parse its attribute text against a
 * dictionary of all ids, so references to later lines resolve. JSON and XML reading use the same
 * keyword-to-type lookup, but give the entities fresh ids. FactoryIfc belongs to one database and
 * caches its geometric context, its sub-contexts and the copies it makes of entities from other
 * databases.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using Newtonsoft.Json.Linq;

using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
    /// <summary>IFC schema releases, oldest first (so that release &lt; IFC4 means IFC2x3).</summary>
    public enum ReleaseVersion { IFC2x3, IFC4, IFC4A1, IFC4A2, IFC4X1, IFC4X2, IFC4X3 };
    /// <summary>
    /// Model view definitions. The first five are coordination views, which carry no analysis
    /// entities.
    /// </summary>
    public enum ModelView { Ifc2x3Coordination, CoordinationView_V2, Legacy, LegacySpaceBoundary, Ifc4Reference, Ifc2x3DesignTransfer, DesignTransfer, Ifc4DesignTransfer, Ifc2x3NotAssigned, Ifc4NotAssigned };

    /// <summary>
    /// Holds the entities of one IFC model by STEP id, writes them as an ISO-10303-21 file and
    /// reads such a file back.
    /// </summary>
    public class DatabaseIfc
    {
        /// <summary>
        /// Set from the model view by the constructors, and replaced by ReadSTEP when a FILE_SCHEMA
        /// statement is read.
        /// </summary>
        internal ReleaseVersion mRelease = ReleaseVersion.IFC4;
        public ReleaseVersion Release { get { return mRelease; } set { mRelease = value; } }
        internal ModelView mModelView = ModelView.Ifc4NotAssigned;
        public ModelView ModelView { get { return mModelView; } }
        /// <summary>
        /// Sorted, so ToSTEP writes entities in ascending id order even when setObject inserts them
        /// out of order while a file is read.
        /// </summary>
        private SortedDictionary<int, BaseClassIfc> mObjects = new SortedDictionary<int, BaseClassIfc>();
        /// <summary>
        /// The id appendObject gives next. setObject keeps it above every id read, so reading #5
        /// and #12 leaves it at 13, and a later append cannot take a file id.
        /// </summary>
        private int mNextId = 1;
        private FactoryIfc mFactory;
        public FactoryIfc Factory { get { return mFactory; } }
        public double Tolerance { get; set; } = 0.0001;
        /// <summary>
        /// Math.PI / 1800 radians is 0.1 degree.
        /// </summary>
        public double ToleranceAngleRadians { get; set; } = Math.PI / 1800;
        /// <summary>
        /// Set by the first context that is appended or by ReadSTEP, and cleared when that context
        /// is removed.
        /// </summary>
        internal IfcContext mContext = null;
        public IfcContext Context { get { return mContext; } }
        public IfcProject Project { get { return mContext as IfcProject; } }
        public string FileName { get; set; } = "";
        /// <summary>The factor from the model's length unit to metres (1 when no unit is given).</summary>
        public double ScaleSI
        {
            get
            {
                IfcUnitAssignment units = mContext == null ? null : mContext.UnitsInContext;
                return units == null ? 1 : units.LengthScaleSI();
            }
        }

        public DatabaseIfc() : this(ModelView.Ifc4NotAssigned) { }
        /// <summary>
        /// The factory is created before anything else so that it exists for any entity made
        /// afterwards. The release follows the view, so Ifc2x3Coordination gives IFC2x3.
        /// </summary>
        public DatabaseIfc(ModelView view)
        {
            mFactory = new FactoryIfc(this);
            mModelView = view;
            mRelease = ReleaseOf(view);
        }
        /// <summary>The flag (whether to generate default entities) is accepted for the callers' form; nothing is generated eagerly.</summary>
        public DatabaseIfc(bool generate, ModelView view) : this(view) { }
        /// <summary>
        /// The view stays Ifc4NotAssigned, and only the release is overridden, even when the
        /// release is IFC2x3.
        /// </summary>
        public DatabaseIfc(ReleaseVersion release) : this(ModelView.Ifc4NotAssigned) { mRelease = release; }
        /// <summary>Reads an IFC STEP file.</summary>
        public DatabaseIfc(string path) : this(ModelView.Ifc4NotAssigned)
        {
            FileName = path;
            // The reader is disposed once parsing ends. Any error from opening the path propagates
            // out of the constructor.
            using (StreamReader reader = new StreamReader(path))
                ReadSTEP(reader);
        }
        internal static ReleaseVersion ReleaseOf(ModelView view)
        {
            // Five views map to IFC2x3 and every other view maps to IFC4. No later release is ever
            // produced here.
            switch (view)
            {
                case ModelView.Ifc2x3Coordination:
                case ModelView.Ifc2x3DesignTransfer:
                case ModelView.Ifc2x3NotAssigned:
                case ModelView.DesignTransfer:
                case ModelView.Legacy:
                    return ReleaseVersion.IFC2x3;
                default:
                    return ReleaseVersion.IFC4;
            }
        }

        public BaseClassIfc this[int stepId]
        {
            get
            {
                BaseClassIfc result;
                // An unknown id gives null rather than an exception.
                return mObjects.TryGetValue(stepId, out result) ? result : null;
            }
        }
        public int Count { get { return mObjects.Count; } }
        public IEnumerable<BaseClassIfc> Objects { get { return mObjects.Values; } }
        internal void appendObject(BaseClassIfc obj)
        {
            // An entity that is already numbered in this database keeps its id, so appending it
            // twice does not add it twice. An entity that carries an id from another database is
            // given a new id here.
            if (obj.mDatabase == this && obj.mStepId > 0)
                return;
            obj.mDatabase = this;
            obj.mStepId = mNextId++;
            mObjects[obj.mStepId] = obj;
            // Only the first context that is appended becomes the database's context. Later
            // contexts do not replace it.
            IfcContext context = obj as IfcContext;
            if (context != null && mContext == null)
                mContext = context;
        }
        private void setObject(int stepId, BaseClassIfc obj)
        {
            // Keeps the id from the file and replaces any entity already stored under that id.
            obj.mDatabase = this;
            obj.mStepId = stepId;
            mObjects[stepId] = obj;
            if (stepId >= mNextId)
                mNextId = stepId + 1;
        }
        internal void removeObject(BaseClassIfc obj)
        {
            // Only an entity of this database is taken out of the map. mNextId is not lowered, so
            // a removed id is not handed out again.
            if (obj.mDatabase == this)
                mObjects.Remove(obj.mStepId);
            if (mContext == obj)
                mContext = null;
        }

        #region STEP write
        private string SchemaName()
        {
            // IFC4A1 to IFC4X2 are all written as the IFC4 schema.
            switch (mRelease)
            {
                case ReleaseVersion.IFC2x3: return "IFC2X3";
                case ReleaseVersion.IFC4X3: return "IFC4X3";
                default: return "IFC4";
            }
        }
        private string ViewDefinition()
        {
            switch (mModelView)
            {
                case ModelView.Ifc2x3Coordination: return "CoordinationView_V2.0";
                case ModelView.CoordinationView_V2: return "CoordinationView_V2.0";
                case ModelView.Ifc4Reference: return "ReferenceView_V1.2";
                case ModelView.Ifc2x3DesignTransfer:
                case ModelView.DesignTransfer:
                case ModelView.Ifc4DesignTransfer: return "DesignTransferView_V1.0";
                default: return "NotAssigned";
            }
        }
        /// <summary>The whole model as ISO-10303-21 text: header, then one line per entity in id order.</summary>
        public string ToSTEP(string fileName)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("ISO-10303-21;\r\nHEADER;\r\n");
            sb.Append("FILE_DESCRIPTION(('ViewDefinition [" + ViewDefinition() + "]'),'2;1');\r\n");
            // Only the file-name part of the path goes into FILE_NAME, quoted by StrToString. The
            // time stamp is the current local time in the form yyyy-MM-ddTHH:mm:ss.
            sb.Append("FILE_NAME(" + (string.IsNullOrEmpty(fileName) ? "''" : ParserSTEP.StrToString(Path.GetFileName(fileName))) + ",'" + IfcDateTime.FormatSTEP(DateTime.Now) + "',(''),(''),'ZenviNia','ZenviNia','');\r\n");
            sb.Append("FILE_SCHEMA(('" + SchemaName() + "'));\r\nENDSEC;\r\n\r\nDATA;\r\n");
            // Each line is built with the database's release, so the attribute text follows
            // mRelease.
            foreach (BaseClassIfc obj in mObjects.Values)
                sb.Append(obj.StringSTEP(mRelease) + "\r\n");
            sb.Append("ENDSEC;\r\n\r\nEND-ISO-10303-21;\r\n");
            return sb.ToString();
        }
        /// <summary>Writes the model to path as an IFC STEP file. Returns false if the file cannot be written.</summary>
        public bool WriteFile(string path)
        {
            try
            {
                // Encoding.ASCII writes any non-ASCII character as '?'. ToSTEP gets the path so
                // the header can carry its file name.
                File.WriteAllText(path, ToSTEP(path), Encoding.ASCII);
                // FileName changes only after a successful write.
                FileName = path;
                return true;
            }
            catch (Exception ex)
            {
                // Any exception, such as a bad path or denied access, is passed to
                // ggBasic.printMessage, and the method returns false.
                ggBasic.printMessage(ex.Message);
            }
            return false;
        }
        #endregion

        #region STEP read
        /// <summary>
        /// Static, so all databases share it. It is built on the first lookup.
        /// </summary>
        private static Dictionary<string, Type> sEntityTypes = null;
        internal static Type EntityType(string keyword)
        {
            if (sEntityTypes == null)
            {
                Dictionary<string, Type> types = new Dictionary<string, Type>();
                // Only concrete, non-nested BaseClassIfc types in the entity namespace are kept,
                // keyed by upper-case name. IfcCartesianPoint becomes IFCCARTESIANPOINT, which
                // matches the default StepClassName.
                foreach (Type t in typeof(BaseClassIfc).Assembly.GetTypes())
                {
                    if (!t.IsAbstract && typeof(BaseClassIfc).IsAssignableFrom(t) && t.Namespace == typeof(BaseClassIfc).Namespace && !t.IsNested)
                        types[t.Name.ToUpperInvariant()] = t;
                }
                // The field is set only once the map is complete.
                sEntityTypes = types;
            }
            Type result;
            return sEntityTypes.TryGetValue(keyword, out result) ? result : null;
        }
        internal static BaseClassIfc Construct(Type t)
        {
            // Entity classes have internal parameterless constructors, so non-public ones are
            // searched as well. A type without one gives null.
            ConstructorInfo ci = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return ci == null ? null : ci.Invoke(null) as BaseClassIfc;
        }
        /// <summary>
        /// Splits STEP text into its statements (ending with ';' outside strings), comments removed.
        /// </summary>
        internal static List<string> Statements(TextReader reader)
        {
            List<string> result = new List<string>();
            StringBuilder sb = new StringBuilder();
            bool inString = false;
            int c;
            while ((c = reader.Read()) >= 0)
            {
                char ch = (char)c;
                if (inString)
                {
                    sb.Append(ch);
                    if (ch == '\'')
                        inString = false;
                    continue;
                }
                if (ch == '\'')
                {
                    inString = true;
                    sb.Append(ch);
                }
                else if (ch == '/' && reader.Peek() == '*')
                {
                    reader.Read();
                    int prev = 0;
                    while ((c = reader.Read()) >= 0 && !(prev == '*' && c == '/'))
                        prev = c;
                }
                else if (ch == ';')
                {
                    // Header statements such as HEADER and ENDSEC become statements too. Text
                    // after the last ';' is never added.
                    result.Add(sb.ToString().Trim());
                    sb.Clear();
                }
                else if (ch != '\r' && ch != '\n')
                    sb.Append(ch);
            }
            return result;
        }
        /// <summary>
        /// Reads a STEP model: every entity is created first, then each parses its attributes, so
        /// that references to entities further down the file resolve.
        /// </summary>
        public void ReadSTEP(TextReader reader)
        {
            List<Tuple<BaseClassIfc, string>> entities = new List<Tuple<BaseClassIfc, string>>();
            ConcurrentDictionary<int, BaseClassIfc> dictionary = new ConcurrentDictionary<int, BaseClassIfc>();
            // Key 0 stands for '$', so an unset attribute resolves to null.
            dictionary[0] = null;
            foreach (string statement in Statements(reader))
            {
                // Reading IFC2X3 gives IFC2x3, IFC4X3 gives IFC4X3, and anything else gives IFC4.
                // Parsing starts only after all statements are read, so every entity parses with
                // this release.
                if (statement.StartsWith("FILE_SCHEMA", StringComparison.OrdinalIgnoreCase))
                {
                    string upper = statement.ToUpperInvariant();
                    mRelease = upper.Contains("IFC2X3") ? ReleaseVersion.IFC2x3 : (upper.Contains("IFC4X3") ? ReleaseVersion.IFC4X3 : ReleaseVersion.IFC4);
                    continue;
                }
                int stepId;
                string keyword, attributes;
                // Statements that ParseLine does not accept as entity lines are skipped.
                if (!ParserSTEP.ParseLine(statement, out stepId, out keyword, out attributes))
                    continue;
                // An unknown keyword or a type without a parameterless constructor drops the
                // entity, and references to it later resolve to null.
                Type t = EntityType(keyword);
                if (t == null)
                    continue;
                BaseClassIfc obj = Construct(t);
                if (obj == null)
                    continue;
                setObject(stepId, obj);
                dictionary[stepId] = obj;
                entities.Add(new Tuple<BaseClassIfc, string>(obj, attributes));
            }
            // Second pass: every entity now exists, so references in either direction can be
            // resolved.
            foreach (Tuple<BaseClassIfc, string> entity in entities)
            {
                int pos = 0;
                string attributes = entity.Item2;
                // A reference to an entity this library does not know resolves to null.
                foreach (int id in referencedIds(attributes))
                    dictionary.TryAdd(id, null);
                // The whole attribute text is parsed from position 0.
                entity.Item1.parse(attributes, ref pos, mRelease, attributes.Length, dictionary);
            }
            // The first IfcContext in id order becomes the context, replacing the one appendObject
            // or setObject may have left.
            foreach (BaseClassIfc obj in mObjects.Values)
            {
                IfcContext context = obj as IfcContext;
                if (context != null)
                {
                    mContext = context;
                    break;
                }
            }
        }
        /// <summary>
        /// Yields the number after each '#' outside quotes. "#12,'a#3',#7" yields 12 and 7. i jumps
        /// to the last digit so the loop resumes after it.
        /// </summary>
        private static IEnumerable<int> referencedIds(string attributes)
        {
            bool inString = false;
            for (int i = 0; i < attributes.Length; i++)
            {
                char c = attributes[i];
                if (c == '\'')
                    inString = !inString;
                else if (!inString && c == '#')
                {
                    int j = i + 1;
                    while (j < attributes.Length && char.IsDigit(attributes[j]))
                        j++;
                    int id;
                    // A '#' without digits yields nothing, and a number too large for int fails
                    // TryParse and is skipped.
                    if (j > i + 1 && int.TryParse(attributes.Substring(i + 1, j - i - 1), out id))
                        yield return id;
                    i = j - 1;
                }
            }
        }
        #endregion

        #region JSON and XML
        /// <summary>
        /// Maps ids found in JSON to the entities made for them, so a repeated id returns the same
        /// entity. These ids are not the database's step ids, which appendObject assigns.
        /// </summary>
        private Dictionary<int, BaseClassIfc> mJsonIds = new Dictionary<int, BaseClassIfc>();
        /// <summary>Creates (or finds, when its id was read before) the entity an object describes.</summary>
        internal T ParseJsonObject<T>(JObject obj) where T : BaseClassIfc
        {
            if (obj == null)
                return null;
            int id = 0;
            JToken token = obj["id"];
            if (token != null)
                id = token.ToObject<int>();
            BaseClassIfc existing;
            if (id > 0 && mJsonIds.TryGetValue(id, out existing))
                return existing as T;
            Type t = typeof(T);
            token = obj["type"];
            if (token != null)
            {
                // The named type is used only when it is T or derives from T. Otherwise T itself
                // is constructed.
                Type named = EntityType(token.ToObject<string>().ToUpperInvariant());
                if (named != null && typeof(T).IsAssignableFrom(named))
                    t = named;
            }
            if (t.IsAbstract)
                return null;
            BaseClassIfc result = Construct(t);
            if (result == null)
                return null;
            // The entity is appended and registered before ReadJson runs, so a lookup of the same
            // id during reading finds this instance.
            appendObject(result);
            if (id > 0)
                mJsonIds[id] = result;
            result.ReadJson(obj);
            return result as T;
        }
        internal List<T> ParseJsonArray<T>(JArray array) where T : BaseClassIfc
        {
            List<T> result = new List<T>();
            // A null array gives an empty list. Tokens that are not objects, and objects that give
            // null, are left out.
            if (array == null)
                return result;
            foreach (JToken token in array)
            {
                T t = ParseJsonObject<T>(token as JObject);
                if (t != null)
                    result.Add(t);
            }
            return result;
        }
        /// <summary>Creates the entity written inside an attribute element by BaseClassIfc.GetXml.</summary>
        internal T ParseXml<T>(XmlElement attribute) where T : BaseClassIfc
        {
            if (attribute == null)
                return null;
            // The first child element whose name maps to a T-compatible entity type is read, and
            // the other children are skipped.
            foreach (XmlNode node in attribute.ChildNodes)
            {
                XmlElement e = node as XmlElement;
                if (e == null)
                    continue;
                Type t = EntityType(e.Name.ToUpperInvariant());
                if (t == null || !typeof(T).IsAssignableFrom(t))
                    continue;
                BaseClassIfc result = Construct(t);
                appendObject(result);
                result.parseXml(e);
                return result as T;
            }
            return null;
        }
        #endregion
    }

    /// <summary>Creates the shared entities of a database (contexts, copies of entities from another database).</summary>
    public class FactoryIfc
    {
        private DatabaseIfc mDatabase;
        public FactoryOptions Options { get; } = new FactoryOptions();
        /// <summary>
        /// One sub-context per identifier, all under the same geometric context.
        /// </summary>
        private Dictionary<IfcGeometricRepresentationSubContext.SubContextIdentifier, IfcGeometricRepresentationSubContext> mSubContexts = new Dictionary<IfcGeometricRepresentationSubContext.SubContextIdentifier, IfcGeometricRepresentationSubContext>();
        private IfcGeometricRepresentationContext mGeometricContext = null;
        /// <summary>
        /// Keyed by the source entity. BaseClassIfc does not override Equals, so two equal-looking
        /// entities are copied separately.
        /// </summary>
        private Dictionary<BaseClassIfc, BaseClassIfc> mDuplicated = new Dictionary<BaseClassIfc, BaseClassIfc>();
        internal FactoryIfc(DatabaseIfc db) { mDatabase = db; }

        public class FactoryOptions
        {
            public bool GenerateOwnerHistory { get; set; } = true;
        }
        /// <summary>The 3D 'Model' context of the project, created on first use.</summary>
        public IfcGeometricRepresentationContext GeometricRepresentationContext()
        {
            if (mGeometricContext == null)
            {
                // Created once with the Tolerance at that moment. Later changes to Tolerance do
                // not reach it.
                mGeometricContext = new IfcGeometricRepresentationContext(mDatabase, "Model", 3, mDatabase.Tolerance);
                IfcContext context = mDatabase.Context;
                // It is added to the context's list only when a context already exists at
                // creation.
                if (context != null)
                    context.RepresentationContexts.AddUnique(mGeometricContext);
            }
            return mGeometricContext;
        }
        /// <summary>The sub-context for one kind of representation (Axis, Body...), created on first use.</summary>
        public IfcGeometricRepresentationSubContext SubContext(IfcGeometricRepresentationSubContext.SubContextIdentifier identifier)
        {
            IfcGeometricRepresentationSubContext result;
            if (!mSubContexts.TryGetValue(identifier, out result))
            {
                result = new IfcGeometricRepresentationSubContext(GeometricRepresentationContext(), identifier);
                mSubContexts[identifier] = result;
            }
            return result;
        }
        /// <summary>
        /// The copy of entity in this database (the entity itself when it already belongs here).
        /// Each entity is copied once; later calls return the same copy.
        /// </summary>
        public T Duplicate<T>(T entity) where T : BaseClassIfc
        {
            return Duplicate(entity, new DuplicateOptions());
        }
        public T Duplicate<T>(T entity, DuplicateOptions options) where T : BaseClassIfc
        {
            if (entity == null)
                return null;
            // An entity of this database is returned unchanged, and the cache below is checked
            // before any copy is made. Duplicating constructors call Duplicate for the entities
            // they reference, so a point shared by two placements is copied only once.
            if (entity.mDatabase == mDatabase)
                return entity;
            BaseClassIfc result;
            if (mDuplicated.TryGetValue(entity, out result))
                return result as T;
            Type t = entity.GetType();
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            // The constructor taking the entity's exact type plus DuplicateOptions is preferred.
            // IfcLocalPlacement has that form, while IfcCartesianPoint only has the (database,
            // entity) form found next.
            ConstructorInfo ci = t.GetConstructor(flags, null, new Type[] { typeof(DatabaseIfc), t, typeof(DuplicateOptions) }, null);
            object[] args = new object[] { mDatabase, entity, options };
            if (ci == null)
            {
                ci = t.GetConstructor(flags, null, new Type[] { typeof(DatabaseIfc), t }, null);
                args = new object[] { mDatabase, entity };
            }
            // Neither form exists for the type, so the copy cannot be made.
            if (ci == null)
                throw new NotSupportedException("No duplicating constructor for " + t.Name);
            result = (BaseClassIfc)ci.Invoke(args);
            // The copy is cached only after its constructor returns.
            mDuplicated[entity] = result;
            return result as T;
        }
    }

    /// <summary>STEP date and time text.</summary>
    public static class IfcDateTime
    {
        public static string FormatSTEP(DateTime dateTime)
        {
            // The invariant culture keeps the digits and separators fixed whatever the machine's
            // locale.
            return dateTime.ToString("yyyy-MM-dd'T'HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
