using System;
using System.Collections.Generic;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Class PathVehicle represents the properties of GSA's 'PATH_VEHICLE' to specify the vehical location across the alignment and across the lane
    /// </summary>
    /// <seealso cref="ZenviNia.Structure.StructObj" />
    public class PathVehicle : StructObj
    {
        internal PathVehicle(int id, string name, GSA.GsaPathType pathType, int days, Alignment a, double loc, double pathLoc, double offset) : this(id, name, pathType, days, a.objectId, loc, pathLoc, offset) { }
        internal PathVehicle(int id, string name, GSA.GsaPathType pathType, int days, int alignId, double loc, double pathLoc, double offset) : base(id, name)
        {
            PathType = pathType;
            LaneCount = days;
            AlignmentId = alignId;
            Position = loc;
            Length = pathLoc;
            Factor = offset;
        }
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <param name="version">GSA version.</param>
        /// <returns>A <see cref="string" /> that represents the current object.</returns>
        public override string ToString(GSAVersion version)
        {
            string s = "SET";
            // With IncludeHidden set, any PATH_VEHICLE token in extraText becomes SET_AT and the
            // spacePrefixed() prefix is always added; the change is stored in extraText.
            if (extraText != "" || analysisModel.IncludeHidden) { if (analysisModel.IncludeHidden) extraText = TextParsing.ReplaceMatchingToken(extraText, "PATH_VEHICLE", "SET_AT"); s += spacePrefixed(extraText); }
            // Field order is id, name, path type name, lane count, alignment id, position, length,
            // factor; FromFields reads them back from indices 1 to 8 in the same order.
            return s + "\tPATH_VEHICLE\t" + objectId.ToString() + "\t" + objectName + "\t" + PathType.ToString() + "\t" + LaneCount.ToString()
                + "\t" + AlignmentId.ToString() + "\t" + Position.ToString(ggBasic.ni) + "\t" + Length.ToString(ggBasic.ni) + "\t" + Factor.ToString(ggBasic.ni);
        }

        internal GSA.GsaPathType PathType;
        internal int LaneCount = 1;
        internal int AlignmentId;
        internal double Position;
        internal double Length;
        /// <summary>
        /// The parameterless and alignment-only constructors leave Factor at 0.5 and LaneCount at
        /// 1.
        /// </summary>
        internal double Factor = 0.5;

        /// <summary>
        /// Initializes a new instance of the <see cref="PathVehicle"/> class.
        /// </summary>
        public PathVehicle() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="PathVehicle"/> class.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="name">The name.</param>
        /// <param name="alignment">The alignment.</param>
        public PathVehicle(int id, string name, int alignment) : base(id, name) { AlignmentId = alignment; }
        internal static new PathVehicle Parse(string str)
        {
            return FromFields(getFields(str));
        }
        internal static PathVehicle FromFields(List<string> a)
        {
            if(a == null || string.Compare(TextParsing.TruncateAtMarker(a[0]), "PATH_VEHICLE", true) != 0)
                return null;
            // If the text is not a path type name, TryParse sets pt to the enum's zero value, not
            // to the LANE assigned just before.
            GSA.GsaPathType pt = GSA.GsaPathType.LANE; Enum.TryParse(a[3], true, out pt);
            // Field 4 is read into LaneCount and field 5 into AlignmentId.
            return new PathVehicle(int.Parse(a[1], ggBasic.ni), a[2], pt, int.Parse(a[4]), int.Parse(a[5]), double.Parse(a[6], ggBasic.ni), double.Parse(a[7], ggBasic.ni), double.Parse(a[8], ggBasic.ni)) { extraText = TextParsing.GetTextAfterMarker(a[0]) };
        }
    }
}
