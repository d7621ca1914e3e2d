using System;
using System.Windows.Forms;
using Eto.Forms;
using Rhino.UI;
using Rhino.Geometry;
using System.Collections.Generic;
using ZenviNia.Ifc;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.StructLists;

namespace ZenviNia.Structure.StructLoads
{
    /// <summary>A point load on a beam</summary>
    public class StructLoadBeamPoint : StructLoadDist
    {

        /// <summary>
        /// Defaults to 0.5; a negative value is a fraction of length and a positive one a distance,
        /// per the Position docs.
        /// </summary>
        internal double PositionFraction = 0.5;
        /// <summary>Position along element in which to situate point load. If negative then taken as fraction of element length, otherwise distance along element</summary>
        public double Position { get { return PositionFraction; } set { PositionFraction = value; } }
        /// <summary>Constructor.</summary>
        /// <param name="list">List of element references to which to apply loading (formats : 'All', '1 to 5', 'Beam 1 to 5 Step 2')</param>
        /// <param name="caseID">Load case</param>
        /// <param name="axis">Typically Global or Local</param>
        /// <param name="projected">Typically false</param>
        /// <param name="dir">Direction of loading, e.g. X, Y, Z, XX etc</param>
        /// <param name="pos">Position along element in which to situate point load. If negative then taken as fraction of element length, otherwise distance along element</param>
        /// <param name="load">Value of load</param>
        public StructLoadBeamPoint(string list, int caseID, AxisReference axis, bool projected, DIRECTION dir, double pos, double load) : base(list, caseID, axis, projected, dir, load) { PositionFraction = pos; }
        /// <summary>Constructor.</summary>
        /// <param name="list">List of element references to which to apply loading (formats : 'All', '1 to 5', 'Beam 1 to 5 Step 2')</param>
        /// <param name="caseID">Load case</param>
        /// <param name="axis">General, Global or Local</param>
        /// <param name="projected">Typically false</param>
        /// <param name="dir">Direction of loading, e.g. X, Y, Z, XX etc</param>
        /// <param name="pos">Position along element in which to situate point load. If negative then taken as fraction of element length, otherwise distance along element</param>
        /// <param name="load">Value of load</param>
        public StructLoadBeamPoint(string list, int caseID, int axis, bool projected, DIRECTION dir, double pos, double load) : base(list, caseID, axis, projected, dir, load) { PositionFraction = pos; }
        internal static StructLoadBeamPoint Parse(string str) => ParseFromList(StructObj.getFields(str), new StructureModel.ScaleFactors());
        /// <summary>
        /// Returns null when the record is not a beam point load.
        /// </summary>
        internal static StructLoadBeamPoint ParseFromList(List<string> fields, StructureModel.ScaleFactors scale)
        {
            if (fields != null && string.Compare(TextParsing.TruncateAtMarker(fields[0]), "LOAD_BEAM_POINT", true) == 0)
            {
                // An 8-field record has no name field; any other count is read as the named layout
                // with fields shifted by one.
                if (fields.Count == 8)
                {
                    string posStr = fields[6].Trim();
                    // A trailing "%" turns the position into a negative fraction. For example,
                    // "25%" gives -0.25, a quarter of the element length.
                    double pos = posStr.EndsWith("%") ? -0.01 * double.Parse(posStr.Substring(0, posStr.Length - 1), ggBasic.ni) : double.Parse(posStr, ggBasic.ni);
                    int axis = 0;
                    // ParseAxisReference may set axis to a numbered axis, which picks the int-axis
                    // constructor.
                    AxisReference r = ParseAxisReference(fields[3], ref axis);
                    if (r == AxisReference.AXIS)
                        return new StructLoadBeamPoint(fields[1], int.Parse(fields[2]), axis, string.Compare(fields[4], "Yes", true) == 0, (DIRECTION)Enum.Parse(typeof(DIRECTION), fields[5]), pos, double.Parse(fields[7], ggBasic.ni)) { extraText = TextParsing.GetTextAfterMarker(fields[0]) };
                    else
                        return new StructLoadBeamPoint(fields[1], int.Parse(fields[2]), r, string.Compare(fields[4], "Yes", true) == 0, (DIRECTION)Enum.Parse(typeof(DIRECTION), fields[5]), pos, double.Parse(fields[7], ggBasic.ni)) { extraText = TextParsing.GetTextAfterMarker(fields[0]) };
                }
                else
                {
                    string posStr = fields[7].Trim();
                    double pos = posStr.EndsWith("%") ? -0.01 * double.Parse(posStr.Substring(0, posStr.Length - 1), ggBasic.ni) : double.Parse(posStr, ggBasic.ni);
                    int axis = 0;
                    AxisReference r = ParseAxisReference(fields[4], ref axis);
                    if (r == AxisReference.AXIS)
                        return new StructLoadBeamPoint(fields[2], int.Parse(fields[3]), axis, string.Compare(fields[5], "Yes", true) == 0, (DIRECTION)Enum.Parse(typeof(DIRECTION), fields[6]), pos, double.Parse(fields[8], ggBasic.ni)) { extraText = TextParsing.GetTextAfterMarker(fields[0]), Name = fields[1] };
                    else
                        return new StructLoadBeamPoint(fields[2], int.Parse(fields[3]), r, string.Compare(fields[5], "Yes", true) == 0, (DIRECTION)Enum.Parse(typeof(DIRECTION), fields[6]), pos, double.Parse(fields[8], ggBasic.ni)) { extraText = TextParsing.GetTextAfterMarker(fields[0]), Name = fields[1] };
                }
            }
            return null;
        }
        /// <summary>Returns string representation for inclusion in GSA text file</summary>
        /// <returns>string representation for inclusion in GSA text file</returns>
        public override string ToString(GSAVersion version)

