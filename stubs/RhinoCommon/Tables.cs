// Stand-in for the Rhino host: the tables of a document, kept in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;

namespace Rhino.DocObjects.Tables
{
    /// <summary>
    /// The objects of a document. Adding copies the geometry and attributes, as the host does.
    /// </summary>
    public sealed class ObjectTable
    {
        private readonly RhinoDoc m_doc;
        private readonly List<RhinoObject> m_objects = new List<RhinoObject>();
        private readonly Dictionary<Guid, RhinoObject> m_byId = new Dictionary<Guid, RhinoObject>();

        internal ObjectTable(RhinoDoc doc)
        {
            m_doc = doc;
        }

        public Guid Add(GeometryBase geometry, ObjectAttributes attributes)
        {
            if (geometry == null)
                return Guid.Empty;
            ObjectAttributes atts = attributes == null ? m_doc.CreateDefaultAttributes() : attributes.Duplicate();
            Guid id = atts.ObjectId;
            if (id == Guid.Empty || Find(id) != null)
                id = Guid.NewGuid();
            RhinoObject obj = RhinoObject.Create(m_doc, id, geometry.Duplicate(), atts);
            m_objects.Add(obj);
            m_byId[id] = obj;
            return id;
        }

        public Guid AddPoint(Point3d point, ObjectAttributes attributes) { return Add(new Rhino.Geometry.Point(point), attributes); }
        public Guid AddCurve(Curve curve, ObjectAttributes attributes) { return Add(curve, attributes); }
        public Guid AddPolyline(IEnumerable<Point3d> points) { return Add(new PolylineCurve(points), null); }
        public Guid AddBrep(Brep brep) { return Add(brep, null); }
        public Guid AddBrep(Brep brep, ObjectAttributes attributes) { return Add(brep, attributes); }
        public Guid AddMesh(Mesh mesh) { return Add(mesh, null); }
        public Guid AddMesh(Mesh mesh, ObjectAttributes attributes) { return Add(mesh, attributes); }
        public Guid AddExtrusion(Extrusion extrusion) { return Add(extrusion, null); }
        public Guid AddExtrusion(Extrusion extrusion, ObjectAttributes attributes) { return Add(extrusion, attributes); }
        public Guid AddTextDot(TextDot dot, ObjectAttributes attributes) { return Add(dot, attributes); }

        /// <summary>
        /// Places the block definition at this index with the transform.
        /// </summary>
        public Guid AddInstanceObject(int instanceDefinitionIndex, Transform instanceXform)
        {
            InstanceDefinition idef = m_doc.InstanceDefinitions[instanceDefinitionIndex];
            if (idef == null || idef.IsDeleted)
                return Guid.Empty;
            return Add(new InstanceReferenceGeometry(idef.Id, instanceXform), null);
        }

        public RhinoObject Find(Guid objectId)
        {
            RhinoObject obj;
            return m_byId.TryGetValue(objectId, out obj) ? obj : null;
        }

        public bool Delete(Guid objectId, bool quiet)
        {
            RhinoObject obj = Find(objectId);
            if (obj == null)
                return false;
            obj.IsDeleted = true;
            obj.IsSelected = false;
            m_objects.Remove(obj);
            m_byId.Remove(objectId);
            return true;
        }

        private bool SetVisible(Guid objectId, bool visible)
        {
            RhinoObject obj = Find(objectId);
            if (obj == null)
                return false;
            obj.Attributes.Visible = visible;
            if (!visible)
                obj.IsSelected = false;
            return true;
        }

        public bool Hide(Guid objectId, bool ignoreLayerMode) { return SetVisible(objectId, false); }
        public bool Hide(ObjRef objref, bool ignoreLayerMode) { return objref != null && SetVisible(objref.ObjectId, false); }
        public bool Hide(RhinoObject obj, bool ignoreLayerMode) { return obj != null && SetVisible(obj.Id, false); }
        public bool Show(Guid objectId, bool ignoreLayerMode) { return SetVisible(objectId, true); }
        public bool Show(RhinoObject obj, bool ignoreLayerMode) { return obj != null && SetVisible(obj.Id, true); }

        public bool Select(Guid objectId)
        {
            RhinoObject obj = Find(objectId);
            return obj != null && obj.Select(true) > 0;
        }

        public int UnselectAll()
        {
            int n = 0;
            foreach (RhinoObject obj in m_objects.Where(o => o.IsSelected))
            {
                obj.IsSelected = false;
                n++;
            }
            return n;
        }

        /// <summary>
        /// Replaces an object's attributes with a copy of these.
        /// </summary>
        public bool ModifyAttributes(Guid objectId, ObjectAttributes newAttributes, bool quiet)
        {
            RhinoObject obj = Find(objectId);
            if (obj == null || newAttributes == null)
                return false;
            obj.Attributes = newAttributes.Duplicate();
            return true;
        }

        public bool ModifyAttributes(ObjRef objref, ObjectAttributes newAttributes, bool quiet) { return objref != null && ModifyAttributes(objref.ObjectId, newAttributes, quiet); }

        public RhinoObject[] GetObjectList(ObjectEnumeratorSettings settings)
        {
            return m_objects.Where(o => settings == null || settings.Accepts(o)).ToArray();
        }

        public RhinoObject[] FindByFilter(ObjectEnumeratorSettings filter)
        {
            return GetObjectList(filter);
        }

        public RhinoObject[] FindByLayer(Layer layer)
        {
            if (layer == null)
                return new RhinoObject[0];
            return m_objects.Where(o => o.Attributes.LayerIndex == layer.Index).ToArray();
        }

