/*
 * Converts structural model objects to and from delimited text records: rigid links, restraint
 * assignments, an EC8 response spectrum, section, hole, cable, spacer, link and damper properties,
 * force densities and 1D/2D soap stresses. Parse methods split a record with StructObj.getFields
 * and compare the first field, cut at its marker, to a keyword without regard to case. They return
 * null for a null field list or a keyword mismatch, and otherwise build the object from fixed
 * field positions. The ToString overloads join fields with separators from EncodedStringTable and
 * format doubles with ggBasic.ni. The same provider is used in parsing, so written records read
 * back the same way. RigidLink, RestraintAssignment and SectionHole read the global ModelState,
 * and when LegacyNames is set they rewrite their own extraText while writing.
 */
using System;
using System.Collections.Generic;
using ST = ZenviNia.Structure;
using geo = ZenviNia.Structure.GSA;

/// <summary>
/// A rigid link from one start node to the nodes of a text node list; LinkLines turns it into
/// geometry by looking nodes up in ModelState.Active.
/// </summary>
internal class RigidLink : ST.StructConstraint, ST.Elements.IStructRigidLink
{
    /// <summary>
    /// Index into ModelState.Active.Nodes for the node every link line starts from.
    /// </summary>
    internal int StartNodeIndex;
    internal geo.GSARIGIDLINKTYPE LinkType;
    /// <summary>
    /// Node list kept as unexpanded text; LinkLines expands it each time it is read.
    /// </summary>
    internal string NodeList;
    internal int Sequence;

    /// <summary>
    /// Builds one line from the start node's point to the point of each node that the list resolves
    /// to, so it is recomputed on every get. It yields an empty list when the start node is null,
    /// and it skips list entries whose slot is not a StructNode.
    /// </summary>
    public List<Rhino.Geometry.Line> LinkLines
    {
        get
        {
            List<Rhino.Geometry.Line> llines = new List<Rhino.Geometry.Line>();
            ST.StructNode n = ModelState.Active.Nodes[StartNodeIndex];
            if (n != null)
            {
                // The throwaway GSAList, with id 0 and an empty name, only serves to expand
                // NodeList into indices against the active model's node keys.
                var ln = (new geo.GSAList(0, "", ST.StructLists.StructListType.NODE, NodeList)).GetItemList(ModelState.Active.NodeKeys);
                foreach (int i in ln)
                    if (ModelState.Active.Nodes[i] is ST.StructNode no)
                        llines.Add(new Rhino.Geometry.Line(n.Point, no.Point));
            }
            return llines;
        }
    }
    public RigidLink()
    { }
    /// <summary>
    /// Argument order is start node, link type, node list text, then sequence number.
    /// </summary>
    internal RigidLink(int nod, geo.GSARIGIDLINKTYPE t, string mem, int to)
    {
        StartNodeIndex = nod; LinkType = t; NodeList = mem; Sequence = to;
    }
    internal static RigidLink Parse(string str)
    {
        return ParseRigidLink(ST.StructObj.getFields(str));
    }
    /// <summary>
    /// Accepts two layouts, told apart by whether field 2 is an integer. In the short form, field 1
    /// is the start node, field 2 the type, field 3 the list, and field 4 the sequence, read only
    /// when there are exactly five fields. In the long form, for example [keyword, "L1", "3", type,
    /// "4 5", "2"], the name is "L1", the node is 3, the list is "4 5" and the sequence is 2.
    /// </summary>
    internal static RigidLink ParseRigidLink(List<string> str)
    {
        if (str == null)
            return null;
        // A record whose leading keyword, cut at the marker, does not match gives null rather than
        // a link.
        if (string.Compare(TextParsing.TruncateAtMarker(str[0]), EncodedStringTable.GetString(22410), true) != 0)
            return null;
        int to = 0;
        int node;
        // When Enum.TryParse fails it sets t to the enum's zero value, so an unknown type text
        // does not keep this initial value.
        geo.GSARIGIDLINKTYPE t = geo.GSARIGIDLINKTYPE.ALL;
        if (!int.TryParse(str[2], out node))
        {
            Enum.TryParse<geo.GSARIGIDLINKTYPE>(str[2], out t);
            if (str.Count == 5 && !string.IsNullOrEmpty(str[4]))
                int.TryParse(str[4], out to);
            // In the short form int.Parse throws if field 1 is not an integer, and neither Name
            // nor extraText is set.
            return new RigidLink(int.Parse(str[1]), t, str[3], to);
        }
        // The sequence is optional in the long form; an empty or missing sixth field leaves it at
        // 0.
        if (str.Count > 5 && !string.IsNullOrEmpty(str[5]))
            int.TryParse(str[5], out to);
        Enum.TryParse<geo.GSARIGIDLINKTYPE>(str[3], out t);
        // Only the long form carries a name and keeps the text after the keyword marker as
        // extraText for ToString to write back.
        return new RigidLink(node, t, str[4], to) { Name = str[1], extraText = TextParsing.GetTextAfterMarker(str[0]) };
    }
    /// <summary>
    /// Always writes the long layout, so the name lands in field 1 and the start node in field 2,
    /// where ParseRigidLink expects them.
    /// </summary>
    public override string ToString(ST.GSAVersion version)
    {
        string all = "";
        // With LegacyNames set, the marker is appended even when extraText is empty. The token
        // replacement changes the stored extraText, so every later call sees the replaced text.
        if (extraText != "" || ModelState.LegacyNames)
        {
            if (ModelState.LegacyNames)
                extraText = TextParsing.ReplaceMatchingToken(extraText, EncodedStringTable.GetString(22460), EncodedStringTable.GetString(22455));
            all += EncodedStringTable.GetString(22477) + extraText;
        }
        string sep = EncodedStringTable.GetString(22520);
        return EncodedStringTable.GetString(22482) + all + sep + objectName + sep + StartNodeIndex.ToString() + sep + LinkType.ToString() + sep + NodeList + sep + Sequence.ToString();
    }
}

