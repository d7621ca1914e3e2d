using ZenviNia.Structure.Results;
using System;
using System.Collections.Generic;

namespace ZenviNia.Structure.GSA.Results
{
    /// <summary>
    /// Reads one natural frequency per result case from its CASE_NATVIB record.
    /// </summary>
    public class GSAResultsExtractFrequency : ResultsExtract, GSAResultsExtract
    {
        public GSAResultsExtractFrequency() { }
        public GSAResultsExtractFrequency(List<string> resultcases, StructureAnalysisModel mb) : base(new List<int>(), resultcases, mb) { }
        public List<object> getResults(GSAComAuto com)
        {
            List<object> ret = new List<object>();
            for (int i = 0; i < ResultCases.Count; i++)
            {
                try
                {
                    // The frequency is field 2 of the tab-delimited reply.
                    object result = com.GwaCommand("GET,ANAL,CASE_NATVIB," + ResultCases[i]);
                    if (result is string)
                    {
                        string s = (string)result;
                        if (string.IsNullOrEmpty(s) == false)
                        {
                            List<string> arr = TextParsing.SplitTabDelimitedLine(s);
                            // Empty, short or non-string replies add nothing, so output positions
                            // can drift from ResultCases.
                            if (arr.Count > 2)
                                ret.Add(double.Parse(arr[2], ggBasic.niDOT));
                        }
                    }
                }
                catch (Exception) { }
            }
            return ret;
        }
    }
}
