/*
 * A three-component value holding X, Y and Z, read-only to callers; library code can overwrite all
 * three at once through Set.
 */
namespace GsaAPI
{
    public class Double3
    {
        private double x;
        private double y;
        private double z;

        public double X
        {
            get
            {
                return this.x;
            }
        }

        public double Y
        {
            get
            {
                return this.y;
            }
        }

        public double Z
        {
            get
            {
                return this.z;
            }
        }

        /// <summary>
        /// Leaves all three components at zero until Set is called.
        /// </summary>
        internal Double3()
        {
        }

        /// <summary>
        /// The public constructor fixes the values; no public member changes them afterwards.
        /// </summary>
        public Double3(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        internal void Set(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }
}
