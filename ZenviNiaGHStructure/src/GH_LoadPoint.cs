/*
 * Wraps an IStructPointLoad for Grasshopper. Both constructors assign Value directly, and a copy
 * references the same load object as its source.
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
    public class GH_LoadPoint : GH_Goo<IStructPointLoad>
    {
        /// <summary>
        /// There is no parameterless constructor, so every wrapper starts from a given load, which
        /// may be null.
        /// </summary>
        public GH_LoadPoint(IStructPointLoad pl) { Value = pl; }
        public GH_LoadPoint(GH_LoadPoint pl) { Value = pl.Value; }
        public GH_LoadPoint DuplicatePointLoad() { return new GH_LoadPoint(this); }
        public override IGH_Goo Duplicate() { return DuplicatePointLoad(); }
        public override bool IsValid { get { return true; } }
        /// <summary>
        /// A null Value gives an empty string instead of throwing.
        /// </summary>
        public override string ToString() { if(Value != null)
                return (Value as IStructPointLoad).ToString(); return ""; }
        public override string TypeDescription { get { return "PointLoad"; } }
        public override string TypeName { get { return "PointLoad"; } }
    }
}
