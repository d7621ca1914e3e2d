/*
 * Carries six read-only flags named X, Y, Z, XX, YY and ZZ, and converts them to and from the
 * native Vbool6 through Module1 accessor calls. Values are fixed at construction; FromGsa reads a
 * native value into a new instance and ToGsa writes one into caller-supplied native storage.
 */
namespace GsaAPI
{
    using System.Runtime.InteropServices;

    public class Bool6
    {
        private bool x;
        private bool xx;
        private bool y;
        private bool yy;
        private bool z;
        private bool zz;

        public bool X
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.x;
            }
        }

        public bool XX
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.xx;
            }
        }

        public bool Y
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.y;
            }
        }

        public bool YY
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.yy;
            }
        }

        public bool Z
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.z;
            }
        }

        public bool ZZ
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.zz;
            }
        }

        internal Bool6()
        {
        }

        /// <summary>
        /// Parameters run X, Y, Z then XX, YY, ZZ, not in field declaration order, and both
        /// conversions below rely on this order.
        /// </summary>
        public Bool6([MarshalAs(UnmanagedType.U1)] bool x, [MarshalAs(UnmanagedType.U1)] bool y, [MarshalAs(UnmanagedType.U1)] bool z, [MarshalAs(UnmanagedType.U1)] bool xx, [MarshalAs(UnmanagedType.U1)] bool yy, [MarshalAs(UnmanagedType.U1)] bool zz)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.xx = xx;
            this.yy = yy;
            this.zz = zz;
        }

        internal static unsafe Bool6 FromGsa(Pellenex.Vbool6* value)
        {
            // Each accessor feeds one position, so cmk supplies X, cml Y, cmm Z, cmn XX, cmo YY
            // and cmp ZZ.
            return new Bool6(Module1.cmk(value), Module1.cml(value), Module1.cmm(value), Module1.cmn(value), Module1.cmo(value), Module1.cmp(value));
        }

        internal static unsafe Pellenex.Vbool6* ToGsa(Pellenex.Vbool6* m, Bool6 value)
        {
            // m must already point to native storage; it is filled in place and the same pointer
            // is returned.
            Module1.cmj(m, value.x, value.y, value.z, value.xx, value.yy, value.zz);
            return m;
        }
    }
}
