// Stand-in for the Grasshopper host: parameters. A parameter holds its volatile data as a tree; it
// collects it from its sources, or from its persistent data, or keeps what was handed in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GH_IO.Serialization;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

namespace Grasshopper.Kernel
{
    public interface IGH_Param : IGH_ActiveObject
    {
        GH_ParamAccess Access { get; set; }
        bool Optional { get; set; }
        GH_DataMapping DataMapping { get; set; }
        GH_ParamKind Kind { get; }
        GH_ParamData DataType { get; }
        Type Type { get; }
        string TypeName { get; }
        IGH_Structure VolatileData { get; }
        int VolatileDataCount { get; }
        IList<IGH_Param> Sources { get; }
        IList<IGH_Param> Recipients { get; }
        int SourceCount { get; }
        void AddSource(IGH_Param source);
        void AddVolatileData(GH_Path path, int index, object data);
        void AddVolatileDataList(GH_Path path, IEnumerable list);
        void CollectData();
    }

    /// <summary>What a parameter knows about the component it is registered on.</summary>
    internal interface IGH_OwnedParam
    {
        GH_Component OwnerComponent { get; }
        void SetOwner(GH_Component owner, GH_ParamKind kind);
    }

    /// <summary>Base of all parameters; T is the goo type of its data.</summary>
    public abstract class GH_Param<T> : GH_ActiveObject, IGH_Param, IGH_OwnedParam where T : class, IGH_Goo
    {
        protected GH_Structure<T> m_data = new GH_Structure<T>();
        private readonly List<IGH_Param> m_sources = new List<IGH_Param>();
        private readonly List<IGH_Param> m_recipients = new List<IGH_Param>();
        private GH_Component m_owner;
        private GH_ParamKind m_kind = GH_ParamKind.floating;

        protected GH_Param(IGH_InstanceDescription tag) : base(tag) { }
        protected GH_Param(IGH_InstanceDescription tag, GH_ParamAccess access) : base(tag) { Access = access; }
        protected GH_Param(string name, string nickname, string description, string category, string subcategory, GH_ParamAccess access)
            : base(name, nickname, description, category, subcategory)
        {
            Access = access;
        }

        public GH_ParamAccess Access { get; set; }
        public bool Optional { get; set; }
        public GH_DataMapping DataMapping { get; set; }
        public virtual GH_ParamKind Kind { get { return m_kind; } }
        public virtual GH_ParamData DataType { get { return m_sources.Count > 0 ? GH_ParamData.remote : GH_ParamData.@void; } }
        public virtual bool IconCapableUI { get { return true; } }
        public Type Type { get { return typeof(T); } }
        public virtual string TypeName { get { return typeof(T).Name; } }

        public IGH_Structure VolatileData { get { return m_data; } }
        public int VolatileDataCount { get { return m_data.DataCount; } }
        public IList<IGH_Param> Sources { get { return m_sources; } }
        public IList<IGH_Param> Recipients { get { return m_recipients; } }
        public int SourceCount { get { return m_sources.Count; } }

        GH_Component IGH_OwnedParam.OwnerComponent { get { return m_owner; } }
        void IGH_OwnedParam.SetOwner(GH_Component owner, GH_ParamKind kind)
        {
            m_owner = owner;
            m_kind = kind;
        }

        public override GH_Document OnPingDocument()
        {
            return m_owner != null ? m_owner.OnPingDocument() : base.OnPingDocument();
        }

        public override void CreateAttributes() { m_attributes = new GH_ObjectAttributes(this); }

        public void AddSource(IGH_Param source)
        {
            if (source == null || m_sources.Contains(source))
                return;
            m_sources.Add(source);
            source.Recipients.Add(this);
        }

        /// <summary>Converts data (goo or plain) to this parameter's goo type.</summary>
        protected bool ConvertData(object data, out T target)
        {
            target = null;
            if (data == null)
                return true;
            T cast = null;
            if (GH_Convert.ToType(data, ref cast))
            {
                target = cast;
                return true;
            }
            string from = data is IGH_Goo ? ((IGH_Goo)data).TypeName : data.GetType().Name;
            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, string.Format("{0} cannot be read as {1}", from, TypeName));
            return false;
        }

        public void AddVolatileData(GH_Path path, int index, object data)
        {
            T item;
            if (ConvertData(data, out item))
                m_data.Insert(item, path, index);
        }
        public void AddVolatileDataList(GH_Path path, IEnumerable list)
        {
            List<T> branch = m_data.EnsurePath(path);
            foreach (object data in list)
            {
                T item;
                if (ConvertData(data, out item))
                    branch.Add(item);
            }
        }

