/*
 * A settings object with three boolean options backed by private fields. IFC4 and Compliant start
 * as true, and GenerateVerticalColumns starts as false.
 */
using System.Xml.Serialization;

using Rhino;
using Rhino.Geometry;

using Rhino.UI;
using Eto.Forms;
using Eto.Drawing;

namespace ZenviNia.Structure
{
	public class ExportOptions 
	{
		public ExportOptions() : base()
		{
		}

		public bool IFC4 { get { return ifc4; } set { ifc4 = value; } }
		public bool Compliant { get { return compliant; } set { compliant = value; } }
		public bool GenerateVerticalColumns { get { return generateVerticalColumns; } set { generateVerticalColumns = value; } }
		private bool ifc4 = true;
		private bool compliant = true;
		private bool generateVerticalColumns;
	}
}
