/*
 * Contract for pulling a list of result objects through a GSAComAuto instance.
 */
using System.Collections.Generic;
using System.ServiceModel;

namespace ZenviNia.Structure.GSA.Results
{
	public interface GSAResultsExtract
	{
		List<object> getResults(GSAComAuto com);
	}
}
