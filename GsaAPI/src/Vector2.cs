/*
 * Read-only pair of X and Y, built either empty with both at zero or from a native two-value
 * array.
 */
namespace GsaAPI
{
    public class Vector2
    {
        private double x;
        private double y;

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

        internal Vector2()
        {
        }

        /// <summary>
        /// Copies a native 2-vector (X then Y).
        /// </summary>
        internal unsafe Vector2(double* xy)
        {
            this.x = xy[0];
            this.y = xy[1];
        }
    }
}
