/*
 * Stores extracted results as a registry of named entries, each holding series sorted by integer
 * Id, and each series holding points keyed by a double with a list of samples. ItemRegistry finds
 * entries by name, ignoring case, and creates them when missing. AddValue can skip that lookup
 * when the name equals CurrentName, reusing the entry at CurrentIndex. ResultsExtract is a
 * separate base that carries the requested ids, the result case names and the model.
 */
using System.Collections.Generic;

internal class SeriesPoint
{
    internal double Key;
    internal List<double> Samples;
    internal SeriesPoint(double k, List<double> v)
    {
        Key = k;
        Samples = v;
    }
}
/// <summary>
/// The Id is the key that RegistryEntry.InsertSorted orders and deduplicates on.
/// </summary>
internal class KeyedSeries
{
    internal int Id;
    internal List<SeriesPoint> Items;
    internal KeyedSeries(int index)
    {
        Id = index;
        Items = new List<SeriesPoint>();
    }
}
internal class RegistryEntry
{
    internal string Name = "", Description = "";
    internal List<string> Tags = new List<string>();
    internal List<string> Notes = new List<string>();
    internal List<KeyedSeries> Values;
    internal RegistryEntry(string x, string text)
    {
        Name = x;
        Description = text;
        Values = new List<KeyedSeries>();
    }
    /// <summary>
    /// Keeps Values ordered by Id by scanning from the end; an equal Id replaces the existing
    /// series instead of adding a duplicate.
    /// </summary>
    internal bool InsertSorted(KeyedSeries xv)
    {
        // Example: with Ids 1, 3, 5, inserting 4 stops the scan at Id 3 and inserts after it,
        // giving 1, 3, 4, 5. Inserting 0 scans to -1 and goes to the front. The result is always
        // true.
        int i = Values.Count - 1;
        for (; i >= 0; i--)
        {
            if (Values[i].Id <= xv.Id)
                break;
        }
        if (i < 0)
            Values.Insert(0, xv);
        else if (Values[i].Id == xv.Id)
            Values[i] = xv;
        else
            Values.Insert(i + 1, xv);
        return true;
    }
}
internal class ItemRegistry
{
    internal List<RegistryEntry> Entries = new List<RegistryEntry>();
    internal List<string> Labels = new List<string>();
    internal List<string> Descriptions = new List<string>();
    /// <summary>
    /// AddValue assumes CurrentName and CurrentIndex refer to the same entry and never checks that
    /// Entries[CurrentIndex].Name equals CurrentName; an index past the end throws.
    /// </summary>
    internal string CurrentName = "";
    internal int CurrentIndex = -1;
    internal ItemRegistry()
    {

    }
    internal List<string> GetNames()
    {
        List<string> names = new List<string>();
        foreach (RegistryEntry entry in Entries)
            names.Add(entry.Name);
        return names;
    }
    internal List<string> GetNamesWithDescriptions()
    {
        List<string> names = new List<string>();
        foreach (RegistryEntry entry in Entries)
            names.Add(entry.Name + EncodedStringTable.GetString(1939) + entry.Description);
        return names;
    }
    internal bool AddValue(KeyedSeries series, string name)
    {
        RegistryEntry entry = null;
        // When the name matches CurrentName, the entry at CurrentIndex is used. If CurrentIndex is
        // -1, the entry stays null and the insert throws.
        if (CurrentIndex > -1)
            entry = Entries[CurrentIndex];
        // This name comparison is case-sensitive, while Find ignores case.
        if (string.Compare(CurrentName, name) != 0)
        {
            // A new entry made here gets a description built from a table prefix plus the name.
            entry = Find(name);
            if (entry == null)
            {
                entry = new RegistryEntry(name, EncodedStringTable.GetString(1943) + name);
                Entries.Add(entry);
            }
        }
        entry.InsertSorted(series);
        return true;
    }
    internal RegistryEntry GetOrCreate(string name, string description)
    {
        // An existing entry keeps its own description; the argument is used only when a new entry
        // is created.
        RegistryEntry entry = Find(name);
        if (entry == null)
        {
            entry = new RegistryEntry(name, description);
            Entries.Add(entry);
        }
        else
            return entry;
        return entry;
    }
    internal RegistryEntry Find(string name)
    {
        // Returns the first case-insensitive match in insertion order, or null when none matches.
        for (int i = 0; i < Entries.Count; i++)
        {
            if (string.Compare(Entries[i].Name, name, true) == 0)
                return Entries[i];
        }
        return null;
    }
}
namespace ZenviNia.Structure.Results
{
    public abstract class ResultsExtract
    {
        
        internal System.Collections.Generic.List<string> ResultCases;
        internal StructureAnalysisModel Model;
        /// <summary>
        /// Returns the stored list itself, so callers that change it change this extract.
        /// </summary>
        public System.Collections.Generic.List<int> getIDs() { return Ids; }
        internal System.Collections.Generic.List<int> Ids = new System.Collections.Generic.List<int>();
        public ResultsExtract()
        {

        }
        public ResultsExtract(System.Collections.Generic.List<int> ids, System.Collections.Generic.List<string> resultcases, StructureAnalysisModel mb)
        {
            // The lists are kept by reference, so later changes by the caller show up here.
            ResultCases = resultcases;
            Ids = ids;
            Model = mb;
        }
        /// <summary>
        /// A single id and result case; the case number is stored as text to match the list form.
        /// </summary>
        protected ResultsExtract(int id, int resultcase, StructureAnalysisModel mb)
        {
            ResultCases = new System.Collections.Generic.List<string>();
            ResultCases.Add(resultcase.ToString());
            // Ids already holds an empty list from its field initializer, so this adds the single
            // id to it.
            Ids.Add(id);
            Model = mb;
        }


    }
}