        /// <summary>
        /// The box around every visible object.
        /// </summary>
        public BoundingBox BoundingBox
        {
            get
            {
                BoundingBox box = BoundingBox.Empty;
                foreach (RhinoObject obj in m_objects.Where(o => !o.IsHidden && o.Geometry != null))
                    box.Union(obj.Geometry.GetBoundingBox(true));
                return box;
            }
        }
    }

    /// <summary>
    /// The layers of a document; a new document holds one layer, current.
    /// </summary>
    public sealed class LayerTable : IEnumerable<Layer>
    {
        private readonly RhinoDoc m_doc;
        private readonly List<Layer> m_layers = new List<Layer>();
        private int m_current;

        internal LayerTable(RhinoDoc doc)
        {
            m_doc = doc;
            Add(new Layer { Name = "Default" });
        }

        public Layer this[int index]
        {
            get { return index >= 0 && index < m_layers.Count ? m_layers[index] : null; }
        }

        public int CurrentLayerIndex { get { return m_current; } }

        public bool SetCurrentLayerIndex(int layerIndex, bool quiet)
        {
            if (layerIndex < 0 || layerIndex >= m_layers.Count)
                return false;
            m_current = layerIndex;
            return true;
        }

        /// <summary>
        /// Adds a layer and returns its index.
        /// </summary>
        public int Add(Layer layer)
        {
            if (layer == null)
                return -1;
            layer.Index = m_layers.Count;
            if (layer.Id == Guid.Empty)
                layer.Id = Guid.NewGuid();
            m_layers.Add(layer);
            return layer.Index;
        }

        /// <summary>
        /// Puts the layer's settings at this index.
        /// </summary>
        public bool Modify(Layer newSettings, int layerIndex, bool quiet)
        {
            if (newSettings == null || layerIndex < 0 || layerIndex >= m_layers.Count)
                return false;
            Guid id = m_layers[layerIndex].Id;
            newSettings.Index = layerIndex;
            newSettings.Id = id;
            m_layers[layerIndex] = newSettings;
            return true;
        }

        public IEnumerator<Layer> GetEnumerator() { return m_layers.ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>
    /// The views of a document; there are none to draw.
    /// </summary>
    public sealed class ViewTable
    {
        internal ViewTable(RhinoDoc doc)
        {
        }

        /// <summary>
        /// Does nothing in this stub, unlike Rhino, which redraws the document's views.
        /// </summary>
        public void Redraw()
        {
        }
    }

    public sealed class NamedConstructionPlaneTable
    {
        private readonly List<ConstructionPlane> m_planes = new List<ConstructionPlane>();

        internal NamedConstructionPlaneTable(RhinoDoc doc)
        {
        }

        public ConstructionPlane this[int index]
        {
            get { return index >= 0 && index < m_planes.Count ? m_planes[index] : null; }
        }

        /// <summary>
        /// Adds a named plane, or replaces the plane of that name; returns its index.
        /// </summary>
        public int Add(string name, Plane plane)
        {
            int index = Find(name);
            if (index >= 0)
            {
                m_planes[index].Plane = plane;
                return index;
            }
            m_planes.Add(new ConstructionPlane { Name = name, Plane = plane });
            return m_planes.Count - 1;
        }

        /// <summary>
        /// The index of the plane with this name (case ignored), or -1.
        /// </summary>
        public int Find(string name)
        {
            return m_planes.FindIndex(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
        }
    }

    public sealed class InstanceDefinitionTable
    {
        private readonly List<InstanceDefinition> m_definitions = new List<InstanceDefinition>();

        internal InstanceDefinitionTable(RhinoDoc doc)
        {
        }

        public InstanceDefinition this[int index]
        {
            get { return index >= 0 && index < m_definitions.Count ? m_definitions[index] : null; }
        }

        /// <summary>
        /// Adds a block definition holding copies of the geometry; returns its index, or -1 when the
        /// name is taken or there is no geometry.
        /// </summary>
        public int Add(string name, string description, Point3d basePoint, IEnumerable<GeometryBase> geometry, IEnumerable<ObjectAttributes> attributes)
        {
            GeometryBase[] geom = geometry == null ? new GeometryBase[0] : geometry.Where(g => g != null).Select(g => g.Duplicate()).ToArray();
            if (geom.Length == 0 || Find(name, true) != null)
                return -1;
            ObjectAttributes[] atts = attributes == null ? new ObjectAttributes[0] : attributes.Select(a => a == null ? null : a.Duplicate()).ToArray();
            m_definitions.Add(new InstanceDefinition(m_definitions.Count, name, description, basePoint, geom, atts));
            return m_definitions.Count - 1;
        }

        public InstanceDefinition Find(string instanceDefinitionName)
        {
            return Find(instanceDefinitionName, true);
        }

        public InstanceDefinition Find(string instanceDefinitionName, bool ignoreDeletedInstanceDefinitions)
        {
            return m_definitions.FirstOrDefault(d => string.Equals(d.Name, instanceDefinitionName, StringComparison.OrdinalIgnoreCase)
                && !(ignoreDeletedInstanceDefinitions && d.IsDeleted));
        }

        /// <summary>
        /// The deleteReferences and quiet arguments are ignored in this stub. The definition is
        /// only flagged deleted, and objects placing it stay in the object table. In Rhino,
        /// deleteReferences decides whether the references placing the definition are deleted with
        /// it.
        /// </summary>
        public bool Delete(int idefIndex, bool deleteReferences, bool quiet)
        {
            InstanceDefinition idef = this[idefIndex];
            if (idef == null || idef.IsDeleted)
                return false;
            idef.IsDeleted = true;
            return true;
        }
    }
}
