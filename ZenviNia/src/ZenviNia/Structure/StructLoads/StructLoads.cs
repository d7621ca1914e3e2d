using Rhino.Geometry;
using System;
using System.Collections.Generic;
using ZenviNia.Structure.StructLists;

namespace ZenviNia.Structure.StructLoads
{
    /// <summary>Prestress force for structural loads applied to beams.</summary>
    public class StructLoadBeamPrestress : StructLoad
    {
        /// <summary>Constructor from parameters.</summary>
        /// <param name="list">Id or name of list of beams the StructLoadBeamPrestress to be applied to.</param>
        /// <param name="caseID">Load case Id StructLoadBeamPrestress is associated with.</param>
        /// <param name="load">Load to applied (N).</param>
        public StructLoadBeamPrestress(string list, int caseID, double load) : base(list, caseID, load) { }
        internal static StructLoadBeamPrestress Parse(string str, StructureModel.ScaleFactors scale)
        {
            return ParsePrestressFields(StructObj.getFields(str), scale);
        }
        /// <summary>Converts a line GSA record to StructLoadBeamPrestress. Throws exception if unable</summary>
        /// <param name="fields">Record from GSA file split on commas or tabs.</param>
        /// <param name="scale">Scaling factors for forces and moments from GSA file to newtons and newton metres.</param>
        /// <returns>The StructLoadBeamPrestress object.</returns>
        internal static StructLoadBeamPrestress ParsePrestressFields(List<string> fields, StructureModel.ScaleFactors scale)
        {
            if (fields == null)
                return null;
            // Only a list with no fields is rejected here. Counts of one to three still reach the
            // indexed branches below and fail with an index exception.
            int num = fields.Count, offset = 1;
            if (num < offset)
                return null;
            if (string.Compare(TextParsing.TruncateAtMarker(fields[0]), EncodedStringTable.GetString(24001), true) == 0)
            {
                // Four fields is the unnamed layout (keyword, list, case, load). Any other count
                // is treated as the named layout, where fields[1] is the name and the rest shift
                // by one. For example, "kw,name,3,1,500" gives list "3", case 1 and load 500.
                if (fields.Count == 4)
                    return new StructLoadBeamPrestress(fields[1], int.Parse(fields[2]), double.Parse(fields[3], ggBasic.ni)) { extraText = TextParsing.GetTextAfterMarker(fields[0]) };
                // The text after the marker in the keyword field is kept as extraText, so ToString
                // can write it back unchanged.
                return new StructLoadBeamPrestress(fields[2], int.Parse(fields[3]), double.Parse(fields[4], ggBasic.ni)) { extraText = TextParsing.GetTextAfterMarker(fields[0]), Name = fields[1] };
            }
            return null;
        }
        /// <summary>String representation of StructLoadBeamPrestress.</summary>
        /// <param name="version">GSA version the string is intended to be serialised into.</param>
        /// <returns>The converted String.</returns>
        public override string ToString(GSAVersion version)
        {
            string str = EncodedStringTable.GetString(24138);
            // The suffix block is written when there is extra text, or whenever IncludeHidden is set, even
            // if extraText is empty.
            if (extraText != "" || analysisModel.IncludeHidden)
            {
                if (analysisModel.IncludeHidden)
                {
                    // ReplaceMatchingToken overwrites the stored extraText, not a copy. The
                    // substitution therefore stays on the object after serialising, and later
                    // calls see the already-replaced text.
                    extraText = TextParsing.ReplaceMatchingToken(extraText, EncodedStringTable.GetString(24151), EncodedStringTable.GetString(24170));
                }
                str += EncodedStringTable.GetString(24163) + extraText;
            }
            // This record always writes objectName, whatever the version. The strain, node and
            // settlement records write the name only when version is above 0.
            return str + EncodedStringTable.GetString(24161) + objectName + EncodedStringTable.GetString(24161) + listString(version) + EncodedStringTable.GetString(24161) + caseId.ToString() + EncodedStringTable.GetString(24161) + loadValue.ToString(ggBasic.ni);
        }
        internal override void UpdateIfcLoad(Ifc.IfcStructuralAnalysisModel model, Ifc.IfcStructuralLoadCase ifcCase)
        {
        }
    }
    /// <summary>Strain for structural loads applied to beams.</summary>
    public class StructLoadBeamStrain : StructLoad
    {
        /// <summary>Constructor from parameters.</summary>
        /// <param name="list">Id or name of list of beams the StructLoadBeamStrain to be applied to.</param>
        /// <param name="caseID">Load case Id StructLoadBeamStrain is associated with.</param>
        /// <param name="load">Strain to applied</param>
        public StructLoadBeamStrain(string list, int caseID, double load) : base(list, caseID, load) { }
        internal static StructLoadBeamStrain Parse(string str, StructureModel.ScaleFactors scale)
        {
            return ParseStrainFields(StructObj.getFields(str), scale);
        }
        /// <summary>Converts a line GSA record to StructLoadBeamStrain. Throws exception if unable</summary>
        /// <param name="fields">Record from GSA file split on commas or tabs.</param>
        /// <param name="scale">Scaling factors for forces and moments from GSA file to newtons and newton metres.</param>
        /// <returns>The StructLoadBeamStrain object.</returns>
        internal static StructLoadBeamStrain ParseStrainFields(List<string> fields, StructureModel.ScaleFactors scale)
        {
            if (fields == null)
                return null;
            // The record keyword is matched case-insensitively after TruncateAtMarker strips any
            // suffix from the first field, so a keyword carrying appended text still matches. Any
            // other keyword returns null rather than throwing, which lets callers try each load
            // parser in turn.
            if (string.Compare(TextParsing.TruncateAtMarker(fields[0]), EncodedStringTable.GetString(25698), true) == 0)
            {
                // Exactly four fields means the record has no name, so the list, case and strain
                // sit at positions 1 to 3. Every other count is read as the named form, shifted
                // one place right. A record with fewer than five fields therefore ends with an
                // index exception from the named branch.
                if (fields.Count == 4)
                    return new StructLoadBeamStrain(fields[1], int.Parse(fields[2]), double.Parse(fields[3], ggBasic.ni)) { extraText = TextParsing.GetTextAfterMarker(fields[0]) };
                // int.Parse, double.Parse and Enum.Parse throw on malformed text, so a bad record
                // surfaces as an exception rather than a null. The string-to-double conversion
                // uses the invariant format provider ggBasic.ni, which matches ToString and keeps
                // values round-tripping.
                return new StructLoadBeamStrain(fields[2], int.Parse(fields[3]), double.Parse(fields[4], ggBasic.ni)) { extraText = TextParsing.GetTextAfterMarker(fields[0]), Name = fields[1] };
            }
            return null;
        }
        /// <summary>String representation of StructLoadBeamStrain.</summary>
        /// <param name="version">GSA version the string is intended to be serialised into.</param>
        /// <returns>The converted String.</returns>
        public override string ToString(GSAVersion version)
        {
            string str = EncodedStringTable.GetString(25790);
            if (extraText != "" || analysisModel.IncludeHidden)
            {
                if (analysisModel.IncludeHidden)
                    extraText = TextParsing.ReplaceMatchingToken(extraText, EncodedStringTable.GetString(25799), EncodedStringTable.GetString(25849));
                str += EncodedStringTable.GetString(25900) + extraText;
            }
            // The name field is emitted only for versions whose integer value is above 0. Version
            // 0 output uses the unnamed layout, which is the same layout the four-field parse
            // branch reads.
            if ((int)version > 0)
                str += EncodedStringTable.GetString(25953) + objectName;
            return str + EncodedStringTable.GetString(25953) + listString(version) + EncodedStringTable.GetString(25953) + caseId.ToString() + EncodedStringTable.GetString(25953) + loadValue.ToString(ggBasic.ni);
        }
        internal override void UpdateIfcLoad(Ifc.IfcStructuralAnalysisModel model, Ifc.IfcStructuralLoadCase ifcCase)
        {
        }
    }
    /// <summary>Class representing GSA LOAD_BEAM_UDL keyword to represent a beam with a uniform distributed load along a specified axis applied to associated beams.</summary>
    public class StructLoadBeamUDL : StructLoadDist
    {
        /// <summary>Constructor without arguments.</summary>
        public StructLoadBeamUDL() { }
        /// <summary>Constructor from parameters.</summary>
        /// <param name="list">Id or name of list of beams the StructLoadBeamUDL to be applied to.</param>
        /// <param name="caseID">Load case Id StructLoadBeamUDL is associated with.</param>
        /// <param name="axis">GSA axis reference.</param>
        /// <param name="proj">List whether the distribution is according to the beams projected length.</param>
        /// <param name="dir">Direction the load is applied in.</param>
        /// <param name="load">Load per unit length applied to members(N/m).</param>
        public StructLoadBeamUDL(string list, int caseID, AxisReference axis, bool proj, DIRECTION dir, double load) : base(list, caseID, axis, proj, dir, load) { }

