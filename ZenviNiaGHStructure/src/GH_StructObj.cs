/*
 * Wraps a structural object as Grasshopper goo and lets it cast to its numeric ID, so it can feed
 * integer inputs. GH_StructProp derives from it and adds only internal constructors for property
 * wrappers. Display text falls back to the object's name when the object's own text is empty, and
 * saving writes only that text while Read always returns false.
 */
using System;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Data;
using Rhino.Geometry;
using Rhino.DocObjects;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Special;
using ZenviNia.Structure;
using ZenviNia.Structure.Props;
using ZenviNia.Ifc;
using ZenviNia.Structure.StructLoads;
using GH_IO.Serialization;

namespace ZenviNia.GH.Structure
{
    public class GH_StructObj : GH_Goo<StructObj>
    {
        public GH_StructObj()
        {
            Value = null;
        }
        internal GH_StructObj(StructObj restr)
        {
            Value = restr;
        }
        internal GH_StructObj(GH_StructObj r)
        {
            Value = r.Value;
        }

        public override bool CastTo<Q>(ref Q target)
        {
            // Each test asks whether the target type can hold the candidate, so a request for
            // object or IGH_Goo also matches here and gets a GH_Integer; every branch throws if
            // Value is null.
            if (typeof(Q).IsAssignableFrom(typeof(GH_Integer)))
            {
                object ptr = new GH_Integer(Value.ID);
                target = (Q)ptr;
                return true;
            }
            else if (typeof(Q).IsAssignableFrom(typeof(Int16)))
            {
                // Convert.ToInt16 throws OverflowException for an ID outside -32768 to 32767, such
                // as 40000.
                object ptr = Convert.ToInt16(Value.ID);
                target = (Q)ptr;
                return true;
            }
            else if (typeof(Q).IsAssignableFrom(typeof(int)))
            {
                object ptr = Convert.ToInt32(Value.ID);
                target = (Q)ptr;
                return true;
            }
            else if (typeof(Q).IsAssignableFrom(typeof(Int64)))
            {
                object ptr = Convert.ToInt64(Value.ID);
                target = (Q)ptr;
                return true;
            }
            target = default(Q);
            return false;
        }
        public override string ToString()
        {
            if (Value == null)
                return "";
            string s = Value.ToString();
            // An object whose own text is empty but whose name is "B1" displays as "B1"; otherwise
            // tabs are widened to three spaces.
            if (string.IsNullOrEmpty(s) && !string.IsNullOrEmpty(Value.Name))
                return Value.Name;
            return s.Replace("\t", "   ");
        }

        public override IGH_Goo Duplicate()
        {
            return new GH_StructObj(this);
        }

        public override bool IsValid
        {
            get
            {
                if(Value == null)
                    return false;
                return true;
            }
        }

        public override string TypeDescription
        {
            get { return "Structural Object"; }
        }

        public override string TypeName
        {
            get { return "StrObj"; }
        }

        public override bool Read(GH_IReader reader)
        {
            return false;
        }

        public override bool Write(GH_IWriter writer)
        {
            // Only the display text is stored, under chunk ReferenceData and key SectionObj;
            // nothing else about the object is written.
            writer.CreateChunk("ReferenceData").SetString("SectionObj", ToString());
            return true;
        }
    }

    /// <summary>
    /// Adds no members of its own; its constructors just set Value, leaving the display, casting
    /// and saving of GH_StructObj unchanged.
    /// </summary>
    public class GH_StructProp : GH_StructObj
    {
        internal GH_StructProp(StructObj o)
        {
            Value = o;
        }
        internal GH_StructProp()
        {
            Value = null;
        }
    }
}
