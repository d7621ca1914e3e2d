/*
 * Wraps a 32-byte native block and exposes its first double as X.
 */
namespace GsaAPI
{
    using Pellenex.Data;
    using std;
    using System.Security;

    public class Vector3 : NativeWrapper
    {
        internal unsafe Vector3(OpaqueBlock32B* pWrap, object owner) : base(pWrap, owner)
        {
        }

        /// <summary>
        /// Allocates its own block with no owner, so disposing this instance frees it.
        /// </summary>
        public unsafe Vector3() : base((OpaqueBlock32B*) Module1.@new(32UL), null)
        {
        }

        unsafe public double X
        {
            get
            {
                return *(double*) base.Wrapped();
            }
            set
            {
                *(double*) base.Wrapped() = value;
            }
        }
    }
}
