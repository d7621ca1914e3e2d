/*
 * Hidden component that turns an element ID, a case ID and a position into the query text returned
 * by StructResultMoment2d.queryString, given as a single string output.
 */
using System;
using System.Drawing;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class ggQueryMoment2dSS_OBSOLETE : GH_Component
    {
        public ggQueryMoment2dSS_OBSOLETE()
          : base(valroLix.mPref + "Query Result Moment2d", "ggQM2", "Query Result Moment2d", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        {
        }
        /// <summary>
        /// Hidden exposure keeps the component off the toolbar, while older definitions that use it
        /// still open.
        /// </summary>
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.hidden; }
        }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddIntegerParameter("Elem ID", "E", "Elem ID", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Case", "C", "Case ID", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Pos", "P", "Position", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Query", "Q", "Query", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int elemID = 0, caseID = 0, pos = 0;
            // The && chain stops at the first missing input, so if any of the three is absent no
            // output is set. All three are required item inputs with no default.
            if (DA.GetData(0, ref elemID) && DA.GetData(1, ref caseID) && DA.GetData(2, ref pos))
                DA.SetData(0, new GH_String(ZenviNia.Structure.GSA.Results.StructResultMoment2d.queryString(elemID, caseID, pos)));
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        /// <summary>
        /// Saved definitions find this component by this GUID, so the value must stay fixed.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{be9d7ed8-d3f0-48d8-990a-316efe2a35ac}"); }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get { return Properties.Resources.FEpoints; }
        }
    }
}
