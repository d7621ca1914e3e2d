using System.Collections.Generic;

namespace ZenviNia.SectionCatalogue
{
    /// <summary>
    /// The section families of one region of the catalogue, by title.
    /// </summary>
    public class StructRegCollection
    {
        public string mStrTitle = "";
        public SortedDictionary<string, StructPropCollection> profileList = new SortedDictionary<string, StructPropCollection>();
        /// <summary>
        /// Family last picked in lists.
        /// </summary>
        public int currIndex = 0;

        public StructRegCollection(string title)
        {
            mStrTitle = title;
        }

        public override string ToString()
        {
            return mStrTitle;
        }
    }
}
