/*
 * Defines the result records for nodes and elements. Each record holds an id, a load case and
 * three components, and the one-dimensional element results add a position along the element. Most
 * result types pair a static parser that builds an instance from a list of text fields with a
 * queryString builder for one id and case. Each also has a ToString that writes the record back as
 * text. StructResultMoment2d keeps its values in its own fields without the shared base.
 */
using ZenviNia.Structure;

namespace ZenviNia.Structure.GSA.Results
{
    public class GSAResult
    {
        /// <summary>
        /// Components are stored exactly as given. Whether they are a translation, rotation, force
        /// or moment depends on the derived type that calls this constructor.
        /// </summary>
        public GSAResult(int id, int caseID, double x, double y, double z)
        {
            Identifier = id;
            CaseNumber = caseID;
            XValue = x;
            YValue = y;
            ZValue = z;
        }
        /// <summary>
        /// Each internal field backs the public property just below it, so code in this assembly
        /// and outside callers read and write the same value.
        /// </summary>
        internal int Identifier = 0;
        public int ID { get { return Identifier; } set { Identifier = value; } }
        internal int CaseNumber = 0;
        public int Case { get { return CaseNumber; } set { CaseNumber = value; } }
        internal double XValue = 0;
        public double X { get { return XValue; } set { XValue = value; } }
        internal double YValue = 0;
        public double Y { get { return YValue; } set { YValue = value; } }
        internal double ZValue = 0;
        public double Z { get { return ZValue; } set { ZValue = value; } }
    }
    public class GSAResult1D : GSAResult
    {
        public GSAResult1D(int id, int caseID, double pos, double x, double y, double z) : base(id, caseID, x, y, z) { PositionValue = pos; }
        internal double PositionValue = 0;
        public double Position { get { return PositionValue; } set { PositionValue = value; } }
    }
    public class GSANodeDisplacement : GSAResult
    {
        public GSANodeDisplacement(int id, int caseID, double x, double y, double z) : base(id, caseID, x, y, z) { }
        /// <summary>
        /// Returns null for a null record. It also returns null when the first field, after
        /// TextParsing.TruncateAtMarker, is not "NODE.1" in a case-insensitive match. A matching
        /// record needs at least six fields: id, case and three components. Fewer fields throw
        /// ArgumentOutOfRangeException, and non-numeric text throws FormatException.
        /// </summary>
        internal static GSANodeDisplacement ParseDisplacement(System.Collections.Generic.List<string> record)
        {
            if (record == null)
                return null;
            if (string.Compare(TextParsing.TruncateAtMarker(record[0]), "NODE.1", true) == 0)
                return new GSANodeDisplacement(int.Parse(record[1]), int.Parse(record[2]), double.Parse(record[3], ggBasic.ni), double.Parse(record[4], ggBasic.ni), double.Parse(record[5]));
            return null;
        }
        /// <summary>
        /// All four node result types produce this same output, which starts with "NODE " whatever
        /// the kind. The text alone therefore does not tell displacements from rotations or
        /// reactions.
        /// </summary>
        public override string ToString()
        { return "NODE " + Identifier.ToString() + ", " + CaseNumber.ToString() + ", " + XValue.ToString(ggBasic.niDOT) + ", " + YValue.ToString(ggBasic.niDOT) + ", " + ZValue.ToString(ggBasic.niDOT); }
        /// <summary>
        /// For id 12 and case 3 this returns "NODE:DISP.1,,,12,,3". The run of commas places the id
        /// and case at fixed field positions.
        /// </summary>
        public static string queryString(int id, int caseid)
        { return "NODE:DISP.1,,," + id.ToString() + ",," + caseid.ToString(); }
    }
    public class GSANodeRotation : GSAResult
    {
        public GSANodeRotation(int id, int caseID, double x, double y, double z) : base(id, caseID, x, y, z) { }
        /// <summary>
        /// Same checks as ParseDisplacement, but it matches "NODE.2".
        /// </summary>
        internal static GSANodeRotation ParseRotation(System.Collections.Generic.List<string> record)
        {
            if (record == null)
                return null;
            if (string.Compare(TextParsing.TruncateAtMarker(record[0]), "NODE.2", true) == 0)
                return new GSANodeRotation(int.Parse(record[1]), int.Parse(record[2]), double.Parse(record[3], ggBasic.ni), double.Parse(record[4], ggBasic.ni), double.Parse(record[5]));
            return null;
        }
        public override string ToString()
        { return "NODE " + Identifier.ToString() + ", " + CaseNumber.ToString() + ", " + XValue.ToString(ggBasic.niDOT) + ", " + YValue.ToString(ggBasic.niDOT) + ", " + ZValue.ToString(ggBasic.niDOT); }
        /// <summary>
        /// For id 12 and case 3 this gives "NODE:RESTRAINT.2,,,12,,,,3", which has two more empty
        /// fields before the case than the displacement query.
        /// </summary>
        public static string queryString(int id, int caseid)
        { return "NODE:RESTRAINT.2,,," + id.ToString() + ",,,," + caseid.ToString(); }
    }
    public class GSANodeReactionForce : GSAResult
    {
        public GSANodeReactionForce(int id, int caseID, double x, double y, double z) : base(id, caseID, x, y, z) { }
        /// <summary>
        /// Same checks as ParseDisplacement, but it matches "NODE.3".
        /// </summary>
        internal static GSANodeReactionForce ParseReactionForce(System.Collections.Generic.List<string> record)
        {
            if (record == null)
                return null;
            if (string.Compare(TextParsing.TruncateAtMarker(record[0]), "NODE.3", true) == 0)
                return new GSANodeReactionForce(int.Parse(record[1]), int.Parse(record[2]), double.Parse(record[3], ggBasic.ni), double.Parse(record[4], ggBasic.ni), double.Parse(record[5]));
            return null;
        }
        public override string ToString()
        { return "NODE " + Identifier.ToString() + ", " + CaseNumber.ToString() + ", " + XValue.ToString(ggBasic.niDOT) + ", " + YValue.ToString(ggBasic.niDOT) + ", " + ZValue.ToString(ggBasic.niDOT); }
        /// <summary>
        /// For id 12 and case 3 this gives "NODE:REACT.3,,,12,,,3". The moment query differs only
        /// in its .4 suffix.
        /// </summary>
        public static string queryString(int id, int caseid)
        { return "NODE:REACT.3,,," + id.ToString() + ",,," + caseid.ToString(); }
    }
    public class GSANodeReactionMoment : GSAResult
    {
        public GSANodeReactionMoment(int id, int caseID, double x, double y, double z) : base(id, caseID, x, y, z) { }
        /// <summary>
        /// Same checks as ParseDisplacement, but it matches "NODE.4".
        /// </summary>
        internal static GSANodeReactionMoment ParseReactionMoment(System.Collections.Generic.List<string> record)
        {
            if (record == null)
                return null;
            if (string.Compare(TextParsing.TruncateAtMarker(record[0]), "NODE.4", true) == 0)
                return new GSANodeReactionMoment(int.Parse(record[1]), int.Parse(record[2]), double.Parse(record[3], ggBasic.ni), double.Parse(record[4], ggBasic.ni), double.Parse(record[5]));
            return null;
        }
        public override string ToString()
        { return "NODE " + Identifier.ToString() + ", " + CaseNumber.ToString() + ", " + XValue.ToString(ggBasic.niDOT) + ", " + YValue.ToString(ggBasic.niDOT) + ", " + ZValue.ToString(ggBasic.niDOT); }
        public static string queryString(int id, int caseid)
        { return "NODE:REACT.4,,," + id.ToString() + ",,," + caseid.ToString(); }
    }
    /// <summary>
    /// Holds a two-dimensional element moment for an element, a case and an integer position. It
    /// does not derive from GSAResult and has no parser.
    /// </summary>
    public class StructResultMoment2d
    {
        public StructResultMoment2d(int elem, int caseID, int pos, double xx, double yy, double zz)
        {
            ElementNumber = elem;
            CaseNumber = caseID;
            Position = pos;
            ValueX = xx;
            ValueY = yy;
            ValueZ = zz;
        }
        internal int ElementNumber = 0;
        internal int CaseNumber = 0;
        internal int Position = 0;
        internal double ValueX = 0;
        internal double ValueY = 0;
        internal double ValueZ = 0;
        /// <summary>
        /// The position is not written, so records for different positions on the same element and
        /// case print the same.
        /// </summary>
        public override string ToString()
        { return "EL2DMOMENT " + ElementNumber.ToString() + ", " + CaseNumber.ToString() + ", " + ValueX.ToString(ggBasic.ni) + ", " + ValueY.ToString(ggBasic.ni) + ", " + ValueZ.ToString(ggBasic.ni); }
        /// <summary>
        /// Element, case and position follow the command prefix and its three embedded null
        /// characters, each separated by the same encoded table entry.
        /// </summary>
        public static string queryString(int elem, int caseid, int pos)
        { return "ELEMENT:TOPFORCE.4\0\0\0" + elem.ToString() + EncodedStringTable.GetString(23487) + caseid.ToString() + EncodedStringTable.GetString(23487) + pos.ToString(); }
    }
    public class GSA1DForce : GSAResult1D
    {
        public GSA1DForce(int id, int caseID, double pos, double x, double y, double z) : base(id, caseID, pos, x, y, z) { }
        /// <summary>
        /// Takes seven fields: record[3] becomes the position and record[4] to record[6] the three
        /// components. The first field must be "EL1DFORCE" after truncation, compared without
        /// regard to case; otherwise the method returns null.
        /// </summary>
        internal static GSA1DForce ParseForce1D(System.Collections.Generic.List<string> record)
        {
            if (record == null)
                return null;
            if (string.Compare(TextParsing.TruncateAtMarker(record[0]), "EL1DFORCE", true) == 0)
                return new GSA1DForce(int.Parse(record[1]), int.Parse(record[2]), double.Parse(record[3], ggBasic.ni), double.Parse(record[4], ggBasic.ni), double.Parse(record[5]), double.Parse(record[6], ggBasic.ni));
            return null;
        }
        public override string ToString()
        { return "EL1DFORCE " + Identifier.ToString() + ", " + CaseNumber.ToString() + ", " + PositionValue.ToString(ggBasic.niDOT) + ", " + XValue.ToString(ggBasic.niDOT) + ", " + YValue.ToString(ggBasic.niDOT) + ", " + ZValue.ToString(ggBasic.niDOT); }
        /// <summary>
        /// For example, id 7, case 2 and position 0.5 give "ELEMENT:FORCE.1," then 7, an encoded
        /// separator, 2, the same separator and the position text.
        /// </summary>
        public static string queryString(int id, int caseid, double pos)
        { return "ELEMENT:FORCE.1," + id.ToString() + EncodedStringTable.GetString(24233) + caseid.ToString() + EncodedStringTable.GetString(24233) + pos.ToString(); }
    }
    public class GSA1DMoment : GSAResult1D
    {
        public GSA1DMoment(int id, int caseID, double pos, double x, double y, double z) : base(id, caseID, pos, x, y, z) { }
        /// <summary>
        /// Same layout as ParseForce1D, but the first field must be "EL1DMOMENT".
        /// </summary>
        internal static GSA1DMoment ParseMoment1D(System.Collections.Generic.List<string> record)
        {
            if (record == null)
                return null;
            if (string.Compare(TextParsing.TruncateAtMarker(record[0]), "EL1DMOMENT", true) == 0)
                return new GSA1DMoment(int.Parse(record[1]), int.Parse(record[2]), double.Parse(record[3], ggBasic.ni), double.Parse(record[4], ggBasic.ni), double.Parse(record[5]), double.Parse(record[6], ggBasic.ni));
            return null;
        }
        public override string ToString()
        { return "EL1DMOMENT " + Identifier.ToString() + ", " + CaseNumber.ToString() + ", " + PositionValue.ToString(ggBasic.niDOT) + ", " + XValue.ToString(ggBasic.niDOT) + ", " + YValue.ToString(ggBasic.niDOT) + ", " + ZValue.ToString(ggBasic.niDOT); }
        /// <summary>
        /// Built like the force query, but with the ".5" suffix and a different encoded separator
        /// entry.
        /// </summary>
        public static string queryString(int id, int caseid, double pos)
        { return "ELEMENT:FORCE.5," + id.ToString() + EncodedStringTable.GetString(17786) + caseid.ToString() + EncodedStringTable.GetString(17786) + pos.ToString(); }
    }
}
