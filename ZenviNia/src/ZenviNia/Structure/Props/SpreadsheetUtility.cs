using System;
using System.Collections.Generic;

namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// Record keywords of the property types that the text export and import share.
    /// </summary>
    public static class SpreadsheetUtility
    {
        private static readonly Dictionary<Type, string> Keywords = new Dictionary<Type, string>()
        {
            { typeof(StructPropSpring), "PROP_SPR" },
            { typeof(StructPropMass), "PROP_MASS" },
        };

        /// <summary>
        /// Keyword of a property type without its version number, e.g. "PROP_SPR"; the type
        /// name in capitals for a type without one.
        /// </summary>
        public static string SpreadheetKeyword(Type type)
        {
            string kw;
            if (Keywords.TryGetValue(type, out kw))
                return kw;
            return type.Name.ToUpperInvariant();
        }
    }
}
