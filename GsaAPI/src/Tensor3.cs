/*
 * Read-only tensor of six components, XX, YY, ZZ, XY, YZ and ZX, filled from a native block by
 * index or left at zero.
 */
namespace GsaAPI
{
    using std;
    using System.Runtime.CompilerServices;
    using System.Security;

    public class Tensor3
    {
        private double xx;
        private double xy;
        private double yy;
        private double yz;
        private double zx;
        private double zz;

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

        public double YY
        {
            get
            {
                return this.yy;
            }
        }

        public double YZ
        {
            get
            {
                return this.yz;
            }
        }

        public double ZX
        {
            get
            {
                return this.zx;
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
        /// Native indices run diagonal first: 0 to 2 give XX, YY, ZZ and 3 to 5 give XY, YZ, ZX,
        /// which differs from the order of the properties, so index 3 lands in XY.
        /// </summary>
        internal unsafe Tensor3(OpaqueBlock128* tDouble3)
        {
            this.xx = *Module1.cgl(tDouble3, 0);
            this.yy = *Module1.cgl(tDouble3, 1);
            this.zz = *Module1.cgl(tDouble3, 2);
            this.xy = *Module1.cgl(tDouble3, 3);
            this.yz = *Module1.cgl(tDouble3, 4);
            this.zx = *Module1.cgl(tDouble3, 5);
        }

        /// <summary>
        /// All six components stay zero.
        /// </summary>
        internal Tensor3()
        {
        }
    }
}