        internal static StructLoadBeamUDL Parse(string str)
        {
            // The default ScaleFactors is passed because this overload receives none from its
            // caller.
            return ParseUdlFields(StructObj.getFields(str), new StructureModel.ScaleFactors());
        }
        /// <summary>Converts a line GSA record to StructLoadBeamUDL. Throws exception if unable</summary>
        /// <param name="fields">Record from GSA file split on commas or tabs.</param>
        /// <param name="scale">Scaling factors for forces and moments from GSA file to newtons and newton metres.</param>
        /// <returns>The StructLoadBeamUDL object.</returns>
        internal static StructLoadBeamUDL ParseUdlFields(List<string> fields, StructureModel.ScaleFactors scale)
        {
            if (fields == null)
                return null;
            if (string.Compare(TextParsing.TruncateAtMarker(fields[0]), EncodedStringTable.GetString(26009), true) == 0)
            {
                // Seven fields is the unnamed layout: list, case, axis, projected flag, direction,
                // load. Enum.Parse here is case-sensitive, so axis, ACCEPT and DIRECTION tokens
                // must match the enum member names exactly. A numeric token is also accepted,
                // because Enum.Parse takes numbers.
                if (fields.Count == 7)
                    return new StructLoadBeamUDL(fields[1], int.Parse(fields[2]), (AxisReference)Enum.Parse(typeof(AxisReference), fields[3]), (ACCEPT)Enum.Parse(typeof(ACCEPT), fields[4]) == ACCEPT.YES, (DIRECTION)Enum.Parse(typeof(DIRECTION), fields[5]), double.Parse(fields[6], ggBasic.ni)) { extraText = TextParsing.GetTextAfterMarker(fields[0]) };
                // The projected flag is true only when the token parses to ACCEPT.YES. Any other
                // valid ACCEPT member reads as false.
                return new StructLoadBeamUDL(fields[2], int.Parse(fields[3]), (AxisReference)Enum.Parse(typeof(AxisReference), fields[4]), (ACCEPT)Enum.Parse(typeof(ACCEPT), fields[5]) == ACCEPT.YES, (DIRECTION)Enum.Parse(typeof(DIRECTION), fields[6]), double.Parse(fields[7], ggBasic.ni)) { extraText = TextParsing.GetTextAfterMarker(fields[0]), Name = fields[1] };
            }
            return null;
        }
        /// <summary>
        /// Builds a load on a single element, using the element number as its list text and the
        /// case's objectId as the case id.
        /// </summary>
        internal StructLoadBeamUDL(int element, StructLoadCase loadCase, AxisReference axis, bool proj, DIRECTION dir, double load) : base(element.ToString(), loadCase.objectId, axis, proj, dir, load) { }
        /// <summary>String representation of StructLoadBeamUDL.</summary>
        /// <param name="version">GSA version the string is intended to be serialised into.</param>
        /// <returns>The converted String.</returns>
        public override string ToString(GSAVersion version)
        {
            // The keyword string itself differs by version: one string is used for version values
            // above 0 and another for version 0.
            string str = EncodedStringTable.GetString(26180) + ((int)version > 0 ? EncodedStringTable.GetString(26219) : EncodedStringTable.GetString(26198));
            if (extraText != "" || analysisModel.IncludeHidden)
            {
                if (analysisModel.IncludeHidden)
                    extraText = TextParsing.ReplaceMatchingToken(extraText, EncodedStringTable.GetString(26216), EncodedStringTable.GetString(26259));
                str += EncodedStringTable.GetString(26305) + extraText;
            }
            // The projected flag is written back as the ACCEPT member name, and the direction as
            // the DIRECTION member name. This is the same text the parse branch reads with
            // Enum.Parse.
            return str + EncodedStringTable.GetString(26352) + objectName + EncodedStringTable.GetString(26352) + listString(version) + EncodedStringTable.GetString(26352) + caseId.ToString() + EncodedStringTable.GetString(26352) + AxisLabel() + EncodedStringTable.GetString(26352) + (mProjected ? ACCEPT.YES.ToString() : ACCEPT.NO.ToString()) + EncodedStringTable.GetString(26352) + mDir.ToString() + EncodedStringTable.GetString(26352) + loadValue.ToString(ggBasic.ni);
        }
        internal override void UpdateIfcLoad(Ifc.IfcStructuralAnalysisModel model, Ifc.IfcStructuralLoadCase ifcCase)
        {
            bool bLocal = mAxisRef != AxisReference.LOCAL;
            // The translational directions X, Y and Z give a force per unit length. Any other
            // direction leaves this as zero. For example, load 2000 with direction Y gives (0,
            // 2000, 0).
            Vector3d central = loadValue * (mDir == DIRECTION.X ? Vector3d.XAxis : mDir == DIRECTION.Y ? Vector3d.YAxis : mDir == DIRECTION.Z ? Vector3d.ZAxis : Vector3d.Zero);
            // The rotational directions XX, YY and ZZ give a moment per unit length on the
            // matching axis. Because a direction is only one of these kinds, at most one of the
            // two vectors is non-zero.
            Vector3d endCentral = loadValue * (mDir == DIRECTION.XX ? Vector3d.XAxis : mDir == DIRECTION.YY ? Vector3d.YAxis : mDir == DIRECTION.ZZ ? Vector3d.ZAxis : Vector3d.Zero);
            Ifc.IfcStructuralLoadLinearForce loader = new Ifc.IfcStructuralLoadLinearForce(model.Database) { Name = objectName };
            // Only the non-zero component is assigned, so the exported load carries either a force
            // or a moment, never a zero-valued partner.
            if (!central.IsZero)
                loader.LinearForce = central;
            if (!endCentral.IsZero)
                loader.LinearMoment = endCentral;
            // An empty index list is passed on every call.
            ifcCase.AddCurveActions(objectName, GetCurveMembers(), loader, bLocal, mProjected, new List<int>());
        }

    }
    /// <summary>Class representing GSA LOAD_BEAM_TEMP keyword to represent a beam with a temperature load applied to associated beams.</summary>
    public class StructLoadBeamTemp : StructLoad
    {
        /// <summary>Types of temperature strain.</summary>
        public enum TYPE
        {
            /// <summary>Axial type thermal strain (one temperature value for entire beam).</summary>
            CONS,
            /// <summary>Temperature differential about local y-axis.</summary>
            DY,
            /// <summary>Temperature differential about local z-axis.</summary>
            DZ,
            LINEAR_VARIABLE_EQUAL,
            LINEAR_VARIABLE_EQUAL_GENERAL
        }
        /// <summary>Type of temperature strain.</summary>
        internal TYPE LoadType;
        /// <summary>Start position of linearly varying temperature load.</summary>
        internal double Position1;
        /// <summary>End position of linearly varying temperature load.</summary>
        internal double Position2;
        /// <summary>Load at end position.</summary>
        internal double Load2;
        /// <summary>Constructor from parameters.</summary>
        /// <param name="list">Id or name of list of beams the StructLoadBeamTemp to be applied to.</param>
        /// <param name="caseID">Load case Id StructLoadBeamTemp is associated with.</param>
        /// <param name="type">Type of temperature strain.</param>
        /// <param name="load">Load to applied.</param>
        public StructLoadBeamTemp(string list, int caseID, TYPE type, double load) : base(list, caseID, load)
        {
            this.LoadType = type;
        }
        /// <summary>Constructor from parameters.</summary>
        /// <param name="list">Id or name of list of beams the StructLoadBeamTemp to be applied to.</param>
        /// <param name="caseID">Load case Id StructLoadBeamTemp is associated with.</param>
        /// <param name="type">Type of temperature strain.</param>
        /// <param name="pos_1">Start position of linearly varying temperature load.</param>
        /// <param name="load">Load at start position.</param>
        /// <param name="pos_2">End position of linearly varying temperature load.</param>
        /// <param name="load2">Load at end position.</param>
        public StructLoadBeamTemp(string list, int caseID, TYPE type, double pos_1, double load, double pos_2, double load2) : base(list, caseID, load)
        {
            this.LoadType = type;
            this.Position1 = pos_1;
            this.Position2 = pos_2;
            this.Load2 = load2;
        }

