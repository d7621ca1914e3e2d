/*
 * Base for 2D property wrappers; it holds the native property pointer and its owner. Dispose
 * releases the native object through ReleaseNative and suppresses finalization, so the release is
 * not repeated from the finalizer.
 */
using Pellenex;
using Pellenex.Data;
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace GsaAPI
{
  
  public partial class Prop2DBase : SidAblility, IDisposable
  {
    private object m_owner;
    private unsafe CProp2D* m_pWrapped;

    internal unsafe CProp2D* Wrapped()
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
