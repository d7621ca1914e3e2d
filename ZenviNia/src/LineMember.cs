/*
 * Models a line member record that is built through constructors or parsed from text fields, and
 * written back as one delimited record by ToString. ParseLineFieldsScaled tells two record layouts
 * apart by whether field 4 is an integer. In one layout the line type sits in field 3 and the
 * nodes start at field 4; in the other, field 3 holds a colour, field 4 the type, and field 22
 * chooses between two meshing layouts. Both layouts fill a LineAttributes with axis, restraint,
 * support and meshing values, and scale the support values by LoadScale over NodeScale. ToString
 * reads Attributes throughout, so a member must have attributes before it is written.
 */
using ZenviNia;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.GSA;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Text;

internal class LineMember : StructLine
{     
    /// <summary>
    /// Copy constructor; Attributes is assigned the same attribute object, so both lines share it.
    /// </summary>
    public LineMember(LineMember l) : base(l) 
    {
        Attributes = l.Attributes;
    }
    public LineMember(IStructLine l) : base(l) {}

    public LineMember() { }

    public LineMember(int nbr) : base(nbr, "") {}

    internal LineMember(int nbr, string name, LINETYPE lineType, int[] nodes, double rotation, LineAttributes attr)
    {
        objectId = nbr;
        objectName = name;
        LineType = lineType;
        NodeIndices = nodes;
        RotationAngle = rotation;
        // A null attr leaves Attributes unset, and ToString would then fail on Attributes.mAxisID.
        if (attr != null)
        {
            Attributes = attr;
            objectColor = attr.mCol;
        }
    }
    /// <summary>
    /// Unlike the longer constructor, this one assigns none of Attributes, objectColor or
    /// RotationAngle, so those keep what the implicit base constructor leaves.
    /// </summary>
    internal LineMember(int nbr, string name, LINETYPE lineType, int[] nodes)
    {
        objectId = nbr;
        objectName = name;
        LineType = lineType;
        NodeIndices = nodes;
    }
    internal static LineMember Parse(string str)
    {
        return ParseLineFields(StructObj.getFields(str));
    }
    /// <summary>
    /// Writes one record; the meshing fields differ between formats before and from v10.
    /// </summary>
    public override string ToString(GSAVersion ver)
    {
        string colour = LoadNameFromDocument();
        string s = EncodedStringTable.GetString(23268);
        // When analysisModel.IncludeHidden is set, extraText is rewritten in place, so the stored value
        // changes, not just the output.
        if (extraText != "" || analysisModel.IncludeHidden)
        {
            if (analysisModel.IncludeHidden)
                extraText = TextParsing.ReplaceMatchingToken(extraText, EncodedStringTable.GetString(23293), EncodedStringTable.GetString(23280));
            // Any extra text goes first, joined by its own separator, before the id and the
            // remaining fields are appended.
            s += EncodedStringTable.GetString(23286) + extraText;
        }
        // NodeIndices must hold at least three entries because NodeIndices[2] is always written.
        s += EncodedStringTable.GetString(23284) + objectId + EncodedStringTable.GetString(23284) + objectName + EncodedStringTable.GetString(23284) + colour + EncodedStringTable.GetString(23284) + LineType + EncodedStringTable.GetString(23284) + NodeIndices[0] + EncodedStringTable.GetString(23284) + NodeIndices[1] + EncodedStringTable.GetString(23284) + NodeIndices[2] + EncodedStringTable.GetString(23284) + RotationAngle.ToString(ggBasic.ni) + EncodedStringTable.GetString(23284) + Attributes.mAxisID + EncodedStringTable.GetString(23284) + FormatRestraint() + EncodedStringTable.GetString(23284) + FormatSupport() + EncodedStringTable.GetString(23284);
        // Before v10 the record ends with step definition, size, element count, ratio and tied
        // interface, and a zero ratio is written as 1, while a ratio of 2.5 stays 2.5. From v10 an
        // extra token comes first, and start and end element lengths take the place of size and
        // ratio.
        if (ver < GSAVersion.v10)
            s += Attributes.mStepDefinition + EncodedStringTable.GetString(23284) + Attributes.mSize.ToString(ggBasic.ni) + EncodedStringTable.GetString(23284) + Attributes.mNumElements + EncodedStringTable.GetString(23284) + (Attributes.mRatio == 0 ? 1 : Attributes.mRatio) + EncodedStringTable.GetString(23284) + Attributes.mTiedInterface;
        else
            s += EncodedStringTable.GetString(23310) + Attributes.mStepDefinition + EncodedStringTable.GetString(23284) + Attributes.mElemLenStart.ToString(ggBasic.ni) + EncodedStringTable.GetString(23284) + Attributes.mElemLenEnd.ToString(ggBasic.ni) + EncodedStringTable.GetString(23284) + Attributes.mNumElements + EncodedStringTable.GetString(23284) + Attributes.mTiedInterface;
        return s;
    }
    /// <summary>
    /// Writes the six restraint flags in the order X, Y, Z, XX, YY, ZZ, each as one of two tokens;
    /// this is the same order in which the parser reads them from six consecutive fields.
    /// </summary>
    string FormatRestraint()
    {
        StructNodeRestraint i = Attributes.mRestraint;
        return (i.X ? EncodedStringTable.GetString(24110) : EncodedStringTable.GetString(23384)) + EncodedStringTable.GetString(24098) + (i.Y ? EncodedStringTable.GetString(24110) : EncodedStringTable.GetString(23384)) + EncodedStringTable.GetString(24098) + (i.Z ? EncodedStringTable.GetString(24110) : EncodedStringTable.GetString(23384)) + EncodedStringTable.GetString(24098) + (i.XX ? EncodedStringTable.GetString(24110) : EncodedStringTable.GetString(23384)) + EncodedStringTable.GetString(24098) + (i.YY ? EncodedStringTable.GetString(24110) : EncodedStringTable.GetString(23384)) + EncodedStringTable.GetString(24098) + (i.ZZ ? EncodedStringTable.GetString(24110) : EncodedStringTable.GetString(23384));
    }
    /// <summary>
    /// Support values are written as stored, without dividing by the factor the parser multiplied
    /// them by, so a value of 2.5 read with a factor of 1000 is written back as 2500.
    /// </summary>
    string FormatSupport()
    {
        StructNodeSupport i = Attributes.mSupport;
        return i.X.ToString(ggBasic.ni) + EncodedStringTable.GetString(24127) + i.Y.ToString(ggBasic.ni) + EncodedStringTable.GetString(24127) + i.Z.ToString(ggBasic.ni) + EncodedStringTable.GetString(24127) + i.XX.ToString(ggBasic.ni) + EncodedStringTable.GetString(24127) + i.YY.ToString(ggBasic.ni) + EncodedStringTable.GetString(24127) + i.ZZ.ToString(ggBasic.ni);
    }

