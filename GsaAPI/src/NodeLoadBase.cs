/*
 * Base for node-load wrappers; it holds the native load pointer and its owner. Dispose releases
 * the native object through ReleaseNative and then suppresses finalization, so release does not
 * happen a second time from the finalizer.
 */
using Pellenex;
using Pellenex.Data;
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace GsaAPI
{
  
  public partial class NodeLoadBase : SidAblility, IDisposable
  {
    private object m_owner;
    private unsafe CNodeLoad* m_pWrapped;

    internal unsafe CNodeLoad* Wrapped()
    {
      return m_pWrapped;
    }

    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      ReleaseNative();
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
      GC.KeepAlive(this);
    }
  }
}
