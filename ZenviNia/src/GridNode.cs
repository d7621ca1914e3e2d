/*
 * Models a node whose stored coordinates are placed relative to grid data in the analysis model. A
 * grid plane chosen by AxisIndex supplies the elevation and orientation. With the INTERSECTION
 * datum, the crossing of two named grid lines supplies the plan origin. Parse splits a line into
 * fields, and CreateGridNodeFromFields builds the node; position, axis, restraint and support come
 * from an existing GSANode in the model when there is one. Position applies the grid transform on
 * every read, so its result depends on the model's grid planes and lines at that moment.
 */
using ZenviNia;
using ZenviNia.Structure;
using ZenviNia.Structure.GSA;
using Rhino.Geometry;
using System;
using System.Collections.Generic;

internal class GridNode : GSANode
{
  /// <summary>
  /// INTERSECTION has value 0, so a node whose CoordDatum is never set uses the grid-line
  /// intersection.
  /// </summary>
  protected internal enum GRIDNODECOORDDATUM { INTERSECTION = 0, ORIGIN }
  protected internal string FirstGridLine;
  protected internal string SecondGridLine;
  protected internal GRIDNODECOORDDATUM CoordDatum;
  protected internal int AxisIndex;
  internal GridNode(int nodeId, Point3d point, int axisIndex, StructNodeRestraint restraint, StructNodeSupport support) : base(nodeId, point, axisIndex, restraint, support) { }
  internal GridNode(GSANode node) : base(node) { }
  internal GridNode(string name, int nodeId, int axisIndex, GRIDNODECOORDDATUM datum, string firstGridLine, string secondGridLine, double edgeLength, double radius, ACCEPT colRigidity)
  {
    objectName = name;
    objectId = nodeId;
    AxisIndex = axisIndex;
    CoordDatum = datum;
    FirstGridLine = firstGridLine;
    SecondGridLine = secondGridLine;
    mEdgeLength = edgeLength;
    mRadius = radius;
    mColRigidity = colRigidity;
  }
  internal GridNode(string name, int nodeId, int axisIndex, GRIDNODECOORDDATUM datum, string firstGridLine, string secondGridLine, double edgeLength, double radius, ACCEPT colRigidity, Point3d p) : base(nodeId, p)
  {
    objectName = name;
    AxisIndex = axisIndex;
    CoordDatum = datum;
    FirstGridLine = firstGridLine;
    SecondGridLine = secondGridLine;
    mEdgeLength = edgeLength;
    mRadius = radius;
    mColRigidity = colRigidity;
  }
  internal static GridNode Parse(string strDef, StructureModel model)
  {
    List<string> strList = TextParsing.SplitTabDelimitedLine(strDef);
    // An empty split yields null. CreateGridNodeFromFields also returns null when the keyword does
    // not match.
    if (strList.Count < 1)
      return null;
    return CreateGridNodeFromFields(strList, model);
  }

  internal static GridNode CreateGridNodeFromFields(List<string> fields, StructureModel model)
  {
    // The keyword test ignores case and any marker suffix on field 0; that suffix is kept as
    // extraText. Fields 1 to 9 must all be present and parse, or an exception is thrown.
    if (string.Compare(TextParsing.TruncateAtMarker(fields[0]), EncodedStringTable.GetString(19129), true) == 0)
    {
      int index = int.Parse(fields[1]);
      StructNode sn = new GSANode(index, new Point3d());
      // With a model, the model's node at that index supplies the position, axis, restraint and
      // support. Without a model, or when that slot is null, a node at the origin is used.
      if (model != null)
        sn = model.Analysis.GsaNodes[index];
      if (sn == null)
        sn = new GSANode(index, new Point3d());
      Point3d p = sn.Position;
      GridNode result = new GridNode(sn.objectId, p, sn.axis, sn.Restraint, sn.Support)
      {
        objectName = fields[2],
        AxisIndex = int.Parse(fields[3]),
        CoordDatum = (GRIDNODECOORDDATUM)Enum.Parse(typeof(GRIDNODECOORDDATUM), fields[4]),
        FirstGridLine = fields[5],
        SecondGridLine = fields[6],
        mEdgeLength = double.Parse(fields[7], ggBasic.ni),
        mRadius = double.Parse(fields[8], ggBasic.ni),
        mColRigidity = (ACCEPT)Enum.Parse(typeof(ACCEPT), fields[9]),
        extraText = TextParsing.GetTextAfterMarker(fields[0]),
      };
      return result;
    }
    return null;
  }

