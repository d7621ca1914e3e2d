using System.Collections.Generic;
using System.Collections.ObjectModel;
using Pellenex.Data;

namespace GsaAPI
{
    /// <category>Results</category>   
    public partial class CombinationCaseResult
    {
        /// <summary>
        /// Holds the owning Model so the engine behind pDataApi is not collected while this object
        /// is in use.
        /// </summary>
        unsafe internal CombinationCaseResult(int combinationCaseId, int axisId, Pellenex.DataApi* pDataApi, Model owner)
        {
            m_owner = owner;
            this.combinationCaseId = combinationCaseId;
            m_pDataApi = pDataApi;
            _axisId = axisId;
        }

        /// <summary>
        /// Raw 1D results extracted for a combination case and specified list of elements.
        /// </summary>
        /// <param name="elementList">Element list</param>
        /// <param name="positions">List of positions</param>
        public ReadOnlyDictionary<int, ReadOnlyCollection<Element1DResult>> Element1DResults(string elementList, ReadOnlyCollection<double> positions)
        {
            // Forwards with true as the third argument; the overload that receives it is not among
            // these files.
            return Element1DResults(elementList, positions, true);
        }
        /// <summary>
        /// Raw 1D results extracted for a combination case and specified list of elements, at the specified number of positions.
        /// </summary>
        /// <param name="elementList">Element list</param>
        /// <param name="positionCount">Number of positions</param>
        public ReadOnlyDictionary<int, ReadOnlyCollection<Element1DResult>> Element1DResults(string elementList, int positionCount)
        {
            // The positionCount overload passes true in the same way as the list-based overload.
            return Element1DResults(elementList, positionCount, true);
        }

        Model m_owner;
        int combinationCaseId;
        unsafe Pellenex.DataApi* m_pDataApi;
        int _axisId;
    }
}
