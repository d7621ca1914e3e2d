/*
 * Option holder for 1D results: absolute values, the mInteresting flag, an intermediate count and
 * an offset and scale that default to 0 and 1.
 */
namespace ZenviNia.Structure.Results
{
    public class Results1DOption
    {
        /// <summary>
        /// Shared by every instance; the parameterless constructor leaves IntermediateCount at 0
        /// rather than this value.
        /// </summary>
        internal static int DefaultCount=32;
        internal int IntermediateCount;
        internal bool AbsoluteValues=false;
        public bool mInteresting = false;
        internal double Offset = 0, Scale = 1;

        public Results1DOption()
        {

        }
        public Results1DOption(bool absoluteVals, bool interesting, int numIntermediate)
        {
            AbsoluteValues = absoluteVals;
            mInteresting = interesting;
            IntermediateCount = numIntermediate;
        }
    }

}
