using System.Collections.Generic;

namespace ZenviNia.Structure
{
    /// <summary>
    /// A joint record: the slave node follows the master node in the freedoms that are set.
    /// Parse also reads the marker text of any other record, so that callers can look up braced
    /// values in it.
    /// </summary>
    public class MarkerRecord : StructObj
    {
        /// <summary>Record keyword of a joint.</summary>
        internal const string Keyword = "JOINT";
        /// <summary>Node that follows the master.</summary>
        internal int slave;
        /// <summary>Freedoms in which the slave follows the master, in the order X, Y, Z, XX, YY, ZZ.</summary>
        internal bool X, Y, Z, XX, YY, ZZ;
        /// <summary>Node that is followed.</summary>
        internal int master;
        /// <summary>Analysis stage the joint belongs to; 0 for all stages.</summary>
        internal int Stage;

        public MarkerRecord() : base()
        {
        }
        /// <summary>
        /// The record stores the slave id first and the master id after the six freedom flags.
        /// </summary>
        public MarkerRecord(int slaveNode, bool x, bool y, bool z, bool xx, bool yy, bool zz, int masterNode, int stage) : base()
        {
            slave = slaveNode;
            X = x;
            Y = y;
            Z = z;
            XX = xx;
            YY = yy;
            ZZ = zz;
            master = masterNode;
            Stage = stage;
        }
        /// <summary>
        /// Reads a record of any keyword: a joint gets its fields, and every record keeps the text
        /// after its keyword's marker in extraText. Returns null for an empty record.
        /// </summary>
        internal static new MarkerRecord Parse(string str)
        {
            List<string> fields = StructObj.getFields(str);
            if (fields == null || fields.Count == 0)
                return null;
            MarkerRecord joint = ParseJointFields(fields);
            if (joint != null)
                return joint;
            return new MarkerRecord() { extraText = TextParsing.GetTextAfterMarker(fields[0]) };
        }
        /// <summary>
        /// Converts the fields of a joint record (keyword, id, name, slave, six flags, master,
        /// stage) to a MarkerRecord; null for any other record.
        /// </summary>
        internal static MarkerRecord ParseJointFields(List<string> fields)
        {
            if (fields == null || fields.Count < 11)
                return null;
            if (string.Compare(TextParsing.TruncateAtMarker(fields[0]), Keyword, true) != 0)
                return null;
            int id, slaveNode, masterNode, stage = 0;
            if (!int.TryParse(fields[1], out id) || !int.TryParse(fields[3], out slaveNode) || !int.TryParse(fields[10], out masterNode))
                return null;
            if (fields.Count > 11)
                int.TryParse(fields[11], out stage);
            MarkerRecord joint = new MarkerRecord(slaveNode, fields[4] == "1", fields[5] == "1", fields[6] == "1", fields[7] == "1", fields[8] == "1", fields[9] == "1", masterNode, stage);
            joint.objectId = id;
            joint.objectName = fields[2];
            joint.extraText = TextParsing.GetTextAfterMarker(fields[0]);
            return joint;
        }
        private static string Flag(bool value)
        {
            return value ? "1" : "0";
        }
        /// <summary>String representation of the joint, tab separated, in the field order ParseJointFields reads.</summary>
        public override string ToString(GSAVersion version)
        {
            return Keyword + "\t" + objectId.ToString() + "\t" + objectName + "\t" + slave.ToString() + "\t" + Flag(X) + "\t" + Flag(Y) + "\t" + Flag(Z) + "\t" + Flag(XX) + "\t" + Flag(YY) + "\t" + Flag(ZZ) + "\t" + master.ToString() + "\t" + Stage.ToString();
        }
    }
}
