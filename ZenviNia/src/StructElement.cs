/*
 * Turns a structural analysis model into a neighbour graph for contouring. SurfaceBuilder creates
 * a ContourNode for every non-null analysis node, then walks the elements and links the nodes
 * along each element's edges. Each accepted link is recorded as a ScoredEdge weighted by the
 * length that AddNeighborDistance returns, and the edge list can be sorted by weight in either
 * direction. MemberEndState is a separate holder of a member's end releases, direction, end
 * lengths and flags.
 */
using System;
using System.Collections.Generic;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using Rhino.Geometry;

/// <summary>
/// Plain data holder: ScaleFactor starts at 1 and IsActive and dpi at true, and every other field
/// at its type default.
/// </summary>
internal class MemberEndState
{
	internal bool StartReleaseX, StartReleaseY, StartReleaseZ, EndReleaseX, EndReleaseY, EndReleaseZ;
	internal Vector3d Direction;
	internal double StartLength;
	internal double EndLength;
	internal bool IsLocked;
	internal double ScaleFactor = 1;
	internal bool IsActive = true;
	internal bool dpi = true;
	internal MemberEndState() { }
}
internal class SurfaceBuilder
{
	internal StructureAnalysisModel Model;
	internal int FirstNodeIndex;
	internal bool IncludeFlagged;
	internal ContourNode[] NodePoints = new ContourNode[0];
	internal ScoredEdgeList ScoredEdges = new ScoredEdgeList();
	/// <summary>
	/// All graph building happens in the constructor, so NodePoints and ScoredEdges are filled as
	/// soon as the instance exists. IncludeFlagged decides whether dummy elements add edges.
	/// </summary>
	internal SurfaceBuilder(StructureAnalysisModel m, bool flat)
	{
		Model = m;
		IncludeFlagged = flat;
		interrogateModel();
	}
	bool interrogateModel()
	{
		// Sized Last + 1 so node indices can be used directly as array indices; slot 0 and the
		// slots of null nodes stay null.
		NodePoints = new ContourNode[Model.Analysis.Nodes.Last + 1];
		FirstNodeIndex = 1;
		// Finds the lowest non-null node index, counting up from 1; if every node is null,
		// FirstNodeIndex stays 1.
		for (int i = 1; i <= Model.Analysis.Nodes.Last; i++)
		{
			if (Model.Analysis.Nodes[i] != null)
			{
				FirstNodeIndex = i;
				break;
			}
		}
		for (int i = FirstNodeIndex; i <= Model.Analysis.Nodes.Last; i++)
		{
			StructNode n = Model.Analysis.Nodes[i];
			if (n != null)
			{
				Point3d tmp = n.Position;
				NodePoints[i] = new ContourNode(n.objectId, tmp);
			}
		}
		for (int i = 1; i <= Model.Analysis.Elements.Last; i++)
		{
			StructElem sa = Model.Analysis.Elements[i];
			if (sa == null || (sa.isDummy && !IncludeFlagged))
				continue;
			// Element node indices must refer to existing nodes, because NodePoints entries are
			// dereferenced here without a null check.
			ContourNode nA = NodePoints[sa.NodeIndices[0]];
			ContourNode nB = NodePoints[sa.NodeIndices[1]];
			// The link from A to B is added first; the reverse link B to A and one ScoredEdge are
			// recorded only when the returned length is positive.
			double len = nA.AddNeighborDistance(nB, sa.objectId);
			if (len > 0)
			{
				nB.AddNeighborDistance(nA, sa.objectId);
				ScoredEdges.Add(new ScoredEdge(len, nA.objectId, nB.objectId));
			}

			// Two-node elements stop here with one edge. Three-node elements go on to close the
			// triangle A-B-C-A, and elements with four or more nodes form the loop A-B-C-D-A,
			// ignoring any nodes past the fourth.
			int nno = sa.NodeIndices.GetUpperBound(0) + 1;
			if (nno <= 2)
				continue;
			ContourNode nC = NodePoints[sa.NodeIndices[2]];
			len = nB.AddNeighborDistance(nC, sa.objectId);
			if (len > 0)
			{
				nC.AddNeighborDistance(nB, sa.objectId);
				ScoredEdges.Add(new ScoredEdge(len, nB.objectId, nC.objectId));
			}
			if (nno > 3)
			{
				ContourNode nD = NodePoints[sa.NodeIndices[3]];
				len = nC.AddNeighborDistance(nD, sa.objectId);
				if (len > 0)
				{
					nD.AddNeighborDistance(nC, sa.objectId);
					ScoredEdges.Add(new ScoredEdge(len, nC.objectId, nD.objectId));
				}
				len = nA.AddNeighborDistance(nD, sa.objectId);
				if (len > 0)
				{
					nD.AddNeighborDistance(nA, sa.objectId);
					ScoredEdges.Add(new ScoredEdge(len, nA.objectId, nD.objectId));
				}
				continue;
			}
			len = nA.AddNeighborDistance(nC, sa.objectId);
			if (len <= 0)
				continue;
			nC.AddNeighborDistance(nA, sa.objectId);

			ScoredEdges.Add(new ScoredEdge(len, nA.objectId, nC.objectId));
		}
		return true;
	}
	internal class ScoredEdge
	{
		internal double Weight;
		internal int StartIndex, EndIndex;
		internal ScoredEdge(double d, int a, int b)
		{
			Weight = d;
			StartIndex = a;
			EndIndex = b;
		}
	}
	internal class ScoredEdgeList : List<ScoredEdge>
	{
		/// <summary>
		/// Puts the heaviest edge first, so weights 2, 5, 3 become 5, 3, 2; List.Sort is not
		/// stable, so edges of equal weight may swap places.
		/// </summary>
		internal void SortDescending()
		{
			this.Sort(compareByDistReverse);
		}
		static int compareByDistReverse(ScoredEdge a, ScoredEdge b)
		{
			if (a.Weight > b.Weight)
				return -1;
			if (a.Weight < b.Weight)
				return 1;
			return 0;
		}
		/// <summary>
		/// Puts the shortest edge first, so weights 2, 5, 3 become 2, 3, 5.
		/// </summary>
		internal void SortAscending()
		{
			this.Sort(compareByDist);
		}
		static int compareByDist(ScoredEdge a, ScoredEdge b)
		{
			if (a.Weight < b.Weight)
				return -1;
			if (a.Weight > b.Weight)
				return 1;
			return 0;
		}
	}
}
