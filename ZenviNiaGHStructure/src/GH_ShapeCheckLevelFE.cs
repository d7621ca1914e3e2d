/*
 * Wraps a GSA2dElem shape check acceptance level through GH_SSIEnum, and starts at WARNING when no
 * level is given.
 */
using ZenviNia.Structure.GSA;

namespace ZenviNia.GH.Structure
{
    public class GH_ShapeCheckLevelFE : GH_SSIEnum<GSA2dElem.ShapeCheckAcceptance>
    {  
        public GH_ShapeCheckLevelFE() : base(GSA2dElem.ShapeCheckAcceptance.WARNING) { }
        public GH_ShapeCheckLevelFE(GSA2dElem.ShapeCheckAcceptance a) : base(a) { }
    }
}
