/*
 * Wraps a VehicleAxle for Grasshopper and shows it through the axle's own text. A copy is built
 * from another wrapper through the base constructor.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using GH_IO.Serialization;
using ZenviNia.Structure;
using System.Runtime.CompilerServices;
using Rhino;

namespace ZenviNia.GH.Structure
{
    public class GH_StructVechicleAxle : GH_Goo<VehicleAxle>
    {
        /// <summary>
        /// The parameterless form starts from VehicleAxle(0, 0, 0, 0), so Value is set before
        /// ToString reads it.
        /// </summary>
        public GH_StructVechicleAxle() : base() { Value = new VehicleAxle(0, 0, 0, 0); }
        public GH_StructVechicleAxle(VehicleAxle a) : base(a) { }
        public GH_StructVechicleAxle(GH_StructVechicleAxle a) : base(a) { }
        public GH_StructVechicleAxle DuplicateVechicleAxle() { return new GH_StructVechicleAxle(this); }
        /// <summary>
        /// Reads Value directly with no null check, so every constructor path must leave an axle in
        /// place.
        /// </summary>
        public override string ToString() { return Value.ToString(); }
        public override bool IsValid { get { return true; } }
        public override IGH_Goo Duplicate() { return DuplicateVechicleAxle(); }
        public override string TypeDescription { get { return "Structural Vechicle Axle"; } }
        public override string TypeName { get { return "StrVhclAxl"; } }
    }
}
