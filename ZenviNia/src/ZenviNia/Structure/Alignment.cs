using System;
using System.Collections.Generic;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Class Alignment represents the properties of GSA's 'ALIGN' for specifying an alignment
    /// </summary>
    /// <seealso cref="ZenviNia.Structure.StructObj" />
    public class Alignment : StructObj
    {
        internal int Reserved;
        /// <summary>
        /// Initializes a new instance of the <see cref="Alignment"/> class.
        /// </summary>
        public Alignment() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="Alignment"/> class.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="name">The name.</param>
        /// <param name="alignPoints">The alignment points.</param>
        public Alignment(int id, string name, List<AlignmentPoint> alignPoints) : base(id, name)
        {
            // Points are appended in the caller's order; the caller's list itself is not kept.
            Points.AddRange(alignPoints);
        }
        internal Alignment(int id, string name, List<AlignmentPoint> alignPoints, int days) : this(id, name, alignPoints)
        {
            Code = days;
        }
        /// <summary>
        /// Code is taken from the grid plane's objectId.
        /// </summary>
        internal Alignment(int id, string name, StructGridPlane lineGeom, List<AlignmentPoint> alignPoints) : this(id, name, alignPoints, lineGeom.objectId)
        {
        }
        internal static new Alignment Parse(string str)
        {
            return FromFields(getFields(str));
        }
        internal static Alignment FromFields(List<string> a)
        {
            // Returns null for a null field list, or when the first field (with any text after the
            // marker removed) is not ALIGN, compared case-insensitively; the removed text is kept
            // in extraText.
            if(a == null || string.Compare(TextParsing.TruncateAtMarker(a[0]), "ALIGN", true) != 0)
                return null;
            // Field 4 holds the point count N, and fields 5 onward hold N value pairs, so a record
            // with N = 2 needs at least 9 fields or indexing throws.
            int num = int.Parse(a[4]);
            List<AlignmentPoint> l = new List<AlignmentPoint>(num);
            // The second value of a pair is the curvature 1/R, with 0 for a straight.
            for (int i = 0; i < num; i++)
            {
                double curvature = double.Parse(a[5 + i * 2 + 1], ggBasic.ni);
                l.Add(new AlignmentPoint(double.Parse(a[5 + i * 2], ggBasic.ni), curvature == 0 ? 0 : 1.0 / curvature));
            }
            // Field 3 becomes Code, and field 1 becomes the identifier.
            return new Alignment(int.Parse(a[1]), a[2], l, int.Parse(a[3])) { extraText = TextParsing.GetTextAfterMarker(a[0]) };
        }
        internal List<AlignmentPoint> Points = new List<AlignmentPoint>();

        internal int Code = 0;

        /// <summary>
        /// Returns a string that represents this instance for a particular GSA version.
        /// </summary>
        /// <param name="version">The version.</param>
        /// <returns>A <see cref="System.String" /> that represents this instance.</returns>
        public override string ToString(GSAVersion version)
        {
            string s = "SET";
            // With IncludeHidden set, the spacePrefixed() prefix is always added, even for empty extraText,
            // and any ALIGN token in extraText is first replaced by SET_AT; the replacement is
            // stored back into extraText.
            if (extraText != "" || analysisModel.IncludeHidden)
            {
                if (analysisModel.IncludeHidden)
                    extraText = TextParsing.ReplaceMatchingToken(extraText, "ALIGN", "SET_AT");
                s += spacePrefixed(extraText);
            }
            // Each point writes its chainage, then 1/Radius; radii under 0.001 in magnitude write
            // 0 so a zero radius never divides. For example, a radius of 250 writes 0.004.
            return s + "\tALIGN\t" + objectId.ToString() + "\t" + objectName + "\t" + Code.ToString() + "\t" + Points.Count.ToString() + "\t" + string.Join("\t", Points.ConvertAll(a => a.Chainage.ToString(ggBasic.ni) + "\t" + (Math.Abs(a.Radius) < 0.001 ? 0 : 1.0 / a.Radius).ToString(ggBasic.ni)));
        }
    }
    /// <summary>
    /// Class AlignmentPoint represents the alignment point coordinates of <see cref="Alignment"/>
    /// </summary>
    public class AlignmentPoint
    {
        /// <summary>
        /// Chainage along the alignment
        /// </summary>
        public double Chainage;
        /// <summary>
        /// Radius at chainage
        /// </summary>
        public double Radius;
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A <see cref="string" /> that represents the current object.</returns>
        public override string ToString()
        {
            return "[" + Chainage.ToString(ggBasic.ni) + "m, " + Radius.ToString(ggBasic.ni) + "m]";
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="AlignmentPoint"/> class.
        /// </summary>
        /// <param name="chainage">The chainage.</param>
        /// <param name="radius">The radius.</param>
        public AlignmentPoint(double chainage, double radius) { Chainage = chainage; Radius = radius; }
    }
}