  internal override Point3d Position
  {
    get
    {
      // Treats mPt as local grid coordinates and transforms a copy, so mPt itself is unchanged.
      // The setter forwards the value to the base setter untouched.
      double a = mPt.X;
      double b = mPt.Y;
      double c = mPt.Z;
      Point3d pt = new Point3d(a, b, c);
      pt.Transform(GetGridTransform());
      return pt;
    }
    set
    {
      base.Position = value;
    }
  }

  protected Transform GetGridTransform()
  {
    // Starts from world XY at height 0. A grid plane is used only when AxisIndex is between 1 and
    // GridPlanes.Last and its slot is non-null, so AxisIndex 0 keeps world XY at height 0.
    Plane localPlane = Plane.WorldXY;
    double grid_z = 0;
    if (AxisIndex <= analysisModel.Analysis.GridPlanes.Last && AxisIndex != 0 && analysisModel.Analysis.GridPlanes[AxisIndex] != null)
    {
      grid_z = analysisModel.Analysis.GridPlanes[AxisIndex].Elevation; StructAxis grid_axis = analysisModel.Analysis.GridPlanes[AxisIndex].Axis;
      if (grid_axis != null)
        localPlane = grid_axis.axisPlane;
      // Only the height of the origin is replaced, by the plane's elevation. X and Y stay those of
      // the axis plane, or 0 when the plane has no axis.
      localPlane.Origin = new Point3d(localPlane.OriginX, localPlane.OriginY, grid_z);
    }
    if (CoordDatum == GRIDNODECOORDDATUM.INTERSECTION)
    {
      Curve gridA = null;
      Curve gridB = null;
      int last = analysisModel.Analysis.GridLines.Last;
      // Names are compared without case. If several grid lines share a name, the last one found
      // wins.
      for (int i = 1; i <= last; i++)
      {
        StructGridLine sgl = analysisModel.Analysis.GridLines[i];
        if (sgl != null)
        {
          if (String.Compare(FirstGridLine, sgl.objectName, true) == 0)
            gridA = sgl.getCurve(false);
          if (String.Compare(SecondGridLine, sgl.objectName, true) == 0)
            gridB = sgl.getCurve(false);
        }
      }
      if (gridA != null && gridB != null)
      {
        // Only the first intersection is used, and its Z is replaced by grid_z. For example, lines
        // crossing at (5, 10) on a plane at elevation 3 give the origin (5, 10, 3). If either line
        // is missing or they do not cross, the earlier origin stays.
        Rhino.Geometry.Intersect.CurveIntersections c = Rhino.Geometry.Intersect.Intersection.CurveCurve(gridA, gridB, StructureModel.DocOptions.pointTol, StructureModel.DocOptions.pointTol);
        if (c.Count > 0)
          localPlane.Origin = new Point3d(c[0].PointA.X, c[0].PointA.Y, grid_z);
      }
    }
    return Transform.ChangeBasis(localPlane, Plane.WorldXY);
  }

  /// <summary>
  /// Replaces the base's fixed grid text with the axis index, the datum name and both grid-line
  /// names, each followed by a separator.
  /// </summary>
  protected override string gridString() { return EncodedStringTable.GetString(19358) + AxisIndex.ToString() + EncodedStringTable.GetString(19344) + CoordDatum.ToString() + EncodedStringTable.GetString(19344) + FirstGridLine + EncodedStringTable.GetString(19344) + SecondGridLine + EncodedStringTable.GetString(19344); }
}
