/*
 * Wraps a native triangle with an optional owner; the wrapper deletes ownerless triangles itself,
 * and Colour converts the value at the start of the native triangle.
 */
using Pellenex;
using System;
using System.Runtime.ExceptionServices;

namespace GsaAPI
{
  public class TriangleBase : IDisposable
  {
    private object m_owner;
    private unsafe Pellenex.Triangle* m_pWrapped;

    internal unsafe Pellenex.Triangle* Wrapped()
    {
      return m_pWrapped;
    }

    internal unsafe TriangleBase(Pellenex.Triangle* wrapped, object owner)
    {
      m_owner = owner;
      m_pWrapped = wrapped;
    }

    ~TriangleBase()
    {
      Dispose(false);
    }

    /// <summary>
    /// Skips freeing when an owner was given; otherwise it deletes the triangle once and nulls the
    /// pointer, so a repeated Dispose or the later finalizer does nothing.
    /// </summary>
    private unsafe void DestroyNative()
    {
      if (m_owner == null)
      {
        Pellenex.Triangle* triangle = m_pWrapped;
        if (triangle != null)
        {
          Module1.delete((void*)triangle, 104ul);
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

  public class Triangle : TriangleBase
  {
    internal unsafe Triangle(Pellenex.Triangle* triangle, object owner) : base(triangle, owner) { }

    public unsafe System.ValueType Colour
    {
      get
      {
        // GC.KeepAlive keeps the wrapper from being finalized, and the triangle from being freed,
        // before the colour conversion finishes.
        System.ValueType valueType = Convert.COLORREFtoColour((uint*)this.Wrapped());
        GC.KeepAlive((object)this);
        return valueType;
      }
    }
  }
}
