using System.Linq;
using Rhino.Geometry;

namespace ZenviNia.Structure.Props
{
  /// <summary>
  /// Property base class for geometric properties
  /// </summary>
  /// <search>
  /// Structure, Geometry, StructGeomProperties
  /// </search>
  public abstract class StructGeomProperties : StructBaseProperties
  {
    /// <summary>
    /// Scale Facture
    /// </summary>
    public double mScaleFactor = 1.0;
    /// <summary>
    /// Default Constructor
    /// </summary>
    protected StructGeomProperties()
    {
    }
    /// <summary>
    /// Copy Constructor
    /// </summary>
    /// <param name="p">Geometric property object to copy</param>
    protected StructGeomProperties(StructGeomProperties p) : base(p)
    {
      mScaleFactor = p.mScaleFactor;
    }

    /// <summary>
    /// Constructor from parameters
    /// </summary>
    /// <param name="denom">Section name</param>
    /// <param name="ScaleFactor">Properties scale factor</param>
    protected StructGeomProperties(string denom, double ScaleFactor)
    {
      mName = denom;
      mScaleFactor = ScaleFactor;
    }
    /// <summary>
    /// Parse a section name and returns corresponding section object
    /// </summary>
    /// <param name="denom">Section name</param>
    /// <param name="scaleFactor">Scale factor</param>
    /// <returns>Section object from name</returns>
    internal static StructGeomProperties Parse(string denom, double scaleFactor)
    {
      // Picks the section kind from the fifth character of the name; names shorter than five
      // characters throw here. Anything other than 'L' or 'F' becomes a perimeter section.
      switch(denom[4])
      {
        case 'L':
          return new FreeformProperties(denom, scaleFactor);
        case 'F':
          return new FreeformProfileProperties(denom, scaleFactor);
        default:
          break;
      }
      return new StructGeoPerim(denom, scaleFactor);
    }
    /// <summary>
    /// Scale properties by factor
    /// </summary>
    public override StructBaseProperties scale(double scale) { return null; }

  }
}
