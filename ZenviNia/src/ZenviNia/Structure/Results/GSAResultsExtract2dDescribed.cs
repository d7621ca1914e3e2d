/*
 * Declares ResultsExtract2d subclasses for principal stress, projected and derived stress, derived
 * forces, projected strain and derived strain, adding nothing beyond constructors and, for all but
 * the first, sets of internal boolean flags. The principal, projected stress and derived stress
 * types forward the four-argument constructor, which sets Options2d. The other three have only a
 * parameterless constructor, so Options2d keeps its default unless assigned from elsewhere in the
 * assembly.
 */
using System.Collections.Generic;
using ZenviNia.Structure;

namespace ZenviNia.Structure.Results
{
	public class ResultsExtract2dPrincipalStress : ResultsExtract2d
	{        
        public ResultsExtract2dPrincipalStress()
            : base()
        {
        }
		public ResultsExtract2dPrincipalStress(List<int> elements, List<string> resultcases, Results2DOption opt, StructureAnalysisModel mb)
			: base(elements, resultcases, opt, mb)
		{
		}
	}
	public class ResultsExtract2dProjectStress : ResultsExtract2d
	{
		/// <summary>
		/// The five flags start false; no code in these types reads or sets them.
		/// </summary>
		internal bool ProjectStressFlag1, ProjectStressFlag2, ProjectStressFlag3, ProjectStressFlag4, ProjectStressFlag5;
		public ResultsExtract2dProjectStress()
			: base()
		{
		}
		public ResultsExtract2dProjectStress(List<int> elements, List<string> resultcases, Results2DOption opt, StructureAnalysisModel mb)
			: base(elements, resultcases, opt, mb)
		{
		}
	}
	public class ResultsExtract2dDerivedStress : ResultsExtract2d
	{
		internal bool DerivedStressFlag1, DerivedStressFlag2, DerivedStressFlag3, DerivedStressFlag4, DerivedStressFlag5;
		public ResultsExtract2dDerivedStress()
			: base()
		{
		}
		public ResultsExtract2dDerivedStress(List<int> elements, List<string> resultcases, Results2DOption opt, StructureAnalysisModel mb)
			: base(elements, resultcases, opt, mb)
		{
		}
	}
	public class ResultsExtract2dDerivedForces : ResultsExtract2d
	{
		internal bool DerivedForcesFlag1, DerivedForcesFlag2, DerivedForcesFlag3;
		internal bool DerivedForcesFlag4, DerivedForcesFlag5, DerivedForcesFlag6;
		public ResultsExtract2dDerivedForces()
			: base()
		{
		}
	}
	public class ResultsExtract2dProjectStrain : ResultsExtract2d
	{
		internal bool ProjectStrainFlag1, ProjectStrainFlag2, ProjectStrainFlag3, ProjectStrainFlag4, ProjectStrainFlag5;
		public ResultsExtract2dProjectStrain()
			: base()
		{
		}
	}
	public class ResultsExtract2dDerivedStrain : ResultsExtract2d
	{
		internal bool DerivedStrainFlag1, DerivedStrainFlag2, DerivedStrainFlag3;
		internal bool DerivedStrainFlag4, DerivedStrainFlag5;
		public ResultsExtract2dDerivedStrain()
			: base()
		{
		}
	}
}
