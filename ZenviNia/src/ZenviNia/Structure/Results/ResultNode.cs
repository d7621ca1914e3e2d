/*
 * Holds single analysis results keyed by an entity id and a load case, with one small class per
 * quantity, all deriving from Result, which stores the two keys. Each subclass packs its numbers
 * into Rhino vector structs at construction. Its ToString rebuilds a text line by interleaving the
 * keys and components with pieces fetched from EncodedStringTable by index, formatting every
 * double through ggBasic.ni. Nothing is validated or shared between instances, and the fields are
 * plain data set once by the constructors.
 */
using System.Xml.Serialization;
using System.ServiceModel;
using Rhino.Geometry;
using Rhino.DocObjects;
using Rhino.UI;
using ZenviNia.Structure.GSA.Results;

namespace ZenviNia.Structure.Results
{
	/// <summary>
	/// Base for every result record here. Only derived classes can construct it, and the
	/// constructor overwrites both -1 initial values, so each constructed record carries the id and
	/// case it was given.
	/// </summary>
	public abstract class Result
	{
		public int mID = -1;
		public int mCase = -1;
		protected Result(int id, int loadCase)
		{
			mID = id;
			mCase = loadCase;
		}
	}
	public class ResultNodeDisplacement: Result
	{
		/// <summary>
		/// Filled from the constructor's x, y and z arguments, unchanged and in that order.
		/// </summary>
		internal Vector3d Displacement;
		public ResultNodeDisplacement(int node, int loadCase, double x, double y, double z) : base(node, loadCase) { Displacement = new Vector3d(x, y, z); }
		public override string ToString()
		{
			// Writes a leading table piece, then id, case, X, Y and Z, with the same table entry
			// (2046 first, 2076 between every later pair) placed between values.
			return EncodedStringTable.GetString(2046) + mID.ToString() + EncodedStringTable.GetString(2076) + mCase.ToString() + EncodedStringTable.GetString(2076) + Displacement.X.ToString(ggBasic.ni) + EncodedStringTable.GetString(2076) + Displacement.Y.ToString(ggBasic.ni) + EncodedStringTable.GetString(2076) + Displacement.Z.ToString(ggBasic.ni);
		}
	}
	public class ResultNodeMass : Result
	{
		/// <summary>
		/// The mass and the six inertia terms are not constructor arguments, so they stay 0 until
		/// code assigns them after construction.
		/// </summary>
		public double mMass;
		public double mIXX;
		public double mIYY;
		public double mIZZ;
		public double mIXY;
		public double mIYZ;
		public double mIZX;
		public string mCaseStr = "";
		/// <summary>
		/// The integer case passed to the base is fixed at 0, so mCase is always 0 here. The real
		/// case label is kept as text in mCaseStr, which ToString prints in place of mCase.
		/// </summary>
		public ResultNodeMass(int node, string loadCase) : base(node, 0) { mCaseStr = loadCase;}
		public override string ToString()
		{
			return EncodedStringTable.GetString(3054) + mID.ToString() + EncodedStringTable.GetString(3154) + mCaseStr + EncodedStringTable.GetString(3154) + mMass.ToString(ggBasic.ni) + EncodedStringTable.GetString(3154) + mIXX.ToString(ggBasic.ni) + EncodedStringTable.GetString(3154) + mIYY.ToString(ggBasic.ni) + EncodedStringTable.GetString(3154) + mIZZ.ToString(ggBasic.ni) + EncodedStringTable.GetString(3154) + mIXY.ToString(ggBasic.ni) + EncodedStringTable.GetString(3154) + mIYZ.ToString(ggBasic.ni) + EncodedStringTable.GetString(3154) + mIZX.ToString(ggBasic.ni);
		}
	}
	public class ResultNodeRotation : Result
	{
		/// <summary>
		/// Same layout as the displacement record: the constructor's x, y and z become X, Y and Z
		/// with no conversion.
		/// </summary>
		internal Vector3d Rotation;
		public ResultNodeRotation(int node, int loadCase, double x, double y, double z) : base(node, loadCase) { Rotation = new Vector3d(x, y, z); }
		public override string ToString()
		{
			return EncodedStringTable.GetString(3214) + mID.ToString() + EncodedStringTable.GetString(3251) + mCase.ToString() + EncodedStringTable.GetString(3251) + Rotation.X.ToString(ggBasic.ni) + EncodedStringTable.GetString(3251) + Rotation.Y.ToString(ggBasic.ni) + EncodedStringTable.GetString(3251) + Rotation.Z.ToString(ggBasic.ni);
		}
	}
	public class ResultNodeReactionForce: Result
	{
		/// <summary>
		/// Holds the constructor's x, y and z as given, printed in ToString after id and case with
		/// one repeated table entry between values.
		/// </summary>
		internal Vector3d ReactionForce;
		public ResultNodeReactionForce(int node, int loadCase, double x, double y, double z) : base(node, loadCase) { ReactionForce = new Vector3d(x, y, z); }
		public override string ToString()
		{
			return EncodedStringTable.GetString(3338) + mID.ToString() + EncodedStringTable.GetString(3333) + mCase.ToString() + EncodedStringTable.GetString(3333) + ReactionForce.X.ToString(ggBasic.ni) + EncodedStringTable.GetString(3333) + ReactionForce.Y.ToString(ggBasic.ni) + EncodedStringTable.GetString(3333) + ReactionForce.Z.ToString(ggBasic.ni);
		}
	}
	public class ResultNodeReactionMoment: Result
	{
		/// <summary>
		/// Stores the three moment components exactly as passed, in x, y, z order.
		/// </summary>
		internal Vector3d ReactionMoment;
		public ResultNodeReactionMoment(int node, int loadCase, double x, double y, double z) : base(node, loadCase) { ReactionMoment = new Vector3d(x, y, z); }
		public override string ToString()
		{
			return EncodedStringTable.GetString(2151) + mID.ToString() + EncodedStringTable.GetString(2186) + mCase.ToString() + EncodedStringTable.GetString(2186) + ReactionMoment.X.ToString(ggBasic.ni) + EncodedStringTable.GetString(2186) + ReactionMoment.Y.ToString(ggBasic.ni) + EncodedStringTable.GetString(2186) + ReactionMoment.Z.ToString(ggBasic.ni);
		}
	}
	public class ResultElemDisplacement : Result
	{
		internal Vector3d StartDisplacement;
		internal Vector3d EndDisplacement;
		/// <summary>
		/// The first argument, named node, is what becomes mID. The start triple fills
		/// StartDisplacement and the end triple fills EndDisplacement.
		/// </summary>
		public ResultElemDisplacement(int node, int loadCase, double startX, double startY, double startZ, double endX, double endY, double endZ) : base(node, loadCase) { StartDisplacement = new Vector3d(startX, startY, startZ); EndDisplacement = new Vector3d(endX, endY, endZ); }
		public override string ToString()
		{
			// Produces two records in one string. The start values follow id and case, then a
			// different table piece opens a second record that repeats id and case before the end
			// values. For id 7 and case 2, both halves begin with 7 and 2.
			return EncodedStringTable.GetString(2176) + mID.ToString() + EncodedStringTable.GetString(2218) + mCase.ToString() + EncodedStringTable.GetString(2214) + StartDisplacement.X.ToString(ggBasic.ni) + EncodedStringTable.GetString(2218) + StartDisplacement.Y.ToString(ggBasic.ni) + EncodedStringTable.GetString(2218) + StartDisplacement.Z.ToString(ggBasic.ni) + EncodedStringTable.GetString(2232) + mID.ToString() + EncodedStringTable.GetString(2218) + mCase.ToString() + EncodedStringTable.GetString(2251) + EndDisplacement.X.ToString(ggBasic.ni) + EncodedStringTable.GetString(2218) + EndDisplacement.Y.ToString(ggBasic.ni) + EncodedStringTable.GetString(2218) + EndDisplacement.Z.ToString(ggBasic.ni);
		}
	}
	public class ResultElemRotation : Result
	{
		internal Vector3d StartRotation;
		internal Vector3d EndRotation;
		public ResultElemRotation(int node, int loadCase, double startX, double startY, double startZ, double endX, double endY, double endZ) : base(node, loadCase) { StartRotation = new Vector3d(startX, startY, startZ); EndRotation = new Vector3d(endX, endY, endZ); }
		public override string ToString()
		{
			// Same two-part layout as the element displacement, with the start and end rotations
			// in place of displacements.
			return EncodedStringTable.GetString(2205) + mID.ToString() + EncodedStringTable.GetString(2216) + mCase.ToString() + EncodedStringTable.GetString(2283) + StartRotation.X.ToString(ggBasic.ni) + EncodedStringTable.GetString(2216) + StartRotation.Y.ToString(ggBasic.ni) + EncodedStringTable.GetString(2216) + StartRotation.Z.ToString(ggBasic.ni) + EncodedStringTable.GetString(2287) + mID.ToString() + EncodedStringTable.GetString(2216) + mCase.ToString() + EncodedStringTable.GetString(2320) + EndRotation.X.ToString(ggBasic.ni) + EncodedStringTable.GetString(2216) + EndRotation.Y.ToString(ggBasic.ni) + EncodedStringTable.GetString(2216) + EndRotation.Z.ToString(ggBasic.ni);
		}
	}
	public class ResultElem2dForce : Result
	{
		/// <summary>
		/// Not a geometric vector: X holds xx, Y holds yy and Z holds the xy term, and ToString
		/// writes them in that order.
		/// </summary>
		internal Vector3d Force;
		/// <summary>
		/// Stored and printed as given, with no range check against the element.
		/// </summary>
		internal int Position;
		public ResultElem2dForce(int elem, int loadCase, int pos, double xx, double yy, double xy) : base(elem, loadCase) { Position = pos; Force = new Vector3d(xx, yy, xy); }
		public override string ToString()
		{
			return EncodedStringTable.GetString(2372) + mID.ToString() + EncodedStringTable.GetString(2384) + mCase.ToString() + EncodedStringTable.GetString(2384) + Position.ToString() + EncodedStringTable.GetString(2384) + Force.X.ToString(ggBasic.ni) + EncodedStringTable.GetString(2384) + Force.Y.ToString(ggBasic.ni) + EncodedStringTable.GetString(2384) + Force.Z.ToString(ggBasic.ni);
		}
	}
	public class ResultElem2dMoment : Result
	{
		/// <summary>
		/// As with the force record, X, Y and Z carry xx, yy and xy rather than spatial directions.
		/// </summary>
		internal Vector3d Moment;
		internal int Position;
		public ResultElem2dMoment(int elem, int loadCase, int pos, double xx, double yy, double xy) : base(elem, loadCase) { Position = pos; Moment = new Vector3d(xx, yy, xy); }
		public override string ToString()
		{
			return EncodedStringTable.GetString(2390) + mID.ToString() + EncodedStringTable.GetString(2552) + mCase.ToString() + EncodedStringTable.GetString(2552) + Position.ToString() + EncodedStringTable.GetString(2552) + Moment.X.ToString(ggBasic.ni) + EncodedStringTable.GetString(2552) + Moment.Y.ToString(ggBasic.ni) + EncodedStringTable.GetString(2552) + Moment.Z.ToString(ggBasic.ni);
		}
	}
	public class ResultElem2dShear : Result
	{
		/// <summary>
		/// The only record here built on Vector2d, so its line ends after two shear numbers instead
		/// of three.
		/// </summary>
		internal Vector2d Shear;
		internal int Position;
		public ResultElem2dShear(int elem, int loadCase, int pos, double x, double y) : base(elem, loadCase) { Position = pos; Shear = new Vector2d( x, y); }
		public override string ToString()
		{
			return EncodedStringTable.GetString(2551) + mID.ToString() + EncodedStringTable.GetString(3344) + mCase.ToString() + EncodedStringTable.GetString(3344) + Position.ToString() + EncodedStringTable.GetString(3344) + Shear.X.ToString(ggBasic.ni) + EncodedStringTable.GetString(3344) + Shear.Y.ToString(ggBasic.ni);
		}
	}
	public class ResultElem2dStress : Result
	{
		/// <summary>
		/// The direct terms xx, yy and zz go into mMembrane, and xy, yz and zx go into mShear, each
		/// in argument order.
		/// </summary>
		internal Vector3d mMembrane;
		internal Vector3d mShear;
		internal int mPos;
		/// <summary>
		/// MIDDLE is only an initial value, since the constructor always replaces it with the layer
		/// argument.
		/// </summary>
		internal Result2dLayerGWA mLayer = Result2dLayerGWA.MIDDLE;
		public ResultElem2dStress(int elem, int loadCase, int pos, Result2dLayerGWA layer, double xx, double yy, double zz, double xy, double yz, double zx) : base(elem, loadCase) { mPos = pos; mLayer = layer; mMembrane = new Vector3d(xx, yy, zz); mShear = new Vector3d(xy, yz, zx); }
		public override string ToString()
		{
			// Writes id, case, position, the layer's enum name, then the three membrane and three
			// shear terms. That makes ten values, with table entry 2234 placed between each pair.
			return EncodedStringTable.GetString(2222) + mID.ToString() + EncodedStringTable.GetString(2234) + mCase.ToString() + EncodedStringTable.GetString(2234) + mPos.ToString() + EncodedStringTable.GetString(2234) + mLayer.ToString() + EncodedStringTable.GetString(2234) + mMembrane.X.ToString(ggBasic.ni) + EncodedStringTable.GetString(2234) + mMembrane.Y.ToString(ggBasic.ni) + EncodedStringTable.GetString(2234) + mMembrane.Z.ToString(ggBasic.ni) + EncodedStringTable.GetString(2234) + mShear.X.ToString(ggBasic.ni) + EncodedStringTable.GetString(2234) + mShear.Y.ToString(ggBasic.ni) + EncodedStringTable.GetString(2234) + mShear.Z.ToString(ggBasic.ni);
		}
	}
}
