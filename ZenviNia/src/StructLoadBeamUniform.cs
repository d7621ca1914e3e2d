/*
 * Reads and writes a LOAD_GRID_LINE text record holding a direction, a start value loadValue and
 * an end value EndLoad for a list of elements. ParseFromList builds the object from split fields,
 * and ToString writes them back, adding the name field only for versions after v8_6.
 */
using System;
using System.Windows.Forms;
using Rhino.Geometry;
using System.Collections.Generic;
using ZenviNia;
using ZenviNia.Ifc;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLoads;
using ZenviNia.Structure.Elements;

/// <summary>Distributed loading (per unit length) on beam elements</summary>
internal class StructLoadBeamUniform : StructLoadDist, IStructDistributedLoad
{
    /// <summary>
    /// Second load value, filled from the constructor's last argument and written after loadValue.
    /// </summary>
    internal double EndLoad;
    public StructLoadBeamUniform() { }
    internal StructLoadBeamUniform(string list, int caseID, AxisReference axis, bool projected, DIRECTION dir, double load, double a) : base(list, caseID, axis, projected, dir, load)
    {
        EndLoad = a;
    }
    internal static StructLoadBeamUniform Parse(string str) => ParseFromList(StructObj.getFields(str), new StructureModel.ScaleFactors());
    internal static StructLoadBeamUniform ParseFromList(List<string> fields, StructureModel.ScaleFactors scale)
    {
        // The match ignores case and any text after the marker; that text goes to extraText.
        if (fields != null && string.Compare(TextParsing.TruncateAtMarker(fields[0]), "LOAD_GRID_LINE", true) == 0)
        {
            // Eight fields is the unnamed form, with the list first. Any other count puts a name
            // in fields[1] and shifts the rest by one.
            if (fields.Count == 8)
                return new StructLoadBeamUniform(fields[1], int.Parse(fields[2]), (AxisReference)Enum.Parse(typeof(AxisReference), fields[3]), (ACCEPT)Enum.Parse(typeof(ACCEPT), fields[4]) == ACCEPT.YES, (DIRECTION)Enum.Parse(typeof(DIRECTION), fields[5]), double.Parse(fields[6], ggBasic.ni), double.Parse(fields[7], ggBasic.ni)) { extraText = TextParsing.GetTextAfterMarker(fields[0]) };
            else
                return new StructLoadBeamUniform(fields[2], int.Parse(fields[3]), (AxisReference)Enum.Parse(typeof(AxisReference), fields[4]), (ACCEPT)Enum.Parse(typeof(ACCEPT), fields[5]) == ACCEPT.YES, (DIRECTION)Enum.Parse(typeof(DIRECTION), fields[6]), double.Parse(fields[7], ggBasic.ni), double.Parse(fields[8], ggBasic.ni)) { extraText = TextParsing.GetTextAfterMarker(fields[0]), Name = fields[1] };
        }
        return null;
    }
    /// <summary>Returns string representation for inclusion in GSA text file</summary>
    /// <returns>string representation for inclusion in GSA text file</returns>
    public override string ToString(GSAVersion version)
    {
        string str = "SET,LOAD_GRID_LINE";
        if (extraText != "" || analysisModel.IncludeHidden)
        {
            // IncludeHidden strips the "REF = " token from the stored extraText and forces the
            // extra text field out even when it is empty.
            if (analysisModel.IncludeHidden)
                extraText = TextParsing.ReplaceMatchingToken(extraText, "REF = ", "");
            str += "," + extraText;
        }
        // Versions up to v8_6 get no name field, giving the eight-field form that the first branch
        // of ParseFromList reads.
        if (version > GSAVersion.v8_6)
            str += "," + objectName;
        return str + "," + listString(version) + "," + caseId.ToString() + "," + AxisLabel()  + "," + (mProjected ? ACCEPT.YES.ToString() : ACCEPT.NO.ToString()) + "," + mDir.ToString() + "," + loadValue.ToString(ggBasic.ni) + "," + EndLoad.ToString(ggBasic.ni);
    }
}
