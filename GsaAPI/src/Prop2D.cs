using Pellenex;
using Pellenex.Data;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace GsaAPI
{
  /// <summary>
  /// Managed view of a native 2D element property.
  /// </summary>
  public class Prop2D : Prop2DBase
  {
    public Prop2D()
    {
    }

    internal unsafe Prop2D(CProp2D* prop2D, Object owner)
      : base(prop2D, owner)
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
      // Write-only. The RGB colour is converted to COLORREF before it is stored.
      set
      {
        CProp2D* cptr = Wrapped();
        uint m = Convert.ColourRGBToCOLORREF(value);
        NativeMethods.SetColour((NamedEntity*)cptr, m);
        GC.KeepAlive(this);
      }
    }
    
    ///<summary>
    /// The type of 2D property
    ///</summary>
    public unsafe Property2D_Type Type
    {
      get
      {
        // The native type and Property2D_Type are cast by numeric value, so their members must
        // stay aligned.
        CProp2D.PropType iType = NativeMethods.Prop2DGetType(Wrapped());
        GC.KeepAlive(this);
        return (Property2D_Type)iType;
      }
      set
      {
        NativeMethods.Prop2DSetType(Wrapped(), (CProp2D.PropType)value);
        GC.KeepAlive(this);
      }
    }
    
    public unsafe SupportType SupportType
    {
      get
      {
        // Support type goes through explicit mapping helpers instead of a cast, so the managed and
        // native enum values may differ.
        SupportType iReturn = NativeMethods.GetManagedSupportType(NativeMethods.Prop2DGetSupportType(Wrapped()));
        GC.KeepAlive(this);
        return iReturn;
      }
      set
      {
        CProp2D* cptr = Wrapped();
        CProp2D.SupType iSupportType = NativeMethods.GetNativeSupportType(value);
        NativeMethods.Prop2DSetSupportType(cptr, iSupportType);
        GC.KeepAlive(this);
      }
    }
    
    ///<summary>
    /// The reference edge of the property
    ///</summary>
    public unsafe int ReferenceEdge
    {
      get
      {
        int x = NativeMethods.Prop2DGetReferenceEdge(Wrapped());
        GC.KeepAlive(this);
        return x;
      }
      set
      {
        // Only edges 1 to 4 are accepted. For example, 0 or 5 throws and the native value is left
        // unchanged.
        if((value >= 1) && (value <= 4))
        {
          NativeMethods.Prop2DSetReferenceEdge(Wrapped(), value);
          GC.KeepAlive(this);
        }
        else
        {throw new ArgumentException("The reference edge must be in the range of 1 to 4.");
        }
      }
    }
    
    ///<summary>
    /// The Axis property number used
    ///</summary>
    public unsafe int AxisProperty
    {
      get
      {
        // The getter dereferences a native reference, while the setter goes through a setter call.
        int x = *NativeMethods.Prop2DGetAxisPropertyRef(Wrapped());
        GC.KeepAlive(this);
        return x;
      }
      set
      {
        NativeMethods.Prop2DSetAxisProperty(Wrapped(), value);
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
        MatType x = NativeMethods.Prop2DGetMaterialType(Wrapped());
        GC.KeepAlive(this);
        return (MaterialType)x;
      }
      set
      {
        NativeMethods.Prop2DSetMaterialType(Wrapped(), (MatType)value);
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
        int x = *NativeMethods.Prop2DGetMaterialGradeRef(Wrapped());
        GC.KeepAlive(this);
        return x;
      }
      set
      {
        NativeMethods.Prop2DSetMaterialGrade(Wrapped(), value);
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
        int x = *NativeMethods.Prop2DGetMaterialAnalysisRef(Wrapped());
        GC.KeepAlive(this);
        return x;
      }
      set
      {
        NativeMethods.Prop2DSetMaterialAnalysis(Wrapped(), value);
        GC.KeepAlive(this);
      }
    }
    
    ///<summary>
    /// The offset applied to the Z axis position when applying
    /// corrections to the thickness of the element
    ///</summary>
    public unsafe double AdditionalOffsetZ
    {
      get
      {
        // Read-only. It is the Z component of the native offset.
        double x = NativeMethods.GetOffsetZ(NativeMethods.Prop2DGetOffset(Wrapped()));
        GC.KeepAlive(this);
        return x;
      }
    }
    
    ///<summary>
    /// Modifications to the properties of the 2d elements
    ///</summary>
    public Prop2DModifier PropertyModifier
    {get{return new Prop2DModifier(this);}
    }
    ///<summary>
    /// Returns the type of the element property
    ///</summary>
    public unsafe string TypeAsString()
    {
      // Formats the value through the Property2D_Type enum name.
      CProp2D.PropType iType = NativeMethods.Prop2DGetType(Wrapped());
      string s = ((Property2D_Type)iType).ToString();
      GC.KeepAlive(this);
      return s;
    }
    ///<summary>
    /// Returns the material type of the 2d element
    ///</summary>
    public unsafe string MaterialTypeAsString()
    {
      MatType x = NativeMethods.Prop2DGetMaterialType(Wrapped());
      // The text is the MaterialType member name.
      string s = ((MaterialType)x).ToString();
      GC.KeepAlive(this);
      return s;
    }
  }
}
