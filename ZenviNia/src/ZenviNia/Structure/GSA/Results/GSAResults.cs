/*
 * Defines extraction classes that read 1D force, 1D stress, member utilisation and 2D force,
 * moment and stress results from a GSAComAuto object for a list of IDs and result case names, and
 * return them as a List<object>. Each constructor passes the IDs, cases, option object and model
 * to its base class and stores boolean flags that choose which output codes to request. Most
 * getResults methods loop over the result cases and, for each enabled flag, hand one GSAOutputs
 * code to an inherited getResults overload. The assembly-force, utilisation and principal-stress
 * classes call com directly. On com, Output_Init must select an output and case before
 * Output_SetStage, Output_DataExist or Output_Extract read anything.
 */
using System;

using System.Collections.Generic;

using Structure = ZenviNia.Structure;

namespace ZenviNia.Structure.GSA.Results
{
    /// <summary>
    /// Requests 1D element force components one at a time, so each enabled component becomes a
    /// separate entry in the returned list.
    /// </summary>
    public class GSA1dForceExtract : Structure.Results.ResultsExtract1d, GSAResultsExtract
    {
        /// <summary>
        /// These six flags are set only by the parameterised constructor and stay false after the
        /// parameterless one. Each flag that is true adds one entry per result case.
        /// </summary>
        internal bool ExtractFx;

        internal bool ExtractFy;

        internal bool ExtractFz;

        internal bool ExtractMxx;

        internal bool ExtractMyy;

        internal bool ExtractMzz;

        /// <summary>
        /// With every flag left false, getResults returns an empty list, whatever the base class
        /// holds.
        /// </summary>
        public GSA1dForceExtract()
            : base()
        {

        }

        /// <summary>
        /// The flags map by position: Fx, Fy, Fz, Mxx, Myy, then mZZ into ExtractMzz.
        /// </summary>
        public GSA1dForceExtract(List<int> elements, List<string> resultcases, bool Fx, bool Fy, bool Fz, bool Mxx, bool Myy, bool mZZ, Structure.Results.Results1DOption opt, StructureAnalysisModel mb)
            : base(elements, resultcases, opt, mb)
        {
            ExtractFx = Fx;
            ExtractFy = Fy;
            ExtractFz = Fz;
            ExtractMxx = Mxx;
            ExtractMyy = Myy;
            ExtractMzz = mZZ;
        }

        /// <summary>
        /// Entries are ordered by result case first, then in the fixed order Fx, Fy, Fz, Mxx, Myy,
        /// Mzz. For example, two cases with only Fx and Mzz enabled give four entries: case1 Fx,
        /// case1 Mzz, case2 Fx, case2 Mzz.
        /// </summary>
        public List<object> getResults(GSAComAuto com)
        {
            List<object> ret = new List<object>();
            foreach (string rcIn in ResultCases)
            {
                if (ExtractFx)
                {
                    ret.Add(getResults(com, (int)GSAOutputs.Element1DForce_Fx_I, rcIn));
                }

                if (ExtractFy)
                {
                    ret.Add(getResults(com, (int)GSAOutputs.Element1DForce_Fy_I, rcIn));
                }

                if (ExtractFz)
                {
                    ret.Add(getResults(com, (int)GSAOutputs.Element1DForce_Fz_I, rcIn));
                }

                if (ExtractMxx)
                {
                    ret.Add(getResults(com, (int)GSAOutputs.Element1DForce_Mxx_I, rcIn));
                }

                if (ExtractMyy)
                {
                    ret.Add(getResults(com, (int)GSAOutputs.Element1DForce_Myy_I, rcIn));
                }

                if (ExtractMzz)
                {
                    ret.Add(getResults(com, (int)GSAOutputs.Element1DForce_Mzz_I, rcIn));
                }
            }
            return ret;
        }
    }

    /// <summary>
    /// Collects all six force and moment components for every element into one
    /// ResultSet1dElementForces per result case, instead of one result per component.
    /// </summary>
    public class GSA1dForcesExtract : Structure.Results.ResultsExtract1dForces, GSAResultsExtract
    {
        public GSA1dForcesExtract()
            : base()
        {

        }

        public GSA1dForcesExtract(List<int> elements, List<string> resultcases, Structure.Results.Results1DOption opt, StructureAnalysisModel mb)
            : base(elements, resultcases, opt, mb)
        {
        }

