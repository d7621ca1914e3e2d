/*
 * Gathers 1D element strain results over a GSAComAuto connection. It adds one entry per result
 * case, fetched with a single numeric identifier through the three-argument getResults overload.
 */
using System.Collections.Generic;

namespace ZenviNia.Structure.GSA.Results
{
    public class GSA1dStrainExtract : ZenviNia.Structure.Results.ResultsExtract1d, GSAResultsExtract
    {
        public GSA1dStrainExtract() { }

        /// <summary>
        /// A new default Results1DOption is passed to the base, so this constructor takes no option
        /// from the caller.
        /// </summary>
        public GSA1dStrainExtract(List<int> elements, List<string> resultcases, StructureAnalysisModel mb) : base(elements, resultcases, new ZenviNia.Structure.Results.Results1DOption(), mb) { }

        

        public List<object> getResults(GSAComAuto com)
        {
            List<object> ret = new List<object>();
            // The list keeps the order of ResultCases, one entry per case.
            for(int i=0; i < ResultCases.Count; i++)
                ret.Add(getResults(com, 14003501, ResultCases[i]));
            return ret;
        }
    }
}
