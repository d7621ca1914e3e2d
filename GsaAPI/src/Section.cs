using Pellenex;
using Pellenex.Data;
using Pellenex.Data.Design;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace GsaAPI
{
  /// <summary>
  /// Managed view of a native beam section. Material and geometry values are read from component 0
  /// only.
  /// </summary>
  public class Section : SectionBase
  {
    internal unsafe Section(CSection* section, Object owner)
      : base(section, owner)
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
    
    public unsafe ValueType Colour
    {
      set
      {
        CSection* cptr = Wrapped();
        uint m = Convert.ColourRGBToCOLORREF(value);
        NativeMethods.SetColour((NamedEntity*)cptr, m);
        GC.KeepAlive(this);
      }
    }
    
    ///<summary>
    /// The material type of the section
    ///</summary>
    public unsafe MaterialType MaterialType
    {
      get
      {
        // Index 0 selects the first component. Other components cannot be reached through this
        // property.
        MatType x = NativeMethods.SectionGetMaterialType(Wrapped(), 0);
        GC.KeepAlive(this);
        return (MaterialType)x;
      }
      set
      {
        NativeMethods.SectionSetMaterialType(Wrapped(), (MatType)value, 0);
        GC.KeepAlive(this);
      }
    }
    
    ///<summary>
    /// The reference top/left point offset of the section.
    ///</summary>
    public unsafe BasicOffset BasicOffset
    {
      get
      {
        BasicOffset result;
        // Maps each native reference point to the matching BasicOffset member.
        switch (NativeMethods.GetReferencePoint(NativeMethods.SectionGetOffset(Wrapped())))
        {
          case RefPt._Centroid: result = GsaAPI.BasicOffset.Centroid; break;
          case RefPt._TopLeft: result = GsaAPI.BasicOffset.TopLeft; break;
          case RefPt._Top: result = GsaAPI.BasicOffset.Top; break;
          case RefPt._TopRight: result = GsaAPI.BasicOffset.TopRight; break;
          case RefPt._Left: result = GsaAPI.BasicOffset.Left; break;
          case RefPt._Right: result = GsaAPI.BasicOffset.Right; break;
          case RefPt._BottomLeft: result = GsaAPI.BasicOffset.BottomLeft; break;
          case RefPt._Bottom: result = GsaAPI.BasicOffset.Bottom; break;
          case RefPt._BottomRight: result = GsaAPI.BasicOffset.BottomRight; break;
          // Any reference point not listed above throws, so new native values must be added to
          // this switch.
          default: throw new System.ArgumentException("Invalid RefPt");
        }
        GC.KeepAlive(this);
        return result;
      }
    }
    
    ///<summary>
    /// The material grade property number used
    ///</summary>
    public unsafe int MaterialGradeProperty
    {
      get
      {
        // The getter reads through the section, while the setter writes to component 0 directly.
        int x = NativeMethods.SectionGetMaterialGrade(Wrapped(), 0);
        GC.KeepAlive(this);
        return x;
      }
      set
      {
        NativeMethods.ComponentSetMaterialGrade(NativeMethods.SectionGetComponent(Wrapped(), 0), value);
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
        int x = NativeMethods.SectionGetMaterialAnalysis(Wrapped(), 0);
        GC.KeepAlive(this);
        return x;
      }
      set
      {
        NativeMethods.ComponentSetMaterialAnalysis(NativeMethods.SectionGetComponent(Wrapped(), 0), value);
        GC.KeepAlive(this);
      }
    }
    
    ///<summary>
    /// The section pool that the section is a part of
    ///</summary>
    public unsafe int Pool
    {
      get
      {
        int x = NativeMethods.SectionGetPool(Wrapped());
        GC.KeepAlive(this);
        return x;
      }
      set
      {
        NativeMethods.SectionSetPool(Wrapped(), value);
        GC.KeepAlive(this);
      }
    }
    
    ///<summary>
    /// The Y-Axis offset that has been applied to the section. This value is
    /// added to the offset defined by the <see cref="BasicOffset"/> property
    ///</summary>
    public unsafe double AdditionalOffsetY
    {
      get
      {
        // Read-only. It is the Y component of the section offset.
        double x = NativeMethods.GetOffsetY(NativeMethods.SectionGetOffset(Wrapped()));
        GC.KeepAlive(this);
        return x;
      }
    }
    
    ///<summary>
    /// The offset defined in the z axis of the section. Applies an offset to
    /// the member when analysed.
    ///</summary>
    public unsafe double AdditionalOffsetZ
    {
      get
      {
        double x = NativeMethods.GetOffsetZ(NativeMethods.SectionGetOffset(Wrapped()));
        GC.KeepAlive(this);
        return x;
      }
    }
    ///<summary>
    /// Returns the material type of the section
    ///</summary>
    public unsafe string MaterialTypeAsString()
    {
      MatType x = NativeMethods.SectionGetMaterialType(Wrapped(), 0);
      // The text uses MaterialType_duplicate1, which differs from the enum used by the 2D and 3D
      // properties.
      string s = ((MaterialType_duplicate1)x).ToString();
      GC.KeepAlive(this);
      return s;
    }
    ///<summary>
    /// Retrieves the section properties
    ///</summary>
    public SectionProperties Properties()
    {
      // Returns a live view. Each value is read from native data when it is accessed.
      return new SectionProperties(this);
    }
  }
}
