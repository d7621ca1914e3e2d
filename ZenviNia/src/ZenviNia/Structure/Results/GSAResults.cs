/*
 * Holds the result containers that the extraction code fills: ResultSet carries the result title,
 * case, unit and element ids, and each subclass adds the values for one kind of output, such as
 * nodal vectors, per-element value lists with positions or node lists, reactions, buckling and
 * modal data. Constructors store the lists they are given by reference, so a caller that later
 * changes a list changes the set. Max and min fields take values the extractor has already scanned
 * and are not recomputed here. In this document the 1D and 2D getResults methods build
 * ResultSet1dElements and ResultSet2dElements this way.
 */
using System;
using System.Collections.Generic;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLoads;
using Rhino.Geometry;

namespace ZenviNia.Structure.Results
{
    public class ResultSet
    {
        public string mCase;
        public string mResult;
        public string mUnit;
        /// <summary>
        /// Starts as an empty list, so sets made with the parameterless or two-argument constructor
        /// have no ids rather than null; the id-taking constructors replace it with the caller's
        /// list.
        /// </summary>
        public List<int> mIDs = new List<int>();
        public ResultSet() {}
        public ResultSet(string result, string unit)
        {
            mResult = result;
            mUnit = unit;
        }
        public ResultSet(List<int> ids, string result, string unit)
        {
            mIDs = ids;
            mResult = result;
            mUnit = unit;
        }
        public ResultSet(List<int> ids, string caseID, string result, string unit)
        {
            mIDs = ids;
            mCase = caseID;
            mResult = result;
            mUnit = unit;
        }
        /// <summary>
        /// Joins result, case and unit with commas; a null field adds nothing, so a default
        /// buckling set prints "Buckling,,".
        /// </summary>
        public override string ToString()
        {
            return mResult + "," + mCase + "," + mUnit;
        }
    }
    public class ResultBaseReaction : ResultSet
    {
        public double RX, RY, RZ, MX, MY, MZ;
        public Point3d Centre;
        public ResultBaseReaction() { }
        /// <summary>
        /// Always gets a fresh empty id list; the six components and the point g are stored as
        /// given.
        /// </summary>
        public ResultBaseReaction(string caseID, string result, string unit, double rx, double ry, double rz, double mx, double my, double mz, Point3d g) :
            base(new List<int>(), caseID, result, unit)
		{
            RX = rx;
            RY = ry;
            RZ = rz;
            MX = mx;
            MY = my;
            MZ = mz;
            Centre = g;
		}
	}
	public class ResultSetBucklingFactors : ResultSet
    {
        public List<StructLoadAggregate> mCases = new List<StructLoadAggregate>();
        public List<int> mModes = new List<int>();
        public List<double> mLoadFactor = new List<double>();
        public List<double> mTolerance = new List<double>();
        public List<int> mInterations = new List<int>();
        public List<StructNode> mNodeMaxTrans = new List<StructNode>();
        public List<AXIS> mTransAxis = new List<AXIS>();
        public List<StructNode> mNodeMaxRot = new List<StructNode>();
        public List<AXIS> mRotAxis = new List<AXIS>();
        /// <summary>
        /// The parameterless form only sets the result title to Buckling; every list starts empty.
        /// </summary>
        public ResultSetBucklingFactors()
            : base()
        {
            mResult = "Buckling";
        }
        /// <summary>
        /// Does not chain to an id- or case-taking base constructor, so mIDs stays the empty
        /// initial list and mCase and mUnit stay null; each list argument is stored as passed.
        /// </summary>
        public ResultSetBucklingFactors(string result, List<StructLoadAggregate> loadcases, List<int> modes, List<double> loadfactor,
            List<double> tolerance, List<int> iterations, List<StructNode> maxtrans, List<AXIS> transaxis, List<StructNode> maxrot, List<AXIS> rotaxis)
		{
            mResult = result;
            mCases = loadcases;
            mModes = modes;
            mLoadFactor = loadfactor;
            mTolerance = tolerance;
            mInterations = iterations;
            mNodeMaxTrans = maxtrans;
            mNodeMaxRot = maxrot;
            mRotAxis = rotaxis;
            mTransAxis = transaxis;
		}
	}
	/// <summary>
	/// Only the parameterless constructor exists, so the three lists start empty and must be filled
	/// through the public fields.
	/// </summary>
	public class ResultSetModalFreq : ResultSet
    {
        public List<int> mModes = new List<int>();
        public List<double> mPeriods = new List<double>();
        public List<double> mFreqs = new List<double>();
        public ResultSetModalFreq()
            : base()
        {
        }
    }
    public class ResultSetFootfallSummary : ResultSet
    {
		public double mMax, mMin;
		/// <summary>
		/// The footfall lists have no initialiser, so they are null after the parameterless
		/// constructor.
		/// </summary>
		public List<double> mResultsResonantResponseFactor;
		public List<double> mResultsTransientResponseFactor;
		public List<double> mResultsMaxResponseFactor;
		public ResultSetFootfallSummary(): base()
        {
        }
		public ResultSetFootfallSummary(List<int> ids, string caseID, string result, string unit, 
			List<double> resonantresponsefactors, List<double> transientresponsefactors, List<double> maxresponsefactors, double max, double min) : base(ids, caseID, result, unit)
		{
			mResultsResonantResponseFactor = resonantresponsefactors;
			mResultsTransientResponseFactor = transientresponsefactors;
			mResultsMaxResponseFactor = maxresponsefactors;
			mMax = max;
			mMin = min;
		}
	}
    public class ResultSetNode : ResultSet
    {
        /// <summary>
        /// mMax and mMin are vectors supplied by the caller, not derived from mResults; mResults is
        /// null after the parameterless constructor.
        /// </summary>
        public Vector3d mMax, mMin;
        public List<Vector3d> mResults;

