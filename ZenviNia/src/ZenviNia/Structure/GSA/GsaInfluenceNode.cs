/*
 * Models influence points on a node and on a beam. Each one is turned into a tab-separated record
 * by ToString and rebuilt from a field list by its Parse method. The convenience constructors take
 * the referenced node or element and keep only its objectId. On output a Sequence of 0 is written
 * as @A, and parsing maps @A back to 0, so the value survives a round trip. Text after the marker
 * in the first field is carried in extraText; when analysisModel.IncludeHidden is set, that text
 * is rewritten before being appended.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ZenviNia.Structure.GSA
{
    /// <summary> Class for GSA Influence Node</summary>
    public class GsaInfluenceNode : StructObj
    {
        internal int Number = 1;
        internal int NodeId = 0;
        internal DIRECTION Direction;
        internal double Factor = 1;
        internal int Sequence = 0;
        internal bool IsActive = true;

        /// <summary> Default constructor</summary>
        public GsaInfluenceNode() { }
        /// <summary>
        /// nd must be non-null; only its objectId is passed on.
        /// </summary>
        internal GsaInfluenceNode(int num, string nm, int number, GSANode nd, double fctr, bool ovrwrt, DIRECTION dir) : this(num, nm, number, nd.objectId, fctr, ovrwrt, dir)
        {
        }
        internal GsaInfluenceNode(int num, string nm, int number, int nd, double fctr, bool ovrwrt, DIRECTION dir) : base(num, nm)
        {
            // A number of zero or less falls back to objectId as it stands after the base constructor
            // has run.
            Number = number > 0 ? number : objectId;
            NodeId = nd;
            Factor = fctr;
            IsActive = ovrwrt;
            Direction = dir;
        }

        /// <summary>Returns the text record of this GsaInfluenceNode</summary>
        /// <returns>The text record of this GsaInfluenceNode.</returns>
        public override string ToString(GSAVersion version)
        {
            string result = "INF_NODE.2";
            // This block rewrites extraText in place, so while IncludeHidden is set the token
            // replacement is applied to the stored value on each call.
            if (extraText != "" || analysisModel.IncludeHidden)
            {
                if (analysisModel.IncludeHidden)
                    extraText = TextParsing.ReplaceMatchingToken(extraText, EncodedStringTable.GetString(44581), EncodedStringTable.GetString(44617));
                result = result + EncodedStringTable.GetString(44902) + extraText;
            }
            // After the keyword come the name, Number, NodeId, factor, YES or NO for IsActive, the
            // sequence or @A, and the direction's enum name.
            return result + "\t" + objectName + "\t" + Number.ToString() + "\t" + NodeId.ToString() + "\t" + Factor.ToString(ggBasic.ni) + "\t" + (IsActive ? "YES" : "NO") + "\t" + (Sequence == 0 ? "@A" : Sequence.ToString()) + "\t" + Direction.ToString();
        }
        internal static GsaInfluenceNode Parse(string str)
        {
            return ParseNode(getFields(str));
        }
        internal static GsaInfluenceNode ParseNode(List<string> fields)
        {
            if (fields == null)
                return null;
            // The first field, cut at the marker, must equal NODE ignoring case. Any other record
            // kind yields null rather than an exception.
            int compare = string.Compare(TextParsing.TruncateAtMarker(fields[0]), "NODE", true);
            if (compare != 0)
                return null;
            int tgt = 0;
            // @A in any letter case means sequence 0, and "7" gives 7. Any other non-numeric value
            // throws from int.Parse.
            if (string.Compare(fields[6], "@A", true) != 0)
                tgt = int.Parse(fields[6]);
            // The object number passed to the base is 0. YES is matched case-sensitively here, so
            // "yes" parses as inactive. The initializer assigns Sequence and extraText after the
            // constructor has run.
            GsaInfluenceNode result = new GsaInfluenceNode(0, fields[1], int.Parse(fields[2]), int.Parse(fields[3]), double.Parse(fields[4], ggBasic.ni), string.Compare(fields[5], "YES") == 0,
                   (DIRECTION)Enum.Parse(typeof(DIRECTION), fields[7]))
            { Sequence = tgt, extraText = TextParsing.GetTextAfterMarker(fields[0]) };
            return result;
        }
    }/// <summary>
     /// Class for storing GSA Influenced Beam
     /// </summary>
    public class GsaInfluenceBeam : StructObj
    {
        internal int Number = 1;
        internal int BeamId = 0;
        internal double Position = 0;
        internal double Factor = 1;
        internal bool IsActive = true;
        internal int Sequence = 0;
        internal DIRECTION Direction;

        /// <summary>Default constructor</summary>
        public GsaInfluenceBeam() { }
        /// <summary>
        /// el must be non-null; only its objectId is kept as BeamId.
        /// </summary>
        internal GsaInfluenceBeam(int num, string nm, int number, GSAElement el, double pos, double fctr, bool ovrwrt, DIRECTION dir) : this(num, nm, number, el.objectId, pos, fctr, ovrwrt, dir)
        {
        }
        internal GsaInfluenceBeam(int num, string nm, int number, int el, double pos, double fctr, bool ovrwrt, DIRECTION dir) : base(num, nm)
        {
            // A number of zero or less falls back to objectId as it stands after the base constructor
            // has run.
            Number = number > 0 ? number : objectId;
            BeamId = el;
            Position = pos;
            Factor = fctr;
            IsActive = ovrwrt;
            Direction = dir;
        }
        /// <summary>Returns the text record of this GsaInfluenceBeam</summary>
        /// <returns>The text record of this GsaInfluenceBeam.</returns>
        public override string ToString(GSAVersion version)
        {
            string result = "INF_BEAM.3";
            // Rewrites extraText in place the same way as for nodes, using the beam's own token
            // pair.
            if (extraText != "" || analysisModel.IncludeHidden)
            {
                if (analysisModel.IncludeHidden)
                    extraText = TextParsing.ReplaceMatchingToken(extraText, EncodedStringTable.GetString(38965), EncodedStringTable.GetString(38984));
                result = result + EncodedStringTable.GetString(38983) + extraText;
            }
            // Beam records place Position between BeamId and the factor, so each later field sits
            // one place further along than in the node record.
            return result + "\t" + objectName + "\t" + Number.ToString() + "\t" + BeamId.ToString() + "\t" + Position.ToString(ggBasic.ni) + "\t" + Factor.ToString(ggBasic.ni) + "\t" +
                (IsActive ? "YES" : "NO") + "\t" + (Sequence == 0 ? "@A" : Sequence.ToString()) + "\t" + Direction.ToString();
        }
        internal static GsaInfluenceBeam Parse(string str)
        {
            return ParseBeam(getFields(str));
        }
        internal static GsaInfluenceBeam ParseBeam(List<string> fields)
        {
            if (fields == null)
                return null;
            int compare = string.Compare(TextParsing.TruncateAtMarker(fields[0]), "BEAM", true);
            if (compare != 0)
                return null;
            int tgt = 0;
            // Indices are one higher than in ParseNode because fields[4] holds the position.
            if (string.Compare(fields[7], "@A", true) != 0)
                tgt = int.Parse(fields[7]);
            // The position field is read through ParseLength rather than a plain double.Parse.
            double pos = ParseLength(fields[4]);
            // Here YES is compared ignoring case, unlike in ParseNode.
            GsaInfluenceBeam result = new GsaInfluenceBeam(0, fields[1], int.Parse(fields[2]), int.Parse(fields[3]), pos, double.Parse(fields[5], ggBasic.ni), string.Compare(fields[6], "YES", true) == 0,
                   (DIRECTION)Enum.Parse(typeof(DIRECTION), fields[8]));
            result.Sequence = tgt;
            result.extraText = TextParsing.GetTextAfterMarker(fields[0]);
            return result;
        }
    }
}
