/*
 * Wraps a section property on the structural-object wrapper, adding its own type labels, a save
 * chunk, a self cast, and an IConvertible implementation that exposes the property's ID as a
 * number. Only the double and signed 16-, 32- and 64-bit conversions read Value.ID; the rest
 * either return fixed values or throw InvalidCastException. Cable and tendon subclasses add only
 * constructors, so they differ from this class by type alone.
 */
using System;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Data;
using Rhino.Geometry;
using Rhino.DocObjects;
using Grasshopper.Kernel;
using ZenviNia.Structure;
using ZenviNia.Structure.Props;
using ZenviNia.Ifc;
using GH_IO.Serialization;

namespace ZenviNia.GH.Structure
{
    internal class GH_StructPropSec : GH_StructProp, IConvertible
    {
        internal GH_StructPropSec(StructPropSec p) : base(p) { }
        public GH_StructPropSec()
        {
            Value = null;
        }
        internal GH_StructPropSec(GH_StructPropSec r)
        {
            Value = r.Value;
        }

        public override IGH_Goo Duplicate()
        {
            return new GH_StructPropSec(this);
        }

        public override string TypeDescription
        {
            get { return "Structural Section Property"; }
        }

        public override string TypeName
        {
            get { return "StructPropSec"; }
        }

        public override bool Write(GH_IWriter writer)
        {
            // Uses key SectionProp instead of the base's SectionObj, again storing only the
            // display text.
            writer.CreateChunk("ReferenceData").SetString("SectionProp", ToString());
            return true;
        }
        public override bool CastTo<Q>(ref Q target) 
        {
            target = default(Q);
            // Only an exact GH_StructPropSec request matches, and it returns this same instance,
            // not a copy. Any other request goes to GH_StructObj's ID casts, so a request for
            // GH_StructObj itself falls through and fails.
            if (typeof(Q) == typeof(GH_StructPropSec))
            {
                object obj = this;
                target = (Q)obj;
                return true;
            }
            return base.CastTo(ref target);
        }

        TypeCode IConvertible.GetTypeCode()
        {
            // Reports Int32, matching ToInt32, which returns the ID.
            return TypeCode.Int32;
        }

        bool IConvertible.ToBoolean(IFormatProvider provider)
        {
            return false;
        }

        byte IConvertible.ToByte(IFormatProvider provider)
        {
            return (byte)0;
        }

        char IConvertible.ToChar(IFormatProvider provider)
        {
            return 'a';
        }

        DateTime IConvertible.ToDateTime(IFormatProvider provider)
        {
            return DateTime.Now;
        }

        decimal IConvertible.ToDecimal(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        double IConvertible.ToDouble(IFormatProvider provider)
        {
            // An ID of 7 converts to 7.0; every ID conversion here throws if Value is null.
            return Value.ID;
        }

        short IConvertible.ToInt16(IFormatProvider provider)
        {
            // The cast is unchecked by default, so an ID above 32767 wraps around: 40000 becomes
            // -25536, whereas GH_StructObj's Convert.ToInt16 throws for the same ID.
            return (short)Value.ID;
        }

        int IConvertible.ToInt32(IFormatProvider provider)
        {
            return Value.ID;
        }

        long IConvertible.ToInt64(IFormatProvider provider)
        {
            return Value.ID;
        }

        sbyte IConvertible.ToSByte(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        float IConvertible.ToSingle(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        string IConvertible.ToString(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        object IConvertible.ToType(Type conversionType, IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        ushort IConvertible.ToUInt16(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        uint IConvertible.ToUInt32(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        ulong IConvertible.ToUInt64(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }
    }

    /// <summary>
    /// Adds only a constructor, so code can tell a cable section wrapper apart from other section
    /// wrappers by its type alone.
    /// </summary>
    internal class GH_StructPropSecCable : GH_StructPropSec
    {
        internal GH_StructPropSecCable(StructPropSec sp) : base(sp) { }
    }
    /// <summary>
    /// Like the cable wrapper, it differs from GH_StructPropSec only by its type.
    /// </summary>
    internal class GH_StructPropSecTendon : GH_StructPropSec
    {
        internal GH_StructPropSecTendon(StructPropSec sp) : base(sp) { }
    }
}
