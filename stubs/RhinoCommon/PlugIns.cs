// Stand-in for the Rhino host: plug-ins, file import plug-ins and their settings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Rhino.Commands;
using Rhino.FileIO;

namespace Rhino.PlugIns
{
    public enum LoadReturnCode
    {
        Success = 1,
        ErrorShowDialog = 0,
        ErrorNoDialog = -1
    }

    public enum PlugInLoadTime
    {
        Disabled = 0,
        AtStartup = 1,
        WhenNeeded = 2
    }

    public sealed class PlugInInfo
    {
        internal PlugInInfo(string version)
        {
            Version = version;
        }

        public string Version { get; private set; }
    }

    /// <summary>
    /// Settings a plug-in keeps between calls, by key.
    /// </summary>
    public sealed class PersistentSettings
    {
        private readonly Dictionary<string, object> m_values = new Dictionary<string, object>();

        public void SetString(string key, string value) { m_values[key] = value; }
        public void SetDouble(string key, double value) { m_values[key] = value; }
        public void SetBool(string key, bool value) { m_values[key] = value; }
        public bool TryGetString(string key, out string value) { return TryGet(key, out value); }
        public bool TryGetDouble(string key, out double value) { return TryGet(key, out value); }
        public bool TryGetBool(string key, out bool value) { return TryGet(key, out value); }

        private bool TryGet<T>(string key, out T value)
        {
            object stored;
            if (key != null && m_values.TryGetValue(key, out stored) && stored is T)
            {
                value = (T)stored;
                return true;
            }
            value = default(T);
            return false;
        }
    }

    /// <summary>
    /// A plug-in the host loads: Load calls OnLoad and creates the commands of its assembly.
    /// </summary>
    public abstract class PlugIn
    {
        private static readonly List<PlugIn> s_loaded = new List<PlugIn>();
        private PersistentSettings m_settings;

        /// <summary>
        /// The plug-in's id: its assembly's Guid attribute.
        /// </summary>
        internal Guid Id
        {
            get
            {
                GuidAttribute attr = (GuidAttribute)Attribute.GetCustomAttribute(GetType().Assembly, typeof(GuidAttribute));
                return attr == null ? GetType().GUID : new Guid(attr.Value);
            }
        }

        public PersistentSettings Settings
        {
            get
            {
                if (m_settings == null)
                    m_settings = new PersistentSettings();
                return m_settings;
            }
        }

        public virtual PlugInLoadTime LoadTime { get { return PlugInLoadTime.WhenNeeded; } }

        protected virtual LoadReturnCode OnLoad(ref string errorMessage) { return LoadReturnCode.Success; }
        protected virtual void OnShutdown() { }
        public virtual object GetPlugInObject() { return null; }
        protected virtual bool ShouldCallWriteDocument(FileWriteOptions options) { return false; }
        protected virtual void WriteDocument(RhinoDoc doc, BinaryArchiveWriter archive, FileWriteOptions options) { }
        protected virtual void ReadDocument(RhinoDoc doc, BinaryArchiveReader archive, FileReadOptions options) { }

        /// <summary>
        /// Information on a loaded plug-in, or null when none with this id is loaded.
        /// </summary>
        public static PlugInInfo GetPlugInInfo(Guid pluginId)
        {
            foreach (PlugIn p in s_loaded)
            {
                if (pluginId != Guid.Empty && p.Id == pluginId)
                    return new PlugInInfo(p.GetType().Assembly.GetName().Version.ToString());
            }
            return null;
        }

        /// <summary>
        /// Loads the plug-in as the host does: OnLoad, then one instance of each command in its
        /// assembly.
        /// </summary>
        public LoadReturnCode Load(ref string errorMessage)
        {
            LoadReturnCode rc = OnLoad(ref errorMessage);
            if (rc != LoadReturnCode.Success)
                return rc;
            if (!s_loaded.Contains(this))
                s_loaded.Add(this);
            Type[] types;
            try
            {
                types = GetType().Assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types;
            }
            foreach (Type t in types)
            {
                if (t == null || t.IsAbstract || !typeof(Command).IsAssignableFrom(t) || t.GetConstructor(Type.EmptyTypes) == null)
                    continue;
                Activator.CreateInstance(t);
            }
            return rc;
        }

        /// <summary>
        /// Unloads the plug-in as the host does when it closes.
        /// </summary>
        public void Shutdown()
        {
            OnShutdown();
            s_loaded.Remove(this);
        }
    }

    public sealed class FileTypeList
    {
        private readonly List<Tuple<string, string>> m_types = new List<Tuple<string, string>>();

        public int AddFileType(string description, string extension)
        {
            m_types.Add(Tuple.Create(description, extension));
            return m_types.Count - 1;
        }

        /// <summary>
        /// The index of the file type naming this extension, or -1.
        /// </summary>
        internal int IndexOf(string extension)
        {
            for (int i = 0; i < m_types.Count; i++)
            {
                string a = m_types[i].Item1 ?? "", b = m_types[i].Item2 ?? "";
                if (a.EndsWith(extension, StringComparison.OrdinalIgnoreCase) || b.EndsWith(extension, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }
    }

    /// <summary>
    /// A plug-in that reads a file type into the document.
    /// </summary>
    public abstract class FileImportPlugIn : PlugIn
    {
        protected abstract FileTypeList AddFileTypes(FileReadOptions options);
        protected abstract bool ReadFile(string filename, int index, RhinoDoc doc, FileReadOptions options);

        /// <summary>
        /// Imports a file as the host does: picks the file type by extension and reads it.
        /// </summary>
        public bool Import(string filename, RhinoDoc doc)
        {
            FileReadOptions options = new FileReadOptions();
            FileTypeList types = AddFileTypes(options);
            int index = types == null ? -1 : types.IndexOf(Path.GetExtension(filename));
            return ReadFile(filename, index < 0 ? 0 : index, doc, options);
        }
    }
}
