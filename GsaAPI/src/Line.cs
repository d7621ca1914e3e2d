/*
 * Wraps a native line with an optional owner; the wrapper deletes ownerless lines itself, and
 * Colour converts the value read from the start of the native line.
 */
using System;
using System.Runtime.ExceptionServices;
using Pellenex;

namespace GsaAPI
{
  public class LineBase : IDisposable
  {
    private object m_owner;
    private unsafe Pellenex.Line* m_pWrapped;

    internal unsafe Pellenex.Line* Wrapped()
    {
      return m_pWrapped;
    }

    internal unsafe LineBase(Pellenex.Line* wrapped, object owner)
    {
      m_owner = owner;
      m_pWrapped = wrapped;
    }

    ~LineBase()
    {
      Dispose(false);
    }

    /// <summary>
    /// Deletes nothing when an owner is set; otherwise it deletes the native line once and clears
    /// the pointer, so a later Dispose or the finalizer finds null and stops.
    /// </summary>
    private unsafe void DestroyNative()
    {
      if (m_owner == null)
      {
        Pellenex.Line* line = m_pWrapped;
        if (line != null)
        {
          Module1.delete((void*)line, 72ul);
          m_pWrapped = null;
        }
      }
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

  public class Line : LineBase
  {
    internal unsafe Line(Pellenex.Line* line, object owner) : base(line, owner) { }

    public unsafe System.ValueType Colour
    {
      get
      {
        System.ValueType valueType = Convert.COLORREFtoColour((uint*)this.Wrapped());
        GC.KeepAlive((object) this);
        return valueType;
      }
    }
  }
}
