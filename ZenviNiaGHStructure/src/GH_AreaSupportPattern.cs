/*
 * Wraps a Struct2dPropLoad support pattern through the GH_SSIEnum base, and starts at GRID when no
 * pattern is given.
 */
using Grasshopper.Kernel;
using ZenviNia.Structure.Props;

namespace ZenviNia.GH.Structure
{
    public class GH_AreaSupportPattern : GH_SSIEnum<Struct2dPropLoad.SUPPORTPATTERN>
    {
      public GH_AreaSupportPattern() : base(Struct2dPropLoad.SUPPORTPATTERN.GRID) { }
      public GH_AreaSupportPattern(Struct2dPropLoad.SUPPORTPATTERN v) : base(v) { }
    }
 }
