/*
 * Builds a cross-section made of straight strips of given width, read from a section name, and
 * derives its properties, outline, display geometry and IFC profile from those strips. The name
 * constructor fills Segments and then calls computeAttributes, so the properties match Segments as
 * they were at that call. The outline and the properties both go through strips().
 * CreateProfileDef turns each segment into a placed rectangle and groups the rectangles in one
 * composite profile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rhino;
using Rhino.Geometry;
using ZenviNia;
using ZenviNia.Structure;
using ZenviNia.Structure.Props;
using ZenviNia.Ifc;
using Rhino.DocObjects;

internal class FreeformProfileProperties : StructGeomProperties
{
  internal FreeformProfileProperties() 
  {
  }
  internal FreeformProfileProperties(FreeformProfileProperties p) : base(p)
  {
  }
  internal FreeformProfileProperties(string name, double scaleFactor) : base(name, scaleFactor)
  {
    // Names shorter than six characters or without the expected prefix leave Segments empty, and
    // computeAttributes still runs on the empty list.
    if (name.Length >= 6 && name.StartsWith(EncodedStringTable.GetString(3968)))
    {
      double size = 1.0;
      // An optional unit written between '(' at index 5 and the first ')' sets size to the inverse
      // of that unit's length factor, and every coordinate and width below is multiplied by it;
      // without it size stays 1.
      if (name[5] == '(')
      {
        int ind = name.IndexOf(')');
        string param = name.Substring(6, ind - 6);
        Units.Length us = Units.convertToUnits(param, 1.0);
        double lengthFactor = Units.getLengthUnitFactor(us);
        size = 1.0 / lengthFactor;
      }
      // The text before the first ';' is the header; each later part holds one segment.
      foreach (string part in name.Split(';').Skip(1))
      {
        string str = part.Replace(EncodedStringTable.GetString(29263), "");
        // After the Replace, the first and last characters are dropped and the rest is split into
        // five numbers: start x, start y, end x, end y and width. For example, with size 1 the
        // values 0, 0, 4, 0, 0.5 give a strip from (0,0) to (4,0) of width 0.5.
        string[] coord = str.Substring(1, str.Length - 2).Split(EncodedStringTable.GetString(29884).ToCharArray());

        double x = parse(coord[0]); double y = parse(coord[1]);
        double x2 = parse(coord[2]); double y2 = parse(coord[3]);
        double radius = parse(coord[4]);
        Segments.Add(new ProfileSegment(new Point2d(x * size, y * size), new Point2d(x2 * size, y2 * size), radius * size));
      }
    }
    computeAttributes();
  }
  /// <summary>
  /// The strips as plates of the section, x and y of the strips being its y and z.
  /// </summary>
  private List<BaseProfile.Strip> strips()
  {
    // Each segment's width becomes the strip's thickness.
    return Segments.Select(sg => new BaseProfile.Strip(BaseProfile.P(sg.Start.X, sg.Start.Y), BaseProfile.P(sg.End.X, sg.End.Y), sg.Width)).ToList();
  }
  internal override List<Polyline> outline(bool fillets)
  {
    return BaseProfile.StripOutline(strips());
  }
  protected override void genGeomXSectWorker(bool forceSecCentroid, double tol)
  {
    List<Polyline> o = outline(true);
    if (o == null || o.Count == 0)
      return;
    // When the outline is empty, mGeom keeps its previous value; otherwise the same outline serves
    // as both curve sets, placed with the vector (0, Cy, Cz).
    mGeom = new GeomXsect(Title, o, o, new Vector3d(0, Cy, Cz), true);
  }
  public override void computeAttributes()
  {
    BaseProfile.SetFromStrips(this, strips());
  }
  private double parse(string txt)
  {
    double val;
    // Text containing a comma is read with the comma number format and other text with the dot
    // format; unparsable text yields 0 instead of throwing.
    if (txt.Contains(',') ? double.TryParse(txt, System.Globalization.NumberStyles.Any, ggBasic.niCOMMA, out val) : double.TryParse(txt, System.Globalization.NumberStyles.Any, ggBasic.niDOT, out val))
      return val;
    return 0.0;
  }
  internal List<ProfileSegment> Segments = new List<ProfileSegment>();
  internal class ProfileSegment
  {
    internal ProfileSegment(Point2d from, Point2d to, double radius)
    {
      Start = from; End = to; Width = radius;
    }
    internal Point2d Start, End;
    internal double Width;
    internal IfcProfileDef CreateRectangleProfile(DatabaseIfc db, double unitToDatabaseScaleConversion, List<int> entities)
    {
      double f1x = this.Start.X, f1y = this.Start.Y, f1z = 0;
      double t1x = this.End.X, t1y = this.End.Y, t1z = 0;

      Line l = new Line(f1x, f1y, f1z, t1x, t1y, t1z);

      // The strip's width and its length, both scaled to database units, give the rectangle's two
      // dimensions.
      IfcRectangleProfileDef varFreeForm = new IfcRectangleProfileDef(db, "", this.Width * unitToDatabaseScaleConversion, (l.Length * unitToDatabaseScaleConversion));

      foreach (int id in new int[] { varFreeForm.StepId })
        entities.Add(id);
      
      Point3d pc = (l.From + l.To) / 2;
      IfcCartesianPoint p3d = new IfcCartesianPoint(db, pc.X * unitToDatabaseScaleConversion, pc.Y * unitToDatabaseScaleConversion);
      entities.Add(p3d.StepId);
      
      IfcAxis2Placement2D place = new IfcAxis2Placement2D(p3d);
      entities.Add(place.StepId);
      
      // Crossing the segment direction with Z gives the in-plane perpendicular used as
      // RefDirection; for the segment (0,0) to (4,0) the rectangle is centred at (2,0) and the
      // direction is (0,-1).
      Vector3d vdir = Vector3d.CrossProduct(l.UnitTangent, Vector3d.ZAxis);
      
      IfcDirection dir = new IfcDirection(db, vdir.X, vdir.Y);
      place.RefDirection = dir;
      entities.Add(dir.StepId);
      varFreeForm.Position = place;

      return varFreeForm;
    }
  }
  /// <summary>
  /// Step ids are appended to entities in creation order, each rectangle's entities before the
  /// composite's.
  /// </summary>
  internal override IfcProfileDef CreateProfileDef(DatabaseIfc db, string type, double unitToDatabaseScaleConversion, List<int> entities)
  {
    List<IfcProfileDef> profiles = new List<IfcProfileDef>();
    foreach (ProfileSegment vd in Segments)
    {
      IfcProfileDef profile = vd.CreateRectangleProfile(db, unitToDatabaseScaleConversion, entities);
      if (profile != null)
        profiles.Add(profile);
    }
    if (profiles.Count > 0)
    {
      IfcCompositeProfileDef freeForm = new IfcCompositeProfileDef(type, profiles);
      entities.Add(freeForm.StepId);
      addOuterCurve(freeForm, unitToDatabaseScaleConversion, entities);
      return freeForm;
    }
    // With no segments, the base class builds the profile.
    return base.CreateProfileDef(db, type, unitToDatabaseScaleConversion, entities);
  }
}
