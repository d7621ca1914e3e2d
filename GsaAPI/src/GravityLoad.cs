/*
 * Wraps a native gravity load: the base class holds the pointer and owner and sends Dispose and
 * finalization to DestroyNative, while GravityLoad reads the entity type, name and factor and
 * reads or writes the load case through gravity-specific Module1 accessors.
 */
using Pellenex.Data;
using Pellenex.Data.Design;
using System;
using System.Runtime.ExceptionServices;

namespace GsaAPI
{
  public partial class GravityLoadBase : SidAblility, IDisposable
  {
    private object m_owner;
    private unsafe CGravityLoad* m_pWrapped;

    internal unsafe CGravityLoad* Wrapped()
    {
      return m_pWrapped;
    }

    ~GravityLoadBase()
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

  public class GravityLoad : GravityLoadBase
  {
    public GravityLoad() : base() { }
      
    internal unsafe GravityLoad(Pellenex.Data.CGravityLoad* gravityLoad, object owner) : base(gravityLoad, owner) { }
      
    public unsafe EntityType EntityType
    {
      get
      {
        // Reads attribute 15 of slot 0 of the gravity load's entity set and converts that
        // selection type; there is no setter, so this class never changes the entity type.
        EntityType entityType = Module1.ConvertSelTypeToEntityType((Pellenex.SelType)(int)Module1.GetEntityAttribute((Pellenex.BaseEntity*)Module1.GetGravityLoadEntities(this.Wrapped()), 0, 15u));
        GC.KeepAlive((object)this);
        return entityType;
      }
    }

    public unsafe int Case
    {
      get
      {
        int freeEntsCase = Module1.GetGravityLoadCase(this.Wrapped());
        GC.KeepAlive((object)this);
        return freeEntsCase;
      }
      set
      {
        Module1.SetGravityLoadCase(this.Wrapped(), value);
        GC.KeepAlive((object)this);
      }
    }

    public unsafe Vector3 Factor
    {
      get
      {
        // Passes this wrapper as the second Vector3 argument together with the native factor,
        // instead of calling GC.KeepAlive afterwards.
        return new Vector3(Module1.GetGravityFactor(this.Wrapped()), (object)this);
      }
    }
    
    public unsafe string Name
    {
      get
      {
        string stdstring = new string(Module1.GetStringBuffer((ATL.NativeString*)Module1.GetEntityName((Pellenex.NamedEntity*)this.Wrapped())));
        GC.KeepAlive((object)this);
        return stdstring;
      }
    }
  }
}
