/*
 * Reads nodal mass and inertia terms from a GSAComAuto connection and returns one ResultNodeMass
 * per id and result case. For each case it calls Output_Init seven times with consecutive numeric
 * identifiers. Each call is followed by a pass over Ids that writes one field: mMass, then mIXX,
 * mIYY, mIZZ, mIXY, mIYZ and mIZX. The seven passes share the same per-id objects, so all fields
 * of an id end up on one object.
 */
using System.Collections.Generic;

namespace ZenviNia.Structure.GSA.Results
{
    public class GSANodeMassExtract : ZenviNia.Structure.Results.ResultsExtract, GSAResultsExtract
    {
        public GSANodeMassExtract(List<int> ids, List<string> resultcases, StructureAnalysisModel mb) : base(ids, resultcases, mb) { }

        public List<object> getResults(GSAComAuto com)
        {
            List<object> ret = new List<object>();
            for (int i = 0; i < ResultCases.Count; i++)
            {
                // Only the first Init's return code is tested. A nonzero return skips the whole
                // case, so that case adds no objects.
                if (com.Output_Init(2, "node.1:mass", ResultCases[i], 12007001, 0) == 0)
                {
                    // An object is created for every id before any read. An id without data
                    // therefore still appears, with that field left as the ResultNodeMass
                    // constructor set it.
                    List<ZenviNia.Structure.Results.ResultNodeMass> newret = new List<ZenviNia.Structure.Results.ResultNodeMass>();
                    for (int j = 0; j < Ids.Count; j++)
                        newret.Add(new ZenviNia.Structure.Results.ResultNodeMass(Ids[j], ResultCases[i]));

                    short stage = com.Output_SetStage(0);
                    for (int j = 0; j < Ids.Count; j++)
                    {
                        // newret[j] corresponds to Ids[j], so each later pass fills the same
                        // object at the same index.
                        if (com.Output_DataExist(Ids[j]) == 1)
                            newret[j].mMass = (double)com.Output_Extract(Ids[j], 0);
                    }

                    // The six remaining passes repeat this pattern. Each Init must come before its
                    // pass so that the extracted values land in the matching field.
                    com.Output_Init(2, "node.1:mass", ResultCases[i], 12007002, 0);
                    for (int j = 0; j < Ids.Count; j++)
                    {
                        if (com.Output_DataExist(Ids[j]) == 1)
                            newret[j].mIXX = (double)com.Output_Extract(Ids[j], 0);
                    }
                    com.Output_Init(2, "node.1:mass", ResultCases[i], 12007003, 0);
                    for (int j = 0; j < Ids.Count; j++)
                    {
                        if (com.Output_DataExist(Ids[j]) == 1)
                            newret[j].mIYY = (double)com.Output_Extract(Ids[j], 0);
                    }
                    com.Output_Init(2, "node.1:mass", ResultCases[i], 12007004, 0);
                    for (int j = 0; j < Ids.Count; j++)
                    {
                        if (com.Output_DataExist(Ids[j]) == 1)
                            newret[j].mIZZ = (double)com.Output_Extract(Ids[j], 0);
                    }
                    com.Output_Init(2, "node.1:mass", ResultCases[i], 12007005, 0);
                    for (int j = 0; j < Ids.Count; j++)
                    {
                        if (com.Output_DataExist(Ids[j]) == 1)
                            newret[j].mIXY = (double)com.Output_Extract(Ids[j], 0);
                    }
                    com.Output_Init(2, "node.1:mass", ResultCases[i], 12007006, 0);
                    for (int j = 0; j < Ids.Count; j++)
                    {
                        if (com.Output_DataExist(Ids[j]) == 1)
                            newret[j].mIYZ = (double)com.Output_Extract(Ids[j], 0);
                    }
                    com.Output_Init(2, "node.1:mass", ResultCases[i], 12007007, 0);
                    for (int j = 0; j < Ids.Count; j++)
                    {
                        if (com.Output_DataExist(Ids[j]) == 1)
                            newret[j].mIZX = (double)com.Output_Extract(Ids[j], 0);
                    }
                    // The results are flattened case-major. For example, 2 cases and 3 ids give 6
                    // objects, and the first three belong to the first case in Ids order.
                    ret.AddRange(newret);
                }
            }
            return ret;
        }
    }
}
