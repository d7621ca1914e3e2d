/*
 * Read-only 2x2 tensor with separate XY and YX components; its only constructor is internal, so
 * code outside the library cannot create one, and all four components start at zero.
 */
namespace GsaAPI
{
    using System.Runtime.CompilerServices;
    using System.Security;

    public class Tensor2
    {
        private double xx;
        private double xy;
        private double yx;
        private double yy;

        public double XX
        {
            get
            {
                return this.xx;
            }
        }

        public double XY
        {
            get
            {
                return this.xy;
            }
        }

        public double YX
        {
            get
            {
                return this.yx;
            }
        }

        public double YY
        {
            get
            {
                return this.yy;
            }
        }

        internal Tensor2()
        {
        }
    }
}
