using System;
using System.Collections;
using System.Collections.Generic;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Store of model objects indexed by their id. Ids start at 1; slot 0 is never used, so an
    /// object's id is its position in the store. Reading an id that is out of range or free gives
    /// null.
    /// </summary>
    public class StructureArray<T> : IStructureArray, IEnumerable<T> where T : StructObj
    {
        internal StructureAnalysisModel mModel;
        private List<T> mItems;

        internal StructureArray(StructureAnalysisModel model, int capacity)
        {
            mModel = model;
            mItems = new List<T>(Math.Max(capacity, 0) + 1);
            mItems.Add(null);
        }

        public T this[int id]
        {
            get
            {
                if (id < 1 || id >= mItems.Count)
                    return null;
                return mItems[id];
            }
            set
            {
                if (id < 1)
                    return;
                resize(id);
                mItems[id] = value;
            }
        }

        /// <summary>
        /// The highest id in use, 0 when the store is empty.
        /// </summary>
        public int Last
        {
            get
            {
                int last = mItems.Count - 1;
                while (last > 0 && mItems[last] == null)
                    last--;
                return last;
            }
        }

        /// <summary>
        /// The number of objects held.
        /// </summary>
        public int Count
        {
            get
            {
                int count = 0;
                for (int i = 1; i < mItems.Count; i++)
                {
                    if (mItems[i] != null)
                        count++;
                }
                return count;
            }
        }

        /// <summary>
        /// Makes room for ids up to and including last; held objects keep their ids.
        /// </summary>
        public void resize(int last)
        {
            while (mItems.Count <= last)
                mItems.Add(null);
        }

        /// <summary>
        /// The first free id at or above start (ids below 1 count as 1).
        /// </summary>
        public int NextIndex(int start)
        {
            int id = Math.Max(start, 1);
            while (id < mItems.Count && mItems[id] != null)
                id++;
            return id;
        }

        /// <summary>
        /// Puts the object at its id, replacing any object held there. An object without an id
        /// (0 or below) is given the first free one.
        /// </summary>
        public virtual bool Add(T obj)
        {
            if (obj == null)
                return false;
            if (obj.objectId < 1)
                obj.objectId = NextIndex(1);
            if (obj.analysisModel == null)
                obj.analysisModel = mModel;
            resize(obj.objectId);
            mItems[obj.objectId] = obj;
            return true;
        }

        /// <summary>
        /// Frees the id and returns the object that held it, or null when it was free. With
        /// deleteObject the object's document geometry is deleted too.
        /// </summary>
        public virtual T RemoveById(int id, bool deleteObject)
        {
            T obj = this[id];
            if (obj == null)
                return null;
            mItems[id] = null;
            if (deleteObject)
                obj.deleteObj();
            return obj;
        }

        /// <summary>
        /// Empties the store. When clear is false the document objects are kept, otherwise they
        /// are deleted with their model objects.
        /// </summary>
        public virtual void Reset(StructureAnalysisModel model, bool clear)
        {
            mModel = model;
            if (clear)
            {
                for (int i = 1; i < mItems.Count; i++)
                {
                    if (mItems[i] != null)
                        mItems[i].deleteObj();
                }
            }
            mItems.Clear();
            mItems.Add(null);
        }

        /// <summary>
        /// Holds the same objects, at the same ids, as source; the objects are shared, not copied.
        /// </summary>
        public void CopyFrom(StructureArray<T> source)
        {
            mItems.Clear();
            mItems.AddRange(source.mItems);
        }

        public IEnumerator<T> GetEnumerator()
        {
            for (int i = 1; i < mItems.Count; i++)
            {
                if (mItems[i] != null)
                    yield return mItems[i];
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
