using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

using Rhino.Geometry;

namespace ZenviNia.Structure.StructLists
{
    /// <summary>
    /// A named list of model items (nodes, elements, members, cases...) given by a definition
    /// such as "1 2 5 to 10 step 2 not 7". A definition can name other lists, in double quotes
    /// or as "#id", and can be reduced to the ids it selects.
    /// </summary>
    public class StructList : StructObj
    {
        public enum SelectionFlag { NotSelected = 0, Selected = 1, Undefined = 2 }

        public StructListType Type = StructListType.NODE;
        /// <summary>The list's definition as written in its record.</summary>
        internal string mDefinition = "";
        /// <summary>The definition with every list reference replaced by that list's definition.</summary>
        private string mResolved;
        /// <summary>The ids the definition selects, once expanded.</summary>
        private List<int> mIds;

        public StructList() : base()
        {
        }
        internal StructList(StructList list) : base(list)
        {
            Type = list.Type;
            mDefinition = list.mDefinition;
            analysisModel = list.analysisModel;
        }
        internal StructList(int id, string name, StructListType type, string definition) : base(id, name)
        {
            Type = type;
            mDefinition = definition ?? "";
        }
        internal StructList(int id, string name, StructListType type, string definition, StructureAnalysisModel model) : this(id, name, type, definition)
        {
            analysisModel = model;
        }
        public StructList(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public string Definition { get { return mDefinition; } set { mDefinition = value ?? ""; mResolved = null; mIds = null; } }

        #region Records
        internal static StructList Parse(string str)
        {
            return FromFields(getFields(str));
        }
        /// <summary>
        /// Reads a list record: keyword, id, name, type, definition. Null when the fields hold no
        /// list.
        /// </summary>
        internal static StructList FromFields(List<string> fields)
        {
            if (fields == null || fields.Count < 5)
                return null;
            if (!TextParsing.TruncateAtMarker(fields[0]).StartsWith("LIST", StringComparison.OrdinalIgnoreCase))
                return null;
            int id;
            StructListType type;
            if (!int.TryParse(fields[1], out id) || !Enum.TryParse(fields[3], true, out type))
                return null;
            StructList list = new StructList(id, fields[2], type, fields[4]);
            list.extraText = TextParsing.GetTextAfterMarker(fields[0]);
            return list;
        }
        public override string ToString(GSAVersion version)
        {
            string sep = "\t";
            return "LIST" + sep + objectId.ToString() + sep + objectName + sep + Type.ToString() + sep + formatListAttribute(version, mDefinition);
        }
        /// <summary>
        /// The document layer the list's items are put on: its name.
        /// </summary>
        internal string GetLayerName()
        {
            return objectName;
        }
        #endregion

        #region Definition
        /// <summary>
        /// Splits a definition into its words; spaces, tabs and commas separate them, and a quoted
        /// name stays one word with its quotes.
        /// </summary>
        internal static string[] splitWords(string definition)
        {
            List<string> words = new List<string>();
            if (string.IsNullOrEmpty(definition))
                return words.ToArray();
            StringBuilder word = new StringBuilder();
            bool quoted = false;
            foreach (char c in definition)
            {
                if (c == '"')
                {
                    quoted = !quoted;
                    word.Append(c);
                }
                else if (!quoted && (c == ' ' || c == '\t' || c == ',' || c == '\r' || c == '\n'))
                {
                    if (word.Length > 0)
                        words.Add(word.ToString());
                    word.Clear();
                }
                else
                    word.Append(c);
            }
            if (word.Length > 0)
                words.Add(word.ToString());
            return words.ToArray();
        }
        /// <summary>
        /// A definition for the ids in the text (any non-digit separates them), with runs of
        /// consecutive ids written as ranges: "1 2 3 5 7 8" gives "1 to 3 5 7 to 8".
        /// </summary>
        internal static string definitionFromIds(string ids)
        {
            SortedSet<int> sorted = new SortedSet<int>();
            foreach (string word in System.Text.RegularExpressions.Regex.Split(ids ?? "", "[^0-9]+"))
            {
                int id;
                if (word.Length > 0 && int.TryParse(word, out id))
                    sorted.Add(id);
            }
            List<string> parts = new List<string>();
            int start = 0, last = 0;
            bool open = false;
            foreach (int id in sorted)
            {
                if (open && id == last + 1)
                {
                    last = id;
                    continue;
                }
                if (open)
                    parts.Add(start == last ? start.ToString() : start.ToString() + " to " + last.ToString());
                start = last = id;
                open = true;
            }
            if (open)
                parts.Add(start == last ? start.ToString() : start.ToString() + " to " + last.ToString());
            return string.Join(" ", parts);
        }
        /// <summary>
        /// The definition with its words separated by single spaces.
        /// </summary>
        internal static string compact(string definition)
        {
            return string.Join(" ", splitWords(definition));
        }

        /// <summary>
        /// Expands a definition's brackets and repeats: "(1 to 3)" gives "1 to 3" and "4*3" gives
        /// "4 4 4". With numbersOnly, a word that is not a number, a range word or a list
        /// reference is dropped.
        /// </summary>
        internal static string parseForParenthesisAndAsterisk(string definition, bool numbersOnly, StructureAnalysisModel model)
        {
            if (string.IsNullOrEmpty(definition))
                return "";
            string flat = definition.Replace("(", " ").Replace(")", " ");
            List<string> words = new List<string>();
            foreach (string word in splitWords(flat))
            {
                int star = word.IndexOf('*');
                if (star > 0)
                {
                    string item = word.Substring(0, star);
                    int count;
                    if (int.TryParse(word.Substring(star + 1), out count))
                    {
                        for (int i = 0; i < count; i++)
                            words.Add(item);
                        continue;
                    }
                }
                if (numbersOnly && !IsDefinitionWord(word))
                    continue;
                words.Add(word);
            }
            return string.Join(" ", words);
        }
        private static bool IsDefinitionWord(string word)
        {
            int n;
            if (int.TryParse(word, out n))
                return true;
            string lower = word.ToLower();
            return lower == "to" || lower == "step" || lower == "not" || lower == "all" || word.StartsWith("\"") || word.StartsWith("#");
        }

        /// <summary>
        /// Replaces each list named in the definition by that list's own definition, in brackets,
        /// looked up in the store (nested names too). A name the store does not hold is kept.
        /// </summary>
        internal void resolveReferences(StructListStore store)
        {
            mResolved = Resolve(mDefinition, store, new HashSet<StructList> { this });
            mIds = null;
        }
        private static string Resolve(string definition, StructListStore store, HashSet<StructList> visiting)
        {
            List<string> words = new List<string>();
            foreach (string word in splitWords(definition))
            {
                StructList referenced = null;
                if (store != null)
                {
                    if (word.Length > 2 && word.StartsWith("\"") && word.EndsWith("\""))
                        referenced = store.getByName(word.Substring(1, word.Length - 2));
                    else if (word.Length > 1 && word.StartsWith("#"))
                    {
                        int id;
                        if (int.TryParse(word.Substring(1), out id))
                            referenced = store[id];
                    }
                }
                if (referenced != null && visiting.Add(referenced))
                {
                    words.Add("(" + Resolve(referenced.mDefinition, store, visiting) + ")");
                    visiting.Remove(referenced);
                }
                else
                    words.Add(word);
            }
            return string.Join(" ", words);
        }
        /// <summary>
        /// The definition with the lists it names written out.
        /// </summary>
        internal string getResolvedDefinition(StructListStore store)
        {
            resolveReferences(store);
            return mResolved;
        }
        /// <summary>
        /// The definition reduced to the ids it selects, separated by spaces.
        /// </summary>
        internal string getIDString(StructListStore store)
        {
            return string.Join(" ", getIDs(store));
        }

        /// <summary>
        /// Reduces the (resolved) definition to the ids it selects. Numbers and "a to b [step s]"
        /// ranges add ids, everything after "not" removes them, "all" selects every id in allIds
        /// and "a*n" repeats a. A bracketed group (a named list once resolved) is reduced on its
        /// own, so its "not" stays inside it. Words that name no ids (property or geometry
        /// selectors) are skipped.
        /// </summary>
        internal List<int> expand(IEnumerable<int> allIds)
        {
            List<string> words = new List<string>();
            foreach (string word in splitWords((mResolved ?? mDefinition).Replace("(", " ( ").Replace(")", " ) ")))
            {
                int star = word.IndexOf('*');
                int count;
                if (star > 0 && int.TryParse(word.Substring(star + 1), out count))
                {
                    for (int i = 0; i < count; i++)
                        words.Add(word.Substring(0, star));
                }
                else
                    words.Add(word);
            }
            int position = 0;
            mIds = Reduce(words, ref position, allIds).ToList();
            return mIds;
        }
        private static SortedSet<int> Reduce(List<string> words, ref int position, IEnumerable<int> allIds)
        {
            SortedSet<int> selected = new SortedSet<int>();
            bool exclude = false;
            while (position < words.Count)
            {
                string word = words[position++];
                string lower = word.ToLower();
                if (lower == ")")
                    break;
                if (lower == "(")
                {
                    foreach (int id in Reduce(words, ref position, allIds))
                        Apply(selected, id, exclude);
                    continue;
                }
                if (lower == "not")
                {
                    exclude = true;
                    continue;
                }
                if (lower == "all")
                {
                    if (allIds != null)
                    {
                        foreach (int id in allIds)
                            Apply(selected, id, exclude);
                    }
                    continue;
                }
                int first;
                if (!int.TryParse(word, out first))
                    continue;
                int last = first, step = 1;
                if (position + 1 < words.Count && words[position].ToLower() == "to" && int.TryParse(words[position + 1], out last))
                {
                    position += 2;
                    if (position + 1 < words.Count && words[position].ToLower() == "step" && int.TryParse(words[position + 1], out step))
                        position += 2;
                    if (step < 1)
                        step = 1;
                }
                if (last < first)
                {
                    int t = first;
                    first = last;
                    last = t;
                }
                for (int id = first; id <= last; id += step)
                    Apply(selected, id, exclude);
            }
            return selected;
        }
        private static void Apply(SortedSet<int> selected, int id, bool exclude)
        {
            if (exclude)
                selected.Remove(id);
            else
                selected.Add(id);
        }
        internal List<int> expand()
        {
            return expand(null);
        }
        /// <summary>
        /// The ids the list selects, its references resolved in the store.
        /// </summary>
        internal List<int> getIDs(StructListStore store)
        {
            resolveReferences(store);
            return expand(AllIds());
        }
        /// <summary>
        /// The ids the list selects, "all" meaning the given ids.
        /// </summary>
        internal List<int> GetItemList(IEnumerable<int> allIds)
        {
            return expand(allIds);
        }
        /// <summary>
        /// Every id of the list's kind in its model, for "all".
        /// </summary>
        private IEnumerable<int> AllIds()
        {
            if (analysisModel == null || analysisModel.Analysis == null)
                return null;
            StructureModelData data = analysisModel.Analysis;
            switch (Type)
            {
                case StructListType.NODE:
                    return data.GsaNodes.Select(n => n.objectId).ToList();
                case StructListType.ELEMENT:
                    return data.Elements.Select(e => e.objectId).ToList();
                case StructListType.MEMBER:
                    return data.Members.Select(m => m.objectId).ToList();
                case StructListType.LINE:
                    return data.Lines.Select(l => l.objectId).ToList();
                case StructListType.AREA:
                    return data.Items.Select(a => a.objectId).ToList();
                case StructListType.REGION:
                    return data.Entries.Select(r => r.objectId).ToList();
                case StructListType.CASE:
                    return data.LoadCases.Select(c => c.objectId).ToList();
            }
            return null;
        }

        /// <summary>
        /// The model objects the list selects (nodes, elements, members, lines, areas, regions or
        /// cases by its kind); ids with no object are skipped.
        /// </summary>
        internal List<StructObj> getElements()
        {
            List<StructObj> objects = new List<StructObj>();
            if (analysisModel == null || analysisModel.Analysis == null)
                return objects;
            StructureModelData data = analysisModel.Analysis;
            foreach (int id in getIDs(data.ListStore))
            {
                StructObj obj = null;
                switch (Type)
                {
                    case StructListType.NODE: obj = data.GsaNodes[id]; break;
                    case StructListType.ELEMENT: obj = data.Elements[id]; break;
                    case StructListType.MEMBER: obj = data.Members[id]; break;
                    case StructListType.LINE: obj = data.Lines[id]; break;
                    case StructListType.AREA: obj = data.Items[id]; break;
                    case StructListType.REGION: obj = data.Entries[id]; break;
                    case StructListType.CASE: obj = data.LoadCases[id]; break;
                }
                if (obj != null)
                    objects.Add(obj);
            }
            return objects;
        }

        /// <summary>
        /// Whether the definition, once resolved, is made of ids only.
        /// </summary>
        internal bool isNumeric(StructListStore store)
        {
            resolveReferences(store);
            foreach (string word in splitWords(parseForParenthesisAndAsterisk(mResolved, false, null)))
            {
                if (!IsDefinitionWord(word))
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Whether the definition, once resolved, holds a word that selects by something other than
        /// id (a property, group or region selector).
        /// </summary>
        internal bool isGeometric(StructListStore store)
        {
            return !isNumeric(store);
        }

        /// <summary>
        /// Whether an item is selected, given the words that describe it ("+id+" and the like): it
        /// is when one of its words is among the list's expanded ids.
        /// </summary>
        internal SelectionFlag contains(string[] itemWords)
        {
            if (mIds == null)
                expand(AllIds());
            if (itemWords == null)
                return SelectionFlag.Undefined;
            foreach (string word in itemWords)
            {
                int id;
                if (word != null && int.TryParse(word.Trim().Trim('+').Trim(), out id) && mIds.BinarySearch(id) >= 0)
                    return SelectionFlag.Selected;
            }
            return SelectionFlag.NotSelected;
        }
        /// <summary>
        /// As <see cref="contains(string[])"/>; the item's points and the tolerance only matter
        /// for selectors by location, which pick nothing here.
        /// </summary>
        internal SelectionFlag containsGeometry(string[] itemWords, List<Point3d> points, double tolerance)
        {
            return contains(itemWords);
        }
        #endregion

        /// <summary>
        /// Lists carry no group of their own into the IFC structural analysis model; like load
        /// combinations (StructLoadCaseCombination.AssignIfcGroup), they add nothing to it.
        /// </summary>
        internal void AssignIfcGroup(ZenviNia.Ifc.IfcStructuralAnalysisModel model)
        {
        }

        /// <summary>
        /// Selection state of the ids 1 to a count, filled from a list or id by id.
        /// </summary>
        public class Selection
        {
            private readonly SelectionFlag[] mFlags;
            private readonly StructList mList;
            internal Selection(StructList list, int count)
            {
                mList = list;
                mFlags = new SelectionFlag[Math.Max(count, 0) + 1];
            }
            /// <summary>Marks the id selected.</summary>
            internal void markSelected(int id)
            {
                if (id >= 0 && id < mFlags.Length)
                    mFlags[id] = SelectionFlag.Selected;
            }
            /// <summary>
            /// The id's state: selected when marked, or when the list selects one of its words.
            /// </summary>
            internal SelectionFlag getState(int id, string[] itemWords)
            {
                if (id >= 0 && id < mFlags.Length && mFlags[id] == SelectionFlag.Selected)
                    return SelectionFlag.Selected;
                if (mList != null && itemWords != null)
                    return mList.contains(itemWords);
                return SelectionFlag.NotSelected;
            }
        }

        /// <summary>
        /// The model's lists, by id.
        /// </summary>
        public class StructListStore : StructureArray<StructList>
        {
            internal StructListStore(StructureAnalysisModel model) : base(model, 0)
            {
            }
            /// <summary>
            /// The list with the name (ignoring case), or null.
            /// </summary>
            public StructList getByName(string name)
            {
                foreach (StructList list in this)
                {
                    if (string.Compare(list.objectName, name, true) == 0)
                        return list;
                }
                return null;
            }
            /// <summary>
            /// The list with the name, made (empty, of node kind) and added when there is none.
            /// </summary>
            internal StructList establishByName(string name)
            {
                StructList list = getByName(name);
                if (list == null)
                {
                    list = new StructList(NextIndex(1), name, StructListType.NODE, "", mModel);
                    Add(list);
                }
                return list;
            }
            /// <summary>
            /// The names of the lists of the given kind, in id order.
            /// </summary>
            internal string[] GetNames(StructListType type)
            {
                return this.Where(l => l.Type == type).Select(l => l.objectName).ToArray();
            }
        }
    }
}
