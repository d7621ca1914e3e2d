using System.Collections.Generic;

namespace ZenviNia.Structure
{
	/// <summary>Class defining Stage property analysis</summary>
	public class StructStageProp : StructObj
	{
		/// <summary>Supported property types to link to stages.</summary>
		public enum Type { BEAM, SPRING, MASS, TWOD, LINK, CABLE }
		internal Type PropertyType;
		internal int Stage;
		internal int ElemProp;
		internal int StageProperty;
		/// <summary>Constructor</summary>
		public StructStageProp() : base() { }
		/// <summary>Constructor</summary>
		/// <param name="stage">GSA identifier of a StructStage</param>
		/// <param name="type">The type of property the StageProperty will be inserted into.</param>
		/// <param name="elemProp">The identifier of the element property</param>
		/// <param name="StageProp">The identifier of the StageProp</param>
		public StructStageProp(int stage, Type type, int elemProp, int StageProp) : base() { Stage = stage; PropertyType = type; ElemProp = elemProp; StageProperty = StageProp; }
		/// <summary>
		/// Splits the record into fields and hands them to ParseStagePropFields.
		/// </summary>
		internal static StructStageProp Parse(string str) { return ParseStagePropFields(StructObj.getFields(str)); }
		/// <summary>
		/// Returns null when the fields are null or the keyword does not match. A type name that is
		/// not in Type, or a non-integer identifier, makes Enum.Parse or int.Parse throw instead.
		/// </summary>
		internal static StructStageProp ParseStagePropFields(List<string> a)
		{
			if (a == null)
				return null;
			if (string.Compare(TextParsing.TruncateAtMarker(a[0]), EncodedStringTable.GetString(4891), true) != 0)
				return null;
			// The replacement must run before Enum.Parse, because the file's spelling of the type
			// is not a valid enum identifier. Enum.Parse is case-sensitive here.
			Type type = (Type)System.Enum.Parse(typeof(Type), a[2].Replace(EncodedStringTable.GetString(4907), EncodedStringTable.GetString(4896))); //GSA uses "2D" instead of TWOD...
			return new StructStageProp(int.Parse(a[1]), type, int.Parse(a[3]), int.Parse(a[4]));
		}
		/// <summary>Extract the data associated with this object in a GSA file</summary>
		/// <param name="version">The version of GSA syntax to use in extracting data</param>
		/// <returns>GSA syntax</returns>
		public override string ToString(GSAVersion version)
		{
			// The writer applies the reverse of the parser's replacement, so TWOD goes back to the
			// file's spelling.
			string ns = EncodedStringTable.GetString(4923);
			if (extraText != "" || analysisModel.IncludeHidden)
			{
				// When IncludeHidden is set, one token in the stored extraText is replaced in place before
				// it is written.
				if (analysisModel.IncludeHidden)
					extraText = TextParsing.ReplaceMatchingToken(extraText, EncodedStringTable.GetString(4939), EncodedStringTable.GetString(4935));
				ns += EncodedStringTable.GetString(4957) + extraText;
			}
			// Field order is stage, property type, element property, stage property. This mirrors
			// a[1] to a[4] in ParseStagePropFields.
			return ns + EncodedStringTable.GetString(4947) + Stage.ToString() + EncodedStringTable.GetString(4947) + PropertyType.ToString().Replace(EncodedStringTable.GetString(4968), EncodedStringTable.GetString(4976)) + EncodedStringTable.GetString(4947) + ElemProp.ToString() + EncodedStringTable.GetString(4947) + StageProperty.ToString();
		}
	} //class

}
