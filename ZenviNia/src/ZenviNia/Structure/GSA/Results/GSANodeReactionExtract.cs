/*
 * Builds one ResultSetNode of nodal reaction vectors per result case from GSAComAuto output. Three
 * consecutive numeric identifiers are initialised in turn, and the reads after each one supply the
 * X, Y and Z components for every id in Ids. The components are combined into Vector3d values, and
 * the longest and shortest vectors by length are tracked. The result set is labelled "Node
 * Reactions" and carries the connection's unit string.
 */
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenviNia.Structure.GSA.Results
{
    public class GSANodeReactionExtract : ZenviNia.Structure.Results.ResultsExtract, GSAResultsExtract
    {
        public GSANodeReactionExtract(List<int> ids, List<string> resultcases, StructureAnalysisModel mb) : base(ids, resultcases, mb) { }

        public List<object> getResults(GSAComAuto com)
        {
            List<object> ret = new List<object>();
            for (int i = 0; i < ResultCases.Count; i++)
            {
                short res = com.Output_Init(2, "node.1:reaction", ResultCases[i], 12004001, 0);
                // Only this first Init is checked. A nonzero return skips the case, so the output
                // can hold fewer sets than ResultCases has entries.
                if (res == 0)
                {
                    short stage = com.Output_SetStage(0);
                    List<double> Xs = new List<double>(Ids.Count);
                    for (int j = 0; j < Ids.Count; j++)
                    {
                        // Missing data becomes 0 instead of being dropped, so index j in Xs and Ys
                        // still refers to Ids[j].
                        if (com.Output_DataExist(Ids[j]) == 1)
                            Xs.Add((double)com.Output_Extract(Ids[j], 0));
                        else
                            Xs.Add(0);
                    }

                    res = com.Output_Init(2, "node.1:reaction", ResultCases[i], 12004002, 0);
                    List<double> Ys = new List<double>(Ids.Count);
                    for (int j = 0; j < Ids.Count; j++)
                    {
                        if (com.Output_DataExist(Ids[j]) == 1)
                            Ys.Add((double)com.Output_Extract(Ids[j], 0));
                        else
                            Ys.Add(0);
                    }
                    res = com.Output_Init(2, "node.1:reaction", ResultCases[i], 12004003, 0);
                    Vector3d min, max, v;
                    // The first vector seeds min and max before the loop, so Ids must contain at
                    // least one id.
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
                        // Because the comparisons are strict, equal lengths keep the vector found
                        // first. For example, (0,6,8) and (10,0,0), both of length 10, keep
                        // (0,6,8).
                        if (v.Length < min.Length)
                            min = v;
                        if (v.Length > max.Length)
                            max = v;
                    }
                    // r holds one vector per id in Ids order. Nodes without data contribute zero
                    // components and can become min.
                    ZenviNia.Structure.Results.ResultSetNode result = new ZenviNia.Structure.Results.ResultSetNode(Ids, ResultCases[i], "Node Reactions", com.Output_UnitString(), r, max, min);
                    ret.Add(result);
                }
            }
            return ret;
        }
    }
}
