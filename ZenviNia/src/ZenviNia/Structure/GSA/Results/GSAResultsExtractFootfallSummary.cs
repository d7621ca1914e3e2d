/*
 * Builds one ResultSetFootfallSummary per result case from GSAComAuto footfall output. Three
 * consecutive numeric identifiers are initialised in turn, and each fills a list aligned with Ids:
 * Xs, Ys and Zs, with 0 where an id has no data. After reading, the code scans for the largest Z
 * and the smallest X. It then passes all three lists, these two values and the unit string to the
 * result set.
 */
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenviNia.Structure.GSA.Results
{
    public class GSAResultsExtractFootfallSummary : ZenviNia.Structure.Results.ResultsExtract, GSAResultsExtract
    {
        public GSAResultsExtractFootfallSummary() { }
        public GSAResultsExtractFootfallSummary(List<int> ids, List<string> resultcases, StructureAnalysisModel mb) : base(ids, resultcases, mb) { }

        public List<object> getResults(GSAComAuto com)
        {
            List<object> ret = new List<object>();
            for (int i = 0; i < ResultCases.Count; i++)
            {
                short res = com.Output_Init(2, "footfall.1:summary", ResultCases[i], 12009201, 0);
                // Only the first Init's return is checked. A nonzero return skips the case, so the
                // output can be shorter than ResultCases.
                if (res == 0)
                {
                    short stage = com.Output_SetStage(0);
                    List<double> Xs = new List<double>(Ids.Count);
                    for (int j = 0; j < Ids.Count; j++)
                    {
                        // Missing data gives 0, keeping every list index equal to the matching
                        // index in Ids.
                        if (com.Output_DataExist(Ids[j]) == 1)
                            Xs.Add((double)com.Output_Extract(Ids[j], 0));
                        else
                            Xs.Add(0);
                    }

                    res = com.Output_Init(2, "footfall.1:summary", ResultCases[i], 12009202, 0);
                    List<double> Ys = new List<double>(Ids.Count);
                    for (int j = 0; j < Ids.Count; j++)
                    {
                        if (com.Output_DataExist(Ids[j]) == 1)
                            Ys.Add((double)com.Output_Extract(Ids[j], 0));
                        else
                            Ys.Add(0);
                    }
                    res = com.Output_Init(2, "footfall.1:summary", ResultCases[i], 12009203, 0);
                    List<double> Zs = new List<double>(Ids.Count);
                    for (int j = 0; j < Ids.Count; j++)
                    {
                        if (com.Output_DataExist(Ids[j]) == 1)
                            Zs.Add((double)com.Output_Extract(Ids[j], 0));
                        else
                            Zs.Add(0);
                    }
                    // Both extremes are seeded from the first id, so with an empty Ids they stay
                    // 0. For example, Xs = {2, 1, 3} and Zs = {0.5, 0.9, 0.2} give startX 1 and
                    // maxZ 0.9.
                    double startX = 0, maxZ = 0;
                    for (int j = 0; j < Ids.Count; j++)
                    {
                        if(j == 0)
                        {
                            maxZ = Zs[j];
                            startX = Math.Min(Xs[j], Xs[j]);
                        }
                        else
                        {
                            // Strict comparisons keep the first value seen on ties. A 0 written
                            // for missing data takes part like any other value and can become
                            // startX or maxZ.
                            if (maxZ < Zs[j])
                                maxZ = Zs[j];
                            if (startX > Math.Min(Xs[j], Xs[j]))
                                startX = Math.Min(Xs[j], Xs[j]);
                        }
                    }
                    // Xs, Ys and Zs are handed over in Ids order together with the two extremes.
                    ZenviNia.Structure.Results.ResultSetFootfallSummary result = new ZenviNia.Structure.Results.ResultSetFootfallSummary(Ids, ResultCases[i], "Footfall Summary", com.Output_UnitString(), Xs, Ys, Zs, maxZ, startX);
                    ret.Add(result);
                }
            }
            return ret;
        }
    }
}
