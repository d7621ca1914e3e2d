/*
 * Builds a per-node neighbor graph and orders each node's neighbors by angle around a locally
 * fitted normal. Neighbors are added with one of the AddNeighbor methods, and each add raises
 * ContourLevel. GetSortedNeighborIds then fits a plane through the unit directions to the
 * neighbors and orients its normal to agree with ReferenceNormal. It sorts the neighbors by angle
 * in that plane and returns the IDs of unvisited neighbors. Those neighbors inherit this node's
 * normal as their ReferenceNormal, so orientation carries from node to node. IsVisited makes each
 * node process once until AddNeighbor clears it.
 */
using System.Collections.Generic;

using ZenviNia.Geometry;

using ZenviNia.Structure;

using Rhino;
using Rhino.Geometry;

class ContourNode : StructNode
{
    public ContourNode()
    {
    }

    internal ContourNode(int id, Point3d point) : base(id, point)
    {
        
    }

    /// <summary>
    /// Returns 0 when a neighbor with the same ID is already listed, otherwise the straight-line
    /// distance to the new neighbor; ContourLevel is counted for both outcomes.
    /// </summary>
    internal double AddNeighborDistance(ContourNode node, int sequence)
    {
        ContourLevel++;
        AngularNeighbor neighbor = new AngularNeighbor(node, 0, sequence);
        for (int i = 0, count = Neighbors.Count; i < count; i++)
        {
            if (Neighbors[i].Node.ID == neighbor.Node.ID)
                return 0;
        }
        Neighbors.Add(neighbor);
        return Position.DistanceTo(neighbor.Node.Position);
    }
    /// <summary>
    /// Needs LocalPlane already set, as GetSortedNeighborIds does, and inserts the neighbor so
    /// Neighbors stays in ascending angle order; returns false on a duplicate ID met during the
    /// scan.
    /// </summary>
    internal bool AddNeighborAngle(ContourNode node, int sequence)
    {
        ContourLevel++;
        Point3d point = LocalPlane.ClosestPoint(node.Position);
        Transform transform = Transform.ChangeBasis(Plane.WorldXY, LocalPlane);
        point.Transform(transform);
        Vector3d direction = new Vector3d(point.X, point.Y, point.Z);
        direction.Unitize();
        // Acos gives 0..π, and negative local Y folds the angle into 0..2π; for example a
        // direction of (0,-1) gives π/2 and becomes 3π/2.
        double angle = System.Math.Acos(direction * Vector3d.XAxis);
        if (direction.Y < 0)
            angle = 2 * System.Math.PI - angle;
        AngularNeighbor neighbor = new AngularNeighbor(node, angle, sequence);
        int i = 0, count = Neighbors.Count;
        for (; i < count; i++)
        {
            if (Neighbors[i].Node.ID == neighbor.Node.ID)
                return false;
            // Stops at the first larger angle, so inserting at i keeps the list sorted; a new
            // largest angle ends the loop with i == count and appends.
            if (angle < Neighbors[i].Angle)
                break;
        }
        Neighbors.Insert(i, neighbor);
        return true;
    }
    internal bool AddNeighbor(ContourNode node, int sequence)
    {
        // Clearing IsVisited lets the next GetSortedNeighborIds call sort again with the new
        // neighbor included.
        IsVisited = false;
        for (int i = 0; i < Neighbors.Count; i++)
        {
            if (Neighbors[i].Node.ID == node.ID)
                return false;
        }
        ContourLevel++;
        Neighbors.Add(new AngularNeighbor(node, 0, sequence));
        return true;
    }

