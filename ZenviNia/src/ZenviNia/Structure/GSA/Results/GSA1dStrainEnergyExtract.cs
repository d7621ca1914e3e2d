/*
 * Collects 1D element results from a GSAComAuto connection. For every result case it queries three
 * numeric result identifiers through the three-argument getResults overload and gathers the
 * replies into one flat list.
 */
using ZenviNia.Structure.Results;
using System.Collections.Generic;

namespace ZenviNia.Structure.GSA.Results
{
    public class GSA1dStrainEnergyExtract : ResultsExtract1d, GSAResultsExtract
    {
        public GSA1dStrainEnergyExtract() { }
        public GSA1dStrainEnergyExtract(List<int> elements, List<string> resultcases, Results1DOption opt, StructureAnalysisModel mb) : base(elements, resultcases, opt, mb) { }

        

        public List<object> getResults(GSAComAuto com)
        {
            List<object> ret = new List<object>();
            // The output is case-major. Each case adds three entries in the order of the three
            // identifiers, so 2 cases give 6 entries, and entry 3k+m belongs to case k and
            // identifier m.
            for (int i = 0; i < ResultCases.Count; i++)
            {
                ret.Add(getResults(com, 14004001, ResultCases[i]));
                ret.Add(getResults(com, 14004002, ResultCases[i]));
                ret.Add(getResults(com, 14004003, ResultCases[i]));
            }
            return ret;
        }
    }
}
