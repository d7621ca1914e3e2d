/*
 * Presents the mass, stiffness and volume modifiers of a 2D property, reading and writing them
 * straight through the owning Prop2D's native pointer. Each stiffness or volume modifier is stored
 * natively as one signed double: a negative value means the BY option, a zero or positive value
 * the TO option. Getters decode the sign into a Prop2DModifierAttribute whose Value is never
 * negative, and setters encode the option back into the sign. The only state kept is the Prop2D
 * reference, so every read reflects the current native data.
 */
using Pellenex;
using Pellenex.Data;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace GsaAPI
{
  public class Prop2DModifier
  {
    /// <summary>
    /// Owning property whose native pointer every accessor uses; this class does not dispose it.
    /// </summary>
    private Prop2D _prop2D;
    internal Prop2DModifier(Prop2D prop2D)
    {
      _prop2D = prop2D;
    }
    ///<summary>
    /// Mass modifier multiplier or additional mass per unit area
    ///</summary>
    public unsafe double AdditionalMass
    {
      get
      {
        // Read through a pointer to the native field and returned unchanged, with no BY/TO sign
        // encoding, unlike the other modifiers.
        double x = *NativeMethods.Prop2DGetAdditionalMassRef(_prop2D.Wrapped());
        GC.KeepAlive(this);
        return x;
      }
      set
      {
        NativeMethods.Prop2DSetAdditionalMass(_prop2D.Wrapped(), value);
        GC.KeepAlive(this);
      }
    }
    
    ///<summary>
    /// Modifier for the in plane stiffness
    ///</summary>
    public unsafe Prop2DModifierAttribute InPlane
    {
      get
      {
        double d = NativeMethods.Prop2DGetInPlaneModifier(_prop2D.Wrapped());
        // A negative stored value means BY, so -0.5 is returned as BY 0.5. Zero or positive
        // values, such as 2, come back as TO 2. Flipping the sign keeps Value non-negative, which
        // the attribute constructor requires.
        if(d < 0)
        {GC.KeepAlive(this);
          return new Prop2DModifierAttribute(Prop2DModifierOptionType.BY, d * -1);
        }
        return new Prop2DModifierAttribute(Prop2DModifierOptionType.TO, d);
      }
      set
      {
        double d;
        if(value.Option == Prop2DModifierOptionType.BY)
        {
          // BY is stored negated, so BY 0.5 becomes -0.5. A BY value of 0 stores negative zero,
          // which is not less than 0 and therefore reads back as TO 0.
          d = -1 * value.Value;
          NativeMethods.Prop2DSetInPlaneModifier(_prop2D.Wrapped(), d);
        }
        else
        {
          // TO values are stored as given; a non-negative attribute value keeps them on the TO
          // side of the sign rule.
          d = value.Value;
          NativeMethods.Prop2DSetInPlaneModifier(_prop2D.Wrapped(), d);
        }
        GC.KeepAlive(this);
      }
    }
    
    ///<summary>
    /// Modifier for the bending stiffness
    ///</summary>
    public unsafe Prop2DModifierAttribute Bending
    {
      // Decoded as InPlane is: a negative stored value is returned as BY with its magnitude, and
      // anything else as TO.
      get
      {
        double d = NativeMethods.Prop2DGetBendingModifier(_prop2D.Wrapped());
        if(d < 0)
        {GC.KeepAlive(this);
          return new Prop2DModifierAttribute(Prop2DModifierOptionType.BY, d * -1);
        }
        return new Prop2DModifierAttribute(Prop2DModifierOptionType.TO, d);
      }
      set
      {
        // Encoded as InPlane is: BY negates the value before storing it, and TO stores it
        // unchanged.
        double d;
        if(value.Option == Prop2DModifierOptionType.BY)
        {
          d = -1 * value.Value;
          NativeMethods.Prop2DSetBendingModifier(_prop2D.Wrapped(), d);
        }
        else
        {
          d = value.Value;
          NativeMethods.Prop2DSetBendingModifier(_prop2D.Wrapped(), d);
        }
        GC.KeepAlive(this);
      }
    }
    
    ///<summary>
    /// Modifier for the shear stiffness
    ///</summary>
    public unsafe Prop2DModifierAttribute Shear
    {
      // Decoded by the same sign rule: negative means BY with the magnitude, otherwise TO.
      get
      {
        double d = NativeMethods.Prop2DGetShearModifier(_prop2D.Wrapped());
        if(d < 0)
        {GC.KeepAlive(this);
          return new Prop2DModifierAttribute(Prop2DModifierOptionType.BY, d * -1);
        }
        return new Prop2DModifierAttribute(Prop2DModifierOptionType.TO, d);
      }
      set
      {
        // Encoded by the same sign rule: BY is stored negated, TO as given.
        double d;
        if(value.Option == Prop2DModifierOptionType.BY)
        {
          d = -1 * value.Value;
          NativeMethods.Prop2DSetShearModifier(_prop2D.Wrapped(), d);
        }
        else
        {
          d = value.Value;
          NativeMethods.Prop2DSetShearModifier(_prop2D.Wrapped(), d);
        }
        GC.KeepAlive(this);
      }
    }
    
    ///<summary>
    /// Modifier for the volume of the element
    ///</summary>
    public unsafe Prop2DModifierAttribute Volume
    {
      // Decoded by the same sign rule: negative means BY with the magnitude, otherwise TO.
      get
      {
        double d = NativeMethods.Prop2DGetVolumeModifier(_prop2D.Wrapped());
        if(d < 0)
        {GC.KeepAlive(this);
          return new Prop2DModifierAttribute(Prop2DModifierOptionType.BY, d * -1);
        }
        return new Prop2DModifierAttribute(Prop2DModifierOptionType.TO, d);
      }
      set
      {
        // Encoded by the same sign rule: BY is stored negated, TO as given.
        double d;
        if(value.Option == Prop2DModifierOptionType.BY)
        {
          d = -1 * value.Value;
          NativeMethods.Prop2DSetVolumeModifier(_prop2D.Wrapped(), d);
        }
        else
        {
          d = value.Value;
          NativeMethods.Prop2DSetVolumeModifier(_prop2D.Wrapped(), d);
        }
        GC.KeepAlive(this);
      }
    }
  }
}
