/*
 * Records which of an element's six freedoms are released: X, Y, Z and the rotations XX, YY, ZZ.
 * It also holds an optional stiffness per freedom, where NaN marks a value that is not set.
 * ToString writes one fixed code per flag, and getStiffness gives the stiffnesses as an array of
 * six.
 */
using ZenviNia.Ifc;
using ZenviNia.Structure.Elements;

namespace ZenviNia.Structure.Elements
{
    public class StructElementRelease
    {
        public bool ReleaseX, ReleaseY, ReleaseZ, ReleaseXx, ReleaseYy, ReleaseZz;
        /// <summary>
        /// NaN means no stiffness is set; getStiffness turns it into 0.
        /// </summary>
        public double Sx = double.NaN, Sy = double.NaN, Sz = double.NaN, Sxx = double.NaN, Syy = double.NaN, Szz = double.NaN;
        public StructElementRelease()
        {

        }
        public StructElementRelease(bool x, bool y, bool z, bool xx, bool yy, bool zz)
        {
            ReleaseX = x; ReleaseY = y; ReleaseZ = z; ReleaseXx = xx; ReleaseYy = yy; ReleaseZz = zz;
        }
        public StructElementRelease Duplicate()
        {
            // Copies the flags through the constructor and the six stiffnesses, NaN included.
            return new StructElementRelease(ReleaseX, ReleaseY, ReleaseZ, ReleaseXx, ReleaseYy, ReleaseZz) { Sx = Sx, Sy = Sy, Sz = Sz, Sxx = Sxx, Syy = Syy, Szz = Szz };
        }
        public override string ToString()
        {
            string released = EncodedStringTable.GetString(28435);
            string fixedFlag = EncodedStringTable.GetString(27910);
            // One code per flag, in the order X, Y, Z, XX, YY, ZZ, with no separators.
            return (ReleaseX ? released : fixedFlag) + (ReleaseY ? released : fixedFlag) + (ReleaseZ ? released : fixedFlag) + (ReleaseXx ? released : fixedFlag) + (ReleaseYy ? released : fixedFlag) + (ReleaseZz ? released : fixedFlag);
        }
        public double[] getStiffness()
        {
            // Index order matches the flags, and unset values stay 0, e.g. only Sz = 5 gives [0,
            // 0, 5, 0, 0, 0].
            double[] values = new double[6];
            if (!double.IsNaN(Sx))
                values[0] = Sx;
            if (!double.IsNaN(Sy))
                values[1] = Sy;
            if (!double.IsNaN(Sz))
                values[2] = Sz;
            if (!double.IsNaN(Sxx))
                values[3] = Sxx;
            if (!double.IsNaN(Syy))
                values[4] = Syy;
            if (!double.IsNaN(Szz))
                values[5] = Szz;
            return values;
        }
    }
}
