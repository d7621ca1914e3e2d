/*
 * Wraps a ResponseSpectra for Grasshopper. The parameterless form creates a new spectra object,
 * and a copy references the same object as its source.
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
    public class GH_ResponseSpectra : GH_Goo<ResponseSpectra>
    {
        public GH_ResponseSpectra() : base() { Value = new ResponseSpectra(); }
        public GH_ResponseSpectra(ResponseSpectra rs) : base(rs) { }
        /// <summary>
        /// Takes only the source's Value, so Duplicate gives a second wrapper around the one
        /// spectra object.
        /// </summary>
        public GH_ResponseSpectra(GH_ResponseSpectra rs) : base(rs.Value) { }
        public GH_ResponseSpectra DuplicateResponseSpectra() { return new GH_ResponseSpectra(this); }
        public override IGH_Goo Duplicate() { return DuplicateResponseSpectra(); }
        public override bool IsValid { get { return true; } }
        /// <summary>
        /// A null Value gives an empty string; otherwise the spectra's own text is used.
        /// </summary>
        public override string ToString() { if(Value != null)
                return (Value as ResponseSpectra).ToString(); return ""; }
        public override string TypeDescription { get { return "ResponseSprecta"; } }
        public override string TypeName { get { return "ResponseSpectra"; } }
    }
}