        {
            string str = "SET,LOAD_BEAM_POINT";
            if (extraText != "" || analysisModel.IncludeHidden)
            {
                if (analysisModel.IncludeHidden)
                    extraText = TextParsing.ReplaceMatchingToken(extraText, "REF = ", "");
                str += "," + extraText;
            }
            // Position is written as a plain number, so a parsed "25%" comes back out as -0.25.
            return str + "," + objectName + "," + listString(version) + "," + caseId.ToString() + "," + AxisLabel() + "," + (mProjected ? ACCEPT.YES.ToString() : ACCEPT.NO.ToString()) + "," + mDir.ToString() + "," + PositionFraction.ToString(ggBasic.ni) + "," + loadValue.ToString(ggBasic.ni);
        }
        /// <summary>
        /// Exports one discrete point action per listed element whose Ifc object is a curve member;
        /// others are skipped.
        /// </summary>
        internal override void UpdateIfcLoad(IfcStructuralAnalysisModel a, IfcStructuralLoadCase c)
        {
            StructListType st = GetStructListType();
            List<int> axisIDs = getIDs(st);
            if (axisIDs == null)
                return;
            bool linear = true;

            // Force and moment both start at zero; the direction fills only one of them.
            Vector3d v = new Vector3d();
            Vector3d m = new Vector3d();
            if (mDir == DIRECTION.X)
                v = new Vector3d(loadValue, 0, 0);
            else if (mDir == DIRECTION.Y)
                v = new Vector3d(0, loadValue, 0);
            else if (mDir == DIRECTION.Z)
                v = new Vector3d(0, 0, loadValue);
            if (mDir == DIRECTION.XX)
                m = new Vector3d(loadValue, 0, 0);
            else if (mDir == DIRECTION.YY)
                m = new Vector3d(0, loadValue, 0);
            else if (mDir == DIRECTION.ZZ)
                m = new Vector3d(0, 0, loadValue);
            IfcStructuralLoadSingleForce l = new IfcStructuralLoadSingleForce(a.Database) { Name = "LOAD_BEAM_POINT_" + caseId.ToString() + "_" + objectName, Force = v, Moment = m };
            double pos = PositionFraction;
            IfcStructuralLoadConfiguration varLoad = null;
            // A non-negative position is an absolute distance, so one configuration serves all
            // elements.
            if (PositionFraction >= 0)
            {
                varLoad = new IfcStructuralLoadConfiguration(l, pos);
            }
            List<IfcStructuralAction> ss = new List<IfcStructuralAction>();
            for (int i = 0; i < axisIDs.Count; i++)
            {
                StructElem e = analysisModel.Analysis.Elements[axisIDs[i]];
                if (e.mIFC is IfcStructuralCurveMember curveMember)
                {
                    // A negative fraction is scaled by each element's own length. For example,
                    // -0.5 on a 6 m beam gives 3 m.
                    if (PositionFraction < 0)
                    {
                        Line line = e.getLine();
                        pos = line.Length * -PositionFraction;
                        varLoad = new IfcStructuralLoadConfiguration(l, pos);
                    }
                    ss.Add(new IfcStructuralCurveAction(c, curveMember, varLoad, linear, false, IfcStructuralCurveActivityTypeEnum.DISCRETE));
                }
           }
        }
    }
}
