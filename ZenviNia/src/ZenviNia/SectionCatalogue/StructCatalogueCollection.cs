/*
 * Keeps a sorted map of catalogues that is filled on first access through Catalogues or getTitles,
 * and prints an indented tree of catalogue, profile collection and section titles to the Rhino
 * command line.
 */
using System.Collections.Generic;
using Rhino;
using Eto.Drawing;
using Rhino.Geometry;
using ZenviNia.Structure.Props;
using static ZenviNia.Structure.Props.BaseProfile;

namespace ZenviNia.SectionCatalogue
{
    public partial class StructCatalogueCollection
    {
        /// <summary>
        /// Null until first read, and kept in sorted key order.
        /// </summary>
        private SortedDictionary<string, StructRegCollection> mDicCatRef;

        internal void Initialize()
        {
        }

        internal SortedDictionary<string, StructRegCollection> Catalogues
        {
            get
            {
                if (mDicCatRef == null)
                    fillCatalogueCollection();
                return mDicCatRef;
            }
        }

        public void getTitles()
        {
            // The whole tree goes into one string and is written once: each catalogue title, then
            // its profile titles, then their section titles two tabs deep.
            string s = "";
            if (mDicCatRef == null)
                fillCatalogueCollection();
            foreach (StructRegCollection scc in mDicCatRef.Values)
            {
                s += scc.mStrTitle + "\r\n";
                foreach (StructPropCollection sps in scc.profileList.Values)
                {
                    s += "\r\t" + sps.mStrTitle + "\r\n";
                    foreach (StructBaseProperties sbp in sps.mSectLib.Values)
                        s += "\t\t" + sbp.Title + "\r\n";
                }
            }
            RhinoApp.WriteLine(s);
        }
    }
}
