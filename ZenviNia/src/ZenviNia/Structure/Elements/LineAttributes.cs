using System.Drawing;

using ZenviNia.Structure.GSA;

namespace ZenviNia.Structure.Elements
{
    /// <summary>
    /// Attributes of a line: name and colour, constraint axis, restraint and support, and how the
    /// line is divided when meshed. mLoID and mLoNodeID are the lowest ids new lines and nodes take.
    /// </summary>
    public class LineAttributes
    {
        public string mName = "";
        public Color mCol = Color.Empty;
        public int mAxisID;
        public StructNodeRestraint mRestraint = new StructNodeRestraint();
        public StructNodeSupport mSupport = new StructNodeSupport();
        public STEPDEFINITION mStepDefinition = STEPDEFINITION.USE_REGION_STEP_SIZE;
        public double mSize;
        public int mNumElements = 4;
        public double mRatio = 1;
        public double mElemLenStart, mElemLenEnd;
        public LINETIEDINT mTiedInterface = LINETIEDINT.YES;
        public int mLoID = 1;
        public int mLoNodeID = 1;

        public LineAttributes()
        {
        }
        public LineAttributes(LineAttributes atts)
        {
            mName = atts.mName;
            mCol = atts.mCol;
            mAxisID = atts.mAxisID;
            mRestraint = atts.mRestraint == null ? null : atts.mRestraint.Duplicate();
            mSupport = atts.mSupport == null ? null : atts.mSupport.Duplicate();
            mStepDefinition = atts.mStepDefinition;
            mSize = atts.mSize;
            mNumElements = atts.mNumElements;
            mRatio = atts.mRatio;
            mElemLenStart = atts.mElemLenStart;
            mElemLenEnd = atts.mElemLenEnd;
            mTiedInterface = atts.mTiedInterface;
            mLoID = atts.mLoID;
            mLoNodeID = atts.mLoNodeID;
        }
    }
}