        /// <summary>
        /// Returns exactly one result set per entry in ResultCases. A case is still included with
        /// empty lists when no element lookup succeeds.
        /// </summary>
        public List<object> getResults(GSAComAuto com)
        {
            List<object> ret = new List<object>();
            foreach (string rcIn in ResultCases)
            {
                // These eight lists are parallel: index k of each one refers to the same element.
                // Ids.Count is only an initial capacity, because null elements are skipped.
                var elementID = new List<int>(Ids.Count);
                var pos = new List<List<double>>(Ids.Count);
                var fX = new List<List<double>>(Ids.Count);
                var fY = new List<List<double>>(Ids.Count);
                var fZ = new List<List<double>>(Ids.Count);
                var Mxx = new List<List<double>>(Ids.Count);
                var Myy = new List<List<double>>(Ids.Count);
                var Mzz = new List<List<double>>(Ids.Count);

                foreach (int el in Ids)
                {
                    Structure.Elements.StructElem eb = Model.Analysis.Elements[el];
                    // Skipping a null element before any Add keeps elementID, pos and the six
                    // component lists the same length and in the same order.
                    if (eb != null)
                    {
                        elementID.Add(el);
                        // A new posIn is made for each element, and all six calls receive the same
                        // list by reference. It is added to pos only after the last call, so it
                        // holds whatever those calls left in it.
                        List<double> posIn = new List<double>();
                        fX.Add(getResults(com, eb, (int)GSAOutputs.Element1DForce_Fx_I, rcIn, ref posIn));
                        fY.Add(getResults(com, eb, (int)GSAOutputs.Element1DForce_Fy_I, rcIn, ref posIn));
                        fZ.Add(getResults(com, eb, (int)GSAOutputs.Element1DForce_Fz_I, rcIn, ref posIn));
                        Mxx.Add(getResults(com, eb, (int)GSAOutputs.Element1DForce_Mxx_I, rcIn, ref posIn));
                        Myy.Add(getResults(com, eb, (int)GSAOutputs.Element1DForce_Myy_I, rcIn, ref posIn));
                        Mzz.Add(getResults(com, eb, (int)GSAOutputs.Element1DForce_Mzz_I, rcIn, ref posIn));
                        pos.Add(posIn);
                    }
                }
                // The result type label comes from the string table, and the unit string is read
                // from com when the set is built.
                ret.Add(new Structure.Results.ResultSet1dElementForces(elementID, rcIn, EncodedStringTable.GetString(46093), com.Output_UnitString(), pos, fX, fY, fZ, Mxx, Myy, Mzz));
            }
            return ret;
        }
    }

    /// <summary>
    /// Builds per-case force sets like GSA1dForcesExtract, but takes every component from a single
    /// cut-assembly call per ID rather than one call per component.
    /// </summary>
    public class GSAAssemblyForcesExtract : Structure.Results.ResultsExtract1dForces, GSAResultsExtract
    {
        public GSAAssemblyForcesExtract()
            : base()
        {

        }

        public GSAAssemblyForcesExtract(List<int> elements, List<string> resultcases, Structure.Results.Results1DOption opt, StructureAnalysisModel mb)
            : base(elements, resultcases, opt, mb)
        {
        }

        /// <summary>
        /// Returns one ResultSet1dElementForces per result case. The outer list is ordered by
        /// ResultCases, and the inner lists follow Ids with null elements left out.
        /// </summary>
        public List<object> getResults(GSAComAuto com)
        {
            List<object> ret = new List<object>();
            foreach (string rcIn in ResultCases)
            {
                var elementID = new List<int>(Ids.Count);
                var pos = new List<List<double>>(Ids.Count);
                var fX = new List<List<double>>(Ids.Count);
                var fY = new List<List<double>>(Ids.Count);
                var fZ = new List<List<double>>(Ids.Count);
                var Mxx = new List<List<double>>(Ids.Count);
                var Myy = new List<List<double>>(Ids.Count);
                var Mzz = new List<List<double>>(Ids.Count);

                foreach (int el in Ids)
                {
                    Structure.Elements.StructElem eb = Model.Analysis.Elements[el];
                    if (eb != null)
                    {
                        elementID.Add(el);
                        List<double> posIn = new List<double>();

                        // The empty array is only an initial value, because an out argument must
                        // be assigned by the called method before it returns.
                        GsaResultsWrapper[] wrapper = new GsaResultsWrapper[0];
                        // The ID, the two boolean arguments, the case name and an empty string are
                        // passed as they stand. Only the wrapper array it returns is used
                        // afterwards, and the call's return value is ignored.
                        com.Output_Extract_CutAssembly(el, true, false,
                        rcIn, "", out wrapper);

                        List<double> fXi = new List<double>();
                        List<double> fYi = new List<double>();
                        List<double> fZi = new List<double>();
                        List<double> mxxi = new List<double>();
                        List<double> myyi = new List<double>();
                        List<double> mzzi = new List<double>();
                        // Each returned entry adds one sample: its Pos, plus Results[0..2] into
                        // the force lists and Results[4..6] into the moment lists, with Results[3]
                        // never read. For example, three entries give seven lists of length three
                        // for this ID, and an empty array gives seven empty lists.
                        foreach (GsaResultsWrapper resWrapper in wrapper)
                        {
                            posIn.Add(resWrapper.Pos);
                            fXi.Add(resWrapper.Results[0]);
                            fYi.Add(resWrapper.Results[1]);
                            fZi.Add(resWrapper.Results[2]);
                            mxxi.Add(resWrapper.Results[4]);
                            myyi.Add(resWrapper.Results[5]);
                            mzzi.Add(resWrapper.Results[6]);
                        }
                        fX.Add(fXi);
                        fY.Add(fYi);
                        fZ.Add(fZi);
                        Mxx.Add(mxxi);
                        Myy.Add(myyi);
                        Mzz.Add(mzzi);
                        pos.Add(posIn);
                    }
                }
                // Unlike the per-element force set, this label is a fixed literal rather than a
                // string-table lookup.
                ret.Add(new Structure.Results.ResultSet1dElementForces(elementID, rcIn, "Cut force (Assembly)", com.Output_UnitString(), pos, fX, fY, fZ, Mxx, Myy, Mzz));
            }
            return ret;
        }
    }

