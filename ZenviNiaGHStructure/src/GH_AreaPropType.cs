/*
 * Carries a Struct2DProp area element type through Grasshopper and saves it in files as its enum
 * name. Write puts that name under the AreaElemType key of a ReferenceData chunk, and Read turns
 * it back into a value with Parse, so the chunk and key names in the two methods must stay the
 * same.
 */
using System;
using System.Text;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using GH_IO.Serialization;
using ZenviNia.Structure;
using System.Runtime.CompilerServices;
using Rhino;
using Props = ZenviNia.Structure.Props;

namespace ZenviNia.GH.Structure
{
    ///AreaPropType=
    public class GH_AreaPropType : GH_Goo<Props.Struct2DProp.PROP2DTYPE>
    {
        /// <summary>
        /// Defaults to SHELL, which is also the value Parse falls back to.
        /// </summary>
        public GH_AreaPropType() : base() { Value = Props.Struct2DProp.PROP2DTYPE.SHELL; }
        internal GH_AreaPropType(Props.Struct2DProp.PROP2DTYPE r) : base(r) { }
        internal GH_AreaPropType(GH_AreaPropType restr) : base(restr.Value) { }
        /// <summary>
        /// Enum.Parse is case-sensitive, and a null, empty or unknown name throws inside the try
        /// and is swallowed, so "XYZ" gives SHELL; a numeric string such as "7" parses to that
        /// underlying value even if no member has it.
        /// </summary>
        internal Props.Struct2DProp.PROP2DTYPE Parse(string str)
        {
            try
            { return ((Props.Struct2DProp.PROP2DTYPE)Enum.Parse(typeof(Props.Struct2DProp.PROP2DTYPE), str)); }
            catch (Exception) { }
            return Props.Struct2DProp.PROP2DTYPE.SHELL;
        }
        public override string ToString() { return Value.ToString(); }
        public override IGH_Goo Duplicate() { return new GH_AreaPropType(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "Struct Area Element Type"; } }
        public override string TypeName { get { return "AreaElemType"; } }
        /// <summary>
        /// Returns false and keeps Value when there is no ReferenceData chunk; otherwise Value is
        /// replaced by the parsed name, or by SHELL if the stored text does not parse.
        /// </summary>
        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            var rr = reader.FindChunk("ReferenceData");
            if (rr != null)
            {
                string str = rr.GetString("AreaElemType");
                Value = Parse(str);
                return true;
            }
            return false;
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            GH_IWriter rr = writer.CreateChunk("ReferenceData");
            rr.SetString("AreaElemType", ToString());
            return true;
        }
    }
}
