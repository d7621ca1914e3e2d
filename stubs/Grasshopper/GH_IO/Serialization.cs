// Stand-in for the Grasshopper host: the GH_IO serialization interfaces and an in-memory chunk that keeps
// values by name (and index), so that what a Write puts in is what a Read gets back.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace GH_IO.Serialization
{
    /// <summary>Writes named values and nested chunks.</summary>
    public interface GH_IWriter
    {
        string Name { get; }
        int Index { get; }
        GH_IWriter CreateChunk(string name);
        GH_IWriter CreateChunk(string name, int index);
        void SetString(string itemName, string itemValue);
        void SetString(string itemName, int itemIndex, string itemValue);
        void SetBoolean(string itemName, bool itemValue);
        void SetBoolean(string itemName, int itemIndex, bool itemValue);
        void SetInt32(string itemName, int itemValue);
        void SetInt32(string itemName, int itemIndex, int itemValue);
        void SetDouble(string itemName, double itemValue);
        void SetDouble(string itemName, int itemIndex, double itemValue);
        void SetGuid(string itemName, Guid itemValue);
        void SetDrawingColor(string itemName, Color itemValue);
    }

    /// <summary>Reads back named values and nested chunks.</summary>
    public interface GH_IReader
    {
        string Name { get; }
        int Index { get; }
        GH_IReader FindChunk(string name);
        GH_IReader FindChunk(string name, int index);
        bool ItemExists(string itemName);
        bool ItemExists(string itemName, int itemIndex);
        string GetString(string itemName);
        string GetString(string itemName, int itemIndex);
        bool GetBoolean(string itemName);
        bool GetBoolean(string itemName, int itemIndex);
        int GetInt32(string itemName);
        int GetInt32(string itemName, int itemIndex);
        double GetDouble(string itemName);
        double GetDouble(string itemName, int itemIndex);
        Color GetDrawingColor(string itemName);
        bool TryGetString(string itemName, ref string value);
        bool TryGetBoolean(string itemName, ref bool value);
        bool TryGetInt32(string itemName, ref int value);
        bool TryGetDouble(string itemName, ref double value);
    }

    /// <summary>Objects that write themselves to a chunk and read themselves back.</summary>
    public interface GH_ISerializable
    {
        bool Write(GH_IWriter writer);
        bool Read(GH_IReader reader);
    }

    /// <summary>
    /// A chunk held in memory: items and sub-chunks are kept by name and index. Reading a missing item
    /// gives the type's default value; the Try* readers report whether the item was there.
    /// </summary>
    public class GH_Chunk : GH_IWriter, GH_IReader
    {
        private readonly Dictionary<string, object> m_items = new Dictionary<string, object>();
        private readonly List<GH_Chunk> m_chunks = new List<GH_Chunk>();

        public GH_Chunk(string name) : this(name, -1) { }
        public GH_Chunk(string name, int index)
        {
            Name = name;
            Index = index;
        }

        public string Name { get; }
        public int Index { get; }
        public IList<GH_Chunk> Chunks { get { return m_chunks.AsReadOnly(); } }

        private static string Key(string name, int index)
        {
            return index < 0 ? name : name + "\u0001" + index.ToString();
        }

        public GH_IWriter CreateChunk(string name) { return CreateChunk(name, -1); }
        public GH_IWriter CreateChunk(string name, int index)
        {
            // A chunk written again under the same name and index replaces the earlier one.
            m_chunks.RemoveAll(c => c.Name == name && c.Index == index);
            GH_Chunk chunk = new GH_Chunk(name, index);
            m_chunks.Add(chunk);
            return chunk;
        }
        public GH_IReader FindChunk(string name) { return FindChunk(name, -1); }
        public GH_IReader FindChunk(string name, int index)
        {
            return m_chunks.Find(c => c.Name == name && c.Index == index);
        }

        private void Set(string name, int index, object value) { m_items[Key(name, index)] = value; }
        public void SetString(string itemName, string itemValue) { Set(itemName, -1, itemValue); }
        public void SetString(string itemName, int itemIndex, string itemValue) { Set(itemName, itemIndex, itemValue); }
        public void SetBoolean(string itemName, bool itemValue) { Set(itemName, -1, itemValue); }
        public void SetBoolean(string itemName, int itemIndex, bool itemValue) { Set(itemName, itemIndex, itemValue); }
        public void SetInt32(string itemName, int itemValue) { Set(itemName, -1, itemValue); }
        public void SetInt32(string itemName, int itemIndex, int itemValue) { Set(itemName, itemIndex, itemValue); }
        public void SetDouble(string itemName, double itemValue) { Set(itemName, -1, itemValue); }
        public void SetDouble(string itemName, int itemIndex, double itemValue) { Set(itemName, itemIndex, itemValue); }
        public void SetGuid(string itemName, Guid itemValue) { Set(itemName, -1, itemValue); }
        public void SetDrawingColor(string itemName, Color itemValue) { Set(itemName, -1, itemValue); }

        public bool ItemExists(string itemName) { return m_items.ContainsKey(Key(itemName, -1)); }
        public bool ItemExists(string itemName, int itemIndex) { return m_items.ContainsKey(Key(itemName, itemIndex)); }

        private bool TryGet<T>(string name, int index, ref T value)
        {
            object o;
            if (m_items.TryGetValue(Key(name, index), out o) && o is T)
            {
                value = (T)o;
                return true;
            }
            return false;
        }
        private T Get<T>(string name, int index)
        {
            T value = default(T);
            TryGet(name, index, ref value);
            return value;
        }
        public string GetString(string itemName) { return Get<string>(itemName, -1); }
        public string GetString(string itemName, int itemIndex) { return Get<string>(itemName, itemIndex); }
        public bool GetBoolean(string itemName) { return Get<bool>(itemName, -1); }
        public bool GetBoolean(string itemName, int itemIndex) { return Get<bool>(itemName, itemIndex); }
        public int GetInt32(string itemName) { return Get<int>(itemName, -1); }
        public int GetInt32(string itemName, int itemIndex) { return Get<int>(itemName, itemIndex); }
        public double GetDouble(string itemName) { return Get<double>(itemName, -1); }
        public double GetDouble(string itemName, int itemIndex) { return Get<double>(itemName, itemIndex); }
        public Color GetDrawingColor(string itemName) { return Get<Color>(itemName, -1); }
        public bool TryGetString(string itemName, ref string value) { return TryGet(itemName, -1, ref value); }
        public bool TryGetBoolean(string itemName, ref bool value) { return TryGet(itemName, -1, ref value); }
        public bool TryGetInt32(string itemName, ref int value) { return TryGet(itemName, -1, ref value); }
        public bool TryGetDouble(string itemName, ref double value) { return TryGet(itemName, -1, ref value); }
    }
}

namespace GH_IO.Types
{
    internal struct TypesNamespace
    {
    }
}
