/*
 * Six optional values, one per translational and rotational direction. EndRelease reads a null
 * component as a fixed direction and a number as that direction's release stiffness.
 */
using Pellenex.Data;
using Pellenex.GH.Helpers;

namespace GsaAPI
{
    public class NullableDouble6
    {
        internal NullableDouble6()
        {
        }
        
        public NullableDouble6(double? x, double? y, double? z, double? xx, double? yy, double? zz)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.xx = xx;
            this.yy = yy;
            this.zz = zz;
        }

        /// <summary>
        /// Lets assembly code overwrite all six values in place, even though public callers can
        /// only read them.
        /// </summary>
        internal void Set(double? x, double? y, double? z, double? xx, double? yy, double? zz)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.xx = xx;
            this.yy = yy;
            this.zz = zz;
        }

        /// <summary>
        /// All six stay null after the internal parameterless constructor.
        /// </summary>
        private double? x, y, z, xx, yy, zz;

        public double? X { get { return x; } }
        public double? Y { get { return y; } }
        public double? Z { get { return z; } }
        public double? XX { get { return xx; } }
        public double? YY { get { return yy; } }
        public double? ZZ { get { return zz; } }
    }
}
