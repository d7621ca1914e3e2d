using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZenviNia.Structure.Elements
{
    /// <summary>
    /// Base of the model's members (1D beams and columns, 2D slabs and walls): the member type and
    /// the meshing, fire and time-exposure settings their records carry.
    /// </summary>
    public abstract class StructMember : StructElem
    {
        public enum MemberType { GENERIC_1D, GENERIC_2D, BEAM, COLUMN, SLAB, WALL, CANTILEVER, RIBBED_SLAB, COMPOSITE, PILE, EXPLICIT, VOID_CUTTER_1D, VOID_CUTTER_2D }
        public enum Exposure { Default, All, TopBottom, Top, Bottom, None }

        internal MemberType mMemberType = MemberType.GENERIC_1D;
        /// <summary>Target mesh size.</summary>
        internal double mMeshSize;
        /// <summary>Whether the member is a meshing intersector.</summary>
        internal bool mIntersector = true;
        /// <summary>Fire resistance period.</summary>
        internal double mFireResistance;
        /// <summary>Limiting temperature.</summary>
        internal double mLimitingTemperature;
        internal MemberTimeExposureParams mTimeExposure;
        internal Exposure mExposure = Exposure.Default;

        protected StructMember() : base()
        {
        }
        protected StructMember(int id) : base(id)
        {
        }


        /// <summary>
        /// The member type of a 2D member kind.
        /// </summary>
        internal static MemberType convert(StructMember2d.ELEM2DTYPE type)
        {
            switch (type)
            {
                case StructMember2d.ELEM2DTYPE.SLAB:
                    return MemberType.SLAB;
                case StructMember2d.ELEM2DTYPE.WALL:
                    return MemberType.WALL;
                case StructMember2d.ELEM2DTYPE.VOID_CUTTER_2D:
                    return MemberType.VOID_CUTTER_2D;
                default:
                    return MemberType.GENERIC_2D;
            }
        }
        /// <summary>
        /// The member type as the record writes it.
        /// </summary>
        internal static string MemberTypeToString(MemberType type)
        {
            return type.ToString();
        }
        /// <summary>
        /// Reads a member record; null when the fields hold no member.
        /// </summary>
        internal static StructMember FromFields(List<string> fields)
        {
            return StructMember1d.FromFieldList(fields);
        }
        internal static StructMember Parse(string str, StructureAnalysisModel model)
        {
            return FromFields(getFields(str));
        }

        #region IStructBeam
        /// <summary>
        /// Creates a two-slot release array if none exists; the other end stays as it is.
        /// </summary>
        public void setReleaseA(bool x, bool y, bool z, bool xx, bool yy, bool zz)
        {
            if (mReleases == null)
                mReleases = new StructElementRelease[2];
            mReleases[0] = new StructElementRelease(x, y, z, xx, yy, zz);
        }
        public void setReleaseB(bool x, bool y, bool z, bool xx, bool yy, bool zz)
        {
            if (mReleases == null)
                mReleases = new StructElementRelease[2];
            mReleases[1] = new StructElementRelease(x, y, z, xx, yy, zz);
        }
        /// <summary>
        /// Null when no release for this end is held.
        /// </summary>
        public bool[] getReleaseA()
        {
            return ReleaseFlags(0);
        }
        public bool[] getReleaseB()
        {
            return ReleaseFlags(1);
        }
        private bool[] ReleaseFlags(int end)
        {
            if (mReleases == null || mReleases.Length <= end || mReleases[end] == null)
                return null;
            StructElementRelease r = mReleases[end];
            return new bool[] { r.ReleaseX, r.ReleaseY, r.ReleaseZ, r.ReleaseXx, r.ReleaseYy, r.ReleaseZz };
        }
        #endregion

        /// <summary>Meshing settings: target size and whether the member is an intersector.</summary>
        public class MemberMeshParams
        {
            public double mMeshSize;
            public bool mIntersector = true;
            public MemberMeshParams()
            {
            }
            public MemberMeshParams(double meshSize, bool intersector)
            {
                mMeshSize = meshSize;
                mIntersector = intersector;
            }
        }
        /// <summary>Fire settings: resistance period and limiting temperature.</summary>
        public class MemberFireParams
        {
            public double mResistance;
            public double mLimitingTemperature;
            public MemberFireParams()
            {
            }
            public MemberFireParams(double resistance, double limitingTemperature)
            {
                mResistance = resistance;
                mLimitingTemperature = limitingTemperature;
            }
        }
        /// <summary>Time-exposure settings of the record: creep, drying, age at loading, duration and exposure.</summary>
        public class MemberTimeExposureParams
        {
            public int mCreep, mDrying, mAgeAtLoading, mDuration;
            public Exposure mExposure = Exposure.Default;
            public MemberTimeExposureParams()
            {
            }
            public MemberTimeExposureParams(int creep, int drying, int ageAtLoading, int duration, Exposure exposure)
            {
                mCreep = creep;
                mDrying = drying;
                mAgeAtLoading = ageAtLoading;
                mDuration = duration;
                mExposure = exposure;
            }
            /// <summary>The four time fields, each followed by a tab.</summary>
            public override string ToString()
            {
                return mCreep.ToString() + "\t" + mDrying.ToString() + "\t" + mAgeAtLoading.ToString() + "\t" + mDuration.ToString() + "\t";
            }
            /// <summary>The time fields of a member without time-exposure settings.</summary>
            public static string NullString()
            {
                return new MemberTimeExposureParams().ToString();
            }
        }
    }
}
