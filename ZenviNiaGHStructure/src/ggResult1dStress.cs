/*
 * Builds a stress result query for curve (beam) elements in Grasshopper. SolveInstance takes a
 * flattened list of beam elements and a list of cases, and turns the cases into name strings
 * through GH_ResultsExtract.getCase. It then reads nine on/off toggles and an optional options
 * object, collects the element IDs and passes all of it to pelnoVan.createResultStress1d. The
 * returned query is wrapped in a GH_ResultsExtract and set on the single output.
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
 public class ggResult1dStress : GH_Component
  {
    public ggResult1dStress() : base(valroLix.mPref + "Query1dElementStress", "ggQ1dElemStrss", "Query Curve Element Stress", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }

    public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }

    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddGenericParameter("Curve Elements", "E", "Curve Elements", GH_ParamAccess.list);
      // Flattening merges every branch of the incoming tree into one list, so one solve builds a
      // single query over all elements instead of one query per branch.
      pManager[0].DataMapping = GH_DataMapping.Flatten;
      pManager.AddGenericParameter("Case", "C", "Analysis Case, Load Case or Combination", GH_ParamAccess.list);
      // Each toggle defaults to false, so an unconnected toggle leaves that stress component out
      // of the request. The registration order fixes the indices 2 to 10 that SolveInstance reads.
      pManager.AddBooleanParameter("A", "A", "A", GH_ParamAccess.item, false);
      pManager.AddBooleanParameter("Sy", "Sy", "Sy", GH_ParamAccess.item, false);
      pManager.AddBooleanParameter("Sz", "Sz", "Sz", GH_ParamAccess.item, false);
      pManager.AddBooleanParameter("ByPosZ", "ByPosZ", "ByPosZ", GH_ParamAccess.item, false);
      pManager.AddBooleanParameter("ByNegZ", "ByNegZ", "ByNegZ", GH_ParamAccess.item, false);
      pManager.AddBooleanParameter("BzPosY", "BzPosY", "BzPosY", GH_ParamAccess.item, false);
      pManager.AddBooleanParameter("BzNegY", "BzNegY", "BzNegY", GH_ParamAccess.item, false);
      pManager.AddBooleanParameter("C1", "C1", "C1", GH_ParamAccess.item, false);
      pManager.AddBooleanParameter("C2", "C2", "C2", GH_ParamAccess.item, false);
      pManager.AddGenericParameter("Options", "O", "Options", GH_ParamAccess.item);
      // Index 11 is the Options input, the twelfth one registered. Inserting an input before it
      // shifts this index and every matching GetData index.
      pManager[11].Optional = true; 
    }
    
    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.item);
    }

    protected override void SolveInstance(IGH_DataAccess DA)
    {
      List<GH_Beam> elems = new List<GH_Beam>();
      if (DA.GetDataList(0, elems))
      {
        List<Grasshopper.Kernel.Types.IGH_Goo> cases = new List<Grasshopper.Kernel.Types.IGH_Goo>();
        if (DA.GetDataList(1, cases))
        {
          List<string> names = GH_ResultsExtract.getCase(cases);
          Grasshopper.Kernel.Types.GH_Boolean bA = null, bSy = null, bSz = null, bByPosZ = null, bByNegZ = null, bBzPosY = null, bBzNegY = null, bC1 = null, bC2 = null;
          DA.GetData(2, ref bA); DA.GetData(3, ref bSy); DA.GetData(4, ref bSz); DA.GetData(5, ref bByPosZ); DA.GetData(6, ref bByNegZ); DA.GetData(7, ref bBzPosY); DA.GetData(8, ref bBzNegY); DA.GetData(9, ref bC1);DA.GetData(10, ref bC2); 
          GH_Results1dOptions opts = new GH_Results1dOptions();
          DA.GetData(11, ref opts);
          List<int> IDa = new List<int>(elems.Count);
          for (int i = 0; i < elems.Count; i++)
          {
            // Elements whose wrapped value is null are skipped, so IDa can be shorter than elems.
            if (elems[i].Value != null)
              IDa.Add( elems[i].Value.ID);
          }
          // The nine toggle values are passed by position, so their order here must match the
          // callee's parameter order.
          DA.SetData(0, new GH_ResultsExtract(pelnoVan.createResultStress1d(IDa, names, bA.Value, bSy.Value, bSz.Value, bByPosZ.Value, bByNegZ.Value, bBzPosY.Value, bBzNegY.Value, bC1.Value, bC2.Value, opts.Value)));
        }
      }
    }

    public override bool Write(GH_IWriter writer)
    {
      return base.Write(writer);
    }

    public override Guid ComponentGuid { get { return new Guid("{b49d3674-41bf-4272-9058-7f29775bf002}"); } }
    protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.BeamAttribute; } }
  }
}
