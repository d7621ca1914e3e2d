using Rhino.Geometry;

namespace ZenviNia.Structure
{
    /// <summary>
    /// A load intensity map: a brep whose height above the basis plane gives the intensity at
    /// each point of the structure. It keeps a mesh of the brep for display.
    /// </summary>
    public class BrepLoadIntensity : StructObj
    {
        internal Brep mBrep;
        /// <summary>Basis plane; the intensity is the brep's z coordinate in this plane.</summary>
        internal Plane mPlane;
        /// <summary>Mesh of the brep (all faces joined), for display.</summary>
        internal Mesh mMesh;

        public BrepLoadIntensity(Brep brep, Plane plane) : base()
        {
            mBrep = brep;
            mPlane = plane;
            mMesh = new Mesh();
            if (brep != null)
            {
                Mesh[] parts = Mesh.CreateFromBrep(brep, MeshingParameters.Default);
                if (parts != null)
                    mMesh.Append(parts);
            }
        }
    }
}
