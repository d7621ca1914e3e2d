/*
 * Builds one ResultSetNode of nodal reaction moment vectors per result case from GSAComAuto
 * output. For each case, three consecutive numeric identifiers are initialised one after another,
 * and the reads following each give the X, Y and Z moment components per id. These become Vector3d
 * values, and the longest and shortest vectors are tracked. The set is labelled "Node Reactions
 * Moments" and carries the connection's unit string.
 */
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenviNia.Structure.GSA.Results
{
    public class GSANodeReactionMomentExtract : ZenviNia.Structure.Results.ResultsExtract, GSAResultsExtract
    {
        public GSANodeReactionMomentExtract(List<int> ids, List<string> resultcases, StructureAnalysisModel mb) : base(ids, resultcases, mb) { }

        public List<object> getResults(GSAComAuto com)
        {
            List<object> ret = new List<object>();
            for (int i = 0; i < ResultCases.Count; i++)
            {
                short res = com.Output_Init(2, "node.1:reaction_moment", ResultCases[i], 12004005, 0);
                // Only the first Init return is tested. A case that returns nonzero contributes
                // nothing, so output positions can drift from ResultCases.
                if (res == 0)
                {
                    short stage = com.Output_SetStage(0);
                    List<double> Xs = new List<double>(Ids.Count);
                    for (int j = 0; j < Ids.Count; j++)
                    {
                        // Ids without data get 0 here, which keeps Xs and Ys the same length and
                        // order as Ids.
                        if (com.Output_DataExist(Ids[j]) == 1)
                            Xs.Add((double)com.Output_Extract(Ids[j], 0));
                        else
                            Xs.Add(0);
                    }

                    res = com.Output_Init(2, "node.1:reaction_moment", ResultCases[i], 12004006, 0);
                    List<double> Ys = new List<double>(Ids.Count);
                    for (int j = 0; j < Ids.Count; j++)
                    {
                        if (com.Output_DataExist(Ids[j]) == 1)
                            Ys.Add((double)com.Output_Extract(Ids[j], 0));
                        else
                            Ys.Add(0);
                    }
                    res = com.Output_Init(2, "node.1:reaction_moment", ResultCases[i], 12004007, 0);
                    Vector3d min, max, v;
                    // Ids[0] seeds min and max before the loop, so an empty Ids cannot be handled
                    // here.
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
                        // Ties on Length keep the earlier vector because < and > are strict. For
                        // example, (1,0,0) then (0,1,0) leaves min and max at (1,0,0).
                        if (v.Length < min.Length)
                            min = v;
                        if (v.Length > max.Length)
                            max = v;
                    }
                    // The vectors in r follow Ids order, and the unit string is taken after the
                    // third Init.
                    ZenviNia.Structure.Results.ResultSetNode result = new ZenviNia.Structure.Results.ResultSetNode(Ids, ResultCases[i], "Node Reactions Moments", com.Output_UnitString(), r, max, min);
                    ret.Add(result);
                }
            }
            return ret;
        }
    }
}
