/*
 * Abstract base for structural model objects. It holds the id, name, color, group, dummy flag and
 * free text, and links each object to a Rhino document object through its Guid. Records are read
 * from tab-separated text with getFields, and through initFromFields in the serialization
 * constructor. They are written by ToString(GSAVersion), which subclasses override; the
 * parameterless ToString uses v10_2. ApplyAttributes stores that text in document user strings,
 * and GetObjectData stores it in serialization data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

using Rhino;

using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Xml.Serialization;

namespace ZenviNia.Structure
{
	/// <summary>
	/// Base class representing an object within a <see cref="StructureModel"/>. Implements <see cref="IStructObj"/>
	/// </summary>
	public abstract class StructObj : IStructObj, System.Runtime.Serialization.ISerializable, IDisposable
	{
		public enum STATUS { ACTIVE, EXTERNAL, DEFINING, ADDING};
		private STATUS status;

		public string Name { get { return objectName; } set { objectName = value; } }

		///<summary>Provides identifier from structural package</summary>
		public int ID { get { return objectId; } set { objectId = value; } }

		public Guid Guid { get { return mGlobalID; } set { mGlobalID = value; } }

		public bool Dummy { get { return isDummy; } set { isDummy = value; } }

		public System.Drawing.Color Color { get { return objectColor; } set { objectColor = value; } }

		/// <summary>
		/// Indicates the group to which an object belongs to
		/// </summary>
		public int GroupID { get { return groupId; } set { groupId = value; } }

		public STATUS Status { get { return status; } set { status = value; } }

		internal int groupId = 1;
		internal string objectName = "";
		internal string extraText = "";
		internal string keyPrefix = "";
		internal int objectId;
		/// <summary>
		/// Each new object gets fresh random Guids. The StructObj copy constructor copies both of
		/// them, and the IStructObj one copies only mGlobalID.
		/// </summary>
		private Guid mGlobalID = Guid.NewGuid();
		internal Guid originalGuid = Guid.NewGuid();
		internal bool isDummy = false;
		internal System.Drawing.Color objectColor = System.Drawing.Color.Empty;
		internal StructureAnalysisModel analysisModel;
		internal static string defaultText = "¬";
		/// <summary>Separator between the fields of a record.</summary>
		internal const char sepChar = '\t';
		/// <summary>
		/// The extra text as it follows a record's keyword, after a space (as GSAElement writes it).
		/// </summary>
		internal static string spacePrefixed(string text)
		{
			return " " + text;
		}

		/// <summary>
		/// A bundle of attributes. Its copy constructor copies color, name, group, low id and dummy
		/// flag, but not mGlobalID.
		/// </summary>
		public class StructAtts
		{
			public StructAtts()
			{
			}
			public StructAtts(StructObj.StructAtts atts)
			{
				objectColor = atts.objectColor;
				mName = atts.mName;
				mGroup = atts.mGroup;
				mLowID = atts.mLowID;
				mDummy = atts.mDummy;
			}
			public StructAtts(int lowID, string name, int group, System.Drawing.Color col, bool dummy)
			{
				this.mLowID = lowID;
				mName = name;
				this.mGroup = group;
				objectColor = col;
				mDummy = dummy;
			}

			public string Name { get { return mName; } set { mName = value; } }
			public System.Guid mGlobalID = System.Guid.Empty;
			public bool mDummy = false;
			internal System.Drawing.Color objectColor = System.Drawing.Color.Empty;
			private string mName = "";
			public int mGroup = 1;
			public int mLowID = 1;
		}
		/// <summary>
		/// Copies only the id, name, Guid and dummy flag. Color, group, status and text keep their
		/// defaults.
		/// </summary>
		protected StructObj(IStructObj structObj)
		{
			objectId = structObj.ID;
			objectName = structObj.Name;
			mGlobalID = structObj.Guid;
			isDummy = structObj.Dummy;
		}
		/// <summary>
		/// Copies every base field except analysisModel, so the copy refers to the same document
		/// object.
		/// </summary>
		protected StructObj(StructObj structObj)
		{
			objectId = structObj.objectId;
			objectName = structObj.objectName;
			mGlobalID = structObj.mGlobalID;
			isDummy = structObj.isDummy;
			extraText = structObj.extraText;
			keyPrefix = structObj.keyPrefix;
			objectColor = structObj.objectColor;
			Status = structObj.Status;
			groupId = structObj.groupId;
			originalGuid = structObj.originalGuid;
		}
		protected StructObj()
		{
		}
		protected StructObj(int ID, string name) : this()
		{
			objectId = ID;
			// Tabs and newlines become $t so a name cannot split a record; for example, A, tab, B
			// becomes A$tB. A null or empty name leaves the default empty string.
			if (!String.IsNullOrEmpty(name))
				objectName = name.Replace("\t", "$t").Replace("\n", "$t");
		}
		protected StructObj(int ID) : this()
		{
			objectId = ID;
		}
		protected StructObj(int ID, string name, System.Drawing.Color color) : this(ID, name)
		{
			objectColor = color;
		}
		/// <summary>
		/// Rebuilds the object from the text that GetObjectData saved under UserStringKey. The base
		/// initFromFields does nothing, so a subclass must override it to restore its fields.
		/// </summary>
		public StructObj(SerializationInfo info, StreamingContext context)
		{
			initFromFields(TextParsing.SplitTabDelimitedLine(info.GetString(StructureAnalysisModel.UserStringKey)));
		}

		[SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue(StructureAnalysisModel.UserStringKey, ToString());
		}
		/// <summary>
		/// Returns null, not an empty list, when the line yields no fields. The Parse methods of
		/// StructAxis and StructGridLine check for that null.
		/// </summary>
		public static List<string> getFields(string strDef)
		{
			List<string> fields = TextParsing.SplitTabDelimitedLine(strDef);
			if (fields.Count < 1)
				return null;
			return fields;
		}
		/// <summary>
		/// A value ending in "mm" has the suffix dropped before parsing, and the
		/// result is multiplied by 0.001; for example "5mm" parses "5".
		/// </summary>
		internal static double ParseLength(string str)
		{
			if (str.EndsWith("mm"))
				return 0.001 * double.Parse(str.Substring(0, str.Length - 2), ggBasic.ni);
			else
				return double.Parse(str, ggBasic.ni);
		}
		protected virtual void initFromFields(List<string> fields)
		{
		}
		public virtual bool deleteObj(bool removeHigher)
		{
			return deleteObj();
		}
		public void Dispose()
		{
		}
		/// <summary>
		/// Deletes the document object with mGlobalID. With no active document it returns true.
		/// </summary>
		public virtual bool deleteObj()
		{
			RhinoDoc doc = RhinoDoc.ActiveDoc;
			if (doc != null)
				return doc.Objects.Delete(mGlobalID, true);
			return true;
		}
		public virtual string genName()
		{
			return "";
		}
		public virtual string genNamePref()
		{
			return "";
		}
		internal bool IsVisible()
		{
			// Returns false when no document object has this Guid.
			Rhino.DocObjects.RhinoObject rhinoObject = Rhino.RhinoDoc.ActiveDoc.Objects.Find(mGlobalID);
			if (rhinoObject != null)
				return !rhinoObject.IsHidden;
			return false;
		}
		internal string LoadNameFromDocument()
		{
			// Returns the object's color string when its color comes from the object, and empty
			// otherwise. The document name replaces objectName only when it is non-empty and
			// differs from genName(), ignoring case. The loop runs at most once.
			string cc = "";
			Rhino.DocObjects.RhinoObject rhinoObject = Rhino.RhinoDoc.ActiveDoc.Objects.Find(mGlobalID);
			while (rhinoObject != null)
			{
				if (rhinoObject.Attributes.ColorSource == Rhino.DocObjects.ObjectColorSource.ColorFromObject)
					cc = ggBasic.colorString(rhinoObject.Attributes.ObjectColor);
				string name = rhinoObject.Attributes.Name;
				if (name == "")
					break;
				if (string.Compare(name, genName(), true) != 0)
					objectName = name;
				break;
			}
			return cc;
		}
		internal void ApplyAttributes(Rhino.DocObjects.ObjectAttributes atts)
		{
			atts.Name = genName();
			// keyPrefix is put in front of the whole ToString() text.
			atts.SetUserString(StructureAnalysisModel.UserStringKey, keyPrefix + ToString());
		}

		public virtual string ToString(GSAVersion version)
		{
			// The default record is keyPrefix, id and name, separated by spaces.
			return keyPrefix + " " + objectId.ToString() + " " + objectName;
		}
		public override string ToString()
		{
			return ToString(GSAVersion.v10_2);
		}
		/// <summary>
		/// For v9 and earlier the list is returned unchanged. Later, a list containing double
		/// quotes is wrapped in quotes, with each inner quote replaced by X; for example a"b
		/// becomes "aXb".
		/// </summary>
		public string formatListAttribute(GSAVersion version, string list)
		{
			if (version <= GSAVersion.v9)
				return list;
			if (list.IndexOf('"') >= 0)
				return "\"" + list.Replace("\"", "X") + "\"";
			return list;
		}
	}
}