    internal List<int> GetSortedNeighborIds()
    {
        // Null here means the node was already processed, which is distinct from an empty list of
        // unvisited neighbors.
        if (IsVisited)
            return null;
        Point3d origin = Position;
        List<Point3d> points = new List<Point3d> ();
        for (int i = 0; i < Neighbors.Count; i++)
        {
            Vector3d direction = Neighbors[i].Node.Position - origin;
            direction.Unitize();
            points.Add(origin + direction);
        }
        // points[j] matches Neighbors[j] for each neighbor, and the origin is appended last so it
        // only takes part in the plane fit.
        points.Add(origin);
        LocalPlane = new Plane();
        Vector3d normal = ReferenceNormal;
        if (!normal.IsValid)
            normal = new Vector3d(0, 0, 1);
        // A plane is fitted only from three points, that is two or more neighbors; with fewer, the
        // reference normal or world Z is used.
        if (points.Count > 2)
        {
            Plane.FitPlaneToPoints(points, out LocalPlane);
            normal = LocalPlane.ZAxis;
            normal.Unitize();
        }
        if (ReferenceNormal.IsValid)
        {
            // The fitted normal has no set sense, so it is flipped when antiparallel or more than
            // 90° from the reference to keep neighboring nodes consistent.
            int parallel = normal.IsParallelTo(ReferenceNormal);
            if (parallel == -1)
                normal.Reverse();
            else if (parallel == 0 && BasicOpenNurbs.calcAngleBetweenVectors(normal, ReferenceNormal) > 0.5 * System.Math.PI)
                normal.Reverse();
        }
        else
            ReferenceNormal = normal;

        Normal = normal;
        LocalPlane = new Plane(origin, normal);
        // ChangeBasis from WorldXY to LocalPlane is relied on to give coordinates whose X and Y
        // lie along the plane's axes, which the angle measure below needs.
        Transform transform = Transform.ChangeBasis(Plane.WorldXY, LocalPlane);
        for (int j = 0; j < Neighbors.Count; j++)
        {
            Point3d projected = LocalPlane.ClosestPoint(points[j]);
            projected.Transform(transform);
            Vector3d direction = new Vector3d(projected.X, projected.Y, projected.Z);
            direction.Unitize();
            double angle = System.Math.Acos(direction * Vector3d.XAxis);
            if (direction.Y < 0)
                angle = 2 * System.Math.PI - angle;
            Neighbors[j].Angle = angle;
        }
        // List.Sort is not stable, so neighbors with equal angles may end up in either order.
        Neighbors.Sort(AngularNeighbor.CompareByAngle);
        IsVisited = true;
        List<int> ids = new List<int>(Neighbors.Count);
        for (int i = 0; i < Neighbors.Count; i++)
        {
            // Only unvisited neighbors are returned and given this normal, so a traversal driven
            // by the returned IDs spreads orientation outward without revisiting nodes.
            if (!Neighbors[i].Node.IsVisited)
            {
                Neighbors[i].Node.ReferenceNormal = normal;
                ids.Add(Neighbors[i].Node.ID);
            }
        }
        // Both arrays are sized to the sorted neighbor count, so their indices line up with
        // Neighbors after the sort.
        NeighborPoints = new Point3d[Neighbors.Count];
        Edges = new ContourEdge[Neighbors.Count];
        return ids;
    }
    readonly internal List<AngularNeighbor> Neighbors = new List<AngularNeighbor>();
    internal bool IsVisited = false, IsLocked = false;
    internal Vector3d Normal = Vector3d.Unset, Tangent = Vector3d.Unset, ReferenceNormal = Vector3d.Unset;
    internal Brep Brep;
    internal ContourEdge[] Edges;
    readonly internal ContourNode[] Links = new ContourNode[2];
    internal Point3d[] NeighborPoints;
    internal int ContourLevel;
    internal Plane LocalPlane = Plane.Unset;
    internal double MinAngle, MaxAngle;
    public override string ToString()
    {
        string text = "EdgeNode " +  ID.ToString() + " Connected to : ";
        for (int i = 0; i < Neighbors.Count; i++)
        {
            text += (Neighbors[i].Node.ID.ToString() + ", ");
        }
        return text;
    }

    /// <summary>
    /// Returns the index before the matching neighbor, wrapping around; with four neighbors, a
    /// match at 2 gives 1 and a match at 0 gives 3.
    /// </summary>
    internal int FindNeighborIndex(int id)
    {
        int count = Neighbors.Count, index = 0;
        for (; index < count; index++)
        {
            if (Neighbors[index].Node.ID == id)
                break;
        }
        if (index == 0)
            index = count;
        return index - 1;
    }
    /// <summary>
    /// Returns the index after the matching neighbor, wrapping from the last entry to 0; with four
    /// neighbors, a match at 1 gives 2 and a match at 3 gives 0.
    /// </summary>
    internal int FindNextNeighborIndex(int id)
    {
        int count = Neighbors.Count, index = 0;
        for (; index < count; index++)
        {
            if (Neighbors[index].Node.ID == id)
                break;
        }
        if (index == count - 1)
            return 0;
        return index + 1;
    }
}

internal class AngularNeighbor
{
    internal ContourNode Node;
    internal double Angle;
    internal int Sequence;

    public override string ToString() 
    {
        return "Node " + Node.ID.ToString() + " at angle : " + Angle.ToString() + " at angle : "+ Sequence.ToString(); 
    }

    internal AngularNeighbor(ContourNode node, double angle, int sequence)
    {
        Node = node;
        Angle = angle;
        Sequence = sequence;
    }

    /// <summary>
    /// Orders neighbors by ascending angle and reports equal angles as 0.
    /// </summary>
    internal static int CompareByAngle(AngularNeighbor first, AngularNeighbor second)
    {
        if (first.Angle < second.Angle)
            return -1;
        if (first.Angle > second.Angle)
            return 1;
        return 0;
    }
}
