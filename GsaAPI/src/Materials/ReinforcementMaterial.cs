/*
 * Wraps a native rebar material record for managed callers. Its name is read from native memory on
 * each access, while the two design-code strings are held only on the managed side.
 */
using Pellenex;
using Pellenex.Data;
using Pellenex.Data.Design;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace GsaAPI.Materials
{
  public class ReinforcementMaterial : ReinforcementMaterialBase
  {
    /// <summary>
    /// The two design-code strings live only in these managed fields; nothing shown passes them to
    /// the native record, so setting them leaves the native material unchanged.
    /// </summary>
    internal string _concretedesignCode;
    internal string _steeldesignCode;
    internal unsafe ReinforcementMaterial(CMatRebar* material, Object owner)
      : base(material, owner)
    {
    }
    internal String ConcreteDesignCode
    {
      get{return _concretedesignCode;}
      set{_concretedesignCode = value;}
    }

    internal String SteelDesignCode
    {
      get{return _steeldesignCode;}
      set{_steeldesignCode = value;}
    }
    
    ///<summary>
    /// The name of the reinforcement material
    ///</summary>
    public unsafe string Name
    {
      get
      {
        // The native name buffer is copied into a new managed string, so the returned value does
        // not depend on the native buffer afterwards.
        string x = new string(NativeMethods.GetStringBuffer((ATL.NativeString*)NativeMethods.GetNameString((NamedEntity*)Wrapped())));
        // Keeps this wrapper reachable until the native read has returned, so the garbage
        // collector cannot treat it as dead while its native pointer is still in use.
        GC.KeepAlive(this);
        return x;
      }
    }
  }
}
