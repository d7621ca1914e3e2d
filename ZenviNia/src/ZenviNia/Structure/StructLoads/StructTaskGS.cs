/*
 * Holds the settings of a footfall task and a response spectrum task, and writes each one as a
 * single delimited text record. Each constructor copies its arguments into internal fields. For
 * the modal task and the spectrum it keeps only their ids, not the objects, and it falls back to
 * defaults for node lists or result flags left null. Each ToString builds its record in a fixed
 * field order from encoded separator and keyword strings, and chooses some formats by comparing
 * the GSAVersion as an integer. Both ToString methods may rewrite the inherited extraText, so they
 * change state as well as reading it.
 */
using System.Collections.Generic;
using System.Text;
using ZenviNia.Structure.GSA;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.NonStructClasses;
using Rhino.Geometry.Collections;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.Structure.StructLoads
{
    public class StructTaskGsFootfall : StructTask
    {
        public enum DAMPING { CONST, MODE, TABLE, Corrected };
        public enum FWCURVE { FWC_WB = -1 /*Steel floor BS CP655*/, FWC_WD = -2 /*Prestress floor BS CP655*/, FWC_WG = -3 /*Timber floor BS CP655*/ };
        public enum WAKLINGMETHOD { FLOOR_ARUP, FLOOR_SCI, STAIR_ARUP, STAIR_SCI, FLOOR_AISC, FLOOR_CCIP, FLOOR_AISC_2ND, STAIR_AISC_2ND, RUN_FLOOR_AISC_2ND, SPAN };
        public enum EXCITATIONMETHOD { SELF_EXC, FULL_EXC, FULL_OPT, RESPONSE };
        internal int ModalTaskId = 0;
        /// <summary>
        /// Stays null when the excitation method is SELF_EXC; ToString then writes a fixed text in
        /// place of a list name.
        /// </summary>
        internal StructList ExcitedNodes = null;
        /// <summary>
        /// Starts as a placeholder node list with id -1; the constructor always replaces it, either
        /// with the given list or with a new placeholder.
        /// </summary>
        internal StructList ResponseNodes = new StructList(-1, EncodedStringTable.GetString(31063), StructListType.NODE, EncodedStringTable.GetString(31128), null);
        internal DAMPING DampingType = DAMPING.CONST;
        internal int DampingTable = -1;
        internal int StepCount = 100;
        internal int FootfallCurve = -1;
        internal double Damping = 2;
        internal double WalkerMass = 100;
        internal double LowFrequency = 1;
        internal double HighFrequency = 2.5;
        internal CARTAXIS ResponseAxis = CARTAXIS.Z;
        internal WAKLINGMETHOD WalkingMethod = WAKLINGMETHOD.FLOOR_SCI;
        internal EXCITATIONMETHOD ExcitationMethod;
        /// <summary>
        /// modes must be non-null because its objectId is read; excited is ignored for SELF_EXC,
        /// and a null excited or response is replaced by a new node list with id -1.
        /// </summary>
        public StructTaskGsFootfall(int id, string name, int stage, StructTask modes, StructList excited, StructList response, DAMPING type, int dampingTable, double damping,
            int numSteps, double massWalker, double lowFreq, double hiFreq, int fwCurve, CARTAXIS responseDir, WAKLINGMETHOD method, EXCITATIONMETHOD excitation, Result result) : base(id, name, stage)
        {
            // Fixed flags used when result is null: displacements, accelerations, reactions,
            // constraints, mass, element displacements and forces and moments are on, all others
            // off.
            mResult = new Result(true, false, true, true, true, true, true, true, false, false, false, false, false, false);
            ModalTaskId = modes.objectId;
            if (excitation != EXCITATIONMETHOD.SELF_EXC)
                ExcitedNodes = (excited == null ? new StructList(-1, EncodedStringTable.GetString(31063), StructListType.NODE, EncodedStringTable.GetString(31063), null) : excited);
            ResponseNodes = (response == null ? new StructList(-1, EncodedStringTable.GetString(31063), StructListType.NODE, EncodedStringTable.GetString(31063), null) : response);
            DampingType = type;
            DampingTable = dampingTable;
            Damping = damping;
            StepCount = numSteps;
            WalkerMass = massWalker;
            LowFrequency = lowFreq;
            HighFrequency = hiFreq;
            FootfallCurve = fwCurve;
            ResponseAxis = responseDir;
            WalkingMethod = method;
            ExcitationMethod = excitation;
            // A non-null result overrides the fixed flags set above, so mResult is never left null
            // by this constructor.
            if (result != null)
                mResult = result;
        }
        /// <summary>
        /// Appends the header, optional extra text, id, name, task number, modal task id, node
        /// lists, damping and walker settings, footfall curve, response axis, excitation method and
        /// result flags, in that order.
        /// </summary>
        public override string ToString(GSAVersion version)
        {
            string v = EncodedStringTable.GetString(31153);
            if (extraText != StructulRes.STRING_EMPTY || analysisModel.IncludeHidden)
            {
                // The token replacement is stored back into extraText, so the field itself changes
                // and later calls start from the rewritten text.
                if (analysisModel.IncludeHidden)
                    extraText = TextParsing.ReplaceMatchingToken(extraText, EncodedStringTable.GetString(31479), EncodedStringTable.GetString(31501));
                v += EncodedStringTable.GetString(31491) + extraText;
            }
            v += EncodedStringTable.GetString(31489) + objectId.ToString() + EncodedStringTable.GetString(31489) + objectName + EncodedStringTable.GetString(31489) + TaskNumber.ToString() + EncodedStringTable.GetString(31529) + ModalTaskId.ToString();
            // Versions below 5 and from 5 on wrap the excited and response list names differently;
            // in both, a null ExcitedNodes writes a fixed text instead of a name.
            if ((int)version < 5)
                v += (ExcitedNodes == null ? EncodedStringTable.GetString(31560) : EncodedStringTable.GetString(31551) + ExcitedNodes.Name + EncodedStringTable.GetString(31537)) + ResponseNodes.Name + EncodedStringTable.GetString(31552);
            else
                v += EncodedStringTable.GetString(32511) + (ExcitedNodes == null ? EncodedStringTable.GetString(32498) : ExcitedNodes.Name) + EncodedStringTable.GetString(32513) + ResponseNodes.Name + EncodedStringTable.GetString(32537);
            // Enums are written by member name, e.g. DAMPING.CONST as CONST, and doubles are
            // formatted with ggBasic.ni as the format provider.
            v += DampingType.ToString() + EncodedStringTable.GetString(31489) + DampingTable.ToString() + EncodedStringTable.GetString(31489) + Damping.ToString(ggBasic.ni) + EncodedStringTable.GetString(31489) + StepCount.ToString() + EncodedStringTable.GetString(31489) + WalkerMass.ToString(ggBasic.ni)
                + EncodedStringTable.GetString(31489) + LowFrequency.ToString(ggBasic.ni) + EncodedStringTable.GetString(31489) + HighFrequency.ToString(ggBasic.ni) + EncodedStringTable.GetString(31489) + WalkingMethod.ToString() + EncodedStringTable.GetString(31489);
            // From version 4 the curve number is cast to FWCURVE and written by name, e.g. -2
            // gives FWC_WD, while a value with no member, such as 5, is written as its digits;
            // older versions always write the number, e.g. -2.
            v += ((int)version >= 4) ? ((FWCURVE)FootfallCurve).ToString() : FootfallCurve.ToString();
            // mResult is set by the constructor, so its flag text is appended without a null
            // check.
            v += EncodedStringTable.GetString(26961) + ResponseAxis.ToString() + EncodedStringTable.GetString(31489) + ExcitationMethod.ToString() + EncodedStringTable.GetString(31489) + mResult.ToString();
            return v;
        }
    }

    /// <summary>
    /// Response spectrum task settings that refer to a modal task and a spectrum by id; CQC3 is
    /// stored as its own value but forces X and Y on and is written as CQC.
    /// </summary>
    public class StructTaskGsResponseSpectrum : StructTask
    {
        public enum COMBINATIONMETHOD { SRSS, CQC, ROSEMBLUTH, ABSSUM, CQC3 };
        public enum DAMPING { CONST, CODE, MODE, TABLE, FROMTASK };
        public enum DAMPINGSCALE { CODE = 0, ISO, NEWMARK_50, NEWMARK_84, NONE };
        public enum RIGID { RESP_NO_RIGID = 0, RESP_GUPTA, RESP_LINDLEY_YOW, STATIC };

        internal int UnusedInt = 0;
        internal int ModalTaskId = 0;
        internal int ResponseSpectrumId = 0;
        internal COMBINATIONMETHOD CombinationMethod = COMBINATIONMETHOD.SRSS;
        internal double CqcFactor = 0.85; // CQC factor
        internal int Axis; // -1:axis in global cartisian coord, 0: structural, n:axis n
        internal bool IncludeX;
        internal List<int> PrimaryIds = new List<int>();
        internal bool IncludeY;
        internal List<int> SecondaryIds = new List<int>();
        internal bool IncludeZ;
        internal List<int> TertiaryIds = new List<int>();
        internal bool Rigourous = false;
        internal RIGID Rigid = RIGID.RESP_NO_RIGID;
        internal double ReferenceFrequency = 33;
        internal double LowFrequency;
        internal double HighFrequency;
        internal DAMPING DampingCalculation = DAMPING.CONST;
        internal DAMPINGSCALE DampingScale = DAMPINGSCALE.CODE;
        internal double DefaultDamping = 2;
        public class StoreyDriftPoint { public override string ToString()
        {
            return base.ToString();
        } }
        internal List<StoreyDriftPoint> StoreyDriftPoints = new List<StoreyDriftPoint>();
        public class RelativeNodalDisplacement
        {
            public override string ToString()
            {
                return base.ToString();
            }
        }
        internal List<RelativeNodalDisplacement> RelativeNodalDisplacements = new List<RelativeNodalDisplacement>();
        internal int Source = 1;
        /// <summary>
        /// modal and respspectr must be non-null because their objectId is read; mResult keeps the
        /// base value unless result is non-null.
        /// </summary>
        public StructTaskGsResponseSpectrum(int id, string name, int stage, StructTask modal, GSAResponseSpectra respspectr, COMBINATIONMETHOD combmethod, int axis,
            double cqcfactor, bool includex, bool includey, bool includez, bool rigourous,
            RIGID rigid, double fr, double f1, double f2, DAMPING dampingcalc, DAMPINGSCALE dampingscale, double damping, Result result, int source) : base(id, name, stage)
        {
            ModalTaskId = modal.objectId;
            TaskNumber = stage;
            ResponseSpectrumId = respspectr.objectId;
            CombinationMethod = combmethod;
            CqcFactor = cqcfactor;
            // CQC3 ignores includex and includey and turns both on; IncludeZ always follows
            // includez.
            if (combmethod == COMBINATIONMETHOD.CQC3)
            {
                IncludeX = true;
                IncludeY = true;
            }
            else
            {
                IncludeX = includex;
                IncludeY = includey;
            }
            IncludeZ = includez;
            Rigourous = rigourous;
            Axis = axis;
            Rigid = rigid;
            ReferenceFrequency = fr;
            LowFrequency = f1;
            HighFrequency = f2;
            DampingCalculation = dampingcalc;
            DampingScale = dampingscale;
            // DefaultDamping takes the damping argument, replacing the field's initial 2.
            DefaultDamping = damping;
            Source = source;
            if (result != null)
                mResult = result;
        }
        /// <summary>
        /// Writes the header, optional extra text, ids, combination method, axis, the three
        /// direction entries, rigid and frequency settings, damping, result flags and source, in
        /// that order.
        /// </summary>
        public override string ToString(GSAVersion version)
        {
            string v = EncodedStringTable.GetString(31282);
            if (extraText != StructulRes.STRING_EMPTY || analysisModel.IncludeHidden)
            {
                if (analysisModel.IncludeHidden)
                    extraText = TextParsing.ReplaceMatchingToken(extraText, EncodedStringTable.GetString(25651), EncodedStringTable.GetString(25654));
                v += EncodedStringTable.GetString(25666) + extraText;
            }
            v += EncodedStringTable.GetString(26084) + objectId.ToString() + EncodedStringTable.GetString(26084) + objectName + EncodedStringTable.GetString(26084) + TaskNumber.ToString() + EncodedStringTable.GetString(26104) + ModalTaskId.ToString();
            // CQC3 is written under the CQC name, so the forced X and Y flags that follow are the
            // only trace of it in the record.
            v += EncodedStringTable.GetString(26084) + (CombinationMethod == COMBINATIONMETHOD.CQC3 ? COMBINATIONMETHOD.CQC.ToString() : CombinationMethod.ToString()) + EncodedStringTable.GetString(26084) + Axis.ToString();
            // Each of the three directions writes its include flag followed by the same
            // ResponseSpectrumId, so one spectrum is used for X, Y and Z.
            v += EncodedStringTable.GetString(26084) + (IncludeX ? EncodedStringTable.GetString(26573) : EncodedStringTable.GetString(26551)) + EncodedStringTable.GetString(26084) + ResponseSpectrumId.ToString() + EncodedStringTable.GetString(26587);
            v += (IncludeY ? EncodedStringTable.GetString(26573) : EncodedStringTable.GetString(26551)) + EncodedStringTable.GetString(26084) + ResponseSpectrumId.ToString() + EncodedStringTable.GetString(26587);
            v += (IncludeZ ? EncodedStringTable.GetString(26573) : EncodedStringTable.GetString(26551)) + EncodedStringTable.GetString(26084) + ResponseSpectrumId.ToString() + EncodedStringTable.GetString(26587);
            v += (Rigourous ? EncodedStringTable.GetString(26599) : EncodedStringTable.GetString(26589));
            v += EncodedStringTable.GetString(26084) + Rigid.ToString() + EncodedStringTable.GetString(26084) + ReferenceFrequency.ToString(ggBasic.ni);
            v += EncodedStringTable.GetString(26084) + LowFrequency.ToString(ggBasic.ni) + EncodedStringTable.GetString(26084) + HighFrequency.ToString(ggBasic.ni);
            v += EncodedStringTable.GetString(26084) + DampingCalculation.ToString() + EncodedStringTable.GetString(26084) + DampingScale.ToString() + EncodedStringTable.GetString(26084) + DefaultDamping.ToString(ggBasic.ni);
            // The null-conditional call yields null when mResult is null, and concatenation treats
            // that as empty, leaving only the separator.
            v += EncodedStringTable.GetString(26084) + mResult?.ToString();
            // Source is the last field, followed by a closing string.
            v += EncodedStringTable.GetString(26084) + Source.ToString() + EncodedStringTable.GetString(26637);
            return v;
        }
    }
}
