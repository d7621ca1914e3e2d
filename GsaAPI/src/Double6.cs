/*
 * A six-component value of X, Y, Z and XX, YY, ZZ, read-only to callers; it can be built from
 * arguments or from a pointer to six native doubles, and library code can refill it through Set.
 */
namespace GsaAPI
{
    public class Double6
    {
        private double x;
        private double xx;
        private double y;
        private double yy;
        private double z;
        private double zz;

        public double X
        {
            get
            {
                return this.x;
            }
        }

        public double XX
        {
            get
            {
                return this.xx;
            }
        }

        public double Y
        {
            get
            {
                return this.y;
            }
        }

        public double YY
        {
            get
            {
                return this.yy;
            }
        }

        public double Z
        {
            get
            {
                return this.z;
            }
        }

        public double ZZ
        {
            get
            {
                return this.zz;
            }
        }

        /// <summary>
        /// All six components start at zero.
        /// </summary>
        internal Double6()
        {
        }

        /// <summary>
        /// Copies six native values, stored in X, Y, Z, XX, YY, ZZ order.
        /// </summary>
        internal unsafe Double6(double* values)
            : this(values[0], values[1], values[2], values[3], values[4], values[5])
        {
        }

        /// <summary>
        /// Arguments are positional in X, Y, Z, XX, YY, ZZ order rather than field declaration
        /// order, so new Double6(1, 2, 3, 4, 5, 6) yields Y = 2 and XX = 4.
        /// </summary>
        public Double6(double x, double y, double z, double xx, double yy, double zz)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.xx = xx;
            this.yy = yy;
            this.zz = zz;
        }

        /// <summary>
        /// Uses the same argument order as the constructor.
        /// </summary>
        internal void Set(double x, double y, double z, double xx, double yy, double zz)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.xx = xx;
            this.yy = yy;
            this.zz = zz;
        }
    }
}
