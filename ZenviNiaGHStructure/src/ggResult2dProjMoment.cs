/*
 * Builds a projected-moment result query for 2d finite elements. SolveInstance reads a flattened
 * element list and a case list, and converts the cases to names through GH_ResultsExtract.getCase.
 * It then reads five moment toggles and an optional 2d options object and collects each element's
 * ID. All of this goes to pelnoVan.createProjectedMomentExtract, and the result is wrapped in a
 * GH_ResultsExtract on the one output.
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
  public class ggResult2dProjMoment : GH_Component
  {
    public ggResult2dProjMoment() : base(valroLix.mPref + "Query2dProjectedMoments", "ggQ2dProjMom", "Query 2d Element Projected Moments", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }

    public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }

    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddGenericParameter("Finite Elements", "E", "Finite Elements", GH_ParamAccess.list);
      pManager[0].DataMapping = GH_DataMapping.Flatten;
      pManager.AddGenericParameter("Case", "C", "Analysis Case, Load Case or Combination", GH_ParamAccess.list);
      pManager.AddBooleanParameter("Mx", "Mx", "Mx", GH_ParamAccess.item, false);
      pManager.AddBooleanParameter("My", "My", "My", GH_ParamAccess.item, false);
      pManager.AddBooleanParameter("Mxy", "Mxy", "Mxy", GH_ParamAccess.item, false);
      pManager.AddBooleanParameter("MxMxy", "MxMxy", "MxMxy", GH_ParamAccess.item, false);
      pManager.AddBooleanParameter("MyMyx", "MyMyx", "MyMyx", GH_ParamAccess.item, false);
      pManager.AddGenericParameter("Options", "O", "Options", GH_ParamAccess.item);
      pManager[7].Optional = true;
    }
    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.item);
    }

    protected override void SolveInstance(IGH_DataAccess DA)
    {
      List<GH_FiniteElem> objs = new List<GH_FiniteElem>();
      // When no elements or no cases arrive, GetDataList returns false and the output stays unset
      // for that solve.
      if (DA.GetDataList(0, objs))
      {
        List<Grasshopper.Kernel.Types.IGH_Goo> cases = new List<Grasshopper.Kernel.Types.IGH_Goo>();
        if (DA.GetDataList(1, cases))
        {
          List<string> names = GH_ResultsExtract.getCase(cases);
          // bMxx and bMyy hold the MxMxy and MyMyx toggles, which are read from indices 5 and 6.
          Grasshopper.Kernel.Types.GH_Boolean bMx = null, bMy = null, bMxy = null, bMxx = null, bMyy = null;
          DA.GetData(2, ref bMx); DA.GetData(3, ref bMy); DA.GetData(4, ref bMxy); DA.GetData(5, ref bMxx); DA.GetData(6, ref bMyy);
          // A default options object is created before the read, so the query still gets one when
          // the optional input is empty.
          GH_Results2dOptions opts = new GH_Results2dOptions();
          DA.GetData(7, ref opts);
          List<int> IDa = new List<int>(objs.Count);
          // IDs are added in input order, one per element, so IDa lines up with objs.
          for (int i = 0; i < objs.Count; i++)
            IDa.Add(objs[i].Value.ID);
          DA.SetData(0, new GH_ResultsExtract(pelnoVan.createProjectedMomentExtract(IDa, names, bMx.Value, bMy.Value, bMxy.Value, bMxx.Value, bMyy.Value, opts.Value)));
        }
      }
    }

    public override bool Write(GH_IWriter writer)
    {
      return base.Write(writer);
    }

    /// <summary>
    /// The GUID identifies this component in saved definitions, so changing it stops existing files
    /// from finding it.
    /// </summary>
    public override Guid ComponentGuid { get { return new Guid("{c1bff021-5553-454d-8e80-8899ccdce048}"); } }
    protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.FEpoints; } }
  }
}
