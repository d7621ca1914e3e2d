/*
 * Declares a modal frequency extractor that only calls the parameterless base constructor.
 */
using ZenviNia.Structure;

namespace ZenviNia.Structure.Results
{
	public class ResultsExtractModalFreq: ResultsExtract
    {
		public ResultsExtractModalFreq(): base()
        {
        }
    }
}
