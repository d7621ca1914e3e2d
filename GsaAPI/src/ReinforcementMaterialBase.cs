/*
 * Base for reinforcement material wrappers; it holds the native rebar pointer and the owner
 * object. Dispose releases the native object through ReleaseNative and then suppresses
 * finalization, so the release is not repeated from the finalizer.
 */
using Pellenex;
using Pellenex.Data;
using Pellenex.Data.Design;
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace GsaAPI
{
  
  public partial class ReinforcementMaterialBase : SidAblility, IDisposable
  {
    private object m_owner;
    private unsafe CMatRebar* m_pWrapped;

    internal unsafe CMatRebar* Wrapped()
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
