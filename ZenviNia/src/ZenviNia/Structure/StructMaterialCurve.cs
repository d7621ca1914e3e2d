using System;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;
namespace ZenviNia.Structure
{
    /// <summary>
    /// Class StructMaterialCurve defines curve parameters such as stress-strain and force-displacement defined either for a <see cref="StructMaterialGrade"/> or <see cref="StructMaterialSteel"/>
    /// </summary>
    /// <seealso cref="ZenviNia.Structure.StructObj" />
    public class StructMaterialCurve : StructObj
    {
        internal string XLabel = "";
        internal string YLabel = "";
        internal List<Point2d> Points = new List<Point2d>();
        /// <summary>
        /// Initializes a new instance of the <see cref="StructMaterialCurve"/> class.
        /// </summary>
        public StructMaterialCurve() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="StructMaterialCurve"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="curveType">Type of the curve.</param>
        /// <param name="table">The curve points.</param>
        public StructMaterialCurve(string name, CurveType curveType, IEnumerable<Point2d> table)
        {
            // Both labels start empty, so NullVsNull writes two empty label columns.
            XLabel = YLabel = "";
            objectName = name;
            // Labels are stored with their quotes included; the single-axis types set only XLabel
            // and leave YLabel empty.
            if (curveType == CurveType.ForceVsDisplacement)
            { XLabel = "\"DISPLACEMENT\"";  YLabel = "\"FORCE\""; }
            else if (curveType == CurveType.MomentVsRotation)
            { XLabel = "\"ROTATION\"";  YLabel = "\"MOMENT\""; }
            else if (curveType == CurveType.ForceVsVelocity)
            { XLabel = "\"VELOCITY\"";  YLabel = "\"FORCE\""; }
            else if (curveType == CurveType.MomentVsAngularVelocity)
            { XLabel = "\"VELOCITY\"";  YLabel = "\"MOMENT\""; }
            else if (curveType == CurveType.ThermalExpansionVsTemperature)
            { XLabel = "\"TEMPERATURE\"";  YLabel = "\"THERMAL_EXPANSION\""; }
            else if (curveType == CurveType.NullVsStrain)
                XLabel = "\"STRAIN\"";
            else if(curveType == CurveType.NullVsDisplacement)
                XLabel = "\"DISPLACEMENT\"";
            else if (curveType == CurveType.NullVsRotation)
                XLabel = "\"ROTATION\"";
            // Points keep the order of the table sequence, which is enumerated once here.
            Points.AddRange(table);
        }
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <param name="version">GSA version.</param>
        /// <returns>A <see cref="string" /> that represents the current object.</returns>
        public override string ToString(GSAVersion version)
        {
            return ToString(false);
        }
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <param name="nested">if nested in <see cref="StructMaterialGrade"/> or <see cref="StructMaterialSteel"/> set to <c>true</c>.</param>
        /// <returns>A <see cref="string" /> that represents the current object.</returns>
        public string ToString(bool nested)
        {
            string s = "SET";
            // Only the spacePrefixed() prefix is added here; no locked-export token replacement happens for
            // curves.
            if (extraText != "")
                s += spacePrefixed(extraText);
            // Points are written as nested tuples, e.g. (0,0) and (0.002,350) become
            // ((0,0),(0.002,350)), and an empty list writes ().
            string table = "(" + string.Join(",", Points.Select(a => "(" + a.X.ToString(ggBasic.ni) + "," + a.Y.ToString(ggBasic.ni) + ")")) + ")";
            return s +"\tCURVE\t" + objectId.ToString() + "\t" + objectName + "\t" + XLabel + "\t" + YLabel + "\t" + table;
        }
        /// <summary>
        /// Enum CurveType
        /// </summary>
        public enum CurveType
        {
            /// <summary>
            /// Undefined
            /// </summary>
            NullVsNull,
            /// <summary>
            /// Force is defined versus displacements
            /// </summary>
            ForceVsDisplacement,
            /// <summary>
            /// Moment is defined versus rotation
            /// </summary>
            MomentVsRotation,
            /// <summary>
            /// Force is defined versus rate of displacement
            /// </summary>
            ForceVsVelocity,
            /// <summary>
            /// Moment is defined versus rate of rotation
            /// </summary>
            MomentVsAngularVelocity,
            /// <summary>
            /// Thermal expansion versus temperature
            /// </summary>
            ThermalExpansionVsTemperature,
            /// <summary>
            /// Stress vs strain
            /// </summary>
            NullVsStrain,
            /// <summary>
            /// Displacement only
            /// </summary>
            NullVsDisplacement,
            /// <summary>
            /// Rotation only
            /// </summary>
            NullVsRotation
        }
    }
}
