/*
 * Builds a section property modifier from six flag and number pairs plus mass and stress options,
 * and outputs it wrapped in GH_PropSecMod. Going by the input descriptions, each flag chooses
 * whether its number is an absolute value or a multiplier for area, Iyy, Izz, torsion J, or shear
 * areas Ky and Kz. The component is hidden from the ribbon, and its GUID lets saved definitions
 * still load it. SolveInstance reads every input by index, so the registration order and the read
 * order must stay aligned.
 */
using System;
using System.Windows.Forms;

using static ZenviNia.Structure.Props.StructPropSec;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;

using Rhino.Collections;
using Rhino.Display;
using Rhino.DocObjects;
using Rhino.Geometry;
using Rhino;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace ZenviNia.GH.Structure
{
	public class fenbeViaPropSecModSS_OBSOLETE : valroLixCompStructureAttributes
	{
		public fenbeViaPropSecModSS_OBSOLETE() : base(valroLix.mPref + valroLix.mLabelBeam + "PropModifier", "ggSPM", "Create " + valroLix.mLabelBeam + " Section Property Modifier")
		{
		}
        public override GH_Exposure Exposure => GH_Exposure.hidden;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			// Inputs alternate: an even index holds a flag and the next odd index holds its
			// number. The pairs run A (0-1), Iyy (2-3), Izz (4-5), J (6-7), Ky (8-9), Kz (10-11).
			pManager.AddBooleanParameter("Area Modifier is Value", "A", "Value nominated for Area if true, else multiplier provided", GH_ParamAccess.item, false);
			pManager.AddNumberParameter("Area Modifier Value/Multiplier", "A", "Area Value (m2) or Multiplier", GH_ParamAccess.item, 1.0);
			pManager.AddBooleanParameter("Iyy Modifier is Value", "Iyy", "Value nominated for Iyy if true, else multiplier provided", GH_ParamAccess.item, false);
			pManager.AddNumberParameter("Iyy Modifier Value/Multiplier", "Iyy", "Iyy Value (m4) or Multiplier", GH_ParamAccess.item, 1.0);
			pManager.AddBooleanParameter("Izz Modifier is Value", "Izz", "Value nominated for Izz if true, else multiplier provided", GH_ParamAccess.item, false);
			pManager.AddNumberParameter("Izz Modifier Value/Multiplier", "Izz", "Izz Value (m4) or Multiplier", GH_ParamAccess.item, 1.0);
			pManager.AddBooleanParameter("J Modifier is Value", "J", "Value nominated for Torsion if true, else multiplier provided", GH_ParamAccess.item, false);
			pManager.AddNumberParameter("J Modifier Value/Multiplier", "J", "Torsion Value (m4) or Multiplier", GH_ParamAccess.item, 1.0);
			pManager.AddBooleanParameter("Ky Modifier is Value", "Ky", "Value nominated for Shear Area Ky if true, else multiplier provided", GH_ParamAccess.item, false);
			pManager.AddNumberParameter("Ky Modifier Value/Multiplier", "Ky", "Shear Area (m2) Ky Value or Multiplier", GH_ParamAccess.item, 1.0);
			pManager.AddBooleanParameter("Kz Modifier is Value", "Kz", "Value nominated for Shear Area Kz if true, else multiplier provided", GH_ParamAccess.item, false);
			pManager.AddNumberParameter("Kz Modifier Value/Multiplier", "Kz", "Shear Area (m2) Kz Value or Multiplier", GH_ParamAccess.item, 1.0);
			pManager.AddBooleanParameter("Mass Modified", "M", "Mass Modified", GH_ParamAccess.item, false);
			// Stress is the only input with no default and the only one marked optional.
			pManager.AddBooleanParameter("Stress Modified", "S", "Stress Modified", GH_ParamAccess.item);
			pManager[13].Optional = true;
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("Property Section Modifier", "M", "Property Section Modifier", GH_ParamAccess.item);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			// Numbers start at 1.0, which matches the registered multiplier defaults. The flags
			// start as null and get their values from the reads.
			GH_Number A = new GH_Number(1.0), Iyy = new GH_Number(1.0), J = new GH_Number(1.0), Ky = new GH_Number(1.0), Kz = new GH_Number(1.0), Izz = new GH_Number(1.0);
			GH_Boolean AV = null, IV = null, JV = null, KyV = null, KzV = null, IzzV = null, mass = null, stress = null;
			// The remaining inputs are read and an output is produced only when the area flag
			// reads successfully. Otherwise output 0 is left unset for this solve.
			if (DA.GetData(0, ref AV))
			{
				DA.GetData(1, ref A);
				DA.GetData(2, ref IV);
				DA.GetData(3, ref Iyy);
				DA.GetData(4, ref IzzV);
				DA.GetData(5, ref Izz);
				DA.GetData(6, ref JV);
				DA.GetData(7, ref J);
				DA.GetData(8, ref KyV);
				DA.GetData(9, ref Ky);
				DA.GetData(10, ref KzV);
				DA.GetData(11, ref Kz);
				DA.GetData(12, ref mass);
				// With no stress input, the enum's default value is passed instead of MOD or
				// UNMOD.
				Section_Analysis.STRESSOPT sOPT = default(Section_Analysis.STRESSOPT);
				// Stress is tri-state: missing gives the default enum value, true gives MOD and
				// false gives UNMOD.
				if (DA.GetData(13, ref stress))
				{
					sOPT = (stress.Value ? Section_Analysis.STRESSOPT.MOD : Section_Analysis.STRESSOPT.UNMOD);
				}
				// Arguments follow the flag and value pairs in the order A, Iyy, Izz, J, Ky, Kz.
				// Note that the flag from input 2 pairs with Iyy and the flag from input 4 pairs
				// with Izz.
				Section_Analysis spm = new Section_Analysis(AV.Value, A.Value, IV.Value, Iyy.Value, IzzV.Value, Izz.Value, JV.Value, J.Value, KyV.Value, Ky.Value, KzV.Value, Kz.Value, mass.Value, sOPT);
				DA.SetData(0, new GH_PropSecMod(spm));
			}
		}
		public override Guid ComponentGuid => new Guid("{4A575451-CB45-4b2e-AD59-B545125E32E7}");
		protected override Bitmap Icon => Properties.Resources.props;
	}
}
