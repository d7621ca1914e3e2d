/*
 * A 24-byte native vector layout whose copy and release go to Module1.bbv and Module1.bbc.
 */
namespace std
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Size=24), NativeCppClass]
    internal struct NativeVector
    {
        private long value;

        [SpecialName]
        public static unsafe void CopyAssign(NativeVector* target, NativeVector* source)
        {
            // A null target skips the copy entirely.
            if (target != null)
            {
                Module1.bbv(target, source);
            }
        }

        [SpecialName]
        public static unsafe void Release(NativeVector* vector)
        {
            Module1.bbc(vector);
        }
    }
}
