// Stand-in for the Grasshopper host: IGH_DataAccess and the iterator that hands a component its input
// data one iteration at a time and gathers what it sets on its outputs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;

namespace Grasshopper.Kernel
{
    /// <summary>
    /// Only part of Grasshopper's IGH_DataAccess is declared here. The real interface also has
    /// members such as DisableGapLogic and AbortComponentSolution, and code that calls them will
    /// not build against this stub.
    /// </summary>
    public interface IGH_DataAccess
    {
        int Iteration { get; }
        GH_Path ParameterTargetPath(int paramIndex);
        int ParameterTargetIndex(int paramIndex);
        bool GetData<T>(int index, ref T destination);
        bool GetData<T>(string name, ref T destination);
        bool GetDataList<T>(int index, List<T> list);
        bool GetDataList<T>(string name, List<T> list);
        bool GetDataTree<T>(int index, out GH_Structure<T> tree) where T : IGH_Goo;
        bool GetDataTree<T>(string name, out GH_Structure<T> tree) where T : IGH_Goo;
        bool SetData(int paramIndex, object data);
        bool SetData(string paramName, object data);
        bool SetDataList(int paramIndex, IEnumerable data);
        bool SetDataList(string paramName, IEnumerable data);
        bool SetDataTree(int paramIndex, IGH_Structure tree);
    }

    /// <summary>
    /// Walks a component's inputs: branches are matched by index (the last branch of a shorter input
    /// repeats), and inside a branch the items of item-access inputs are matched the same way. List
    /// inputs get their whole branch, tree inputs the whole tree. Outputs of item access collect one
    /// item per iteration under the branch's path; list outputs get a branch per iteration when a
    /// branch runs more than one iteration.
    /// </summary>
    public class InputIterator : IGH_DataAccess
    {
        private readonly GH_Component m_owner;
        private readonly List<IGH_Param> m_inputs;
        private readonly List<IGH_Param> m_outputs;
        private readonly int m_branchCount;
        private int m_branch = -1;
        private int m_item = -1;
        private int m_itemCount;
        private GH_Path m_path = new GH_Path(0);

        public InputIterator(GH_Component owner)
        {
            m_owner = owner;
            m_inputs = owner.Params.Input;
            m_outputs = owner.Params.Output;
            m_branchCount = Math.Max(1, m_inputs.Where(p => p.Access != GH_ParamAccess.tree)
                .Select(p => p.VolatileData.PathCount).DefaultIfEmpty(1).Max());
            Iteration = -1;
        }

        public GH_Component Component { get { return m_owner; } }
        public int Iteration { get; private set; }

        /// <summary>Moves to the next iteration; false when all are done.</summary>
        public bool Next()
        {
            if (m_branch >= 0 && m_item + 1 < m_itemCount)
            {
                m_item++;
                Iteration++;
                return true;
            }
            m_branch++;
            if (m_branch >= m_branchCount)
                return false;
            m_item = 0;
            m_itemCount = 1;
            m_path = null;
            int maxPaths = 0;
            foreach (IGH_Param p in m_inputs)
            {
                if (p.Access == GH_ParamAccess.tree)
                    continue;
                IGH_Structure tree = p.VolatileData;
                if (tree.PathCount > maxPaths)
                {
                    maxPaths = tree.PathCount;
                    m_path = tree.Paths[Math.Min(m_branch, tree.PathCount - 1)];
                }
                if (p.Access == GH_ParamAccess.item)
                {
                    IList branch = Branch(p);
                    m_itemCount = Math.Max(m_itemCount, branch == null ? 0 : branch.Count);
                }
            }
            if (m_path == null)
                m_path = new GH_Path(0);
            Iteration++;
            return true;
        }

        private IList Branch(IGH_Param p)
        {
            IGH_Structure tree = p.VolatileData;
            return tree.PathCount == 0 ? null : tree.get_Branch(Math.Min(m_branch, tree.PathCount - 1));
        }

        private object CurrentItem(IGH_Param p)
        {
            IList branch = p.Access == GH_ParamAccess.tree ? null : Branch(p);
            if (p.Access == GH_ParamAccess.tree)
                return p.VolatileData.AllData(true).FirstOrDefault();
            if (branch == null || branch.Count == 0)
                return null;
            return p.Access == GH_ParamAccess.item ? branch[Math.Min(m_item, branch.Count - 1)] : branch[0];
        }

