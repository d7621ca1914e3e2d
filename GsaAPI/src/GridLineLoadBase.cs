/*
 * Holds a native grid line load pointer and an owner, hands the pointer to the assembly through
 * Wrapped, and sends both Dispose and finalization to DestroyNative.
 */
using Pellenex.Data;
using System;
using System.Runtime.ExceptionServices;

namespace GsaAPI
{
  public partial class GridLineLoadBase : SidAblility, IDisposable
  {
    private object m_owner;
    private unsafe CGridLineLoad* m_pWrapped;

    internal unsafe CGridLineLoad* Wrapped()
    {
      return m_pWrapped;
    }

    ~GridLineLoadBase()
    {
      Dispose(false);
    }

    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose(bool disposing)
    {
      DestroyNative();
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize((object)this);
      GC.KeepAlive((object)this);
    }
  }
}
