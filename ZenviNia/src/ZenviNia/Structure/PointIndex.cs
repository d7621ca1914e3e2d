using System;
using System.Collections.Generic;

using Rhino.Geometry;

using ZenviNia.Geometry;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Spatial index of the model's nodes (its GSA nodes or its plain nodes) that finds the node
    /// at a point within a tolerance.
    /// </summary>
    internal class PointIndex
    {
        private readonly StructureModelData mData;
        private readonly bool mGsaNodes;
        private NodeOctree mTree;
        private readonly Dictionary<StructNode, TreeNode<int, PointLocation>> mEntries = new Dictionary<StructNode, TreeNode<int, PointLocation>>();
        private double mTolerance;

        internal PointIndex(StructureModelData data, bool gsaNodes) : this(data, gsaNodes, data.NodeTolerance)
        {
        }
        /// <summary>
        /// Indexes the nodes the model already holds.
        /// </summary>
        internal PointIndex(StructureModelData data, bool gsaNodes, double tolerance)
        {
            mData = data;
            mGsaNodes = gsaNodes;
            mTolerance = tolerance;
            Rebuild();
        }

        /// <summary>
        /// Distance within which two points are the same node. Changing it re-indexes the nodes.
        /// </summary>
        internal double Tolerance
        {
            get { return mTolerance; }
            set
            {
                mTolerance = value;
                Rebuild();
            }
        }

        private void Rebuild()
        {
            mTree = new NodeOctree(mTolerance, BoundingBox.Empty);
            List<StructNode> nodes = new List<StructNode>(mEntries.Keys);
            mEntries.Clear();
            if (mData != null)
            {
                if (mGsaNodes && mData.GsaNodes != null)
                {
                    foreach (StructNode node in mData.GsaNodes)
                        nodes.Add(node);
                }
                else if (!mGsaNodes && mData.Nodes != null)
                {
                    foreach (StructNode node in mData.Nodes)
                        nodes.Add(node);
                }
            }
            foreach (StructNode node in nodes)
            {
                if (!mEntries.ContainsKey(node))
                    mEntries[node] = mTree.addItem(node.objectId, node.Position);
            }
        }

        /// <summary>
        /// Adds the node at its position; a node already indexed is moved there.
        /// </summary>
        internal void Insert(StructNode node, double tolerance)
        {
            Remove(node);
            mEntries[node] = mTree.addItem(node.objectId, node.Position);
        }

        internal void Remove(StructNode node)
        {
            TreeNode<int, PointLocation> entry;
            if (node != null && mEntries.TryGetValue(node, out entry))
            {
                mTree.removeItem(entry);
                mEntries.Remove(node);
            }
        }

        /// <summary>
        /// The id of the node nearest the point within the tolerance, 0 when there is none.
        /// </summary>
        internal int FindIndex(Point3d point, double tolerance)
        {
            TreeNode<int, PointLocation> entry = mTree.findNearest(point, tolerance);
            return entry == null ? 0 : entry.Key;
        }
    }
}
