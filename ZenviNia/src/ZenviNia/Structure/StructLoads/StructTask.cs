/*
 * Defines the task records of an analysis model, and how each writes itself out as one delimited
 * text row built from string-table pieces. StructTask holds the id, name, task number and result.
 * Its subclasses cover GSS runs (static, modal, P-delta), bridge runs, relaxation and form
 * finding. StructTaskGss sets its solver, solution kind and helper objects through a chain of
 * constructors, where each later link overrides what the earlier one set. Its nested parameter and
 * info classes write separate rows keyed by a task id. Each ToString reads analysisModel and
 * extraText from the base object and may rewrite extraText. StructTaskBridge may first pull its
 * case range from the model's analysis cases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;

namespace ZenviNia.Structure.StructLoads
{
	/// <summary>
	/// Base of every task type below. The third constructor argument, passed as stage by each
	/// subclass, is stored in TaskNumber and written after the object name in each subclass's
	/// record.
	/// </summary>
	public class StructTask : StructObj
	{
		internal int TaskNumber;
		/// <summary>
		/// StructTaskGss and StructTaskBridge write this field. StructTaskGsRelax writes its own
		/// Result field instead, so setting mResult on a relaxation task has no effect on its row.
		/// </summary>
		public Result mResult = new Result();
		internal List<StructAnalysisCase> Cases = new List<StructAnalysisCase>();
		public StructTask()
		{ }

		internal StructTask(int id, string name, int taskNumber) : base(id, name) => TaskNumber = taskNumber;

		/// <summary>
		/// Splits the text with StructObj.getFields and returns whatever FromFields builds from
		/// that list, without further checks.
		/// </summary>
		internal static StructTask Parse(string str)
		{
			List<string> strArray = StructObj.getFields(str);
			return FromFields(strArray);
		}

		internal static StructTask FromFields(List<string> data)
		{
			return null;
		}

		/// <summary>
		/// Returns a fixed prefix followed by a solution-specific string. The four P-delta and Ritz
		/// kinds each get their own string, and any other value falls back to its enum name, so
		/// SOLUTION.MODAL gives the prefix followed by "MODAL".
		/// </summary>
		internal string SolutionLabel(SOLUTION sol)
		{
			string prefix = EncodedStringTable.GetString(29901);
			string label = "";
			switch (sol)
			{
				case SOLUTION.MODAL_PD:
					label = EncodedStringTable.GetString(29959);
					break;
				case SOLUTION.STATIC_NL_PD:
					label = EncodedStringTable.GetString(29928);
					break;
				case SOLUTION.STATIC_PD:
					label = EncodedStringTable.GetString(29950);
					break;
				case SOLUTION.RITZ_PD:
					label = EncodedStringTable.GetString(29888);
					break;
				default:
					label = sol.ToString();
					break;
			}
			return prefix + label;
		}
	}

	/// <summary>
	/// GSS task. The constructors chain so each one overrides part of what the earlier one set,
	/// leaving Solution, Param.Solver and Info fixed by the constructor actually called. ToString
	/// writes only the task's own fields, not Param or Info.
	/// </summary>
	public class StructTaskGss : StructTask
	{
		internal bool ReportStress = false;
		internal bool ReportReactions = false;
		internal bool IncludeShift = false;
		/// <summary>
		/// In ToString, a bound of exactly 0 is written as one fixed token. Any other value is
		/// written as a number followed by a separator.
		/// </summary>
		internal double LowerFreq = 0;
		internal double UpperFreq = 0;
		internal double ShiftValue = 0;
		internal double Scale = 1;
		internal double Tolerance = 0;
		/// <summary>
		/// The literal 0 converts to RESID_NO, the first RESIDUAL member.
		/// </summary>
		internal RESIDUAL Residual = 0;
		internal SOLUTION Solution = SOLUTION.STATIC;
		/// <summary>
		/// Written as the mode count in both record layouts. Only the modal constructors change it
		/// from 1.
		/// </summary>
		public int mNumModes = 1;
		internal int StartMode = 1;
		internal int MaxIterations = 128;
		/// <summary>
		/// The modal constructors replace these table defaults. The static constructors keep them,
		/// except that a non-empty prestress case overrides PrestressCase.
		/// </summary>
		internal string CaseName = EncodedStringTable.GetString(29969);
		internal string MassCaseName = EncodedStringTable.GetString(29996);
		internal string PrestressCase = EncodedStringTable.GetString(29996);
		internal FRONTOP FrontOp = FRONTOP.MIN;
		/// <summary>
		/// The zero vector is treated as no front point. ToString then writes a fixed token instead
		/// of the three coordinates, and only in the older record layout.
		/// </summary>
		internal Vector3d Front = Vector3d.Zero;
		/// <summary>
		/// Both stay null unless a constructor assigns them. Code that reads Param.Solver or Info
		/// afterwards must know which constructor built the task.
		/// </summary>
		internal StructTaskGssParam Param = null;
		internal StructTaskInfo Info = null;
		internal int Limit = 1000000;

		/// <summary>
		/// Static sparse-direct setup. param must be non-null, since its Solver is set at once. The
		/// object is stored by reference, so the caller's own parameter object is changed too. An
		/// empty or null prestressCase keeps the table default.
		/// </summary>
		public StructTaskGss(int id, string name, int stage, string prestressCase, StructTaskGssParam param) : base(id, name, stage)
		{
			Solution = SOLUTION.STATIC;
			if (!string.IsNullOrEmpty(prestressCase))
				PrestressCase = prestressCase;
			Param = param;
			Param.Solver = StructTaskGssParam.SOLVER.SOLVER_SPARSE_DIRECT;
		}
		/// <summary>
		/// Chains to the sparse-direct constructor, then switches the same Param to the skyline
		/// solver and records the front option and point.
		/// </summary>
		public StructTaskGss(int id, string name, int stage, FRONTOP op, Vector3d front, string prestressCase, StructTaskGssParam param) : this(id, name, stage, prestressCase, param)
		{
			FrontOp = op;
			Front = front;
			Param.Solver = StructTaskGssParam.SOLVER.SOLVER_SKYLINE;
		}
		/// <summary>
		/// Chains through the skyline constructor, so FrontOp and Front are set, then switches to
		/// the conjugate-gradient solver. maxIter and the preconditioner go into Param, not into
		/// MaxIterations.
		/// </summary>
		public StructTaskGss(int id, string name, int stage, StructTaskGssParam.PRECONDITIONER prec, int maxIter, FRONTOP op, Vector3d front, 
			string prestressCase, StructTaskGssParam param) : this(id, name, stage, op, front, prestressCase, param)
		{
			Param.Solver = StructTaskGssParam.SOLVER.SOLVER_CONJGRADIENT;
			Param.MaxIter = maxIter;
			Param.Preconditioner = prec;
		}
		/// <summary>
		/// Modal run with a fresh Param that carries only convergeTol. The empty prestress string
		/// keeps the default PrestressCase, and the chain leaves the sparse-direct solver in place.
		/// pDeltaCase replaces CaseName, maxIter goes into MaxIterations, and Info is a beam
		/// buckling record.
		/// </summary>
		public StructTaskGss(int id, string name, int stage, int numModes, double shift, double lower, double upper, string pDeltaCase, int maxIter, double convergeTol) : this(id, name, stage, "", new StructTaskGssParam(convergeTol))
		{
			Solution = SOLUTION.MODAL;
			mNumModes = numModes;
			CaseName = pDeltaCase;
			ShiftValue = shift;
			LowerFreq = lower;
			UpperFreq = upper;
			MaxIterations = maxIter;
			Info = new StructTaskInfoBuckling(StructTaskInfoBuckling.BUCKLINGOPT.BEAM, EncodedStringTable.GetString(29991));
		}

		/// <summary>
		/// P-delta variant of the sparse-direct constructor. Only Solution and Info differ from it.
		/// The next two constructors do the same on top of the skyline and conjugate-gradient
		/// chains.
		/// </summary>
		public StructTaskGss(int id, string name, int stage, string prestressCase, StructTaskGssParam param, StructTaskInfoBuckling.BUCKLINGOPT bo, string exclude) : this(id, name, stage, prestressCase, param)
		{
			Solution = SOLUTION.STATIC_PD;
			Info = new StructTaskInfoBuckling(bo, exclude);
		}

		public StructTaskGss(int id, string name, int stage, FRONTOP op, Vector3d front, string prestressCase, StructTaskGssParam param, StructTaskInfoBuckling.BUCKLINGOPT bo, string exclude) : this(id, name, stage, op, front, prestressCase, param)
		{
			Solution = SOLUTION.STATIC_PD;
			Info = new StructTaskInfoBuckling(bo, exclude);
		}
		public StructTaskGss(int id, string name, int stage, StructTaskGssParam.PRECONDITIONER prec, int maxIter, FRONTOP op, Vector3d front, string prestressCase, StructTaskGssParam param, StructTaskInfoBuckling.BUCKLINGOPT bo, string exclude) : this(id, name, stage, prec, maxIter, op, front, prestressCase, param)
		{
			Solution = SOLUTION.STATIC_PD;
			Info = new StructTaskInfoBuckling(bo, exclude);
		}

		/// <summary>
		/// Modal run that does not chain to the other StructTaskGss constructors. It resets every
		/// task field itself, builds its own Param with the parallel-direct solver and
		/// subspace-shift eigen method, and stores the mass and damping options in a
		/// StructTaskInfoDamp.
		/// </summary>
		public StructTaskGss(int id, string name, int stage, int numModes, int numIter, int startMode, double freqLower, double freqHigher, StructTaskGssParam.RESTRAINT restraint, StructTaskInfoBuckling.MASSOP mo, double massFac, string massCase, CARTAXIS dir, double caseFac, 
			double stiffProportion, double massProportion, bool sturm, bool ignoreOffset, bool normDisp, double normFactor, int numJacobi) : base(id, name, stage)
		{
			Solution = SOLUTION.STATIC;
			Solution = SOLUTION.MODAL;
			mNumModes = numModes;
			StartMode = startMode;
			MaxIterations = numIter;
			CaseName = EncodedStringTable.GetString(30000);
			MassCaseName = EncodedStringTable.GetString(30027);
			PrestressCase = EncodedStringTable.GetString(30027);
			FrontOp = FRONTOP.MIN;
			Front = Vector3d.Zero;
			LowerFreq = freqLower;
			UpperFreq = freqHigher;
			ShiftValue = 0;
			Scale = 1;
			Tolerance = 0;
			Limit = 1000000;
			Info = new StructTaskInfoDamp(mo, massFac, massCase, dir, caseFac, stiffProportion, massProportion, ignoreOffset);
			Param = new StructTaskGssParam();
			Param.Solver = StructTaskGssParam.SOLVER.SOLVER_PARALLEL_DIRECT;
			Param.Eigen = StructTaskGssParam.EIGEN.EIGEN_SUBSPACE_SHIFT;
			Param.Inplane = StructTaskGssParam.INPLANE.ALLMAN_COOK;
			Param.SturmCheck = sturm;
			Param.NormDisplacement = normDisp;
			Param.NormFactor = normFactor;
			Param.NumJacobi = numJacobi;
		}
		/// <summary>
		/// Same as the constructor above, except that Solution ends as MODAL_PD.
		/// </summary>
		public StructTaskGss(int id, string name, int stage, int numModes, int numIter, int startMode, double freqLower, double freqHigher, StructTaskGssParam.RESTRAINT restraint, StructTaskInfoBuckling.MASSOP mo, double massFac, string massCase, CARTAXIS dir, double caseFac,
			double stiffProportion, double massProportion, bool sturm, bool ignoreOffset, bool normDisp, double normFactor, int numJacobi, string pDelta, string pdeltaCase) : this(id, name, stage, numModes, numIter, startMode, freqLower, freqHigher, restraint, mo, massFac, massCase, dir, caseFac, stiffProportion, massProportion, sturm, ignoreOffset, normDisp, normFactor, numJacobi)
		{
			Solution = SOLUTION.MODAL_PD;
		}

		/// <summary>
		/// Builds the task row. A version below 5 uses one header string and writes the front
		/// option and front point after the result. Later versions use another header and leave
		/// both out. All other fields follow in the same order in both layouts.
		/// </summary>
		public override string ToString(GSAVersion version)
		{
			string rt = (int)version < 5 ? EncodedStringTable.GetString(30217) : EncodedStringTable.GetString(30057);
			// When the model flag IncludeHidden is set, the token is rewritten in extraText itself, not in a
			// copy, so the stored text changes every time ToString runs.
			if ((extraText != "") || analysisModel.IncludeHidden)
			{
				// The hidden-token swap runs only when the model flag is set. An empty extraText
				// is still appended here whenever that flag is on.
				if (analysisModel.IncludeHidden)
					extraText = TextParsing.ReplaceMatchingToken(extraText, EncodedStringTable.GetString(30210), EncodedStringTable.GetString(30213));
				rt += EncodedStringTable.GetString(30227) + extraText;
			}
			// Doubles are formatted with ggBasic.ni. Front writes X, Y and Z separated, unless the
			// vector is zero. A zero frequency bound becomes a single token, so LowerFreq 0 and
			// UpperFreq 50 give the zero token followed by "50" and a separator.
			return ((int)version < 5) ? rt + EncodedStringTable.GetString(30407) + objectId.ToString() + EncodedStringTable.GetString(30407) + objectName + EncodedStringTable.GetString(30407) + TaskNumber.ToString() + EncodedStringTable.GetString(30456) + Solution.ToString() + EncodedStringTable.GetString(30407) + StartMode.ToString() + EncodedStringTable.GetString(30407) + mNumModes.ToString() + EncodedStringTable.GetString(30407) + MaxIterations.ToString() + EncodedStringTable.GetString(30407) + CaseName.ToString() + EncodedStringTable.GetString(30407) + MassCaseName + EncodedStringTable.GetString(30407) + PrestressCase + EncodedStringTable.GetString(30407) + mResult.ToString() + EncodedStringTable.GetString(30407) + FrontOp.ToString() + (Front.IsZero ? EncodedStringTable.GetString(30545) : EncodedStringTable.GetString(30515) + Front.X.ToString(ggBasic.ni) + EncodedStringTable.GetString(30407) + Front.Y.ToString(ggBasic.ni) + EncodedStringTable.GetString(30407) + Front.Z.ToString(ggBasic.ni)) + (ReportStress ? EncodedStringTable.GetString(30580) : EncodedStringTable.GetString(30579)) + (ReportReactions ? EncodedStringTable.GetString(30618) : EncodedStringTable.GetString(30594)) + (LowerFreq == 0 ? EncodedStringTable.GetString(30727) : LowerFreq.ToString(ggBasic.ni) + EncodedStringTable.GetString(30407)) + (UpperFreq == 0 ? EncodedStringTable.GetString(30727) : UpperFreq.ToString(ggBasic.ni) + EncodedStringTable.GetString(30407)) + (IncludeShift ? EncodedStringTable.GetString(30758) : EncodedStringTable.GetString(30743)) + Residual.ToString() + EncodedStringTable.GetString(30407) + ShiftValue.ToString(ggBasic.ni) + EncodedStringTable.GetString(30407) + Scale.ToString(ggBasic.ni) + EncodedStringTable.GetString(30407) + Tolerance.ToString(ggBasic.ni) + EncodedStringTable.GetString(30407) + Limit.ToString() : rt + EncodedStringTable.GetString(30407) + objectId.ToString() + EncodedStringTable.GetString(30407) + objectName + EncodedStringTable.GetString(30407) + TaskNumber.ToString() + EncodedStringTable.GetString(30456) + Solution.ToString() + EncodedStringTable.GetString(30407) + StartMode.ToString() + EncodedStringTable.GetString(30407) + mNumModes.ToString() + EncodedStringTable.GetString(30407) + MaxIterations.ToString() + EncodedStringTable.GetString(30407) + CaseName.ToString() + EncodedStringTable.GetString(30407) + MassCaseName + EncodedStringTable.GetString(30407) + PrestressCase + EncodedStringTable.GetString(30407) + mResult.ToString() + (ReportStress ? EncodedStringTable.GetString(30580) : EncodedStringTable.GetString(30579)) + (ReportReactions ? EncodedStringTable.GetString(30618) : EncodedStringTable.GetString(30594)) + (LowerFreq == 0 ? EncodedStringTable.GetString(30727) : LowerFreq.ToString(ggBasic.ni) + EncodedStringTable.GetString(30407)) + (UpperFreq == 0 ? EncodedStringTable.GetString(30727) : UpperFreq.ToString(ggBasic.ni) + EncodedStringTable.GetString(30407)) + (IncludeShift ? EncodedStringTable.GetString(30758) : EncodedStringTable.GetString(30743)) + Residual.ToString() + EncodedStringTable.GetString(30407) + ShiftValue.ToString(ggBasic.ni) + EncodedStringTable.GetString(30407) + Scale.ToString(ggBasic.ni) + EncodedStringTable.GetString(30407) + Tolerance.ToString(ggBasic.ni) + EncodedStringTable.GetString(30407) + Limit.ToString();
		}
		/// <summary>
		/// Solver settings for a GSS task, written as their own row by ToString(taskID, version).
		/// The StructTaskGss constructors overwrite Solver after assignment.
		/// </summary>
		public class StructTaskGssParam
		{
			internal bool PrintLoads = false;
			internal bool PrintStiffness = false;
			internal bool PrintRestraint = false;
			/// <summary>
			/// No initializer, so the row writes 0 unless something sets it.
			/// </summary>
			internal int Threads;
			internal SOLVER Solver = SOLVER.SOLVER_PARALLEL_DIRECT;
			internal PRECONDITIONER Preconditioner = PRECONDITIONER.PRE_LINE_JACOBI;
			internal double MinStiff = 1e-16;
			internal double StiffTolerance = 1e-10;
			internal double Threshold = 0.001;
			internal double MaxStiffRatio = 1e-10;
			internal double ShiftFactor = 1.5;
			internal double ConvergeTol = 1e-12;
			internal double SecondTolerance = 1e-12;
			internal double MaxSweeps = 1e-10;
			internal double JacobiTolerance = 0.0005;
			internal double NormFactor = 1.0;
			internal bool ResidualFlag = true;
			internal bool NormDisplacement = true;
			internal bool SturmCheck = true;
			internal bool UseInplaneFlag = true;
			internal AUTOCONS AutoConstraint = AUTOCONS.AUTO_GEOM;
			internal int NumJacobi = 32;
			internal int MaxIter = 10000;
			internal int MaxBlock = 4096;
			/// <summary>
			/// No initializer, so it holds EIGEN_SUBSPACE_JACOBI, the first member, unless a
			/// constructor sets it.
			/// </summary>
			internal EIGEN Eigen;
			internal SHIFTSTRATEGY ShiftStrategy = SHIFTSTRATEGY.SHIFT_NONE;
			internal RESTRAINT Restraint = RESTRAINT.NONE;
			internal INTEGRATION Integration = INTEGRATION.INT_NORM;
			internal INPLANE Inplane = INPLANE.ALLMAN_COOK;
			public StructTaskGssParam()
			{
			}
			public StructTaskGssParam(double convergeTol)
			{
				ConvergeTol = convergeTol;
			}
			public StructTaskGssParam(double maxStiffRatio, double minStiff, bool residual)
			{
				MaxStiffRatio = maxStiffRatio;
				MinStiff = minStiff;
				ResidualFlag = residual;
			}
			/// <summary>
			/// Builds the parameter row for the given task id. Enum fields are written by name,
			/// most numbers with ggBasic.ni, and the boolean flags as one of two table strings
			/// each, with no separator string added around them here.
			/// </summary>
			public string ToString(int taskID, GSAVersion version)
			{
				string p = EncodedStringTable.GetString(30611);
				// VERTICAL and HORIZONTAL each get their own restraint string. NONE, FIXED and
				// ALL_RESTRAINTS all fall back to the first one.
				if (Restraint == RESTRAINT.VERTICAL)
					p = EncodedStringTable.GetString(30626);
				else if (Restraint == RESTRAINT.HORIZONTAL)
					p = EncodedStringTable.GetString(30639);
				string row = EncodedStringTable.GetString(30651) + taskID.ToString() + EncodedStringTable.GetString(30640);
				// From version 4 on, the enum prefixes are cut off. For example,
				// "SOLVER_SKYLINE".Substring(7) gives "SKYLINE" and "PRE_JACOBI".Substring(4)
				// gives "JACOBI". Earlier versions write the full names.
				row += ((int)version < 4 ? Solver.ToString() + EncodedStringTable.GetString(30640) + Preconditioner.ToString() : Solver.ToString().Substring(7) + EncodedStringTable.GetString(30640) + Preconditioner.ToString().Substring(4));
				row += EncodedStringTable.GetString(30640) + MinStiff.ToString(ggBasic.ni) + EncodedStringTable.GetString(30640) + StiffTolerance.ToString(ggBasic.ni) + EncodedStringTable.GetString(30640) + Threshold.ToString(ggBasic.ni) + EncodedStringTable.GetString(30640) + MaxStiffRatio.ToString(ggBasic.ni) + EncodedStringTable.GetString(30640) + ShiftFactor.ToString(ggBasic.ni) + (ResidualFlag ? EncodedStringTable.GetString(30661) : EncodedStringTable.GetString(30666)) + AutoConstraint.ToString() + EncodedStringTable.GetString(30640) + ConvergeTol.ToString(ggBasic.ni) + EncodedStringTable.GetString(30640) + NumJacobi.ToString() + EncodedStringTable.GetString(30640) + SecondTolerance.ToString(ggBasic.ni) + EncodedStringTable.GetString(30640) + MaxIter.ToString() + EncodedStringTable.GetString(30640) + MaxSweeps.ToString() + EncodedStringTable.GetString(30640) + MaxBlock.ToString() + EncodedStringTable.GetString(30640) + JacobiTolerance.ToString(ggBasic.ni) + (NormDisplacement ? EncodedStringTable.GetString(30815) : EncodedStringTable.GetString(30769)) + NormFactor.ToString(ggBasic.ni) + p + (PrintLoads ? EncodedStringTable.GetString(30930) : EncodedStringTable.GetString(30806)) + Integration.ToString() + EncodedStringTable.GetString(30640) + (SturmCheck ? EncodedStringTable.GetString(31045) : EncodedStringTable.GetString(31001)) + (PrintStiffness ? EncodedStringTable.GetString(32740) : EncodedStringTable.GetString(32680));
				row += EncodedStringTable.GetString(30640) + Inplane.ToString() + EncodedStringTable.GetString(30640) + (UseInplaneFlag ? EncodedStringTable.GetString(24587) : EncodedStringTable.GetString(32764)) + EncodedStringTable.GetString(30640) + Eigen.ToString() + EncodedStringTable.GetString(30640) + Threads.ToString() + EncodedStringTable.GetString(30640) + ShiftStrategy.ToString() + EncodedStringTable.GetString(30640) + (PrintRestraint ? EncodedStringTable.GetString(24601) : EncodedStringTable.GetString(24577)) + EncodedStringTable.GetString(24894);
				return row;
			}
			public enum SOLVER
			{
				SOLVER_SKYLINE,
				SOLVER_CONJGRADIENT,
				SOLVER_SPARSE_DIRECT,
				SOLVER_PARALLEL_DIRECT


			}
			public enum PRECONDITIONER
			{
				PRE_RICHARDSON,
				PRE_JACOBI,
				PRE_LINE_JACOBI,
				PRE_DIRECT
			}
			public enum INPLANE
			{
				BILINEAR,
				ALLMAN_COOK

			}

			public enum AUTOCONS
			{
				AUTO_OFF,
				AUTO_STIFF,
				AUTO_GEOM,
				AUTO_KZZ

			}
			public enum INTEGRATION
			{
				INT_LOW,
				INT_NORM,
				INT_HIGH
			}

			public enum EIGEN
			{
				EIGEN_SUBSPACE_JACOBI,
				EIGEN_SUBSPACE_QR,
				EIGEN_SUBSPACE_SHIFT

			}
			public enum SHIFTSTRATEGY
			{
				SHIFT_NONE,
				SHIFT_CONSERVATIVE,
				SHIFT_AGGRESSIVE

			}

			public enum RESTRAINT
			{
				NONE,
				HORIZONTAL,
				VERTICAL,
				FIXED,
				ALL_RESTRAINTS

			}
		}
		/// <summary>
		/// Base info row: a header, the task id, a separator and the Exclude text. The buckling,
		/// damping and Ritz subclasses each replace the whole row layout.
		/// </summary>
		public class StructTaskInfo
		{
			internal string Exclude = "";
			public StructTaskInfo()
			{
			}
			public StructTaskInfo(string exclude)
			{
				Exclude = exclude;
			}
			public virtual string ToString(int taskID, GSAVersion version)
			{
				return EncodedStringTable.GetString(30672) + taskID.ToString() + EncodedStringTable.GetString(30689) + Exclude;
			}
		}
		/// <summary>
		/// Buckling options, and the mass data that the damping and Ritz rows also write.
		/// </summary>
		public class StructTaskInfoBuckling : StructTaskInfo
		{
			public enum MASSOP
			{
				DIAG,
				CONS,
				NONE,
				Local,
				LOADS

			}
			public enum BUCKLINGOPT
			{
				BEAM,
				BAR,
				PIN,
				NO_TOR,
				_NO_LAT_TO,
				STANDARD
			}

			/// <summary>
			/// These defaults stay in effect where a constructor does not set them. For example,
			/// the damping constructor path never sets BucklingOpt, so damping rows write PIN.
			/// </summary>
			internal MASSOP MassOp = MASSOP.CONS;
			internal BUCKLINGOPT BucklingOpt = BUCKLINGOPT.PIN;
			internal CARTAXIS CartAxis = CARTAXIS.Z;
			internal double MassScale = 1;
			internal double CaseScale = 1;
			internal string MassCase = "";
			public StructTaskInfoBuckling()
			{
			}
			/// <summary>
			/// Sets only the buckling option and exclusion text. The mass fields keep their
			/// defaults.
			/// </summary>
			public StructTaskInfoBuckling(BUCKLINGOPT opt, string exclude) : base(exclude)
			{
				BucklingOpt = opt;
			}
			/// <summary>
			/// Reachable only from subclasses. It sets the mass fields but not BucklingOpt.
			/// </summary>
			protected StructTaskInfoBuckling(MASSOP opt, double massScale, string exclude, string mc, CARTAXIS dir, double caseScale) : base(exclude)
			{
				MassOp = opt;
				MassCase = mc;
				CartAxis = dir;
				MassScale = massScale;
				CaseScale = caseScale;
			}
			/// <summary>
			/// Writes the task id, buckling option and Exclude, joined by one separator string.
			/// </summary>
			public override string ToString(int taskID, GSAVersion version)
			{
				return EncodedStringTable.GetString(30695) + taskID.ToString() + EncodedStringTable.GetString(30711) + BucklingOpt.ToString() + EncodedStringTable.GetString(30711) + Exclude;
			}
		}
		/// <summary>
		/// Mass-source and damping settings. StructTaskGss builds this for its standalone modal
		/// constructors.
		/// </summary>
		public class StructTaskInfoDamp : StructTaskInfoBuckling
		{
			internal bool IgnoreOffset = false;
			internal double StiffProportion = 1;
			internal double MassProportion = 0.001;
			public StructTaskInfoDamp()
			{
				;
			}
			/// <summary>
			/// Passes an empty exclusion to the base, so Exclude is written as empty in the row.
			/// </summary>
			public StructTaskInfoDamp(MASSOP opt, double massFac, string mc, CARTAXIS dir, double caseFac, double stiffProportion, double massProportion, bool ignoreOffset) : base(opt, massFac, "", mc, dir, caseFac)
			{
				StiffProportion = stiffProportion;
				MassProportion = massProportion;
				IgnoreOffset = ignoreOffset;
			}
			/// <summary>
			/// Writes the mass, case and damping values, then BucklingOpt and Exclude, all
			/// separated by the same string.
			/// </summary>
			public override string ToString(int taskID, GSAVersion version)
			{
				string row = EncodedStringTable.GetString(30730) + taskID.ToString() + EncodedStringTable.GetString(30745);
				// Up to version 4, MassOp is always written by name. Later versions write
				// MASSOP.NONE as a fixed token and the other values by name.
				if ((int)version <= 4)
					row += MassOp.ToString() + EncodedStringTable.GetString(30745);
				else
					row += (MassOp == MASSOP.NONE ? EncodedStringTable.GetString(30766) : MassOp.ToString()) + EncodedStringTable.GetString(30745);
				return row + MassScale.ToString(ggBasic.ni) + EncodedStringTable.GetString(30745) + MassCase + EncodedStringTable.GetString(30745) + CartAxis.ToString() + EncodedStringTable.GetString(30745) + CaseScale.ToString(ggBasic.ni) + EncodedStringTable.GetString(30745) + StiffProportion.ToString(ggBasic.ni) + EncodedStringTable.GetString(30745) + MassProportion.ToString(ggBasic.ni) + EncodedStringTable.GetString(30745) + (IgnoreOffset ? EncodedStringTable.GetString(30781) : EncodedStringTable.GetString(30753)) + EncodedStringTable.GetString(30745) + BucklingOpt.ToString() + EncodedStringTable.GetString(30745) + Exclude;
			}
		}
		/// <summary>
		/// Adds three mode numbers to the damping data. With no constructor of its own, it is built
		/// through the parameterless damping constructor, so all three modes start at 0.
		/// </summary>
		public class StructTaskInfoRitz : StructTaskInfoDamp
		{
			internal int FirstMode;
			internal int SecondMode = 0;
			internal int ThirdMode = 0;
			/// <summary>
			/// Uses its own header and separator. Unlike the damping row, it writes IgnoreOffset
			/// with bool.ToString, so "True" or "False", and writes MassOp by name in every
			/// version.
			/// </summary>
			public override string ToString(int taskID, GSAVersion version)
			{
				return EncodedStringTable.GetString(30794) + taskID.ToString() + EncodedStringTable.GetString(30800) + MassOp.ToString() + EncodedStringTable.GetString(30800) + MassScale.ToString(ggBasic.ni) + EncodedStringTable.GetString(30800) + MassCase + EncodedStringTable.GetString(30800) + CartAxis.ToString() + EncodedStringTable.GetString(30800) + CaseScale.ToString(ggBasic.ni) + EncodedStringTable.GetString(30800) + FirstMode.ToString() + EncodedStringTable.GetString(30800) + SecondMode.ToString() + EncodedStringTable.GetString(30800) + ThirdMode.ToString() + EncodedStringTable.GetString(30800) + StiffProportion.ToString(ggBasic.ni) + EncodedStringTable.GetString(30800) + MassProportion.ToString(ggBasic.ni) + EncodedStringTable.GetString(30800) + IgnoreOffset.ToString() + EncodedStringTable.GetString(30800) + BucklingOpt.ToString() + EncodedStringTable.GetString(30800) + Exclude;
			}
		}
		/// <summary>
		/// Front option stored in FrontOp. StructTaskGss writes it by name only in the older record
		/// layout.
		/// </summary>
		public enum FRONTOP
		{
			GEO,
			RCMK,
			CMK,
			MIN,
			NODE,
			FORCE,
			DIRECT

		}
		/// <summary>
		/// RESID_NO is value 0, the default that StructTaskGss.Residual gets.
		/// </summary>
		public enum RESIDUAL
		{
			RESID_NO,
			RESID_NOCONV,
			RESID_YES

		}
	}

	/// <summary>
	/// Bridge analysis task covering a range of analysis case ids, with flags for the influence and
	/// load steps.
	/// </summary>
	public class StructTaskBridge : StructTask
	{
		internal int StartCase = 1;
		internal int EndCase = 1;
		internal bool DoInfluence = true;
		internal bool OptimizeLoads = true;
		internal bool ExpandBridgeLoads = true;
		internal bool StaticAnalysis = true;
		internal bool RetainInfluenceOnly = true;

		/// <summary>
		/// Replaces the base's default mResult with the given result, which is later written at the
		/// end of the row.
		/// </summary>
		public StructTaskBridge(int id, string name, int stage, int startCase, int endCase, bool doInfluence, bool optimizeLoads, bool expandBridgeLoads, bool staticAnalysis, bool retainInfluenceOnly, Result result) : base(id, name, stage) 
		{
			StartCase = startCase;
			EndCase = endCase;
			DoInfluence = doInfluence;
			OptimizeLoads = optimizeLoads;
			ExpandBridgeLoads = expandBridgeLoads;
			StaticAnalysis = staticAnalysis;
			RetainInfluenceOnly = retainInfluenceOnly;
			mResult = result;
		}
		/// <summary>
		/// Collects the ids of model analysis cases whose TaskId equals this task's ID, then takes
		/// the smallest and largest. For example, ids 7, 3 and 5 sort to 3, 5, 7, giving StartCase
		/// 3 and EndCase 7. With no matching case, both values stay unchanged.
		/// </summary>
		private void UpdateCaseRange()
		{
			List<int> css = new List<int>();
			foreach (StructAnalysisCase analysisCase in analysisModel.Analysis.AnalysisCases)
			{
				if (analysisCase.TaskId == ID)
					css.Add(analysisCase.ID);
			}
			// Sorting makes the first and last entries the minimum and maximum.
			css.Sort();
			if (css.Count > 0)
			{
				StartCase = css[0];
				EndCase = css.Last();
			}
		}
		public override string ToString(GSAVersion version)
		{
			// A range of 1 to 1 is taken as not set, so the range is refreshed from the model
			// before writing. Any other range is written as stored.
			if (StartCase == 1 && EndCase == 1)
				UpdateCaseRange();
			string row = EncodedStringTable.GetString(30867);
			if ((extraText != "") || analysisModel.IncludeHidden)
			{
				if (analysisModel.IncludeHidden)
					extraText = TextParsing.ReplaceMatchingToken(extraText, EncodedStringTable.GetString(31240), EncodedStringTable.GetString(31276));
				row += EncodedStringTable.GetString(31295) + extraText;
			}
			// Each boolean picks one of the same two table strings. Distinct strings between the
			// fields mark their positions, and mResult ends the row.
			return row + EncodedStringTable.GetString(32448) + objectId.ToString() + EncodedStringTable.GetString(32448) + objectName + EncodedStringTable.GetString(32448) + TaskNumber.ToString() + EncodedStringTable.GetString(32495) + StartCase.ToString() + EncodedStringTable.GetString(32448) + EndCase.ToString() + EncodedStringTable.GetString(26128) + (DoInfluence ? EncodedStringTable.GetString(26156) : EncodedStringTable.GetString(26159)) + EncodedStringTable.GetString(26144) + (OptimizeLoads ? EncodedStringTable.GetString(26156) : EncodedStringTable.GetString(26159)) + EncodedStringTable.GetString(26430) + (ExpandBridgeLoads ? EncodedStringTable.GetString(26156) : EncodedStringTable.GetString(26159)) + EncodedStringTable.GetString(26421) + (StaticAnalysis ? EncodedStringTable.GetString(26156) : EncodedStringTable.GetString(26159)) + (RetainInfluenceOnly ? EncodedStringTable.GetString(27248) : EncodedStringTable.GetString(26433)) + mResult.ToString();
		}
	}

	/// <summary>
	/// Relaxation task. RelaxSolution and RelaxTypeLabel decide how the row describes it, and
	/// StructTaskFormFinding overrides both.
	/// </summary>
	public class StructTaskGsRelax : StructTask
	{
		internal SOLUTIONRELAX RelaxSolution = SOLUTIONRELAX.BUCKLING_NL;
		internal int MaxCycles;
		internal bool RelResidual = false;
		internal double ForceResidual;
		internal double MomentResidual = 0;
		internal bool SaveElemLoad = false;
		internal SAVESPACERLOAD SaveSpacerLoad = SAVESPACERLOAD.SAVE_SPACER_FORCE_TO_NONE;
		/// <summary>
		/// Separate from the inherited mResult. Only this field is written by ToString.
		/// </summary>
		internal Result Result = new Result();

		/// <summary>
		/// slenderness false switches the solution to STATIC_NL, otherwise BUCKLING_NL stays.
		/// Residuals are stored as given.
		/// </summary>
		public StructTaskGsRelax(int id, string name, int stage, int maxCycles, bool relResidual, double forceResidual, double momentResidual, Result r, bool slenderness) : base(id, name, stage) 
		{
			MaxCycles = maxCycles;
			RelResidual = relResidual;
			ForceResidual = forceResidual;
			MomentResidual = momentResidual;
			Result = r;
			if (!slenderness)
				RelaxSolution = SOLUTIONRELAX.STATIC_NL;
		}
		/// <summary>
		/// Three layouts by numeric version: below 1, below 2, and the rest. Only the last writes
		/// SaveElemLoad and SaveSpacerLoad. All of them format the residuals with ggBasic.niDOT and
		/// end with Result.
		/// </summary>
		public override string ToString(GSAVersion version)
		{
			string row = EncodedStringTable.GetString(27403);
			if ((extraText != "") || analysisModel.IncludeHidden)
			{
				if (analysisModel.IncludeHidden)
					extraText = TextParsing.ReplaceMatchingToken(extraText, EncodedStringTable.GetString(27434), EncodedStringTable.GetString(27443));
				row += EncodedStringTable.GetString(27462) + extraText;
			}
			if ((int)version < 1)
				return row + EncodedStringTable.GetString(27482) + objectId.ToString() + EncodedStringTable.GetString(27482) + objectName + EncodedStringTable.GetString(27482) + TaskNumber.ToString() + EncodedStringTable.GetString(27480) + RelaxSolution.ToString() + EncodedStringTable.GetString(27482) + RelaxTypeLabel() + EncodedStringTable.GetString(27503) + MaxCycles.ToString() + (RelResidual ? EncodedStringTable.GetString(27578) : EncodedStringTable.GetString(27554)) + ForceResidual.ToString(ggBasic.niDOT) + EncodedStringTable.GetString(27482) + MomentResidual.ToString(ggBasic.niDOT) + EncodedStringTable.GetString(27575) + Result.ToString();
			else if ((int)version < 2)
				return row + EncodedStringTable.GetString(27482) + objectId.ToString() + EncodedStringTable.GetString(27482) + objectName + EncodedStringTable.GetString(27482) + TaskNumber.ToString() + EncodedStringTable.GetString(27738) + RelaxSolution.ToString() + EncodedStringTable.GetString(27482) + RelaxTypeLabel() + EncodedStringTable.GetString(27503) + MaxCycles.ToString() + (RelResidual ? EncodedStringTable.GetString(27578) : EncodedStringTable.GetString(27554)) + ForceResidual.ToString(ggBasic.niDOT) + EncodedStringTable.GetString(27482) + MomentResidual.ToString(ggBasic.niDOT) + EncodedStringTable.GetString(27732) + Result.ToString();
			else
				return row + EncodedStringTable.GetString(27482) + objectId.ToString() + EncodedStringTable.GetString(27482) + objectName + EncodedStringTable.GetString(27482) + TaskNumber.ToString() + EncodedStringTable.GetString(27738) + RelaxSolution.ToString() + EncodedStringTable.GetString(27482) + RelaxTypeLabel() + EncodedStringTable.GetString(20614) + MaxCycles.ToString() + (RelResidual ? EncodedStringTable.GetString(27578) : EncodedStringTable.GetString(27554)) + ForceResidual.ToString(ggBasic.niDOT) + EncodedStringTable.GetString(27482) + MomentResidual.ToString(ggBasic.niDOT) + EncodedStringTable.GetString(20702) + (SaveElemLoad ? EncodedStringTable.GetString(20918) : EncodedStringTable.GetString(20852)) + SaveSpacerLoad.ToString() + EncodedStringTable.GetString(27482) + Result.ToString();
		}
		/// <summary>
		/// Fixed type label for plain relaxation. Subclasses return their own.
		/// </summary>
		internal virtual string RelaxTypeLabel() => EncodedStringTable.GetString(21506);
	}
	/// <summary>
	/// Form-finding task built on relaxation. It writes the form-finding kind in place of the
	/// relaxation type label.
	/// </summary>
	public class StructTaskFormFinding : StructTaskGsRelax
	{
		internal FORMFINDING FormFindingKind;
		/// <summary>
		/// Passes slenderness false, so the base first sets STATIC_NL. That value is then
		/// overwritten with FORM_FINDING, and the save options, which the base constructor leaves
		/// at their defaults, are filled in here.
		/// </summary>
		public StructTaskFormFinding(int id, string name, int stage, FORMFINDING f, int maxCycles, bool relResidual, double forceResidual, double momentResidual, bool saveElemLoad, SAVESPACERLOAD saveSpacerLoad, Result r) : base(id, name, stage, maxCycles, relResidual, forceResidual, momentResidual, r, false)
		{
			RelaxSolution = SOLUTIONRELAX.FORM_FINDING;
			FormFindingKind = f;
			SaveElemLoad = saveElemLoad;
			SaveSpacerLoad = saveSpacerLoad;
		}
		/// <summary>
		/// The FORMFINDING enum name goes into the row at the type-label position.
		/// </summary>
		internal override string RelaxTypeLabel() => FormFindingKind.ToString();
	}
}
