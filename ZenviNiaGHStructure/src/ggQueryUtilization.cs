/*
 * Builds a member utilization query and selects which utilization checks it reports. Member IDs
 * from the flattened member input and case strings from GH_ResultsExtract.getCase go to
 * pelnoVan.createResultMemberUtilization, which returns a GSAMemberUtilization. Fourteen boolean
 * inputs are then copied one by one onto its flag properties, and only after that is the object
 * wrapped in a GH_ResultsExtract. Unlike the force queries, it takes no options input.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
namespace ZenviNia.GH.Structure
{
    public class ggQueryUtilization : GH_Component
    {
        public ggQueryUtilization() : base(valroLix.mPref + "QueryMemberUtilization", "ggQMemberUtil", "Query Member Utilizations", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Flatten mapping collapses a tree of members into one list, so all members go into a
            // single query per solve.
            pManager.AddGenericParameter("Members", "M", "Members", GH_ParamAccess.list); pManager[0].DataMapping = GH_DataMapping.Flatten; 
            pManager.AddGenericParameter("Case", "C", "Analysis Case, Load Case or Combination", GH_ParamAccess.list);
            // OverAll is the one check on by default; the thirteen other checks default to false.
            pManager.AddBooleanParameter("OverAll", "O", "OverAll", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("LocalCombined", "LC", "Local Combined", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("BucklingCombined", "BC", "Buckling Combined", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("LocalAxial", "LA", "Local Axial", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("LocalShearMajor", "LS", "Local Shear Major", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("LocalShearMinor", "LS", "Local Shear Minor", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("LocalTorsion", "LT", "Local Torsion", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("LocalMomMajor", "LM", "Local Moment Major", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("LocalMomMinor", "LM", "Local Moment Minor", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("BucklingAxialMajor", "BA", "Buckling Axial Major", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("BucklingAxialMinor", "BA", "Buckling Axial Minor", GH_ParamAccess.item, false);
            // This input is named LateralTorsion but feeds the BucklingLateralTorsion property on
            // the result.
            pManager.AddBooleanParameter("LateralTorsion", "LT", "Lateral Torsion", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("BucklingAxialTorsion", "BA", "Buckling Axial Torsion", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("BucklingAxialFlexuralTorsion", "BA", "Buckling Axial Flexural Torsion", GH_ParamAccess.item, false);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<GH_Member> gm = new List<GH_Member>();
            // Both members and cases need data; otherwise no query is produced and the output
            // stays empty.
            if (DA.GetDataList(0, gm))
            {
                List<IGH_Goo> caseGoo = new List<IGH_Goo>();
                if (DA.GetDataList(1, caseGoo))
                {
                    // The result object is created before any flag is read, so the flags configure
                    // it in place rather than being passed to the factory.
                    ZenviNia.Structure.GSA.Results.GSAMemberUtilization res = pelnoVan.createResultMemberUtilization(gm.ConvertAll(x => x.Value.ID), GH_ResultsExtract.getCase(caseGoo));
                    // One variable carries every flag. Each input has a registered default, so
                    // each read normally supplies its own value; val keeps the previous flag's
                    // value only when a read delivers nothing.
                    bool val = true;
                    DA.GetData(2, ref val);
                    // Input indices 2 to 15 are hard-coded and paired with the assignments below
                    // in order, so reordering or inserting an input means updating every later
                    // index and its property.
                    res.OverAll = val;
                    DA.GetData(3, ref val);
                    res.LocalCombined = val;
                    DA.GetData(4, ref val);
                    res.BucklingCombined = val;
                    DA.GetData(5, ref val);
                    res.LocalAxial = val;
                    DA.GetData(6, ref val);
                    res.LocalShearMajor = val;
                    DA.GetData(7, ref val);
                    res.LocalShearMinor = val;
                    DA.GetData(8, ref val);
                    res.LocalTorsion = val;
                    DA.GetData(9, ref val);
                    res.LocalMomMajor = val;
                    DA.GetData(10, ref val);
                    res.LocalMomMinor = val;
                    DA.GetData(11, ref val);
                    res.BucklingAxialMajor = val;
                    DA.GetData(12, ref val);
                    res.BucklingAxialMinor = val;
                    DA.GetData(13, ref val);
                    res.BucklingLateralTorsion = val;
                    DA.GetData(14, ref val);
                    res.BucklingAxialTorsion = val;
                    DA.GetData(15, ref val);
                    res.BucklingAxialFlexuralTorsion = val;
                    // All fourteen flags are set before wrapping, so the query leaves carrying its
                    // check selection.
                    DA.SetData(0, new GH_ResultsExtract(res));
                }
            }
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }

        /// <summary>
        /// Saved definitions locate this component by its GUID, so changing it breaks existing
        /// files.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{85C3B23A-4A5C-4B4F-B4EC-D9BFD6970658}"); } }
        protected override Bitmap Icon { get { return Properties.Resources.BeamAttribute; } }
    }

}