        /// <summary>
        /// Fills the volatile data: from the sources when there are any (solving their components
        /// first when needed), otherwise through CollectVolatileData_Custom; then applies the mapping.
        /// </summary>
        public virtual void CollectData()
        {
            if (m_sources.Count > 0)
            {
                m_data.Clear();
                foreach (IGH_Param source in m_sources)
                {
                    IGH_OwnedParam owned = source as IGH_OwnedParam;
                    GH_Component upstream = owned == null ? null : owned.OwnerComponent;
                    if (upstream != null && source.Kind == GH_ParamKind.output && !upstream.SolutionComputed)
                        upstream.ComputeData();
                    else if (upstream == null)
                        source.CollectData();
                    IGH_Structure tree = source.VolatileData;
                    for (int i = 0; i < tree.PathCount; i++)
                    {
                        List<T> branch = m_data.EnsurePath(tree.Paths[i]);
                        foreach (object data in tree.get_Branch(i))
                        {
                            T item;
                            if (ConvertData(data, out item))
                                branch.Add(item);
                        }
                    }
                }
            }
            else
            {
                CollectVolatileData_Custom();
            }
            if (DataMapping == GH_DataMapping.Flatten)
                m_data.Flatten();
            else if (DataMapping == GH_DataMapping.Graft)
                m_data.Graft(false);
        }

        /// <summary>Data of a parameter without sources; by default what was handed in stays.</summary>
        protected virtual void CollectVolatileData_Custom() { }

        public override void ClearData()
        {
            base.ClearData();
            m_data.Clear();
        }

