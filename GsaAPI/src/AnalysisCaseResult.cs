using System;
using System.Runtime.CompilerServices;
using Pellenex.Data;
using Pellenex.Gsa;
using Pellenex.GH.Helpers;


namespace GsaAPI
{    
    /// <summary>
    /// Modal and buckling quantities for one mode of an analysis case; Frequency is in radians per
    /// second, not hertz.
    /// </summary>
    public class GlobalResult
    {
        /// <summary>
        /// Mode index
        /// </summary>
        public int Mode;
        /// <summary>
        /// Frequency in radians per second
        /// </summary>
        public double Frequency; //in radians per second
        /// <summary>
        /// Effective mass
        /// </summary>
        public Vector3 EffectiveMass;
        /// <summary>
        /// Effective inertia
        /// </summary>
        public Vector3 EffectiveInertia;
        /// <summary>
        /// Modal mass
        /// </summary>
        public double ModalMass;
        /// <summary>
        /// Modal stiffness
        /// </summary>
        public double ModalStiffness;
        /// <summary>
        /// Modal geometric stiffness
        /// </summary>
        public double ModalGeometricStiffness;
        /// <summary>
        /// Load factor
        /// </summary>
        public double LoadFactor;
        /// <summary>
        /// Total load
        /// </summary>
        public Double6 TotalLoad;
        /// <summary>
        /// Total reaction
        /// </summary>
        public Double6 TotalReaction;
    }
    /// <summary>
    /// Per-node results, each a six-component value covering the three translations and three
    /// rotations.
    /// </summary>
    public class NodeResult
    {
        /// <summary>
        /// Displacement
        /// </summary>
        public Double6 Displacement;
        /// <summary>
        /// Reaction
        /// </summary>
        public Double6 Reaction;
        /// <summary>
        /// Constraint
        /// </summary>
        public Double6 Constraint;
        /// <summary>
        /// Spring force
        /// </summary>
        public Double6 SpringForce;

        /// <summary>
        /// Copies the four six-component blocks out of the native record, so this object stays
        /// valid after the native result is freed.
        /// </summary>
        unsafe internal NodeResult(Pellenex.Data.NodeResult* nodeResult)
        {
            this.Displacement = new Double6(nodeResult->m_disp);
            this.Reaction = new Double6(nodeResult->m_reaction);
            this.Constraint = new Double6(nodeResult->m_constraint);
            this.SpringForce = new Double6(nodeResult->m_springForce);

            // Keeps this object alive until every native read has finished.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Leaves all four fields at their default values for callers that fill them in later.
        /// </summary>
        public NodeResult()
        {
        }
    }
    /// <category>Results</category>   
    public class AnalysisCaseResult
    {
        /// <summary>
        /// Holds the owning Model so the engine behind pDataApi is not collected while this result
        /// is still in use.
        /// </summary>
        unsafe internal AnalysisCaseResult(int analysisCase, int axisId, Pellenex.DataApi* pDataApi, Model owner)
        {
            m_owner = owner;
            _axisId = axisId;
            this.analysisCase = analysisCase;
            m_pDataApi = pDataApi;
        }

        /// <summary>
        /// Global result data
        /// </summary>
        public GlobalResult Global 
        { 
            get 
            {
                // Returns null until internal code assigns globalResult; nothing in this
                // constructor sets it.
                return this.globalResult;
            }
        }

        internal GlobalResult globalResult;
        Model m_owner;
        int analysisCase;
        int _axisId;
        unsafe Pellenex.DataApi* m_pDataApi;
    }
}
