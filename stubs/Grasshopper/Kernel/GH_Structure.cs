// Stand-in for the Grasshopper host: data trees. A GH_Structure<T> is a list of branches, each under a
// GH_Path, kept in path order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel.Types;

namespace Grasshopper.Kernel.Data
{
    /// <summary>The address of a branch: a sequence of integers such as {0;2}.</summary>
    public class GH_Path : IComparable<GH_Path>, IEquatable<GH_Path>
    {
        private readonly int[] m_indices;

        public GH_Path() : this(new int[] { 0 }) { }
        public GH_Path(params int[] args)
        {
            m_indices = args == null || args.Length == 0 ? new int[] { 0 } : (int[])args.Clone();
        }
        public GH_Path(GH_Path other) : this(other.m_indices) { }

        public int Length { get { return m_indices.Length; } }
        public int[] Indices { get { return (int[])m_indices.Clone(); } }
        public int this[int index] { get { return m_indices[index]; } }

        /// <summary>A new path with one more element at the end; this path is unchanged.</summary>
        public GH_Path AppendElement(int element)
        {
            int[] next = new int[m_indices.Length + 1];
            m_indices.CopyTo(next, 0);
            next[m_indices.Length] = element;
            return new GH_Path(next);
        }

        public int CompareTo(GH_Path other)
        {
            if (other == null)
                return 1;
            int n = Math.Min(m_indices.Length, other.m_indices.Length);
            for (int i = 0; i < n; i++)
            {
                int c = m_indices[i].CompareTo(other.m_indices[i]);
                if (c != 0)
                    return c;
            }
            return m_indices.Length.CompareTo(other.m_indices.Length);
        }
        public bool Equals(GH_Path other) { return other != null && CompareTo(other) == 0; }
        public override bool Equals(object obj) { return Equals(obj as GH_Path); }
        public override int GetHashCode()
        {
            int h = 17;
            foreach (int i in m_indices)
                h = h * 31 + i;
            return h;
        }
        public override string ToString() { return "{" + string.Join(";", m_indices) + "}"; }
    }

    /// <summary>The type-free view of a data tree.</summary>
    public interface IGH_Structure
    {
        int PathCount { get; }
        int DataCount { get; }
        IList<GH_Path> Paths { get; }
        IList get_Branch(GH_Path path);
        IList get_Branch(int index);
        IEnumerable<IGH_Goo> AllData(bool skipNulls);
        void Clear();
        bool IsEmpty { get; }
    }

    /// <summary>A data tree of goo: branches of items, each branch under its own path.</summary>
    public class GH_Structure<T> : IGH_Structure, IEnumerable<T> where T : IGH_Goo
    {
        private readonly List<GH_Path> m_paths = new List<GH_Path>();
        private readonly List<List<T>> m_branches = new List<List<T>>();

        public GH_Structure() { }
        public GH_Structure(GH_Structure<T> other, bool shallowCopy)
        {
            for (int i = 0; i < other.m_paths.Count; i++)
            {
                List<T> branch = EnsurePath(other.m_paths[i]);
                foreach (T item in other.m_branches[i])
                    branch.Add(shallowCopy || item == null ? item : (T)item.Duplicate());
            }
        }

        public int PathCount { get { return m_paths.Count; } }
        public int DataCount { get { return m_branches.Sum(b => b.Count); } }
        public bool IsEmpty { get { return DataCount == 0; } }
        public IList<GH_Path> Paths { get { return m_paths.AsReadOnly(); } }
        public IList<List<T>> Branches { get { return m_branches.AsReadOnly(); } }

        public List<T> get_Branch(GH_Path path)
        {
            int i = m_paths.IndexOf(path);
            return i < 0 ? null : m_branches[i];
        }
        public List<T> get_Branch(int index) { return m_branches[index]; }
        IList IGH_Structure.get_Branch(GH_Path path) { return get_Branch(path); }
        IList IGH_Structure.get_Branch(int index) { return get_Branch(index); }
        public GH_Path get_Path(int index) { return m_paths[index]; }

