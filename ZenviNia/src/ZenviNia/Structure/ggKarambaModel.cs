/*
 * Holds seven untyped lists, for points, elements, supports, loads, sections, materials and
 * joints, each starting empty.
 */
using System.Collections.Generic;

namespace ZenviNia.Structure
{
	public class ggKarambaModel
	{
		public List<object> mPoints = new List<object>(), mElements = new List<object>(), mSupports = new List<object>(), mLoads = new List<object>();
        public List<object> mSections = new List<object>(), mMaterials = new List<object>(), mJoints = new List<object>();
	}
}
