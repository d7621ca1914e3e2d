/*
 * Collects the meshing settings for one region into a GH_RegionAtts output. These cover element
 * size, name, colour, region type, a mesh tools object, element type, three yes/no options, the
 * lowest generated region id and a coincident node tolerance. Lengths are entered in CAD units and
 * converted with the SolviFen scale factors before they are stored. Only the size input is
 * required. Every other field overwrites the default from GH_RegionAtts only when its input reads.
 */
using System;
using System.Windows.Forms;

using ZenviNia.Structure;
using ZenviNia.Structure.GSA;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;

using Rhino.Geometry;

using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using ZenviNia.SolviFen;

namespace ZenviNia.GH.Structure
{
    public class ggRegionAtts : valroLixCompStructureAttributes
    {
        public ggRegionAtts() : base(valroLix.mPref + "RegionAtts", "ggRA", "Create Region Attributes")
        {
        }

        public override GH_Exposure Exposure => GH_Exposure.senary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // The default shown to the user is 0.1 multiplied by mScaleToCAD. SolveInstance
            // multiplies the entered value by mScaleFromCAD.
            pManager.AddNumberParameter("Size", "S", "Element Size", GH_ParamAccess.item, 0.1 * SolviFen.SolviFen.mScaleToCAD);
            pManager.AddTextParameter("Name", "N", "Region Name", GH_ParamAccess.item);
            pManager.AddColourParameter("Color", "C", "Region Color", GH_ParamAccess.item);
            string[] strs = Enum.GetNames(typeof(REGIONTYPE));
            // The integer default 2 is cast to REGIONTYPE in SolveInstance, with the member names
            // listed in the description.
            pManager.AddIntegerParameter("Region", "R", "Region Type " + valroLixBasic.summarizeEnum(strs), GH_ParamAccess.item, 2);
            valroLixBasic.setIntParameterWithEnum(pManager[3] as Param_Integer, strs);
            // Registered as generic, but SolveInstance reads it as GH_MESHTOOLS, the type that
            // ggMeshQuadBuild outputs.
            pManager.AddGenericParameter("MeshTools", "M", "MeshTools, CM2 or QuadBuild", GH_ParamAccess.item);
            strs = Enum.GetNames(typeof(MESHGenElem));
            pManager.AddIntegerParameter("Type", "T", "Element Type" + valroLixBasic.summarizeEnum(strs), GH_ParamAccess.item, 0);
            valroLixBasic.setIntParameterWithEnum(pManager[5] as Param_Integer, strs);
            pManager.AddBooleanParameter("Region Offset", "O", "Region Offset", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Region Memb", "C", "Region  Memb", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Region Soil Spring", "C", "Region Soil Spring", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Low Region ID", "I", "Generated region id lowest number", GH_ParamAccess.item);
            // A zero tolerance is still read successfully and stored as zero. Any fallback to the
            // document tolerance is left to code that consumes mNodeTol.
            pManager.AddNumberParameter("NodeTol", "T", "Coincident node tolerance, if zero Rhino document tolerance used!", GH_ParamAccess.item, 0);
            pManager[1].Optional = true;
            pManager[2].Optional = true;
            pManager[3].Optional = true;
            pManager[4].Optional = true;
            pManager[5].Optional = true;
            pManager[6].Optional = true;
            pManager[7].Optional = true;
            pManager[8].Optional = true;
            pManager[9].Optional = true;
            pManager[10].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("RegionAtts", "A", "Attributes of Region", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            GH_Colour gh = null;
            // The variables type and temp are reused across several reads. Each value is used only
            // inside the branch of its own successful read.
            int type = 0;
            int lowID = 1;
            bool temp = false;
            GH_RegionAtts data = new GH_RegionAtts();
            double size = 0;
            // The read result is ignored here, so a failed read stores an element size of 0.
            DA.GetData(0, ref size);
            data.Value.mElementSize = size * SolviFen.SolviFen.mScaleFromCAD;
            if (DA.GetData(1, ref name))
                data.Value.mName = name;
            if (DA.GetData(2, ref gh))
                data.Value.mCol = gh.Value;
            if (DA.GetData(3, ref type))
            {
                try
                {
                    data.Value.mType = (REGIONTYPE)type;
                }
                catch (Exception)
                {
                }
            }
            GH_MESHTOOLS meshGH = null;
            if (DA.GetData(4, ref meshGH))
                data.Value.mMeshTools = meshGH.Value;
            // The integer is cast to MESHGenElem the same way as the region type: the cast does no
            // range check.
            if (DA.GetData(5, ref type))
            {
                try
                {
                    data.Value.mElem = (MESHGenElem)type;
                }
                catch (Exception)
                {
                }
            }
            // Each boolean maps to the YES or NO member of its own enum. An unconnected input
            // leaves that option at its default.
            if (DA.GetData(6, ref temp))
                data.Value.mOffset = temp ? MESHGENOFFSET.YES : MESHGENOFFSET.NO;
            if (DA.GetData(7, ref temp))
                data.Value.mMemb = temp ? MESHGENMEMB.YES : MESHGENMEMB.NO;
            if (DA.GetData(8, ref temp))
                data.Value.mSoilSpring = temp ? MESHGENSS.YES : MESHGENSS.NO;
            // Without this input, mLoID keeps the default from GH_RegionAtts rather than the local
            // 1.
            if (DA.GetData(9, ref lowID))
                data.Value.mLoID = lowID;
            double tol = 0;
            if (DA.GetData(10, ref tol))
                data.mNodeTol = tol * SolviFen.SolviFen.mScaleFromCAD;
            DA.SetData(0, data);
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }

        public override Guid ComponentGuid => new Guid("{8449B0E6-6830-487B-85D3-92926060AE62}");

        protected override Bitmap Icon => valroLix.mBeamAtt;
    }
} 
