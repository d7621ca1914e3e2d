using System;
using System.Runtime.Serialization;

using Rhino;
using Rhino.Geometry;

using ZenviNia.Structure.Elements;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Base of the model's lines: a straight line or an arc through three nodes (the third node
    /// is the arc's third point or unused), with its rotation and line attributes.
    /// </summary>
    public abstract class StructLine : StructMergeableGeometry, IStructLine
    {
        public enum LINETYPE { LINE, ARC_RADIUS, ARC_THIRD_PT }

        internal LINETYPE LineType = LINETYPE.LINE;
        private int[] mNodes = new int[] { 0, 0, 0 };
        internal double RotationAngle;
        internal LineAttributes Attributes = new LineAttributes();

        protected StructLine() : base()
        {
        }
        protected StructLine(int id, string name) : base(id)
        {
            objectName = name ?? "";
        }
        protected StructLine(StructLine line) : base(line)
        {
            LineType = line.LineType;
            mNodes = (int[])line.mNodes.Clone();
            RotationAngle = line.RotationAngle;
            Attributes = line.Attributes;
        }
        protected StructLine(IStructLine line) : base(line)
        {
            StructLine other = line as StructLine;
            if (other != null)
            {
                LineType = other.LineType;
                mNodes = (int[])other.mNodes.Clone();
                RotationAngle = other.RotationAngle;
                Attributes = other.Attributes;
            }
            else if (line.NodeIndices != null)
                mNodes = (int[])line.NodeIndices.Clone();
        }

        /// <summary>The line's node ids: start, end and third point (0 when unused).</summary>
        public int[] NodeIndices { get { return mNodes; } set { mNodes = value ?? new int[] { 0, 0, 0 }; } }

        Curve IStructLine.CentLine { get { return GetCurve(); } }

        /// <summary>
        /// The line's curve in model units: a line from start to end, or the arc through the
        /// three nodes; null when a node is missing.
        /// </summary>
        internal Curve GetCurve()
        {
            if (analysisModel == null)
                return null;
            ZenviNia.Structure.GSA.GSANode a = analysisModel.Analysis.GsaNodes[mNodes[0]];
            ZenviNia.Structure.GSA.GSANode b = analysisModel.Analysis.GsaNodes[mNodes[1]];
            if (a == null || b == null)
                return null;
            if (LineType == LINETYPE.ARC_THIRD_PT && mNodes.Length > 2)
            {
                ZenviNia.Structure.GSA.GSANode c = analysisModel.Analysis.GsaNodes[mNodes[2]];
                if (c != null)
                {
                    Arc arc = new Arc(a.Position, c.Position, b.Position);
                    if (arc.IsValid)
                        return new ArcCurve(arc);
                }
            }
            return new LineCurve(a.Position, b.Position);
        }

        /// <summary>
        /// Adds the line's curve to the active document on the lines layer, carrying the line
        /// record, in place of any object it had. False when there is no document or no curve.
        /// </summary>
        internal bool drawLine()
        {
            RhinoDoc doc = RhinoDoc.ActiveDoc;
            if (doc == null)
                return false;
            if (!StructureModel.LayerManager.hasLayers)
                StructureModel.LayerManager.createLayers(doc, analysisModel, true, false);
            int layerIndex = StructureModel.LayerManager.layerLines == null ? doc.Layers.CurrentLayerIndex : StructureModel.LayerManager.layerLines.Index;
            Curve curve = GetCurve();
            if (curve == null)
                return false;
            curve.Transform(ZenviNia.SolviFen.SolviFen.mXformToCAD);
            Rhino.DocObjects.ObjectAttributes atts = new Rhino.DocObjects.ObjectAttributes();
            atts.LayerIndex = layerIndex;
            ApplyAttributes(atts);
            doc.Objects.Delete(Guid, true);
            Guid id = doc.Objects.AddCurve(curve, atts);
            if (id == Guid.Empty)
                return false;
            Guid = id;
            return true;
        }
    }
}
