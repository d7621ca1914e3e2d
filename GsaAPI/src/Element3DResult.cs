/*
 * Plain holder of 3D element displacement and stress collections.
 */
namespace GsaAPI
{
    using System.Collections.ObjectModel;

    public class Element3DResult
    {
        public ReadOnlyCollection<Double3> Displacement;
        public ReadOnlyCollection<Tensor3> Stress;
    }
}