    /// <summary>
    /// Requests 1D element stress outputs one at a time, so each enabled stress type becomes its
    /// own entry per result case.
    /// </summary>
    public class GSA1dStressExtract : Structure.Results.ResultsExtract1d, GSAResultsExtract
    {
        /// <summary>
        /// Nine flags, all false after the parameterless constructor, each adding one output code
        /// per result case.
        /// </summary>
        internal bool ExtractAxial;

        internal bool ExtractShearY;

        internal bool ExtractShearZ;

        internal bool ExtractBendingPosZ;

        internal bool ExtractBendingNegZ;

        internal bool ExtractBendingPosY;

        internal bool ExtractBendingNegY;

        internal bool ExtractCombined1;

        internal bool ExtractCombined2;

        public GSA1dStressExtract()
            : base()
        {

        }

        /// <summary>
        /// The mapping follows parameter order: ByPosZ and ByNegZ set the BendingPosZ and
        /// BendingNegZ flags, and BzPosY and BzNegY set the BendingPosY and BendingNegY flags.
        /// </summary>
        public GSA1dStressExtract(List<int> elements, List<string> resultcases, bool A, bool Sy, bool Sz, bool ByPosZ, bool ByNegZ, bool BzPosY, bool BzNegY, bool C1, bool C2, Structure.Results.Results1DOption opt, StructureAnalysisModel mb)
            : base(elements, resultcases, opt, mb)
        {
            ExtractAxial = A;
            ExtractShearY = Sy;
            ExtractShearZ = Sz;
            ExtractBendingPosZ = ByPosZ;
            ExtractBendingNegZ = ByNegZ;
            ExtractBendingPosY = BzPosY;
            ExtractBendingNegY = BzNegY;
            ExtractCombined1 = C1;
            ExtractCombined2 = C2;
        }

        /// <summary>
        /// Uses an index loop over ResultCases with the same case-then-component ordering as the
        /// force extractor: Axial, Sy, Sz, ByPosZ, ByNegZ, BzPosY, BzNegY, C1, C2.
        /// </summary>
        public List<object> getResults(GSAComAuto com)
        {
            List<object> ret = new List<object>();
            for (int i = 0; i < ResultCases.Count; i++)
            {
                if (ExtractAxial)
                {
                    ret.Add(getResults(com, (int)GSAOutputs.Element1DStress_Axial_I, ResultCases[i]));
                }

                if (ExtractShearY)
                {
                    ret.Add(getResults(com, (int)GSAOutputs.Element1DStress_Sy_I, ResultCases[i]));
                }

                if (ExtractShearZ)
                {
                    ret.Add(getResults(com, (int)GSAOutputs.Element1DStress_Sz_I, ResultCases[i]));
                }

                if (ExtractBendingPosZ)
                {
                    ret.Add(getResults(com, (int)GSAOutputs.Element1DStress_ByPosZ_I, ResultCases[i]));
                }

                if (ExtractBendingNegZ)
                {
                    ret.Add(getResults(com, (int)GSAOutputs.Element1DStress_ByNegZ_I, ResultCases[i]));
                }

                if (ExtractBendingPosY)
                {
                    ret.Add(getResults(com, (int)GSAOutputs.Element1DStress_BzPosY_I, ResultCases[i]));
                }

                if (ExtractBendingNegY)
                {
                    ret.Add(getResults(com, (int)GSAOutputs.Element1DStress_BzNegY_I, ResultCases[i]));
                }

                if (ExtractCombined1)
                {
                    ret.Add(getResults(com, (int)GSAOutputs.Element1DStress_C1_I, ResultCases[i]));
                }

                if (ExtractCombined2)
                {
                    ret.Add(getResults(com, (int)GSAOutputs.Element1DStress_C2_I, ResultCases[i]));
                }
            }
            return ret;
        }
    }

