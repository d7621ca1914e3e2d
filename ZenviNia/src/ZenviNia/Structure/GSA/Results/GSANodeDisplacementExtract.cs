/*
 * Builds one ResultSetNode of nodal displacement vectors per result case from GSAComAuto output.
 * For each case it initialises output three times with consecutive numeric identifiers, and the
 * reads after each Init give X, then Y, then Z for every id in Ids. These are combined into
 * Vector3d values. Each result set also records the longest and shortest vectors by
 * Vector3d.Length and the unit string reported by the connection.
 */
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenviNia.Structure.GSA.Results
{
    public class GSANodeDisplacementExtract : ZenviNia.Structure.Results.ResultsExtract, GSAResultsExtract
    {
        public GSANodeDisplacementExtract(List<int> ids, List<string> resultcases, StructureAnalysisModel mb) : base(ids, resultcases, mb) { }

        public List<object> getResults(GSAComAuto com)
        {
            List<object> ret = new List<object>();
            for (int i = 0; i < ResultCases.Count; i++)
            {
                short res = com.Output_Init(2, "node.1:displacement", ResultCases[i], 12001001, 0);
                // Only the first Init's return code is checked. A case that returns nonzero adds
                // nothing, so the returned list can be shorter than ResultCases and positions need
                // not match it.
                if (res == 0)
                {
                    short stage = com.Output_SetStage(0);
                    List<double> Xs = new List<double>(Ids.Count);
                    for (int j = 0; j < Ids.Count; j++)
                    {
                        // An id without data gets 0 for this component rather than being skipped,
                        // which keeps Xs and Ys aligned index by index with Ids.
                        if (com.Output_DataExist(Ids[j]) == 1)
                            Xs.Add((double)com.Output_Extract(Ids[j], 0));
                        else
                            Xs.Add(0);
                    }

                    res = com.Output_Init(2, "node.1:displacement", ResultCases[i], 12001002, 0);
                    List<double> Ys = new List<double>(Ids.Count);
                    for (int j = 0; j < Ids.Count; j++)
                    {
                        if (com.Output_DataExist(Ids[j]) == 1)
                            Ys.Add((double)com.Output_Extract(Ids[j], 0));
                        else
                            Ys.Add(0);
                    }
                    res = com.Output_Init(2, "node.1:displacement", ResultCases[i], 12001003, 0);
                    Vector3d min, max, v;
                    // Ids[0] is read before the loop to seed min and max, so Ids must hold at
                    // least one id at this point.
                    if (com.Output_DataExist(Ids[0]) == 1)
                        v = new Vector3d(Xs[0], Ys[0], (double)com.Output_Extract(Ids[0], 0));
                    else
                        v = new Vector3d(Xs[0], Ys[0], 0);
                    
                    max = v;
                    min = v;
                    List<Vector3d> r = new List<Vector3d>(Ids.Count);
                    r.Add(v);
                    for (int j = 1; j < Ids.Count; j++)
                    {
                        if (com.Output_DataExist(Ids[j]) == 1)
                            v = new Vector3d(Xs[j], Ys[j], (double)com.Output_Extract(Ids[j], 0));
                        else
                            v = new Vector3d(Xs[j], Ys[j], 0);

                        r.Add(v);
                        // The comparisons are strict, so on equal lengths the earlier vector
                        // stays. For example, (3,4,0) followed by (0,0,5), both of length 5,
                        // leaves min and max at (3,4,0).
                        if (v.Length < min.Length)
                            min = v;
                        if (v.Length > max.Length)
                            max = v;

                    }
                    // r follows the order of Ids with one vector per id. The unit string is read
                    // after the third component's Init.
                    ZenviNia.Structure.Results.ResultSetNode result = new ZenviNia.Structure.Results.ResultSetNode(Ids, ResultCases[i], "Node", com.Output_UnitString(), r, max, min);
                    ret.Add(result);
                }
            }
            return ret;
        }
    }
}