        internal static StructLoadBeamTemp Parse(string str, StructureModel.ScaleFactors scale)
        {
            return ParseTempFields(StructObj.getFields(str), scale);
        }
        /// <summary>Converts a line GSA record to StructLoadBeamTemp. Throws exception if unable</summary>
        /// <param name="fields">Record from GSA file split on commas or tabs.</param>
        /// <param name="scale">Scaling factors for forces and moments from GSA file to newtons and newton metres.</param>
        /// <returns>The StructLoadBeamTemp object.</returns>
        internal static StructLoadBeamTemp ParseTempFields(List<string> fields, StructureModel.ScaleFactors scale)
        {
            if (fields == null)
                return null;
            if (string.Compare(TextParsing.TruncateAtMarker(fields[0]), EncodedStringTable.GetString(28313), true) == 0)
            {
                // Field counts select the layout. Five fields is unnamed and uniform, six is named
                // and uniform, eight is unnamed with two positions and two values, and any other
                // count is read as named with positions. Nine fields is the expected count for
                // that last branch.
                if (fields.Count == 5)
                    return new StructLoadBeamTemp(fields[1], int.Parse(fields[2]), (TYPE)Enum.Parse(typeof(TYPE), fields[3]), double.Parse(fields[4], ggBasic.ni)) { extraText = TextParsing.GetTextAfterMarker(fields[0]) };
                else if (fields.Count == 6)
                    return new StructLoadBeamTemp(fields[2], int.Parse(fields[3]), (TYPE)Enum.Parse(typeof(TYPE), fields[4]), double.Parse(fields[5], ggBasic.ni)) { extraText = TextParsing.GetTextAfterMarker(fields[0]), Name = fields[1] };
                // In the positional layout the order is position 1, load, position 2, load 2. So
                // "...,CONS,0,20,1,40" means 20 at position 0, rising to 40 at position 1.
                if (fields.Count == 8)
                    return new StructLoadBeamTemp(fields[1], int.Parse(fields[2]), (TYPE)Enum.Parse(typeof(TYPE), fields[3]), double.Parse(fields[4], ggBasic.ni), double.Parse(fields[5], ggBasic.ni), double.Parse(fields[6], ggBasic.ni), double.Parse(fields[7], ggBasic.ni)) { extraText = TextParsing.GetTextAfterMarker(fields[0]) };
                return new StructLoadBeamTemp(fields[2], int.Parse(fields[3]), (TYPE)Enum.Parse(typeof(TYPE), fields[4]), double.Parse(fields[5], ggBasic.ni), double.Parse(fields[6], ggBasic.ni), double.Parse(fields[7], ggBasic.ni), double.Parse(fields[8], ggBasic.ni)) { extraText = TextParsing.GetTextAfterMarker(fields[0]), Name = fields[1] };
            }
            return null;
        }
        /// <summary>String representation of StructLoadBeamTemp.</summary>
        /// <param name="version">GSA version the string is intended to be serialised into.</param>
        /// <returns>The converted String.</returns>
        public override string ToString(GSAVersion version)
        {
            // The keyword depends on version, with a split between values above 3 and those at 3
            // or below.
            string str = (int)version > 3 ? EncodedStringTable.GetString(28433) : EncodedStringTable.GetString(28429);
            if (extraText != "" || analysisModel.IncludeHidden)
            {
                if (analysisModel.IncludeHidden)
                    extraText = TextParsing.ReplaceMatchingToken(extraText, EncodedStringTable.GetString(28479), EncodedStringTable.GetString(28466));
                str += EncodedStringTable.GetString(21104) + extraText;
            }
            str += EncodedStringTable.GetString(21135) + objectName;
            // When both positions are zero the record is written in the short uniform form. This
            // happens whenever the short constructor was used, because the positions are never
            // assigned and so stay at their default of 0.
            if (Position1 == 0d && Position2 == 0d)
                return str + EncodedStringTable.GetString(21135) + listString(version) + EncodedStringTable.GetString(21135) + caseId.ToString() + EncodedStringTable.GetString(21135) + LoadType.ToString() + EncodedStringTable.GetString(21135) + loadValue.ToString(ggBasic.ni);
            // The positional form writes listText directly, while the uniform form goes through
            // listString(version).
            return str + EncodedStringTable.GetString(21135) + listText + EncodedStringTable.GetString(21135) + caseId.ToString() + EncodedStringTable.GetString(21135) + LoadType.ToString() + EncodedStringTable.GetString(21135) + Position1.ToString(ggBasic.ni) + EncodedStringTable.GetString(21135) + loadValue.ToString(ggBasic.ni) + EncodedStringTable.GetString(21135) + Position2.ToString(ggBasic.ni) + EncodedStringTable.GetString(21135) + Load2.ToString(ggBasic.ni);
        }
        internal override void UpdateIfcLoad(Ifc.IfcStructuralAnalysisModel model, Ifc.IfcStructuralLoadCase ifcCase)
        {
        }
    }
    /// <summary>Class representing GSA LOAD_NODE keyword to represent an axial load applied to associated nodes.  Only usable on models that wish to import (or potentially export) models using GSA v6.x and earlier.</summary>
    public class StructLoadNode : StructLoad, IStructPointLoad, IStructLoadDirected
    {
        internal int AxisId;
        internal DIRECTION Direction;
        /// <summary>Constructor from parameters.</summary>
        /// <param name="list">Id or name of list of nodes the StructLoadNode to be applied to.</param>
        /// <param name="caseID">Load case Id StructLoadNode is associated with.</param>
        /// <param name="axisID">GSA axis reference that dir is according to</param>
        /// <param name="dir">Enumeration indicating which axis the load is applied in.</param>
        /// <param name="load">Load to applied N or Nm.</param>
        public StructLoadNode(string list, int caseID, int axisID, DIRECTION dir, double load) : base(list, caseID, load) { this.AxisId = axisID; this.Direction = dir; }

