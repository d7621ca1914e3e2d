/*
 * Wraps a native CMatGlass material: the base class keeps the pointer and sends Dispose and
 * finalization to DestroyNative, while GlassMaterial reads the name from the native entity.
 */
using Pellenex.Data.Design;
using System;
using System.Runtime.ExceptionServices;

namespace GsaAPI
{
  public partial class GlassMaterialBase : SidAblility, IDisposable
  {
    private object m_owner;
    private unsafe CMatGlass* m_pWrapped;

    internal unsafe CMatGlass* Wrapped()
    {
      return m_pWrapped;
    }

    ~GlassMaterialBase()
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

namespace GsaAPI.Materials
{
  public class GlassMaterial : GlassMaterialBase
  {
    internal unsafe GlassMaterial (CMatGlass* material, object owner)
      : base (material, owner)
    {
    }

    /// <summary>
    /// The design code properties are plain managed fields of this wrapper; reading or writing them
    /// never reaches the native glass material.
    /// </summary>
    internal string ConcreteDesignCode
    {
      get
      {
        return _concretedesignCode;
      }

      set
      {
        _concretedesignCode = value;
      }
    }

    internal string SteelDesignCode
    {
      get
      {
        return _steeldesignCode;
      }

      set
      {
        _steeldesignCode = value;
      }
    }

    public unsafe string Name
    {
      get
      {
        // Copies the native entity name into a managed string on each read; GC.KeepAlive holds the
        // wrapper until the copy ends.
        string stdstring = new string(Module1.GetStringBuffer((ATL.NativeString*)Module1.GetEntityName((Pellenex.NamedEntity*)this.Wrapped())));
        GC.KeepAlive((object)this);
        return stdstring;
      }
    }
    internal string _concretedesignCode;
    internal string _steeldesignCode;
  }
}
