/*
 * Defines two small value holders for structural loading: VehicleAxle, one axle's position plus
 * left and right force and moment vectors, and StructAction, six numeric components.
 */
using Rhino.Geometry;
using ZenviNia.Structure.GSA;
using Rhino.DocObjects;
namespace ZenviNia.Structure
{
    public class VehicleAxle
    {
        public VehicleAxle() { }
        public VehicleAxle(double location, double offset, Rhino.Geometry.Vector3d leftForce, Rhino.Geometry.Vector3d rightForce, Rhino.Geometry.Vector3d leftMoment, Rhino.Geometry.Vector3d rightMoment)
        {
            Location = location; Offset = offset; LeftForce = leftForce; RightForce = rightForce; LeftMoment = leftMoment; RightMoment = rightMoment;

        }
        /// <summary>
        /// Only the Z components of the forces are set here. Both moments stay Vector3d.Unset.
        /// </summary>
        public VehicleAxle(double location, double offset, double left, double right)
        {
            Location = location; Offset = offset; LeftForce = new Vector3d(0, 0, left); RightForce = new Vector3d(0, 0, right);
        }
        public double Location, Offset;
        public Vector3d LeftForce = Vector3d.Unset, RightForce = Vector3d.Unset;
        public Vector3d LeftMoment = Vector3d.Unset, RightMoment = Vector3d.Unset;
        /// <summary>
        /// Writes Location, Offset and only the Z components of both forces, formatted with
        /// ggBasic.ni, between "A: " and a trailing "e". Moments are not written.
        /// </summary>
        public override string ToString()
        {
            return "A: " + Location.ToString(ggBasic.ni) + "," + Offset.ToString(ggBasic.ni) + "," + LeftForce.Z.ToString(ggBasic.ni) + "," + RightForce.Z.ToString(ggBasic.ni) + "e";
        }
    }
}
namespace ZenviNia.Structure
{
    public struct StructAction
    {
        public double x, y, z, xx, yy, zz;
        public StructAction(double x, double y, double z, double xx, double yy, double zz) { this.x = x; this.y = y; this.z = z; this.xx = xx; this.yy = yy; this.zz = zz; }
        public StructAction Duplicate() { return new StructAction(x, y, z, xx, yy, zz); }
    }
}
