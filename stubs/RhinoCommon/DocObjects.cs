// Stand-in for the Rhino host: objects in a document and references to them.
using System;
using Rhino.Geometry;

namespace Rhino.DocObjects
{
    /// <summary>
    /// An object in a document: its geometry and attributes. Hidden means its attributes are not
    /// visible.
    /// </summary>
    public class RhinoObject
    {
        private ObjectAttributes m_attributes;

        internal RhinoObject(RhinoDoc doc, Guid id, GeometryBase geometry, ObjectAttributes attributes)
        {
            Document = doc;
            Id = id;
            Geometry = geometry;
            Attributes = attributes;
        }

        internal static RhinoObject Create(RhinoDoc doc, Guid id, GeometryBase geometry, ObjectAttributes attributes)
        {
            if (geometry is Rhino.Geometry.Point)
                return new PointObject(doc, id, geometry, attributes);
            if (geometry is Curve)
                return new CurveObject(doc, id, geometry, attributes);
            // Only points and curves get a subclass here, and all other geometry gets a plain
            // RhinoObject; Rhino gives breps and meshes their own types, such as BrepObject and
            // MeshObject.
            return new RhinoObject(doc, id, geometry, attributes);
        }

        internal RhinoDoc Document { get; private set; }
        public Guid Id { get; private set; }
        public GeometryBase Geometry { get; private set; }

        public ObjectAttributes Attributes
        {
            get { return m_attributes; }
            internal set
            {
                m_attributes = value ?? new ObjectAttributes();
                m_attributes.ObjectId = Id;
            }
        }

        internal ObjectType ObjectType { get { return Geometry == null ? ObjectType.None : Geometry.ObjectType; } }
        public bool IsHidden { get { return !m_attributes.Visible; } }
        internal bool IsDeleted { get; set; }
        internal bool IsSelected { get; set; }

        /// <summary>
        /// Selects or unselects the object; 1 when it ends selected, 0 otherwise.
        /// </summary>
        public int Select(bool on)
        {
            if (IsDeleted || (on && IsHidden))
                return 0;
            IsSelected = on;
            return on ? 1 : 0;
        }
    }

    public class PointObject : RhinoObject
    {
        internal PointObject(RhinoDoc doc, Guid id, GeometryBase geometry, ObjectAttributes attributes)
            : base(doc, id, geometry, attributes)
        {
        }

        public Rhino.Geometry.Point PointGeometry { get { return Geometry as Rhino.Geometry.Point; } }
    }

    public class CurveObject : RhinoObject
    {
        internal CurveObject(RhinoDoc doc, Guid id, GeometryBase geometry, ObjectAttributes attributes)
            : base(doc, id, geometry, attributes)
        {
        }

        public Curve CurveGeometry { get { return Geometry as Curve; } }
    }

    /// <summary>
    /// A reference to a document object, as a pick returns it.
    /// </summary>
    public sealed class ObjRef
    {
        private readonly RhinoDoc m_doc;

        internal ObjRef(RhinoObject rhinoObject)
        {
            m_doc = rhinoObject.Document;
            ObjectId = rhinoObject.Id;
        }

        public Guid ObjectId { get; private set; }

        public RhinoObject Object()
        {
            return m_doc == null ? null : m_doc.Objects.Find(ObjectId);
        }

        public Curve Curve()
        {
            RhinoObject obj = Object();
            return obj == null ? null : obj.Geometry as Curve;
        }
    }

    /// <summary>
    /// Which objects an object-table query returns. By default every object, hidden ones too.
    /// </summary>
    public sealed class ObjectEnumeratorSettings
    {
        public ObjectEnumeratorSettings()
        {
            HiddenObjects = true;
            IncludeLights = true;
            IncludeGrips = true;
            ObjectTypeFilter = ObjectType.AnyObject;
        }

        public bool HiddenObjects { get; set; }
        public bool VisibleFilter { get; set; }
        public bool IncludeLights { get; set; }
        public bool IncludeGrips { get; set; }
        public bool IncludePhantoms { get; set; }
        public ObjectType ObjectTypeFilter { get; set; }

        /// <summary>
        /// Accepts reads none of IncludeLights, IncludeGrips or IncludePhantoms. In Rhino, these
        /// settings decide whether lights, grips and phantom objects are enumerated.
        /// </summary>
        internal bool Accepts(RhinoObject obj)
        {
            if (obj.IsDeleted)
                return false;
            if (obj.IsHidden && (!HiddenObjects || VisibleFilter))
                return false;
            if (ObjectTypeFilter != ObjectType.AnyObject && ObjectTypeFilter != ObjectType.None && (obj.ObjectType & ObjectTypeFilter) == 0)
                return false;
            return true;
        }
    }

    /// <summary>
    /// A block definition: named geometry placed by instances.
    /// </summary>
    public sealed class InstanceDefinition
    {
        internal InstanceDefinition(int index, string name, string description, Point3d basePoint, GeometryBase[] geometry, ObjectAttributes[] attributes)
        {
            Index = index;
            Id = Guid.NewGuid();
            Name = name;
            Description = description;
            BasePoint = basePoint;
            Geometry = geometry;
            Attributes = attributes;
        }

        public int Index { get; private set; }
        internal Guid Id { get; private set; }
        internal string Name { get; private set; }
        internal string Description { get; private set; }
        internal bool IsDeleted { get; set; }
        internal Point3d BasePoint { get; private set; }
        internal GeometryBase[] Geometry { get; private set; }
        internal ObjectAttributes[] Attributes { get; private set; }
    }
}
