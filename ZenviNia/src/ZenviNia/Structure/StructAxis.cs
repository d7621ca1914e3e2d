/*
 * Represents a structural axis as a typed, named plane that can be read from and written to a text
 * record. Parse splits the text into tab-separated fields and passes them to ParseFieldsScaled.
 * That method checks the keyword, then reads the id, name, type and twelve numbers for the origin
 * and two axis vectors. ToString writes those values space-separated after a leading marker.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Permissions;

using Rhino;
using Rhino.Geometry;
using Rhino.DocObjects;

namespace ZenviNia.Structure
{
	public class StructAxis : StructObj, IStructAxis
	{
		public STRUCTAXISTYPE mType;
		/// <summary>
		/// Returns a new plane with its origin scaled to CAD units. axisPlane keeps the values
		/// unscaled.
		/// </summary>
		public Plane Axis { get { return new Plane(axisPlane.Origin * SolviFen.SolviFen.mScaleToCAD, axisPlane.XAxis, axisPlane.YAxis); } }
		internal Plane axisPlane = Plane.Unset;
		public StructAxis() : base()
		{

		}
		internal StructAxis(int id, string name, STRUCTAXISTYPE type, Plane plane) : base()
		{
			objectId = id;
			objectName = name;
			mType = type;
			axisPlane = plane;
		}
		internal static StructAxis Parse(string str)
		{
			return ParseFields(StructObj.getFields(str));
		}
		internal static StructAxis ParseFields(List<string> fields)
		{
			return ParseFieldsScaled(fields, 1.0);
		}
		/// <summary>
		/// Only a null or empty field list returns null. Too few fields, bad numbers or an unknown
		/// type name make the Parse calls throw.
		/// </summary>
		internal static StructAxis ParseFieldsScaled(List<string> fields, double factor)
		{
			if (fields == null || fields.Count < 1)
				return null;
			int index = 0;
			// The keyword is compared ignoring case, after TruncateAtMarker trims it. A different
			// keyword gives null.
			if (string.Compare(TextParsing.TruncateAtMarker(fields[0]), EncodedStringTable.GetString(7305), true) != 0)
				return null;
			int id = int.Parse(fields[++index]);
			string name = fields[++index];
			STRUCTAXISTYPE systemType = (STRUCTAXISTYPE)Enum.Parse(typeof(STRUCTAXISTYPE), fields[++index]);
			// Only the origin is scaled, because the axis vectors are directions. For example,
			// factor 0.001 turns origin 1000,0,0 into 1,0,0.
			Point3d o = new Point3d(double.Parse(fields[++index], ggBasic.ni) * factor, double.Parse(fields[++index], ggBasic.ni) * factor, double.Parse(fields[++index], ggBasic.ni) * factor);
			Vector3d x = new Vector3d(double.Parse(fields[++index], ggBasic.ni), double.Parse(fields[++index], ggBasic.ni), double.Parse(fields[++index], ggBasic.ni));
			Vector3d y = new Vector3d(double.Parse(fields[++index], ggBasic.ni), double.Parse(fields[++index], ggBasic.ni), double.Parse(fields[++index], ggBasic.ni));
			Plane plane = new Plane(o, x, y);
			return new StructAxis(id, name, systemType, plane);
		}

		public override string ToString(GSAVersion version)
		{
			string str = "!";
			// When hidden objects are included, a token in extraText is replaced before it is
			// appended. This assignment changes the stored extraText, not only the output.
			if (extraText != "" || analysisModel.IncludeHidden)
			{
				if (analysisModel.IncludeHidden)
					extraText = TextParsing.ReplaceMatchingToken(extraText, EncodedStringTable.GetString(7358), EncodedStringTable.GetString(7920));
				str += " " + extraText;
			}
			Point3d o = axisPlane.Origin;
			Vector3d x = axisPlane.XAxis, y = axisPlane.YAxis;
			// Numbers are formatted with ggBasic.ni, the same format the parser reads with.
			str += " " + objectId.ToString() + " " + objectName + " " + mType.ToString() + " " + o.X.ToString(ggBasic.ni) + " " + o.Y.ToString(ggBasic.ni) + " " + o.Z.ToString(ggBasic.ni) + " " + x.X.ToString(ggBasic.ni) + " " + x.Y.ToString(ggBasic.ni) + " " + x.Z.ToString(ggBasic.ni) + " " + y.X.ToString(ggBasic.ni) + " " + y.Y.ToString(ggBasic.ni) + " " + y.Z.ToString(ggBasic.ni);
			return str;
		}
	}
}
