/*
 * Plain holder of 1D element results: displacement and force collections, strain energy densities
 * and one average value.
 */
namespace GsaAPI
{
    using System.Collections.ObjectModel;

    public class Element1DResult
    {
        public ReadOnlyCollection<Double6> Displacement;
        public ReadOnlyCollection<Double6> Force;
        public double AverageStrainEnergyDensity;
        public ReadOnlyCollection<double> StrainEnergyDensity;
    }
}
