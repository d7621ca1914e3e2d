using System;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Store of model objects that can also be looked up by name.
    /// </summary>
    public class StructureArrayAdvanced<T> : StructureArray<T> where T : StructObj
    {
        internal StructureArrayAdvanced(StructureAnalysisModel model, int capacity) : base(model, capacity)
        {
        }

        /// <summary>
        /// The object with the lowest id whose name matches, ignoring case; null when none does.
        /// </summary>
        public T getByName(string name)
        {
            foreach (T obj in this)
            {
                if (string.Compare(obj.Name, name, true) == 0)
                    return obj;
            }
            return null;
        }
    }
}
