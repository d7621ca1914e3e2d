using System;

using Rhino;
using Rhino.DocObjects;

namespace ZenviNia.Structure
{
    /// <summary>
    /// The document layers the model is drawn on: a root layer named after the model and one
    /// sublayer per kind of object. The layers are found or made once per document and kept.
    /// </summary>
    internal class LayerCache
    {
        internal bool hasLayers;
        internal Layer layerRoot;
        internal Layer layerNodes;
        internal Layer layer1D;
        internal Layer layerAnalysis2D;
        internal Layer layerExtrusion;
        internal Layer layerLines;
        internal Layer layerPolylines;
        internal Layer GridLayer;

        /// <summary>
        /// Finds or makes the model's layers in the document. With refresh false, layers already
        /// found are kept.
        /// </summary>
        internal void createLayers(RhinoDoc doc, StructureModel model, bool refresh, bool clear)
        {
            if (doc == null)
                return;
            if (hasLayers && !refresh)
                return;
            layerRoot = findRootLayer(doc, StructureAnalysisModel.LayerName, true);
            layerNodes = FindOrAdd(doc, "Nodes", layerRoot);
            layer1D = FindOrAdd(doc, "Elements 1D", layerRoot);
            layerAnalysis2D = FindOrAdd(doc, "Elements 2D", layerRoot);
            layerExtrusion = FindOrAdd(doc, "Extrusions", layerRoot);
            layerLines = FindOrAdd(doc, "Lines", layerRoot);
            layerPolylines = FindOrAdd(doc, "Polylines", layerRoot);
            GridLayer = FindOrAdd(doc, "Grid", layerRoot);
            if (clear)
            {
                foreach (Layer layer in new Layer[] { layerNodes, layer1D, layerAnalysis2D, layerExtrusion, layerLines, layerPolylines, GridLayer })
                {
                    foreach (RhinoObject obj in doc.Objects.FindByLayer(layer))
                        doc.Objects.Delete(obj.Id, true);
                }
            }
            hasLayers = true;
        }

        /// <summary>
        /// The top-level layer with the given name, made when create is true and there is none.
        /// </summary>
        internal Layer findRootLayer(RhinoDoc doc, string name, bool create)
        {
            if (doc == null)
                return null;
            foreach (Layer layer in doc.Layers)
            {
                if (layer != null && layer.ParentLayerId == Guid.Empty && string.Compare(layer.Name, name, true) == 0)
                    return layer;
            }
            if (!create)
                return null;
            Layer root = new Layer();
            root.Name = name;
            int index = doc.Layers.Add(root);
            return index < 0 ? null : doc.Layers[index];
        }

        private static Layer FindOrAdd(RhinoDoc doc, string name, Layer parent)
        {
            Guid parentId = parent == null ? Guid.Empty : parent.Id;
            foreach (Layer layer in doc.Layers)
            {
                if (layer != null && layer.ParentLayerId == parentId && string.Compare(layer.Name, name, true) == 0)
                    return layer;
            }
            Layer sub = new Layer();
            sub.Name = name;
            sub.ParentLayerId = parentId;
            int index = doc.Layers.Add(sub);
            return index < 0 ? null : doc.Layers[index];
        }
    }
}
