/*
 * Holds result sets for storeys and diaphragms. Each constructor forwards ids, case, result name
 * and unit to ResultSet, then keeps the step labels, nested result vectors, locations and the
 * extremes passed in. The lists are stored by reference, so the caller's later changes show
 * through. ToString builds a one-line label from the result name, case, step type, step id and
 * unit.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ServiceModel;
using Rhino.Geometry;
using Rhino.DocObjects;
using Rhino.UI;
using ZenviNia.Structure.GSA.Results;
namespace ZenviNia.Structure.Results
{
	public class ResultSetStorey : ResultSet
	{
		public List<List<Vector3d>> mResults;
		public Vector3d mMax;
		public Vector3d mMin;
		public List<List<string>> mLocations;
		public string mStepID;
		public string mStepType;
		/// <summary>
		/// The parameterless form leaves every list null and both extremes as zero vectors.
		/// </summary>
		public ResultSetStorey()
			: base()
		{ }
		public ResultSetStorey(List<int> ids, string caseID, string result, string unit, string stepid, string steptype, List<List<string>> locations, List<List<Vector3d>> ForcesR, Vector3d max, Vector3d min)
			: base(ids, caseID, result, unit)
		{
			mStepID = stepid;
			mStepType = steptype;
			mResults = ForcesR;
			mLocations = locations;
			// mMax and mMin are taken as given and are never computed from mResults.
			mMax = max;
			mMin = min;
		}
		public override string ToString()
		{
			return mResult + EncodedStringTable.GetString(2066) + mCase + EncodedStringTable.GetString(2066) + mStepType + EncodedStringTable.GetString(2066) + mStepID + EncodedStringTable.GetString(2066) + mUnit;
		}
	}
	public class ResultSetDiaphragm : ResultSet
	{
		/// <summary>
		/// Storey labels are kept apart from mLocations, which holds points here rather than the
		/// strings used by ResultSetStorey.
		/// </summary>
		public List<List <string>> mStories;
		public List<List<Vector3d>> mResults;
		public List<List<Point3d>> mLocations;
		public string mStepID;
		public string mStepType;
		public Vector3d mMax;
		public Vector3d mMin;
		public ResultSetDiaphragm()
			: base()
		{ }
		public ResultSetDiaphragm(List<int> ids, string caseID, string result, string unit, List<List<string>> stories, string stepid, string steptype, List<List<Point3d>> locations, List<List<Vector3d>> ForcesR, Vector3d max, Vector3d min)
			: base(ids, caseID, result, unit)
		{
			mStories = stories;
			mStepID = stepid;
			mStepType = steptype;
			mResults = ForcesR;
			mLocations = locations;
			mMax = max;
			mMin = min;
		}
		public override string ToString()
		{
			return mResult + EncodedStringTable.GetString(2745) + mCase + EncodedStringTable.GetString(2745) + mStepType + EncodedStringTable.GetString(2745) + mStepID + EncodedStringTable.GetString(2745) + mUnit;
		}
	}
}
