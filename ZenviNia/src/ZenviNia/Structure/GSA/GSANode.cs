/*
 * Reads node records from tab-delimited text lines and writes them back in two layouts chosen by
 * GSAVersion. CreateNodeFromFields picks the layout from field 0. A keyword with ".1" uses fixed
 * positions; the plain keyword walks optional marker-led groups for grid, axis, restraint, support
 * and extended data. Any other keyword goes to GridNode. Coordinates are multiplied by NodeScale,
 * and spring stiffness by LoadScale divided by NodeScale. ToString reads the virtual Position, so
 * a GridNode is written at its grid-transformed location.
 */
using Rhino.Geometry;
using System;
using System.Collections.Generic;

namespace ZenviNia.Structure.GSA
{
  public class GSANode : StructNode
  {
    #region Properties
    public GSANode() : base() { }
    public GSANode(int nodeID, double x, double y, double z) : this(nodeID, new Point3d(x, y, z)) { }
    public GSANode(int nodeID, double x, double y, double z, StructNodeRestraint arrRestraints) : this(nodeID, new Point3d(x, y, z), 0, arrRestraints, new StructNodeSupport()) { }
    public GSANode(int nodeID, double x, double y, double z, int ConstraintAxis, StructNodeRestraint arrRestraints, StructNodeSupport arrSpringStiffness) : this(nodeID, new Point3d(x, y, z), ConstraintAxis, arrRestraints, arrSpringStiffness) { }
    #endregion
    #region Constructors
    internal GSANode(int nodeId, string name, Point3d point) : base(nodeId, name, point) { }
    internal GSANode(int nodeId, Point3d point) : base(nodeId, point) { }
    internal GSANode(int nodeId, Point3d point, int axisIndex, StructNodeRestraint restraint, StructNodeSupport support) : base(nodeId, point, axisIndex, restraint, support) { }
    internal GSANode(StructNode node) : base(node) { }
    internal GSANode(IStructNode node) : base(node) { }
    /// <summary>
    /// After the base copy, brings over the GSA-specific values, so a GridNode made from a parsed
    /// GSANode keeps them.
    /// </summary>
    internal GSANode(GSANode node) : base(node)
    {
      mEdgeLength = node.mEdgeLength;
      mRadius = node.mRadius;
      mColRigidity = node.mColRigidity;
      SectionIndex = node.SectionIndex;
      ReleaseIndex = node.ReleaseIndex;
      StiffnessFactor = node.StiffnessFactor;
      Offset = node.Offset;
      Rotation = node.Rotation;
      HasExtendedData = node.HasExtendedData;
      mSpringProperty = node.mSpringProperty;
      mMassProperty = node.mMassProperty;
      mDamperProperty = node.mDamperProperty;
    }
    #endregion

