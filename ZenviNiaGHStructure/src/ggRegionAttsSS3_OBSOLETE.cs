/*
 * Builds region meshing attributes from ten optional inputs and outputs them as a GH_RegionAtts.
 * Most values are written onto the wrapper's Value: an integer region type and element type cast
 * to their enums, a mesh tools object, three booleans turned into YES or NO values, and a low
 * region ID. A coincident node tolerance, converted from CAD units, is stored on the wrapper
 * itself. Each field changes only when its input supplies data.
 */
using System;
using System.Drawing;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters;

using Rhino.Geometry;

using GH_IO.Serialization;

using ZenviNia.Structure.GSA;
using ZenviNia.SolviFen;

namespace ZenviNia.GH.Structure
{
    public class ggRegionAttsSS3_OBSOLETE : valroLixCompStructureAttributes
    {
        public ggRegionAttsSS3_OBSOLETE() : base($"{valroLix.mPref}RegionAtts", "ggRA", "Create Region Attributes") { }
        /// <summary>
        /// hidden keeps the component off the toolbar while saved definitions that use it can still
        /// load.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden;} }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Region Name", GH_ParamAccess.item);
            pManager.AddColourParameter("Color", "C", "Region Color", GH_ParamAccess.item);
            string[] names = System.Enum.GetNames(typeof(REGIONTYPE));
            pManager.AddIntegerParameter("Region", "R", "Region Type " + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, (int)REGIONTYPE.TWOD_MESH);
            // Indices 2 and 4 are the region type and element inputs; reordering the registrations
            // means updating these and the indices used in SolveInstance.
            valroLixBasic.setIntParameterWithEnum(pManager[2] as Param_Integer, names);
            pManager.AddGenericParameter("MeshTools", "M", "MeshTools, CM2 or QuadBuild", GH_ParamAccess.item);
            names = System.Enum.GetNames(typeof(MESHGenElem));
            pManager.AddIntegerParameter("Elem", "E", "Elem" + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, (int)MESHGenElem.SAME);
            valroLixBasic.setIntParameterWithEnum(pManager[4] as Param_Integer, names);
            pManager.AddBooleanParameter("Region Offset", "O", "Region Offset", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Region Memb", "C", "Region  Memb", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Region Soil Spring", "C", "Region Soil Spring", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Low Region ID", "I", "Generated region id lowest number", GH_ParamAccess.item, 1);
            // The tolerance is entered in CAD units with a default of 0 and is scaled in
            // SolveInstance.
            pManager.AddNumberParameter("NodeTol", "T", "Coincident node tolerance, if zero Rhino document tolerance used!", GH_ParamAccess.item, 0);
            // All ten inputs are optional, so the component solves with nothing connected.
            pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = pManager[7].Optional = pManager[8].Optional = pManager[9].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("RegionAtts", "A", "Attributes of Region", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            GH_Colour ghCol = null;
            int type = 0;
            int ID = 1;
            // ra starts with default attributes, and each supplied input overwrites one field of
            // its Value.
            GH_RegionAtts ra = new GH_RegionAtts();
            if (DA.GetData(0, ref name))
                ra.Value.mName = name;
            if (DA.GetData(1, ref ghCol))
                ra.Value.mCol = ghCol.Value;
            // The integer is cast directly to REGIONTYPE, and the input's value list is built from
            // the enum names.
            if (DA.GetData(2, ref type))
            {
                try
                { ra.Value.mType = (REGIONTYPE)type; }
                catch (Exception) { }
            }
            GH_MESHTOOLS ghm = null; if (DA.GetData(3, ref ghm))
                ra.Value.mMeshTools = ghm.Value;
            // type is reused for the element input; the cast runs only when GetData succeeds.
            if (DA.GetData<int>(4, ref type))
            {
                try
                { ra.Value.mElem = (MESHGenElem)type; }
                catch (Exception) { }
            }
            // Each boolean is read only when supplied, so an unconnected input leaves the default
            // in GH_RegionAtts instead of forcing NO.
            bool b = false; if (DA.GetData(5, ref b))
                ra.Value.mOffset = b ? MESHGENOFFSET.YES : MESHGENOFFSET.NO;
            b = false; if (DA.GetData(6, ref b))
                ra.Value.mMemb = b ? MESHGENMEMB.YES : MESHGENMEMB.NO;
            // True maps to YES and false maps to NO.
            b = false; if (DA.GetData(7, ref b))
                ra.Value.mSoilSpring = b ? MESHGENSS.YES : MESHGENSS.NO;
            if (DA.GetData<int>(8, ref ID))
                ra.Value.mLoID = ID;
            // The tolerance goes to the wrapper's mNodeTol, not to its Value, after multiplying by
            // mScaleFromCAD; an input of 0 stays 0, which the input description ties to the
            // document tolerance.
            double tol = 0; if (DA.GetData(9, ref tol))
                ra.mNodeTol = tol * ZenviNia.SolviFen.SolviFen.mScaleFromCAD;
            DA.SetData(0, ra);
        }
        public override bool Write(GH_IWriter writer) { return base.Write(writer); }
        /// <summary>
        /// The GUID identifies this component in saved definitions and must stay constant.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{69513B4B-72C3-4BCF-956C-0216753E1995}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mBeamAtt; } }
    }
}
