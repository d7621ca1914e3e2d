// Stand-in for the Grasshopper host: instance descriptions, document objects, active objects with their
// runtime messages, the document that holds them, and the kernel enums. Menus are built as plain
// ToolStrip items; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GH_IO.Serialization;
using Grasshopper.GUI;

namespace Grasshopper.Kernel
{
    /// <summary>Toolbar placement; combined with | (for example primary | obscure).</summary>
    [Flags]
    public enum GH_Exposure
    {
        hidden = 1,
        primary = 2,
        secondary = 4,
        tertiary = 8,
        quarternary = 16,
        quinary = 32,
        senary = 64,
        septenary = 128,
        obscure = 256
    }

    public enum GH_RuntimeMessageLevel
    {
        Blank,
        Remark,
        Warning,
        Error
    }

    public enum GH_GetterResult
    {
        success,
        cancel,
        accept
    }

    public enum GH_ParamAccess
    {
        item,
        list,
        tree
    }

    public enum GH_DataMapping
    {
        None,
        Flatten,
        Graft
    }

    public enum GH_ParamData
    {
        unset,
        @void,
        local,
        remote
    }

    public enum GH_ParamKind
    {
        unknown,
        floating,
        input,
        output
    }

    public interface IGH_InstanceDescription
    {
        string Name { get; set; }
        string NickName { get; set; }
        string Description { get; set; }
        string Category { get; set; }
        string SubCategory { get; set; }
        Guid InstanceGuid { get; }
    }

    public class GH_InstanceDescription : IGH_InstanceDescription
    {
        public GH_InstanceDescription() { InstanceGuid = Guid.NewGuid(); }
        public GH_InstanceDescription(string name, string nickname, string description, string category, string subcategory) : this()
        {
            Name = name;
            NickName = nickname;
            Description = description;
            Category = category;
            SubCategory = subcategory;
        }
        public GH_InstanceDescription(IGH_InstanceDescription other)
            : this(other.Name, other.NickName, other.Description, other.Category, other.SubCategory) { }

        public string Name { get; set; }
        public string NickName { get; set; }
        public string Description { get; set; }
        public string Category { get; set; }
        public string SubCategory { get; set; }
        public Guid InstanceGuid { get; private set; }
    }

    public interface IGH_DocumentObject : IGH_InstanceDescription
    {
        Guid ComponentGuid { get; }
        GH_Exposure Exposure { get; }
        bool Obsolete { get; }
        Bitmap Icon_24x24 { get; }
        IGH_Attributes Attributes { get; set; }
        void CreateAttributes();
        GH_Document OnPingDocument();
        void ExpireSolution(bool recompute);
        bool Write(GH_IWriter writer);
        bool Read(GH_IReader reader);
    }

    public interface IGH_ActiveObject : IGH_DocumentObject
    {
        bool Locked { get; set; }
        void ClearData();
        GH_RuntimeMessageLevel RuntimeMessageLevel { get; }
        IList<string> RuntimeMessages(GH_RuntimeMessageLevel level);
        void AddRuntimeMessage(GH_RuntimeMessageLevel level, string text);
        void ClearRuntimeMessages();
    }

    public interface IGH_PreviewObject
    {
        bool Hidden { get; set; }
        bool IsPreviewCapable { get; }
        Rhino.Geometry.BoundingBox ClippingBox { get; }
    }

    /// <summary>Base of everything a document holds.</summary>
    public abstract class GH_DocumentObject : IGH_DocumentObject
    {
        protected IGH_Attributes m_attributes;
        private readonly GH_InstanceDescription m_tag;
        internal GH_Document m_document;

        protected GH_DocumentObject(IGH_InstanceDescription tag)
        {
            m_tag = new GH_InstanceDescription(tag);
        }
        protected GH_DocumentObject(string name, string nickname, string description, string category, string subCategory)
            : this(new GH_InstanceDescription(name, nickname, description, category, subCategory)) { }

        public string Name { get { return m_tag.Name; } set { m_tag.Name = value; } }
        public string NickName { get { return m_tag.NickName; } set { m_tag.NickName = value; } }
        public string Description { get { return m_tag.Description; } set { m_tag.Description = value; } }
        public string Category { get { return m_tag.Category; } set { m_tag.Category = value; } }
        public string SubCategory { get { return m_tag.SubCategory; } set { m_tag.SubCategory = value; } }
        public Guid InstanceGuid { get { return m_tag.InstanceGuid; } }

