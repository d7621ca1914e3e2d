using System.Collections.Generic;
using ZenviNia.Structure.Props;

namespace ZenviNia.SectionCatalogue
{
    /// <summary>
    /// One family of catalogue sections (e.g. universal beams), by section name.
    /// </summary>
    public class StructPropCollection
    {
        public string mStrTitle = "";
        /// <summary>
        /// Abbreviation of the family in catalogue references, e.g. "CAT UB UB457x191x67".
        /// </summary>
        public string abrev = "";
        public SortedDictionary<string, StructBaseProperties> mSectLib = new SortedDictionary<string, StructBaseProperties>();
        /// <summary>
        /// Section last picked in lists.
        /// </summary>
        public int currIndex = 0;

        public StructPropCollection(string title, string abrev)
        {
            mStrTitle = title;
            this.abrev = abrev;
        }

        public override string ToString()
        {
            return mStrTitle;
        }
    }
}
