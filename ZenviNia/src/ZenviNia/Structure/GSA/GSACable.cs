/*
 * Defines a two-node cable element that marks itself as CABLE, reports its own objectId whatever
 * document is passed, and supplies no Brep or mesh geometry.
 */
namespace ZenviNia.Structure.GSA
{
    public class GSACable : GSALineElem
    {
        internal GSACable(int id, int prop, int nodeA, int nodeB) : base(id, prop, nodeA, nodeB) { mElemType = ELEMTYPE.CABLE; }

        internal override int GetObjectId(Rhino.RhinoDoc doc)
        {
            return objectId;
        }
        internal override bool HasBrepGeometry()
        {
            return false;
        }
        protected override Rhino.Geometry.Brep getBrepWorker(bool accurate)
        {
            return null;
        }
        internal override Rhino.Geometry.Mesh GetMesh()
        {
            return null;
        }
    }
}
