using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;

using Rhino;
using Rhino.Geometry;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Base of the model's areas: loops of line ids that bound a face, drawn in the document as a
    /// planar surface.
    /// </summary>
    public abstract class StructArea : StructMergeableGeometry, IStructArea
    {
        /// <summary>
        /// One boundary: the ids of the lines that make it, in order.
        /// </summary>
        public class Loop
        {
            public List<int> mNodes;
            public Loop(List<int> lines)
            {
                mNodes = lines;
            }
        }

        /// <summary>
        /// Attributes of areas as the components give them: the span angle and the load coefficient.
        /// </summary>
        public class StructAreaAtts : StructObj.StructAtts
        {
            public double mfThickness;
            public double mfOffset;
            public StructAreaAtts() : base()
            {
            }
            public StructAreaAtts(StructAreaAtts atts) : base(atts)
            {
                mfThickness = atts.mfThickness;
                mfOffset = atts.mfOffset;
            }
            public StructAreaAtts(int lowID, string name, int group, Color col, bool dummy, double spanAngle, double coefficient) : base(lowID, name, group, col, dummy)
            {
                mfThickness = spanAngle;
                mfOffset = coefficient;
            }
        }

        internal List<Loop> mLoops = new List<Loop>();
        /// <summary>Level (storey) of the area.</summary>
        internal int mGroup;
        /// <summary>Ids of the line objects drawn for the area's edges, or null.</summary>
        internal List<int> mEdgeCurveIndices;

        protected StructArea() : base()
        {
        }
        protected StructArea(int id) : base(id)
        {
        }
        protected StructArea(IStructArea area) : base(area)
        {
            StructArea other = area as StructArea;
            if (other != null)
            {
                foreach (Loop loop in other.mLoops)
                    mLoops.Add(new Loop(loop.mNodes == null ? null : new List<int>(loop.mNodes)));
                mGroup = other.mGroup;
                groupId = other.groupId;
                objectColor = other.objectColor;
            }
        }

        /// <summary>
        /// Whether an edge line of the area is among the given visible line ids.
        /// </summary>
        internal bool isVisible(List<int> visibleLines)
        {
            foreach (Loop loop in mLoops)
            {
                if (loop.mNodes == null)
                    continue;
                foreach (int id in loop.mNodes)
                {
                    if (visibleLines.Contains(id))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The closed boundary curves of the area's loops, in model units.
        /// </summary>
        internal List<Curve> GetBoundaries()
        {
            List<Curve> boundaries = new List<Curve>();
            if (analysisModel == null)
                return boundaries;
            foreach (Loop loop in mLoops)
            {
                if (loop.mNodes == null)
                    continue;
                List<Curve> edges = new List<Curve>();
                foreach (int id in loop.mNodes)
                {
                    LineMember line = analysisModel.Analysis.Lines[id];
                    Curve curve = line == null ? null : line.GetCurve();
                    if (curve != null)
                        edges.Add(curve);
                }
                Curve[] joined = Curve.JoinCurves(edges);
                foreach (Curve curve in joined)
                {
                    if (curve.IsClosed)
                        boundaries.Add(curve);
                }
            }
            return boundaries;
        }

        /// <summary>
        /// Adds the area's planar face to the document, carrying the area record, in place of any
        /// object it had. False when its boundaries give no face.
        /// </summary>
        internal bool drawArea(RhinoDoc doc)
        {
            if (doc == null || IsExcludedFromRhino(doc))
                return false;
            List<Curve> boundaries = GetBoundaries();
            if (boundaries.Count == 0)
                return false;
            Brep[] breps = Brep.CreatePlanarBreps(boundaries, doc.ModelAbsoluteTolerance);
            if (breps == null || breps.Length == 0)
                return false;
            Brep brep = breps[0];
            brep.Transform(ZenviNia.SolviFen.SolviFen.mXformToCAD);
            Rhino.DocObjects.ObjectAttributes atts = new Rhino.DocObjects.ObjectAttributes();
            ApplyAttributes(atts);
            doc.Objects.Delete(Guid, true);
            Guid id = doc.Objects.AddBrep(brep, atts);
            if (id == Guid.Empty)
                return false;
            Guid = id;
            return true;
        }

        /// <summary>
        /// Whether the area stays out of the document; every area is drawn unless a subclass says
        /// otherwise.
        /// </summary>
        internal virtual bool IsExcludedFromRhino(RhinoDoc doc)
        {
            return false;
        }
    }
}
