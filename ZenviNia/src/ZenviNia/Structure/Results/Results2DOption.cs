/*
 * Option holder for 2D results: layer, averaging at nodes, absolute values and a floor and ceiling
 * that start at 0 and 1.
 */
using ZenviNia.Structure.GSA.Results;
namespace ZenviNia.Structure.Results
{
    public class Results2DOption
    {
        internal static int DefaultCount = 16;
        internal Result2dLayer Layer = Result2dLayer.MIDDLE;
        internal bool AverageAtNodes = true;
        internal bool AbsoluteValues=false;
        internal double Floor=0, Ceiling=1;
        public Results2DOption()
        {

        }
        public Results2DOption(Result2dLayer layer, bool averageAtNodes, bool absoluteVals, double floor, double ceiling)
        {
            Layer = layer;
            AverageAtNodes = averageAtNodes;
            AbsoluteValues = absoluteVals;
            // The floor is raised to at least 0 and the ceiling lowered to at most 1. For example,
            // -0.2 and 1.5 become 0 and 1.
            Floor = System.Math.Max(0, floor);
            Ceiling = System.Math.Min(ceiling, 1);
        }
    }
}
