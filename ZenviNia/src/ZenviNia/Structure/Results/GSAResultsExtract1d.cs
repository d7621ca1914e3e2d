using System;
using System.Collections.Generic;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;

namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// Base for beam result extraction; derived classes pick the output operation code and call
    /// getResults once per result case.
    /// </summary>
    public abstract class ResultsExtract1d : ResultsExtract
    {	
		internal Results1DOption Options1d;
        public ResultsExtract1d()
        {	
        }
        /// <summary>
        /// Construct a new ResultsExtract1d object to extract results from a StructureAnalysisModel
        /// </summary>
        /// <param name="elements">Elements to extract results for</param>
        /// <param name="resultcases">Result case names to extract results for</param>
        /// <param name="opt">Specify options for extraction of beam element forces and stress</param>
        /// <param name="mb">StructureAnalysisModel to extract results from</param>
        public ResultsExtract1d(List<int> elements, List<string> resultcases, Results1DOption opt, StructureAnalysisModel mb): base(elements, resultcases, mb)
		{	
			Options1d = opt;
		}
        /// <summary>
        /// Extract results from GSAProxy GSAComAuto
        /// </summary>
        /// <param name="com">GSAProxy object</param>
        /// <param name="opCode">GSAProxy operation code</param>
        /// <param name="Case">results case string</param>
        protected ResultSet1dElements getResults(GSAComAuto com, int opCode, string Case) 
        {
			// Min and max start inverted so the first extracted value sets both; with no valid
			// elements the set carries MinValue as max and MaxValue as min.
			double maximumValue = Double.MinValue;
			double minimumValue = Double.MaxValue;
			double v;
			// A nonzero return means the output could not be set up, and the method returns null
			// instead of a result set.
			int result = com.Output_Init(this.Options1d.mInteresting ? Results1DOption.DefaultCount : 0, EncodedStringTable.GetString(1964), Case, opCode, this.Options1d.IntermediateCount);
			if (result == 0)
			{
				com.Output_SetStage(0);

				// Only elements found in the model are added, so pos and results can be shorter
				// than Ids, and the result set is built with the matching filtered ids.
				List<int> ids = new List<int>(Ids.Count);
				List<List<double>> pos = new List<List<double>>(Ids.Count);
				List<List<double>> results = new List<List<double>>(Ids.Count);
				for (int i = 0; i < Ids.Count; i++)
				{
					int id = Ids[i];
					StructElem e = Model.Analysis.Elements[id];
					if (e != null)
					{
						ids.Add(id);
						// Output_NumElemPos is reduced by one so num is the index of the last
						// position. For example, 5 positions give num 4: index 0, inner indices 1
						// to 3, and end index 4.
						int num = com.Output_NumElemPos(id) -1;
						List<double> posLocal = new List<double>(num);
						List<double> resultsLocal = new List<double>(num);
						// With more than one position the element ends take their positions from
						// NodeIndices[0] and NodeIndices[1], and inner points take theirs from Output_1DElemPos.
						if (num > 0)
						{
							if (this.Options1d.AbsoluteValues)
							{
								posLocal.Add(e.NodeIndices[0]);
								v = System.Math.Abs((double)com.Output_Extract(id, 0));
								if (v > maximumValue)
									maximumValue = v;
								if (v < minimumValue)
									minimumValue = v;
								resultsLocal.Add(v);
								// Each inner value is added before its position, so both lists
								// stay the same length only if every position call succeeds.
								for(int k = 1; k < num; k++)
								{
									v = System.Math.Abs((double)com.Output_Extract(id, k));
									if (v > maximumValue)
										maximumValue = v;
									if (v < minimumValue)
										minimumValue = v;
									resultsLocal.Add(v);
									posLocal.Add(com.Output_1DElemPos(k));
								}
								v = System.Math.Abs((double)com.Output_Extract(id, num));
								if (v > maximumValue)
									maximumValue = v;
								if (v < minimumValue)
									minimumValue = v;
								resultsLocal.Add(v);
								posLocal.Add(e.NodeIndices[1]);
							}
							else
							{
								posLocal.Add(e.NodeIndices[0]);
								v = (double)com.Output_Extract(id, 0);
								if (v > maximumValue)
									maximumValue = v;
								if (v < minimumValue)
									minimumValue = v;
								resultsLocal.Add(v);
								for(int k = 1; k < num; k++)
								{
									v = (double)com.Output_Extract(id, k);
									if (v > maximumValue)
										maximumValue = v;
									if (v < minimumValue)
										minimumValue = v;
									resultsLocal.Add(v);
									// In this branch a failing position call is ignored and the
									// value is still kept, so posLocal can end up shorter than
									// resultsLocal.
									try
									{
										double p = com.Output_1DElemPos(k);
										posLocal.Add(p);
									}
									catch (Exception)
									{
									}
								}
								v = (double)com.Output_Extract(id, num);
								if (v > maximumValue)
									maximumValue = v;
								if (v < minimumValue)
									minimumValue = v;
								resultsLocal.Add(v);
								posLocal.Add(e.NodeIndices[1]);
							}
						}
						else
						{
							// With a single position only one value is stored and no position is
							// added, so posLocal stays empty for that element.
							v = this.Options1d.AbsoluteValues ? System.Math.Abs((double)com.Output_Extract(id, 0)) : (double)com.Output_Extract(id, 0);
							if (v > maximumValue)
								maximumValue = v;
							if (v < minimumValue)
								minimumValue = v;
							resultsLocal.Add(v);
						}
						pos.Add(posLocal);
						results.Add(resultsLocal);
					}
				}
				// The filtered ids list is passed, so entries match pos and results.
				return new ResultSet1dElements(ids, Case, com.Output_DataTitle(1), com.Output_UnitString(), pos, results, maximumValue, minimumValue);
			}
            return null;
		}
	}
    public class ResultsExtract1dForces : ResultsExtract1d
    {
        public ResultsExtract1dForces()
        {
        }
        public ResultsExtract1dForces(List<int> elements, List<string> resultcases, Results1DOption opt, StructureAnalysisModel mb) : base(elements, resultcases, opt, mb)
        {
        }
        /// <summary>
        /// Returns the values for one element and replaces pos with the matching positions. It
        /// returns null, leaving pos unchanged, when output setup fails.
        /// </summary>
        protected List<double> getResults(GSAComAuto com, StructElem elem, int opCode, string Case, ref List<double> pos)
        {
			int result = com.Output_Init(this.Options1d.mInteresting ? Results1DOption.DefaultCount : 0, EncodedStringTable.GetString(2000), Case, opCode, this.Options1d.IntermediateCount);
			if (result == 0)
			{
				com.Output_SetStage(0);
				int id = elem.ID;
				int num = com.Output_NumElemPos(id) - 1;
				List<double> results = new List<double>();
				List<double> localPos = new List<double>();
				// Positions follow the same layout as the base extraction: NodeIndices[0], then the inner
				// positions, then NodeIndices[1].
				if (num > 0)
				{
					localPos.Add(elem.NodeIndices[0]);
					double v = (double)com.Output_Extract(id, 0);
					results.Add(this.Options1d.AbsoluteValues ? System.Math.Abs(v) : v);
					for (int k = 1; k < num; k++)
					{
						v = (double)com.Output_Extract(id, k);
						results.Add(this.Options1d.AbsoluteValues ? System.Math.Abs(v) : v);
						localPos.Add(com.Output_1DElemPos(k));
					}
					v = (double)com.Output_Extract(id, num);
					results.Add(this.Options1d.AbsoluteValues ? System.Math.Abs(v) : v);
					localPos.Add(elem.NodeIndices[1]);
				}
				else
				{
					double v = this.Options1d.AbsoluteValues ? System.Math.Abs((double)com.Output_Extract(id, 0)) : (double)com.Output_Extract(id, 0);
					results.Add(v);
				}
				pos = localPos;
				return results;
			}
			return null;
		}
	}
}
