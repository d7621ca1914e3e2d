/*
 * Represents a grid line in one of two forms. A straight segment is a start point, a length and a
 * direction angle in degrees; an arc is a centre, a radius and start and end angles.
 * ParseFieldsScaled reads it from text fields, FromCurve builds it from a linear Rhino curve, and
 * getCurve rebuilds the Rhino geometry that AddToDocument and ToIfcGridAxis use. AddToDocument
 * adds both a curve and a text dot to the active document and keeps both ids, so deleteObj can
 * remove the two together.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Text;
using System.Runtime.InteropServices;

using Rhino;
using Rhino.Geometry;
using Rhino.DocObjects;

using ZenviNia.Ifc;

namespace ZenviNia.Structure
{
	public class StructGridLine : StructObj
	{

		///<value>Identifier for associated TextDot object drawn in viewport</value>
		internal Guid textDotGuid;

		///<value>Flag indicating if the grid line is an arc</value>
		internal bool isArc = false;

		///<value>X position of start point or arc centre</value>
		internal double centerX;

		///<value>Y position of start point or arc centre</value>
		internal double centerY;

		///<value>Radius or length of grid line</value>
		internal double radius;

		///<value>Start angle or direction of grid line</value>
		internal double startAngle;

		///<value>End angle of Arc or 0</value>
		internal double endAngle;

		public StructGridLine() : base()
		{
		}
		public StructGridLine(int id, string name) : base(id, name)
		{
		}
		internal StructGridLine(int id, string name, bool arc, double x, double y, double r, double theta, double thetaEnd) : this()
		{
			objectId = id;
			objectName = name;
			isArc = arc;
			centerX = x;
			centerY = y;
			radius = r;
			startAngle = theta;
			endAngle = thetaEnd;
		}
		internal static StructGridLine Parse(string str)
		{
			return ParseFieldsScaled(StructObj.getFields(str), 1.0);
		}
		/// <summary>
		/// Expects the fields keyword, id, name, type, x, y, r and two angles. Only x, y and r are
		/// scaled, and fewer fields make the indexing throw.
		/// </summary>
		internal static StructGridLine ParseFieldsScaled(List<string> fields, double factor)
		{
			if (fields == null)
				return null;
			if (string.Compare(TextParsing.TruncateAtMarker(fields[0]), EncodedStringTable.GetString(7687), true) != 0)
				return null;
			bool arc = false;
			// Field 3 marks an arc when it matches table string 7709, ignoring case. Any other
			// value gives a straight line.
			if (string.Compare(fields[3], EncodedStringTable.GetString(7709), true) == 0)
				arc = true;
			return new StructGridLine(int.Parse(fields[1]), fields[2], arc, double.Parse(fields[4], ggBasic.ni) * factor, double.Parse(fields[5], ggBasic.ni) * factor, double.Parse(fields[6], ggBasic.ni) * factor, double.Parse(fields[7], ggBasic.ni), double.Parse(fields[8], ggBasic.ni));
		}
		public Curve getCurve(bool scale)
		{
			double factor = 1;
			if (scale)
				factor = SolviFen.SolviFen.mScaleToCAD;
			double cx = centerX * factor, cy = centerY * factor;
			if (isArc)
			{
				Circle c = new Circle(new Plane(new Point3d(cx, cy, 0), Vector3d.XAxis, Vector3d.YAxis), radius * factor);
				// A start near 0, with an end near 0 or near 360, gives a full circle. Otherwise
				// the stored angles are passed as they are.
				if (startAngle < 0.001 && (endAngle < 0.001 || Math.Abs(endAngle - 360) < 0.001))
					return new ArcCurve(c);
				return new ArcCurve(c, startAngle, endAngle);
			}
			// The line runs from the start point for radius units along startAngle degrees. For
			// example, start 0,0, radius 10 and angle 90 end near 0,10.
			return new LineCurve(new Point3d(cx, cy, 0), new Point3d(cx, cy, 0) + new Point3d(radius * factor * Math.Cos(startAngle * ggBasic.DEGREES_TO_RADIANS), radius * factor * Math.Sin(startAngle * ggBasic.DEGREES_TO_RADIANS), 0));
		}

		/// <summary>
		/// Only linear curves are converted, and any other curve gives null. The length is the
		/// distance between the end points.
		/// </summary>
		internal static StructGridLine FromCurve(int id, string name, Curve crv)
		{
			if (crv.IsLinear())
			{
				Point3d p0 = crv.PointAtStart, p1 = crv.PointAtEnd;
				Vector3d dir = p1 - p0;
				dir.Unitize();
				// GetVectorAngle returns radians, converted here to degrees. For example,
				// direction 0,-1 gives -π/2, which is -90.
				double th = GetVectorAngle(dir) * ggBasic.RADIANS_TO_DEGREES;
				return new StructGridLine(id, name, false, p0.X, p0.Y, p1.DistanceTo(p0), th, 0);
			}
			return null;
		}

		/// <summary>
		/// Only the position is divided; the radius and angles are left unchanged.
		/// </summary>
		internal void ScaleDown(double factor)
		{
			centerX /= factor;
			centerY /= factor;
		}

		public override string ToString(GSAVersion version)
		{
			// Values are space-separated with default number formatting. The straight branch
			// writes an extra space where the arc branch writes ARC, and ends with table string
			// 7751.
			string str = "GRID" + " " + objectId.ToString() + " " + objectName + " ";
			if (isArc)
				str += "ARC " + centerX.ToString() + " " + centerY.ToString() + " " + radius.ToString() + " " + startAngle.ToString() + " " + endAngle.ToString();
			else
				str += " " + centerX.ToString() + " " + centerY.ToString() + " " + radius.ToString() + " " + startAngle.ToString() + EncodedStringTable.GetString(7751);
			return str;
		}

		/// <summary>
		/// Returns the angle in the XY plane in radians, in the range -π to π; Z is ignored. The
		/// atan of |y/x| is folded into the right quadrant, and x near zero counts as vertical. For
		/// example, -1,1 gives π - π/4 = 3π/4.
		/// </summary>
		internal static double GetVectorAngle(Vector3d vec)
		{
			double x = vec.X, y = vec.Y, t = 0;
			if (Math.Abs(x) < 1e-8)
				t = Math.PI / 2;
			else
				t = Math.Abs(Math.Atan(y / x));
			if (x < 0)
				t = Math.PI - t;
			if (y < 0)
				t *= -1;
			return t;
		}
		internal IfcGridAxis ToIfcGridAxis(DatabaseIfc m)
		{
			// Converts the unscaled curve to an IFC curve, using the database tolerance and π/180
			// (one degree) as conversion options.
			return new IfcGridAxis(Name, (IfcCurve)IfcBoundedCurve.convert(m, getCurve(false), new IfcRepresentationItem.ConvertCurveOptions(m.Tolerance, m.Tolerance, Math.PI / 180.0), new List<int>()), true);
		}

		internal bool AddToDocument()
		{
			// The curve is built in model units, then transformed by mXformToCAD, and gets the
			// grid layer, the name and the record text as a user string.
			Curve crv = getCurve(false);
			if (crv == null)
				return true;
			crv.Transform(SolviFen.SolviFen.mXformToCAD);
			ObjectAttributes atts = Rhino.RhinoDoc.ActiveDoc.CreateDefaultAttributes();
			atts.LayerIndex = StructureModel.LayerManager.GridLayer.LayerIndex;
			atts.Name = objectName;
			atts.SetUserString(StructureAnalysisModel.UserStringKey, ToString());
			Guid = Rhino.RhinoDoc.ActiveDoc.Objects.AddCurve(crv, atts);
			// The dot sits at the start of the transformed curve and uses the same attributes.
			TextDot td = new TextDot(objectName, crv.PointAtStart);
			textDotGuid = Rhino.RhinoDoc.ActiveDoc.Objects.AddTextDot(td, atts);
			return true;
		}
		/// <summary>
		/// new hides the base method rather than overriding it. The text dot is deleted only when
		/// this is called through a StructGridLine reference, and the base call removes the curve.
		/// </summary>
		public new bool deleteObj()
		{
			Rhino.RhinoDoc.ActiveDoc.Objects.Delete(textDotGuid, true);
			return base.deleteObj();
		}
	}
}
