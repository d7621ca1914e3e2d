/*
 * Native list layout of 360 bytes, of which only the first 8 are named; Destroy passes the list to
 * Module1.ckx.
 */
namespace Pellenex.Data
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Size=360), NativeCppClass]
    internal struct CEntList
    {
        private long value;

        [SpecialName]
        public static unsafe void Destroy(CEntList* list)
        {
            Module1.ckx(list);
        }
    }
}
