/*
 * Wraps a native grid line, exposing its entity name as the label and deriving its shape from one
 * native attribute.
 */
using Pellenex.Data;
using System;
using System.Runtime.ExceptionServices;

namespace GsaAPI
{
  public partial class GridLineBase : SidAblility, IDisposable
  {
    private object m_owner;
    private unsafe CGridLine* m_pWrapped;

    internal unsafe CGridLine* Wrapped()
    {
      return m_pWrapped;
    }

    ~GridLineBase()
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

  public class GridLine : GridLineBase
  {
    internal unsafe GridLine (CGridLine* gridLine, object owner)
      : base (gridLine, owner)
    {
    }

    public unsafe string Label
    {
      get
      {
        // The label is read with the same entity-name accessor that other wrappers use for Name.
        string stdstring = new string(Module1.GetStringBuffer((ATL.NativeString*)Module1.GetEntityName((Pellenex.NamedEntity*)this.Wrapped())));
        GC.KeepAlive((object)this);
        return stdstring;
      }
    }

    public unsafe GridLineShape Shape
    {
      get
      {
        // Reads attribute 1 of slot 0: zero gives Line and any other value gives Arc, so for
        // example 2 still reads as Arc.
        return (Module1.GetEntityAttribute((Pellenex.BaseEntity*)this.Wrapped(), 0, 1u) == 0u) ? GridLineShape.Line : GridLineShape.Arc;
      }
    }
      
  }
}
