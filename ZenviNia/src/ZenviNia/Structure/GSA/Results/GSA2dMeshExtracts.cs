/*
 * Turns projected forces, projected moments and derived stresses of shell elements into contour
 * meshes by overriding the result loop of each base extractor. Each getResults walks the result
 * cases and, for every quantity flag the base constructor set, asks getResultsMesh for one mesh
 * built from getMesh() and that case's output code. The flags, cases, element ids and options live
 * in the base classes, so these classes only choose the output codes and the mesh path.
 */
using System.Collections.Generic;

using Structure = ZenviNia.Structure;

namespace ZenviNia.Structure.GSA.Results
{
    /// <summary>
    /// Projected shell forces as contour meshes: one vertex-coloured mesh of the elements per
    /// enabled quantity and case, in the order Nx, Ny, Nxy, Qx, Qy.
    /// </summary>
    public class GSA2dMeshProjectedForceExtract : GSA2dProjectedForceExtract
    {
        /// <summary>
        /// All state goes to the base constructor in the same order, so the Nx flag controls the
        /// first output of each case and Qy the last.
        /// </summary>
        public GSA2dMeshProjectedForceExtract(List<int> elements, List<string> resultcases, bool Nx, bool Ny, bool Nxy, bool Qx, bool Qy, Structure.Results.Results2DOption opt, StructureAnalysisModel mb)
            : base(elements, resultcases, Nx, Ny, Nxy, Qx, Qy, opt, mb)
        {
        }

        /// <summary>
        /// The list is grouped by case first and quantity second: with two cases and only Nx and Qy
        /// set, it holds Nx and Qy of case one, then Nx and Qy of case two, so entry k belongs to
        /// case k / 2 and quantity k % 2.
        /// </summary>
        public override List<object> getResults(GSAComAuto com)
        {
            // Stays empty when no case is listed or no flag is set.
            List<object> ret = new List<object>();
            for (int i = 0; i < ResultCases.Count; i++)
            {
                // Each enabled quantity passes its output code, cast to int, with the element mesh
                // from getMesh() and the current case name.
                if (ExtractNx)
                    ret.Add(getResultsMesh(com, (int)GSAOutputs.Element2DForce_Proj_Nxx_I, getMesh(), ResultCases[i]));
                if (ExtractNy)
                    ret.Add(getResultsMesh(com, (int)GSAOutputs.Element2DForce_Proj_Nyy_I, getMesh(), ResultCases[i]));
                if (ExtractNxy)
                    ret.Add(getResultsMesh(com, (int)GSAOutputs.Element2DForce_Proj_Nxy_I, getMesh(), ResultCases[i]));
                if (ExtractQx)
                    ret.Add(getResultsMesh(com, (int)GSAOutputs.Element2DForce_Proj_Qx_I, getMesh(), ResultCases[i]));
                if (ExtractQy)
                    ret.Add(getResultsMesh(com, (int)GSAOutputs.Element2DForce_Proj_Qy_I, getMesh(), ResultCases[i]));
            }
            return ret;
        }
    }

    /// <summary>
    /// Projected shell moments as contour meshes, in the order Mx, My, Mxy, Mx+Mxy, My+Myx.
    /// </summary>
    public class GSA2dMeshProjectedMomentExtract : GSA2dProjectedMomentExtract
    {
        public GSA2dMeshProjectedMomentExtract(List<int> elements, List<string> resultcases, bool Mx, bool My, bool Mxy, bool MxMxy, bool MyMyx, Structure.Results.Results2DOption opt, StructureAnalysisModel mb)
            : base(elements, resultcases, Mx, My, Mxy, MxMxy, MyMyx, opt, mb)
        {
        }

        /// <summary>
        /// Same case-major order as the force extract; only the output codes differ.
        /// </summary>
        public override List<object> getResults(GSAComAuto com)
        {
            List<object> ret = new List<object>();
            for (int i = 0; i < ResultCases.Count; i++)
            {
                if (ExtractMx)
                    ret.Add(getResultsMesh(com, (int)GSAOutputs.Element2DForce_Proj_Mxx_I, getMesh(), ResultCases[i]));
                if (ExtractMy)
                    ret.Add(getResultsMesh(com, (int)GSAOutputs.Element2DForce_Proj_Myy_I, getMesh(), ResultCases[i]));
                if (ExtractMxy)
                    ret.Add(getResultsMesh(com, (int)GSAOutputs.Element2DForce_Proj_Mxy_I, getMesh(), ResultCases[i]));
                // MxMxy and MyMyx select combined moment outputs directly instead of adding the
                // separate Mx, My and Mxy results here.
                if (ExtractMxMxy)
                    ret.Add(getResultsMesh(com, (int)GSAOutputs.Element2DForce_Proj_MxX_Mxy_I, getMesh(), ResultCases[i]));
                if (ExtractMyMyx)
                    ret.Add(getResultsMesh(com, (int)GSAOutputs.Element2DForce_Proj_MyY_Mxy_I, getMesh(), ResultCases[i]));
            }
            return ret;
        }
    }

    /// <summary>
    /// Derived shell stresses as contour meshes, in the order max, min, shear, von Mises, average.
    /// </summary>
    public class GSA2dMeshDerivedStressExtract : GSAResults2dDerivedStress
    {
        public GSA2dMeshDerivedStressExtract(List<int> elements, List<string> resultcases, bool max, bool min, bool shear, bool vonMises, bool average, Structure.Results.Results2DOption opt, StructureAnalysisModel mb)
            : base(elements, resultcases, max, min, shear, vonMises, average, opt, mb)
        {
        }

        /// <summary>
        /// Flag1 to Flag5 select the surface outputs max in-plane, min in-plane, in-plane shear,
        /// von Mises and average, in that order.
        /// </summary>
        public override List<object> getResults(GSAComAuto com)
        {
            List<object> ret = new List<object>();
            for (int i = 0; i < ResultCases.Count; i++)
            {
                if (DerivedStressFlag1)
                    ret.Add(getResultsMesh(com, (int)GSAOutputs.Element2DStress_Surface_maxInPlane_I, getMesh(), ResultCases[i]));
                if (DerivedStressFlag2)
                    ret.Add(getResultsMesh(com, (int)GSAOutputs.Element2DStress_Surface_minInPlane_I, getMesh(), ResultCases[i]));
                if (DerivedStressFlag3)
                    ret.Add(getResultsMesh(com, (int)GSAOutputs.Element2DStress_Surface_InPlaneShear_I, getMesh(), ResultCases[i]));
                if (DerivedStressFlag4)
                    ret.Add(getResultsMesh(com, (int)GSAOutputs.Element2DStress_Surface_VonMises_I, getMesh(), ResultCases[i]));
                // Average is the last quantity of a case, so the next case's entries follow it
                // directly.
                if (DerivedStressFlag5)
                    ret.Add(getResultsMesh(com, (int)GSAOutputs.Element2DStress_Surface_Average_I, getMesh(), ResultCases[i]));
            }
            return ret;
        }
    }
}