        public override void ExpireSolution(bool recompute)
        {
            if (m_owner != null)
            {
                m_owner.ExpireSolution(recompute);
                return;
            }
            ClearData();
            GH_Component.ExpireRecipients(this);
            if (!recompute)
                return;
            GH_Document doc = OnPingDocument();
            CollectData();
            if (doc != null)
                doc.NewSolution(false);
        }
    }

    /// <summary>Lets a parameter manager give a new persistent parameter its default value.</summary>
    internal interface IGH_PersistentDataSetter
    {
        void SetDefault(object value);
    }

    /// <summary>A parameter that can also hold data of its own (used when nothing is connected).</summary>
    public abstract class GH_PersistentParam<T> : GH_Param<T>, IGH_PersistentDataSetter where T : class, IGH_Goo
    {
        private readonly GH_Structure<T> m_persistent = new GH_Structure<T>();

        protected GH_PersistentParam(IGH_InstanceDescription tag) : base(tag) { }
        protected GH_PersistentParam(IGH_InstanceDescription tag, GH_ParamAccess access) : base(tag, access) { }
        /// <summary>The flag is taken as callers pass it; the stand-in gives it no meaning.</summary>
        protected GH_PersistentParam(IGH_InstanceDescription tag, bool flag) : base(tag) { }
        protected GH_PersistentParam(string name, string nickname, string description, string category, string subcategory)
            : base(name, nickname, description, category, subcategory, GH_ParamAccess.item) { }

        public GH_Structure<T> PersistentData { get { return m_persistent; } }
        public int PersistentDataCount { get { return m_persistent.DataCount; } }

        public override GH_ParamData DataType
        {
            get { return SourceCount > 0 ? GH_ParamData.remote : (m_persistent.DataCount > 0 ? GH_ParamData.local : GH_ParamData.@void); }
        }

        /// <summary>Replaces the persistent data with the values given (goo or plain; lists are spread out).</summary>
        public void SetPersistentData(params object[] values)
        {
            m_persistent.Clear();
            if (values == null)
                return;
            foreach (object value in values)
            {
                IEnumerable list = value as IEnumerable;
                if (list != null && !(value is string) && !(value is IGH_Goo))
                {
                    foreach (object v in list)
                        AppendPersistent(v);
                }
                else
                {
                    AppendPersistent(value);
                }
            }
        }
        void IGH_PersistentDataSetter.SetDefault(object value) { SetPersistentData(value); }
        private void AppendPersistent(object value)
        {
            T item;
            if (value != null && ConvertData(value, out item))
                m_persistent.Append(item, new GH_Path(0));
        }

        protected abstract GH_GetterResult Prompt_Singular(ref T value);
        protected abstract GH_GetterResult Prompt_Plural(ref List<T> values);
        protected virtual ToolStripMenuItem Menu_CustomSingleValueItem() { return null; }

        /// <summary>Without sources the persistent data is used; if there is none, handed-in data stays.</summary>
        protected override void CollectVolatileData_Custom()
        {
            if (m_persistent.DataCount == 0)
                return;
            m_data.Clear();
            m_data.MergeStructure(m_persistent);
        }

        public override bool Write(GH_IWriter writer)
        {
            base.Write(writer);
            if (m_persistent.PathCount == 0)
                return true;
            GH_IWriter data = writer.CreateChunk("PersistentData");
            data.SetInt32("Count", m_persistent.PathCount);
            for (int b = 0; b < m_persistent.PathCount; b++)
            {
                GH_IWriter branch = data.CreateChunk("Branch", b);
                branch.SetString("Path", string.Join(";", m_persistent.Paths[b].Indices));
                List<T> items = m_persistent.get_Branch(b);
                branch.SetInt32("Count", items.Count);
                for (int i = 0; i < items.Count; i++)
                {
                    if (items[i] == null)
                        continue;
                    GH_IWriter item = branch.CreateChunk("Item", i);
                    item.SetString("TypeName", items[i].GetType().AssemblyQualifiedName);
                    items[i].Write(item);
                }
            }
            return true;
        }

        public override bool Read(GH_IReader reader)
        {
            base.Read(reader);
            GH_IReader data = reader.FindChunk("PersistentData");
            if (data == null)
                return true;
            m_persistent.Clear();
            int count = data.GetInt32("Count");
            for (int b = 0; b < count; b++)
            {
                GH_IReader branch = data.FindChunk("Branch", b);
                if (branch == null)
                    continue;
                int[] indices = branch.GetString("Path").Split(';').Select(int.Parse).ToArray();
                List<T> items = m_persistent.EnsurePath(new GH_Path(indices));
                int n = branch.GetInt32("Count");
                for (int i = 0; i < n; i++)
                {
                    GH_IReader item = branch.FindChunk("Item", i);
                    Type type = item == null ? null : Type.GetType(item.GetString("TypeName"));
                    T goo = type == null ? null : Activator.CreateInstance(type, true) as T;
                    if (goo != null && !goo.Read(item))
                        goo = null;
                    items.Add(goo);
                }
            }
            return true;
        }
    }

    /// <summary>A persistent parameter of geometry; it takes part in the preview.</summary>
    public abstract class GH_PersistentGeometryParam<T> : GH_PersistentParam<T>, IGH_PreviewObject where T : class, IGH_GeometricGoo
    {
        protected GH_PersistentGeometryParam(IGH_InstanceDescription tag) : base(tag) { }
        public bool Hidden { get; set; }
        public bool IsPreviewCapable { get { return true; } }
        public BoundingBox ClippingBox
        {
            get
            {
                BoundingBox box = BoundingBox.Empty;
                foreach (T item in m_data.AllData(true))
                    box.Union(item.Boundingbox);
                return box;
            }
        }
    }
}

namespace Grasshopper.Kernel.Parameters
{
    public class Param_Integer : GH_PersistentParam<GH_Integer>
    {
        private readonly List<KeyValuePair<string, int>> m_namedValues = new List<KeyValuePair<string, int>>();
        public Param_Integer() : base(new GH_InstanceDescription("Integer", "Int", "Integers", "Params", "Primitive")) { }
        public override Guid ComponentGuid { get { return new Guid("{2ae0050a-4ecd-42bf-81f6-d1e296ccfa30}"); } }
        public override string TypeName { get { return "Integer"; } }
        /// <summary>Names offered for values of this parameter (the menu shows them; data is unchanged).</summary>
        public void AddNamedValue(string name, int value) { m_namedValues.Add(new KeyValuePair<string, int>(name, value)); }
        public IList<KeyValuePair<string, int>> NamedValues { get { return m_namedValues.AsReadOnly(); } }
        /// <summary>
        /// In this stub, Prompt_Singular and Prompt_Plural here and in every parameter class below
        /// return cancel at once without asking for anything, so persistent data is never set
        /// through a prompt. Grasshopper's own parameters prompt the user for a value (a number, a
        /// text, a point or geometry picked in Rhino) and return the result.
        /// </summary>
        protected override GH_GetterResult Prompt_Singular(ref GH_Integer value) { return GH_GetterResult.cancel; }
        protected override GH_GetterResult Prompt_Plural(ref List<GH_Integer> values) { return GH_GetterResult.cancel; }
    }

