/*
 * Mirrors an 8-byte native owning pointer to a rebar material. MoveFrom transfers ownership
 * between two holders, and FreeNative hands deletion to native code.
 */
using Pellenex.Data.Design;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace std
{
  
  [StructLayout(LayoutKind.Sequential, Size = 8)]
  [NativeCppClass]
  internal struct NativeRebarPointer
  {
    private long _pointer;

    [SpecialName]
    public static unsafe void MoveFrom(NativeRebarPointer* target, NativeRebarPointer* source)
    {
      // A null target makes the call do nothing, and the source keeps its pointer. Otherwise the
      // source is zeroed before the target takes the pointer, so only one holder owns the rebar
      // afterwards.
      if (target != null)
      {
        CMatRebar* rebar = (CMatRebar*)source->_pointer;
        source->_pointer = 0L;
        target->_pointer = (long)rebar;
      }
    }

    [SpecialName]
    public static unsafe void FreeNative(NativeRebarPointer* pointer)
    {
      NativeMethods.DeleteRebar(pointer);
    }
  }
}
