using System;
using System.Collections.Generic;
using ZenviNia.Structure.StructLists;

namespace ZenviNia.Structure.StructLoads
{
    /// <summary>Class representing a displacement imposed on nodes, in one direction of a given axis.</summary>
    public class StructLoadNodeDisp : StructLoad
    {
        /// <summary>Record keyword of a nodal displacement load.</summary>
        internal const string Keyword = "LOAD_DISP";
        /// <summary>Axis the direction refers to: 0 is the global axis, otherwise an axis id.</summary>
        internal int AxisId;
        /// <summary>Direction of the imposed displacement.</summary>
        internal DIRECTION mDirection;
        /// <summary>Constructor from parameters.</summary>
        /// <param name="list">Id or name of list of nodes the displacement is applied to.</param>
        /// <param name="caseID">Load case Id the displacement is associated with.</param>
        /// <param name="axisID">Axis reference that dir is according to (0 for global).</param>
        /// <param name="dir">Enumeration indicating which axis the displacement is applied in.</param>
        /// <param name="load">Displacement (or rotation) applied in the given direction.</param>
        public StructLoadNodeDisp(string list, int caseID, int axisID, DIRECTION dir, double load) : base(list, caseID, load)
        {
            AxisId = axisID;
            mDirection = dir;
        }
        /// <summary>
        /// The list holds node ids.
        /// </summary>
        internal override StructListType GetStructListType()
        {
            return StructListType.NODE;
        }
        /// <summary>String representation of StructLoadNodeDisp: keyword, name (for versions above 0), list, case, axis, direction and value, tab separated.</summary>
        /// <param name="version">GSA version the string is intended to be serialised into.</param>
        /// <returns>The converted String.</returns>
        public override string ToString(GSAVersion version)
        {
            string str = Keyword;
            if ((int)version > 0)
                str += "\t" + objectName;
            return str + "\t" + listString(version) + "\t" + caseId.ToString() + "\t" + AxisId.ToString() + "\t" + mDirection.ToString() + "\t" + loadValue.ToString(ggBasic.ni);
        }
    }
}
