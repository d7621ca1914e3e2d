using Pellenex;
using Pellenex.Data;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace GsaAPI
{
  /// <summary>
  /// Managed view of a native 3D element property.
  /// </summary>
  public class Prop3D : Prop3DBase
  {
    public Prop3D()
    {
    }

    internal unsafe Prop3D(CProp3D* prop3D, Object owner)
      : base(prop3D, owner)
    {
    }
    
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
    /// The colour of the property
    ///</summary>
    public unsafe ValueType Colour
    {
      // Write-only. The colour is converted to COLORREF before it is stored.
      set
      {
        CProp3D* cptr = Wrapped();
        uint m = Convert.ColourRGBToCOLORREF(value);
        NativeMethods.SetColour((NamedEntity*)cptr, m);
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
        int x = NativeMethods.Prop3DGetAxisProperty(Wrapped());
        GC.KeepAlive(this);
        return x;
      }
      set
      {
        NativeMethods.Prop3DSetAxisProperty(Wrapped(), value);
        GC.KeepAlive(this);
      }
    }
    
    ///<summary>
    /// The material type of the property
    ///</summary>
    public unsafe MaterialType MaterialType
    {
      get
      {
        // The native and managed material type enums are cast by numeric value.
        MatType x = NativeMethods.Prop3DGetMaterialType(Wrapped());
        GC.KeepAlive(this);
        return (MaterialType)x;
      }
      set
      {
        NativeMethods.Prop3DSetMaterialType(Wrapped(), (MatType)value);
        GC.KeepAlive(this);
      }
    }
    
    ///<summary>
    /// The material grade property number used
    ///</summary>
    public unsafe int MaterialGradeProperty
    {
      get
      {
        // The grade is read through a native reference, while analysis is read through a getter
        // call.
        int x = *NativeMethods.Prop3DGetMaterialGradeRef(Wrapped());
        GC.KeepAlive(this);
        return x;
      }
      set
      {
        NativeMethods.Prop3DSetMaterialGrade(Wrapped(), value);
        GC.KeepAlive(this);
      }
    }
    
    ///<summary>
    /// The material analysis property number used
    ///</summary>
    public unsafe int MaterialAnalysisProperty
    {
      get
      {
        int x = NativeMethods.Prop3DGetMaterialAnalysis(Wrapped());
        GC.KeepAlive(this);
        return x;
      }
      set
      {
        NativeMethods.Prop3DSetMaterialAnalysis(Wrapped(), value);
        GC.KeepAlive(this);
      }
    }
    
    ///<summary>
    /// Returns the material type of the element
    ///</summary>
    public unsafe string MaterialTypeAsString()
    {
      // The text comes from MaterialType member names.
      MatType x = NativeMethods.Prop3DGetMaterialType(Wrapped());
      string s = ((MaterialType)x).ToString();
      GC.KeepAlive(this);
      return s;
    }
  }
}
