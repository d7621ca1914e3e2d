/*
 * Builds a LineAttributes object for a structural line from twelve Grasshopper inputs and outputs
 * it wrapped in a GH_LineAtts. RegisterInputParams fixes the order of the inputs, and
 * SolveInstance reads each one back by that same index. A value is copied onto the attributes only
 * when its input returns data, so anything else keeps the LineAttributes default. The axis input
 * accepts either an integer ID or a structural axis object. Segment lengths are converted from CAD
 * units, and the tied-interface flag becomes a YES or NO enum value.
 */
using System;
using System.Drawing;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters;

using Rhino.Geometry;

using GH_IO.Serialization;

using ZenviNia.Structure.GSA;
using ZenviNia.GH;
using GH_IO.Types;
using ZenviNia.Structure;
using ZenviNia.SolviFen;
using ZenviNia.Structure.Elements;

namespace ZenviNia.GH.Structure
{
	public class fenbeViaLineAtts : valroLixCompStructureAttributes
    {
        public fenbeViaLineAtts() : base($"{valroLix.mPref}LineAtts", "ggLA", "Create Line Attributes")
        {
        }
        /// <summary>
        /// senary places the component in the sixth section of its toolbar panel.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.senary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name of Line", GH_ParamAccess.item, "");
            pManager.AddColourParameter("Colour", "C", "Colour of Line", GH_ParamAccess.item);
            pManager.AddGenericParameter("Restraint Axis", "A", "Id number of Restraint Axis (Global = 0)", GH_ParamAccess.item);
            // The restraint parameter is seeded with a default GH_NodeRestraint as persistent
            // data, so input 3 yields a restraint even when nothing is wired in.
            ggParamNodeRestraint param = new ggParamNodeRestraint();
            param.SetPersistentData(new GH_NodeRestraint());
            pManager.AddParameter(param, "Restraint", "R", "Restraint", GH_ParamAccess.item);
            pManager.AddGenericParameter("Spring Support", "S", "Spring Support", GH_ParamAccess.item);
            string[] names = System.Enum.GetNames(typeof(STEPDEFINITION));
            pManager.AddIntegerParameter("STEP", "S", "STEP" + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
            // pManager[5] is the STEP input because five inputs are registered before it; adding
            // or reordering inputs above it means updating this index and the indices read in
            // SolveInstance.
            valroLixBasic.setIntParameterWithEnum(pManager[5] as Param_Integer, names);
            pManager.AddIntegerParameter("NumberSegments", "N", "Number of Segments", GH_ParamAccess.item, 4);
            // Both lengths default to mScaleToCAD, and SolveInstance multiplies whatever arrives
            // by mScaleFromCAD before storing it.
            pManager.AddNumberParameter("StartLength", "S", "Start Length", GH_ParamAccess.item, SolviFen.SolviFen.mScaleToCAD);
            pManager.AddNumberParameter("EndLength", "E", "End Length", GH_ParamAccess.item, SolviFen.SolviFen.mScaleToCAD);
            pManager.AddBooleanParameter("TiedInterface", "T", "Tied Intrerface", GH_ParamAccess.item, true);
            pManager.AddIntegerParameter("LowID", "L", "Lowest acceptable number for ID", GH_ParamAccess.item, 1);
            pManager.AddIntegerParameter("NodeLowID", "L", "Lowest acceptable number for Node ID", GH_ParamAccess.item, 1);
            // Only the first five inputs are optional; the rest carry defaults, so Grasshopper
            // supplies those values when they are left unconnected.
            pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("LineAtts", "A", "Attributes of a Structural Line", GH_ParamAccess.item);
        }
        /// <summary>
        /// Indices passed to GetData must match the registration order above; each branch writes
        /// one LineAttributes field and runs only when GetData returns true.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            GH_Colour ghCol = null;
            int type = 0, numElem = 4, regionID = 1, nodeID = 1;
            double start = 0, end = 0;
            LineAttributes la = new LineAttributes();

            if (DA.GetData<string>(0, ref name))
                la.mName = name;
            if (DA.GetData(1, ref ghCol))
                la.mCol = ghCol.Value;
            // The axis may arrive as a plain integer ID or as a GH_StructAxis, whose ID is taken
            // from its IStructObj value; any other goo type leaves mAxisID unchanged.
            IGH_Goo ghAxis = null; if(DA.GetData(2, ref ghAxis))
            {
                if (ghAxis is GH_Integer)
                    la.mAxisID = ((GH_Integer)ghAxis).Value;
                else if (ghAxis is GH_StructAxis)
                    la.mAxisID = ((IStructObj)((GH_StructAxis)ghAxis).Value).ID;
            }
            GH_NodeRestraint ghr = null; if (DA.GetData(3, ref ghr))
                la.mRestraint = ghr.Value;
            GH_NodeSupport ghns = null; if (DA.GetData(4, ref ghns))
                la.mSupport = ghns.Value;
            if (DA.GetData(5, ref type))
            {
                try { la.mStepDefinition = (STEPDEFINITION)type; }
                catch (Exception) { }
            }
            if (DA.GetData(6, ref numElem))
                la.mNumElements = numElem;
            // Lengths are scaled from CAD units, for example an input of 2 with an mScaleFromCAD
            // of 0.001 stores 0.002.
            if (DA.GetData(7, ref start))
                la.mElemLenStart = start * SolviFen.SolviFen.mScaleFromCAD;
            if (DA.GetData(8, ref end))
                la.mElemLenEnd = end * SolviFen.SolviFen.mScaleFromCAD;
            // True gives YES and false gives NO.
            Boolean b = true; if (DA.GetData(9, ref b))
                la.mTiedInterface = b ? LINETIEDINT.YES : LINETIEDINT.NO;
            // LowID sets the lowest ID accepted for the line, and NodeLowID below does the same
            // for node IDs; both default to 1.
            if (DA.GetData(10, ref regionID))
                la.mLoID = regionID;
            if (DA.GetData(11, ref nodeID))
                la.mLoNodeID = nodeID;
            DA.SetData(0, new GH_LineAtts(la));
        }
        public override bool Write(GH_IWriter writer) { return base.Write(writer); }
        /// <summary>
        /// The GUID identifies this component in saved definitions, so changing it breaks files
        /// that already contain it.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{39f907cf-dbca-4ff7-a508-0b2aad2d6377}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mBeamAtt; } }

    }
}
