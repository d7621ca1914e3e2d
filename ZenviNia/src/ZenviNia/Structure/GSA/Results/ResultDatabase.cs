/*
 * Collects parsed results in six lists, one for each result kind: node displacements, rotations,
 * reaction forces and reaction moments, and element forces and moments. Each public property
 * returns the live internal list rather than a copy, so items added through a property land in the
 * database.
 */
using System.Collections.Generic;

namespace ZenviNia.Structure.GSA.Results
{
    public class ResultDatabase
    {
        public List<GSANodeDisplacement> NodeDisplacements { get { return NodeDisplacementList; } }
        internal List<GSANodeDisplacement> NodeDisplacementList = new List<GSANodeDisplacement>();
        public List<GSANodeRotation> NodeRotations { get { return NodeRotationList; } }
        internal List<GSANodeRotation> NodeRotationList = new List<GSANodeRotation>();
        public List<GSANodeReactionForce> NodeReactionForces { get { return NodeReactionForceList; } }
        internal List<GSANodeReactionForce> NodeReactionForceList = new List<GSANodeReactionForce>();
        public List<GSANodeReactionMoment> NodeReactionMoments { get { return NodeReactionMomentList; } }
        internal List<GSANodeReactionMoment> NodeReactionMomentList = new List<GSANodeReactionMoment>();
        public List<GSA1DForce> CurveElementForces { get { return CurveElementForceList; } }
        internal List<GSA1DForce> CurveElementForceList = new List<GSA1DForce>();
        public List<GSA1DMoment> CurveElementMoments { get { return CurveElementMomentList; } }
        internal List<GSA1DMoment> CurveElementMomentList = new List<GSA1DMoment>();

        /// <summary>
        /// Empties each list in place instead of replacing it, so list references taken earlier
        /// from the properties stay valid and see the cleared contents.
        /// </summary>
        internal void ClearResults() {
            NodeDisplacementList.Clear();
            NodeRotationList.Clear();
            NodeReactionForceList.Clear();
            NodeReactionMomentList.Clear();
            CurveElementForceList.Clear();
            CurveElementMomentList.Clear();
        }
    }
}
