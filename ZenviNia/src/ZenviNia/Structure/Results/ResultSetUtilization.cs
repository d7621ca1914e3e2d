/*
 * Stores the utilization values of a design check for one entity and case. These are an overall
 * value, local and buckling combined values, and component values for axial, shear, torsion,
 * moment and buckling modes. Each property reads and writes its private field directly, so OverAll
 * is never derived from the others, and every value stays 0 until set.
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
	public class ResultSetUtilization : ResultSet
	{
		/// <summary>
		/// There are fourteen backing fields, one per property below, and the class reaches each
		/// one only through that property.
		/// </summary>
		private double mOverAll;
		private double mLocalCombined;
		private double mBucklingCombined;
		private double mLocalAxial;
		private double mLocalShearMajor;
		private double mLocalShearMinor;
		private double mLocalTorsion;
		private double mLocalMomMajor;
		private double mLocalMomMinor;
		private double mBucklingAxialMajor;
		private double mBucklingAxialMinor;
		private double mBucklingLateralTorsion;
		private double mBucklingAxialTorsion;
		private double mBucklingAxialFlexuralTorsion;
		/// <summary>
		/// A plain pass-through with no clamping, so values below zero or above one are kept as
		/// given.
		/// </summary>
		public double OverAll
		{
			get
			{
				return mOverAll;
			}
			set
			{
				mOverAll = value;
			}
		}
		public double LocalCombined
		{
			get
			{
				return mLocalCombined;
			}
			set
			{
				mLocalCombined = value;
			}
		}
		public double BucklingCombined
		{
			get
			{
				return mBucklingCombined;
			}
			set
			{
				mBucklingCombined = value;
			}
		}
		public double LocalAxial
		{
			get
			{
				return mLocalAxial;
			}
			set
			{
				mLocalAxial = value;
			}
		}
		public double LocalShearMajor
		{
			get
			{
				return mLocalShearMajor;
			}
			set
			{
				mLocalShearMajor = value;
			}
		}
		public double LocalShearMinor
		{
			get
			{
				return mLocalShearMinor;
			}
			set
			{
				mLocalShearMinor = value;
			}
		}
		public double LocalTorsion
		{
			get
			{
				return mLocalTorsion;
			}
			set
			{
				mLocalTorsion = value;
			}
		}
		public double LocalMomMajor
		{
			get
			{
				return mLocalMomMajor;
			}
			set
			{
				mLocalMomMajor = value;
			}
		}
		public double LocalMomMinor
		{
			get
			{
				return mLocalMomMinor;
			}
			set
			{
				mLocalMomMinor = value;
			}
		}
		public double BucklingAxialMajor
		{
			get
			{
				return mBucklingAxialMajor;
			}
			set
			{
				mBucklingAxialMajor = value;
			}
		}
		public double BucklingAxialMinor
		{
			get
			{
				return mBucklingAxialMinor;
			}
			set
			{
				mBucklingAxialMinor = value;
			}
		}
		public double BucklingLateralTorsion
		{
			get
			{
				return mBucklingLateralTorsion;
			}
			set
			{
				mBucklingLateralTorsion = value;
			}
		}
		public double BucklingAxialTorsion
		{
			get
			{
				return mBucklingAxialTorsion;
			}
			set
			{
				mBucklingAxialTorsion = value;
			}
		}
		public double BucklingAxialFlexuralTorsion
		{
			get
			{
				return mBucklingAxialFlexuralTorsion;
			}
			set
			{
				mBucklingAxialFlexuralTorsion = value;
			}
		}
		/// <summary>
		/// Leaves the base state to ResultSet's parameterless constructor and all values at 0.
		/// </summary>
		public ResultSetUtilization()
			: base()
		{		}
		/// <summary>
		/// Wraps the single id in a new one-element list for ResultSet, takes the result name from
		/// table entry 2049 and passes an empty unit. For id 12, the base receives the list [12].
		/// </summary>
		public ResultSetUtilization(int id, string caseID)
			: base(new List<int>() { id }, caseID, EncodedStringTable.GetString(2049), "")
		{		}
	}
}