    /// <summary>
    /// These values come from the extended group. HasExtendedData decides whether ToString writes
    /// them or a single table string.
    /// </summary>
    protected internal double mEdgeLength;
    protected internal double mRadius;
    protected internal ACCEPT mColRigidity;
    internal int SectionIndex, ReleaseIndex;
    internal double StiffnessFactor, Offset, Rotation;
    internal bool HasExtendedData;
    internal static GSANode Parse(StructureModel mb, string gwaDef)
    {
      List<string> strList = TextParsing.SplitTabDelimitedLine(gwaDef);
      if (strList.Count < 1)
        return null;
      return CreateNodeFromFields(mb, strList);
    }
    internal static GSANode CreateNodeFromFields(StructureModel mb, List<string> sl)
    {
      // i is the last valid field index, and each optional group returns early once the cursor
      // passes it. For example, a line of seven fields has i = 6; j starts at 7, so the node is
      // returned with only name, colour and coordinates.
      int i = sl.Count - 1;
      if (string.Compare(TextParsing.TruncateAtMarker(sl[0]), EncodedStringTable.GetString(21991), true) == 0)
      {
        int index = int.Parse(sl[1]);
        int axisIndex = 0;
        GSANode n;
        // A keyword with '.' at position 4 followed by '1' uses fixed positions. Coordinates are
        // in fields 2 to 4 and the axis in field 5. Restraint flags are in fields 6 to 11 and
        // spring stiffnesses in fields 12 to 17.
        if (sl[0].Length > 5 && sl[0][4] == '.' && sl[0][5] == '1')
        {
          StructNodeRestraint restraint = new StructNodeRestraint();
          StructNodeSupport springStiffness = new StructNodeSupport();
          // This count check is the only length test, so a line with a field 6 needs all eighteen
          // fields. Shorter lines keep the default restraint, default support and axis 0.
          if (sl.Count > restraintSeparatorIndex)
          {
            restraint.X = int.Parse(sl[restraintSeparatorIndex]) == 1;
            restraint.Y = int.Parse(sl[restraintSeparatorIndex + 1]) == 1;
            restraint.Z = int.Parse(sl[restraintSeparatorIndex + 2]) == 1;
            restraint.XX = int.Parse(sl[restraintSeparatorIndex + 3]) == 1;
            restraint.YY = int.Parse(sl[restraintSeparatorIndex + 4]) == 1;
            restraint.ZZ = int.Parse(sl[restraintSeparatorIndex + 5]) == 1;
            // For example, with LoadScale 1000 and NodeScale 1, a stiffness field of 2.5 becomes
            // 2500.
            double scaleUnit = mb.ScaleFactors2.LoadScale / mb.ScaleFactors2.NodeScale;
            springStiffness.X = double.Parse(sl[restraintSeparatorIndex + 6], ggBasic.ni) * scaleUnit;
            springStiffness.Y = double.Parse(sl[restraintSeparatorIndex + 7], ggBasic.ni) * scaleUnit;
            springStiffness.Z = double.Parse(sl[restraintSeparatorIndex + 8], ggBasic.ni) * scaleUnit;
            springStiffness.XX = double.Parse(sl[restraintSeparatorIndex + 9], ggBasic.ni) * scaleUnit;
            springStiffness.YY = double.Parse(sl[restraintSeparatorIndex + 10], ggBasic.ni) * scaleUnit;
            springStiffness.ZZ = double.Parse(sl[restraintSeparatorIndex + 11], ggBasic.ni) * scaleUnit;
            // Field 5 leaves the axis at 0 when it equals the table string, compared without case.
            // Any other text must parse as an integer.
            if (string.Compare(EncodedStringTable.GetString(23335), sl[5], true) != 0)
              axisIndex = int.Parse(sl[5]);
            Point3d p = new Point3d(double.Parse(sl[2], ggBasic.ni), double.Parse(sl[3], ggBasic.ni), double.Parse(sl[4], ggBasic.ni)) * mb.ScaleFactors2.NodeScale;
            n = new GSANode(int.Parse(sl[1]), p, axisIndex, restraint, springStiffness);
          }
          else
          {
            Point3d p = new Point3d(double.Parse(sl[2], ggBasic.ni), double.Parse(sl[3], ggBasic.ni), double.Parse(sl[4], ggBasic.ni)) * mb.ScaleFactors2.NodeScale;
            n = new GSANode(int.Parse(sl[1]), p, axisIndex, restraint, springStiffness);
          }
          return n;
        }
        // The full form has the name in field 2, the colour in field 3 and coordinates in fields 4
        // to 6. Optional groups start at field 7.
        Point3d x = new Point3d(double.Parse(sl[coordOffset], ggBasic.ni), double.Parse(sl[coordOffset + 1], ggBasic.ni), double.Parse(sl[coordOffset + 2], ggBasic.ni)) * mb.ScaleFactors2.NodeScale;
        n = new GSANode(index, sl[2], x) { Color = GwaColorParser.Parse(sl[colourIndex]) };
        n.extraText = TextParsing.GetTextAfterMarker(sl[0]);
        int j = locationSeparatorIndex;
        if (j > i)
          return n;
        // The cursor moves past this field whether or not it matches, so a non-grid value here is
        // consumed. A match copies the node into a GridNode with axis index and datum, then up to
        // two grid-line names.
        if (string.Compare(sl[j++], EncodedStringTable.GetString(22775), true) == 0)
        {
          GridNode gridNode = new GridNode(n);
          gridNode.AxisIndex = int.Parse(sl[j++]);
          gridNode.CoordDatum = (GridNode.GRIDNODECOORDDATUM)Enum.Parse(typeof(GridNode.GRIDNODECOORDDATUM), sl[j++]);
          if (j > i)
            return gridNode;
          gridNode.FirstGridLine = sl[j++];
          if (j > i)
            return gridNode;
          gridNode.SecondGridLine = sl[j++];
          n = gridNode;
        }
        if (j > i)
          return n;
        // An empty field ends parsing here. A non-numeric axis field is skipped and leaves the
        // axis unchanged.
        if (sl[j] == "")
          return n;
        int axis = 0;
        if (int.TryParse(sl[j++], out axis))
          n.axis = axis;
        if (j > i)
          return n;
        // A flag counts as set only when it parses to 1. Missing or non-numeric fields count as
        // unset, so a short line gives a partial restraint rather than an error.
        if (string.Compare(sl[j++], EncodedStringTable.GetString(22794), true) == 0)
        {
          bool b = false;
          bool bx = false, d = false, e = false, f = false, g = false;
          int a = 0;
          if (int.TryParse((j < sl.Count ? sl[j++] : ""), out a))
            b = a == 1;
          if (int.TryParse(j < sl.Count ? sl[j++] : "", out a))
            bx = a == 1;
          if (int.TryParse(j < sl.Count ? sl[j++] : "", out a))
            d = a == 1;
          if (int.TryParse(j < sl.Count ? sl[j++] : "", out a))
            e = a == 1;
          if (int.TryParse(j < sl.Count ? sl[j++] : "", out a))
            f = a == 1;
          if (int.TryParse(j < sl.Count ? sl[j++] : "", out a))
            g = a == 1;
          n.Restraint = new StructNodeRestraint(b, bx, d, e, f, g);
        }
        if (j > i)
          return n;
        // All six following numbers must be present; they are scaled like the stiffness above.
        if (string.Compare(sl[j++], EncodedStringTable.GetString(22807), true) == 0)
        {
          double scaleUnit = mb.ScaleFactors2.LoadScale / mb.ScaleFactors2.NodeScale;
          n.Support = new StructNodeSupport(double.Parse(sl[j++], ggBasic.ni) * scaleUnit, double.Parse(sl[j++], ggBasic.ni) * scaleUnit, double.Parse(sl[j++], ggBasic.ni) * scaleUnit, double.Parse(sl[j++], ggBasic.ni) * scaleUnit, double.Parse(sl[j++], ggBasic.ni) * scaleUnit, double.Parse(sl[j++], ggBasic.ni) * scaleUnit);
        }
        // Returns when the marker field would be the last field, so the extended group is tried
        // only if something follows it.
        if (j >= i)
          return n;
        // Reads seven values in order: edge length, radius, column rigidity, section index,
        // release index, offset and rotation.
        if (string.Compare(sl[j++], EncodedStringTable.GetString(22816), true) == 0)
        {
          n.HasExtendedData = true;
          n.mEdgeLength = double.Parse(sl[j++], ggBasic.ni);
          n.mRadius = double.Parse(sl[j++], ggBasic.ni);
          n.mColRigidity = (ACCEPT)Enum.Parse(typeof(ACCEPT), sl[j++]);
          n.SectionIndex = int.Parse(sl[j++]);
          n.ReleaseIndex = int.Parse(sl[j++]);
          n.Offset = double.Parse(sl[j++], ggBasic.ni);
          n.Rotation = double.Parse(sl[j++], ggBasic.ni);
        }
        return n;
      }
      // The grid-node parser returns null when its own keyword does not match either.
      return GridNode.CreateGridNodeFromFields(sl, mb);
    }
    const int colourIndex = 3, coordOffset = 4, restraintSeparatorIndex = 6, locationSeparatorIndex = 7;
    protected virtual string gridString() { return EncodedStringTable.GetString(23675); }
    public override string ToString(GSAVersion version)
    {
      Point3d pt = Position;
      string name = LoadNameFromDocument();
      // The header differs between versions above v6 and the rest. extraText is appended when
      // present or when hidden data is included.
      string str = version > GSAVersion.v6 ? EncodedStringTable.GetString(23729) : EncodedStringTable.GetString(23736);
      if (!string.IsNullOrEmpty(extraText) || (analysisModel != null && analysisModel.IncludeHidden))
      {
        // With IncludeHidden set, one token in the kept extra text is swapped before writing, and this
        // changes extraText on the node itself.
        if (analysisModel != null && analysisModel.IncludeHidden)
          extraText = TextParsing.ReplaceMatchingToken(extraText, EncodedStringTable.GetString(23754), EncodedStringTable.GetString(23771));
        str += EncodedStringTable.GetString(24489) + extraText;
      }
      string sep = EncodedStringTable.GetString(24496);
      str += sep + objectId.ToString() + sep + objectName + sep + name + sep + pt.X.ToString(ggBasic.ni) + sep + pt.Y.ToString(ggBasic.ni) + sep + pt.Z.ToString(ggBasic.ni) + sep;
      if (version > GSAVersion.v6)
      {
        string rest = "";
        StructNodeRestraint r = Restraint;
        // Above v6, the restraint is one token per set direction, with no separator between
        // tokens. A null restraint gives an empty field.
        if (r != null)
          rest = (r.X ? EncodedStringTable.GetString(16412) : "") + (r.Y ? EncodedStringTable.GetString(16402) : "") + (r.Z ? EncodedStringTable.GetString(17252) : "") + (r.XX ? EncodedStringTable.GetString(17274) : "") + (r.YY ? EncodedStringTable.GetString(17339) : "") + (r.ZZ ? EncodedStringTable.GetString(17336) : "");
        str += rest + sep + axis.ToString() + sep + mLocalElementSize.ToString() + sep + mSpringProperty.ToString() + sep + mMassProperty.ToString() + sep + mDamperProperty.ToString();
        return str;
      }
      str += gridString();
      str += axis.ToString() + sep;
      // Because + binds tighter than ?:, the trailing separator belongs only to the non-null
      // branch.
      str += Restraint == null ? EncodedStringTable.GetString(17985) : EncodedStringTable.GetString(17341) + restraintToString() + sep;
      str += Support == null ? EncodedStringTable.GetString(18140) : EncodedStringTable.GetString(18016) + supportToString() + sep;
      if (HasExtendedData)
        str += EncodedStringTable.GetString(18156) + mEdgeLength.ToString(ggBasic.ni) + sep + mRadius.ToString(ggBasic.ni) + sep + mColRigidity.ToString() + sep + SectionIndex.ToString() + sep + StiffnessFactor.ToString(ggBasic.ni) + sep + Offset.ToString(ggBasic.ni) + sep + Rotation.ToString(ggBasic.ni);
      else
        str += EncodedStringTable.GetString(18964);
      return str;
    }
  }
}
