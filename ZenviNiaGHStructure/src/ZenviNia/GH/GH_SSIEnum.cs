/*
 * Wraps enum values and load aggregates as Grasshopper data items. GH_SSIEnum converts an enum to
 * and from its integer, its name and Grasshopper integer or string goo, and saves it as an integer
 * under the key "Value". ggEnumParam gives an integer parameter the enum's name. GH_LoadAggregate
 * holds a load aggregate and writes nothing of it when the definition is saved.
 */
using System;
using GH_IO.Serialization;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.GH
{
    /// <summary>
    /// Goo for an enum value, the data type of the picker parameters. It casts to and from the
    /// enum's integer and its name.
    /// </summary>
    public abstract class GH_SSIEnum<T> : GH_Goo<T> where T : struct, Enum
    {
        public GH_SSIEnum() { }
        public GH_SSIEnum(T a) : base(a) { }

        /// <summary>
        /// Valid only when the value equals a declared member, so an integer read from a file that
        /// matches no member fails here.
        /// </summary>
        public override bool IsValid { get { return Enum.IsDefined(typeof(T), Value); } }
        public override string TypeName { get { return typeof(T).Name; } }
        public override string TypeDescription { get { return typeof(T).Name + " option"; } }
        public override string ToString() { return Value.ToString(); }

        public override IGH_Goo Duplicate()
        {
            return (IGH_Goo)MemberwiseClone();
        }

        public override bool CastTo<Q>(ref Q target)
        {
            object result = null;
            // The checks run in this order: the enum itself, integer goo, raw int, string goo,
            // then string. For example, a Q of object matches the first branch and receives the
            // enum value itself.
            if (typeof(Q).IsAssignableFrom(typeof(T)))
                result = Value;
            else if (typeof(Q).IsAssignableFrom(typeof(GH_Integer)))
                result = new GH_Integer(Convert.ToInt32(Value));
            else if (typeof(Q).IsAssignableFrom(typeof(int)))
                result = Convert.ToInt32(Value);
            else if (typeof(Q).IsAssignableFrom(typeof(GH_String)))
                result = new GH_String(Value.ToString());
            else if (typeof(Q).IsAssignableFrom(typeof(string)))
                result = Value.ToString();
            if (result == null)
            {
                target = default(Q);
                return false;
            }
            target = (Q)result;
            return true;
        }

        public override bool CastFrom(object source)
        {
            // Other goo is first unwrapped to its script value, so GH_Integer 2 arrives as int 2
            // and GH_Number 2.0 as double 2.0, which the cases below then match.
            if (source is IGH_Goo goo && !(source is GH_SSIEnum<T>))
                source = goo.ScriptVariable();
            switch (source)
            {
                case T t:
                    Value = t;
                    return true;
                case GH_SSIEnum<T> e:
                    Value = e.Value;
                    return true;
                case int i when Enum.IsDefined(typeof(T), i):
                    Value = (T)Enum.ToObject(typeof(T), i);
                    return true;
                // A double is accepted only when it is whole: 2.0 selects the member with value 2,
                // while 2.5 is refused.
                case double d when d == Math.Floor(d) && Enum.IsDefined(typeof(T), (int)d):
                    Value = (T)Enum.ToObject(typeof(T), (int)d);
                    return true;
                case string s:
                    T parsed;
                    // Names match without regard to case after trimming, so " name " and "NAME"
                    // both parse to the member Name.
                    if (Enum.TryParse(s.Trim(), true, out parsed))
                    {
                        Value = parsed;
                        return true;
                    }
                    return false;
            }
            return false;
        }

        public override bool Write(GH_IWriter writer)
        {
            // The member is saved as its integer, so renaming members keeps saved files loading
            // the same, but reordering them changes what they load as.
            writer.SetInt32("Value", Convert.ToInt32(Value));
            return true;
        }

        public override bool Read(GH_IReader reader)
        {
            int v = 0;
            if (!reader.TryGetInt32("Value", ref v))
                return false;
            // The stored integer is not checked against the members here; IsValid reports one that
            // matches no member.
            Value = (T)Enum.ToObject(typeof(T), v);
            return true;
        }
    }

    /// <summary>
    /// An integer parameter whose values are the members of an enum.
    /// </summary>
    public abstract class ggEnumParam<T> : Param_Integer where T : struct, Enum
    {
        public ggEnumParam()
        {
            // The name and nickname default to the enum type's name; the two-argument constructor
            // then replaces both.
            Name = typeof(T).Name;
            NickName = typeof(T).Name;
        }

        public ggEnumParam(string sSubCategory, string sName) : this()
        {
            Name = sName;
            NickName = sName;
            Category = valroLix.mGHCat;
            SubCategory = sSubCategory;
        }
    }

    /// <summary>
    /// Goo for a load case combination or an analysis case, the aggregates that combine load cases.
    /// </summary>
    public abstract class GH_LoadAggregate : GH_Goo<StructLoadAggregate>
    {
        public GH_LoadAggregate() { }
        public GH_LoadAggregate(StructLoadAggregate a) : base(a) { }

        /// <summary>
        /// A null aggregate is invalid and prints as an empty string.
        /// </summary>
        public override bool IsValid { get { return Value != null; } }
        public override string ToString() { return Value == null ? "" : Value.ToString(); }

        public override IGH_Goo Duplicate()
        {
            return (IGH_Goo)MemberwiseClone();
        }

        public override bool Write(GH_IWriter writer) { return true; }
        public override bool Read(GH_IReader reader) { return false; }
    }
}
