/*
 * Reads 2D element results from a GSAComAuto session and turns them into either a
 * ResultSet2dElements or a colour-contoured Rhino mesh. Each read calls Output_Init with the layer
 * from Options2d and needs a return of 0 before Output_SetStage(0) and Output_Extract are used.
 * getMesh builds one vertex per node index from 0 to GsaNodes.Last and faces for the 3- and
 * 4-corner elements in Ids. getResultsMesh expects that mesh, because it writes each value at the
 * slot given by a node index and then colours the vertex with the same index.
 */
using System;
using System.Collections.Generic;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.GSA;
using ZenviNia.Structure.Elements;

namespace ZenviNia.Structure.Results
{
	public class ResultsExtract2d: ResultsExtract
	{	
		/// <summary>
		/// Set only by the four-argument constructor; layer, node averaging, absolute values, floor
		/// and ceiling are all read from here.
		/// </summary>
		internal Results2DOption Options2d;
		public ResultsExtract2d()
		{
		}
		/// <summary>
		/// Construct a new ResultsExtract2d object to extract results from a StructureAnalysisModel
		/// </summary>
		/// <param name="elements">Elements to extract results for</param>
		/// <param name="resultcases">Result case names to extract results for</param>
		/// <param name="opt">Specify options for extraction of 2d element results</param>
		/// <param name="mb">StructureAnalysisModel to extract results from</param>
		public ResultsExtract2d(List<int> elements, List<string> resultcases, Results2DOption opt, StructureAnalysisModel mb): base(elements, resultcases, mb)
		{	
			Options2d = opt;
		}
		/// <summary>
		/// Extract results from GSAProxy GSAComAuto
		/// </summary>
		/// <param name="com">GSAProxy object</param>
		/// <param name="opCode">GSAProxy operation code</param>
		/// <param name="Case">results case string</param>
		protected ResultSet2dElements getResults(GSAComAuto com, int opCode, string Case) 
		{
			double maximumValue = Double.MinValue;
			double minimumValue = Double.MaxValue;
			// The first argument is the layer bitwise-ORed with DefaultCount when AverageAtNodes
			// is set; any non-zero return skips straight to returning null.
			if ( com.Output_Init((int)Options2d.Layer | (Options2d.AverageAtNodes ? Results2DOption.DefaultCount : 0), EncodedStringTable.GetString(1977), Case, opCode, 0) == 0)
			{
				com.Output_SetStage(0);
				// Ids without an element are skipped, so ids, nd and results stay aligned with
				// each other but can be shorter than Ids.
				List<int> ids = new List<int>(Ids.Count);
				List<List<int>> nd = new List<List<int>>(Ids.Count);
				List<List<double>> results = new List<List<double>>(Ids.Count);
				for (int i = 0; i < Ids.Count; i++)
				{
					int id = Ids[i];
					StructElem e = Model.Analysis.Elements[id];
					// As in the 1D extraction, an id with no element in the model is skipped.
					if (e == null)
						continue;
					ids.Add(id);
					// Each node list is NodeIndices followed by a trailing 0.
					List<int> nds = new List<int>(5);
					List<double> rs = new List<double>(5);
					nds.AddRange(e.NodeIndices);
					nds.Add(0);
					// mCornerCount sets how many values are read for each element.
					int num = e.mCornerCount;
					if(Options2d.AbsoluteValues)
					{
						for (int j = 0; j < num; j++)
						{
							// This branch casts the extracted object straight to double, while the
							// signed branch goes through Convert.
							double v = System.Math.Abs((double)com.Output_Extract(id, j));
							if (v > maximumValue)
								maximumValue = v;
							if (v < minimumValue)
								minimumValue = v;
							rs.Add(v);
						}
					}
					else
					{					
						for (int j = 0; j < num; j++)
						{
							object obj = com.Output_Extract(id, j);
							double v = Double.NaN;
							try
							{
								v = Convert.ToDouble(obj);
								if(v< minimumValue)
									minimumValue = v;
								if (v > maximumValue)
									maximumValue = v;
							}
							catch (Exception)
							{
							}
							rs.Add(v);
						}
					}
					nd.Add(nds);
					results.Add(rs);
				}
				// Max and min are taken over all kept elements; if nothing was read they remain
				// Double.MinValue and Double.MaxValue.
				return new ResultSet2dElements(ids, Case, com.Output_DataTitle(1), com.Output_UnitString(), nd, results, maximumValue, minimumValue);
			}
			return null;
		}
		protected Mesh getResultsMesh(GSAComAuto com, int opCode, Mesh m, string Case) 
		{
			double maximumValue = Double.MinValue;
			double minimumValue = Double.MaxValue;
			// One slot per vertex plus one; a vertex that no element writes to keeps 0, and that 0
			// still takes part in the colouring.
			double [] results = new double[m.Vertices.Count + 1];
			// Unlike getResults, DefaultCount is always ORed in here; if Init fails no value is
			// read and the range below starts from its initial values.
			if (com.Output_Init((int)Options2d.Layer | Results2DOption.DefaultCount, EncodedStringTable.GetString(2015), Case, opCode, 0) == 0)
			{
				com.Output_SetStage(0);
				for (int i = 0; i < Ids.Count; i++)
				{
					int id = Ids[i];
					StructElem e = Model.Analysis.Elements[id];
					if (e == null)
						continue;
					// Corners 0 to 2 are always read and corner 3 only when the element has more
					// than three node indices; a node shared by several elements keeps the value
					// of the last such element in Ids.
					if (Options2d.AbsoluteValues)
					{
						double v = System.Math.Abs((double)com.Output_Extract(id, 0));
						if (v < minimumValue)
							minimumValue = v;
						if (v > maximumValue)
							maximumValue = v;
						results[e.NodeIndices[0]] = v;

						v = System.Math.Abs((double)com.Output_Extract(id, 1));
						if (v < minimumValue)
							minimumValue = v;
						if (v > maximumValue)
							maximumValue = v;
						results[e.NodeIndices[1]] = v;

						v = System.Math.Abs((double)com.Output_Extract(id, 2));
						if (v < minimumValue)
							minimumValue = v;
						if (v > maximumValue)
							maximumValue = v;
						results[e.NodeIndices[2]] = v;
	
						if (e.NodeIndices.Length > 3)
						{
							v = System.Math.Abs((double)com.Output_Extract(id, 3));
							if (v < minimumValue)
								minimumValue = v;
							if (v > maximumValue)
								maximumValue = v;
							results[e.NodeIndices[3]] = v;
						}
					}
					else
					{
						double v = (double)com.Output_Extract(id, 0);
						if (v < minimumValue)
							minimumValue = v;
						if (v > maximumValue)
							maximumValue = v;
						results[e.NodeIndices[0]] = v;

						v = (double)com.Output_Extract(id, 1);
						if (v < minimumValue)
							minimumValue = v;
						if (v > maximumValue)
							maximumValue = v;
						results[e.NodeIndices[1]] = v;

						v = (double)com.Output_Extract(id, 2);
						if (v < minimumValue)
							minimumValue = v;
						if (v > maximumValue)
							maximumValue = v;
						results[e.NodeIndices[2]] = v;
	
						if (e.NodeIndices.Length > 3)
						{
							v = (double)com.Output_Extract(id, 3);
							if (v < minimumValue)
								minimumValue = v;
							if (v > maximumValue)
								maximumValue = v;
							results[e.NodeIndices[3]] = v;
						}
					}
				}
			}
			// Floor and Ceiling are fractions of the raw range: with min 2, max 12, Floor 0.1 and
			// Ceiling 0.8, delta is 10, min becomes 3, max becomes 11 and the new delta is 8.
			double delta = maximumValue - minimumValue;
			minimumValue += this.Options2d.Floor * delta;
			maximumValue = minimumValue + this.Options2d.Ceiling * delta;
			delta = maximumValue - minimumValue;
			// A zero range adds no colours; otherwise the argument 1-(v-min)/delta is 0 at the new
			// max and 1 at the new min, so in the example v 11 gives 0 and v 3 gives 1, and values
			// outside that band fall beyond 0 to 1.
			if (delta != 0)
				for(int i = 0; i < m.Vertices.Count; i++)
					m.VertexColors.Add(ggBasic.contourColour(1-(results[i] - minimumValue) / delta ));
			return m;
		}
		protected Mesh getMesh() 
		{
			// Last+1 vertices make each vertex index equal its node index; a missing node gets an
			// origin placeholder so later indices keep their place.
			int num = Model.Analysis.GsaNodes.Last + 1;
			Mesh m = new Mesh();
			for (int i = 0; i < num; i++)
			{
				GSANode n = Model.Analysis.GsaNodes[i];
				StructNode sn = n;
				if (sn != null)
					m.Vertices.Add(sn.Position);
				else
					m.Vertices.Add(new Point3d());
			}
			num = Model.Analysis.Elements.Last + 1;
			for (int i = 0; i < Ids.Count; i++)
			{
				StructElem e = Model.Analysis.Elements[Ids[i]];
				if (e != null)
				{
					// Only 3- and 4-corner elements become faces; any other corner count is left
					// out of the mesh.
					if (e.mCornerCount == 3) 
						m.Faces.AddFace(e.NodeIndices[0], e.NodeIndices[1], e.NodeIndices[2]);
					else if (e.mCornerCount == 4) 
						m.Faces.AddFace(e.NodeIndices[0], e.NodeIndices[1], e.NodeIndices[2], e.NodeIndices[3]);
				}
			}
			
			return m;
		}
	}
	public class ResultsExtractNodeDisplacement : ResultsExtract
    {
		public ResultsExtractNodeDisplacement(List<int> ids, List<string> resultcases, StructureAnalysisModel mb) : base(ids,  resultcases, mb)
		{
		}
		/// <summary>
		/// Returns a new empty list on each call.
		/// </summary>
		internal List<object> EmptyResults()
		{
			return new List<object>();
		}
	}
}
