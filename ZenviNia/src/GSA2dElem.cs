/*
 * Holds two quadrilateral shell element types, a four-node and an eight-node one, that can be
 * built from an id, property and node array or parsed from a record's text fields. Parse splits
 * the record with StructObj.getFields and hands the list to the matching Fields method. That
 * method compares the first field, cut at its marker, case-insensitively against a keyword and
 * returns null on a mismatch or a null list. A matching record supplies the id, property, group,
 * nodes, rotation angle, the text after the marker and an optional dummy flag, and GetKeyword
 * supplies a keyword string for writing the element type.
 */
using ZenviNia;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.GSA;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Four-node shell element; mCornerCount holds the corner count used for the shape.
/// </summary>
internal class Quad4Elem : GSA2dElem
{
    internal Quad4Elem(int id, int prop, int[] nodes) : base(id, prop, nodes) {
        mElemType = ELEMTYPE.QUAD4;
        mCornerCount = 4;
    }

    /// <summary>
    /// Built from an existing finite element; mCornerCount is still forced to 4 here.
    /// </summary>
    internal Quad4Elem (IStructFiniteElement element) : base(element)
    {
        mCornerCount = 4;
    }

    internal static Quad4Elem Parse(string strDef)
    {
        return ParseQuad4Fields(StructObj.getFields(strDef));
    }

    internal static Quad4Elem ParseQuad4Fields(List<string> fields)
    {
        // The loop body always ends in break or return, so it runs at most once and only serves to
        // skip parsing for a null list or an unknown keyword.
        while (fields != null)
        {
            int status = string.Compare(TextParsing.TruncateAtMarker(fields[0]), EncodedStringTable.GetString(21550), true);
            if (status != 0)
                break;

            // Fields 1 to 3 hold the id, property and group, 4 to 7 the nodes and 8 the angle; a
            // missing or non-numeric field here throws, because nothing in this method catches it.
            int[] nodes = new int[] { int.Parse(fields[4]), int.Parse(fields[5]), int.Parse(fields[6]), int.Parse(fields[7]) };
            Quad4Elem elem = new Quad4Elem(int.Parse(fields[1]), int.Parse(fields[2]), nodes);
            elem.groupId = int.Parse(fields[3]);
            elem.RotationAngle = double.Parse(fields[8], ggBasic.ni);
            elem.extraText = TextParsing.GetTextAfterMarker(fields[0]);
            // The dummy token is optional: a 9-field record ends at the angle and stays non-dummy,
            // while a 10-field record has field 9 tested.
            if (fields.Count > 9)
            {
                if (string.Compare(fields[9], EncodedStringTable.GetString(21941), true) == 0)
                    elem.isDummy = true;
            }
            return elem;
        }
        return null;
    }

    internal override string GetKeyword()
    {
        return EncodedStringTable.GetString(22387);
    }
}

/// <summary>
/// Eight-node shell element; mCornerCount is 4, matching its four corner nodes.
/// </summary>
internal class Quad8Elem : GSA2dElem
{
    internal Quad8Elem(int id, int prop, int[] nodes) : base(id, prop, nodes) {
        mElemType = ELEMTYPE.QUAD8;
        mCornerCount = 4;
    }

    internal static Quad8Elem Parse(string strDef)
    {
        return ParseQuad8Fields(StructObj.getFields(strDef));
    }
    internal static Quad8Elem ParseQuad8Fields(List<string> fields)
    {
        while (fields != null)
        {
            int status = string.Compare(TextParsing.TruncateAtMarker(fields[0]), EncodedStringTable.GetString(21631), true);
            if (status != 0)
                break;

            int[] nodes = new int[] { int.Parse(fields[4]), int.Parse(fields[5]), int.Parse(fields[6]), int.Parse(fields[7]), int.Parse(fields[8]), int.Parse(fields[9]), int.Parse(fields[10]), int.Parse(fields[11]) };
            // Nodes take fields 4 to 11, so the angle moves to field 12 and the optional dummy
            // token to field 13; the group is set through GroupID here rather than the groupId
            // field.
            Quad8Elem elem = new Quad8Elem(int.Parse(fields[1]), int.Parse(fields[2]), nodes) { GroupID = int.Parse(fields[3]), RotationAngle = double.Parse(fields[12], ggBasic.ni) };
            elem.extraText = TextParsing.GetTextAfterMarker(fields[0]);
            if (fields.Count > 13)
            {
                if (string.Compare(fields[13], EncodedStringTable.GetString(21633), true) == 0)    
                    elem.isDummy = true;                 
            }
            return elem;
        }
        return null;
    }
    internal override string GetKeyword()
    {
        return EncodedStringTable.GetString(21675);
    }
}
