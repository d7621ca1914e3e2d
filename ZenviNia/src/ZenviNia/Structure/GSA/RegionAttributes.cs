/*
 * Groups the meshing choices for one region: region type, element and CAD options, bandwidth,
 * offset, member and soil spring flags, grid, element size and mesh tool settings. By default a
 * region is a two-dimensional mesh that uses CM2_MESHTOOLS.
 */
namespace ZenviNia.Structure.GSA
{
    public class RegionAttributes
    {
        public RegionAttributes() { }
        /// <summary>
        /// Copies ten fields. mName, mCol, mLoID, mQuadMesh and mElementSize keep their defaults.
        /// mMeshTools is shared by reference, so editing its settings affects both regions.
        /// </summary>
        public RegionAttributes(RegionAttributes atts)
        {
            mType = atts.mType;
            mMeshTools = atts.mMeshTools;
            mElem = atts.mElem;
            mCad = atts.mCad;
            mBandWidth = atts.mBandWidth;
            mOffset = atts.mOffset;
            mMemb = atts.mMemb;
            mSoilSpring = atts.mSoilSpring;
            mOption = atts.mOption;
            mGrid = atts.mGrid;
        }
        public MESHGenElem mElem;
        public string mName = "";
        public System.Drawing.Color mCol = System.Drawing.Color.Empty;
        public REGIONTYPE mType = REGIONTYPE.TWOD_MESH;
        public MESHGENCAD mCad;
        public MESHGENBANDWIDTH mBandWidth = MESHGENBANDWIDTH.NO;
        public MESHGENOFFSET mOffset = MESHGENOFFSET.NO;
        public MESHGENMEMB mMemb = MESHGENMEMB.NO;
        public MESHGENSS mSoilSpring = MESHGENSS.NO;
        public MESHINGOPTION mOption;
        public int mGrid;
        public int mLoID = 1;
        public bool mQuadMesh = true;
        public MESHTOOLS mMeshTools = new CM2_MESHTOOLS();
        public double mElementSize = 0.1;
    }
}
