/*
 * Exposes a StructStage to Grasshopper through GH_StructObj, adding only a parameterless
 * constructor and one that wraps a given stage.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino;
using Rhino.Geometry;
using Rhino.DocObjects;
using GH_IO.Serialization;
using ZenviNia.Structure;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace ZenviNia.GH.Structure
{
    public class GH_StructStage : GH_StructObj
    {
        public GH_StructStage() { }
        public GH_StructStage(StructStage s) : base(s) { }
    }
}