        private int InputIndex(string name) { return m_owner.Params.IndexOfInputParam(name); }
        private int OutputIndex(string name) { return m_owner.Params.IndexOfOutputParam(name); }

        private bool Cast<T>(IGH_Param p, object data, ref T destination)
        {
            if (GH_Convert.ToType(data, ref destination))
                return true;
            string from = data is IGH_Goo ? ((IGH_Goo)data).TypeName : data.GetType().Name;
            m_owner.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, string.Format("{0} cannot be read as {1}", from, typeof(T).Name));
            return false;
        }

        public bool GetData<T>(int index, ref T destination)
        {
            if (index < 0 || index >= m_inputs.Count)
                return false;
            object data = CurrentItem(m_inputs[index]);
            return data != null && Cast(m_inputs[index], data, ref destination);
        }
        public bool GetData<T>(string name, ref T destination) { return GetData(InputIndex(name), ref destination); }

        public bool GetDataList<T>(int index, List<T> list)
        {
            if (index < 0 || index >= m_inputs.Count || list == null)
                return false;
            IGH_Param p = m_inputs[index];
            IEnumerable items = p.Access == GH_ParamAccess.tree ? (IEnumerable)p.VolatileData.AllData(false) : Branch(p);
            if (items == null)
                return false;
            bool any = false;
            bool ok = true;
            foreach (object data in items)
            {
                any = true;
                if (data == null)
                    continue;
                T value = default(T);
                if (Cast(p, data, ref value))
                    list.Add(value);
                else
                    ok = false;
            }
            return any && ok;
        }
        public bool GetDataList<T>(string name, List<T> list) { return GetDataList(InputIndex(name), list); }

        public bool GetDataTree<T>(int index, out GH_Structure<T> tree) where T : IGH_Goo
        {
            tree = new GH_Structure<T>();
            if (index < 0 || index >= m_inputs.Count)
                return false;
            IGH_Param p = m_inputs[index];
            IGH_Structure source = p.VolatileData;
            for (int i = 0; i < source.PathCount; i++)
            {
                List<T> branch = tree.EnsurePath(source.Paths[i]);
                foreach (object data in source.get_Branch(i))
                {
                    T value = default(T);
                    if (data == null || Cast(p, data, ref value))
                        branch.Add(value);
                }
            }
            return true;
        }
        public bool GetDataTree<T>(string name, out GH_Structure<T> tree) where T : IGH_Goo { return GetDataTree(InputIndex(name), out tree); }

        public GH_Path ParameterTargetPath(int paramIndex)
        {
            if (paramIndex >= 0 && paramIndex < m_outputs.Count && m_outputs[paramIndex].Access != GH_ParamAccess.item && m_itemCount > 1)
                return m_path.AppendElement(m_item);
            return m_path;
        }
        public int ParameterTargetIndex(int paramIndex) { return m_item; }

        private bool Add(int paramIndex, GH_Path path, IEnumerable data)
        {
            if (paramIndex < 0 || paramIndex >= m_outputs.Count)
                return false;
            IGH_Param p = m_outputs[paramIndex];
            int start = p.VolatileData.get_Branch(path) == null ? 0 : p.VolatileData.get_Branch(path).Count;
            int before = p.VolatileData.DataCount;
            int count = 0;
            foreach (object item in data)
            {
                p.AddVolatileData(path, start + count, item);
                count++;
            }
            if (count == 0)
                p.AddVolatileDataList(path, new object[0]);
            if (p.VolatileData.DataCount - before == count)
                return true;
            m_owner.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, string.Format("Output parameter {0} could not take all of its data", p.NickName));
            return false;
        }

        public bool SetData(int paramIndex, object data) { return Add(paramIndex, ParameterTargetPath(paramIndex), new object[] { data }); }
        public bool SetData(string paramName, object data) { return SetData(OutputIndex(paramName), data); }
        public bool SetDataList(int paramIndex, IEnumerable data)
        {
            return data != null && Add(paramIndex, ParameterTargetPath(paramIndex), data);
        }
        public bool SetDataList(string paramName, IEnumerable data) { return SetDataList(OutputIndex(paramName), data); }
        public bool SetDataTree(int paramIndex, IGH_Structure tree)
        {
            if (tree == null)
                return false;
            bool ok = true;
            for (int i = 0; i < tree.PathCount; i++)
                ok &= Add(paramIndex, tree.Paths[i], tree.get_Branch(i));
            return ok;
        }

    }
}
