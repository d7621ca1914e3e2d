/*
 * Stores a story's elevation and a horizontal plane at that height. getPlane returns the plane
 * with its origin scaled to CAD units.
 */
using System.Security.Permissions;

using Rhino;
using Rhino.Geometry;

namespace ZenviNia.Structure
{
	public class BuildingStory : StructObj
	{
		public double mElevation;
		public Plane mPlane;
		public BuildingStory() : base()
		{

		}

		public Plane getPlane()
		{
			return new Plane(mPlane.Origin * SolviFen.SolviFen.mScaleToCAD, mPlane.XAxis, mPlane.YAxis);
		}
		internal BuildingStory(int id, string name, double z) : base(id, name)
		{
			// An elevation of NaN becomes 0.
			mElevation = double.IsNaN(z) ? 0 : z;
			mPlane = new Plane(new Point3d(0, 0, z), new Vector3d(1, 0, 0), new Vector3d(0, 1, 0));
		}
	}
}
