/*
 * Builds a projected-moment result query for mesh elements. SolveInstance reads a flattened
 * element list and a case list, and converts the cases to names through GH_ResultsExtract.getCase.
 * It then reads five moment toggles and an optional 2d options object and gathers each element's
 * ID. Everything goes to pelnoVan.createMeshProjectedMomentExtract, and the resulting query is
 * wrapped in a GH_ResultsExtract on the single output.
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
  public class ggResultMesh2dProjMoment : GH_Component
  {
    public ggResultMesh2dProjMoment() : base(valroLix.mPref + "QueryMeshProjectedMoments", "ggQueryMeshProjMom", "Query Mesh Projected Moments", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }

    public override GH_Exposure Exposure { get { return GH_Exposure.senary; } }

    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddGenericParameter("Finite Elements", "E", "Finite Elements", GH_ParamAccess.list);
      // Flattening turns any tree of elements into one list, so each solve yields one query
      // covering all of them.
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
      if (DA.GetDataList(0, objs))
      {
        List<Grasshopper.Kernel.Types.IGH_Goo> cases = new List<Grasshopper.Kernel.Types.IGH_Goo>();
        if (DA.GetDataList(1, cases))
        {
          List<string> names = GH_ResultsExtract.getCase(cases);
          // bMxx and bMyy hold the MxMxy and MyMyx toggles read from indices 5 and 6.
          Grasshopper.Kernel.Types.GH_Boolean bMx = null, bMy = null, bMxy = null, bMxx = null, bMyy = null;
          DA.GetData(2, ref bMx); DA.GetData(3, ref bMy); DA.GetData(4, ref bMxy); DA.GetData(5, ref bMxx); DA.GetData(6, ref bMyy);
          GH_Results2dOptions opts = new GH_Results2dOptions();
          // The options object is constructed first, so a default is already in place when the
          // optional input supplies nothing.
          DA.GetData(7, ref opts);
          List<int> IDa = new List<int>(objs.Count);
          for (int i = 0; i < objs.Count; i++)
            IDa.Add(objs[i].Value.ID);
          // The query depends only on the current inputs, because the component keeps nothing from
          // earlier solves.
          DA.SetData(0, new GH_ResultsExtract(pelnoVan.createMeshProjectedMomentExtract(IDa, names, bMx.Value, bMy.Value, bMxy.Value, bMxx.Value, bMyy.Value, opts.Value)));
  
        }
      }
    }
    public override bool Write(GH_IWriter writer)
    {
      return base.Write(writer);
    }

    /// <summary>
    /// Saved definitions find this component by its GUID, so the value must stay fixed.
    /// </summary>
    public override Guid ComponentGuid { get { return new Guid("{7c053895-5696-486a-8b84-a750908ffde5}"); } }
    protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.FEpoints; } }
  }
}
