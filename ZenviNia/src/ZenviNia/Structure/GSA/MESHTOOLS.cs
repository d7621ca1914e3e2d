/*
 * Mesh generation settings. MESHTOOLS is an empty base, so a region can hold either the
 * CM2_MESHTOOLS parameters or the QUADBUILD density, step and speed choices.
 */
namespace ZenviNia.Structure.GSA
{
    public class MESHTOOLS
    {
        public MESHTOOLS() { }
     
    }
    public class CM2_MESHTOOLS : MESHTOOLS
    {
        public CM2_MESHTOOLS()
        { }
        public bool mCreateTriangles = false;
        public bool mOddElements = false;
        public bool mSplitQuads = true;
        public int mOptimumLevel = 3;
        public double mTarget = 1;
        public double mMaxGradient = 0.5;
        public double mShapeWeight = 0.6;
    }
    public class QUADBUILD : MESHTOOLS
    {
        public MESHGENDENSITY mDensity = MESHGENDENSITY.SPARSE;
        /// <summary>
        /// mStep and mSpeed have no initializer, so they start at their enum's zero value.
        /// </summary>
        public MESHGENSTEP mStep;
        public MESHGENSPEED mSpeed;
        public QUADBUILD()
        { }
    }
}