        public abstract Guid ComponentGuid { get; }
        public virtual GH_Exposure Exposure { get { return GH_Exposure.primary; } }
        public virtual bool Obsolete { get { return false; } }
        protected virtual Bitmap Icon { get { return null; } }
        public Bitmap Icon_24x24 { get { return Icon; } }

        /// <summary>The canvas attributes, created on first use.</summary>
        public IGH_Attributes Attributes
        {
            get
            {
                if (m_attributes == null)
                    CreateAttributes();
                return m_attributes;
            }
            set { m_attributes = value; }
        }
        public abstract void CreateAttributes();

        /// <summary>The document this object is in (through its owner for a component's parameter).</summary>
        public virtual GH_Document OnPingDocument() { return m_document; }

        /// <summary>Clears the solution data; with recompute, solves again (the whole document when there is one).</summary>
        public virtual void ExpireSolution(bool recompute) { }

        public virtual void AppendAdditionalMenuItems(ToolStripDropDown menu) { }
        /// <summary>
        /// The menu gets only the object's own items from AppendAdditionalMenuItems. Grasshopper's
        /// version also adds the standard entries around them, such as the nickname box and the
        /// preview, enable and bake items.
        /// </summary>
        public virtual bool AppendMenuItems(ToolStripDropDown menu)
        {
            AppendAdditionalMenuItems(menu);
            return true;
        }
        /// <summary>
        /// The body is empty, so nothing is recorded. In Grasshopper this adds an undo record to
        /// the owning document.
        /// </summary>
        public void RecordUndoEvent(string name) { }

        public virtual bool Write(GH_IWriter writer)
        {
            writer.SetString("Name", Name);
            writer.SetString("NickName", NickName);
            writer.SetString("Description", Description);
            writer.SetGuid("InstanceGuid", InstanceGuid);
            return true;
        }
        public virtual bool Read(GH_IReader reader)
        {
            string s = null;
            if (reader.TryGetString("NickName", ref s))
                NickName = s;
            if (reader.TryGetString("Description", ref s))
                Description = s;
            return true;
        }

        public override string ToString() { return Name; }

