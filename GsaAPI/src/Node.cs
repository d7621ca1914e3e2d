/*
 * Exposes a native node through managed properties. Each accessor fetches the wrapped native
 * pointer, makes one native call, and then calls GC.KeepAlive so the wrapper stays reachable until
 * that call returns. Position and Restraint return wrapper objects that receive this node as their
 * owner. Colour is write-only: the RGB value is converted to a COLORREF before it is stored
 * natively.
 */
using Pellenex;
using Pellenex.Data;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace GsaAPI
{
  public class Node : NodeBase
  {
    public Node()
    {
    }

    /// <summary>
    /// Wraps an existing native node; both the pointer and the owner go to the base class.
    /// </summary>
    internal unsafe Node(CNode* node, Object owner)
      : base(node, owner)
    {
    }
    
    ///<summary>
    /// The name of the node data item
    ///</summary>
    public unsafe string Name
    {
      get
      {
        string x = new string(NativeMethods.GetStringBuffer((ATL.NativeString*)NativeMethods.GetNameString((NamedEntity*)Wrapped())));
        GC.KeepAlive(this);
        return x;
      }
    }
    
    ///<summary>
    /// The Axis property number used
    ///</summary>
    public unsafe int AxisProperty
    {
      get
      {
        // Property numbers are read and written as plain integers, and no range check is done on
        // the managed side.
        int x = NativeMethods.NodeGetAxisProperty(Wrapped());
        GC.KeepAlive(this);
        return x;
      }
      set
      {
        NativeMethods.NodeSetAxisProperty(Wrapped(), value);
        GC.KeepAlive(this);
      }
    }
    
    ///<summary>
    /// The spring property number used
    ///</summary>
    public unsafe int SpringProperty
    {
      get
      {
        int x = NativeMethods.NodeGetSpringProperty(Wrapped());
        GC.KeepAlive(this);
        return x;
      }
      set
      {
        NativeMethods.NodeSetSpringProperty(Wrapped(), value);
        GC.KeepAlive(this);
      }
    }
    
    ///<summary>
    /// The mass property number used
    ///</summary>
    public unsafe int MassProperty
    {
      get
      {
        int x = NativeMethods.NodeGetMassProperty(Wrapped());
        GC.KeepAlive(this);
        return x;
      }
      set
      {
        NativeMethods.NodeSetMassProperty(Wrapped(), value);
        GC.KeepAlive(this);
      }
    }
    
    ///<summary>
    /// The damper property number used
    ///</summary>
    public unsafe int DamperProperty
    {
      get
      {
        int x = NativeMethods.NodeGetDamperProperty(Wrapped());
        GC.KeepAlive(this);
        return x;
      }
      set
      {
        NativeMethods.NodeSetDamperProperty(Wrapped(), value);
        GC.KeepAlive(this);
      }
    }
    
    ///<summary>
    /// Position of the node
    ///</summary>
    public unsafe Vector3 Position
    {get{return new Vector3(NativeMethods.NodeGetPosition(Wrapped()), this);}
    }
    
    /// <summary>
    /// Set-only. The boxed colour value is converted to a COLORREF integer before the native call;
    /// no getter exists, so the colour cannot be read back through this wrapper.
    /// </summary>
    public unsafe ValueType Colour
    {set
      {
        CNode* cptr = Wrapped();
        uint m = Convert.ColourRGBToCOLORREF(value);
        NativeMethods.SetColour((NamedEntity*)cptr, m);
      }
    }
    
    ///<summary>
    /// Node restraints
    ///</summary>
    public unsafe NodalRestraint Restraint
    {
      get
      {
        // The raw native restraint pointer is wrapped together with this node as its owner, rather
        // than being returned directly.
        Vbool6* x = NativeMethods.NodeGetRestraint(Wrapped());
        GC.KeepAlive(this);
        return new NodalRestraint(x, this);
      }
    }
  }
}
