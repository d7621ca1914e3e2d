/*
 * Reads one weight value per result case by sending a GWA command over the GSAComAuto connection
 * and parsing a field of the tab-delimited reply.
 */
using ZenviNia.Structure.Results;
using System;
using System.Collections.Generic;

namespace ZenviNia.Structure.GSA.Results
{
    public class GSAResultsExtractWeight : ResultsExtract, GSAResultsExtract
    {
        /// <summary>
        /// Only result cases matter here, so the base receives an empty id list.
        /// </summary>
        public GSAResultsExtractWeight(List<string> resultcases, StructureAnalysisModel mb) : base(new List<int>(), resultcases, mb) { }
        public List<object> getResults(GSAComAuto com)
        {
            List<object> ret = new List<object>();
            for (int i = 0; i < ResultCases.Count; i++)
            {
                // Each case adds one entry, NaN where the reply gives no value, so output
                // positions match ResultCases.
                double value = double.NaN;
                // Failures in the command or in double.Parse are caught, and that case keeps NaN.
                try
                {
                    // The case name is placed between fixed command parameters, so a name
                    // containing commas would change the command's fields.
                    object result = com.GwaCommand("GET,ANALPART," + ResultCases[i] + ",1,150,0,0,2");
                    if (result is string)
                    {
                        string s = (string)result;
                        if (string.IsNullOrEmpty(s) == false)
                        {
                            List<string> arr = TextParsing.SplitTabDelimitedLine(s);
                            // The sixth field (index 5) holds the value, so a reply with fewer
                            // than six fields leaves NaN. Parsing uses the ggBasic.niDOT format
                            // provider.
                            if (arr.Count > 5)
                                value = double.Parse(arr[5], ggBasic.niDOT);
                        }
                    }
                }
                catch (Exception) { }
                ret.Add(value);
            }
            return ret;
        }
    }
}
