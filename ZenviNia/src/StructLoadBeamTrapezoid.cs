/*
 * Reads and writes a LOAD_GRID_POLYLINE text record as a load on each listed element that varies
 * from loadValue to TailLoad between two positions, and turns it into IFC linear force or moment
 * actions. ParseFromList fills the fields from a split record, and ToString writes them back in
 * the order the named form of the record uses. UpdateIfcLoad reads element IDs, element lines and
 * IFC members through analysisModel, so that model must be set before ToString or UpdateIfcLoad
 * runs.
 */
using System;
using System.Windows.Forms;
using Rhino.Geometry;
using System.Collections.Generic;
using ZenviNia;
using ZenviNia.Ifc;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLoads;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.Elements;

/// <summary>Distributed loading (per unit length) on elements</summary>
internal class StructLoadBeamTrapezoid : StructLoadDist
{
    /// <summary>
    /// Start position along the element, filled from pos1; UpdateIfcLoad reads a negative value as
    /// a fraction of element length.
    /// </summary>
    internal double StartLoad;
    /// <summary>
    /// End position, filled from pos2, with the same sign rule as StartLoad.
    /// </summary>
    internal double EndLoad;
    /// <summary>
    /// Load value at the end position; loadValue holds the value at the start.
    /// </summary>
    internal double TailLoad = double.NaN;
    internal StructLoadBeamTrapezoid(string list, int caseID, AxisReference axis, bool projected, DIRECTION dir, double pos1, double load, double pos2, double a) : base(list, caseID, axis, projected, dir, load)
    {
        TailLoad = a;
        StartLoad = pos1;
        EndLoad = pos2;
    }
    internal static StructLoadBeamTrapezoid Parse(string str) => ParseFromList(StructObj.getFields(str), new StructureModel.ScaleFactors());
    internal static StructLoadBeamTrapezoid ParseFromList(List<string> fields, StructureModel.ScaleFactors scale)
    {
        // The record name before any marker is matched ignoring case, and any text after the
        // marker is kept in extraText for ToString to write back.
        if (fields != null && string.Compare(TextParsing.TruncateAtMarker(fields[0]), "LOAD_GRID_POLYLINE", true) == 0)
        {
            // Ten fields is the unnamed form: list, case, axis, projected flag, direction, start
            // position, start value, end position, end value. Any other count is read as having a
            // name in fields[1], with the rest shifted by one.
            if (fields.Count == 10)
            {
                double pos1 = StructObj.ParseLength(fields[6]);
                double pos2 = StructObj.ParseLength(fields[8]);
                return new StructLoadBeamTrapezoid(fields[1], int.Parse(fields[2]), (AxisReference)Enum.Parse(typeof(AxisReference), fields[3]), (ACCEPT)Enum.Parse(typeof(ACCEPT), fields[4]) == ACCEPT.YES, (DIRECTION)Enum.Parse(typeof(DIRECTION), fields[5]), pos1, double.Parse(fields[7], ggBasic.ni), pos2, double.Parse(fields[9], ggBasic.ni)) { extraText = TextParsing.GetTextAfterMarker(fields[0]) };
            }
            else
            {
                double pos1 = StructObj.ParseLength(fields[7]);
                double pos2 = StructObj.ParseLength(fields[9]);
                return new StructLoadBeamTrapezoid(fields[2], int.Parse(fields[3]), (AxisReference)Enum.Parse(typeof(AxisReference), fields[4]), (ACCEPT)Enum.Parse(typeof(ACCEPT), fields[5]) == ACCEPT.YES, (DIRECTION)Enum.Parse(typeof(DIRECTION), fields[6]), pos1, double.Parse(fields[8], ggBasic.ni), pos2, double.Parse(fields[10], ggBasic.ni)) { extraText = TextParsing.GetTextAfterMarker(fields[0]), Name = fields[1] };
            }
        }
        return null;
    }
    /// <summary>Returns string representation for inclusion in GSA text file</summary>
    /// <returns>string representation for inclusion in GSA text file</returns>
    public override string ToString(GSAVersion version)
    {
        string str = "SET,LOAD_GRID_POLYLINE";
        // With IncludeHidden set, the "REF = " token is stripped from the stored extraText, and
        // the extra text field is written even when it is empty.
        if (extraText != "" || analysisModel.IncludeHidden)
        {
            if (analysisModel.IncludeHidden)
                extraText = TextParsing.ReplaceMatchingToken(extraText, "REF = ", "");
            str += "," + extraText;
        }
        // Fields after the name follow the order that the named branch of ParseFromList reads.
        return str + "," + objectName + "," + listString(version) + "," + caseId.ToString() + "," + AxisLabel() + "," + (mProjected ? ACCEPT.YES.ToString() : ACCEPT.NO.ToString()) + "," + mDir.ToString() + "," + StartLoad.ToString(ggBasic.ni) + "," + loadValue.ToString(ggBasic.ni) + "," + EndLoad.ToString(ggBasic.ni) + "," + TailLoad.ToString(ggBasic.ni);
    }
    internal override void UpdateIfcLoad(IfcStructuralAnalysisModel a, IfcStructuralLoadCase c)
    {
        List<int> axisIDs = getIDs(StructListType.ELEMENT);
        if (axisIDs == null)
            return;
        bool linear = true;
        bool parabolic = false;
        Vector3d v1 = Vector3d.Zero, v2 = Vector3d.Zero;
        Vector3d m1 = Vector3d.Zero, m2 = Vector3d.Zero;
        // X, Y and Z give a force along that axis, and XX, YY and ZZ give a moment about it. Any
        // other direction leaves all four vectors zero.
        if (mDir == DIRECTION.X)
        {
            v1 = new Vector3d(loadValue, 0, 0);
            v2 = new Vector3d(TailLoad, 0, 0);
        }
        else if (mDir == DIRECTION.Y)
        {
            v1 = new Vector3d(0, loadValue, 0);
            v2 = new Vector3d(0, TailLoad, 0);
        }
        else if (mDir == DIRECTION.Z)
        {
            v1 = new Vector3d(0, 0, loadValue);
            v2 = new Vector3d(0, 0, TailLoad);
        }
        if (mDir == DIRECTION.XX)
        {
            m1 = new Vector3d(loadValue, 0, 0);
            m2 = new Vector3d(TailLoad, 0, 0);
        }
        else if (mDir == DIRECTION.YY)
        {
            m1 = new Vector3d(0, loadValue, 0);
            m2 = new Vector3d(0, TailLoad, 0);
        }
        else if (mDir == DIRECTION.ZZ)
        {
            m1 = new Vector3d(0, 0, loadValue);
            m2 = new Vector3d(0, 0, TailLoad);
        }
        IfcStructuralLoadLinearForce lmin = new IfcStructuralLoadLinearForce(a.Database) { Name = "LOAD_GRID_POLYLINE_" + caseId.ToString() + "_" + objectName };
        // Zero vectors are left unset, so each load object carries only the force or moment that
        // applies.
        if (!v1.IsZero)
            lmin.LinearForce = v1;
        if (!m1.IsZero)
            lmin.LinearMoment = m1;
        IfcStructuralLoadLinearForce lmax = null;
        // Equal values at both ends reuse one load object. The vectors themselves are compared, so end
        // values of 5 and -5 give two load objects and the end sign is kept.
        if ((v1 - v2).Length < 1e-9 && (m1 - m2).Length < 1e-9)
            lmax = lmin;
        else
        {
            lmax = new IfcStructuralLoadLinearForce(a.Database) { Name = "LOAD_GRID_POLYLINE_" + caseId.ToString() + "_" + objectName };
            if (!v2.IsZero)
                lmax.LinearForce = v2;
            if (!m2.IsZero)
                lmax.LinearMoment = m2;
        }
        IfcStructuralLoadConfiguration m = null;
        // Non-negative positions are absolute distances, and one configuration then serves every
        // element. Otherwise a configuration is built per element below.
        if (StartLoad >= 0 && EndLoad >= 0)
            m = new IfcStructuralLoadConfiguration(lmin, StartLoad, lmax, EndLoad);
        List< IfcStructuralAction> ss = new List<IfcStructuralAction>();
        for (int i = 0; i < axisIDs.Count; i++)
        {
            IfcStructuralLoadConfiguration varLoad = m;
            StructElem e = analysisModel.Analysis.Elements[axisIDs[i]];
            // A negative position is a fraction of the element length: StartLoad -0.25 on an
            // element of length 8 gives 0.25*8 = 2. A non-negative end position is kept as given.
            if (StartLoad < 0 || EndLoad < 0)
            {
                Line l = e.getLine();
                double length = l.Length;
                varLoad = new IfcStructuralLoadConfiguration(lmin, StartLoad < 0 ? -StartLoad * length : StartLoad, lmax, EndLoad < 0 ? -EndLoad * length : EndLoad);
            }
            // Each element gets a linear, non-parabolic curve action in load case c, using its IFC
            // object as a curve member.
            ss.Add(new IfcStructuralCurveAction(c, e.mIFC as IfcStructuralCurveMember, varLoad, linear, parabolic, IfcStructuralCurveActivityTypeEnum.LINEAR));
        }
    }
}
