/*
 * Keeps two string-keyed tables of string pairs and returns one of them for a given GSA version.
 * The static constructor calls both generators before any member is first used.
 */
using System.Collections.Generic;

internal static partial class VersionedMappings
{
    internal static readonly Dictionary<string, System.Tuple<string, string>> LegacyMappings = new Dictionary<string, System.Tuple<string, string>>();
    internal static readonly Dictionary<string, System.Tuple<string, string>> CurrentMappings = new Dictionary<string, System.Tuple<string, string>>();
    internal static Dictionary<string, System.Tuple<string, string>> GetMappings(ZenviNia.Structure.GSAVersion v)
    {
        // Any version below v10 gets LegacyMappings, and v10 or later gets CurrentMappings.
        return (v < ZenviNia.Structure.GSAVersion.v10 ? LegacyMappings : CurrentMappings);
    }
    static VersionedMappings()
    {
        GenerateVersion8();
        GenerateVersion10();
    }
}
