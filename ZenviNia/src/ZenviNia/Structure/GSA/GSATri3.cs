/*
 * Defines three-node and six-node triangular shell elements that are built from an id, property
 * and node array or parsed from a record's fields. Each parser returns null for a null list, or
 * when the first field, cut at its marker, differs case-insensitively from its keyword. Otherwise
 * it reads the id, property, group, nodes, rotation angle, the text after the marker and an
 * optional dummy token.
 */
using ZenviNia;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.GSA;
using System.Collections.Generic;
using System.Text;

namespace ZenviNia.Structure.GSA
{
    /// <summary>
    /// Three-node shell element; mCornerCount is 3 for its three corners.
    /// </summary>
    public class GSATri3 : GSA2dElem
    {
        internal GSATri3(int id, int prop, int[] nodes) : base(id, prop, nodes) { mElemType = ELEMTYPE.TRI3; mCornerCount = 3; }

        /// <summary>
        /// This constructor leaves mElemType and mCornerCount to the base class.
        /// </summary>
        internal GSATri3(IStructFiniteElement tri) : base(tri) { }

        internal static GSATri3 Parse(string strDef)
        {
            return ParseTri3Fields(StructObj.getFields(strDef));
        }
        internal static GSATri3 ParseTri3Fields(List<string> fields)
        {
            // Runs at most once, since both break and return leave the loop; it only guards
            // against a null list and a wrong keyword.
            while (fields != null)
            {
                int status = string.Compare(TextParsing.TruncateAtMarker(fields[0]), EncodedStringTable.GetString(21687), true);
                if (status != 0)
                    break;

                // Fields 4 to 6 are the nodes and field 7 the angle; an 8-field record has no
                // dummy token and stays non-dummy.
                int[] nodes = new int[] { int.Parse(fields[4]), int.Parse(fields[5]), int.Parse(fields[6]) };
                GSATri3 elem = new GSATri3(int.Parse(fields[1]), int.Parse(fields[2]), nodes);
                // The group is written to the groupId field here, while the six-node parser sets
                // the GroupID property.
                elem.groupId = int.Parse(fields[3]);
                elem.RotationAngle = double.Parse(fields[7], ggBasic.ni);
                elem.extraText = TextParsing.GetTextAfterMarker(fields[0]);
                if (fields.Count > 8)
                {
                    if (string.Compare(fields[8], EncodedStringTable.GetString(22445), true) == 0)
                        elem.isDummy = true;
                }
                return elem;
            }
            return null;
        }
        internal override string GetKeyword()
        {
            return EncodedStringTable.GetString(22453);
        }
    }
}

/// <summary>
/// Six-node triangle record; mCornerCount is 3 for the corner nodes.
/// </summary>
internal class Tri6Elem : GSA2dElem
{
    internal Tri6Elem(int id, int prop, int[] nodes) : base(id, prop, nodes) { mElemType = ELEMTYPE.TRI6; mCornerCount = 3; }
    internal static Tri6Elem Parse(string strDef)
    {
        return ParseTri6Fields(StructObj.getFields(strDef));
    }
    internal static Tri6Elem ParseTri6Fields(List<string> fields)
    {
        while (fields != null)
        {
            int status = string.Compare(TextParsing.TruncateAtMarker(fields[0]), EncodedStringTable.GetString(22490), true);
            if (status != 0)
                break;

            // The corner nodes are in fields 4-6 and the mid-side nodes in 7-9; the angle is read
            // from 10.
            int[] nodes = new int[] { int.Parse(fields[4]), int.Parse(fields[5]), int.Parse(fields[6]), int.Parse(fields[7]), int.Parse(fields[8]), int.Parse(fields[9]) };
            Tri6Elem elem = new Tri6Elem(int.Parse(fields[1]), int.Parse(fields[2]), nodes) { GroupID = int.Parse(fields[3]), RotationAngle = double.Parse(fields[10], ggBasic.ni) };
            elem.extraText = TextParsing.GetTextAfterMarker(fields[0]);
            // A dummy token can only be present in field 11 once the count exceeds 11, so a record
            // of exactly 11 fields stays non-dummy.
            if (fields.Count > 11)
            {
                if (string.Compare(fields[11], EncodedStringTable.GetString(22502), true) == 0)
                    elem.isDummy = true;
            }
            return elem;
        }
        return null;
    }
    internal override string GetKeyword()
    {
        return EncodedStringTable.GetString(23272);
    }
}
