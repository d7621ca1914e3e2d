/*
 * Exposes the load case TYPE enumeration as a Grasshopper input parameter by specializing
 * ggEnumParam, identified by a fixed GUID.
 */
using System;
using Grasshopper;
using Grasshopper.Kernel;
using static ZenviNia.Structure.StructLoads.StructLoadCase;
using ZenviNia.Structure;
using Grasshopper.Kernel.Parameters;

namespace ZenviNia.GH.Structure
{
    public class ParamLoadCaseType : ggEnumParam<TYPE>
    {
        public ParamLoadCaseType() : base()
        {}
        public override Guid ComponentGuid
        { get { return new Guid("{2722848C-D688-4923-A409-E476FC804741}"); } }
    }
}