        internal override void UpdateIfcLoad(Ifc.IfcStructuralAnalysisModel model, Ifc.IfcStructuralLoadCase ifcCase)
        {
            // Only a direction of X, Y or Z puts the load into the force vector, and only XX, YY
            // or ZZ puts it into the moment. For example, load 10 with direction ZZ gives force
            // (0,0,0) and moment (0,0,10).
            Vector3d f = Direction == DIRECTION.X ? new Vector3d(loadValue, 0, 0) : new Vector3d(0, 0, 0);
            if (Direction == DIRECTION.Y)
                f = new Vector3d(0, loadValue, 0);
            else if (Direction == DIRECTION.Z)
                f = new Vector3d(0, 0, loadValue);
            Vector3d m = Direction == DIRECTION.XX ? new Vector3d(loadValue, 0, 0) : Direction == DIRECTION.YY ? new Vector3d(0, loadValue, 0) : Direction == DIRECTION.ZZ ? new Vector3d(0, 0, loadValue) : new Vector3d(0, 0, 0);
            // The exported name combines the case id and objectName with two fixed separators, so
            // loads with the same name stay distinct across cases.
            Ifc.IfcStructuralLoadSingleForce loader = new Ifc.IfcStructuralLoadSingleForce(model.Database) { Name = EncodedStringTable.GetString(25863) + caseId.ToString() + EncodedStringTable.GetString(25904) + objectName, Force = f, Moment = m };
            // The flag passed is always true for node loads, whatever AxisId holds.
            ifcCase.AddPointActions(objectName, GetPointConnections(), loader, true, new List<int>());
        }

