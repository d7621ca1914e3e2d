using System;
using System.ComponentModel;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Bindable list of properties, shown in grids as it stands, whose indexer finds a property by
    /// its id (ids start at 1).
    /// </summary>
    public class BindListStructProp<T> : BindingList<T>, IStructureArray where T : StructObj
    {
        internal StructureAnalysisModel mModel;

        internal BindListStructProp(StructureAnalysisModel model)
        {
            mModel = model;
        }

        public new T this[int id]
        {
            get
            {
                foreach (T obj in Items)
                {
                    if (obj != null && obj.objectId == id)
                        return obj;
                }
                return null;
            }
        }

        /// <summary>
        /// The property with the name (ignoring case), or null.
        /// </summary>
        public T getByName(string name)
        {
            foreach (T obj in Items)
            {
                if (obj != null && string.Compare(obj.Name, name, true) == 0)
                    return obj;
            }
            return null;
        }

        /// <summary>
        /// The highest id held, 0 when the list is empty.
        /// </summary>
        public int Last
        {
            get
            {
                int last = 0;
                foreach (T obj in Items)
                {
                    if (obj != null && obj.objectId > last)
                        last = obj.objectId;
                }
                return last;
            }
        }

        /// <summary>
        /// The first id at or above start (ids below 1 count as 1) that no property holds.
        /// </summary>
        public int NextIndex(int start)
        {
            int id = Math.Max(start, 1);
            while (this[id] != null)
                id++;
            return id;
        }

        /// <summary>
        /// Adds the property in id order, replacing one held under the same id, so that with ids
        /// 1, 2, 3... the property with id n is the list's item n - 1. A property without an id (0
        /// or below) is given the first free one.
        /// </summary>
        public new void Add(T obj)
        {
            if (obj == null)
                return;
            if (obj.objectId < 1)
                obj.objectId = NextIndex(1);
            if (obj.analysisModel == null)
                obj.analysisModel = mModel;
            T existing = this[obj.objectId];
            if (existing != null)
                Remove(existing);
            int position = Count;
            while (position > 0 && Items[position - 1] != null && Items[position - 1].objectId > obj.objectId)
                position--;
            InsertItem(position, obj);
        }

        public void Reset(StructureAnalysisModel model, bool clear)
        {
            mModel = model;
            Clear();
        }
    }
}
