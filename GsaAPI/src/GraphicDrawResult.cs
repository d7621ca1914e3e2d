/*
 * Wraps a native graphic draw result that the wrapper deletes itself when it has no owner, and
 * exposes its contents as a read-only collection of Line wrappers.
 */
using Pellenex;
using Pellenex.Data;
using System;
using System.Collections.ObjectModel;
using System.Runtime.ExceptionServices;

namespace GsaAPI
{
  public class GraphicDrawResultBase : IDisposable
  {
    private object m_owner;
    private unsafe Pellenex.GraphicDrawResult* m_pWrapped;

    internal unsafe Pellenex.GraphicDrawResult* Wrapped()
    {
      return m_pWrapped;
    }

    ~GraphicDrawResultBase()
    {
      Dispose(false);
    }

    /// <summary>
    /// With no owner and a live pointer, hands the native result to DeleteGraphicDrawResult and
    /// clears the pointer, so later Dispose calls and the finalizer do nothing.
    /// </summary>
    private unsafe void DestroyNative()
    {
      if (m_owner == null)
      {
        Pellenex.GraphicDrawResult* drawResult = m_pWrapped;
        if (drawResult != null)
        {
          Module1.DeleteGraphicDrawResult(drawResult, 1u);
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

  public class GraphicDrawResult : GraphicDrawResultBase
  {
    public unsafe ReadOnlyCollection<Line> Lines
    {
      get
      {
        // Reinterprets the native result as a line container and passes this wrapper along to the
        // helper that builds the Line collection.
        return ContainerHelper.ConvertLineContainerToLineReadOnlyCollection((std.NativeBlock24Slot25*)this.Wrapped(), this);
      }
    }
  }
}
