/*
 * Builds region meshing attributes from fifteen optional inputs and outputs them as a
 * GH_RegionAtts. Region type, element and option arrive as dedicated GH_Region wrapper types
 * rather than integers. A new QUADBUILD is always created as the mesh tools, and its step, density
 * and speed are filled from inputs 3 to 5. Five booleans map to YES or NO enum values. A grid
 * number and a low region ID complete the attributes, and each field changes only when its input
 * supplies data.
 */
using System;
using System.Drawing;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

using Rhino.Geometry;

using GH_IO.Serialization;

using ZenviNia.Structure.GSA;
using ZenviNia.SolviFen;

namespace ZenviNia.GH.Structure
{
    public class ggRegionAttsSS_OBSOLETE : valroLixCompStructureAttributes
    {
        public ggRegionAttsSS_OBSOLETE() : base($"{valroLix.mPref}RegionAtts", "ggRA", "Create Region Attributes") { }
        /// <summary>
        /// hidden keeps the component off the toolbar while saved definitions that use it can still
        /// load.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Region Name", GH_ParamAccess.item);
            pManager.AddColourParameter("Color", "C", "Region Color", GH_ParamAccess.item);
            // These generic inputs are read in SolveInstance as GH_RegionType, GH_RegionStep,
            // GH_RegionDensity, GH_RegionSpeed, GH_RegionElem and GH_RegionOption respectively.
            pManager.AddGenericParameter("Region Type", "T", "Region Type", GH_ParamAccess.item);
            pManager.AddGenericParameter("Region Step", "S", "Region Step", GH_ParamAccess.item);
            pManager.AddGenericParameter("Region Density", "D", "Region Density", GH_ParamAccess.item);
            pManager.AddGenericParameter("Region Speed", "V", "Region Speed", GH_ParamAccess.item);
            pManager.AddGenericParameter("Region Elem", "E", "Region Elem", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Region CAD", "C", "Region CAD", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Region Bandwidth", "B", "Region Bandwidth", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Region Offset", "O", "Region Offset", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Region Memb", "C", "Region CAD", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Region Soil Spring", "C", "Region Soil Spring", GH_ParamAccess.item);
            pManager.AddGenericParameter("Region Option", "O", "Region Option", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Region Grid", "G", "Region Grid", GH_ParamAccess.item, 0);
            pManager.AddIntegerParameter("Low Region ID", "I", "Generated region id lowest number", GH_ParamAccess.item, 1);
            // All fifteen inputs are optional; only the grid and low ID integers carry defaults,
            // so those two always deliver a value.
            pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = pManager[7].Optional = pManager[8].Optional = pManager[9].Optional = pManager[10].Optional = pManager[11].Optional = pManager[12].Optional = pManager[13].Optional = pManager[14].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("AreaAtts", "AA", "Attributes of Area", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Each wrapper is pre-built with a starting value, but a field of ra is written only
            // when GetData for its input returns true.
            GH_String name = new GH_String("");
            GH_Colour ghCol = null;
            GH_RegionType type = new GH_RegionType();
            GH_RegionStep step = new GH_RegionStep();
            GH_RegionDensity density = new GH_RegionDensity();
            GH_RegionSpeed speed = new GH_RegionSpeed();
            GH_RegionElem elem = new GH_RegionElem();
            GH_Boolean cad = new GH_Boolean(true);
            GH_Boolean band = new GH_Boolean(false);
            GH_Boolean off = new GH_Boolean(false);
            GH_Boolean memb = new GH_Boolean(false);
            GH_Boolean sfr = new GH_Boolean(false);
            GH_RegionOption option = new GH_RegionOption();
            GH_Integer grid = new GH_Integer(0);
            GH_Integer regionID = new GH_Integer(1);
            GH_RegionAtts ra = new GH_RegionAtts();
            if (DA.GetData(0, ref name))
                ra.Value.mName = name.Value;
            if (DA.GetData(1, ref ghCol))
                ra.Value.mCol = ghCol.Value;
            if (DA.GetData(2, ref type))
                ra.Value.mType = type.Value;
            // A fresh QUADBUILD is assigned as the mesh tools on every solve, because this
            // component has no mesh tools input; only its step, density and speed can be set here.
            QUADBUILD mt = new QUADBUILD();
            ra.Value.mMeshTools = mt;
            if (DA.GetData(3, ref step))
                mt.mStep = step.Value;
            if (DA.GetData(4, ref density))
                mt.mDensity = density.Value;
            if (DA.GetData(5, ref speed))
                mt.mSpeed = speed.Value;
            if (DA.GetData(6, ref elem))
                ra.Value.mElem = elem.Value;
            // True gives YES and false gives NO.
            if (DA.GetData(7, ref cad))
                ra.Value.mCad = cad.Value ?  MESHGENCAD.YES : MESHGENCAD.NO;
            // Bandwidth, offset and membrane follow the same pattern, each mapping true to YES and
            // false to NO in its own enum.
            if (DA.GetData(8, ref band))
                ra.Value.mBandWidth = band.Value ? MESHGENBANDWIDTH.YES : MESHGENBANDWIDTH.NO;
            if (DA.GetData(9, ref off))
                ra.Value.mOffset = off.Value ? MESHGENOFFSET.YES : MESHGENOFFSET.NO;
            if (DA.GetData(10, ref memb))
                ra.Value.mMemb = memb.Value ? MESHGENMEMB.YES : MESHGENMEMB.NO;
            // True maps to YES and false maps to NO.
            if (DA.GetData(11, ref sfr))
                ra.Value.mSoilSpring = sfr.Value ? MESHGENSS.YES : MESHGENSS.NO;
            // The option value is copied as it arrives, with no conversion.
            if (DA.GetData(12, ref option))
                ra.Value.mOption = option.Value;
            // Grid defaults to 0 and the low region ID to 1 through their input defaults.
            if (DA.GetData(13, ref grid))
                ra.Value.mGrid = grid.Value;
            if (DA.GetData(14, ref regionID))
                ra.Value.mLoID = regionID.Value;
            // The output is registered as AreaAtts, but the item it carries is the GH_RegionAtts
            // built above.
            DA.SetData(0, ra);
        }
        public override bool Write(GH_IWriter writer) { return base.Write(writer); }
        /// <summary>
        /// The GUID identifies this component in saved definitions and must stay constant.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{b883fe32-e076-4132-937b-fda70d4b1b19}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mBeamAtt; } }
    }
}