internal partial class RestraintAssignment : ST.StructObj
{
    /// <summary>
    /// Node and element lists are held as separator-joined text; ElementNumbers starts from a table
    /// default that the constructor replaces only when it is given element ids.
    /// </summary>
    internal string NodeNumbers = "";
    internal string ElementNumbers = EncodedStringTable.GetString(22555);
    internal ST.StructNodeRestraint Restraint = new ST.StructNodeRestraint();
    public RestraintAssignment()
    { }
    /// <summary>
    /// Joins the node ids with the table separator, so [4, 7, 9] becomes "4", sep, "7", sep, "9";
    /// an empty nNode throws on nNode[0]. A null or empty rot leaves ElementNumbers at its default.
    /// </summary>
    internal RestraintAssignment(string name, List<int> nNode, ST.StructNodeRestraint rest, List<int> rot) : base(0, name)
    {
        string all = nNode[0].ToString();
        for (int i = 1; i < nNode.Count; i++)
            all += EncodedStringTable.GetString(22547) + nNode[i].ToString();
        NodeNumbers = all;
        if (rot != null && rot.Count > 0)
        {
            all = rot[0].ToString();
            for (int i = 1; i < rot.Count; i++)
                all += EncodedStringTable.GetString(22547) + rot[i].ToString();
            ElementNumbers = all;
        }
        Restraint = rest;
    }
    internal static RestraintAssignment Parse(string str)
    {
        return ParseRestraint(ST.StructObj.getFields(str));
    }
    /// <summary>
    /// Fields 2 to 7 are integers turned into restraint flags in the order X, Y, Z, XX, YY, ZZ,
    /// where any nonzero value means true. Field 1 is the name and fields 8 and 9 are the node and
    /// element list texts.
    /// </summary>
    internal static RestraintAssignment ParseRestraint(List<string> str)
    {
        if (str == null)
            return null;
        if (string.Compare(TextParsing.TruncateAtMarker(str[0]), EncodedStringTable.GetString(22630), true) == 0)
        {
            // A non-integer in any of fields 2 to 7 makes int.Parse throw instead of returning
            // null.
            ST.StructNodeRestraint restraint = new ST.StructNodeRestraint(System.Convert.ToBoolean(int.Parse(str[2])), System.Convert.ToBoolean(int.Parse(str[3])), System.Convert.ToBoolean(int.Parse(str[4])), System.Convert.ToBoolean(int.Parse(str[5])), System.Convert.ToBoolean(int.Parse(str[6])), System.Convert.ToBoolean(int.Parse(str[7])));
            return new RestraintAssignment(str[1], restraint, str[8], str[9]);
        }
        return null;
    }
    /// <summary>
    /// Writes the fields in the positions ParseRestraint reads, with each restraint flag written as
    /// 0 or 1 through Convert.ToInt16.
    /// </summary>
    public override string ToString(ST.GSAVersion version)
    {
        string all = EncodedStringTable.GetString(22643);
        // As in RigidLink, LegacyNames rewrites the stored extraText in place and still appends
        // the marker when extraText is empty.
        if (extraText != "" || ModelState.LegacyNames)
        {
            if (ModelState.LegacyNames)
                extraText = TextParsing.ReplaceMatchingToken(extraText, EncodedStringTable.GetString(22698), EncodedStringTable.GetString(22701));
            all += EncodedStringTable.GetString(22735) + extraText;
        }
        string sep = EncodedStringTable.GetString(22724);
        return all + sep + objectName + sep + System.Convert.ToInt16(Restraint.X).ToString() + sep + System.Convert.ToInt16(Restraint.Y).ToString() + sep + System.Convert.ToInt16(Restraint.Z).ToString() + sep + System.Convert.ToInt16(Restraint.XX).ToString() + sep + System.Convert.ToInt16(Restraint.YY).ToString() + sep + System.Convert.ToInt16(Restraint.ZZ).ToString() + sep + NodeNumbers + sep + ElementNumbers;
    }
}