    /// <summary>
    /// Reads 1D utilisation ratios for each member and result case into ResultSetUtilization
    /// objects. Fourteen public switches choose which ratios are read.
    /// </summary>
    public class GSAMemberUtilization : Structure.Results.ResultsExtract, GSAResultsExtract
    {
        /// <summary>
        /// Each property wraps the private field below it. Because the constructors take no flags,
        /// callers choose ratios by setting these properties before getResults.
        /// </summary>
        public bool OverAll { get => overAll; set => overAll = value; }
        
        public bool LocalCombined { get => localCombined; set => localCombined = value; }

        public bool BucklingCombined { get => bucklingCombined; set => bucklingCombined = value; }

        public bool LocalAxial { get => localAxial; set => localAxial = value; }

        public bool LocalShearMajor { get => localShearMajor; set => localShearMajor = value; }

        public bool LocalShearMinor { get => localShearMinor; set => localShearMinor = value; }

        public bool LocalTorsion { get => localTorsion; set => localTorsion = value; }

        public bool LocalMomMajor { get => localMomMajor; set => localMomMajor = value; }

        public bool LocalMomMinor { get => localMomMinor; set => localMomMinor = value; }

        public bool BucklingAxialMajor { get => bucklingAxialMajor; set => bucklingAxialMajor = value; }

        public bool BucklingAxialMinor { get => bucklingAxialMinor; set => bucklingAxialMinor = value; }

        public bool BucklingLateralTorsion { get => bucklingLateralTorsion; set => bucklingLateralTorsion = value; }

        public bool BucklingAxialTorsion { get => bucklingAxialTorsion; set => bucklingAxialTorsion = value; }

        public bool BucklingAxialFlexuralTorsion { get => bucklingAxialFlexuralTorsion; set => bucklingAxialFlexuralTorsion = value; }



        /// <summary>
        /// This is the only switch that defaults to true, so a freshly built object reads just the
        /// overall ratio.
        /// </summary>
        private bool overAll = true;

        private bool localCombined;

        private bool bucklingCombined;

        private bool localAxial;

        private bool localShearMajor;

        private bool localShearMinor;

        private bool localTorsion;

        private bool localMomMajor;

        private bool localMomMinor;

        private bool bucklingAxialMajor;

        private bool bucklingAxialMinor;

        private bool bucklingLateralTorsion;

        private bool bucklingAxialTorsion;

        private bool bucklingAxialFlexuralTorsion;

        public GSAMemberUtilization() : base()
        {

        }

        /// <summary>
        /// Only IDs, cases and the model go to the base class. All ratio switches keep their field
        /// defaults.
        /// </summary>
        public GSAMemberUtilization(List<int> members, List<string> resultcases, StructureAnalysisModel mb) : base(members, resultcases, mb)
        {

        }

