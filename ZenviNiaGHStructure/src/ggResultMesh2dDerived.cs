/*
 * Builds a derived-stress result query for mesh (2d) elements. SolveInstance reads a flattened
 * element list and a case list, and turns the cases into names with GH_ResultsExtract.getCase. It
 * reads five toggles for maximum, minimum, max shear, von Mises and average stress, plus an
 * optional 2d options object. It then gathers the element IDs and hands everything to
 * pelnoVan.createMeshDerivedStressExtract, wrapping the result in a GH_ResultsExtract.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using GH_IO.Serialization;
using ZenviNia.Structure;
using ZenviNia.Structure.Results;
namespace ZenviNia.GH.Structure
{
  public class ggResultMesh2dDerived : GH_Component
  {
    public ggResultMesh2dDerived() : base(valroLix.mPref + "QueryMeshDerivedStress", "ggQMeshDerStrss", "Query Mesh Derived Stress", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }

    /// <summary>
    /// Senary exposure places this in the sixth toolbar section, apart from the quinary curve and
    /// 2d element queries.
    /// </summary>
    public override GH_Exposure Exposure { get { return GH_Exposure.senary; } }

    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddGenericParameter("Finite Elements", "E", "Finite Elements", GH_ParamAccess.list);
      pManager[0].DataMapping = GH_DataMapping.Flatten;
      pManager.AddGenericParameter("Case", "C", "Analysis Case, Load Case or Combination", GH_ParamAccess.list);
      // All five stress toggles default to false. SolveInstance reads them back by index 2 to 6,
      // so this order decides which flag is which.
      pManager.AddBooleanParameter("Maximum Stress", "Max", "Maximum Stress", GH_ParamAccess.item, false);
      pManager.AddBooleanParameter("Minimum Stress", "Min", "Minimum Stress", GH_ParamAccess.item, false);
      pManager.AddBooleanParameter("Max Shear Stress", "S", "Max Shear Stress", GH_ParamAccess.item, false);
      pManager.AddBooleanParameter("Von Mises Stress", "V", "Von Mises Stress", GH_ParamAccess.item, false);
      pManager.AddBooleanParameter("Average Stress", "A", "Average Stress", GH_ParamAccess.item, false);
      pManager.AddGenericParameter("Options", "O", "Options", GH_ParamAccess.item);
      // Options is the eighth input (index 7) and is optional, so the component still solves
      // without it.
      pManager[7].Optional = true;
    }
    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.item);
    }

    protected override void SolveInstance(IGH_DataAccess DA)
    {
      List<GH_FiniteElem> objs = new List<GH_FiniteElem>();
      if (DA.GetDataList(0, objs))
      {
        List<Grasshopper.Kernel.Types.IGH_Goo> cases = new List<Grasshopper.Kernel.Types.IGH_Goo>();
        if (DA.GetDataList(1, cases))
        {
          List<string> names = GH_ResultsExtract.getCase(cases);
          Grasshopper.Kernel.Types.GH_Boolean bMax = null, bMin = null, bS = null, bVM = null, bA = null;
          DA.GetData(2, ref bMax); DA.GetData(3, ref bMin); DA.GetData(4, ref bS); DA.GetData(5, ref bVM); DA.GetData(6, ref bA);
          GH_Results2dOptions opts = new GH_Results2dOptions();
          DA.GetData(7, ref opts);
          List<int> IDa = new List<int>(objs.Count);
          for (int i = 0; i < objs.Count; i++)
            IDa.Add(objs[i].Value.ID);
          // Every flag is a bool passed by position, in the order Max, Min, shear, von Mises,
          // average. If two arguments were swapped, the query would ask for a different stress
          // without any compile error.
          DA.SetData(0, new GH_ResultsExtract(pelnoVan.createMeshDerivedStressExtract(IDa, names, bMax.Value, bMin.Value, bS.Value, bVM.Value, bA.Value, opts.Value)));
        }
      }
    }

    public override bool Write(GH_IWriter writer)
    {
      return base.Write(writer);
    }

    public override Guid ComponentGuid { get { return new Guid("{e3c5e30d-bd6d-47c7-943b-07a62f2b58cc}"); } }
    protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.FEpoints; } }
  }
}