        /// <summary>
        /// The load value is fixed at 0, and AxisId and Direction keep their defaults, for derived
        /// types that set their own values.
        /// </summary>
        protected StructLoadNode(string list, int caseID) : base(list, caseID, 0) { }
        internal static StructLoadNode Parse(string str, StructureModel.ScaleFactors scale)
        {
            return ParseNodeFields(StructObj.getFields(str), scale);
        }
        /// <summary>Converts a line GSA record to StructLoadNode. Throws exception if unable</summary>
        /// <param name="fields">Record from GSA file split on commas or tabs.</param>
        /// <param name="scale">Scaling factors for forces and moments from GSA file to newtons and newton metres.</param>
        /// <returns>The StructLoadNode object.</returns>
        internal static StructLoadNode ParseNodeFields(List<string> fields, StructureModel.ScaleFactors scale)
        {
            if (fields == null)
                return null;
            if (string.Compare(TextParsing.TruncateAtMarker(fields[0]), EncodedStringTable.GetString(25924), true) == 0)
            {
                // Six fields is the unnamed layout. Any other count is read as named, with indices
                // shifted by one.
                if (fields.Count == 6)
                {
                    // The axis field accepts a keyword compared case-insensitively, which maps to
                    // AxisId 0. Any other text must be an integer axis id, or int.Parse throws.
                    int num = string.Compare(fields[3], EncodedStringTable.GetString(25938), true) == 0 ? 0 : int.Parse(fields[3]);
                    return new StructLoadNode(fields[1], int.Parse(fields[2]), num, (DIRECTION)Enum.Parse(typeof(DIRECTION), fields[4]), double.Parse(fields[5], ggBasic.ni)) { extraText = TextParsing.GetTextAfterMarker(fields[0]) };
                }
                else
                {
                    int num = string.Compare(fields[4], EncodedStringTable.GetString(25938), true) == 0 ? 0 : int.Parse(fields[4]);
                    return new StructLoadNode(fields[2], int.Parse(fields[3]), num, (DIRECTION)Enum.Parse(typeof(DIRECTION), fields[5]), double.Parse(fields[6], ggBasic.ni)) { Name = fields[1], extraText = TextParsing.GetTextAfterMarker(fields[0]) };
                }
            }
            return null;
        }
        /// <summary>String representation of StructLoadNode.</summary>
        /// <param name="version">GSA version the string is intended to be serialised into.</param>
        /// <returns>The converted String.</returns>
        public override string ToString(GSAVersion version)
        {
            string str = EncodedStringTable.GetString(25959);
            if (extraText != "" || analysisModel.IncludeHidden)
            {
                if (analysisModel.IncludeHidden)
                {
                    extraText = TextParsing.ReplaceMatchingToken(extraText, EncodedStringTable.GetString(25972), EncodedStringTable.GetString(26494));
                }
                str += EncodedStringTable.GetString(26482) + extraText;
            }
            // AxisId 0 is written back as the keyword rather than as "0", so the parse and write
            // steps round-trip.
            string val = EncodedStringTable.GetString(26624);
            if (AxisId != 0)
                val = AxisId.ToString();
            if ((int)version > 0)
                str += EncodedStringTable.GetString(26649) + objectName;
            return str + EncodedStringTable.GetString(26649) + listString(version) + EncodedStringTable.GetString(26649) + caseId.ToString() + EncodedStringTable.GetString(26649) + val + EncodedStringTable.GetString(26649) + Direction.ToString() + EncodedStringTable.GetString(26649) + loadValue.ToString(ggBasic.ni);
        }
        /// <summary>
        /// Node and settlement loads report a node list type, so their list text is interpreted as
        /// node ids rather than element ids.
        /// </summary>
        internal override StructListType GetStructListType()
        {
            return StructListType.NODE;
        }
    }
    /// <summary>Class representing GSA LOAD_GRAVITY keyword for a self-weight like load case.  Only usable on models that wish to import (or potentially export) models using GSA v6.x and earlier.</summary>
    public class StructLoadGravity : StructLoad
    {
        /// <summary>3 component vector indicating the uniform load to be applied to all structural members.</summary>
        internal Vector3d GravityVector;
        /// <summary>Constructor from parameters.</summary>
        /// <param name="list">Name of list of structural members the StructLoadGravity to be applied to.</param>
        /// <param name="caseID">Load case Id StructLoadGravity is associated with.</param>
        /// <param name="load">Vector3d of load to be applied.</param>
        public StructLoadGravity(string list, int caseID, Vector3d load) : base(list, caseID, 0) { this.GravityVector = load; }
        internal static StructLoadGravity Parse(string str, StructureModel.ScaleFactors scale)
        {
            return ParseGravityFields(StructObj.getFields(str), scale);
        }
        /// <summary>Converts a line GSA record to StructLoadGravity. Throws exception if unable</summary>
        /// <param name="fields">Record from GSA file split on commas or tabs.</param>
        /// <param name="scale">Scaling factors for load from GSA file to model units.</param>
        /// <returns>The StructLoadGravity object.</returns>
        internal static StructLoadGravity ParseGravityFields(List<string> fields, StructureModel.ScaleFactors scale)
        {
            if (fields == null)
                return null;
            int num = 0;
            // ParseIndexedName sets num from the first field as well as returning the keyword. A
            // num of 3 or more selects the layout with extra fields, where the case id sits at
            // fields[4] and the vector at fields[5] to fields[7]. That layout uses fields[1] as
            // the list and sets no Name.
            if (string.Compare(TextParsing.ParseIndexedName(fields[0], ref num), EncodedStringTable.GetString(26759), true) == 0)
            {
                if (num >= 3)
                    return new StructLoadGravity(fields[1], int.Parse(fields[4]), new Vector3d(double.Parse(fields[5], ggBasic.ni), double.Parse(fields[6], ggBasic.ni), double.Parse(fields[7], ggBasic.ni))) { extraText = TextParsing.GetTextAfterMarker(fields[0]) };
                // Below index 3, six fields is the unnamed layout. Any other count is read as the
                // named layout, with a shift of one.
                if (fields.Count == 6)
                    return new StructLoadGravity(fields[1], int.Parse(fields[2]), new Vector3d(double.Parse(fields[3], ggBasic.ni), double.Parse(fields[4], ggBasic.ni), double.Parse(fields[5], ggBasic.ni))) { extraText = TextParsing.GetTextAfterMarker(fields[0]) };
                return new StructLoadGravity(fields[2], int.Parse(fields[3]), new Vector3d(double.Parse(fields[4], ggBasic.ni), double.Parse(fields[5], ggBasic.ni), double.Parse(fields[6], ggBasic.ni))) { extraText = TextParsing.GetTextAfterMarker(fields[0]), Name = fields[1] };
            }
            return null;
        }
        /// <summary>String representation of StructLoadGravity.</summary>
        /// <param name="version">GSA version the string is intended to be serialised into.</param>
        /// <returns>The converted String.</returns>
        public override string ToString(GSAVersion version)
        {
            // Here the suffix is built separately and placed after the version-specific keyword,
            // instead of being appended to a keyword built first.
            string str = "";
            if (extraText != "" || analysisModel.IncludeHidden)
            {
                if (analysisModel.IncludeHidden)
                {
                    extraText = TextParsing.ReplaceMatchingToken(extraText, EncodedStringTable.GetString(26784), EncodedStringTable.GetString(27106));
                }
                str += EncodedStringTable.GetString(28088) + extraText;
            }
            // There are three output layouts. Version 0 has no name, versions 1 to 4 include the
            // name, and version 5 and above use a different keyword and a different separator
            // between the list and the case id.
            if ((int)version < 1)
                return EncodedStringTable.GetString(28115) + str + EncodedStringTable.GetString(20523) + listString(version) + EncodedStringTable.GetString(20523) + caseId.ToString() + EncodedStringTable.GetString(20523) + GravityVector.X.ToString(ggBasic.ni) + EncodedStringTable.GetString(20523) + GravityVector.Y.ToString(ggBasic.ni) + EncodedStringTable.GetString(20523) + GravityVector.Z.ToString(ggBasic.ni);
            else if ((int)version < 5)
                return EncodedStringTable.GetString(20524) + str + EncodedStringTable.GetString(20523) + objectName + EncodedStringTable.GetString(20523) + listString(version) + EncodedStringTable.GetString(20523) + caseId.ToString() + EncodedStringTable.GetString(20523) + GravityVector.X.ToString(ggBasic.ni) + EncodedStringTable.GetString(20523) + GravityVector.Y.ToString(ggBasic.ni) + EncodedStringTable.GetString(20523) + GravityVector.Z.ToString(ggBasic.ni);
            else
                return EncodedStringTable.GetString(20558) + str + EncodedStringTable.GetString(20523) + objectName + EncodedStringTable.GetString(20523) + listString(version) + EncodedStringTable.GetString(20575) + caseId.ToString() + EncodedStringTable.GetString(20523) + GravityVector.X.ToString(ggBasic.ni) + EncodedStringTable.GetString(20523) + GravityVector.Y.ToString(ggBasic.ni) + EncodedStringTable.GetString(20523) + GravityVector.Z.ToString(ggBasic.ni);
        }
        internal override void UpdateIfcLoad(Ifc.IfcStructuralAnalysisModel model, Ifc.IfcStructuralLoadCase ifcCase)
        {
            // Gravity is not exported as a separate load object. It sets the case's self-weight
            // vector, so a later gravity load for the same case replaces an earlier one.
            ifcCase.SelfWeightVector = GravityVector;
        }
    }
    /// <summary>Class representing GSA LOAD_NODE_SETTLEMENT keyword to represent a settlement load applied to associated nodes.  Only usable on models that wish to import (or potentially export) models using GSA v6.x and earlier.</summary>
    public class StructLoadSettlement : StructLoad
    {
        /// <summary>Differential movement direction of node.</summary>
        internal DIRECTION mDirection;
        /// <summary>Constructor from parameters.</summary>
        /// <param name="list">Id or name of list of nodes the StructLoadSettlement to be applied to.</param>
        /// <param name="caseID">Load case Id StructLoadSettlement is associated with.</param>
        /// <param name="dir">Enumeration indicating which axis the load is applied in.</param>
        /// <param name="load">Settlement load applied in the given direction.</param>
        public StructLoadSettlement(string list, int caseID, DIRECTION dir, double load) : base(list, caseID, load) { mDirection = dir; }
        internal static StructLoadSettlement Parse(string str, StructureModel.ScaleFactors scale)
        {
            return ParseSettlementFields(StructObj.getFields(str), scale);
        }
        /// <summary>
        /// Settlement applies to nodes, so its list is read as node ids.
        /// </summary>
        internal override StructListType GetStructListType()
        {
            return StructListType.NODE;
        }
        /// <summary>Converts a line GSA record to StructLoadSettlement. Throws exception if unable</summary>
        /// <param name="fields">Record from GSA file split on commas or tabs.</param>
        /// <param name="scale">Scaling factors for forces and moments from GSA file to newtons and newton metres.</param>
        /// <returns>The StructLoadSettlement object.</returns>
        internal static StructLoadSettlement ParseSettlementFields(List<string> fields, StructureModel.ScaleFactors scale)
        {
            if (fields == null)
                return null;
            if (string.Compare(TextParsing.TruncateAtMarker(fields[0]), EncodedStringTable.GetString(25899), true) == 0)
            {
                // Five fields is the unnamed layout: list, case, direction, value. Any other count
                // is read as named, with a shift of one.
                if (fields.Count == 5)
                    return new StructLoadSettlement(fields[1], int.Parse(fields[2]), (DIRECTION)Enum.Parse(typeof(DIRECTION), fields[3]), double.Parse(fields[4], ggBasic.ni)) { extraText = TextParsing.GetTextAfterMarker(fields[0]) };
                return new StructLoadSettlement(fields[2], int.Parse(fields[3]), (DIRECTION)Enum.Parse(typeof(DIRECTION), fields[4]), double.Parse(fields[5], ggBasic.ni)) { extraText = TextParsing.GetTextAfterMarker(fields[0]), Name = fields[1] };
            }
            return null;
        }
        /// <summary>String representation of StructLoadSettlement.</summary>
        /// <param name="version">GSA version the string is intended to be serialised into.</param>
        /// <returns>The converted String.</returns>
        public override string ToString(GSAVersion version)
        {
            string str = EncodedStringTable.GetString(25910);
            if (extraText != "" || analysisModel.IncludeHidden)
            {
                if (analysisModel.IncludeHidden)
                {
                    extraText = TextParsing.ReplaceMatchingToken(extraText, EncodedStringTable.GetString(25935), EncodedStringTable.GetString(25922));
                }
                str += EncodedStringTable.GetString(25920) + extraText;
            }
            // The name is written only for version values above 0, matching the unnamed five-field
            // layout that the parser reads.
            if ((int)version > 0)
                str += EncodedStringTable.GetString(25926) + objectName;
            return str + EncodedStringTable.GetString(25926) + listString(version) + EncodedStringTable.GetString(25926) + caseId.ToString() + EncodedStringTable.GetString(25926) + mDirection.ToString() + EncodedStringTable.GetString(25926) + loadValue.ToString(ggBasic.ni);
        }
    }
}
