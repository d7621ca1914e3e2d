/*
 * Wraps a native annotation pointer with an optional owner; an ownerless wrapper frees the native
 * annotation itself on Dispose or finalization, and Colour converts a value read from native
 * memory.
 */
using Pellenex;
using System;
using System.Runtime.ExceptionServices;

namespace GsaAPI
{
  public class AnnotationBase : IDisposable
  {
    private object m_owner;
    private unsafe Pellenex.Annotation* m_pWrapped;

    internal unsafe Pellenex.Annotation* Wrapped()
    {
      return m_pWrapped;
    }

    internal unsafe AnnotationBase(Pellenex.Annotation* wrapped, object owner)
    {
      m_owner = owner;
      m_pWrapped = wrapped;
    }

    ~AnnotationBase()
    {
      Dispose(false);
    }

    /// <summary>
    /// Frees nothing when an owner was given; otherwise it destroys and deletes the annotation
    /// once, and clearing the pointer makes later Dispose calls and the finalizer do nothing.
    /// </summary>
    private unsafe void DestroyNative()
    {
      if (m_owner == null)
      {
        Pellenex.Annotation* annotation = m_pWrapped;
        if (annotation != null)
        {
          Module1.DestroyAnnotation(annotation);
          Module1.delete((void*)annotation, 72ul);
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

  public class Annotation : AnnotationBase
  {
    internal unsafe Annotation(Pellenex.Annotation* _annotation, object owner) : base(_annotation, owner) { }

    public unsafe System.ValueType Colour
    {
      get
      {
        // Reinterprets the start of the native annotation as a uint and converts it; GC.KeepAlive
        // stops the finalizer from freeing the native object while the conversion still reads it.
        System.ValueType valueType = Convert.COLORREFtoColour((uint*)this.Wrapped());
        GC.KeepAlive((object)this);
        return valueType;
      }
    }
  }
}
