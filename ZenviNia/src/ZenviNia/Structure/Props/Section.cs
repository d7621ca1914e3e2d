/*
 * Sets objectId from field 1 when the first field, cut at its marker, equals "Section" ignoring
 * case.
 */
using System;
using System.Collections.Generic;

namespace ZenviNia.Structure.Props
{
    public class Section : StructPropSec
    {
        protected override void initFromFields(List<string> arrText)
        {
            if (String.Compare(TextParsing.TruncateAtMarker(arrText[0]), "Section", true) == 0)
                objectId = int.Parse(arrText[1]);
        }
    }
}
