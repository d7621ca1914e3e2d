/*
 * Plain holder of 2D element results with publicly assignable collections of displacement, force,
 * moment, shear and stress.
 */
namespace GsaAPI
{
    using System.Collections.ObjectModel;

    public class Element2DResult
    {
        public ReadOnlyCollection<Double6> Displacement;
        public ReadOnlyCollection<Tensor2> Force;
        public ReadOnlyCollection<Tensor2> Moment;
        public ReadOnlyCollection<Vector2> Shear;
        public ReadOnlyCollection<Tensor3> Stress;
    }
}
