/*
 * Builds a result query for assembly forces. Assembly IDs from the flattened GH_GsaAssembly input,
 * case strings from GH_ResultsExtract.getCase and the options value go to
 * pelnoVan.createResultForcesAssembly. The result is wrapped in a GH_ResultsExtract. It takes the
 * same GH_Results1dOptions type as the 1d element queries.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using ZenviNia.Structure;
namespace ZenviNia.GH.Structure
{
    public class ggQueryAssemblyForces : GH_Component
    {
        public ggQueryAssemblyForces() : base(valroLix.mPref + "QueryAssemblyForces", "ggQueryAssemblyFor", "Query Assembly Forces", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Flatten mapping collapses an assembly tree into one list, so all assemblies share
            // one query.
            pManager.AddGenericParameter("Assemblies", "A", "Assemblies", GH_ParamAccess.list); pManager[0].DataMapping = GH_DataMapping.Flatten; 
            pManager.AddGenericParameter("Case", "C", "Analysis Case, Load Case or Combination", GH_ParamAccess.list);
            pManager.AddGenericParameter("Options", "O", "Options", GH_ParamAccess.item);
            pManager[2].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<GH_GsaAssembly> gp = new List<GH_GsaAssembly>();
            // Without assemblies or without cases the solve ends and the output stays empty.
            if (DA.GetDataList(0, gp))
            {
                List<IGH_Goo> caseGoo = new List<IGH_Goo>();
                if (DA.GetDataList(1, caseGoo))
                {
                    GH_Results1dOptions opts = new GH_Results1dOptions();
                    // If no options are connected, the default-constructed wrapper stays and its
                    // Value is passed on.
                    DA.GetData(2, ref opts);
                    List<string> cases = GH_ResultsExtract.getCase(caseGoo);
                    // IDs follow input order, one per assembly.
                    DA.SetData(0, new GH_ResultsExtract(pelnoVan.createResultForcesAssembly(gp.ConvertAll(x => x.Value.ID), cases, opts.Value)));
                }
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }

        /// <summary>
        /// Saved definitions locate this component by its GUID, so it must not change.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{70C89C6A-338B-4FF2-9CC1-A888029C58C6}"); } }
        protected override Bitmap Icon { get { return Properties.Resources.BeamAttribute; } }
    }
}
