/*
 * Abstract base for structural objects that carry an isMergeable flag, true by default. Only the
 * constructor taking another StructMergeableGeometry copies the flag.
 */
using System.Media;

using Rhino;
using Rhino.Geometry;
using Rhino.DocObjects;
using Rhino.Display;

namespace ZenviNia.Structure
{
	public abstract class StructMergeableGeometry : StructObj
	{
		internal bool isMergeable = true;
		protected StructMergeableGeometry() : base()
		{

		}
		protected StructMergeableGeometry(IStructObj structObj) : base(structObj)
		{

		}
		protected StructMergeableGeometry(StructMergeableGeometry structObj) : base(structObj)
		{
			isMergeable = structObj.isMergeable;
		}
		protected StructMergeableGeometry(int id) : base(id)
		{

		}
	}
}