namespace ZenviNia.Structure.GSA
{
    /// <summary>
    /// Adds the CQC combination method, a scale choice and a CQC damping ratio that defaults to
    /// 0.05 to the base response spectrum.
    /// </summary>
    public class GSAResponseSpectra : ST.StructLoads.ResponseSpectra
    {
        public enum CQC { CODE, CONST, TABLE, MODE }
        public enum SCALE { CODE, NEWMARK_50, NEWMARK_84, ISO_19901, NONE }
        public CQC mCQC;
        public SCALE mScale;
        public double mCQCdamping = 0.05;
        public GSAResponseSpectra() : base()
        { }
        /// <summary>
        /// Copies the three GSA-specific settings after the base copy constructor has copied the
        /// shared ones.
        /// </summary>
        public GSAResponseSpectra(GSAResponseSpectra p) : base(p)
        {
            mCQC = p.mCQC;
            mScale = p.mScale;
            mCQCdamping = p.mCQCdamping;
        }
        public GSAResponseSpectra(int id, string name) : base(id, name) { }
    }
    /// <summary>
    /// EC8 spectrum settings with defaults of 1.0 for mI and mQ, 0.05 for mXi, 0.2 for mLower, and
    /// design mode on.
    /// </summary>
    public class GSAResponseSpectra_EC8 : GSAResponseSpectra
    {
        public enum CALCBASIS { CODE, ELASTIC, INELASTIC }
        public enum CODE { EC8_2004, EC8_2003, EC8_1994 }
        public enum SOIL { A, B, C, D, E }
        public enum SPECTRUMTYPE { TYPE_1, TYPE_2 }
        public CODE mCode;
        public SOIL mSoil;
        public SPECTRUMTYPE mSprectrumType;
        public double mAgR;
        public double mI = 1.0;
        public double mXi = 0.05;
        public double mQ = 1.0;
        public double mQd;
        public double mLower = 0.2;
        public bool mDesign = true;
        public GSAResponseSpectra_EC8() : base() { }
        public GSAResponseSpectra_EC8(int id, string name) : base(id, name) { }
        public GSAResponseSpectra_EC8(int id, string name, CODE codeyear, SOIL soiltype, SPECTRUMTYPE spectrumtype, double agr, double i, double xi, double q, double qd, double lower, bool design, CQC cqc, SCALE scale, double cqcdamping) : base(id, name)
        {
            mCode = codeyear;
            mSoil = soiltype;
            mSprectrumType = spectrumtype;
            mAgR = agr;
            mI = i;
            mXi = xi;
            mQ = q;
            mQd = qd;
            mLower = lower;
            mDesign = design;
            mCQC = cqc;
            mScale = scale;
            mCQCdamping = cqcdamping;
        }
        /// <summary>
        /// Writes id, name, soil, a spectrum-type token, the numeric parameters, the design flag,
        /// the CQC method and the scale. The damping value is appended only for CQC.CONST, so
        /// records of that kind have one more field.
        /// </summary>
        public override string ToString(GSAVersion version)
        {
            string sep = EncodedStringTable.GetString(22447);
            string all = EncodedStringTable.GetString(22429) + objectId.ToString() + sep + objectName + EncodedStringTable.GetString(22439) + mSoil.ToString() + sep;
            // Each of the two spectrum types maps to its own fixed table token; any other value
            // adds nothing at this point.
            if (mSprectrumType == SPECTRUMTYPE.TYPE_1)
                all += EncodedStringTable.GetString(22994);
            else if (mSprectrumType == SPECTRUMTYPE.TYPE_2)
                all += EncodedStringTable.GetString(22997);
            all += mAgR.ToString(ggBasic.ni) + sep + mI.ToString(ggBasic.ni) + sep + mXi.ToString(ggBasic.ni) + sep + mQ.ToString(ggBasic.ni) + sep + mQd.ToString(ggBasic.ni) + sep + mLower.ToString(ggBasic.ni) + sep + (mDesign ? EncodedStringTable.GetString(23013) : EncodedStringTable.GetString(23020)) + sep + mCQC.ToString() + sep + mScale.ToString();
            if (mCQC == CQC.CONST)
                all += (sep + mCQCdamping.ToString(ggBasic.ni));
            return all;
        }
    }

