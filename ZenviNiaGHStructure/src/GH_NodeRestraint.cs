/*
 * Carries a StructNodeRestraint, which has six direction flags (X, Y, Z, XX, YY, ZZ), through
 * Grasshopper and saves it as text under the NodeRestraint key. Write stores ToString() and Read
 * rebuilds the flags with Parse. A saved restraint therefore comes back with its flags only if
 * that text is six characters long, with R marking each restrained direction.
 */
using System.Text;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using GH_IO.Serialization;
using ZenviNia.Structure;
using System.Runtime.CompilerServices;
using Rhino;

namespace ZenviNia.GH.Structure
{
    public class GH_NodeRestraint : GH_Goo<StructNodeRestraint>
    {
        /// <summary>
        /// The parameterless form wraps a new restraint, so Value is set before ToString or Write
        /// use it.
        /// </summary>
        public GH_NodeRestraint() : base() { Value = new StructNodeRestraint(); }
        internal GH_NodeRestraint(StructNodeRestraint r) : base(r) { }
        internal GH_NodeRestraint(GH_NodeRestraint restr) : base(restr) { }
        public GH_NodeRestraint DuplicateNodeRestraint() { return new GH_NodeRestraint(this); }
        /// <summary>
        /// Reads one character per direction in the order X, Y, Z, XX, YY, ZZ, and only an
        /// upper-case R sets a flag. For example "RRR---" restrains X, Y and Z and leaves the
        /// rotation flags at their defaults.
        /// </summary>
        internal StructNodeRestraint Parse(string str)
        {
            // Null or any length other than six returns a new default restraint; there is no
            // partial parsing.
            if (str == null || str.Length != 6)
                return new StructNodeRestraint();
            StructNodeRestraint s = new StructNodeRestraint();
            if (str[0] == 'R')
                s.X = true;
            if (str[1] == 'R')
                s.Y = true;
            if (str[2] == 'R')
                s.Z = true;
            if (str[3] == 'R')
                s.XX = true;
            if (str[4] == 'R')
                s.YY = true;
            if (str[5] == 'R')
                s.ZZ = true;
            return s;
        }
        public override string ToString() { return Value.ToString(); }
        public override IGH_Goo Duplicate() { return DuplicateNodeRestraint(); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "Structural Node Restraint"; } }
        public override string TypeName { get { return "StrNodeRstrnt"; } }
        /// <summary>
        /// With no ReferenceData chunk, Read returns false and keeps Value; with one, Value is
        /// replaced by whatever Parse makes of the stored text.
        /// </summary>
        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            var rr = reader.FindChunk("ReferenceData");
            if (rr != null)
            {
                string str = rr.GetString("NodeRestraint");
                Value = Parse(str);
                return true;
            }
            return false;
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            GH_IWriter rr = writer.CreateChunk("ReferenceData");
            rr.SetString("NodeRestraint", ToString());
            return true;
        }
    }
}
