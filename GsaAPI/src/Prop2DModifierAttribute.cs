/*
 * Immutable pair of a modifier option and a non-negative value, used by Prop2DModifier to carry
 * each decoded stiffness or volume setting.
 */
using Pellenex;
using Pellenex.Data;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace GsaAPI
{
  public class Prop2DModifierAttribute
  {
    private Prop2DModifierOptionType _option;
    private double _value;
    ///<summary>
    /// Constructor used to assign attribute value and option
    ///</summary>
    public Prop2DModifierAttribute(Prop2DModifierOptionType option, double value)
    {
      // Negative values are rejected because Prop2DModifier uses the sign of the stored native
      // number to encode the BY option.
      if(value < 0)
      {
        throw new ArgumentException("Value has to be positive.");
      }
      _option = option;
      _value = value;
    }
    
    /// <summary>
    /// Defaults to the BY option with value 1.
    /// </summary>
    public Prop2DModifierAttribute()
    {
      _option = Prop2DModifierOptionType.BY;
      _value = 1;
    }
    
    public Prop2DModifierOptionType Option
    {
      get{return _option;}
    }
    
    public double Value
    {
      get{return _value;}
    }
  }
}
