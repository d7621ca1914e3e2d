/*
 * Defines spring and mass properties for the structural model, each convertible to and from a
 * tab-separated record. A spring comes either from one of the constructors or from
 * Parse/FromFields, which check the first field against the class keyword and then hand the fields
 * to initFromFields. ToString writes a spring back in a layout chosen by GSAVersion: older
 * versions get a MEMB.11 STIF line, newer ones PROP_SPR.3 or PROP_SPR.4. Masses follow the same
 * route, reading MASS.4 records and writing under the class keyword. Parsing and writing share the
 * curve, stiffness and axis fields, so both sides must agree on field order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace ZenviNia.Structure.Props
{
	public class StructPropSpring : StructProp
	{
		public enum AXIALTYPE { AXIAL, TENSION, COMPRESSION }
		public enum TYPE { TRAN, ROTN, MATRIX, TENSION, COMPRESSION, CONNECTOR, LOCKUP, SPRING, DAMPER, FRICTION, GENERAL, AXIAL }
		/// <summary>
		/// -1 stands for GLOBAL and -2 for LOCAL, both when parsed and when written for newer
		/// versions; other values are written as plain numbers.
		/// </summary>
		internal int Axis;
		internal TYPE SpringType;
		/// <summary>
		/// Curve numbers, paired one to one with the stiffnesses below from X through ZZ.
		/// </summary>
		internal int CurveX, CurveY, CurveZ, CurveXX, CurveYY, CurveZZ;
		public double mStiffX, mStiffY, mStiffZ, mStiffXX, mStiffYY, mStiffZZ, mDamping;
		/// <summary>
		/// Written out only for LOCKUP springs.
		/// </summary>
		internal double LockUpValue, NegativeLockUp;
		/// <summary>
		/// ID of the StructSpringMatrix, written out only for MATRIX springs.
		/// </summary>
		internal int MatrixId;

		public StructPropSpring():base() { }
		public StructPropSpring(int id, string name) : base(id, name) { }
		/// <summary>
		/// Single-stiffness form: the value goes into mStiffX only, and the other directions stay
		/// zero.
		/// </summary>
		public StructPropSpring(int id, string name, Color col, int axis, TYPE type, double stiff, double damping) : base(id, name)
		{
			objectColor = col;
			Axis = axis;
			SpringType = type;
			mStiffX = stiff;
			mDamping = damping;
		}
		/// <summary>
		/// Adds positive and negative lock-up values to the single stiffness; only a LOCKUP type
		/// writes them back out.
		/// </summary>
		public StructPropSpring(int id, string name, Color col, int axis, TYPE type, double posLockUp, double negLockUp, double stiff, double damping) : base(id, name)
		{
			objectColor = col;
			Axis = axis;
			SpringType = type;
			LockUpValue = posLockUp;
			NegativeLockUp = negLockUp;
			mStiffX = stiff;
			mDamping = damping;
		}
		public StructPropSpring(int id, string name, Color col, int axis, TYPE type, double stiff_x, int curve_x, double stiff_y, int curve_y, double stiff_z, int curve_z, double stiff_xx, int curve_xx, double stiff_yy, int curve_yy, double stiff_zz, int curve_zz, double damping) : base(id, name)
		{
			objectColor = col;
			Axis = axis;
			SpringType = type;
			CurveX = curve_x;
			mStiffX = stiff_x;
			CurveY = curve_y;
			mStiffY = stiff_y;
			CurveZ = curve_z;
			mStiffZ = stiff_z;
			CurveXX = curve_xx;
			mStiffXX = stiff_xx;
			CurveYY = curve_yy;
			mStiffYY = stiff_yy;
			CurveZZ = curve_zz;
			mStiffZZ = stiff_zz;
			mDamping = damping;
		}
		/// <summary>
		/// The translation flag picks TRAN or ROTN and sends the three curve/stiffness pairs either
		/// to X, Y, Z or to XX, YY, ZZ; the other three pairs stay zero.
		/// </summary>
		public StructPropSpring(int id, string name, Color col, int axis, bool translation, int curve_x, double stiff_x, int curve_y, double stiff_y, int curve_z, double stiff_z, double damping) : base(id, name)
		{
			objectColor = col;
			Axis = axis;
			SpringType = translation ? TYPE.TRAN : TYPE.ROTN;
			if (translation)
			{
				CurveX = curve_x;
				mStiffX = stiff_x;
				CurveY = curve_y;
				mStiffY = stiff_y;
				CurveZ = curve_z;
				mStiffZ = stiff_z;
			}
			else
			{
				CurveXX = curve_x;
				mStiffXX = stiff_x;
				CurveYY = curve_y;
				mStiffYY = stiff_y;
				CurveZZ = curve_z;
				mStiffZZ = stiff_z;
			}
			mDamping = damping;
		}
		/// <summary>
		/// Keeps only the matrix ID, so the matrix object must already hold its final ID.
		/// </summary>
		public StructPropSpring(int id, string name, Color col, int axis, StructSpringMatrix matrix, double damping) : base(id, name)
		{
			objectColor = col;
			Axis = axis;
			MatrixId = matrix.ID;
			SpringType = TYPE.MATRIX;
			mDamping = damping;
		}
		internal static StructPropSpring Parse(String str)
		{
			return FromFields(getFields(str));
		}
		/// <summary>
		/// Returns null for null input, or when the first field, cut at
		/// TextParsing.TruncateAtMarker, does not match the class keyword, ignoring case.
		/// </summary>
		internal static StructPropSpring FromFields(List<String> p)
		{
			if (p == null)
				return null;
			if (String.Compare(TextParsing.TruncateAtMarker(p[0]), SpreadsheetUtility.SpreadheetKeyword(typeof(StructPropSpring)), true) == 0)
			{
				StructPropSpring ms = new StructPropSpring();
				ms.initFromFields(p);
				return ms;
			}
			return null;
		}
		protected override void initFromFields(List<String> arrText)
		{
			// i is the last valid index and j the next field to read. k is filled by
			// ParseIndexedName from the keyword field and decides which optional fields are
			// present.
			int i = arrText.Count - 1;
			int j = 1;
			int k = 1;
			if (i < 0)
				return;
			if (String.Compare(TextParsing.ParseIndexedName(arrText[0], ref k), SpreadsheetUtility.SpreadheetKeyword(typeof(StructPropSpring)), true) != 0)
				return;
			// Id and name always follow the keyword, in fields 1 and 2.
			objectId = Int32.Parse(arrText[j++]);
			objectName = arrText[j++];
			// When k is above 1 a colour field comes next, and only when k is 2 or 3 is there an
			// axis field after it.
			if (k > 1)
				objectColor = GwaColorParser.Parse(arrText[j++]);
			if (k > 1 && k < 4)
			{
				String tmp = arrText[j++];
				// GLOBAL maps to -1 and LOCAL to -2. All, Ux and X leave Axis unchanged, and any
				// other text must parse as an integer or Int32.Parse throws.
				if (String.Compare(tmp, "GLOBAL", true) == 0)
					Axis = -1;
				else if (String.Compare(tmp, "LOCAL", true) == 0)
					Axis = -2;
				else if (String.Compare(tmp, "All", true) != 0 && String.Compare(tmp, "Ux", true) != 0 && String.Compare(tmp, "X", true) != 0)
					Axis = Int32.Parse(tmp);
			}
			// When k is 1, the type is read from field 4 and nothing after it, so curves,
			// stiffnesses and damping keep their defaults.
			if (k == 1)
			{
				Enum.TryParse<TYPE>(arrText[4], out SpringType);
				return;
			}
			// If the text is not a TYPE name, TryParse sets SpringType to the enum default, TRAN.
			Enum.TryParse<TYPE>(arrText[j], out SpringType);
			// Only types outside this excluded set carry curve/stiffness pairs; the excluded types
			// go straight to the optional damping field.
			if (SpringType != TYPE.DAMPER && SpringType != TYPE.FRICTION && SpringType != TYPE.MATRIX && SpringType != TYPE.COMPRESSION && SpringType != TYPE.TENSION && SpringType != TYPE.AXIAL)
			{
				// The X curve and stiffness are required, and each later value is read only while
				// j stays below the last index i. Example: with k of 2 the fields are keyword, id,
				// name, colour and axis, with the type at 5, so CurveX is field 6 and mStiffX
				// field 7.
				CurveX = Int32.Parse(arrText[j = j + 1]);
				mStiffX = Double.Parse(arrText[j = j + 1], System.Globalization.CultureInfo.InvariantCulture);
				if (j + 1 < i)
					CurveY = Int32.Parse(arrText[j = j + 1]);
				if (j++ < i)
					mStiffY = Double.Parse(arrText[j], System.Globalization.CultureInfo.InvariantCulture);
				if (j++ < i)
					CurveZ = Int32.Parse(arrText[j]);
				if (j++ < i)
					mStiffZ = Double.Parse(arrText[j], System.Globalization.CultureInfo.InvariantCulture);
				if (j++ + 1 < i)
					CurveXX = Int32.Parse(arrText[j], System.Globalization.CultureInfo.InvariantCulture);
				if (j++ < i)
					mStiffXX = Double.Parse(arrText[j], System.Globalization.CultureInfo.InvariantCulture);
				if (j++ < i)
					CurveYY = Int32.Parse(arrText[j], System.Globalization.CultureInfo.InvariantCulture);
				if (j++ < i)
					mStiffYY = Double.Parse(arrText[j], System.Globalization.CultureInfo.InvariantCulture);
				if (j++ < i)
					CurveZZ = Int32.Parse(arrText[j], System.Globalization.CultureInfo.InvariantCulture);
				if (j++ < i)
					mStiffZZ = Double.Parse(arrText[j], System.Globalization.CultureInfo.InvariantCulture);
			}
			// Damping is read from the field after the last one consumed, if one remains.
			if (j++ < i)
				mDamping = Double.Parse(arrText[j], System.Globalization.CultureInfo.InvariantCulture);
		}
		public override string ToString(GSAVersion version)
		{
			string str = "";
			// Before v9 the older stiffness record is written: any negative Axis prints as GLOBAL,
			// ROTN springs print the XX, YY, ZZ pairs, and every other type prints the X, Y, Z
			// pairs.
			if (version < GSAVersion.v9)
			{
				str = "MEMB.11\tSTIF\t" + objectId.ToString() + "\t" + objectName + "\t" + ggBasic.colorString(objectColor) + "\t" + (Axis < 0 ? "GLOBAL" : Axis.ToString());
				if (SpringType == TYPE.ROTN)
					return str + "\t" + SpringType.ToString() + "\t" + CurveXX.ToString() + "\t" + mStiffXX.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\t" + CurveYY.ToString() + "\t" + mStiffYY.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\t" + CurveZZ.ToString() + "\t" + mStiffZZ.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\t" + mDamping.ToString(System.Globalization.CultureInfo.InvariantCulture);
				return str + "\t" + SpringType.ToString() + "\t" + CurveX.ToString() + "\t" + mStiffX.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\t" + CurveY.ToString() + "\t" + mStiffY.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\t" + CurveZ.ToString() + "\t" + mStiffZ.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\t" + mDamping.ToString(System.Globalization.CultureInfo.InvariantCulture);
			}
			// TRAN and ROTN are written under the SPRING type name, with all six curve/stiffness
			// pairs.
			TYPE t = SpringType;
			if (t == TYPE.TRAN || t == TYPE.ROTN)
				t = TYPE.SPRING;
			string axis = Axis.ToString();
			if (Axis == -1)
				axis = "GLOBAL";
			else if (Axis == -2)
				axis = "LOCAL";
			// Up to one version past v9, PROP_SPR.3 carries the axis; later versions use
			// PROP_SPR.4, which has no axis field.
			if (version <= GSAVersion.v9 + 1)
				str = "PROP_SPR.3\t" + objectId.ToString() + "\t" + objectName + "\t" + ggBasic.colorString(objectColor) + "\t" + axis + "\t" + t.ToString() + "\t";
			else
				str = "PROP_SPR.4\t" + objectId.ToString() + "\t" + objectName + "\t" + ggBasic.colorString(objectColor) + "\t" + t.ToString() + "\t";
			if (t == TYPE.SPRING)
				return str + CurveX.ToString() + "\t" + mStiffX.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\t" + CurveY.ToString() + "\t" + mStiffY.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\t" + CurveZ.ToString() + "\t" + mStiffZ.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\t" + CurveXX.ToString() + "\t" + mStiffXX.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\t" + CurveYY.ToString() + "\t" + mStiffYY.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\t" + CurveZZ.ToString() + "\t" + mStiffZZ.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\t" + mDamping.ToString(System.Globalization.CultureInfo.InvariantCulture);
			// Lock-up records give stiffness, then damping, then the positive and negative lock-up
			// values.
			if (SpringType == TYPE.LOCKUP)
				return str + mStiffX.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\t" + mDamping.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\t" + LockUpValue.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\t" + NegativeLockUp.ToString(System.Globalization.CultureInfo.InvariantCulture);
			if (SpringType == TYPE.MATRIX)
				return str + MatrixId.ToString() + "\t" + mDamping.ToString(System.Globalization.CultureInfo.InvariantCulture);
			// GENERAL writes three fixed literals followed by the six stiffnesses, with no curve
			// numbers.
			if (SpringType == TYPE.GENERAL)
				return str + "FREE\tFIXED\tFIXED\t" + mStiffX.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\t" + mStiffY.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\t" + mStiffZ.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\t" + mStiffXX.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\t" + mStiffYY.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\t" + mStiffZZ.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\t" + mDamping.ToString(System.Globalization.CultureInfo.InvariantCulture);
			// Every other type writes stiffness and damping followed by five zero fields.
			return str + mStiffX.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\t" + mDamping.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\t0\t0\t0\t0\t0";

		}
		/// <summary>
		/// Keyword and ID, separated by a tab.
		/// </summary>
		public override string ListToken() { return SpreadsheetUtility.SpreadheetKeyword(typeof(StructPropSpring)) + "\t" + ID.ToString(); }
	}
	/// <summary>
	/// Mass property holding a direction code, six directional masses and one more value stored in
	/// MassRotational.
	/// </summary>
	public class StructPropMass : StructProp
	{
		internal int Direction;
		internal double MassX, MassY, MassZ, MassXX, MassYY, MassZZ, MassRotational;
		public StructPropMass() : base() { }
		internal StructPropMass(int id, string name, Color c, int mq, double x, double y, double z, double xx, double yy, double zz, double com) : base(id, name)
		{
			objectColor = c;
			Direction = mq;
			MassX = x;
			MassY = y;
			MassZ = z;
			MassXX = xx;
			MassYY = yy;
			MassZZ = zz;
			MassRotational = com;
		}
		/// <summary>
		/// Single-mass form: only MassX is set, and the rest stay zero.
		/// </summary>
		internal StructPropMass(int id, string name, double m, Color c) : base(id, name)
		{
			objectColor = c;
			MassX = m;
		}
		internal static StructPropMass Parse(String str)
		{
			return FromFields(getFields(str));
		}
		/// <summary>
		/// Accepts only MASS.4 records and returns null otherwise. The direction is parsed from
		/// field 4 unless field 3 reads GLOBAL, in which case it is 0; the colour is always
		/// Color.Empty.
		/// </summary>
		internal static StructPropMass FromFields(List<String> p)
		{
			if (p == null)
				return null;
			if (String.Compare(TextParsing.TruncateAtMarker(p[0]), "MASS.4", true) == 0)
			{
				int i = 0;
				if (String.Compare(p[3], "GLOBAL", true) != 0)
					i = Int32.Parse(p[4]);
				// An 11-field record takes its seven values from fields 4 to 10. Any other count
				// reads fields 5 to 11, so a record with fewer than 12 fields throws.
				switch (p.Count)
				{
					case 11:
						return new StructPropMass(Int32.Parse(p[1]), p[2], Color.Empty, i, Double.Parse(p[4], System.Globalization.CultureInfo.InvariantCulture), Double.Parse(p[5], System.Globalization.CultureInfo.InvariantCulture), Double.Parse(p[6], System.Globalization.CultureInfo.InvariantCulture), Double.Parse(p[7], System.Globalization.CultureInfo.InvariantCulture), Double.Parse(p[8], System.Globalization.CultureInfo.InvariantCulture), Double.Parse(p[9], System.Globalization.CultureInfo.InvariantCulture), Double.Parse(p[10], System.Globalization.CultureInfo.InvariantCulture));
					default:
						return new StructPropMass(Int32.Parse(p[1]), p[2], Color.Empty, i, Double.Parse(p[5], System.Globalization.CultureInfo.InvariantCulture), Double.Parse(p[6], System.Globalization.CultureInfo.InvariantCulture), Double.Parse(p[7], System.Globalization.CultureInfo.InvariantCulture), Double.Parse(p[8], System.Globalization.CultureInfo.InvariantCulture), Double.Parse(p[9], System.Globalization.CultureInfo.InvariantCulture), Double.Parse(p[10], System.Globalization.CultureInfo.InvariantCulture), Double.Parse(p[11], System.Globalization.CultureInfo.InvariantCulture));
				}
			}
			return null;
		}
		public override string ToString(GSAVersion version)
		{
			string str = SpreadsheetUtility.SpreadheetKeyword(typeof(StructPropMass));
			// extraText is written after the keyword when it is non-empty or when the model
			// includes hidden items. In the hidden case its commas are first escaped as \, and the
			// escaped text is stored back into extraText.
			if (extraText != "" || analysisModel.IncludeHidden)
			{
				if (analysisModel.IncludeHidden)
					extraText = TextParsing.ReplaceMatchingToken(extraText, ",", "\\,");
				str += "\t" + extraText;
			}
			// Field order: id, name, the load name from the document, direction, the six masses,
			// MassRotational and a trailing 0.
			return str + "\t" + objectId.ToString() + "\t" + objectName + "\t" + LoadNameFromDocument() + "\t" + Direction.ToString() + "\t" + MassX.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\t" + MassY.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\t" + MassZ.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\t" + MassXX.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\t" + MassYY.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\t" + MassZZ.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\t" + MassRotational.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\t0";
		}
		public override string ListToken() { return SpreadsheetUtility.SpreadheetKeyword(typeof(StructPropMass)) + "\t" + ID.ToString(); }
	}
}
