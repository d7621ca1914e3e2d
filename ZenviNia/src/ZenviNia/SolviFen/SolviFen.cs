using System;
using System.Drawing;

using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;

namespace ZenviNia.SolviFen
{
    /// <summary>
    /// Links between the model and the Rhino document: the scale between document units (CAD)
    /// and the model's metres, and the document's layers and blocks.
    /// </summary>
    public static class SolviFen
    {
        /// <summary>
        /// Metres in one document unit, so CAD lengths times this give model lengths (0.001 in a
        /// millimetre document). With no document the model is taken to be drawn in metres.
        /// </summary>
        public static double mScaleFromCAD
        {
            get
            {
                RhinoDoc doc = RhinoDoc.ActiveDoc;
                if (doc == null)
                    return 1.0;
                return RhinoMath.UnitScale(doc.ModelUnitSystem, UnitSystem.Meters);
            }
        }

        /// <summary>
        /// Document units in one metre (1000 in a millimetre document).
        /// </summary>
        public static double mScaleToCAD
        {
            get { return 1.0 / mScaleFromCAD; }
        }

        /// <summary>
        /// Scales model geometry (metres) about the origin into document units.
        /// </summary>
        public static Transform mXformToCAD
        {
            get { return Transform.Scale(Point3d.Origin, mScaleToCAD); }
        }

        /// <summary>
        /// Scales document geometry about the origin into model metres.
        /// </summary>
        public static Transform mXformFromCAD
        {
            get { return Transform.Scale(Point3d.Origin, mScaleFromCAD); }
        }

        /// <summary>
        /// The factor from document units to model metres.
        /// </summary>
        public static double GetModelScale()
        {
            return mScaleFromCAD;
        }

        /// <summary>
        /// The layer at path under parent (a null parent starts at the top level). The path may
        /// name sublayers with "::". Missing layers are added when create is true, taking colour
        /// when it is not empty; otherwise null is returned.
        /// </summary>
        public static Layer findLayer(RhinoDoc doc, string path, Layer parent, bool create, Color colour = default(Color))
        {
            if (doc == null || string.IsNullOrEmpty(path))
                return parent;
            Layer current = parent;
            foreach (string name in path.Split(new string[] { "::" }, StringSplitOptions.RemoveEmptyEntries))
            {
                Guid parentId = current == null ? Guid.Empty : current.Id;
                Layer found = null;
                foreach (Layer layer in doc.Layers)
                {
                    if (layer != null && layer.ParentLayerId == parentId && string.Compare(layer.Name, name, true) == 0)
                    {
                        found = layer;
                        break;
                    }
                }
                if (found == null)
                {
                    if (!create)
                        return null;
                    Layer added = new Layer();
                    added.Name = name;
                    added.ParentLayerId = parentId;
                    if (!colour.IsEmpty)
                        added.Color = colour;
                    int index = doc.Layers.Add(added);
                    found = index < 0 ? null : doc.Layers[index];
                    if (found == null)
                        return null;
                }
                current = found;
            }
            return current;
        }

        /// <summary>
        /// The layer at path from the top level, added in colour when missing and create is true.
        /// </summary>
        public static Layer findLayer(RhinoDoc doc, string path, Color colour, bool create)
        {
            return findLayer(doc, path, null, create, colour);
        }

        /// <summary>
        /// Colours the sublayers of parent along the contour scale, the first at start and the
        /// last at end.
        /// </summary>
        public static void contourSubLayers(Layer parent, bool quiet, double start, double end)
        {
            RhinoDoc doc = RhinoDoc.ActiveDoc;
            if (doc == null || parent == null)
                return;
            Layer[] children = parent.GetChildren();
            for (int i = 0; i < children.Length; i++)
            {
                double t = children.Length == 1 ? start : start + (end - start) * i / (children.Length - 1);
                Layer child = children[i];
                child.Color = ggBasic.contourColour(t);
                doc.Layers.Modify(child, child.Index, quiet);
            }
        }

        /// <summary>
        /// Makes a block definition called name from the object's geometry, on the given layer.
        /// An existing definition of that name is kept.
        /// </summary>
        public static void makeBlockDefinition(RhinoDoc doc, RhinoObject obj, string name, int layerIndex)
        {
            if (doc == null || obj == null || obj.Geometry == null)
                return;
            if (doc.InstanceDefinitions.Find(name) != null)
                return;
            ObjectAttributes attributes = obj.Attributes.Duplicate();
            attributes.LayerIndex = layerIndex;
            doc.InstanceDefinitions.Add(name, "", Point3d.Origin, new GeometryBase[] { obj.Geometry }, new ObjectAttributes[] { attributes });
        }

        /// <summary>
        /// Sweeps the profile shape along rail. The profile is moved along the rail without
        /// turning, which is exact for straight rails.
        /// </summary>
        public static Brep sweepProfile(Curve rail, Curve shape, bool closed, Vector3d startTangent, double tolerance, double angleTolerance)
        {
            if (rail == null || shape == null)
                return null;
            SumSurface surface = SumSurface.Create(shape, rail);
            if (surface == null)
                return null;
            return Brep.CreateFromSurface(surface);
        }
    }
}
