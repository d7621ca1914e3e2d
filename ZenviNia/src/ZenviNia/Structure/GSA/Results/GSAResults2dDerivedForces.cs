using System.Collections.Generic;

using Structure = ZenviNia.Structure;

namespace ZenviNia.Structure.GSA.Results
{
    /// <summary>
    /// Derived (principal) shell forces: maximum and minimum moment, maximum and minimum in-plane
    /// force and maximum shear, one result set per enabled quantity and case.
    /// </summary>
    public class GSAResults2dDerivedForces : Structure.Results.ResultsExtract2dDerivedForces, GSAResultsExtract
    {
        public GSAResults2dDerivedForces()
            : base()
        {

        }

        /// <summary>
        /// The five constructor flags map in order to DerivedForcesFlag1 to 5: Mmax, Mmin, Nmax,
        /// Nmin and Qmax.
        /// </summary>
        public GSAResults2dDerivedForces(List<int> elements, List<string> resultcases, bool mmax, bool mmin, bool nmax, bool nmin, bool qmax, Structure.Results.Results2DOption opt, StructureAnalysisModel mb)
            : base()
        {
            Ids = elements;
            ResultCases = resultcases;
            Model = mb;
            Options2d = opt;
            DerivedForcesFlag1 = mmax;
            DerivedForcesFlag2 = mmin;
            DerivedForcesFlag3 = nmax;
            DerivedForcesFlag4 = nmin;
            DerivedForcesFlag5 = qmax;
        }

        public virtual List<object> getResults(GSAComAuto com)
        {
            List<object> ret = new List<object>();
            for (int i = 0; i < ResultCases.Count; i++)
            {
                if (DerivedForcesFlag1)
                    ret.Add(getResults(com, (int)GSAOutputs.Element2DForce_Derived_Mmax_I, ResultCases[i]));
                if (DerivedForcesFlag2)
                    ret.Add(getResults(com, (int)GSAOutputs.Element2DForce_Derived_Mmin_I, ResultCases[i]));
                if (DerivedForcesFlag3)
                    ret.Add(getResults(com, (int)GSAOutputs.Element2DForce_Derived_Nmax_I, ResultCases[i]));
                if (DerivedForcesFlag4)
                    ret.Add(getResults(com, (int)GSAOutputs.Element2DForce_Derived_Nmin_I, ResultCases[i]));
                if (DerivedForcesFlag5)
                    ret.Add(getResults(com, (int)GSAOutputs.Element2DForce_Derived_Qmax_I, ResultCases[i]));
            }
            return ret;
        }
    }
}
