using System;
using System.Collections.Generic;

using Rhino.Geometry;

namespace ZenviNia.Geometry
{
    /// <summary>
    /// A located point kept in a <see cref="NodeOctree"/>.
    /// </summary>
    public class PointLocation
    {
        public Point3d Location;
        public PointLocation(Point3d location)
        {
            Location = location;
        }
    }

    /// <summary>
    /// An entry of a <see cref="NodeOctree"/>: the key it was added under and its value.
    /// </summary>
    public class TreeNode<TKey, TValue>
    {
        public TKey Key { get; private set; }
        public TValue Value { get; private set; }
        internal long Cell;
        internal TreeNode(TKey key, TValue value, long cell)
        {
            Key = key;
            Value = value;
            Cell = cell;
        }
    }

    /// <summary>
    /// Spatial index of keyed points: space is cut into cubes of the tolerance's size, so a search
    /// only looks at the cubes near the point. Finds the key of the nearest point within a
    /// distance.
    /// </summary>
    public class NodeOctree
    {
        private readonly double mCellSize;
        private readonly Dictionary<long, List<TreeNode<int, PointLocation>>> mCells = new Dictionary<long, List<TreeNode<int, PointLocation>>>();

        public NodeOctree(double tolerance, BoundingBox extents)
        {
            // The extents only bound where points are expected; cubes are made as points arrive.
            mCellSize = tolerance > 1e-9 ? tolerance : 1e-9;
        }

        public double Tolerance { get { return mCellSize; } }
        public int Count { get; private set; }

        private long CellIndex(double v)
        {
            return (long)Math.Floor(v / mCellSize);
        }
        private static long Key(long i, long j, long k)
        {
            // 21 bits per axis, wrapped; distinct cubes sharing a key only cost extra distance checks.
            return ((i & 0x1FFFFF) << 42) | ((j & 0x1FFFFF) << 21) | (k & 0x1FFFFF);
        }

        public TreeNode<int, PointLocation> addItem(int key, Point3d point)
        {
            long cell = Key(CellIndex(point.X), CellIndex(point.Y), CellIndex(point.Z));
            TreeNode<int, PointLocation> node = new TreeNode<int, PointLocation>(key, new PointLocation(point), cell);
            List<TreeNode<int, PointLocation>> list;
            if (!mCells.TryGetValue(cell, out list))
                mCells[cell] = list = new List<TreeNode<int, PointLocation>>();
            list.Add(node);
            Count++;
            return node;
        }

        public bool removeItem(TreeNode<int, PointLocation> node)
        {
            if (node == null)
                return false;
            List<TreeNode<int, PointLocation>> list;
            if (!mCells.TryGetValue(node.Cell, out list) || !list.Remove(node))
                return false;
            if (list.Count == 0)
                mCells.Remove(node.Cell);
            Count--;
            return true;
        }

        /// <summary>
        /// The entry nearest to the point within the distance, or null.
        /// </summary>
        public TreeNode<int, PointLocation> findNearest(Point3d point, double distance)
        {
            int reach = Math.Max(1, (int)Math.Ceiling(distance / mCellSize));
            long ci = CellIndex(point.X), cj = CellIndex(point.Y), ck = CellIndex(point.Z);
            TreeNode<int, PointLocation> best = null;
            double bestDistance = distance;
            // A search wider than the cells held looks at every cell rather than every cell position.
            double span = 2.0 * reach + 1;
            if (span * span * span > mCells.Count)
            {
                foreach (List<TreeNode<int, PointLocation>> cell in mCells.Values)
                    foreach (TreeNode<int, PointLocation> node in cell)
                    {
                        double d = node.Value.Location.DistanceTo(point);
                        if (d <= bestDistance)
                        {
                            bestDistance = d;
                            best = node;
                        }
                    }
                return best;
            }
            for (long i = ci - reach; i <= ci + reach; i++)
            {
                for (long j = cj - reach; j <= cj + reach; j++)
                {
                    for (long k = ck - reach; k <= ck + reach; k++)
                    {
                        List<TreeNode<int, PointLocation>> list;
                        if (!mCells.TryGetValue(Key(i, j, k), out list))
                            continue;
                        foreach (TreeNode<int, PointLocation> node in list)
                        {
                            double d = node.Value.Location.DistanceTo(point);
                            if (d <= bestDistance)
                            {
                                bestDistance = d;
                                best = node;
                            }
                        }
                    }
                }
            }
            return best;
        }
    }
}
