/*
 * Two Grasshopper components for beam-type elements: one builds a result query for chosen element
 * force components, the other unpacks a 1d element result set into lists and trees. The query
 * component gathers element IDs, case strings, six component flags and an options wrapper. It
 * hands them to pelnoVan.createResultForce1d and wraps what comes back in a GH_ResultsExtract. The
 * decompose component copies the IDs, labels, positions, values and extremes of a
 * GH_ResultSet1dElements to eight outputs. Neither keeps state between solves.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
namespace ZenviNia.GH.Structure
{
    public class ggQuery1dForce : GH_Component
    {
        /// <summary>
        /// Name, nickname and subcategory are built by joining valroLix fields, so they follow
        /// whatever those fields hold.
        /// </summary>
        public ggQuery1dForce() : base(valroLix.mPref + "Query" + valroLix.mLabelBeam + "Force", "ggQuery" + valroLix.mLabelBeam + "For", "Query " + valroLix.mLabelBeam + " Element Forces", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Flatten mapping collapses any incoming tree of elements into one list, so all
            // elements go into a single query per solve instead of one per branch.
            pManager.AddGenericParameter("Curve Elements", "E", "Curve Elements", GH_ParamAccess.list); pManager[0].DataMapping = GH_DataMapping.Flatten; 
            pManager.AddGenericParameter("Case", "C", "Analysis Case, Load Case or Combination", GH_ParamAccess.list);
            // Each force and moment flag defaults to false, so a component is requested only when
            // its input is set true.
            pManager.AddBooleanParameter("Fx", "Fx", "Fx", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Fy", "Fy", "Fy", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Fz", "Fz", "Fz", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Mxx", "Mxx", "Mxx", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Myy", "Myy", "Myy", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Mzz", "Mzz", "Mzz", GH_ParamAccess.item, false);
            pManager.AddGenericParameter("Options", "O", "Options", GH_ParamAccess.item);
            // Only the options input is optional; elements and cases must both supply data or
            // SolveInstance outputs nothing.
            pManager[8].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<GH_Beam> gp = new List<GH_Beam>();
            // GetDataList returns false when the input has no data, which ends the solve with the
            // output left empty.
            if (DA.GetDataList(0, gp))
            {
                List<IGH_Goo> caseGoo = new List<IGH_Goo>();
                if (DA.GetDataList(1, caseGoo))
                {
                    bool Fx = false, Fy = false, Fz = false, Mxx = false, Myy = false, Mzz = false;
                    DA.GetData(2, ref Fx);
                    DA.GetData(3, ref Fy);
                    DA.GetData(4, ref Fz);
                    DA.GetData(5, ref Mxx);
                    DA.GetData(6, ref Myy);
                    DA.GetData(7, ref Mzz);
                    // IDs keep the element input order, one per element, duplicates included.
                    List<int> ids = gp.ConvertAll(x => x.Value.ID);
                    // When no options are connected, GetData leaves this default-constructed
                    // wrapper in place, and its Value is what gets passed on.
                    GH_Results1dOptions opts = new GH_Results1dOptions();
                    DA.GetData(8, ref opts);
                    List<string> cases = GH_ResultsExtract.getCase(caseGoo);
                    // The flags are passed in the order Fx, Fy, Fz, Mxx, Myy, Mzz, matching inputs
                    // 2 through 7.
                    DA.SetData(0, new GH_ResultsExtract(pelnoVan.createResultForce1d(ids, cases, Fx, Fy, Fz, Mxx, Myy, Mzz, opts.Value)));
                }
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }

        /// <summary>
        /// Grasshopper finds the component in saved definitions by this GUID, so changing it breaks
        /// existing files.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{13a2d360-eb31-4eb8-b0c5-fe115c288381}"); } }
        protected override Bitmap Icon { get { return Properties.Resources.BeamAttribute; } }
    }

    /// <summary>
    /// Unpacks one 1d element result set: single values become one-item lists or items, and
    /// per-element positions and values become trees with one branch per list index.
    /// </summary>
    public class ggResult1dDecompose : GH_Component
    {
        public ggResult1dDecompose() : base(valroLix.mPref + "DecomposeResultSet" + valroLix.mLabelBeam + "Force", "ggRD1dSet", "Decomposes 1d Element Result Set", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager) { pManager.AddGenericParameter("Results Set", "R", "1d Elements Result Set", GH_ParamAccess.item); }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Element IDs", "I", "Element IDs", GH_ParamAccess.list);
            pManager.AddTextParameter("Case", "C", "Case", GH_ParamAccess.list);
            pManager.AddTextParameter("Result", "R", "Result", GH_ParamAccess.list);
            pManager.AddTextParameter("Unit", "U", "Unit", GH_ParamAccess.list);
            pManager.AddNumberParameter("Pos", "P", "Pos, 1st and last value represent node", GH_ParamAccess.list);
            pManager.AddNumberParameter("Values", "V", "Values", GH_ParamAccess.tree);
            pManager.AddNumberParameter("Max", "M", "Max", GH_ParamAccess.item);
            pManager.AddNumberParameter("Min", "M", "Min", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_ResultSet1dElements gRes = null;
            if (DA.GetData(0, ref gRes))
            {
                ZenviNia.Structure.Results.ResultSet1dElements res = gRes.Value;
                DA.SetDataList(0, res.mIDs);
                // Case, result name and unit are single strings on the set, wrapped in one-item
                // lists to suit the list outputs.
                DA.SetDataList(1, new List<GH_String>() { new GH_String(res.mCase) });
                DA.SetDataList(2, new List<GH_String>() { new GH_String(res.mResult) });
                DA.SetDataList(3, new List<GH_String>() { new GH_String(res.mUnit) });
                Grasshopper.Kernel.Data.GH_Structure<GH_Number> gPos = new Grasshopper.Kernel.Data.GH_Structure<GH_Number>();
                // Each inner list i of mPos goes under this target path plus i, so with target {0}
                // and three lists the branches are {0;0}, {0;1} and {0;2}.
                Grasshopper.Kernel.Data.GH_Path path = DA.ParameterTargetPath(4);
                for (int i = 0; i < res.mPos.Count; i++)
                {
                    List<double> poss = res.mPos[i];
                    List<GH_Number> ps = new List<GH_Number>(poss.Count);
                    for (int j = 0; j < poss.Count; j++)
                        ps.Add(new GH_Number(poss[j]));
                    gPos.AppendRange(ps, path.AppendElement(i));
                }
                DA.SetDataTree(4, gPos);
                Grasshopper.Kernel.Data.GH_Structure<GH_Number> gVal = new Grasshopper.Kernel.Data.GH_Structure<GH_Number>();
                // Values follow the same layout as positions: branch i holds mResults[i] under the
                // Values target path.
                for (int i = 0; i < res.mResults.Count; i++)
                {
                    List<double> rs = res.mResults[i];
                    List<GH_Number> vals = new List<GH_Number>(rs.Count);
                    for (int j = 0; j < rs.Count; j++)
                        vals.Add(new GH_Number(rs[j]));
                    gVal.AppendRange(vals, DA.ParameterTargetPath(5).AppendElement(i));
                }
                DA.SetDataTree(5, gVal);
                // Max and Min are set as single numbers read straight from the set.
                DA.SetData(6, res.mMax);
                DA.SetData(7, res.mMin);
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }
        public override Guid ComponentGuid { get { return new Guid("{128324cf-3a0c-4634-9dc2-8433ff796fed}"); } }
        protected override Bitmap Icon { get { return Properties.Resources.BeamAttribute; } }
    }
}
