/*
 * Holds a section modifier option and value, defaulting to BY with value 1. Unlike
 * Prop2DModifierAttribute, it accepts any value, including negatives. Dispose follows the standard
 * pattern, but the overload releases nothing because the class holds no native resource.
 */
using Pellenex;
using Pellenex.Data;
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace GsaAPI
{
  
  public class SectionModifierAttribute : IDisposable
  {
    public SectionModifierAttribute(SectionModifierOptionType iOption, double dValue)
    {
      m_iOption = iOption;
      m_dValue = dValue;
    }
    /// <summary>
    /// Field initializers run before the two-argument constructor body, which then overwrites them;
    /// only the parameterless constructor keeps the BY 1 default.
    /// </summary>
    private SectionModifierOptionType m_iOption=SectionModifierOptionType.BY;
    private double m_dValue=1;

    public SectionModifierAttribute()
    {
    }

    public SectionModifierOptionType Option
    {
      get{return m_iOption;}
    }
    
    public double Value
    {
      get{return m_dValue;}
    }
  
    
    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] Boolean disposing)
    {
    }

    ///<summary>
    /// Releases the resources used by the attribute.
    ///</summary>
    /// <filterpriority>2</filterpriority>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
  }
}