    internal static LineMember ParseLineFields(List<string> fields)
    {
        // Passes a default-constructed ScaleFactors, so the support factor is whatever its default
        // LoadScale and NodeScale produce.
        return ParseLineFieldsScaled(fields, new StructureModel.ScaleFactors());
    }

    internal static LineMember ParseLineFieldsScaled(List<string> fields, StructureModel.ScaleFactors scale)
    {
        // Runs at most once, because every path inside returns; the loop only turns a null list
        // into a null result.
        while (fields != null)
        {
            if (string.Compare(TextParsing.TruncateAtMarker(fields[0]), EncodedStringTable.GetString(24168), true) != 0)
                return null;
            int parsed;
            LineMember line = null;
            LineAttributes attr = new LineAttributes();
            // An integer in field 4 marks the layout in which the nodes start at field 4.
            // Otherwise field 4 is the type name and the later fields sit one place further on.
            // The parsed value itself is not used.
            if (int.TryParse(fields[4], out parsed))
            {
                // In this layout field 1 is the id, 2 the name, 3 the type, 7 the angle, 8 the
                // axis, 9 to 14 the restraint flags, 15 to 20 the supports, and 21 to 24 the step,
                // size, count and ratio; the tied interface is not read.
                int[] nodes = new int[] { int.Parse(fields[4]), int.Parse(fields[5]), int.Parse(fields[6]) };
                attr.mRestraint = new StructNodeRestraint((fields[9] == EncodedStringTable.GetString(24167)), (fields[10] == EncodedStringTable.GetString(24167)), (fields[11] == EncodedStringTable.GetString(24167)),
    (fields[12] == EncodedStringTable.GetString(24167)), (fields[13] == EncodedStringTable.GetString(24167)), (fields[14] == EncodedStringTable.GetString(24167)));
                // Each support value is multiplied by LoadScale divided by NodeScale; with
                // LoadScale 1000 and NodeScale 1, a field of 2.5 is stored as 2500.
                double sf = scale.LoadScale / scale.NodeScale;
                attr.mSupport = new StructNodeSupport(double.Parse(fields[15], ggBasic.ni) * sf, double.Parse(fields[16], ggBasic.ni) * sf, double.Parse(fields[17], ggBasic.ni) * sf, double.Parse(fields[18], ggBasic.ni) * sf, double.Parse(fields[19], ggBasic.ni) * sf, double.Parse(fields[20], ggBasic.ni) * sf);
                // A field matching the keyword token, compared case-insensitively, gives axis 0;
                // any other text must be an integer.
                attr.mAxisID = string.Compare(fields[8], EncodedStringTable.GetString(24165), true) == 0 ? 0 : attr.mAxisID = int.Parse(fields[8]);
                // As with the int and double parses, a name that is not in STEPDEFINITION makes
                // Enum.Parse throw out of this method, since nothing here catches it.
                attr.mStepDefinition = (STEPDEFINITION)Enum.Parse(typeof(STEPDEFINITION), fields[21]);
                attr.mSize = double.Parse(fields[22], ggBasic.ni);
                attr.mNumElements = int.Parse(fields[23]);
                attr.mRatio = double.Parse(fields[24], ggBasic.ni);
                line = new LineMember(int.Parse(fields[1]), fields[2], (LINETYPE)Enum.Parse(typeof(LINETYPE), fields[3]), nodes, double.Parse(fields[7], ggBasic.ni), attr);
            }
            else
            {
                // Here field 3 is a colour, 4 the type, 5 to 7 the nodes, 8 the angle, 9 the axis,
                // 10 to 15 the restraint flags and 16 to 21 the supports.
                attr.mCol = GwaColorParser.Parse(fields[3]);
                int[] nodes = new int[] { int.Parse(fields[5]), int.Parse(fields[6]), int.Parse(fields[7]) };
                attr.mAxisID = string.Compare(fields[9], EncodedStringTable.GetString(24165), true) == 0 ? 0 : int.Parse(fields[9]);
                attr.mRestraint = new StructNodeRestraint((fields[10] == EncodedStringTable.GetString(24167)), (fields[11] == EncodedStringTable.GetString(24167)), (fields[12] == EncodedStringTable.GetString(24167)),
    (fields[13] == EncodedStringTable.GetString(24167)), (fields[14] == EncodedStringTable.GetString(24167)), (fields[15] == EncodedStringTable.GetString(24167)));
                double sf = scale.LoadScale / scale.NodeScale;
                attr.mSupport = new StructNodeSupport(double.Parse(fields[16], ggBasic.ni) * sf, double.Parse(fields[17], ggBasic.ni) * sf, double.Parse(fields[18], ggBasic.ni) * sf, double.Parse(fields[19], ggBasic.ni) * sf, double.Parse(fields[20], ggBasic.ni) * sf, double.Parse(fields[21], ggBasic.ni) * sf);
                // Field 22 picks the meshing layout. One keyword means step, start and end
                // lengths, count and tied interface in fields 23 to 27. A second keyword leaves
                // all meshing values at the LineAttributes defaults. Any other text is itself the
                // step definition, followed by size, count, ratio and tied interface in fields 23
                // to 26.
                if (string.Compare(fields[22], EncodedStringTable.GetString(24205), true) == 0)
                {
                    attr.mStepDefinition = (STEPDEFINITION)Enum.Parse(typeof(STEPDEFINITION), fields[23]);
                    attr.mElemLenStart = double.Parse(fields[24], ggBasic.ni);
                    attr.mElemLenEnd = double.Parse(fields[25], ggBasic.ni);
                    attr.mNumElements = int.Parse(fields[26], ggBasic.ni);
                    attr.mTiedInterface = (LINETIEDINT)Enum.Parse(typeof(LINETIEDINT), fields[27]);
                }
                else if (string.Compare(fields[22], EncodedStringTable.GetString(16859), true) != 0)
                {
                    attr.mStepDefinition = (STEPDEFINITION)Enum.Parse(typeof(STEPDEFINITION), fields[22]);
                    attr.mSize = double.Parse(fields[23], ggBasic.ni);
                    attr.mNumElements = int.Parse(fields[24]);
                    attr.mRatio = double.Parse(fields[25], ggBasic.ni);
                    attr.mTiedInterface = (LINETIEDINT)Enum.Parse(typeof(LINETIEDINT), fields[26]);
                }
                line = new LineMember(int.Parse(fields[1]), fields[2], (LINETYPE)Enum.Parse(typeof(LINETYPE), fields[4]), nodes, double.Parse(fields[8], ggBasic.ni), attr);
                // Sets RotationAngle again to the same field 8 value the constructor already received.
                line.RotationAngle = double.Parse(fields[8], ggBasic.ni);
            }
            return line;
        }
        return null;
    }
}
