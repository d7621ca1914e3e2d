/*
 * Wraps a native face thermal load: the base class holds the pointer and owner and sends Dispose
 * and finalization to DestroyNative, while the derived class reads and writes the name, entity
 * type, load case and uniform temperature through Module1 accessors, keeping the wrapper alive
 * after each native call.
 */
using System;
using System.Runtime.ExceptionServices;
using Pellenex.Data;

namespace GsaAPI
{
  public partial class FaceThermalLoadBase : SidAblility, IDisposable
  {
    private object m_owner;
    private unsafe CFaceThermalLoad* m_pWrapped;

    internal unsafe CFaceThermalLoad* Wrapped()
    {
      return m_pWrapped;
    }

    ~FaceThermalLoadBase()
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

  public partial class FaceThermalLoad : FaceThermalLoadBase
  {
    public unsafe FaceThermalLoad()
      : base()
    {
      // Sets the thermal type to uniform before the entity type and an empty entity list, so a new
      // load starts as a uniform temperature load on elements.
      Module1.SetThermalType(this.Wrapped(), CFaceThermalLoad.ThermalType.UNIFORM);
      this.EntityType = EntityType.Element;
      this.EntityList = "";
    }
    internal unsafe FaceThermalLoad(Pellenex.Data.CFaceThermalLoad* load, object owner)
      : base(load, owner)
      {
        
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

    public unsafe EntityType EntityType
    {
      get
      {
        // Reads attribute 15 of slot 0 of the load's entity set as a selection type and converts
        // it; only this class can set it, as the constructor does.
        EntityType entityType = Module1.ConvertSelTypeToEntityType((Pellenex.SelType)(int)Module1.GetEntityAttribute((Pellenex.BaseEntity*)Module1.GetLoadEntities((CLoadBase*)this.Wrapped()), 0, 15u));
        GC.KeepAlive((object)this);
        return entityType;
      }
      private set
      {
        Module1.SetEntityAttribute((Pellenex.BaseEntity*)Module1.GetLoadEntities((CLoadBase*)this.Wrapped()), 0, 15u, (uint)Module1.ConvertEntityTypeToSelType(value));
        GC.KeepAlive((object)this);
      }
    }
    
    public unsafe int Case
    {
      get
      {
        int freeEntsCase = Module1.GetLoadCase((CLoadBase*)this.Wrapped());
        GC.KeepAlive((object)this);
        return freeEntsCase;
      }
      set
      {
        Module1.SetLoadCase((CLoadBase*)this.Wrapped(), value);
        GC.KeepAlive((object)this);
      }
    }

    public unsafe double UniformTemperature
    {
      get
      {
        // Reads and writes temperature slot 0, the one slot this property uses for a uniform load.
        double temp = Module1.GetThermalTemperature(this.Wrapped(), 0);
        GC.KeepAlive((object)this);
        return temp;
      }
      set
      {
        Module1.SetThermalTemperature(this.Wrapped(), 0, value);
        GC.KeepAlive((object)this);
      }
    }
  }
}