        /// <summary>
        /// The result has one entry per ID and case pair, ordered by ID first and then by case. For
        /// example, two IDs and three cases give six entries: id0 with c0, c1, c2, then id1 with
        /// c0, c1, c2.
        /// </summary>
        public List<object> getResults(GSAComAuto com)
        {
            List<object> ret = new List<object>();
            for (int i = 0; i < Ids.Count; i++)
            {
                int iElem = Ids[i];
                for (int j = 0; j < ResultCases.Count; j++)
                {
                    // The set is added to ret before any output is checked, so it stays in the
                    // list even when every later step reads nothing.
                    Structure.Results.ResultSetUtilization rs = new Structure.Results.ResultSetUtilization(iElem, ResultCases[j]);
                    ret.Add(rs);

                    // A nonzero return from initialising the overall ratio skips every ratio for
                    // this pair. The already-added set then keeps whatever values
                    // ResultSetUtilization starts with.
                    if (com.Output_Init(2, "", ResultCases[j], (int)GSAOutputs.Element1DRatio_Overall, 0) != 0)
                        continue;
                    // The stage is set once, after the first successful Output_Init and before any
                    // extraction for this pair.
                    com.Output_SetStage(0);
                    if (OverAll && com.Output_DataExist(Ids[i]) == 1)
                    {
                        object value = com.Output_Extract(iElem, 0);
                        rs.OverAll = Convert.ToDouble(value);
                    }
                    // Each later ratio calls Output_Init again for its own output, so the
                    // following DataExist and Extract read that output. The return code of these
                    // calls is not examined, and the DataExist check alone decides whether a value
                    // is stored.
                    if (LocalCombined)
                    {
                        com.Output_Init(2, "", ResultCases[j], (int)GSAOutputs.Element1DRatio_Combined, 0);
                        if (com.Output_DataExist(Ids[i]) == 1)
                            rs.LocalCombined = (double)com.Output_Extract(iElem, 0);
                    }
                    if (BucklingCombined)
                    {
                        com.Output_Init(2, "", ResultCases[j], (int)GSAOutputs.Element1DRatio_Buckling_Combined, 0);
                        if (com.Output_DataExist(Ids[i]) == 1)
                            rs.BucklingCombined = (double)com.Output_Extract(iElem, 0);
                    }
                    if (LocalAxial)
                    {
                        com.Output_Init(2, "", ResultCases[j], (int)GSAOutputs.Element1DRatio_Local_Axial, 0);
                        if (com.Output_DataExist(Ids[i]) == 1)
                            rs.LocalAxial = (double)com.Output_Extract(iElem, 0);
                    }
                    if (LocalShearMajor)
                    {
                        com.Output_Init(2, "", ResultCases[j], (int)GSAOutputs.Element1DRatio_Local_MajorShear, 0);
                        if (com.Output_DataExist(Ids[i]) == 1)
                            rs.LocalShearMajor = (double)com.Output_Extract(iElem, 0);
                    }
                    if (LocalShearMinor)
                    {
                        com.Output_Init(2, "", ResultCases[j], (int)GSAOutputs.Element1DRatio_Local_MinorShear, 0);
                        if (com.Output_DataExist(Ids[i]) == 1)
                            rs.LocalShearMinor = (double)com.Output_Extract(iElem, 0);
                    }
                    if (LocalTorsion)
                    {
                        com.Output_Init(2, "", ResultCases[j], (int)GSAOutputs.Element1DRatio_Local_Torsion, 0);
                        if (com.Output_DataExist(Ids[i]) == 1)
                            rs.LocalTorsion = (double)com.Output_Extract(iElem, 0);
                    }
                    if (LocalMomMajor)
                    {
                        com.Output_Init(2, "", ResultCases[j], (int)GSAOutputs.Element1DRatio_Local_MajorMoment, 0);
                        if (com.Output_DataExist(Ids[i]) == 1)
                            rs.LocalMomMajor = (double)com.Output_Extract(iElem, 0);
                    }
                    if (LocalMomMinor)
                    {
                        com.Output_Init(2, "", ResultCases[j], (int)GSAOutputs.Element1DRatio_Local_MinorMoment, 0);
                        if (com.Output_DataExist(Ids[i]) == 1)
                            rs.LocalMomMinor = (double)com.Output_Extract(iElem, 0);
                    }
                    // The major-axis buckling switch reads the _YY output, and the minor-axis
                    // switch below it reads the _ZZ output.
                    if (BucklingAxialMajor)
                    {
                        com.Output_Init(2, "", ResultCases[j], (int)GSAOutputs.Element1DRatio_Buckling_Axial_YY, 0);
                        if (com.Output_DataExist(Ids[i]) == 1)
                            rs.BucklingAxialMajor = (double)com.Output_Extract(iElem, 0);
                    }
                    if (BucklingAxialMinor)
                    {
                        com.Output_Init(2, "", ResultCases[j], (int)GSAOutputs.Element1DRatio_Buckling_Axial_ZZ, 0);
                        if (com.Output_DataExist(Ids[i]) == 1)
                            rs.BucklingAxialMinor = (double)com.Output_Extract(iElem, 0);
                    }
                    if (BucklingLateralTorsion)
                    {
                        com.Output_Init(2, "", ResultCases[j], (int)GSAOutputs.Element1DRatio_Buckling_LatTorsion, 0);
                        if (com.Output_DataExist(Ids[i]) == 1)
                            rs.BucklingLateralTorsion = (double)com.Output_Extract(iElem, 0);
                    }
                    if (BucklingAxialTorsion)
                    {
                        com.Output_Init(2, "", ResultCases[j], (int)GSAOutputs.Element1DRatio_Buckling_AxialTorsion, 0);
                        if (com.Output_DataExist(Ids[i]) == 1)
                            rs.BucklingAxialTorsion = (double)com.Output_Extract(iElem, 0);
                    }
                    if (BucklingAxialFlexuralTorsion)
                    {
                        com.Output_Init(2, "", ResultCases[j], (int)GSAOutputs.Element1DRatio_Buckling_AxialFlexTorsion, 0);
                        if (com.Output_DataExist(Ids[i]) == 1)
                            rs.BucklingAxialFlexuralTorsion = (double)com.Output_Extract(iElem, 0);
                    }
                }
            }
            return ret;
        }
    }

