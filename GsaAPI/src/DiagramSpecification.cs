/*
 * Wraps a native diagram specification pointer with an optional owner, sends both Dispose and
 * finalization through DestroyNative, and exposes the list definition as a managed string copied
 * from native text.
 */
using Pellenex;
using System;
using System.Runtime.ExceptionServices;

namespace GsaAPI
{
  public partial class DiagramSpecificationBase : IDisposable
  {
    private object m_owner;
    private unsafe Pellenex.DiagramSpecification* m_pWrapped;

    internal unsafe Pellenex.DiagramSpecification* Wrapped()
    {
      return m_pWrapped;
    }

    internal unsafe DiagramSpecificationBase(Pellenex.DiagramSpecification* wrapped, object owner)
    {
      m_owner = owner;
      m_pWrapped = wrapped;
    }

    ~DiagramSpecificationBase()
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

  public class DiagramSpecification : DiagramSpecificationBase
  {
    public DiagramSpecification () : base()
    {
    }

   internal unsafe DiagramSpecification (Pellenex.DiagramSpecification* specification, object owner)
      : base (specification, owner)
    {
    }

    public unsafe string ListDefinition
    {
      get
      {
        // Treats the wrapped pointer itself as a native string, copies its buffer into a new
        // managed string, and keeps this wrapper alive until the copy is done.
        string stdstring = new string(Module1.GetStringBuffer((ATL.NativeString*)this.Wrapped()));
        GC.KeepAlive((object)this);
        return stdstring;
      }
    }
  }
}
