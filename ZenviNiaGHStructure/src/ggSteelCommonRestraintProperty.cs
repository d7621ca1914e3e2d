/*
 * A Grasshopper component that produces a common steel restraint property. SolveInstance reads the
 * lowest acceptable property ID and an integer exposure choice, and casts the choice to
 * SteelRestraint.CommonRestraint. It then asks pelnoVan to allocate the restraint and outputs it
 * wrapped in GH_SteelRestraintProperty. Each allocated ID is recorded in mExistData, so ClearData
 * can hand it back to pelnoVan before the component solves again.
 */
using System;
using System.Data;
using System.Drawing;
using Rhino.Geometry;
using Grasshopper.Kernel;
using Grasshopper.GUI.Canvas;
using Grasshopper;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Ifc;
using System.Windows.Forms;

namespace ZenviNia.GH.Structure
{
    public class ggSteelCommonRestraintProperty : valroLixComp
    {
        public override GH_Exposure Exposure { get { return GH_Exposure.secondary; } }
        public ggSteelCommonRestraintProperty()
          : base(valroLix.mPref + "CommonSteelRestraintProperty", "ggCSRP", "Common Steel Restraint Property", valroLix.mGHCat, valroLix.mGHSubCat + "Verify")
        { }
        public override void ClearData()
        {
            // Release every restraint this component allocated before the base clears its outputs.
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseSteelRestraint(mExistData[i]);
            // Emptying the list after the loop keeps a second ClearData from releasing the same
            // IDs again.
            mExistData.Clear();
            base.ClearData();
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddIntegerParameter("Property ID", "I", "Lowest Acceptable Property ID", GH_ParamAccess.item, 1);
            string[] mts = Enum.GetNames(typeof(SteelRestraint.CommonRestraint));
            // The description lists the enum names, and the same names array is passed to
            // setIntParameterWithEnum, so the integer choices follow the enum's declared order;
            // the default is 1.
            pManager.AddIntegerParameter("Exposure", "E", "Exposure " + valroLixBasic.summarizeEnum(mts), GH_ParamAccess.item, 1);
            valroLixBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, mts);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("SteelRestraintProperty", "R", "Steel Restraint Property", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int id = 0;
            int exp = 0;
            // Nothing is allocated without an ID, and the output stays empty; the exposure input
            // keeps its default of 1 when unset.
            if (DA.GetData(0, ref id))
            {
                SteelRestraint.CommonRestraint mt = SteelRestraint.CommonRestraint.Lateral;
                DA.GetData(1, ref exp);
                try { mt = (SteelRestraint.CommonRestraint)exp; } catch (Exception) { }
                SteelRestraint prop = pelnoVan.allocateCommonSteelRestraint(id, mt);
                // The ID is recorded only after a successful allocation, so ClearData releases
                // just what this solve created.
                this.mExistData.Add(prop.ID);
                DA.SetData(0, new GH_SteelRestraintProperty(prop));
            }
        }
        public override Guid ComponentGuid { get { return new Guid("{6929CF8D-0F43-47A7-8F1C-6A1C50F32575}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.props; } }
    }
}