    /// <summary>
    /// Requests projected 2D moment outputs, adding one entry per enabled component per result
    /// case.
    /// </summary>
    public class GSA2dProjectedMomentExtract : Structure.Results.ResultsExtract2d, GSAResultsExtract
    {
        /// <summary>
        /// Five flags, all false after the parameterless constructor, mapped in order to the Mxx,
        /// Myy, Mxy, Mxx+Mxy and Myy+Mxy projected outputs.
        /// </summary>
        internal bool ExtractMx;

        internal bool ExtractMy;

        internal bool ExtractMxy;

        internal bool ExtractMxMxy;

        internal bool ExtractMyMyx;

        public GSA2dProjectedMomentExtract()
            : base()
        {

        }

        public GSA2dProjectedMomentExtract(List<int> elements, List<string> resultcases, bool Mx, bool My, bool Mxy, bool MxMxy, bool MyMyx, Structure.Results.Results2DOption opt, StructureAnalysisModel mb)
            : base(elements, resultcases, opt, mb)
        {
            ExtractMx = Mx;
            ExtractMy = My;
            ExtractMxy = Mxy;
            ExtractMxMxy = MxMxy;
            ExtractMyMyx = MyMyx;
        }

        /// <summary>
        /// Being virtual, this can be replaced in a subclass. The entry order is case first, then
        /// Mx, My, Mxy, MxMxy, MyMyx.
        /// </summary>
        public virtual List<object> getResults(GSAComAuto com)
        {
            List<object> ret = new List<object>();
            for (int i = 0; i < ResultCases.Count; i++)
            {
                if (ExtractMx)
                {
                    ret.Add(getResults(com, (int)GSAOutputs.Element2DForce_Proj_Mxx_I, ResultCases[i]));
                }
                if (ExtractMy)
                {
                    ret.Add(getResults(com, (int)GSAOutputs.Element2DForce_Proj_Myy_I, ResultCases[i]));
                }
                if (ExtractMxy)
                {
                    ret.Add(getResults(com, (int)GSAOutputs.Element2DForce_Proj_Mxy_I, ResultCases[i]));
                }
                if (ExtractMxMxy)
                {
                    ret.Add(getResults(com, (int)GSAOutputs.Element2DForce_Proj_MxX_Mxy_I, ResultCases[i]));
                }
                if (ExtractMyMyx)
                {
                    ret.Add(getResults(com, (int)GSAOutputs.Element2DForce_Proj_MyY_Mxy_I, ResultCases[i]));
                }
            }
            return ret;
        }
    }

    /// <summary>
    /// Requests projected 2D in-plane force and transverse shear outputs, adding one entry per
    /// enabled component per result case.
    /// </summary>
    public class GSA2dProjectedForceExtract : Structure.Results.ResultsExtract2d, GSAResultsExtract
    {
        /// <summary>
        /// Five flags set only by the parameterised constructor, mapped in order to the Nxx, Nyy,
        /// Nxy, Qx and Qy outputs.
        /// </summary>
        internal bool ExtractNx;

        internal bool ExtractNy;

        internal bool ExtractNxy;

        internal bool ExtractQx;

        internal bool ExtractQy;
        public GSA2dProjectedForceExtract()
            : base()
        {

        }

        public GSA2dProjectedForceExtract(List<int> elements, List<string> resultcases, bool Nx, bool Ny, bool Nxy, bool Qx, bool Qy, Structure.Results.Results2DOption opt, StructureAnalysisModel mb)
            : base(elements, resultcases, opt, mb)
        {
            ExtractNx = Nx;
            ExtractNy = Ny;
            ExtractNxy = Nxy;
            ExtractQx = Qx;
            ExtractQy = Qy;
        }

        /// <summary>
        /// For each result case it checks the flags in the order Nx, Ny, Nxy, Qx, Qy and adds one
        /// entry for each enabled one.
        /// </summary>
        public virtual List<object> getResults(GSAComAuto com)
        {
            List<object> ret = new List<object>();
            for (int i = 0; i < ResultCases.Count; i++)
            {
                if (ExtractNx)
                    ret.Add(getResults(com, (int)GSAOutputs.Element2DForce_Proj_Nxx_I, ResultCases[i]));
                if (ExtractNy)
                    ret.Add(getResults(com, (int)GSAOutputs.Element2DForce_Proj_Nyy_I, ResultCases[i]));
                if (ExtractNxy)
                    ret.Add(getResults(com, (int)GSAOutputs.Element2DForce_Proj_Nxy_I, ResultCases[i]));
                if (ExtractQx)
                    ret.Add(getResults(com, (int)GSAOutputs.Element2DForce_Proj_Qx_I, ResultCases[i]));
                if (ExtractQy)
                    ret.Add(getResults(com, (int)GSAOutputs.Element2DForce_Proj_Qy_I, ResultCases[i]));
            }
            return ret;
        }
    }

