/*
 * Reads and writes GSA element records for a structural model and exposes element data for IFC and
 * database export. CreateFromFields takes the fields of one split record, picks a concrete element
 * class from the element-type field, fills in the fixed fields, and then hands the remaining
 * fields to ParseOptionalFields, which reads releases, offsets and a trailing marker in that
 * order. ToString writes a record back in the same field order, and FormatReleases encodes each
 * end release as letter codes. GSA2dElem can turn 3- and 4-node shells into 6- and 8-node shells
 * by finding or creating a node at each edge midpoint in the analysis model.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;

using Rhino;
using Rhino.Geometry;

using ZenviNia.Ifc;
using ZenviNia.Structure.Elements;

namespace ZenviNia.Structure.GSA
{
    /// <summary>
    /// Base class for GSA elements. It holds the member id, and its static parsing entry points
    /// build the concrete element subclasses.
    /// </summary>
    public class GSAElement : StructElem, IStructBeam
    {
        /// <summary>
        /// Zero means no member id. ToString writes the member id only when it is greater than
        /// zero, and for version 3 and above that test also picks the record keyword.
        /// </summary>
        private int mMemberId = 0;
        internal Tuple<double, double> sizeRange;
        public int MemberId { get { return mMemberId; } set { mMemberId = value; } }
        internal GSAElement(IStructElement e) : base(e) { Initialize(); }
        internal GSAElement(IStructBeam e) : base(e) { Initialize(); }
        internal GSAElement(GSAElement e) : base(e) { Initialize(); }
        public GSAElement() { Initialize(); }
        /// <summary>
        /// Uses property 1 and the placeholder node indices -1 and -2 until real nodes are
        /// assigned.
        /// </summary>
        internal GSAElement(int id) : base(id, 1, new int[2] { -1, -2}) { Initialize(); }
        internal GSAElement(int i, int prop, int[] nds) : base(i, prop, nds) { Initialize(); }

        /// <summary>
        /// Only this constructor sets the element type after the base call; the others leave
        /// whatever type the base constructor set.
        /// </summary>
        internal GSAElement(int id, int prop, int nodeA, int nodeB) : base(id, prop, new int[] { nodeA, nodeB }) { Initialize(); mElemType = ELEMTYPE.BEAM; }

        private void Initialize()
        {

        }
        /// <summary>
        /// Splits the line with StructObj.getFields and delegates the work, so it returns null
        /// whenever CreateFromFields returns null.
        /// </summary>
        internal static GSAElement Parse(string str, StructureModel sm)
        {
            return CreateFromFields(StructObj.getFields(str), sm);
        }
        /// <summary>
        /// c is the index of the first optional field, N is the number of release and offset
        /// entries (one per node), and ver is the record version read from the keyword. Each block
        /// checks the cursor against the field count before it reads its leading token. Inside a
        /// block, fields are indexed directly, so a record cut short partway through a block
        /// throws.
        /// </summary>
        private void ParseOptionalFields(List<string> bits, int c, int N, StructureModel.ScaleFactors scale, int ver)
        {
            int L = bits.Count;
            if (c >= L)
                return;
            string s = bits[c++];
            // The release block starts on either keyword, compared case-insensitively, and holds
            // one code per node, each followed by any stiffness values it calls for.
            if (string.Compare(s, "axis", true) == 0 || string.Compare(s, EncodedStringTable.GetString(21541), true) == 0)
            {
                mReleases = new StructElementRelease[N];
                for (int i = 0; i < N; i++)
                {
                    StructElementRelease release = mReleases[i] = new StructElementRelease();
                    s = bits[c++];
                    // A three-letter code sets only the rotational releases, and a 'P' in a
                    // position sets that flag. For example, "FFP" releases only Zz.
                    if (s.Length == 3)
                    {
                        release.ReleaseXx = s[0] == 'P';
                        release.ReleaseYy = s[1] == 'P';
                        release.ReleaseZz = s[2] == 'P';
                    }
                    else
                    {
                        // Converts stiffness values from file units: the load scale divided by the
                        // node scale. For example, with LoadScale 1000 and NodeScale 1, a
                        // stiffness of 2.5 is stored as 2500.
                        double factor = scale.LoadScale / scale.NodeScale;
                        // The six positions cover X, Y, Z, XX, YY and ZZ. 'K' takes the next field
                        // as a spring stiffness and moves the cursor past it, 'R' sets the release
                        // flag, and any other letter leaves the default. For example, "RFFKFF 5"
                        // sets ReleaseX and Sxx = 5 × factor. A code that is neither three letters
                        // nor at least six throws.
                        if (s[0] == 'K')
                            release.Sx = double.Parse(bits[c++], ggBasic.ni) * factor;
                        else if (s[0] == 'R')
                            mReleases[i].ReleaseX = true;
                        if (s[1] == 'K')
                            release.Sy = double.Parse(bits[c++], ggBasic.ni) * factor;
                        else if (s[1] == 'R')
                            release.ReleaseY = true;
                        if (s[2] == 'K')
                            release.Sz = double.Parse(bits[c++], ggBasic.ni) * factor;
                        else if (s[2] == 'R')
                            release.ReleaseZ = true;

                        if (s[3] == 'K')
                            release.Sxx = double.Parse(bits[c++], ggBasic.ni) * factor;
                        else if (s[3] == 'R')
                            release.ReleaseXx = true;
                        if (s[4] == 'K')
                            release.Syy = double.Parse(bits[c++], ggBasic.ni) * factor;
                        else if (s[4] == 'R')
                            release.ReleaseYy = true;
                        if (s[5] == 'K')
                            release.Szz = double.Parse(bits[c++], ggBasic.ni) * factor;
                        else if (s[5] == 'R')
                            release.ReleaseZz = true;
                    }
                }
            }
            if (c >= L)
                return;
            s = bits[c++];
            // Below version 3, offsets follow the word "notused" (in any case) as N triples of X,
            // Y and Z. Any other token is consumed and skipped.
            if (ver < 3)
            {
                string lower = s.ToLower();
                if ("notused" == lower)
                {
                    List<Vector3d> vecs = new List<Vector3d>();
                    for (int i = 0; i < N; ++i)
                    {
                        Vector3d v = new Vector3d(double.Parse(bits[c], ggBasic.ni), double.Parse(bits[c + 1], ggBasic.ni), double.Parse(bits[c + 2], ggBasic.ni));
                        c += 3;
                        vecs.Add(v);
                    }
                    mOffsets = vecs.ToArray();
                }
            }
            else
            {
                // From version 3, the offset block is present only when the token is numeric. The
                // next three fields are read with TryParse, so a field that fails to parse leaves
                // 0. The egh flag is cleared, which ToString later writes as a leading "-".
                double da = 0;
                if (double.TryParse(s, NumberStyles.Float, ggBasic.ni, out da))
                {
                    egh = false;
                    double zb = 0;
                    double yb = 0;
                    double ybz = 0, zby = 0;
                    double.TryParse(bits[c++], NumberStyles.Float, ggBasic.ni, out zb);
                    double.TryParse(bits[c++], NumberStyles.Float, ggBasic.ni, out ybz);
                    double.TryParse(bits[c++], NumberStyles.Float, ggBasic.ni, out zby);
                    // A further numeric field is read only if at least two fields remain after the cursor.
                    double extra;
                    if (c + 1 < bits.Count && double.TryParse(bits[c], NumberStyles.Float, ggBasic.ni, out extra))
                    {
                        zby = extra;
                        c++;
                    }
                    // A linear element stores two offsets that share Y and Z and differ in X. For
                    // example, "0.1 0.2 0 0.3" gives (0.1,0,0.3) and (0.2,0,0.3).
                    if (IsLinear())
                    {
                        mOffsets = new Vector3d[2] { new Vector3d(da, ybz, zby), new Vector3d(zb, ybz, zby) };
                    }
                    else
                    {
                        // Any other element gets one vector per node index, all equal. yb is never
                        // assigned, so X is 0.
                        List<Vector3d> verts = new List<Vector3d>();
                        foreach (int i in NodeIndices)
                            verts.Add(new Vector3d(yb, ybz, zby));
                        mOffsets = verts.ToArray();
                    }
                }
            }
            // The marker is looked at but the cursor does not move past it. "addrel" or "slab"
            // marks the element as a dummy, and ToString writes that back as ADDREL.
            if (c >= L)
                return;
            s = bits[c];
            if (string.Compare(s, "addrel", true) == 0 || string.Compare(s, "slab", true) == 0)
                isDummy = true;
        }
        /// <summary>
        /// For each axis in the order X, Y, Z, XX, YY, ZZ, a NaN stiffness means no spring, so the
        /// letter is P if released and F if not. Any other value writes K and appends the stiffness
        /// to addend. For example, ReleaseX = true, Sy = 3 and the rest NaN and unreleased gives
        /// "PKFFFF" with addend " 3". The code is always six letters.
        /// </summary>
        internal static string FormatReleases(StructElementRelease sr, out string addend)
        {
            addend = "";
            string ans = "";
            if(double.IsNaN(sr.Sx))
                ans += sr.ReleaseX ? "P" : "F";
            else
                 { ans += "K"; addend += " " + sr.Sx.ToString(ggBasic.ni); }
             if(double.IsNaN(sr.Sy))
                ans += sr.ReleaseY ? "P" : "F";
            else
                { ans += "K"; addend += " " + sr.Sy.ToString(ggBasic.ni); }
             if(double.IsNaN(sr.Sz))
                ans += sr.ReleaseZ ? "P" : "F";
            else
                { ans += "K"; addend += " " + sr.Sz.ToString(ggBasic.ni); }

             if(double.IsNaN(sr.Sxx))
                ans += sr.ReleaseXx ? "P" : "F";
             else
                { ans += "K"; addend += " " + sr.Sxx.ToString(ggBasic.ni); }
             if(double.IsNaN(sr.Syy))
                ans += sr.ReleaseYy ? "P" : "F";
             else
                { ans += "K"; addend += " " + sr.Syy.ToString(ggBasic.ni); }
             if(double.IsNaN(sr.Szz))
                ans += sr.ReleaseZz ? "P" : "F";
             else
                { ans += "K"; addend += " " + sr.Szz.ToString(ggBasic.ni); }
            return ans;
        }
        /// <summary>
        /// Builds one record line. Field order is id, name, version text, type, Property, group, the
        /// node list, then (except for masses) OrientationNode, rotation, releases, orientation, and the ADDREL
        /// or member id tail.
        /// </summary>
        public override string ToString(GSAVersion version)
        {
            string delimiter = EncodedStringTable.GetString(23496);
            // The record keyword depends on the version; from version 3 it also depends on whether
            // a member id is set.
            string ans = (int)version < 3 ? EncodedStringTable.GetString(23347) : (MemberId > 0 ? EncodedStringTable.GetString(23352) : EncodedStringTable.GetString(23340));
            // When IncludeHidden is on, a token inside extraText is replaced before it is written.
            // The field itself is changed, so the replacement persists after this call.
            if (extraText != "" || analysisModel.IncludeHidden)
            {
                if (analysisModel.IncludeHidden)
                    extraText = TextParsing.ReplaceMatchingToken(extraText, EncodedStringTable.GetString(23388), EncodedStringTable.GetString(23425));
                ans += " " + extraText;
            }
            ans += delimiter + objectId.ToString() + delimiter;

            // The value from LoadNameFromDocument is written in the colour slot, where
            // CreateFromFields reads field 3 as a colour.
            string colour = LoadNameFromDocument();
            ans += objectName + delimiter + colour + delimiter + mElemType.ToString() + delimiter + Property.ToString() + delimiter + groupId.ToString();
            // GetUpperBound(0) is inclusive, so every node index is written.
            for (int i = 0, c = NodeIndices.GetUpperBound(0); i <= c; ++i)
                ans += delimiter + NodeIndices[i].ToString();
            // Masses end the record after their node list.
            if (mElemType == ELEMTYPE.MASS)
                return ans;
            ans += delimiter + OrientationNode.ToString() + delimiter + RotationAngle.ToString(ggBasic.ni) + delimiter;
            // Bars, struts, ties and elements without releases write NO_RLS. Any other element
            // writes RLS, then one code per release entry, each followed by its stiffness values.
            if (mElemType == ELEMTYPE.BAR || mElemType == ELEMTYPE.STRUT || mElemType == ELEMTYPE.TIE || mReleases == null)
                ans += "NO_RLS" + delimiter;
            else
            {
                int c = mReleases.GetUpperBound(0);
                ans += "RLS";
                for (int i = 0; i <= c; ++i)
                {
                    string addend = "";
                    ans += delimiter + FormatReleases(mReleases[i], out addend) + addend;
                }
                ans += delimiter;
            }
           
            // Offsets are written only if at least one valid offset has a nonzero length;
            // otherwise the fixed default "0 0 0 0 0 1" is written. An invalid vector is written
            // as a fixed token in place of its coordinates.
            if ((int)version < 3)
            {
                string orient = "";
                bool useit = false;
                if (mOffsets != null)
                {
                    orient += (egh ? "" : "-") + "notUsed" + delimiter;
                    for (int i = 0, c = mOffsets.GetUpperBound(0); i <= c; i++)
                    {
                        if (!mOffsets[i].IsValid)
                            orient += EncodedStringTable.GetString(16867);
                        else
                        {
                            if (mOffsets[i].Length > 0)
                                useit = true;
                            orient += mOffsets[i].X.ToString(ggBasic.ni) + delimiter + mOffsets[i].Y.ToString(ggBasic.ni) + delimiter + mOffsets[i].Z.ToString(ggBasic.ni) + delimiter;
                        }
                    }
                }
                if (useit)
                    ans += orient;
                else
                    ans += "0 0 0 0 0 1";
            }
            else
            {
                // From version 3, a linear element writes start X, end X, Y, Z. This is the order
                // ParseOptionalFields reads, so (0.1,0,0.3),(0.2,0,0.3) round-trips as "0.1 0.2 0
                // 0.3". Other elements write a fixed token followed by Z of the first offset.
                if(mOffsets == null)
                    ans += "NODE.2 0 0 1";
                else
                {
                    Vector3d v1 = mOffsets[0];
                    if (IsLinear())
                        ans += v1.X + delimiter + mOffsets[1].X + delimiter + v1.Y + delimiter + v1.Z + delimiter;
                    else
                        ans += EncodedStringTable.GetString(16867) + v1.Z + delimiter;
                }
            }
            // A dummy writes ADDREL, followed by the member id when it is positive; otherwise a
            // positive member id is written on its own.
            if (isDummy || MemberId > 0)
            {
                if (isDummy)
                    ans += " ADDREL" + (MemberId > 0 ? delimiter + MemberId.ToString() : "");
                else if (MemberId > 0)
                    ans += delimiter + MemberId.ToString();
            }
            return ans;
        }
    
        /// <summary>
        /// Field 0 holds the keyword, possibly with an index and trailing text, and
        /// ParseIndexedName puts the record version into ic. The fixed fields are: 1 id, 2 name, 3
        /// colour, 4 type, 5 property, 6 group, then node indices from 7 onward. Returns null for
        /// null input or an unrecognised record.
        /// </summary>
        internal static GSAElement CreateFromFields(List<string> bits, StructureModel sm)
        {
            if (bits == null)
                   return null;
            int L = bits.Count - 1;
            int ic = 0;
            if (string.Compare(TextParsing.ParseIndexedName(bits[0], ref ic), "MEMB", true) == 0)
            {
                int num = 0;
                int prop = 0;
                int groupId = 0;
                int memberId = 0;
                int.TryParse(bits[1], out num);
                string sProp = bits[5];
                // Anything from a '[' onward is dropped from the property field before it is
                // parsed.
                int index = sProp.IndexOf('[');
                if (index > 0)
                    sProp = sProp.Substring(0, index);
                int.TryParse(sProp, out prop);
                int.TryParse(bits[6], out groupId);
                // Field 7 is the first node. The value parsed here as memberId is passed as the
                // first node argument in every branch below.
                int.TryParse(bits[7], out memberId);
                string name = bits[2];

                System.Drawing.Color col = GwaColorParser.Parse(bits[3]);
                // Enum.Parse throws when the type text is not an ELEMTYPE name.
                ELEMTYPE element = (ELEMTYPE)Enum.Parse(typeof(ELEMTYPE), bits[4]);
                // Optional fields start right after the node list: 9 for two-node elements, and 7
                // plus the node count for the shells below.
                int off = 9;
                int eleTopo = 0;
                string extra = TextParsing.GetTextAfterMarker(bits[0]);
                double rot1 = 0;
                switch (element)
                {
                    case ELEMTYPE.BAR:
                    case ELEMTYPE.BEAM:
                    case ELEMTYPE.STRUT:
                    case ELEMTYPE.TIE:
                    case ELEMTYPE.SPRING:
                        // The orientation node and rotation are optional, and L is the last valid
                        // index, so each is read only if present.
                        if (L >= off)
                            int.TryParse(bits[off++], out eleTopo);
                        if(L >= off)
                            rot1 = double.Parse(bits[off++], ggBasic.ni);
                        GSALineElem ge = new GSALineElem(num, prop, memberId, int.Parse(bits[8]));
                        ge.Name = name;
                        ge.extraText = extra;
                        ge.objectColor = col;
                        ge.mElemType = element;
                        ge.groupId = groupId;
                        ge.OrientationNode = eleTopo;
                        ge.RotationAngle = rot1;
                        ge.ParseOptionalFields(bits, off, 2, sm.ScaleFactors2, ic);
                        return ge;
                    case ELEMTYPE.CABLE:
                    case ELEMTYPE.LINK:
                    case ELEMTYPE.SPACER:
                        // For these types, the two fields in the orientation and rotation slots
                        // are skipped without being stored.
                        if (L >= off)
                            off++;
                        if (L >= off)
                            off++;
                        GenericLineElem gel = new GenericLineElem(num, element, prop, memberId, int.Parse(bits[8]));
                        gel.Name = name;
                        gel.extraText = extra;
                        gel.objectColor = col;
                        gel.groupId = groupId;
                        gel.ParseOptionalFields(bits, off, 2, sm.ScaleFactors2, ic);
                        gel.extraText = extra;
                        return gel;
                    case ELEMTYPE.QUAD4:
                        // Four nodes in fields 7 to 10 put the optional fields at 11.
                        off = 11;
                        if (L >= off)
                            eleTopo = int.Parse(bits[off++]);
                        if (L >= off)
                            rot1 = double.Parse(bits[off++], ggBasic.ni);
                        Quad4Elem g = new Quad4Elem(num, prop, new int[4] { memberId, int.Parse(bits[8]), int.Parse(bits[9]), int.Parse(bits[10]) });
                        g.Name = name;
                        g.extraText = extra;
                        g.objectColor = col;
                        g.groupId = groupId;
                        g.RotationAngle = rot1;
                        g.ParseOptionalFields(bits, off, 4, sm.ScaleFactors2, ic);
                        return g;
                    case ELEMTYPE.QUAD8:
                        // Eight nodes in fields 7 to 14 put the optional fields at 15.
                        off = 15;
                        if(L >= off)
                            eleTopo = int.Parse(bits[off++]);
                        if (L >= off)
                            rot1 = double.Parse(bits[off++], ggBasic.ni);
                        Quad8Elem sq = new Quad8Elem(num, prop, new int[] { memberId, int.Parse(bits[8]), int.Parse(bits[9]), int.Parse(bits[10]), int.Parse(bits[11]), int.Parse(bits[12]), int.Parse(bits[13]), int.Parse(bits[14]) });
                        sq.Name = name;
                        sq.extraText = extra;
                        sq.objectColor = col;
                        sq.GroupID = groupId;
                        sq.RotationAngle = rot1;
                        sq.ParseOptionalFields(bits, off, 8, sm.ScaleFactors2, ic);
                        return sq;
                    case ELEMTYPE.TRI3:
                        // Three nodes in fields 7 to 9 put the optional fields at 10.
                        off = 10;
                        if (L >= off)
                            eleTopo = int.Parse(bits[off++]);
                        if (L >= off)
                            rot1 = double.Parse(bits[off++], ggBasic.ni);
                        GSATri3 t = new GSATri3(num, prop, new int[] { memberId, int.Parse(bits[8]), int.Parse(bits[9]) });
                        t.Name = name;
                        t.extraText = extra;
                        t.objectColor = col;
                        t.GroupID = groupId;
                        t.RotationAngle = rot1;
                        t.ParseOptionalFields(bits, off, 3, sm.ScaleFactors2, ic);
                        return t;
                    case ELEMTYPE.TRI6:
                        // Six nodes in fields 7 to 12 put the optional fields at 13.
                        off = 13;
                        if (L >= off)
                            eleTopo = int.Parse(bits[off++]);
                        if (L >= off)
                            rot1 = double.Parse(bits[off++], ggBasic.ni);
                        Tri6Elem wt = new Tri6Elem(num, prop, new int[] { memberId, int.Parse(bits[8]), int.Parse(bits[9]), int.Parse(bits[10]), int.Parse(bits[11]), int.Parse(bits[12]) });
                        wt.Name = name;
                        wt.extraText = extra;
                        wt.objectColor = col;
                        wt.GroupID = groupId;
                        wt.RotationAngle = rot1;
                        wt.ParseOptionalFields(bits, off, 6, sm.ScaleFactors2, ic);
                        return wt;
                    // Ground and mass elements take no optional fields.
                    case ELEMTYPE.GROUND:
                        return new GroundLineElem(num, prop, memberId) { Name = name, extraText =  extra, objectColor = col, groupId = groupId};
                    case ELEMTYPE.MASS:
                        return new MassElem(num, prop, memberId) { Name = name, extraText = extra, objectColor = col, groupId = groupId };
                    default:
                        break;
                }
            }
            // Fallback for element types not handled above. Keywords starting with MEMB.4 give
            // null. The others are tried against each subclass parser in a fixed order, and the
            // first non-null result wins.
            if (bits[0].StartsWith("MEMB", true, System.Globalization.CultureInfo.CurrentCulture))
            {
                if (bits[0].StartsWith("MEMB.4", true, System.Globalization.CultureInfo.CurrentCulture))
                    return null;
                string extra = TextParsing.GetTextAfterMarker(bits[0]);
                string normalText = TextParsing.LookupBracedValue(extra, ".3");
                Vector3d normal = Vector3d.Unset;
                if (!(normalText == "" || normalText == null))
                    normal = TextParsing.ParseVector3d( normalText);
                
               GSALineElem gr = GSALineElem.FromFields(bits, sm);
               if (gr != null)
                {
                    gr.extraText = extra;
                    return gr;
                }
                Quad4Elem g = Quad4Elem.ParseQuad4Fields(bits);
                if (g != null)
                {
                    g.extraText = extra;
                    return g;
                }
                GSATri3 t = GSATri3.ParseTri3Fields(bits);
                if (t != null)
                {
                    t.extraText = extra;
                    return t;
                }
                Quad8Elem q = Quad8Elem.ParseQuad8Fields(bits);
                if (q != null)
                {
                    q.extraText = extra;
                    return q;
                }
                Tri6Elem wt = Tri6Elem.ParseTri6Fields(bits);
                if (wt != null)
                {
                    wt.extraText = extra;
                    return wt;
                }
                MassElem ia = MassElem.ParseMassFields(bits);
                if (ia != null)
                    return ia; 
            }
            return null;
        }
        /// <summary>
        /// Maps the line element types to IFC structural curve member types. Any type not listed is
        /// NOTDEFINED.
        /// </summary>
        internal override ZenviNia.Ifc.IfcStructuralCurveMemberTypeEnum GetStructuralMemberType(ref string leg)
        {
            switch (mElemType)
            {
                case ELEMTYPE.BAR:
                    return ZenviNia.Ifc.IfcStructuralCurveMemberTypeEnum.PIN_JOINED_MEMBER;
                case ELEMTYPE.CABLE:
                    return ZenviNia.Ifc.IfcStructuralCurveMemberTypeEnum.CABLE;
                case ELEMTYPE.TIE:
                    return ZenviNia.Ifc.IfcStructuralCurveMemberTypeEnum.TENSION_MEMBER;
                case ELEMTYPE.STRUT:
                    return ZenviNia.Ifc.IfcStructuralCurveMemberTypeEnum.COMPRESSION_MEMBER;
                case ELEMTYPE.BEAM:
                    return ZenviNia.Ifc.IfcStructuralCurveMemberTypeEnum.RIGID_JOINED_MEMBER;
                default:
                    return ZenviNia.Ifc.IfcStructuralCurveMemberTypeEnum.NOTDEFINED;
            }
        }
        /// <summary>
        /// Dampers, spacers and springs get no IFC representation item; every other type uses the
        /// base implementation.
        /// </summary>
        internal override ZenviNia.Ifc.IfcRepresentationItem GetRepresentationItem(ZenviNia.Ifc.DatabaseIfc m, List<ZenviNia.Ifc.IfcStyleAssignmentSelect> styleSelect)
        {
            switch (mElemType)
            {
                case ELEMTYPE.DAMPER:
                case ELEMTYPE.SPACER:
                    return null; 
                case ELEMTYPE.SPRING:
                    return null;

                default:
                    break;
            }
            return base.GetRepresentationItem(m, styleSelect);
        }
        /// <summary>
        /// Returns the offset lines only when at least one offset exceeds the point tolerance.
        /// Otherwise it returns an empty string. Invalid vectors are skipped, but their index is
        /// still counted, so a line's index always matches its position in mOffsets.
        /// </summary>
        internal string GetPointDescriptions()
        {
            if (mOffsets == null)
                return "";
            string delimiter = EncodedStringTable.GetString(17634);
            string ans = "";
            bool use = false;
            for (int i = 0; i < mOffsets.Length; ++i)
            {
                Vector3d v = mOffsets[i];
                // The tolerance is compared with the vector length, so a single offset beyond it
                // makes the whole set be returned.
                if (v.Length > StructureModel.DocOptions.pointTol)
                    use = true;
                if (v.IsValid)
                    ans += EncodedStringTable.GetString(17606) + objectId.ToString() + delimiter + i.ToString() + delimiter + v.X.ToString() + delimiter + v.Y.ToString() + delimiter + v.Z.ToString();
            }
            if (use)
                return ans;
            return "";
        }

        /// <summary>
        /// Returns five strings. The type label is checked in order: 2D first, then the specific 1D
        /// kinds, then mass, and the default label covers everything else. The label is joined
        /// directly to the property number.
        /// </summary>
        internal override string[] GetDatabaseLines()
        {
            string delimiter = EncodedStringTable.GetString(18164);
            string type = EncodedStringTable.GetString(17637);
            if (Is2D())
                type = EncodedStringTable.GetString(17842);
            else if (mElemType == ELEMTYPE.SPRING)
                type = "1D_SPRING";
            else if (mElemType == ELEMTYPE.SPACER)
                type = "1D_SPACER";
            else if (mElemType == ELEMTYPE.MASS)
                type = "0D";
            else if (mElemType == ELEMTYPE.LINK)
                type = "1D_LINK";
            else if (mElemType == ELEMTYPE.CABLE)
                type = "1D_CABLE";
            return new string[] {delimiter + objectId.ToString() + delimiter, EncodedStringTable.GetString(18188) + groupId.ToString() + delimiter, EncodedStringTable.GetString(18177) + Property.ToString() + delimiter, delimiter + type + Property.ToString() + delimiter, EncodedStringTable.GetString(18182) };
        }

        #region Interface Implementations

        #region IStructBeam
        /// <summary>
        /// Creates a two-entry array if none exists and replaces entry 0. An existing array, such
        /// as the N-entry one from parsing, is reused as it is.
        /// </summary>
        public void setReleaseA(bool x, bool y, bool z, bool xx, bool yy, bool zz)
        {
            if (mReleases == null)
                mReleases = new StructElementRelease[2];
            mReleases[0] = new StructElementRelease(x,y,z,xx,yy,zz);
        }
        /// <summary>
        /// Same as setReleaseA but for entry 1, the B end.
        /// </summary>
        public void setReleaseB(bool x, bool y, bool z, bool xx, bool yy, bool zz)
        {
            if (mReleases == null)
                mReleases = new StructElementRelease[2];
            mReleases[1] = new StructElementRelease(x,y,z,xx,yy,zz);
        }      
        /// <summary>
        /// Returns null when there is no array or no entry, and otherwise six flags in the order X,
        /// Y, Z, Xx, Yy, Zz. Stiffness values are not reported.
        /// </summary>
        public bool[] getReleaseA()
        {
            if (mReleases == null || mReleases.Length < 1)
                return null;
            StructElementRelease sr = mReleases[0];
            if (sr == null)
                return null;
            return new bool[] { sr.ReleaseX, sr.ReleaseY, sr.ReleaseZ, sr.ReleaseXx, sr.ReleaseYy, sr.ReleaseZz };
        }
        /// <summary>
        /// Needs at least two entries; otherwise it behaves like getReleaseA, but for entry 1.
        /// </summary>
        public bool[] getReleaseB()
        {
            if (mReleases == null || mReleases.Length < 2)
                return null;
            StructElementRelease sr = mReleases[1];
            if (sr == null)
                return null;
            return new bool[] { sr.ReleaseX, sr.ReleaseY, sr.ReleaseZ, sr.ReleaseXx, sr.ReleaseYy, sr.ReleaseZz };
        }
        #endregion

        
        #endregion

        /// <summary>
        /// True only for ties, dampers, masses, spacers and springs.
        /// </summary>
        internal override bool IsLumpedElement { get { return mElemType == ELEMTYPE.TIE || mElemType == ELEMTYPE.DAMPER || mElemType == ELEMTYPE.MASS || mElemType == ELEMTYPE.SPACER || mElemType == ELEMTYPE.SPRING; } }
    }
    /// <summary>
    /// Shell element. The three- and four-node constructors set TRI3 and QUAD4 from the number of
    /// nodes given.
    /// </summary>
    public class GSA2dElem : GSAElement, IStructFiniteElement
    {
        public GSA2dElem(int id, int prop, int nodeA, int nodeB, int nodeC) : base(id, prop, new int[3] { nodeA, nodeB, nodeC }) { mElemType = ELEMTYPE.TRI3; }
        public GSA2dElem(int id, int prop, int nodeA, int nodeB, int nodeC, int nodeD) : base(id, prop, new int[4] { nodeA, nodeB, nodeC, nodeD }) { mElemType = ELEMTYPE.QUAD4; }

        internal GSA2dElem(int i, int prop, int[] nds) : base(i, prop, nds) { }
        protected GSA2dElem(IStructFiniteElement fe) : base(fe) { }
        #region Properties
        public int NodeC{get { return NodeIndices[2]; } }
        /// <summary>
        /// Returns 0 for a triangle, which has only three node indices.
        /// </summary>
        public int NodeD { get { return NodeIndices.Length > 3 ? NodeIndices[3] : 0; } }
        /// <summary>
        /// Looks up each node index in the analysis model's node collection and builds a new list
        /// on every read.
        /// </summary>
        public List<GSANode> Nodes { get { return NodeIndices.Select(x => analysisModel.Analysis.GsaNodes[x]).ToList(); } }
        #endregion
        #region Methods
        /// <summary>
        /// Computes each edge midpoint, finds or creates a node there and attaches this element to
        /// it, then changes the type and appends the new node ids after the corners. maxInd is
        /// passed by reference into each node lookup. Elements that are neither GSATri3 nor
        /// Quad4Elem are left unchanged.
        /// </summary>
        internal void AddMidsideNodes(ref int maxInd)
        {
            Point3d ptA = analysisModel.Analysis.GsaNodes[NodeA].Position;
            Point3d ptB = analysisModel.Analysis.GsaNodes[NodeB].Position;
            Point3d ptC = analysisModel.Analysis.GsaNodes[NodeC].Position;
            Point3d ptAB = (ptA + ptB) / 2, ptBC = (ptB + ptC) / 2;
            bool extended = false;
            // For example, a triangle with corners A(0,0,0), B(2,0,0) and C(0,2,0) gets new nodes
            // at (1,0,0), (1,1,0) and (0,1,0), in the order AB, BC, CA.
            if (this is GSATri3)
            {
                Point3d ptCA = (ptC + ptA) / 2;
                GSANode nA = analysisModel.Analysis.FindOrCreateNodeReport(ptAB, ref maxInd, out extended);
                nA.AttachElement(ID);
                GSANode nB = analysisModel.Analysis.FindOrCreateNodeReport(ptBC, ref maxInd, out extended);
                nB.AttachElement(ID);
                GSANode nC = analysisModel.Analysis.FindOrCreateNodeReport(ptCA, ref maxInd, out extended);
                nC.AttachElement(ID);
                mElemType = ELEMTYPE.TRI6;
                NodeIndices = new int[6] { NodeA, NodeB, NodeC, nA.ID, nB.ID, nC.ID};
            }
            else if (this is Quad4Elem)
            {
                Point3d ptD = analysisModel.Analysis.GsaNodes[NodeD].Position;
                // For a quad, the midpoints follow the edge order AB, BC, CD, DA, which matches
                // the order of the new node ids in the index array.
                Point3d ptCD = (ptC + ptD) / 2, ptDA = (ptD + ptA) / 2;

                GSANode nA = analysisModel.Analysis.FindOrCreateNodeReport(ptAB, ref maxInd, out extended);
                nA.AttachElement(ID);
                GSANode nB = analysisModel.Analysis.FindOrCreateNodeReport(ptBC, ref maxInd, out extended);
                nB.AttachElement(ID);
                GSANode nC = analysisModel.Analysis.FindOrCreateNodeReport(ptCD, ref maxInd, out extended);
                nC.AttachElement(ID);
                GSANode nD = analysisModel.Analysis.FindOrCreateNodeReport(ptDA, ref maxInd, out extended);
                nD.AttachElement(ID);
                mElemType = ELEMTYPE.QUAD8;
                NodeIndices = new int[8] { NodeA, NodeB, NodeC, NodeD, nA.ID, nB.ID, nC.ID, nD.ID };
            }
        }
        private GSANode GetNode(int i) { return analysisModel.Analysis.GsaNodes[i]; }
        #endregion
        public enum ShapeCheckAcceptance
        {
            ALL, SEVEREWARNING, WARNING, ACCEPTABLE
        }
    }
}
