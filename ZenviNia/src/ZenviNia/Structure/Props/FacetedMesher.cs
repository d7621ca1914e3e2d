using System;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Meshing of faceted (planar-faced) breps into finite-element meshes, and joining of the
    /// meshes that brep meshing gives.
    /// </summary>
    public static class FacetedMesher
    {
        /// <summary>
        /// Options of meshBrep: tolerance of coincident points, edge length below which faces are
        /// refined, angle tolerance, whether vertices may be added and whether a faulty mesh is
        /// still returned.
        /// </summary>
        public class MeshOptions
        {
            public double tolerance;
            public double setToForceRefine = 0;
            public double angleTolerance = Math.PI / 180;
            public bool allowVertexInsertion = true;
            public bool erroneousMesh = false;

            public MeshOptions(double tol)
            {
                tolerance = tol;
            }
        }

        /// <summary>
        /// One mesh of all the meshes given, its coincident vertices welded; null when there are
        /// none.
        /// </summary>
        public static Mesh joinMeshes(Mesh[] meshes)
        {
            if (meshes == null || meshes.Length == 0)
                return null;
            Mesh m = new Mesh();
            foreach (Mesh part in meshes)
                if (part != null)
                    m.Append(part);
            m.Vertices.CombineIdentical(true, true);
            m.Compact();
            return m;
        }

        /// <summary>
        /// Mesh of a faceted brep with edges no longer than edgeLength, the given points kept as
        /// vertices when insertion is allowed. Null with msg set when meshing fails, or when the
        /// mesh is faulty and no faulty mesh is wanted.
        /// </summary>
        public static Mesh meshBrep(Brep brep, List<Point3d> points, double edgeLength, MeshOptions options, ref string msg)
        {
            if (brep == null)
            {
                msg = "no brep to mesh";
                return null;
            }
            MeshingParameters mp = new MeshingParameters();
            mp.MaximumEdgeLength = edgeLength;
            mp.MinimumEdgeLength = options.setToForceRefine;
            mp.RefineAngle = options.angleTolerance;
            mp.JaggedSeams = false;
            mp.SimplePlanes = false;
            Mesh mesh = joinMeshes(Mesh.CreateFromBrep(brep, mp));
            if (mesh == null || mesh.Faces.Count == 0)
            {
                msg = "the brep could not be meshed";
                return null;
            }
            if (options.allowVertexInsertion && points != null)
            {
                mesh.Faces.ConvertQuadsToTriangles();
                foreach (Point3d p in points)
                    insertVertex(mesh, p, options.tolerance);
            }
            mesh.Normals.ComputeNormals();
            mesh.Compact();
            if (!mesh.IsValid && !options.erroneousMesh)
            {
                msg = "the mesh of the brep is not valid";
                return null;
            }
            return mesh;
        }

        /// <summary>
        /// Makes p a vertex of a triangle mesh: nothing when a vertex lies within tol, otherwise
        /// the triangle that holds it is split in three.
        /// </summary>
        private static void insertVertex(Mesh mesh, Point3d p, double tol)
        {
            for (int i = 0; i < mesh.Vertices.Count; i++)
            {
                if (((Point3d)mesh.Vertices[i]).DistanceTo(p) <= tol)
                    return;
            }
            for (int f = 0; f < mesh.Faces.Count; f++)
            {
                MeshFace face = mesh.Faces[f];
                Point3d a = mesh.Vertices[face.A], b = mesh.Vertices[face.B], c = mesh.Vertices[face.C];
                Vector3d n = Vector3d.CrossProduct(b - a, c - a);
                double area2 = n.Length;
                if (area2 <= 0)
                    continue;
                n /= area2;
                if (Math.Abs((p - a) * n) > tol)
                    continue;
                double u = Vector3d.CrossProduct(c - b, p - b) * n / area2, v = Vector3d.CrossProduct(a - c, p - c) * n / area2, w = 1 - u - v;
                if (u < -1e-9 || v < -1e-9 || w < -1e-9)
                    continue;
                int iv = mesh.Vertices.Add(p);
                mesh.Faces.SetFace(f, face.A, face.B, iv);
                mesh.Faces.AddFace(face.B, face.C, iv);
                mesh.Faces.AddFace(face.C, face.A, iv);
                return;
            }
        }
    }
}