    public class Param_Number : GH_PersistentParam<GH_Number>
    {
        public Param_Number() : base(new GH_InstanceDescription("Number", "Num", "Numbers", "Params", "Primitive")) { }
        public override Guid ComponentGuid { get { return new Guid("{803ca680-ffcb-45bf-af94-1af8159a7ade}"); } }
        public override string TypeName { get { return "Number"; } }
        protected override GH_GetterResult Prompt_Singular(ref GH_Number value) { return GH_GetterResult.cancel; }
        protected override GH_GetterResult Prompt_Plural(ref List<GH_Number> values) { return GH_GetterResult.cancel; }
    }

    public class Param_Boolean : GH_PersistentParam<GH_Boolean>
    {
        public Param_Boolean() : base(new GH_InstanceDescription("Boolean", "Bool", "Booleans", "Params", "Primitive")) { }
        public override Guid ComponentGuid { get { return new Guid("{67222a34-7cba-45e5-8557-907e4764f4b1}"); } }
        public override string TypeName { get { return "Boolean"; } }
        protected override GH_GetterResult Prompt_Singular(ref GH_Boolean value) { return GH_GetterResult.cancel; }
        protected override GH_GetterResult Prompt_Plural(ref List<GH_Boolean> values) { return GH_GetterResult.cancel; }
    }

    public class Param_String : GH_PersistentParam<GH_String>
    {
        public Param_String() : base(new GH_InstanceDescription("Text", "Txt", "Texts", "Params", "Primitive")) { }
        public override Guid ComponentGuid { get { return new Guid("{6435e874-3824-4295-858b-addf85bfb97d}"); } }
        public override string TypeName { get { return "Text"; } }
        protected override GH_GetterResult Prompt_Singular(ref GH_String value) { return GH_GetterResult.cancel; }
        protected override GH_GetterResult Prompt_Plural(ref List<GH_String> values) { return GH_GetterResult.cancel; }
    }

    public class Param_Colour : GH_PersistentParam<GH_Colour>
    {
        public Param_Colour() : base(new GH_InstanceDescription("Colour", "Col", "Colours", "Params", "Primitive")) { }
        public override Guid ComponentGuid { get { return new Guid("{1dd32f16-9fec-41f4-86af-4eef50a7fee2}"); } }
        public override string TypeName { get { return "Colour"; } }
        protected override GH_GetterResult Prompt_Singular(ref GH_Colour value) { return GH_GetterResult.cancel; }
        protected override GH_GetterResult Prompt_Plural(ref List<GH_Colour> values) { return GH_GetterResult.cancel; }
    }

    public class Param_Transform : GH_PersistentParam<GH_Transform>
    {
        public Param_Transform() : base(new GH_InstanceDescription("Transform", "X", "Transforms", "Params", "Primitive")) { }
        public override Guid ComponentGuid { get { return new Guid("{f41ee8eb-a346-4fb2-b3e2-ce2c7a4ec5a8}"); } }
        public override string TypeName { get { return "Transform"; } }
        protected override GH_GetterResult Prompt_Singular(ref GH_Transform value) { return GH_GetterResult.cancel; }
        protected override GH_GetterResult Prompt_Plural(ref List<GH_Transform> values) { return GH_GetterResult.cancel; }
    }

    public class Param_GenericObject : GH_PersistentParam<IGH_Goo>
    {
        public Param_GenericObject() : base(new GH_InstanceDescription("Generic Data", "Gen", "Any data", "Params", "Primitive")) { }
        public override Guid ComponentGuid { get { return new Guid("{0620a190-0b78-47ef-b818-d32ea195dcfc}"); } }
        public override string TypeName { get { return "Generic Data"; } }
        protected override GH_GetterResult Prompt_Singular(ref IGH_Goo value) { return GH_GetterResult.cancel; }
        protected override GH_GetterResult Prompt_Plural(ref List<IGH_Goo> values) { return GH_GetterResult.cancel; }
    }

