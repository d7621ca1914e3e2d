using System.Collections.Generic;
using ZenviNia.SectionCatalogue;

internal static partial class VersionedMappings
{
    static void GenerateVersion8()
    {
        AddCatalogueSections(LegacyMappings);
    }
    static void GenerateVersion10()
    {
        AddCatalogueSections(CurrentMappings);
    }
    /// <summary>
    /// Maps each section name of the section catalogue to its family abbreviation and name, the
    /// two parts of a catalogue reference.
    /// </summary>
    static void AddCatalogueSections(Dictionary<string, System.Tuple<string, string>> mappings)
    {
        foreach (StructRegCollection region in ZenviNia.Structure.StructureModel.mCatalogue.Catalogues.Values)
            foreach (StructPropCollection family in region.profileList.Values)
                foreach (string name in family.mSectLib.Keys)
                    mappings[name] = new System.Tuple<string, string>(family.abrev, name);
    }
}
