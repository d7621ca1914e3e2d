/*
 * Builds a projected-force result query for mesh elements. SolveInstance reads a flattened element
 * list and a case list, and maps the cases to names through GH_ResultsExtract.getCase. It reads
 * five toggles (Nx, Ny, Nxy, Qx, Qy) and an optional 2d options object, then collects one ID per
 * element. The IDs, names, flags and options go to pelnoVan.createMeshProjectedForceExtract, and
 * the returned query is wrapped in a GH_ResultsExtract on the output.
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
  public class ggResultMesh2dProjForce : GH_Component
  {
    public ggResultMesh2dProjForce() : base(valroLix.mPref + "QueryMeshProjectedForces", "ggQMeshProjFor", "Query Mesh Projected Forces", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }

    public override GH_Exposure Exposure { get { return GH_Exposure.senary; } }

    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddGenericParameter("Finite Elements", "E", "Finite Elements", GH_ParamAccess.list);
      pManager[0].DataMapping = GH_DataMapping.Flatten;
      pManager.AddGenericParameter("Case", "C", "Analysis Case, Load Case or Combination", GH_ParamAccess.list);
      pManager.AddBooleanParameter("Nx", "Nx", "Nx", GH_ParamAccess.item, false);
      pManager.AddBooleanParameter("Ny", "Ny", "Ny", GH_ParamAccess.item, false);
      pManager.AddBooleanParameter("Nxy", "Nxy", "Nxy", GH_ParamAccess.item, false);
      pManager.AddBooleanParameter("Qx", "Qx", "Qx", GH_ParamAccess.item, false);
      pManager.AddBooleanParameter("Qy", "Qy", "Qy", GH_ParamAccess.item, false);
      pManager.AddGenericParameter("Options", "O", "Options", GH_ParamAccess.item);
      pManager[7].Optional = true;
    }

    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter("ResultQuery", "Q", "Result Query", GH_ParamAccess.item);
    }

    protected override void SolveInstance(IGH_DataAccess DA)
    {
      List<GH_FiniteElem> objs = new List<GH_FiniteElem>();
      // The element list is flattened at registration. If either this list or the case list is
      // empty, nothing is set on the output.
      if (DA.GetDataList(0, objs))
      {
        List<Grasshopper.Kernel.Types.IGH_Goo> cases = new List<Grasshopper.Kernel.Types.IGH_Goo>();
        if (DA.GetDataList(1, cases))
        {
          List<string> names = GH_ResultsExtract.getCase(cases);
          // The variables bFxz and bFyz carry the Qx and Qy toggles from indices 5 and 6.
          Grasshopper.Kernel.Types.GH_Boolean bFx = null, bFy = null, bFxy = null, bFxz = null, bFyz = null;
          DA.GetData(2, ref bFx); DA.GetData(3, ref bFy); DA.GetData(4, ref bFxy); DA.GetData(5, ref bFxz); DA.GetData(6, ref bFyz);
          GH_Results2dOptions opts = new GH_Results2dOptions();
          DA.GetData(7, ref opts);
          // IDa is pre-sized to the element count and filled in input order.
          List<int> IDa = new List<int>(objs.Count);
          for (int i = 0; i < objs.Count; i++)
            IDa.Add(objs[i].Value.ID);
          DA.SetData(0, new GH_ResultsExtract(pelnoVan.createMeshProjectedForceExtract(IDa, names, bFx.Value, bFy.Value, bFxy.Value, bFxz.Value, bFyz.Value, opts.Value)));
        }
      }
    }

    public override bool Write(GH_IWriter writer)
    {
      // Only the base component state is written, because this component keeps no fields of its
      // own to save.
      return base.Write(writer);
    }

    public override Guid ComponentGuid { get { return new Guid("{f5442016-a806-4b8a-b865-f3382f3f9c98}"); } }
    protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.FEpoints; } }
  }
}
