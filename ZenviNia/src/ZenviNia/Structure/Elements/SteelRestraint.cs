using System.Collections.Generic;

namespace ZenviNia.Structure.Elements
{
    /// <summary>
    /// Steel restraint property of a member: either one of the common restraint kinds or a list
    /// of restraints at nodes or positions along the member.
    /// </summary>
    public class SteelRestraint : StructObj
    {
        /// <summary>Common restraint kinds.</summary>
        public enum CommonRestraint { Lateral, Fixed, Free, CantileverEnd1, CantileverEnd2 }

        /// <summary>
        /// One restraint: at a node or at a position along the member, with the load height
        /// (positive destabilizing, negative stabilizing) and the restraint description.
        /// </summary>
        public class Restraint
        {
            internal bool AtNode;
            internal string Position;
            internal double Height;
            internal string Description;
            public Restraint(bool isNode, string position, double height, string description)
            {
                AtNode = isNode;
                Position = position;
                Height = height;
                Description = description;
            }
            public override string ToString()
            {
                return (AtNode ? "NODE" : "SPAN") + " " + Position + " " + Height.ToString(ggBasic.ni) + " " + Description;
            }
        }

        /// <summary>Record keyword of a steel restraint property.</summary>
        internal const string Keyword = "STEEL_RESTRAINT";
        internal List<Restraint> Restraints = new List<Restraint>();
        /// <summary>Set for a common restraint, which has no restraint list.</summary>
        internal CommonRestraint? Common;

        public SteelRestraint(int id, string name, List<Restraint> restraints) : base(id, name)
        {
            if (restraints != null)
                Restraints.AddRange(restraints);
        }
        private SteelRestraint(int id, CommonRestraint common) : base(id, common.ToString())
        {
            Common = common;
        }
        /// <summary>Fixed restraint.</summary>
        internal static SteelRestraint CreateFixed(int id)
        {
            return new SteelRestraint(id, CommonRestraint.Fixed);
        }
        /// <summary>Free (unrestrained) member.</summary>
        internal static SteelRestraint CreateFree(int id)
        {
            return new SteelRestraint(id, CommonRestraint.Free);
        }
        /// <summary>Cantilever fixed at end 1.</summary>
        internal static SteelRestraint CreateCantileverEnd1(int id)
        {
            return new SteelRestraint(id, CommonRestraint.CantileverEnd1);
        }
        /// <summary>Cantilever fixed at end 2.</summary>
        internal static SteelRestraint CreateCantileverEnd2(int id)
        {
            return new SteelRestraint(id, CommonRestraint.CantileverEnd2);
        }
        /// <summary>
        /// String representation, tab separated: keyword, id, name, then the common kind or one
        /// field per restraint.
        /// </summary>
        public override string ToString(GSAVersion version)
        {
            string str = Keyword + "\t" + objectId.ToString() + "\t" + objectName;
            if (Common.HasValue)
                return str + "\t" + Common.Value.ToString();
            foreach (Restraint r in Restraints)
                str += "\t" + r.ToString();
            return str;
        }
    }
}
