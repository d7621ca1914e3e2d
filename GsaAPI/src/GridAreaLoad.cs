/*
 * Wraps a native grid area load. Properties shared by grid loads, namely projection, load case,
 * axis, grid surface and direction, cast the pointer to the grid-load base and use the shared
 * grid-load accessors, while the pressure value, polyline reference and shape use area-specific
 * accessors on the pointer as it is. Each native call is followed by GC.KeepAlive so the wrapper
 * cannot be finalized while native code still uses its pointer.
 */
using Pellenex.Data;
using Pellenex.Data.Design;
using System;
using System.Runtime.ExceptionServices;

namespace GsaAPI
{
  public partial class GridAreaLoadBase : SidAblility, IDisposable
  {
    private object m_owner;
    private unsafe CGridAreaLoad* m_pWrapped;

    internal unsafe CGridAreaLoad* Wrapped()
    {
      return m_pWrapped;
    }

    ~GridAreaLoadBase()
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

  public class GridAreaLoad : GridAreaLoadBase
  {
    public GridAreaLoad() : base() { }
      
    internal unsafe GridAreaLoad(Pellenex.Data.CGridAreaLoad* gridAreaLoad, object owner) : base(gridAreaLoad, owner) { }

    public unsafe bool IsProjected
    {
      get
      {
        bool isProjection = Module1.GetGridLoadProjected((CGridLoadBase*)this.Wrapped());
        GC.KeepAlive((object)this);
        return isProjection;
      }
      set
      {
        Module1.SetGridLoadProjected((CGridLoadBase*)this.Wrapped(), value);
        GC.KeepAlive((object)this);
      }
    }

    public unsafe double Value
    {
      get
      {
        // Reads the native pressure of the area; the setter writes it back with no range check, so
        // zero or negative values pass straight through.
        double pressure = Module1.GetGridAreaPressure(this.Wrapped());
        GC.KeepAlive((object)this);
        return pressure;
      }
      set
      {
        Module1.SetGridAreaPressure(this.Wrapped(), value);
        GC.KeepAlive((object)this);
      }
    }

    public unsafe int Case
    {
      get
      {
        int freeEntsCase = Module1.GetGridLoadCase((CGridLoadBase*)this.Wrapped());
        GC.KeepAlive((object)this);
        return freeEntsCase;
      }
      set
      {
        Module1.SetGridLoadCase((CGridLoadBase*)this.Wrapped(), value);
        GC.KeepAlive((object)this);
      }
    }

    public unsafe int AxisProperty
    {
      get
      {
        int axisProp = Module1.GetGridLoadAxis((CGridLoadBase*)this.Wrapped());
        GC.KeepAlive((object)this);
        return axisProp;
      }
      set
      {
        Module1.SetGridLoadAxis((CGridLoadBase*)this.Wrapped(), value);
        GC.KeepAlive((object)this);
      }
    }

    public unsafe int GridSurface
    {
      get
      {
        int surface = Module1.GetGridLoadSurface((CGridLoadBase*)this.Wrapped());
        GC.KeepAlive((object)this);
        return surface;
      }
      set
      {
        Module1.SetGridLoadSurface((CGridLoadBase*)this.Wrapped(), value);
        GC.KeepAlive((object)this);
      }
    }

    public unsafe int PolyLineReference
    {
      get
      {
        // Holds the polyline as an integer reference, not the polyline itself; the setter stores
        // whatever number it is given.
        int polyline = Module1.GetGridAreaPolyline(this.Wrapped());
        GC.KeepAlive((object)this);
        return polyline;
      }
      set
      {
        Module1.SetGridAreaPolyline(this.Wrapped(), value);
        GC.KeepAlive((object)this);
      }
    }

    public unsafe Direction Direction
    {
      get
      {
        // Casts between the native and managed Direction enumerations by number, so their member
        // values must stay aligned.
        Direction direction = (Direction)Module1.GetGridLoadDirection((CGridLoadBase*)this.Wrapped());
        GC.KeepAlive((object)this);
        return direction;
      }
      set
      {
        Module1.SetGridLoadDirection((CGridLoadBase*)this.Wrapped(), (Pellenex.Direction)value);
        GC.KeepAlive((object)this);
      }
    }

    public unsafe GridAreaPolyLineType Type
    {
      get
      {
        // Maps the native area shape to GridAreaPolyLineType by numeric cast; the setter casts
        // back the same way, so an undefined enum value reaches the native load unchanged.
        GridAreaPolyLineType areaPolyLineType = (GridAreaPolyLineType)Module1.GetGridAreaShape(this.Wrapped());
        GC.KeepAlive((object)this);
        return areaPolyLineType;
      }
      set
      {
        CGridAreaLoad.Shape shape = (CGridAreaLoad.Shape)value;
        Module1.SetGridAreaShape(this.Wrapped(), shape);
        GC.KeepAlive((object)this);
      }
    }

    public unsafe string Name
    {
      get
      {
        // Copies the native entity name into a new managed string on every read.
        string stdstring = new string(Module1.GetStringBuffer((ATL.NativeString*)Module1.GetEntityName((Pellenex.NamedEntity*)this.Wrapped())));
        GC.KeepAlive((object)this);
        return stdstring;
      }
    }

  }
}
