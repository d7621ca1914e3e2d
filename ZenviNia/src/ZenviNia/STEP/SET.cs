using System;
using System.Collections.Generic;

namespace ZenviNia.STEP
{
    /// <summary>An EXPRESS aggregate (SET, LIST): an ordered collection of entities or values.</summary>
    [Serializable]
    public class SET<T> : List<T>
    {
        public SET() : base() { }
        public SET(IEnumerable<T> items) : base(items) { }
        /// <summary>Adds the item unless it is already held, as a SET holds each member once.</summary>
        internal void AddUnique(T item)
        {
            if (!Contains(item))
                Add(item);
        }
    }
    [Serializable]
    public class LIST<T> : SET<T>
    {
        public LIST() : base() { }
        public LIST(IEnumerable<T> items) : base(items) { }
    }
}