        /// <summary>Returns the branch at the path, creating it in path order when missing.</summary>
        public List<T> EnsurePath(GH_Path path)
        {
            int i = m_paths.IndexOf(path);
            if (i >= 0)
                return m_branches[i];
            int at = 0;
            while (at < m_paths.Count && m_paths[at].CompareTo(path) < 0)
                at++;
            List<T> branch = new List<T>();
            m_paths.Insert(at, new GH_Path(path));
            m_branches.Insert(at, branch);
            return branch;
        }
        public List<T> EnsurePath(params int[] path) { return EnsurePath(new GH_Path(path)); }

        /// <summary>Appends to the last branch, or to {0} when the tree is empty.</summary>
        public void Append(T data)
        {
            Append(data, m_paths.Count == 0 ? new GH_Path(0) : m_paths[m_paths.Count - 1]);
        }
        public void Append(T data, GH_Path path) { EnsurePath(path).Add(data); }
        public void AppendRange(IEnumerable<T> data)
        {
            AppendRange(data, m_paths.Count == 0 ? new GH_Path(0) : m_paths[m_paths.Count - 1]);
        }
        public void AppendRange(IEnumerable<T> data, GH_Path path) { EnsurePath(path).AddRange(data); }
        public void Insert(T data, GH_Path path, int index)
        {
            List<T> branch = EnsurePath(path);
            while (branch.Count < index)
                branch.Add(default(T));
            if (index < branch.Count)
                branch[index] = data;
            else
                branch.Add(data);
        }
        public void MergeStructure(GH_Structure<T> other)
        {
            for (int i = 0; i < other.m_paths.Count; i++)
                EnsurePath(other.m_paths[i]).AddRange(other.m_branches[i]);
        }

        public void Clear()
        {
            m_paths.Clear();
            m_branches.Clear();
        }

        /// <summary>The first item of the tree; with ignoreNulls the first one that is not null.</summary>
        public T get_FirstItem(bool ignoreNulls)
        {
            foreach (List<T> branch in m_branches)
                foreach (T item in branch)
                    if (!ignoreNulls || item != null)
                        return item;
            return default(T);
        }

        /// <summary>All items in path order, in one list.</summary>
        public List<T> FlattenData()
        {
            List<T> all = new List<T>();
            foreach (List<T> branch in m_branches)
                all.AddRange(branch);
            return all;
        }

        /// <summary>Puts all items in one branch {0}.</summary>
        public void Flatten() { Flatten(new GH_Path(0)); }
        public void Flatten(GH_Path path)
        {
            List<T> all = FlattenData();
            Clear();
            EnsurePath(path ?? new GH_Path(0)).AddRange(all);
        }

        /// <summary>Gives each item its own branch: path + item index.</summary>
        public void Graft(bool ignoreEmpty)
        {
            List<GH_Path> paths = new List<GH_Path>(m_paths);
            List<List<T>> branches = new List<List<T>>(m_branches);
            Clear();
            for (int i = 0; i < paths.Count; i++)
            {
                if (branches[i].Count == 0 && !ignoreEmpty)
                    EnsurePath(paths[i]);
                for (int j = 0; j < branches[i].Count; j++)
                    EnsurePath(paths[i].AppendElement(j)).Add(branches[i][j]);
            }
        }

        public IEnumerable<T> AllData(bool skipNulls)
        {
            foreach (List<T> branch in m_branches)
                foreach (T item in branch)
                    if (!skipNulls || item != null)
                        yield return item;
        }
        IEnumerable<IGH_Goo> IGH_Structure.AllData(bool skipNulls)
        {
            foreach (T item in AllData(skipNulls))
                yield return item;
        }

        public GH_Structure<T> Duplicate() { return new GH_Structure<T>(this, false); }

        public IEnumerator<T> GetEnumerator() { return AllData(false).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        public override string ToString()
        {
            return string.Format("Tree ({0} branches, {1} items)", PathCount, DataCount);
        }
    }
}