        #region Menu helpers
        public static ToolStripMenuItem Menu_AppendItem(ToolStrip menu, string text)
        {
            return Menu_AppendItem(menu, text, null, null, true, false);
        }
        public static ToolStripMenuItem Menu_AppendItem(ToolStrip menu, string text, EventHandler click)
        {
            return Menu_AppendItem(menu, text, click, null, true, false);
        }
        public static ToolStripMenuItem Menu_AppendItem(ToolStrip menu, string text, EventHandler click, bool enabled)
        {
            return Menu_AppendItem(menu, text, click, null, enabled, false);
        }
        public static ToolStripMenuItem Menu_AppendItem(ToolStrip menu, string text, EventHandler click, bool enabled, bool @checked)
        {
            return Menu_AppendItem(menu, text, click, null, enabled, @checked);
        }
        public static ToolStripMenuItem Menu_AppendItem(ToolStrip menu, string text, EventHandler click, Image icon)
        {
            return Menu_AppendItem(menu, text, click, icon, true, false);
        }
        public static ToolStripMenuItem Menu_AppendItem(ToolStrip menu, string text, EventHandler click, Image icon, bool enabled, bool @checked)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text, icon);
            if (click != null)
                item.Click += click;
            item.Enabled = enabled;
            item.Checked = @checked;
            if (menu != null)
                menu.Items.Add(item);
            return item;
        }
        public static ToolStripSeparator Menu_AppendSeparator(ToolStrip menu)
        {
            ToolStripSeparator sep = new ToolStripSeparator();
            if (menu != null)
                menu.Items.Add(sep);
            return sep;
        }
        public static ToolStripItem Menu_AppendCustomItem(ToolStrip menu, Control item)
        {
            return Menu_AppendCustomItem(menu, item, null, true, -1, false);
        }
        public static ToolStripItem Menu_AppendCustomItem(ToolStrip menu, Control item, GH_MenuCustomControl.KeyDownEventHandler keydown, bool enabled, int width = -1, bool lockOnFocus = false)
        {
            GH_MenuCustomControl custom = new GH_MenuCustomControl(menu, item, lockOnFocus, width);
            if (keydown != null)
                custom.KeyDown += keydown;
            custom.Item.Enabled = enabled;
            return custom.Item;
        }
        public static GH_MenuTextBox Menu_AppendTextItem(ToolStrip menu, string text, GH_MenuTextBox.KeyDownEventHandler keydown, GH_MenuTextBox.TextChangedEventHandler textchanged, bool lockOnFocus)
        {
            GH_MenuTextBox box = new GH_MenuTextBox(menu, text, lockOnFocus);
            if (keydown != null)
                box.KeyDown += keydown;
            if (textchanged != null)
                box.TextChanged += textchanged;
            return box;
        }
        #endregion
    }

    /// <summary>A document object that solves, holds data and carries runtime messages.</summary>
    public abstract class GH_ActiveObject : GH_DocumentObject, IGH_ActiveObject
    {
        private readonly List<KeyValuePair<GH_RuntimeMessageLevel, string>> m_messages = new List<KeyValuePair<GH_RuntimeMessageLevel, string>>();

        protected GH_ActiveObject(IGH_InstanceDescription tag) : base(tag) { }
        protected GH_ActiveObject(string name, string nickname, string description, string category, string subCategory)
            : base(name, nickname, description, category, subCategory) { }

        public virtual bool Locked { get; set; }

        public virtual void AddRuntimeMessage(GH_RuntimeMessageLevel level, string text)
        {
            m_messages.Add(new KeyValuePair<GH_RuntimeMessageLevel, string>(level, text));
        }
        public IList<string> RuntimeMessages(GH_RuntimeMessageLevel level)
        {
            return m_messages.Where(m => m.Key == level).Select(m => m.Value).ToList();
        }
        public GH_RuntimeMessageLevel RuntimeMessageLevel
        {
            get { return m_messages.Count == 0 ? GH_RuntimeMessageLevel.Blank : m_messages.Max(m => m.Key); }
        }
        public void ClearRuntimeMessages() { m_messages.Clear(); }

        /// <summary>Clears the solution data and the runtime messages.</summary>
        public virtual void ClearData() { ClearRuntimeMessages(); }
    }

    /// <summary>A definition: the objects it holds, in order, and the file it came from.</summary>
    public class GH_Document
    {
        private readonly List<IGH_DocumentObject> m_objects = new List<IGH_DocumentObject>();

        public string FilePath { get; set; }
        public bool Enabled { get; set; } = true;
        public IList<IGH_DocumentObject> Objects { get { return m_objects.AsReadOnly(); } }
        public int ObjectCount { get { return m_objects.Count; } }

        /// <summary>Adds the object at the index (at the end when the index is out of range).</summary>
        public bool AddObject(IGH_DocumentObject obj, bool update, int index = -1)
        {
            if (obj == null || m_objects.Contains(obj))
                return false;
            if (index < 0 || index >= m_objects.Count)
                m_objects.Add(obj);
            else
                m_objects.Insert(index, obj);
            GH_DocumentObject docObj = obj as GH_DocumentObject;
            if (docObj != null)
                docObj.m_document = this;
            return true;
        }
        public bool RemoveObject(IGH_DocumentObject obj, bool update)
        {
            if (!m_objects.Remove(obj))
                return false;
            GH_DocumentObject docObj = obj as GH_DocumentObject;
            if (docObj != null && docObj.m_document == this)
                docObj.m_document = null;
            IGH_ActiveObject active = obj as IGH_ActiveObject;
            if (active != null)
                active.ClearData();
            return true;
        }
        /// <summary>
        /// topLevelOnly is ignored, and only the document's own object list is searched, so a
        /// component's parameters are never found by their InstanceGuid. Grasshopper also looks
        /// inside components when topLevelOnly is false.
        /// </summary>
        public IGH_DocumentObject FindObject(Guid id, bool topLevelOnly)
        {
            return m_objects.FirstOrDefault(o => o.InstanceGuid == id);
        }

        /// <summary>Solves every component whose solution has expired, in document order.</summary>
        public void NewSolution(bool expireAllObjects)
        {
            if (!Enabled)
                return;
            foreach (IGH_DocumentObject obj in m_objects.ToArray())
            {
                GH_Component comp = obj as GH_Component;
                if (comp == null || comp.Locked)
                    continue;
                if (expireAllObjects)
                    comp.ClearData();
                if (expireAllObjects || !comp.SolutionComputed)
                    comp.ComputeData();
            }
        }
    }

    /// <summary>Describes a plug-in assembly to the host.</summary>
    public abstract class GH_AssemblyInfo
    {
        public virtual string Name { get { return GetType().Assembly.GetName().Name; } }
        public virtual Bitmap Icon { get { return null; } }
        public virtual string Description { get { return string.Empty; } }
        public virtual Guid Id { get { return Guid.Empty; } }
        public virtual string Version { get { return GetType().Assembly.GetName().Version.ToString(); } }
    }
}
