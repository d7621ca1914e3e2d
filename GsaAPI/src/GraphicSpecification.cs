/*
 * Wraps a native graphic specification pointer with an optional owner, sends Dispose and
 * finalization through DestroyNative, and exposes its entities as a managed EntityList.
 */
using System;
using System.Runtime.ExceptionServices;
using Pellenex.Data;

namespace GsaAPI
{
  public partial class GraphicSpecificationBase : IDisposable
  {
    private object m_owner;
    private unsafe Pellenex.GraphicSpecification* m_pWrapped;

    internal unsafe Pellenex.GraphicSpecification* Wrapped()
    {
      return m_pWrapped;
    }

    internal unsafe GraphicSpecificationBase(Pellenex.GraphicSpecification* wrapped, object owner)
    {
      m_owner = owner;
      m_pWrapped = wrapped;
    }

    ~GraphicSpecificationBase()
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

  public class GraphicSpecification : GraphicSpecificationBase
  {
    public GraphicSpecification() : base() { }
      
    internal unsafe GraphicSpecification(Pellenex.GraphicSpecification* specification, object owner) : base(specification, owner) { }

    public unsafe EntityList Entities
    {
      get
      {
        // Treats the wrapped pointer as a native entity list and converts it to an EntityList,
        // keeping this wrapper alive until the conversion has finished reading native memory.
        EntityList list = Module1.ConvertEntListToEntityList((CEntList*)this.Wrapped());
        GC.KeepAlive((object)this);
        return list;
      }
    }
  }
}
