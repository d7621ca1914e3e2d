/*
 * Defines three model-level records: assemblies, tolerances and locations. Each is written as one
 * text line, and assemblies and locations can also be read back from a split line. Assembly
 * parsing fills the constructor from fixed field positions and always sets the point definition to
 * POINTS, with a count of 10 unless the line supplies one.
 */
using System.Collections.Generic;

namespace ZenviNia.Structure.GSA
{
  /// <summary>Gsa 10.2 Assembly, corresponds to the object defined using ASSEMBLY keyword</summary>
  public class GsaAssembly : StructObj
  {
    public GsaAssembly() { }
    internal GsaAssemblyType AssemblyType;
    internal string Attributes = "";
    internal int NodeAId, NodeBId, NodeCId;
    internal string Description = "";
    internal double Length, Depth;
    internal GsaAssemblyCurveType CurveType;
    internal GsaAssemblyPointDefinition PointDefinition;
    internal int PointCount;
    internal double Weight;
    internal GsaAssembly(int id, string name, GsaAssemblyType type, string attributes, int nodeA, int nodeB, int nodeC, string description, int pointCount) { objectId = id; objectName = name; AssemblyType = type; Attributes = attributes; NodeAId = nodeA; NodeBId = nodeB; NodeCId = nodeC; Description = description; this.PointDefinition = GsaAssemblyPointDefinition.POINTS; this.PointCount = pointCount; }

    public override string ToString(GSAVersion version)
    {
      string r = EncodedStringTable.GetString(22353);
      // analysisModel must be non-null here, since IncludeHidden is read directly. With
      // IncludeHidden set, the token swap also changes extraText on the object.
      if (extraText != "" || analysisModel.IncludeHidden)
      {
        if (analysisModel.IncludeHidden)
          extraText = TextParsing.ReplaceMatchingToken(extraText, EncodedStringTable.GetString(22382), EncodedStringTable.GetString(22374));
        r += EncodedStringTable.GetString(22399) + extraText;
      }
      string sep = EncodedStringTable.GetString(22397);
      // The list attribute is formatted for the version, and curve type and point definition are
      // joined by their own table string. The count is written only for POINTS; otherwise the last
      // field is empty.
      return r + sep + objectId.ToString() + sep + objectName + sep + AssemblyType.ToString() + sep + formatListAttribute(version, Attributes) + sep + NodeAId.ToString() + sep + NodeBId.ToString() + sep + NodeCId.ToString() + sep + Description + sep + Length.ToString(ggBasic.ni) + sep + Depth.ToString(ggBasic.ni) + sep + CurveType.ToString() + EncodedStringTable.GetString(22402) + PointDefinition.ToString() + sep + (PointDefinition == GsaAssemblyPointDefinition.POINTS ? PointCount.ToString() : "");
    }
    internal static GsaAssembly Parse(string str)
    {
      return CreateAssemblyFromFields(getFields(str));
    }

    //ASSEMBLY|num|name|type|list|nx|ny|nz|reference|xOffset|yOffset|curveType|pointDefinition|numberPoints
    internal static GsaAssembly CreateAssemblyFromFields(List<string> sl)
    {
      if (sl != null && string.Compare(TextParsing.TruncateAtMarker(sl[0]), EncodedStringTable.GetString(22511), true) == 0)
      {
        GsaAssemblyType type;
        // A type name that does not parse leaves the enum's zero value instead of throwing.
        System.Enum.TryParse(sl[3], out type);
        // For example, a line of 14 fields whose field 12 equals the table string takes its count
        // from field 13. Any other line keeps 10.
        int np = 10;
        if (sl.Count > 13 && sl[12] == EncodedStringTable.GetString(22530))
          np = int.Parse(sl[13]);

        // At least nine fields are needed, and fields 1 and 5 to 7 must parse as integers, or this
        // throws.
        return new GsaAssembly(int.Parse(sl[1]), sl[2], type, sl[4], int.Parse(sl[5]), int.Parse(sl[6]), int.Parse(sl[7]), sl[8], np);
      }
      return null;
    }
  }
  /// <summary>Gsa 10.2 Tolerance, corresponds to the object defined using TOL keyword</summary>
  public class GsaTolerance
  {
    internal double ElementTolerance, NodeCoincidenceTol, LengthTolerance, AngleTolerance, ForceTolerance, MomentTolerance, StressTolerance, StrainTolerance, DisplacementTolerance, RotationTolerance;
    public GsaTolerance(double nodeCoincedenceTol) { this.NodeCoincidenceTol = nodeCoincedenceTol; }

    public override string ToString()
    {
      // Only the node coincidence tolerance appears in the output, between two fixed strings.
      return EncodedStringTable.GetString(22545) + NodeCoincidenceTol.ToString(ggBasic.ni) + EncodedStringTable.GetString(22590);
    }
  }
  /// <summary>Gsa 10.2 Location, corresponds to the object defined using LOCATION keyword</summary>
  public class GsaLocation
  {
    public GsaLocation() { }
    public GsaLocation(double northAngle, double elevation, string country, double latitude, double longitude) { NorthAngle = northAngle; Elevation = elevation; this.Country = country; this.Latitude = latitude; this.Longitude = longitude; }
    internal double NorthAngle, Elevation, Latitude, Longitude;
    internal string Country;
    public override string ToString()
    {
      // Values are written in the order CreateLocationFromFields reads them.
      return EncodedStringTable.GetString(22632) + NorthAngle.ToString(ggBasic.ni) + EncodedStringTable.GetString(22653) + Elevation.ToString(ggBasic.ni) + EncodedStringTable.GetString(22653) + Country + EncodedStringTable.GetString(22653) + Latitude.ToString(ggBasic.ni) + EncodedStringTable.GetString(22653) + Longitude.ToString(ggBasic.ni);
    }
    internal static GsaLocation Parse(string str)
    {
      return CreateLocationFromFields(StructObj.getFields(str));
    }
    //LOCATION|northAngle|elevation|country|latitude|longitude
    internal static GsaLocation CreateLocationFromFields(List<string> sl)
    {
      // A null list or a wrong keyword gives null. A matching line needs numeric fields 1, 2, 4
      // and 5 plus field 3, or it throws.
      if (sl == null) return null;
      if (string.Compare(TextParsing.TruncateAtMarker(sl[0]), EncodedStringTable.GetString(22675), true) != 0)
        return null;
      return new GsaLocation(double.Parse(sl[1], ggBasic.ni), double.Parse(sl[2], ggBasic.ni), sl[3], double.Parse(sl[4], ggBasic.ni), double.Parse(sl[5], ggBasic.ni));
    }
  }
}