        public ResultSetNode()
            : base()
        {
        }
        public ResultSetNode(List<int> ids, string caseID, string result, string unit, List<Vector3d> disps, Vector3d max, Vector3d min)
            : base(ids, caseID, result, unit)
        {
            mResults = disps;
            mMax = max;
            mMin = min;
        }
    }
    public class ResultSetUtilisationSummary : ResultSet
    {
		public double mMax, mMin;
		/// <summary>
		/// mPos and mResults hold one inner list per element; the three shorter constructors leave
		/// both empty and mMax and mMin at 0.
		/// </summary>
		public List<List<double>> mPos = new List<List<double>>();
		public List<List<double>> mResults = new List<List<double>>();
		public ResultSetUtilisationSummary()
			: base()
		{
		}
		public ResultSetUtilisationSummary(List<int> ids, string result, string unit) : base(ids, result, unit)
		{
		}
		public ResultSetUtilisationSummary(List<int> ids, string caseID, string result, string unit) : base(ids, caseID, result, unit)
		{
		}
		public ResultSetUtilisationSummary(List<int> ids, string caseID, string result, string unit, List<List<double>> pos, List<List<double>> results, double max, double min)
			: base(ids, caseID, result, unit)
		{
			mMax = max;
			mMin = min;
			mPos = pos;
			mResults = results;
		}
	}
	public class ResultSet1dElements : ResultSet
    {
        /// <summary>
        /// In ResultsExtract1d.getResults these are the largest and smallest values scanned across
        /// all kept elements, taken after Abs when absolute values are requested.
        /// </summary>
        public double mMax, mMin;
		/// <summary>
		/// In ResultsExtract1d.getResults each inner list belongs to one kept id: with several
		/// output points, positions run NodeIndices[0], the inner Output_1DElemPos values, then
		/// NodeIndices[1], and results hold one value per point; with a single point the position
		/// list stays empty. Example: three output points give positions [n0, p1, n1] and three
		/// values.
		/// </summary>
		public List<List<double>> mPos = new List<List<double>>();
		public List<List<double>> mResults = new List<List<double>>();
		public ResultSet1dElements()
            : base()
        {
        }
        public ResultSet1dElements(List<int> ids, string caseID, string result, string unit)
            : base(ids, caseID, result, unit)
        {
        }
        public ResultSet1dElements(List<int> ids, string caseID, string result, string unit, List<List<double>> pos, List<List<double>> results, double max, double min)
            : base(ids, caseID, result, unit)
        {
            mMax = max;
            mMin = min;
			mPos = pos;
			mResults = results;
		}
	}
	public class ResultSet1dElementForces : ResultSet
	{
		/// <summary>
		/// Each force and moment component gets its own list of per-element lists kept beside one
		/// mPos; the constructor maps resultMx, resultMy and resultMz to mResultMxx, mResultMyy and
		/// mResultMzz.
		/// </summary>
		public List<List<double>> mPos = new List<List<double>>();
		public List<List<double>> mResultFx = new List<List<double>>();
		public List<List<double>> mResultFy = new List<List<double>>();
		public List<List<double>> mResultFz = new List<List<double>>();
		public List<List<double>> mResultMxx = new List<List<double>>();
		public List<List<double>> mResultMyy = new List<List<double>>();
		public List<List<double>> mResultMzz = new List<List<double>>();
		public ResultSet1dElementForces() : base()
        {
        }
		public ResultSet1dElementForces(List<int> ids, string caseID, string result, string unit) : base(ids, caseID, result, unit)
		{
		}
		public ResultSet1dElementForces(List<int> ids, string caseID, string result, string unit, List<List<double>> pos, List<List<double>> resultFx, List<List<double>> resultFy, List<List<double>> resultFz, List<List<double>> resultMx, List<List<double>> resultMy, List<List<double>> resultMz) : base(ids, caseID, result, unit)
		{
			mPos = pos;
			mResultFx = resultFx;
			mResultFy = resultFy;
			mResultFz = resultFz;
			mResultMxx = resultMx;
			mResultMyy = resultMy;
			mResultMzz = resultMz;
		}
	}
	public class ResultSet2dElementsBase : ResultSet
    {
        /// <summary>
        /// Unless a constructor sets them, mMax starts at Double.MinValue, the most negative finite
        /// double, and mMin at Double.MaxValue, so until set mMax is below mMin.
        /// </summary>
        public double mMax = Double.MinValue, mMin = Double.MaxValue;
        public ResultSet2dElementsBase() : base()
        {
        }
        public ResultSet2dElementsBase(List<int> ids, string caseID, string result, string unit) : base(ids, caseID, result, unit)
        {
        }
        public ResultSet2dElementsBase(List<int> ids, string caseID, string result, string unit, double max, double min) : base(ids, caseID, result, unit)
        {
            mMax = max;
            mMin = min;
        }
    }
    public class ResultSet2dElements : ResultSet2dElementsBase
    {
        /// <summary>
        /// In ResultsExtract2d.getResults each node list is the element's NodeIndices plus a
        /// trailing 0, and each result list has mCornerCount values, with NaN where a value could
        /// not be converted.
        /// </summary>
        public List<List<int>> mNodes = new List<List<int>>();
        public List<List<double>> mResults = new List<List<double>>();
        public ResultSet2dElements()
            : base()
        {
        }
        public ResultSet2dElements(List<int> ids, string caseID, string result, string unit)
            : base(ids, caseID, result, unit)
        {
        }
        public ResultSet2dElements(List<int> ids, string caseID, string result, string unit, List<List<int>> nodes, List<List<double>> results, double max, double min) : base(ids, caseID, result, unit, max, min)
        {
            mNodes = nodes;
            mResults = results;
        }
    }
    public class ResultSet2dElementsPrincipalStress : ResultSet2dElementsBase
    {
        /// <summary>
        /// These lists are null after the parameterless constructor.
        /// </summary>
        public List<Point3d> mLocations;
        public List<Vector3d> mDirMax;
        public List<Vector3d> mDirMin;
        public List<double> mStressMax;
        public List<double> mStressMin;
        public ResultSet2dElementsPrincipalStress() : base()
        {
        }
        /// <summary>
        /// Fixes the title to "Stress Tensor", the unit to an empty string and both max and min to
        /// 0, replacing the base starting values; the five lists are stored as given.
        /// </summary>
        public ResultSet2dElementsPrincipalStress(List<int> ids, string caseID, List<Point3d> locations, List<Vector3d> dirMax, List<Vector3d> dirMin, List<double> maxStresses, List<double> minStresses) : base(ids, caseID, "Stress Tensor", "", 0, 0)
        {
            mLocations = locations;
            mDirMax = dirMax;
            mDirMin = dirMin;
            mStressMax = maxStresses;
            mStressMin = minStresses;
        }
    }
}
