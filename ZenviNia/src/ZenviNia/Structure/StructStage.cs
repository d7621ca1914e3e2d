using System.Collections.Generic;
using System.Drawing;

namespace ZenviNia.Structure
{
	/// <summary>Class describing a construction Stage</summary>
	public class StructStage : StructObj
	{
		/// <summary>Element list definition</summary>
		internal string ListDefinition;
		/// <summary>Creep coefficient</summary>
		internal double PhiAngle;
		/// <summary>Stage lock group identifier</summary>
		internal string ListLock = "";
		/// <summary>Age for long term effects (days)</summary>
		internal int TimeValue;
		/// <summary>Constructor</summary>
		public StructStage() : base() { }
		/// <summary>Constructor</summary>
		/// <param name="ID">GSA identifier</param>
		/// <param name="Name">GSA name</param>
		public StructStage(int ID, string Name) : base(ID, Name) { }
		/// <summary>Constructor' </summary>
		/// <param name="ID">GSA identifier</param>
		/// <param name="Name">GSA name</param>
		/// <param name="color">Colour for rendering in graphics result visualisation</param>
		/// <param name="ListDef">Element list definition</param>
		/// <param name="phi">Creep coefficient</param>
		/// <param name="time">Age for long term effects (days)</param>
		/// <param name="listLock">Stage lock group identifier</param>
		public StructStage(int ID, string Name, System.Drawing.Color color, string ListDef, double phi, int time, string listLock) : base(ID, Name) { objectColor = color; ListDefinition = ListDef; PhiAngle = phi; ListLock = listLock; TimeValue = time; }
		/// <summary>
		/// Splits the record into fields and hands them to ParseStageFields, so both entry points
		/// share one set of checks.
		/// </summary>
		internal static StructStage Parse(string str) { return ParseStageFields(StructObj.getFields(str)); }
		/// <summary>
		/// Returns null when the fields are null or the first field is not a stage keyword; the
		/// keyword match ignores case.
		/// </summary>
		internal static StructStage ParseStageFields(List<string> a)
		{
			if (a == null)
				return null;
			// Any suffix after the marker in the first field is cut off before the keyword
			// comparison.
			if (string.Compare(TextParsing.TruncateAtMarker(a[0]), EncodedStringTable.GetString(4779), true) != 0)
				return null;
			StructStage stage = null;
			int n = a.Count;
			// A record with four or fewer fields has no colour field, so a[3] is read as the list
			// and the colour, creep, age and lock fall back to empty or zero.
			if (n <= 4)
				stage = new StructStage(int.Parse(a[1]), a[2], Color.Empty, a[3], 0, 0, "");
			else
				stage = new StructStage(int.Parse(a[1]), a[2], GwaColorParser.Parse(a[3]), a[4], n > 5 ? double.Parse(a[5], ggBasic.ni) : 0, n > 7 ? int.Parse(a[6]) : 0, n > 7 ? a[7] : (n > 6 ? a[6] : ""));
			return stage;
		}

		/// <summary>Extract the data associated with this object in a GSA file</summary>
		/// <param name="version">The version of GSA syntax to use in extracting data</param>
		/// <returns>GSA syntax</returns>
		public override string ToString(GSAVersion version)
		{
			// The record keyword depends on the syntax version: versions below 4 take one suffix
			// and later versions another.
			string ns = EncodedStringTable.GetString(4806) + ((int)version < 4 ? EncodedStringTable.GetString(4858) : EncodedStringTable.GetString(4836));
			// Extra text is appended only when it is present or the model's IncludeHidden flag is set.
			if (extraText != "" || analysisModel.IncludeHidden)
			{
				// When IncludeHidden is set, one token in the stored extraText is replaced in place, so the
				// field itself changes each time this is written.
				if (analysisModel.IncludeHidden)
					extraText = TextParsing.ReplaceMatchingToken(extraText, EncodedStringTable.GetString(4856), EncodedStringTable.GetString(4851));
				ns += EncodedStringTable.GetString(4849) + extraText;
			}
			string str = formatListAttribute(version, ListDefinition);
			// Versions below 3 write only up to the creep coefficient, with no lock or age.
			if ((int)version < 3)
				return ns + EncodedStringTable.GetString(4855) + objectId.ToString() + EncodedStringTable.GetString(4855) + objectName + EncodedStringTable.GetString(4855) + ggBasic.colorString(objectColor) + EncodedStringTable.GetString(4855) + str + EncodedStringTable.GetString(4855) + PhiAngle.ToString(ggBasic.ni);
			// Versions below 4 add the lock group but not the age.
			if ((int)version < 4)
				return ns + EncodedStringTable.GetString(4855) + objectId.ToString() + EncodedStringTable.GetString(4855) + objectName + EncodedStringTable.GetString(4855) + ggBasic.colorString(objectColor) + EncodedStringTable.GetString(4855) + str + EncodedStringTable.GetString(4855) + PhiAngle.ToString(ggBasic.ni) + EncodedStringTable.GetString(4855) + ListLock;
			// Version 4 and later write the age before the lock group.
			return ns + EncodedStringTable.GetString(4855) + objectId.ToString() + EncodedStringTable.GetString(4855) + objectName + EncodedStringTable.GetString(4855) + ggBasic.colorString(objectColor) + EncodedStringTable.GetString(4855) + str + EncodedStringTable.GetString(4855) + PhiAngle.ToString(ggBasic.ni) + EncodedStringTable.GetString(4855) + TimeValue.ToString() + EncodedStringTable.GetString(4855) + ListLock;
		}
	}
}
