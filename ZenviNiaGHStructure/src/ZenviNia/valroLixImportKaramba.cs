/*
 * Two Grasshopper components for bringing a GSA model into Karamba: one gated by an Enabled input,
 * one taking a file path. Both declare the same seven list outputs for points, elements, supports,
 * loads, sections, materials and joints. Their SolveInstance methods only run the Karamba check
 * and add an error message when none is found; no input is read and no output is set. They differ
 * in base class, component name, input and subcategory.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Grasshopper.Kernel;
using Rhino.Geometry;

namespace ZenviNia
{
	/// <summary>
	/// Component that imports a GSA model into Karamba, driven by an Enabled toggle. It uses
	/// valroLixSolveBase rather than GH_Component directly.
	/// </summary>
	public class valroLixImportKaramba : GH.valroLixSolveBase
	{
        /// <summary>
        /// The subcategory here comes from GH.valroLix.mGHSubCat, unlike the file variant, which
        /// uses ggKarambaDetect.subcategoryImport.
        /// </summary>
        public valroLixImportKaramba() : base("ggGSAtoKaramba", "ggGSAtoKaramba","Import GSA model into Karamba", GH.valroLix.mGHCat,GH.valroLix.mGHSubCat)
        { Hidden = true; }
        /// <summary>
        /// Secondary exposure puts the component in the second group of its panel. Hidden in the
        /// constructor only turns off its viewport preview.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.secondary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Registered without a default value, unlike the Enabled input of the export
            // components, which defaults to false.
            pManager.AddBooleanParameter("Enabled", "E", "Enabled", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddPointParameter("Points", "P", "Points", GH_ParamAccess.list);
            pManager.AddGenericParameter("Elements", "E", "Elements", GH_ParamAccess.list);
            pManager.AddGenericParameter("Supports", "S", "Supports", GH_ParamAccess.list);
            pManager.AddGenericParameter("Loads", "L", "Loads", GH_ParamAccess.list);
            pManager.AddGenericParameter("Sections", "S", "Sections", GH_ParamAccess.list);
            pManager.AddGenericParameter("Materials", "M", "Materials", GH_ParamAccess.list);
            pManager.AddGenericParameter("Joints", "J", "Joints", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string log = "";
            if (ggKarambaDetect.CheckKaramba(ref log) == KarambaReference.None)
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, log);
        }
        public override Guid ComponentGuid { get { return new Guid("{4B47692C-2DE8-4322-8E7E-D86478BA358C}"); } }
        protected override Bitmap Icon { get { return Properties.Resources.GWAFromFileGSA01; } }
    }
    /// <summary>
    /// Variant that takes a file path and derives directly from GH_Component; its outputs match
    /// those of the Enabled-driven component.
    /// </summary>
    public class valroLixImportKarambaFile : GH_Component
    {
        public valroLixImportKarambaFile()
          : base("fenbeViaFiletoKaramba", "ggGSAtoKaramba", "Import GSA model into Karamba from file", GH.valroLix.mGHCat, ggKarambaDetect.subcategoryImport)
        {
            Hidden = true;
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.secondary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("FilePath", "P", "FilePath", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddPointParameter("Points", "P", "Points", GH_ParamAccess.list);
            pManager.AddGenericParameter("Elements", "E", "Elements", GH_ParamAccess.list);
            pManager.AddGenericParameter("Supports", "S", "Supports", GH_ParamAccess.list);
            pManager.AddGenericParameter("Loads", "L", "Loads", GH_ParamAccess.list);
            pManager.AddGenericParameter("Sections", "S", "Sections", GH_ParamAccess.list);
            pManager.AddGenericParameter("Materials", "M", "Materials", GH_ParamAccess.list);
            pManager.AddGenericParameter("Joints", "J", "Joints", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string log = "";
            // Uses the same cached check as the other components, so after the first solve in a
            // session no assembly or file probing is repeated.
            if (ggKarambaDetect.CheckKaramba(ref log) == KarambaReference.None)
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, log);
        }
        public override Guid ComponentGuid { get { return new Guid("{BA27D63F-9642-4D25-A7B3-6690641F464B}"); } }
        protected override Bitmap Icon { get { return Properties.Resources.GWAFromFileGSA01; } }
    }
}
