using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Xml;
using Newtonsoft.Json.Linq;

using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
    /// <summary>
    /// The base of every IFC entity. An entity belongs to one database, which numbers it (its STEP
    /// id). Each subclass appends its own attributes, in the schema's order, to BuildStringSTEP and
    /// reads them back, in the same order, in parse.
    /// </summary>
    [Serializable]
    public abstract class BaseClassIfc
    {
        internal int mStepId = 0;
        public int StepId { get { return mStepId; } }
        [NonSerialized]
        internal DatabaseIfc mDatabase = null;
        /// <summary>The database holding this entity.</summary>
        public DatabaseIfc Database { get { return mDatabase; } }
        /// <summary>The STEP keyword of the entity, for example IFCCARTESIANPOINT.</summary>
        public virtual string StepClassName { get { return GetType().Name.ToUpperInvariant(); } }

        protected BaseClassIfc() { }
        protected BaseClassIfc(DatabaseIfc db)
        {
            if (db != null)
                db.appendObject(this);
        }
        /// <summary>Duplicating constructor: the copy is a new entity in db.</summary>
        protected BaseClassIfc(DatabaseIfc db, BaseClassIfc e) : this(db) { }

        #region STEP
        /// <summary>The attribute text of the entity, without its id, keyword and parentheses.</summary>
        protected virtual string BuildStringSTEP(ReleaseVersion release) { return ""; }
        /// <summary>The full entity line, "#id=KEYWORD(attributes);".</summary>
        internal string StringSTEP(ReleaseVersion release)
        {
            return "#" + mStepId + "=" + StepClassName + "(" + BuildStringSTEP(release) + ");";
        }
        /// <summary>
        /// Reads the attributes from str at pos (len is the length of the attribute text).
        /// References are resolved through dictionary, keyed by step id; key 0 ($) holds null.
        /// </summary>
        internal virtual void parse(string str, ref int pos, ReleaseVersion release, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary) { }

        // Attribute text helpers for BuildStringSTEP.
        internal static string L(BaseClassIfc e) { return e == null || e.mStepId <= 0 ? "$" : "#" + e.mStepId; }
        internal static string S(string s) { return ParserSTEP.StrToString(s); }
        internal static string D(double d) { return ParserSTEP.DoubleOptionalToString(d); }
        internal static string E<T>(T value) where T : struct { return "." + value.ToString() + "."; }
        internal static string LL<T>(IEnumerable<T> items) where T : BaseClassIfc
        {
            List<string> parts = new List<string>();
            foreach (T item in items)
                if (item != null && item.mStepId > 0)
                    parts.Add("#" + item.mStepId);
            return "(" + string.Join(",", parts) + ")";
        }
        // Attribute readers for parse.
        internal static T pLink<T>(string str, ref int pos, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary) where T : class
        {
            BaseClassIfc e;
            return dictionary.TryGetValue(ParserSTEP.StripLink(str, ref pos, len), out e) ? e as T : null;
        }
        internal static List<T> pList<T>(string str, ref int pos, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary) where T : class
        {
            List<T> result = new List<T>();
            foreach (int id in ParserSTEP.StripListLink(str, ref pos, len))
            {
                BaseClassIfc e;
                if (dictionary.TryGetValue(id, out e) && e is T)
                    result.Add(e as T);
            }
            return result;
        }
        internal static string pString(string str, ref int pos, int len) { return ParserSTEP.StripString(str, ref pos, len); }
        internal static double pDouble(string str, ref int pos, int len) { return ParserSTEP.StripDouble(str, ref pos, len); }
        internal static T pEnum<T>(string str, ref int pos, int len, T defaultValue) where T : struct { return ParserSTEP.StripEnum<T>(str, ref pos, len, defaultValue); }
        internal static void pSkip(string str, ref int pos, int len) { ParserSTEP.StripField(str, ref pos, len); }
        #endregion

        #region JSON
        internal JObject getJson(BaseClassIfc host, SetJsonOptions options)
        {
            JObject obj = new JObject();
            obj["type"] = GetType().Name;
            obj["id"] = mStepId;
            if (options == null)
                options = new SetJsonOptions();
            if (options.Written.Add(mStepId) || mStepId == 0)
                setJSON(obj, host, options);
            return obj;
        }
        protected virtual void setJSON(JObject obj, BaseClassIfc host, SetJsonOptions options) { }
        internal virtual void ReadJson(JObject obj) { }
        #endregion

        #region XML
        internal virtual void parseXml(XmlElement e) { }
        internal virtual void WriteXml(XmlElement e, BaseClassIfc host, Dictionary<string, XmlElement> dictionary) { }
        /// <summary>Writes this entity as an XML element named name (the attribute that refers to it).</summary>
        internal XmlElement GetXml(XmlDocument doc, string name, BaseClassIfc host, Dictionary<string, XmlElement> dictionary)
        {
            XmlElement e = doc.CreateElement(name);
            XmlElement entity = doc.CreateElement(GetType().Name);
            string key = "i" + mStepId;
            entity.SetAttribute("id", key);
            if (dictionary != null && dictionary.ContainsKey(key))
                entity.SetAttribute("ref", key);
            else
            {
                if (dictionary != null)
                    dictionary[key] = entity;
                WriteXml(entity, host, dictionary);
            }
            e.AppendChild(entity);
            return e;
        }
        #endregion

        /// <summary>Removes the entity (and, if children, what only it uses) from its database.</summary>
        public bool Dispose(bool children)
        {
            return DisposeWorker(children);
        }
        protected virtual bool DisposeWorker(bool children)
        {
            if (mDatabase != null)
                mDatabase.removeObject(this);
            return true;
        }
        /// <summary>A predefined type valid for the release (the structural member types used here exist in every release, so it is returned as given).</summary>
        internal static T validPredefinedType<T>(T value, ReleaseVersion release) where T : struct
        {
            return value;
        }
        public override string ToString()
        {
            return StringSTEP(mDatabase == null ? ReleaseVersion.IFC4X3 : mDatabase.Release);
        }
    }
    /// <summary>Options for JSON output: entities already written are referred to by id only.</summary>
    public class SetJsonOptions
    {
        internal HashSet<int> Written = new HashSet<int>();
        public SetJsonOptions() { }
    }
    /// <summary>Options for copying entities from one database to another.</summary>
    public class DuplicateOptions
    {
        public DuplicateOptions() { }
    }
    internal static class JsonExtensions
    {
        internal static T GetValue<T>(this JToken token)
        {
            return token.ToObject<T>();
        }
    }
}
