/*
 * Gathers the settings for one structural area into a single attributes object for use further
 * down the Grasshopper definition. SolveInstance reads the name, group, colour, span angle,
 * coefficient and lowest area id. It passes them to a StructAreaAtts constructor and outputs the
 * result wrapped in GH_AreaAtts. Every input may be left unconnected, and each value then falls
 * back to the preset that SolveInstance gives its local goo.
 */
using ZenviNia.Structure;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Special;
using Grasshopper.Kernel.Types;

using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ZenviNia.GH.Structure
{
	public class fenbeViaAreaAtts : valroLixCompStructureAttributes
	{
		public fenbeViaAreaAtts() : base(valroLix.mPref + "AreaAtts", "ggAA", "Create Area Attributes")
		{
		}
        public override GH_Exposure Exposure => GH_Exposure.quinary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name of Area", GH_ParamAccess.item, "");
            pManager.AddIntegerParameter("Group", "G", "Beam Group ID", GH_ParamAccess.item);
            pManager.AddColourParameter("Colour", "C", "Colour of Area", GH_ParamAccess.item);
            pManager.AddNumberParameter("Span Angle", "SA", "Span Angle", GH_ParamAccess.item, 0.0);
            pManager.AddNumberParameter("Coefficient", "C", "Coefficient", GH_ParamAccess.item, 0.0);
            pManager.AddIntegerParameter("Low Area ID", "I", "Generated area id lowest number", GH_ParamAccess.item);
            // All six inputs are optional. Name, span angle and coefficient have registration
            // defaults, while group, colour and low id rely only on the values preset in
            // SolveInstance.
            pManager[0].Optional = true;
            pManager[1].Optional = true;
            pManager[2].Optional = true;
            pManager[3].Optional = true;
            pManager[4].Optional = true;
            pManager[5].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("AreaAtts", "A", "Attributes of Area", GH_ParamAccess.item);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			// These presets are the fallbacks: an empty name, Color.Empty, group 0, lowest id 1,
			// and zero angle and coefficient.
			GH_String name = new GH_String("");
			GH_Colour colour = new GH_Colour(Color.Empty);
			GH_Integer grp = new GH_Integer(0);
			GH_Integer lowArNb = new GH_Integer(1);
			GH_Number SpanAngle = new GH_Number(0);
			GH_Number Coefficient = new GH_Number(0);

			// The return values are discarded because a failed read leaves the preset goo
			// unchanged.
			_ = DA.GetData(0, ref name);
			_ = DA.GetData(1, ref grp);
			_ = DA.GetData(2, ref colour);
			_ = DA.GetData(3, ref SpanAngle);
			_ = DA.GetData(4, ref Coefficient);
			_ = DA.GetData(5, ref lowArNb);

            // The constructor's argument order differs from the input order: low id, name, group,
            // colour, a fixed false, span angle, coefficient.
            GH_AreaAtts data = new GH_AreaAtts(new ZenviNia.Structure.StructArea.StructAreaAtts(lowArNb.Value, name.Value, grp.Value, colour.Value, false, SpanAngle.Value, Coefficient.Value));
            DA.SetData(0, data);
		}

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid => new Guid("{0a5f20bb-4302-4952-87c1-97d2535cf68b}");
		protected override Bitmap Icon => valroLix.mGenFE;
	}
}
