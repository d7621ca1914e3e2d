/*
 * Declares an empty class that holds no state and has only a parameterless constructor.
 */
namespace GsaAPI
{
  public class FeatureLogger
  {
    public FeatureLogger()
    {
    }
  }
}