    /// <summary>
    /// Builds one principal-stress result set per result case from three passes over the same IDs:
    /// the two magnitude outputs and then the angle output. The magnitudes and angle are turned
    /// into two direction vectors at each element's orientation-plane origin.
    /// </summary>
    public class GSAResults2dPrincipalStress : Structure.Results.ResultsExtract2dPrincipalStress, GSAResultsExtract
    {
        /// <summary>
        /// This class has no parameterless constructor, so it needs IDs, cases, a 2D option object
        /// and a model at construction.
        /// </summary>
        public GSAResults2dPrincipalStress(List<int> elements, List<string> resultcases, Structure.Results.Results2DOption opt, StructureAnalysisModel mb)
            : base(elements, resultcases, opt, mb)
        {

        }

        /// <summary>
        /// A case whose first Output_Init returns nonzero adds nothing, so the result can be
        /// shorter than ResultCases. In this it differs from the utilisation class, which keeps a
        /// set for each pair.
        /// </summary>
        public virtual List<object> getResults(GSAComAuto com)
        {
            List<object> ret = new List<object>();
            for (int i = 0; i < ResultCases.Count; i++)
            {
                // Options2d.Layer is cast to int and used as the first Output_Init argument, so
                // the chosen layer drives all three passes for this case.
                short test = com.Output_Init((int)Options2d.Layer, "", ResultCases[i], (int)GSAOutputs.Element2DStress_Principal_Zmax_I, 0);
                if (test == 0)
                {
                    // The stage is set once per case. The later Output_Init calls in this case do
                    // not set it again.
                    com.Output_SetStage(0);
                    double squaredStress, pstress;

                    // These lists are indexed in parallel by j, the position in Ids. Unlike the 1D
                    // force classes, no element is skipped, so every list ends with Ids.Count
                    // entries.
                    List<int> elemIDs = new List<int>(Ids.Count);
                    List<double> mag1 = new List<double>(Ids.Count);
                    List<double> mag2 = new List<double>(Ids.Count);
                    List<Rhino.Geometry.Vector3d> dir1 = new List<Rhino.Geometry.Vector3d>(Ids.Count);
                    List<Rhino.Geometry.Vector3d> dir2 = new List<Rhino.Geometry.Vector3d>(Ids.Count);
                    List<Rhino.Geometry.Point3d> pos = new List<Rhino.Geometry.Point3d>(Ids.Count);
                    List<int> idir = new List<int>(Ids.Count);

                    Rhino.Geometry.Point3d ptmp, vec;
                    Rhino.Geometry.Transform tr;
                    for (int j = 0; j < Ids.Count; j++)
                    {
                        int elemID = Ids[j];
                        elemIDs.Add(elemID);
                        // Element types whose mCornerCount is 4 read position 4 of each output and all
                        // others read position 3, and the same choice in idir is reused by the
                        // magnitude and angle passes so every pass reads the same slot per
                        // element.
                        int direction = Model.Analysis.Elements[elemID].mCornerCount == 4 ? 4 : 3;
                        idir.Add(direction);

                        // When AbsoluteValues is set, the sign is dropped before storing. For
                        // example, an extracted -12.5 is stored as 12.5 with the option and as
                        // -12.5 without it.
                        pstress = (double)com.Output_Extract(elemID, direction);
                        if (Options2d.AbsoluteValues)
                            mag1.Add(Math.Abs(pstress));
                        else
                            mag1.Add(pstress);
                    }
                    // The second pass re-initialises to the magnitude output and reuses idir[j],
                    // so mag2[j] matches mag1[j] for the same element and slot. The return value
                    // of this call is not checked.
                    com.Output_Init((int)Options2d.Layer, "", ResultCases[i], (int)GSAOutputs.Element2DStress_Principal_Zmax_Mag, 0);
                    for (int j = 0; j < Ids.Count; j++)
                    {
                        squaredStress = (double)com.Output_Extract(Ids[j], idir[j]);
                        if (Options2d.AbsoluteValues)
                            mag2.Add(Math.Abs(squaredStress));
                        else
                            mag2.Add(squaredStress);
                    }

                    // The third pass switches to the angle output. Its value at idir[j] is used as
                    // an angle in degrees below.
                    com.Output_Init((int)Options2d.Layer, "", ResultCases[i], (int)GSAOutputs.Element2DStress_Principal_Zmax_Ang, 0);
                    for (int j = 0; j < Ids.Count; j++)
                    {
                        // The orientation plane's origin is stored as the result position and is
                        // also subtracted after transforming, so dir1 and dir2 are measured from
                        // that origin.
                        Rhino.Geometry.Plane pl = Model.Analysis.Elements[Ids[j]].OrientationPlane();
                        Rhino.Geometry.Plane plWorld = Rhino.Geometry.Plane.WorldXY;
                        vec = pl.Origin;
                        pos.Add(vec);
                        // The change-of-basis transform relates the element's orientation plane to
                        // world XY. It is applied to each tip point after the point is built in
                        // local XY.
                        tr = Rhino.Geometry.Transform.ChangeBasis(pl, plWorld);
                        double ang1 = (double)com.Output_Extract(Ids[j], idir[j]);

                        Rhino.Geometry.Vector3d v1 = Rhino.Geometry.Vector3d.XAxis;
                        // The angle converts from degrees to radians for a rotation about the Z
                        // axis through the origin. For example, ang1 = 90 turns the X axis into
                        // the Y axis.
                        v1.Transform(Rhino.Geometry.Transform.Rotation(ang1 * Math.PI / 180, Rhino.Geometry.Vector3d.ZAxis, Rhino.Geometry.Point3d.Origin));
                        // Math.Abs makes the vector's scale ignore sign, so a negative magnitude
                        // survives only in mag1 and mag2, not in the direction of dir1.
                        ptmp = Rhino.Geometry.Point3d.Origin + v1 * Math.Abs(mag1[j]);
                        ptmp.Transform(tr);
                        dir1.Add(ptmp - vec);
                        // The Y axis turns by the same angle, so before the transform v2 stays
                        // perpendicular to v1 in the local plane. With ang1 = 90, v2 points along
                        // negative X.
                        Rhino.Geometry.Vector3d v2 = Rhino.Geometry.Vector3d.YAxis;
                        v2.Transform(Rhino.Geometry.Transform.Rotation(ang1 * Math.PI / 180, Rhino.Geometry.Vector3d.ZAxis, Rhino.Geometry.Point3d.Origin));
                        ptmp = Rhino.Geometry.Point3d.Origin + v2 * Math.Abs(mag2[j]);
                        ptmp.Transform(tr);
                        dir2.Add(ptmp - vec);
                    }
                    // Ids itself is passed as the ID list, so its order matches pos, dir1, dir2,
                    // mag1 and mag2.
                    ret.Add(new Structure.Results.ResultSet2dElementsPrincipalStress(Ids, ResultCases[i], pos, dir1, dir2, mag1, mag2));
                }
            }
            return ret;
        }
    }