    public class Param_Geometry : GH_PersistentGeometryParam<IGH_GeometricGoo>
    {
        public Param_Geometry() : base(new GH_InstanceDescription("Geometry", "Geo", "Any geometry", "Params", "Geometry")) { }
        public override Guid ComponentGuid { get { return new Guid("{a7eacac1-befd-44ff-b7e1-b4796034f98b}"); } }
        public override string TypeName { get { return "Geometry"; } }
        protected override GH_GetterResult Prompt_Singular(ref IGH_GeometricGoo value) { return GH_GetterResult.cancel; }
        protected override GH_GetterResult Prompt_Plural(ref List<IGH_GeometricGoo> values) { return GH_GetterResult.cancel; }
    }

    public class Param_Point : GH_PersistentGeometryParam<GH_Point>
    {
        public Param_Point() : base(new GH_InstanceDescription("Point", "Pt", "Points", "Params", "Geometry")) { }
        public override Guid ComponentGuid { get { return new Guid("{856fbdd0-1193-4f92-bd8c-674aeeb2fa99}"); } }
        public override string TypeName { get { return "Point"; } }
        protected override GH_GetterResult Prompt_Singular(ref GH_Point value) { return GH_GetterResult.cancel; }
        protected override GH_GetterResult Prompt_Plural(ref List<GH_Point> values) { return GH_GetterResult.cancel; }
    }

    public class Param_Vector : GH_PersistentGeometryParam<GH_Vector>
    {
        public Param_Vector() : base(new GH_InstanceDescription("Vector", "Vec", "Vectors", "Params", "Geometry")) { }
        public override Guid ComponentGuid { get { return new Guid("{45a4a5ec-62b6-4117-9984-62a49c56aeb1}"); } }
        public override string TypeName { get { return "Vector"; } }
        protected override GH_GetterResult Prompt_Singular(ref GH_Vector value) { return GH_GetterResult.cancel; }
        protected override GH_GetterResult Prompt_Plural(ref List<GH_Vector> values) { return GH_GetterResult.cancel; }
    }

    public class Param_Plane : GH_PersistentGeometryParam<GH_Plane>
    {
        public Param_Plane() : base(new GH_InstanceDescription("Plane", "Pln", "Planes", "Params", "Geometry")) { }
        public override Guid ComponentGuid { get { return new Guid("{de5e3ee9-427c-4d16-87ff-14de00312156}"); } }
        public override string TypeName { get { return "Plane"; } }
        protected override GH_GetterResult Prompt_Singular(ref GH_Plane value) { return GH_GetterResult.cancel; }
        protected override GH_GetterResult Prompt_Plural(ref List<GH_Plane> values) { return GH_GetterResult.cancel; }
    }

    public class Param_Curve : GH_PersistentGeometryParam<GH_Curve>
    {
        public Param_Curve() : base(new GH_InstanceDescription("Curve", "Crv", "Curves", "Params", "Geometry")) { }
        public override Guid ComponentGuid { get { return new Guid("{d546ece5-c99d-4c93-8713-dbcb00602cab}"); } }
        public override string TypeName { get { return "Curve"; } }
        protected override GH_GetterResult Prompt_Singular(ref GH_Curve value) { return GH_GetterResult.cancel; }
        protected override GH_GetterResult Prompt_Plural(ref List<GH_Curve> values) { return GH_GetterResult.cancel; }
    }

    public class Param_Mesh : GH_PersistentGeometryParam<GH_Mesh>
    {
        public Param_Mesh() : base(new GH_InstanceDescription("Mesh", "Mesh", "Meshes", "Params", "Geometry")) { }
        public override Guid ComponentGuid { get { return new Guid("{1fa6a47f-5ad9-4b3a-94a1-74d0a03bdfe0}"); } }
        public override string TypeName { get { return "Mesh"; } }
        protected override GH_GetterResult Prompt_Singular(ref GH_Mesh value) { return GH_GetterResult.cancel; }
        protected override GH_GetterResult Prompt_Plural(ref List<GH_Mesh> values) { return GH_GetterResult.cancel; }
    }

    public class Param_Brep : GH_PersistentGeometryParam<GH_Brep>
    {
        public Param_Brep() : base(new GH_InstanceDescription("Brep", "Brep", "Breps", "Params", "Geometry")) { }
        public override Guid ComponentGuid { get { return new Guid("{bbb94c52-e103-4ddc-a1aa-170ee926656f}"); } }
        public override string TypeName { get { return "Brep"; } }
        protected override GH_GetterResult Prompt_Singular(ref GH_Brep value) { return GH_GetterResult.cancel; }
        protected override GH_GetterResult Prompt_Plural(ref List<GH_Brep> values) { return GH_GetterResult.cancel; }
    }
}