    public class GSASectionProperty : ST.Props.StructPropSec
    {
        /// <summary>
        /// True for a section that has no definition yet (a blank row of the section table).
        /// </summary>
        public bool IsBlank { get { return string.IsNullOrEmpty(DefinitionText); } }
        public GSASectionProperty() : base()
        { }
        internal GSASectionProperty(ST.Props.StructPropSec prop) : base(prop)
        { }
        internal GSASectionProperty(int i) : base(i)
        { }
        internal GSASectionProperty(int i, string n) : base(i, n)
        { }
        /// <summary>
        /// When the material is a grade, its MaterialType2 and ID are copied onto the section as
        /// well.
        /// </summary>
        internal GSASectionProperty(int v0, string v1, ST.StructMaterial material, ST.Props.StructPropSec.Parameters parameters) : base(v0, v1, material, parameters)
        {
            if (material is ST.StructMaterialGradeBase grade)
            {
                MaterialType = grade.MaterialType2;
                MaterialId = material.ID;
            }
        }

        /// <summary>
        /// Builds a section defined by text. fileName becomes DefinitionText, so IsBlank is false
        /// when it is non-empty, and the angle argument is stored in Cost.
        /// </summary>
        internal GSASectionProperty(int i, string v1, ST.StructMaterial material, string fileName, ST.Props.StructPropSec.TYPE mtype, double angle) : base(i, v1, material, null)
        {
            DefinitionText = fileName;
            Cost = angle;
            SectionType = mtype;
            if (material is ST.StructMaterialGradeBase grade)
            {
                MaterialType = grade.MaterialType2;
                MaterialId = material.ID;
            }
        }
        internal static GSASectionProperty Parse(string str)
        {
            return ParseSection(StructObj.getFields(str));
        }
        /// <summary>
        /// Leaves field checking to StructPropSec.ParseFields and only wraps a non-null result
        /// through the copy constructor.
        /// </summary>
        internal static GSASectionProperty ParseSection(List<string> str)
        {
            ST.Props.StructPropSec p = ST.Props.StructPropSec.ParseFields(str);
            if (p != null)
                return new GSASectionProperty(p);
            return null;
        }
    }
    /// <summary>
    /// A hole in a cross-section, written with the owning section's objectId, a tag, the shape, the
    /// area and its Y and Z position.
    /// </summary>
    public class SectionHole : StructObj
    {
        internal ST.Props.StructPropSec Section;
        internal GSASECTIONHOLESHAPE Shape;
        internal double Area;
        internal double PosY;
        internal double PosZ;
        internal string Tag = "";

