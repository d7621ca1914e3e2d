/*
 * Wraps a StructLoad2DFace face load for Grasshopper. Both constructors assign Value directly, and
 * a copy references the same load object as its source.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino;
using Rhino.Geometry;
using Rhino.DocObjects;
using GH_IO.Serialization;
using ZenviNia.Structure;
using System.Runtime.CompilerServices;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.GH.Structure
{
    public class GH_LoadFace : GH_Goo<StructLoad2DFace>
    {
        /// <summary>
        /// There is no parameterless constructor, so a wrapper always starts from a supplied load,
        /// which may still be null.
        /// </summary>
        public GH_LoadFace(StructLoad2DFace l) { Value = l; }
        public GH_LoadFace(GH_LoadFace pl) { Value = pl.Value; }
        public GH_LoadFace DuplicateFaceLoad() { return new GH_LoadFace(this); }
        public override IGH_Goo Duplicate() { return DuplicateFaceLoad(); }
        public override bool IsValid { get { return true; } }
        /// <summary>
        /// The cast is to the type Value already has; a null Value gives an empty string.
        /// </summary>
        public override string ToString() { if(Value != null)
                return (Value as StructLoad2DFace).ToString(); return ""; }
        public override string TypeDescription { get { return "FaceLoad"; } }
        public override string TypeName { get { return "FaceLoad"; } }
    }
}
