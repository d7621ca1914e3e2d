/*
 * Reads computed geometric properties of a Section from native code on every access, with nothing
 * cached. Each public property passes one CSecGeom.Prop selector to GetProperty, which uses the
 * section's first component (index 0) as geometry and asks native code for that value. Results
 * therefore follow any later edits to the section.
 */
using Pellenex;
using Pellenex.Data;
using System;

namespace GsaAPI
{
  
  public class SectionProperties
  {
    /// <summary>
    /// Section whose native pointer is read afresh on each property access.
    /// </summary>
    private Section _section;
    internal SectionProperties(Section section)
    {
      _section = section;
    }

    /// <summary>
    /// Casts component 0 to CSecGeom and passes index 0 again as the second argument to
    /// GetGeometryProperty. The KeepAlive call keeps this object reachable until the native read is
    /// done, and through _section the section as well.
    /// </summary>
    private unsafe double GetProperty(CSecGeom.Prop property)
    {
      CSecGeom* geometry = (CSecGeom*)NativeMethods.SectionGetComponent(_section.Wrapped(), 0);
      double x = NativeMethods.GetGeometryProperty(geometry, 0, property);
      GC.KeepAlive(this);
      return x;
    }

    public double Angle
    {get{return GetProperty(CSecGeom.Prop.Angle);}
    }

    public double Area
    {get{return GetProperty(CSecGeom.Prop.Area);}
    }

    public double Iyy
    {get{return GetProperty(CSecGeom.Prop.Iyy);}
    }

    public double Izz
    {get{return GetProperty(CSecGeom.Prop.Izz);}
    }

    public double Iyz
    {get{return GetProperty(CSecGeom.Prop.Iyz);}
    }

    public double Iuu
    {get{return GetProperty(CSecGeom.Prop.Iuu);}
    }

    public double Ivv
    {get{return GetProperty(CSecGeom.Prop.Ivv);}
    }

    public double J
    {get{return GetProperty(CSecGeom.Prop.J);}
    }

    public double C
    {get{return GetProperty(CSecGeom.Prop.C);}
    }

    public double Kyy
    {get{return GetProperty(CSecGeom.Prop.Kyy);}
    }

    public double Kzz
    {get{return GetProperty(CSecGeom.Prop.Kzz);}
    }

    public double Kuu
    {get{return GetProperty(CSecGeom.Prop.Kuu);}
    }

    public double Kvv
    {get{return GetProperty(CSecGeom.Prop.Kvv);}
    }

    public double Zy
    {get{return GetProperty(CSecGeom.Prop.Zy);}
    }

    public double Zpy
    {get{return GetProperty(CSecGeom.Prop.Zpy);}
    }

    public double Zz
    {get{return GetProperty(CSecGeom.Prop.Zz);}
    }

    public double Zpz
    {get{return GetProperty(CSecGeom.Prop.Zpz);}
    }

    public double Ry
    {get{return GetProperty(CSecGeom.Prop.Ry);}
    }

    public double Rz
    {get{return GetProperty(CSecGeom.Prop.Rz);}
    }

    public double SurfaceAreaPerLength
    {get{return GetProperty(CSecGeom.Prop.SurfaceAreaPerLength);}
    }

    public double VolumePerLength
    {get{return GetProperty(CSecGeom.Prop.VolumePerLength);}
    }
  }
}
