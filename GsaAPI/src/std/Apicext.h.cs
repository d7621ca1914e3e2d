/*
 * Native-layout helpers: an 8-byte unique pointer that can hand its pointer to another, and an
 * allocator without state.
 */
namespace std
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Size=8), NativeCppClass]
    internal struct UniquePointer
    {
        private long value;

        [SpecialName]
        public static unsafe void MoveAssign(UniquePointer* target, UniquePointer* source)
        {
            if (target != null)
            {
                // Moves the pointer: source is zeroed and target takes the old value, so only one
                // of them holds it; with a null target nothing changes.
                Pellenex.Data.Design.CMatAlum* pointer = (Pellenex.Data.Design.CMatAlum*) (*(long*) source);
                *(long*) source = 0L;
                *(long*) target = (long) pointer;
            }
        }

        [SpecialName]
        public static unsafe void Destroy(UniquePointer* pointer)
        {
            Module1.ayr(pointer);
        }
    }

    [NativeCppClass]
    internal struct EmptyAllocator
    {
        [SpecialName]
        public static unsafe void CopyAssign(EmptyAllocator* target, EmptyAllocator* source)
        {
        }
    }
}
