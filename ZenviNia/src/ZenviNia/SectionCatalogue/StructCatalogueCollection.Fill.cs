using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using ZenviNia.Structure;
using ZenviNia.Structure.Props;
using static ZenviNia.Structure.Props.BaseProfile;

namespace ZenviNia.SectionCatalogue
{
    /// <summary>
    /// Loading and look-up of the section catalogue. The catalogue is plain text, one section a
    /// line: "region;family;abbreviation;shape;unit;name;dimensions..." with the dimensions
    /// separated by spaces in the order BaseProfile.CreateProfile takes them; '#' starts a
    /// comment. It comes from the file shipped with the code (SectionCatalogue.txt, embedded in
    /// the assembly), then from every .txt file in the user's profile folder, which the section
    /// dialog opens for the user.
    /// </summary>
    public partial class StructCatalogueCollection
    {
        internal const string CatalogueFileName = "SectionCatalogue.txt";

        /// <summary>
        /// Regions in title order, for lists.
        /// </summary>
        public List<StructRegCollection> structRegions
        {
            get { return Catalogues.Values.ToList(); }
        }

        /// <summary>
        /// Folder of the user's own catalogue files.
        /// </summary>
        public static string getUserProfDir()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ZenviNia", "Profiles");
        }

        private void fillCatalogueCollection()
        {
            // Filled aside and set when complete, so a reader never sees a half-filled catalogue.
            SortedDictionary<string, StructRegCollection> dic = new SortedDictionary<string, StructRegCollection>();
            Assembly asm = typeof(StructCatalogueCollection).Assembly;
            string res = asm.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith(CatalogueFileName, StringComparison.OrdinalIgnoreCase));
            using (StreamReader sr = new StreamReader(asm.GetManifestResourceStream(res)))
                readCatalogue(sr.ReadToEnd(), dic);
            string user = getUserProfDir();
            if (Directory.Exists(user))
                foreach (string f in Directory.GetFiles(user, "*.txt"))
                    readCatalogue(File.ReadAllText(f), dic);
            mDicCatRef = dic;
        }

        /// <summary>
        /// Adds the sections of catalogue text to the regions; lines that do not make a section
        /// are skipped.
        /// </summary>
        internal static void readCatalogue(string text, SortedDictionary<string, StructRegCollection> regions)
        {
            foreach (string raw in text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                string[] f = line.Split(';');
                if (f.Length < 7)
                    continue;
                double factor = StructBaseProperties.lengthFactor(f[4].Trim());
                double[] dims;
                try
                {
                    dims = f[6].Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries)
                        .Select(s => double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture) / factor).ToArray();
                }
                catch (FormatException)
                {
                    continue;
                }
                string name = f[5].Trim();
                StructBaseProperties p = CreateProfile(f[3].Trim(), dims, name);
                if (p == null)
                    continue;
                StructRegCollection reg;
                string region = f[0].Trim();
                if (!regions.TryGetValue(region, out reg))
                {
                    reg = new StructRegCollection(region);
                    regions[region] = reg;
                }
                StructPropCollection fam;
                string title = f[1].Trim(), abrev = f[2].Trim();
                if (!reg.profileList.TryGetValue(title, out fam))
                {
                    fam = new StructPropCollection(title, abrev);
                    reg.profileList[title] = fam;
                }
                p.mIsCatalogue = true;
                p.mCatAbrev = abrev;
                fam.mSectLib[name] = p;
            }
        }

        /// <summary>
        /// The catalogue section of that name (case ignored), in the family of that abbreviation
        /// when one is given; null when there is none.
        /// </summary>
        internal StructBaseProperties Find(string abrev, string name)
        {
            foreach (StructRegCollection reg in Catalogues.Values)
                foreach (StructPropCollection fam in reg.profileList.Values)
                {
                    if (!string.IsNullOrEmpty(abrev) && string.Compare(fam.abrev, abrev, true) != 0)
                        continue;
                    foreach (KeyValuePair<string, StructBaseProperties> kv in fam.mSectLib)
                        if (string.Compare(kv.Key, name, true) == 0)
                            return kv.Value;
                }
            return null;
        }
    }
}
