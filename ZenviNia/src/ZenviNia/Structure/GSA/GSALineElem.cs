/*
 * Defines the general two-node line element and its parser, plus several fixed-type elements:
 * generic, ground, link and damper line elements, and single-node mass and ground spring elements.
 * FromFields checks that the first field, cut at its marker, names an allowed line type after its
 * first three characters. It then creates a bare element and lets initFromFields read the fields
 * with a moving index whose layout depends on the type. Mass and ground spring elements parse
 * their own fixed layout and, like several other types here, return their stored objectId and
 * report no Brep geometry.
 */
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.GSA;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ZenviNia.Structure.GSA
{
    public class GSALineElem : GSAElement
    {
        /// <summary>
        /// Passes the two nodes as one array to the base and sets the type to BEAM; subclasses
        /// reset mElemType after this runs.
        /// </summary>
        public GSALineElem(int id, int prop, int nodeA, int nodeB) : base(id, prop, new int[] { nodeA, nodeB })
        {
            mElemType = ELEMTYPE.BEAM;
        }
        internal GSALineElem() : base()
        {
        }
        internal GSALineElem(int id) : base(id)
        {
        }

        internal GSALineElem(IStructBeam beam) : base(beam)
        {
        }

        internal static GSALineElem CreateFromId(int id)
        {
            return new GSALineElem(id);
        }

        internal static GSALineElem Parse(string strDef, StructureModel sm)
        {
            return FromFields(ZenviNia.Structure.StructObj.getFields(strDef), sm);
        }

        internal static GSALineElem FromFields(List<string> fields, StructureModel model)
        {
            while (fields != null)
            {
                string keyword = TextParsing.TruncateAtMarker(fields[0]);
                // Any exception raised below, such as a non-numeric or missing field in
                // initFromFields, is swallowed and the record yields null.
                try
                {
                    // Keywords of three characters or fewer cannot carry a type name after the
                    // three-character prefix, so they are rejected.
                    if (keyword.Length > 3)
                    {
                        ELEMTYPE elemType;
                        // This Enum.TryParse overload matches names case-sensitively and also
                        // accepts numeric text, so a number still has to pass the type check
                        // below.
                        if (Enum.TryParse(keyword.Substring(3), out elemType))
                        {
                            // Only seven types are accepted here; a record naming another
                            // ELEMTYPE, such as LINK, DAMPER or GROUND, returns null.
                            if (elemType != ELEMTYPE.BEAM && elemType != ELEMTYPE.COLUMN && elemType != ELEMTYPE.STRUT && elemType != ELEMTYPE.TIE && elemType != ELEMTYPE.SPACER && elemType != ELEMTYPE.CABLE && elemType != ELEMTYPE.SPRING)
                                return null;
                            // The result is a plain GSALineElem even for CABLE, because the type
                            // is held in mElemType rather than chosen by subclass.
                            GSALineElem element = new GSALineElem();
                            element.initFromFields(fields);
                            return element;
                        }
                    }
                }
                catch (Exception)
                { }
                return null;
            }
            return null;
        }

        protected override void initFromFields(List<string> fields)
        {
            mElemType = (ELEMTYPE)Enum.Parse(typeof(ELEMTYPE), TextParsing.TruncateAtMarker(fields[0]).Substring(3));
            // Field 1 is the id, 2 the property, 3 the group, and 4 and 5 the nodes; after these,
            // index points at field 6.
            int index = 1;
            objectId = int.Parse(fields[index++]);
            Property = int.Parse(fields[index++]);
            groupId = int.Parse(fields[index++]);
            NodeIndices = new int[] { int.Parse(fields[index]), int.Parse(fields[index + 1]) };
            index += 2;

            // Spacer and cable records carry no orientation node or angle, so their optional dummy
            // token sits at field 6 instead of field 8. For example, a 9-field BEAM record tests
            // field 8, while a 7-field CABLE record tests field 6.
            if (mElemType != ELEMTYPE.SPACER && mElemType != ELEMTYPE.CABLE)
            {
                OrientationNode = int.Parse(fields[index++]);
                RotationAngle = double.Parse(fields[index++], ggBasic.ni);
            }
            // Fields after the dummy position are ignored.
            if (index < fields.Count)
            {
                string toke = fields[index++];
                if (string.Compare(toke, EncodedStringTable.GetString(18240), true) == 0)
                {
                    isDummy = true;
                }
            }

            extraText = TextParsing.GetTextAfterMarker(fields[0]);
        }

        internal override string GetKeyword()
        {
            // Appends the enum name of mElemType to a prefix string, so the keyword changes with
            // the type; for a cable it ends in CABLE.
            return EncodedStringTable.GetString(19093) + mElemType.ToString();
        }
    }
}

internal class GenericLineElem : GSALineElem
{
    public GenericLineElem() : base()
    { }
    internal GenericLineElem(int id) : base(id)
    { }
    /// <summary>
    /// Lets the caller choose any element type, replacing the BEAM that the base constructor set.
    /// </summary>
    internal GenericLineElem(int id, ELEMTYPE elemType, int prop, int nodeA, int nodeB) : base(id, prop, nodeA, nodeB)
    {
        mElemType = elemType;
    }

