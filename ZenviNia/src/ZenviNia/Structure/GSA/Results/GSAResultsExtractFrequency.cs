/*
 * Reads one natural vibration value per result case by sending a text GWA command over the
 * GSAComAuto connection. A number is parsed from the tab-delimited reply.
 */
using ZenviNia.Structure.Results;
using System;
using System.Collections.Generic;

namespace ZenviNia.Structure.GSA.Results
{
    public class GSAResultsExtractFrequency : ResultsExtract, GSAResultsExtract
    {
        public GSAResultsExtractFrequency() { }
        /// <summary>
        /// The values are looked up per case, so the base gets an empty id list and only
        /// ResultCases drives the loop.
        /// </summary>
        public GSAResultsExtractFrequency(List<string> resultcases, StructureAnalysisModel mb) : base(new List<int>(), resultcases, mb) { }
        public List<object> getResults(GSAComAuto com)
        {
            List<object> ret = new List<object>();
            for (int i = 0; i < ResultCases.Count; i++)
            {
                // Each case adds one entry, NaN where the reply gives no value, so output
                // positions match ResultCases.
                double value = double.NaN;
                // Any exception from the command or from parsing is caught, and the case keeps
                // NaN.
                try
                {
                    object result = com.GwaCommand("GET,ANAL,CASE_NATVIB," + ResultCases[i]);
                    if (result is string)
                    {
                        string s = (string)result;
                        if (string.IsNullOrEmpty(s) == false)
                        {
                            List<string> arr = TextParsing.SplitTabDelimitedLine(s);
                            // The third field (index 2) is the value, so a reply with fewer than
                            // three fields leaves NaN. The number is parsed with the ggBasic.niDOT
                            // format provider.
                            if (arr.Count > 2)
                                value = double.Parse(arr[2], ggBasic.niDOT);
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
