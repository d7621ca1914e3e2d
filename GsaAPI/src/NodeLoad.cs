using Pellenex;
using Pellenex.Data;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace GsaAPI
{
  /// <summary>
  /// Managed view of a native nodal load. Every property reads or writes the native load directly.
  /// </summary>
  public class NodeLoad : NodeLoadBase
  {
    public NodeLoad()
    {
    }

    internal unsafe NodeLoad(CNodeLoad* NodeLoad, Object owner)
      : base(NodeLoad, owner)
    {
    }
    
    ///<summary>
    /// The load case number
    ///</summary>
    public unsafe int Case
    {
      get
      {
        // Case is stored on the shared native load base, so the pointer is cast to that type.
        int x = NativeMethods.LoadGetCase((CLoadBase*)Wrapped());
        GC.KeepAlive(this);
        return x;
      }
      set
      {
        NativeMethods.LoadSetCase((CLoadBase*)Wrapped(), value);
        GC.KeepAlive(this);
      }
    }
    ///<summary>
    /// The Axis property number used
    ///</summary>
    public unsafe int AxisProperty
    {
      get
      {
        int x = NativeMethods.NodeLoadGetAxisProperty(Wrapped());
        GC.KeepAlive(this);
        return x;
      }
      set
      {
        NativeMethods.NodeLoadSetAxisProperty(Wrapped(), value);
        GC.KeepAlive(this);
      }
    }
    
    ///<summary>
    /// The direction in which the load is applied
    ///</summary>
    public unsafe Direction Direction
    {
      get
      {
        // The native and managed Direction enums are cast by numeric value, so their members must
        // stay in the same order.
        Pellenex.Direction x = NativeMethods.NodeLoadGetDirection(Wrapped());
        GC.KeepAlive(this);
        return (Direction)x;
      }
      set
      {
        // No validation is done here. Any integer cast to Direction is passed straight to native
        // code.
        NativeMethods.NodeLoadSetDirection(Wrapped(), (Pellenex.Direction)value);
        GC.KeepAlive(this);
      }
    }
    
    ///<summary>
    /// The value of the node load
    ///</summary>
    public unsafe double Value
    {
      get
      {
        double x = NativeMethods.NodeLoadGetValue(Wrapped());
        GC.KeepAlive(this);
        return x;
      }
      set
      {
        // The value is stored as given, with no sign or range check.
        NativeMethods.NodeLoadSetValue(Wrapped(), value);
        GC.KeepAlive(this);
      }
    }
    
    ///<summary>
    /// The name of the node load item
    ///</summary>
    public unsafe string Name
    {
      get
      {
        // Copies the native name into a new managed string.
        string x = new string(NativeMethods.GetStringBuffer((ATL.NativeString*)NativeMethods.GetNameString((NamedEntity*)Wrapped())));
        GC.KeepAlive(this);
        return x;
      }
    }
  }
}