        public SectionHole(ST.Props.StructPropSec prop, string tag, GSASECTIONHOLESHAPE shape, double area, double pos_y, double pos_z)
        {
            Section = prop;
            Tag = tag;
            Shape = shape;
            Area = area;
            PosY = pos_y;
            PosZ = pos_z;
        }
        public override string ToString()
        {
            string all = EncodedStringTable.GetString(22691);
            if (extraText != "" || ModelState.LegacyNames)
            {
                if (ModelState.LegacyNames)
                    extraText = TextParsing.ReplaceMatchingToken(extraText, EncodedStringTable.GetString(22867), EncodedStringTable.GetString(23386));
                all += EncodedStringTable.GetString(23390) + extraText;
            }
            string sep = EncodedStringTable.GetString(24108);
            // Section must be set, because its objectId is the first data field.
            return all + sep + Section.objectId.ToString() + sep + Tag + sep + Shape.ToString() + sep + Area.ToString(ggBasic.ni) + sep + PosY.ToString(ggBasic.ni) + sep + PosZ.ToString(ggBasic.ni);
        }
    }
    /// <summary>
    /// Cable section carrying stiffness, mass, thermal and damping values; the public properties
    /// read and write the internal fields directly.
    /// </summary>
    public class GSACableProperty : ST.Props.StructPropSec
    {
        internal double StiffnessValue;
        internal double MassValue;
        internal double ThermalValue;
        internal double DampingValue;
        public double Stiffness
        {
            get { return StiffnessValue; }
            set { StiffnessValue = value; }
        }
        public double Mass
        {
            get { return MassValue; }
            set { MassValue = value; }
        }
        public double Thermal
        {
            get { return ThermalValue; }
            set { ThermalValue = value; }
        }
        public double Damping
        {
            get { return DampingValue; }
            set { DampingValue = value; }
        }
        public GSACableProperty()
        { }
        public GSACableProperty(int id, string name, System.Drawing.Color col, double stiffness, double mass, double therm, double damping) : base(id, name)
        {
            objectColor = col;
            StiffnessValue = stiffness;
            MassValue = mass;
            ThermalValue = therm;
            DampingValue = damping;
        }
        internal static GSACableProperty Parse(string str)
        {
            return ParseCable(StructObj.getFields(str));
        }
        /// <summary>
        /// Fields 1 to 6 hold id, name, colour, stiffness, mass and thermal value. Damping in field
        /// 7 is optional and becomes 0.0 when absent. A malformed number throws instead of
        /// returning null.
        /// </summary>
        internal static GSACableProperty ParseCable(List<string> str)
        {
            if (str == null)
                return null;
            if (string.Compare(TextParsing.TruncateAtMarker(str[0]), EncodedStringTable.GetString(24125), true) == 0)
                return new GSACableProperty(int.Parse(str[1]), str[2], GwaColorParser.Parse(str[3]), double.Parse(str[4], ggBasic.ni), double.Parse(str[5], ggBasic.ni), double.Parse(str[6], ggBasic.ni), str.Count > 7 ? double.Parse(str[7], ggBasic.ni) : 0.0);
            return null;
        }
        /// <summary>
        /// Field order mirrors ParseCable, with the colour written through ggBasic.colorString, so
        /// a written record parses back.
        /// </summary>
        public override string ToString()
        {
            string sep = EncodedStringTable.GetString(16766);
            return EncodedStringTable.GetString(16748) + objectId.ToString() + sep + objectName + sep + ggBasic.colorString(objectColor) + sep + StiffnessValue.ToString(ggBasic.ni) + sep + MassValue.ToString(ggBasic.ni) + sep + ThermalValue.ToString(ggBasic.ni) + sep + DampingValue.ToString(ggBasic.ni);
        }
    }
    public class ForceDensity1D : StructObj
    {
        internal double Density;
        public ForceDensity1D(int id, string name, double density) : base(id, name)
        {
            Density = density;
        }
        public ForceDensity1D()
        { }
        /// <summary>
        /// Writes id, name and the density as a single record.
        /// </summary>
        public override string ToString(GSAVersion version)
        {
            string sep = EncodedStringTable.GetString(17096);
            return EncodedStringTable.GetString(16796) + objectId.ToString() + sep + objectName + sep + Density.ToString(ggBasic.ni);
        }
    }
    public class StructPropSpacer : ST.Props.StructProp
    {
        internal int Axis;
        internal SPACERTYPE Kind;
        internal SPACERLENGTHTYPE LengthKind;
        internal double Stiffness;
        internal double Ratio;
        public StructPropSpacer(int id, string name, System.Drawing.Color col, int axis, SPACERTYPE type, SPACERLENGTHTYPE lenType, double stiffness, double ratio) : base(id, name)
        {
            Axis = axis;
            Kind = type;
            LengthKind = lenType;
            Stiffness = stiffness;
            Ratio = ratio;
            Color = col;
        }
        public StructPropSpacer()
        { }
        public override string ToString(GSAVersion version)
        {
            string sep = EncodedStringTable.GetString(22746);
            return EncodedStringTable.GetString(22716) + objectId.ToString() + sep + objectName + sep + ggBasic.colorString(objectColor) + sep + Axis.ToString() + sep + Kind.ToString() + sep + LengthKind.ToString() + sep + Stiffness.ToString(ggBasic.ni) + sep + Ratio.ToString(ggBasic.ni);
        }
        /// <summary>
        /// Chooses the prefix by whether Kind is the SPACERTYPE zero value, then appends objectId.
        /// </summary>
        public override string ListToken()
        {
            return (Kind == default(SPACERTYPE) ? EncodedStringTable.GetString(22967) : EncodedStringTable.GetString(22763)) + objectId.ToString();
        }
    }
    public class StructPropLink : ST.Props.StructProp
    {
        public enum TYPE { ALL, PIN, XY_PLANE, YZ_PLANE, ZX_PLANE, XY_PLANE_PIN, YZ_PLANE_PIN, ZX_PLANE_PIN, BAR, TENS, COMP, CUSTOM, GENERIC }
        internal TYPE LinkType;
        internal string CustomLabel = "";
        public StructPropLink(int id, string name, System.Drawing.Color col, TYPE type, string custom) : base(id, name)
        {
            LinkType = type;
            CustomLabel = custom;
            Color = col;
        }
        public StructPropLink()
        { }
        /// <summary>
        /// A CUSTOM link writes its free-text CustomLabel in place of the enum name; every other
        /// type writes its enum name.
        /// </summary>
        public override string ToString(GSAVersion version)
        {
            string sep = EncodedStringTable.GetString(23007);
            return EncodedStringTable.GetString(22964) + objectId.ToString() + sep + objectName + sep + ggBasic.colorString(objectColor) + sep + (LinkType == TYPE.CUSTOM ? CustomLabel : LinkType.ToString());
        }
        public override string ListToken()
        {
            return EncodedStringTable.GetString(23005) + ID.ToString();
        }
    }
    public class StructPropDamper : ST.Props.StructProp
    {
        public enum TYPE { GENERAL, AXIAL, TORSIONAL, VISCOUS }
        internal double DampX;
        internal double DampY;
        internal double DampZ;
        internal double DampXX;
        internal double DampYY;
        internal double DampZZ;
        internal TYPE DamperType;
        public StructPropDamper(int id, string name, System.Drawing.Color col, TYPE type, double dampX, double dampY, double dampZ, double dampXX, double dampYY, double dampZZ) : base(id, name)
        {
            DamperType = type;
            Color = col;
            DampX = dampX;
            DampY = dampY;
            DampZ = dampZ;
            DampXX = dampXX;
            DampYY = dampYY;
            DampZZ = dampZZ;
        }
        public StructPropDamper()
        { }
        /// <summary>
        /// Writes the damper type and then the six damping values in X, Y, Z, XX, YY, ZZ order.
        /// </summary>
        public override string ToString(GSAVersion version)
        {
            string sep = EncodedStringTable.GetString(22769);
            return EncodedStringTable.GetString(22767) + objectId.ToString() + sep + objectName + sep + ggBasic.colorString(objectColor) + sep + DamperType.ToString() + sep + DampX.ToString(ggBasic.ni) + sep + DampY.ToString(ggBasic.ni) + sep + DampZ.ToString(ggBasic.ni) + sep + DampXX.ToString(ggBasic.ni) + sep + DampYY.ToString(ggBasic.ni) + sep + DampZZ.ToString(ggBasic.ni);
        }
        public override string ListToken()
        {
            return EncodedStringTable.GetString(22797) + ID.ToString();
        }
    }
    public class StructSoapStress1D : StructObj
    {
        internal int Axis;
        internal double Stress;
        public StructSoapStress1D(int id, string name, int axis, double stress) : base(id, name)
        {
            Axis = axis;
            Stress = stress;
        }
        public StructSoapStress1D()
        { }
        /// <summary>
        /// A positive Axis is written as its number, so Axis 2 gives "2". A negative Axis and zero
        /// each write their own fixed table token.
        /// </summary>
        public override string ToString(GSAVersion version)
        {
            string axis = EncodedStringTable.GetString(22857);
            if (Axis > 0)
                axis = Axis.ToString();
            else if (Axis < 0)
                axis = EncodedStringTable.GetString(23018);
            string sep = EncodedStringTable.GetString(23610);
            return EncodedStringTable.GetString(23552) + objectId.ToString() + sep + objectName + sep + axis + sep + Stress.ToString(ggBasic.ni);
        }
    }
    public class StructSoapStress2D : StructObj
    {
        internal double StressX;
        internal double StressY;
        public StructSoapStress2D(int id, string name, double stressX, double stressY) : base(id, name)
        {
            StressX = stressX;
            StressY = stressY;
        }
        public StructSoapStress2D()
        { }
        /// <summary>
        /// Writes id, name and the two stress values, X then Y.
        /// </summary>
        public override string ToString(GSAVersion version)
        {
            string sep = EncodedStringTable.GetString(23706);
            return EncodedStringTable.GetString(23617) + objectId.ToString() + sep + objectName + sep + StressX.ToString(ggBasic.ni) + sep + StressY.ToString(ggBasic.ni);
        }
    }
}
