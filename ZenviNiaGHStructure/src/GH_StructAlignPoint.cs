/*
 * Wraps an AlignmentPoint for Grasshopper and shows it as text with tabs turned into spaces. A
 * copy is built from another wrapper through the base constructor.
 */
using System;
using System.Drawing;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using GH_IO.Serialization;
using ZenviNia.Structure;
using System.Runtime.CompilerServices;
using System.Drawing;
using Rhino;

namespace ZenviNia.GH.Structure
{
    ///Alignment Point=
    public class GH_StructAlignPoint : GH_Goo<AlignmentPoint>
    {
        /// <summary>
        /// The parameterless form starts from AlignmentPoint(0, 0).
        /// </summary>
        public GH_StructAlignPoint() : base() { Value = new AlignmentPoint(0, 0); }
        public GH_StructAlignPoint(AlignmentPoint p) : base(p) { }
        public GH_StructAlignPoint(GH_StructAlignPoint p) : base(p) { }
        public GH_StructAlignPoint DuplicateAlignmentPoint() { return new GH_StructAlignPoint(this); }
        /// <summary>
        /// Each tab in the point's text becomes a single space, so "1\t2" is shown as "1 2".
        /// </summary>
        public override string ToString() { return Value.ToString().Replace("\t", " "); }
        public override bool IsValid { get { return true; } }
        public override IGH_Goo Duplicate() { return DuplicateAlignmentPoint(); }
        public override string TypeDescription { get { return "Structural Alignment Point"; } }
        public override string TypeName { get { return "StrAlignPt"; } }
    }
}