    internal override int GetObjectId(Rhino.RhinoDoc doc)
    {
        return objectId;
    }
}

internal class MassElem : GSAElement
{
    internal MassElem(int id, int prop, int node) : base(id, prop, new int[] { node }) { mElemType = ELEMTYPE.MASS; }
    internal static MassElem Parse(string str)
    {
        return ParseMassFields(ZenviNia.Structure.StructObj.getFields(str));
    }
    internal static MassElem ParseMassFields(List<string> fields)
    {
        while (fields != null)
        {
            if (string.Compare(TextParsing.TruncateAtMarker(fields[0]), EncodedStringTable.GetString(19290), true) == 0)
            {
                // Reads the id from field 1, property from 2, group from 3 and the single node
                // from 4, with field 5 as an optional dummy token. The group is set through both
                // GroupID and groupId, and the flag goes to Dummy rather than isDummy.
                return new MassElem(int.Parse(fields[1]), int.Parse(fields[2]), int.Parse(fields[4])) { GroupID = int.Parse(fields[3]), Dummy = fields.Count > 5 ? string.Compare(fields[5], EncodedStringTable.GetString(19336), true) == 0 : false, groupId = int.Parse(fields[3]), extraText = TextParsing.GetTextAfterMarker(fields[0]) };
            }
            return null;
        }
        return null;
    }

    internal override bool baked(Rhino.RhinoDoc doc, int index)
    {
        return false;
    }

    internal override int GetObjectId(Rhino.RhinoDoc doc)
    {
        return objectId;
    }
    internal override bool HasBrepGeometry()
    {
        return false;
    }
}

/// <summary>
/// Single-node spring to ground.
/// </summary>
internal class GroundSpringElem : GSAElement
{
    internal GroundSpringElem(int id, int prop, int node) : base(id, prop, new int[] { node }) { mElemType = ELEMTYPE.GRD_SPRING; }
    internal static GroundSpringElem Parse(string str)
    {
        return ParseGroundSpringFields(ZenviNia.Structure.StructObj.getFields(str));
    }
    internal static GroundSpringElem ParseGroundSpringFields(List<string> fields)
    {
        while (fields != null)
        {
            if (string.Compare(TextParsing.TruncateAtMarker(fields[0]), EncodedStringTable.GetString(19829), true) == 0)
            {
                // Uses the same field layout as the mass element: id, property, group and node,
                // then an optional dummy token in field 5.
                return new GroundSpringElem(int.Parse(fields[1]), int.Parse(fields[2]), int.Parse(fields[4])) { GroupID = int.Parse(fields[3]), Dummy = fields.Count > 5 ? string.Compare(fields[5], EncodedStringTable.GetString(19864), true) == 0 : false, groupId = int.Parse(fields[3]), extraText = TextParsing.GetTextAfterMarker(fields[0]) };
            }
            return null;
        }
        return null;
    }

    internal override bool baked(Rhino.RhinoDoc doc, int index)
    {
        return false;
    }

    internal override int GetObjectId(Rhino.RhinoDoc doc)
    {
        return objectId;
    }
    internal override bool HasBrepGeometry()
    {
        return false;
    }
}

internal class GroundLineElem : GSALineElem
{
    /// <summary>
    /// The second node is passed as 0, so the two-node base holds the given node followed by a 0
    /// entry.
    /// </summary>
    internal GroundLineElem(int id, int prop, int node) : base(id, prop, node, 0) { mElemType = ELEMTYPE.GROUND; }

    internal override int GetObjectId(Rhino.RhinoDoc doc)
    {
        return objectId;
    }
    internal override bool HasBrepGeometry()
    {
        return false;
    }
    protected override Rhino.Geometry.Brep getBrepWorker(bool accurate)
    {
        return null;
    }
    internal override Rhino.Geometry.Mesh GetMesh() 
    {
        return null;
    }
}

internal class LinkLineElem : GSALineElem
{
    internal LinkLineElem(int id, int prop, int nodeA, int nodeB) : base(id, prop, nodeA, nodeB) {
        mElemType = ELEMTYPE.LINK;
    }

    internal override int GetObjectId(Rhino.RhinoDoc doc)
    {
        return objectId;
    }
    internal override bool HasBrepGeometry()
    {
        return false;
    }
    protected override Rhino.Geometry.Brep getBrepWorker(bool accurate)
    {
        return null;
    }
    internal override Rhino.Geometry.Mesh GetMesh()
    {
        return null;
    }
}

internal class DamperLineElem : GSALineElem
{
    internal DamperLineElem(int id, int prop, int nodeA, int nodeB) : base(id, prop, nodeA, nodeB) {
        mElemType = ELEMTYPE.DAMPER;
    }

    internal override int GetObjectId(Rhino.RhinoDoc doc)
    {
        return objectId;
    }
    internal override bool HasBrepGeometry()
    {
        return false;
    }
    protected override Rhino.Geometry.Brep getBrepWorker(bool accurate)
    {
        return null;
    }
    internal override Rhino.Geometry.Mesh GetMesh()
    {
        return null;
    }
}
