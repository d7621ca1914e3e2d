/*
 * An 8-byte native reference layout whose Release hands the pointer straight to Module1.cjg for
 * cleanup.
 */
namespace ATL
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Size=8), NativeCppClass]
    internal struct NativeRef
    {
        private long value;

        [SpecialName]
        public static unsafe void Release(NativeRef* reference)
        {
            Module1.cjg(reference);
        }
    }
}
