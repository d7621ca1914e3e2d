/*
 * Describes a 136-byte native section reference point as an opaque block whose single field only
 * sets alignment. Destruction is delegated entirely to native code.
 */
using Pellenex;
using Pellenex.Data;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace Pellenex.Data
{
  [StructLayout(LayoutKind.Sequential, Size = 136)]
  [NativeCppClass]
  internal struct CSecRefPoint
  {
    private long alignment;

    [SpecialName]
    public static unsafe void DestroyNative(CSecRefPoint* refPoint)
    {
      NativeMethods.DestroySecRefPoint(refPoint);
    }
  }
}
