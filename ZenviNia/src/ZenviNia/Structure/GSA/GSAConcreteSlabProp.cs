/*
 * Holds the concrete design settings of a slab property and writes them as one record. Calculation
 * settings can be set field by field, or taken in one step from a CalculationOptions object
 * through setCalutionOptions. ToString(version) reads these fields, together with the id and name
 * passed to the base, and joins them into a single text record.
 */
namespace ZenviNia.Structure.GSA
{
    public class GSAConcreteSlabProp:StructObj
    {
        public enum SOLUTIONMETHOD { FAST, RIGOROUS}
        /// <summary>
        /// A separate set of the calculation settings. Its initializers match the slab's own field
        /// defaults, so applying a fresh options object to a fresh slab changes nothing.
        /// </summary>
        public class CalculationOptions
        {
            public SOLUTIONMETHOD mSolutionMethod = SOLUTIONMETHOD.FAST;
            public double mBarAreaToForceRigorous = 0.04;
            public bool mOverrideCodeMinEccentricity = false;
            public double mMinimumEccentricity = 0;
            public double mAdditionalEcentricity = 0;
            public double mTwoWaySpanningModifier = 0;
            public bool mOverrideXonDmax = false;
            public double mXonDmaxOverride = 0;
            public bool mOverrideStrainLimit = false;
            public double mDesignStrainLimitOverride = 0;
            public bool mOverrideCrackRotationLimit = false;
            public double mCrackRotationOverride = 0;
            public double mPhiC;
            public double mPhiT;
        }
        public GSAConcreteSlabProp()
        {
        }
        /// <summary>
        /// mReinforcementGrade is set only here; the parameterless constructor leaves it at 0.
        /// </summary>
        public GSAConcreteSlabProp(int id, string name, int reoGrade) : base(id, name)
        {
            mReinforcementGrade = reoGrade;
        }
        public override string ToString(GSAVersion version)
        {
            // Only versions later than v7_3 get a record. The fields go out in a fixed order: id,
            // name, the two angles, the four axis distances, thickness and grade. Next come the
            // minimum areas as bottom A, bottom B, top A, top B, which is not their declaration
            // order. The eccentricity, spanning, compression-area and solver values follow, then
            // phiC and phiT. A negative thickness or compression percentage, or a cleared
            // eccentricity flag, puts a fixed token in that slot instead of the value.
            if (version > GSAVersion.v7_3)
                    return (EncodedStringTable.GetString(478612) + objectId.ToString() + EncodedStringTable.GetString(478631) + objectName + EncodedStringTable.GetString(478631) +
                mDegAngleFromElementXA.ToString(ggBasic.ni) + EncodedStringTable.GetString(478631) +
                mDegAngleFromElementXB.ToString(ggBasic.ni) + EncodedStringTable.GetString(478631) +
                mAxisDistTopA.ToString() + EncodedStringTable.GetString(478631) +
                mAxisDistBottomA.ToString() + EncodedStringTable.GetString(478631) +
                mAxisDistTopB.ToString() + EncodedStringTable.GetString(478631) +
                mAxisDistBottomB.ToString() + EncodedStringTable.GetString(478631) +
                (mOverrideThickness < 0 ? EncodedStringTable.GetString(478655) : (EncodedStringTable.GetString(478629) + mOverrideThickness.ToString(ggBasic.ni))) + EncodedStringTable.GetString(478631) +
                mReinforcementGrade.ToString() + EncodedStringTable.GetString(478631) +
                mMinimumReoAreaBotA.ToString(ggBasic.ni) + EncodedStringTable.GetString(478631) +
                mMinimumReoAreaBotB.ToString(ggBasic.ni) + EncodedStringTable.GetString(478631) +
                mMinimumReoAreaTopA.ToString(ggBasic.ni) + EncodedStringTable.GetString(478631) +
                mMinimumReoAreaTopB.ToString(ggBasic.ni) + EncodedStringTable.GetString(478631) +
                mAdditionalEcentricity.ToString(ggBasic.ni) + EncodedStringTable.GetString(478631) +
                mTwoWaySpanningModifier.ToString(ggBasic.ni) + EncodedStringTable.GetString(478631) +
                (mMinCompAreaPerFacePerDircPercent < 0 ? EncodedStringTable.GetString(478644) : (EncodedStringTable.GetString(478629) + mMinCompAreaPerFacePerDircPercent.ToString(ggBasic.ni))) + EncodedStringTable.GetString(478631) +
                (!mOverrideCodeMinEccentricity ? EncodedStringTable.GetString(478644) : (EncodedStringTable.GetString(478629) + mMinimumEccentricity.ToString(ggBasic.ni))) + EncodedStringTable.GetString(478631) +
                mSolutionMethod.ToString() + EncodedStringTable.GetString(478631) +
                mBarAreaToForceRigorous.ToString() + EncodedStringTable.GetString(478631) +
                mXonDmaxOverride.ToString() + EncodedStringTable.GetString(478631) +
                mDesignStrainLimitOverride.ToString() + EncodedStringTable.GetString(478631) +
                (mOverrideCrackRotationLimit ? mCrackRotationOverride.ToString(ggBasic.ni) : EncodedStringTable.GetString(478669)) + EncodedStringTable.GetString(478631) +
                mPhiC.ToString(ggBasic.ni) + EncodedStringTable.GetString(478631) +
                mPhiT.ToString(ggBasic.ni));
            // Reached for v7_3 and every earlier version, so those callers get an empty string.
            return "";
        }
        /// <summary>
        /// Copies every value instead of keeping the options object, so later edits to that object
        /// do not reach this slab. A null argument throws NullReferenceException on the first read.
        /// </summary>
        public void setCalutionOptions(CalculationOptions options)
        {
            mSolutionMethod = options.mSolutionMethod;
            mBarAreaToForceRigorous = options.mBarAreaToForceRigorous;
            mOverrideCodeMinEccentricity = options.mOverrideCodeMinEccentricity;
            mMinimumEccentricity = options.mMinimumEccentricity;
            mAdditionalEcentricity = options.mAdditionalEcentricity;
            mTwoWaySpanningModifier = options.mTwoWaySpanningModifier;
            mOverrideXonDmax = options.mOverrideXonDmax;
            mXonDmaxOverride = options.mXonDmaxOverride;
            mOverrideStrainLimit = options.mOverrideStrainLimit;
            mDesignStrainLimitOverride = options.mDesignStrainLimitOverride;
            mOverrideCrackRotationLimit = options.mOverrideCrackRotationLimit;
            mCrackRotationOverride = options.mCrackRotationOverride;
            mPhiC = options.mPhiC;
            mPhiT = options.mPhiT;
        }
        public SOLUTIONMETHOD mSolutionMethod = SOLUTIONMETHOD.FAST;
        /// <summary>
        /// Angles in degrees from the element x axis. The defaults of 0 and 90 put directions A and
        /// B at right angles.
        /// </summary>
        public double mDegAngleFromElementXA = 0;
        public double mDegAngleFromElementXB = 90;
        public double mAxisDistTopA = 0.035;
        public double mAxisDistBottomA = 0.035;
        public double mAxisDistTopB = 0.055;
        public double mAxisDistBottomB = 0.055;
        /// <summary>
        /// Negative means no override. With the default of -1 the record carries a fixed token in
        /// this slot. Setting, say, 0.25 writes a different token followed by the value.
        /// </summary>
        public double mOverrideThickness = -1;
        public int mReinforcementGrade;
        public double mMinimumReoAreaTopA = 0;
        public double mMinimumReoAreaTopB = 0;
        public double mMinimumReoAreaBotA = 0;
        public double mMinimumReoAreaBotB = 0;
        /// <summary>
        /// Uses the same negative sentinel as mOverrideThickness, so the default of -1 writes a
        /// token instead of a percentage.
        /// </summary>
        public double mMinCompAreaPerFacePerDircPercent = -1;
        public double mBarAreaToForceRigorous = 0.04;
        /// <summary>
        /// While this is false, ToString writes a token in the minimum-eccentricity slot and
        /// ignores mMinimumEccentricity.
        /// </summary>
        public bool mOverrideCodeMinEccentricity = false;
        public double mMinimumEccentricity = 0;
        public double mAdditionalEcentricity = 0;
        public double mTwoWaySpanningModifier = 0;
        public bool mOverrideXonDmax = false;
        public double mXonDmaxOverride = 0;
        public bool mOverrideStrainLimit = false;
        public double mDesignStrainLimitOverride = 0;
        /// <summary>
        /// When this is true, ToString writes mCrackRotationOverride; otherwise a fixed token takes
        /// that slot.
        /// </summary>
        public bool mOverrideCrackRotationLimit = false;
        public double mCrackRotationOverride = 0;
        /// <summary>
        /// These have no initializers, so both are 0 until set directly or through
        /// setCalutionOptions.
        /// </summary>
        public double mPhiC;
        public double mPhiT;
    }
}