    /// <summary>
    /// Requests derived 2D surface stress outputs, adding one entry per enabled stress type per
    /// result case.
    /// </summary>
    public class GSAResults2dDerivedStress : Structure.Results.ResultsExtract2dDerivedStress, GSAResultsExtract
    {
        public GSAResults2dDerivedStress()
            : base()
        {

        }

        /// <summary>
        /// The five constructor flags fill the inherited DerivedStressFlag1..5 in order: max, min,
        /// shear, vonMises, average.
        /// </summary>
        public GSAResults2dDerivedStress(List<int> elements, List<string> resultcases, bool max, bool min, bool shear, bool vonMises, bool average, Structure.Results.Results2DOption opt, StructureAnalysisModel mb)
            : base(elements, resultcases, opt, mb)
        {
            DerivedStressFlag1 = max;
            DerivedStressFlag2 = min;
            DerivedStressFlag3 = shear;
            DerivedStressFlag4 = vonMises;
            DerivedStressFlag5 = average;
        }

        /// <summary>
        /// Entries are ordered by case, then by DerivedStressFlag1 to 5. These map to the maximum
        /// in-plane, minimum in-plane, in-plane shear, von Mises and average surface outputs.
        /// </summary>
        public virtual List<object> getResults(GSAComAuto com)
        {
            List<object> ret = new List<object>();
            for (int i = 0; i < ResultCases.Count; i++)
            {
                if (DerivedStressFlag1)
                {
                    ret.Add(getResults(com, (int)GSAOutputs.Element2DStress_Surface_maxInPlane_I, ResultCases[i]));
                }

                if (DerivedStressFlag2)
                {
                    ret.Add(getResults(com, (int)GSAOutputs.Element2DStress_Surface_minInPlane_I, ResultCases[i]));
                }

                if (DerivedStressFlag3)
                {
                    ret.Add(getResults(com, (int)GSAOutputs.Element2DStress_Surface_InPlaneShear_I, ResultCases[i]));
                }

                if (DerivedStressFlag4)
                {
                    ret.Add(getResults(com, (int)GSAOutputs.Element2DStress_Surface_VonMises_I, ResultCases[i]));
                }

                if (DerivedStressFlag5)
                {
                    ret.Add(getResults(com, (int)GSAOutputs.Element2DStress_Surface_Average_I, ResultCases[i]));
                }
            }
            return ret;
        }
    }
}
