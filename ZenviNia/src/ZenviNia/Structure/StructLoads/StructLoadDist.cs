/*
 * Distributed-load record types that share StructLoadDist, which holds the load direction, the
 * projection flag and the axis reference and turns the axis setting into an output label. Each
 * subclass's static Parse splits a line with StructObj.getFields and hands the list to
 * ParseFields, which checks the keyword and reads fields by position. Each ToString writes the
 * keyword, optional extraText, the object name and the subclass's own fields back in delimited
 * form. Axes, grid planes and polylines are held as indices and looked up in
 * analysisModel.Analysis only when requested. StructLoad2DFace also turns itself into an IFC
 * planar force inside a load case.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using rh = Rhino.DocObjects;
using rg = Rhino.Geometry;
using ri = Rhino.Input.Custom;

using ifc = ZenviNia.Ifc;
using ZenviNia.Structure.StructLoads;
using ZenviNia.Structure;

namespace ZenviNia.Structure.StructLoads
{
    /// <summary>
    /// Direction, projection and axis reference are shared by every subclass here, and AxisLabel
    /// reads them when each subclass writes its line.
    /// </summary>
    public abstract class StructLoadDist : StructLoad, IStructLoadDirected, IStructDistributedLoad
    {
        public bool mProjected = false;
        public DIRECTION mDir;
        public AxisReference mAxisRef = AxisReference.GLOBAL;
        /// <summary>
        /// AxisIndex matters only when mAxisRef is AXIS, where AxisLabel writes it, or LOCAL, where
        /// StructAxis uses it to look up an axis.
        /// </summary>
        internal int AxisIndex;

        /// <summary>
        /// The text is compared case-insensitively with three keywords first, then tried as an
        /// integer. For example, "3" returns AXIS and sets axisIndex to 3. Anything else falls back
        /// to GLOBAL, and because int.TryParse assigns its out argument, a failed integer parse
        /// also sets axisIndex to 0.
        /// </summary>
        internal static AxisReference ParseAxisReference(string text, ref int axisIndex)
        {
            if (string.Compare(text, EncodedStringTable.GetString(24944), true) == 0)
                return AxisReference.GLOBAL;
            else if (string.Compare(text, EncodedStringTable.GetString(24984), true) == 0)
                return AxisReference.LOCAL;
            else if (string.Compare(text, EncodedStringTable.GetString(25019), true) == 0)
                return AxisReference.ELEMENT;
            else if (int.TryParse(text, out axisIndex))
                return AxisReference.AXIS;
            return AxisReference.GLOBAL;
        }

        public StructLoadDist() { }
        /// <summary>
        /// The loadValue, direction, axis reference and projection flag are copied here after the
        /// base copy constructor runs.
        /// </summary>
        protected StructLoadDist(StructLoadDist ld) : base(ld)
        {
            loadValue = ld.loadValue;
            this.mDir = ld.mDir;
            this.mAxisRef = ld.mAxisRef;
            this.mProjected = ld.mProjected;
        }
        /// <summary>
        /// The sign of axis selects the reference: 2 gives AXIS, -1 gives LOCAL and 0 gives GLOBAL.
        /// The index is stored exactly as passed, including negative values.
        /// </summary>
        protected StructLoadDist(string list, int caseID, int axis, bool projected, DIRECTION dir, double load) : this(list, caseID, projected, dir, load)
        {
            this.AxisIndex = axis;
            if (axis > 0)
                this.mAxisRef = AxisReference.AXIS;
            else if (axis < 0)
                this.mAxisRef = AxisReference.LOCAL;
            else
                this.mAxisRef = AxisReference.GLOBAL;
        }
        protected StructLoadDist(string list, int caseID, AxisReference axisref, bool projected, DIRECTION dir, double load) : this(list, caseID, projected, dir, load)
        {
            this.mAxisRef = axisref;
        }
        /// <summary>
        /// This shared constructor sets only direction and projection, so mAxisRef keeps its GLOBAL
        /// initializer until the calling constructor overrides it.
        /// </summary>
        private StructLoadDist(string list, int caseID, bool projected, DIRECTION dir, double load) : base(list, caseID, load)
        {
            this.mDir = dir;
            this.mProjected = projected;
        }

        /// <summary>
        /// For LOCAL, the axis at AxisIndex is taken from the analysis axes. Every other reference
        /// returns a newly built cartesian axis with id 0 on the world XY plane, created afresh on
        /// each call.
        /// </summary>
        public StructAxis StructAxis()
        {
            if (mAxisRef == AxisReference.LOCAL)
                return analysisModel.Analysis.Axes[this.AxisIndex];
            else
                return new StructAxis(0, EncodedStringTable.GetString(25035), STRUCTAXISTYPE.CART, rg.Plane.WorldXY);
        }
        /// <summary>
        /// AXIS yields the numeric index, for example "4"; every other reference yields the enum
        /// name, for example "GLOBAL".
        /// </summary>
        internal string AxisLabel()
        {
            string str = this.mAxisRef == AxisReference.AXIS ? this.AxisIndex.ToString() : this.mAxisRef.ToString();
            return str;
        }
    }
    public partial class StructLoad2DFace : StructLoadDist
    {
        /// <summary>
        /// NaN marks the three extra values as absent, and ToString writes the shorter layout when
        /// FirstValue is NaN. None of the parse paths shown here assign them.
        /// </summary>
        internal double FirstValue = double.NaN, SecondValue = double.NaN, ThirdValue = double.NaN;
        internal StructLoad2DFace() { }
        internal StructLoad2DFace(StructLoad2DFace load) : base(load) { }
        /// <summary>
        /// Default ScaleFactors are passed, and ParseFields does not read its scale argument.
        /// </summary>
        internal static StructLoad2DFace Parse(string str)
        {
            List<string> l = StructObj.getFields(str);
            return StructLoad2DFace.ParseFields(l, new StructureModel.ScaleFactors());
        }

        /// <summary>
        /// Rewrites extraText in place when IncludeHidden is set, so calling this changes the object, not
        /// only the output.
        /// </summary>
        public override string ToString(GSAVersion version)
        {
            string str = EncodedStringTable.GetString(25166);
            if (extraText != "" || analysisModel.IncludeHidden)
            {
                if (analysisModel.IncludeHidden)
                {
                    extraText = TextParsing.ReplaceMatchingToken(extraText, EncodedStringTable.GetString(25183), EncodedStringTable.GetString(25170));
                }
                str += EncodedStringTable.GetString(25669) + this.extraText;
            }
            str += EncodedStringTable.GetString(25691) + objectName;
            // Only FirstValue is tested, so the longer layout writes all three extra values
            // whenever the first is set.
            if(double.IsNaN(FirstValue))
                str += EncodedStringTable.GetString(25691) + listString(version) + EncodedStringTable.GetString(25691) + this.caseId.ToString() + EncodedStringTable.GetString(25691) + AxisLabel() + EncodedStringTable.GetString(25689) + (mProjected ? ACCEPT.YES.ToString() : ACCEPT.NO.ToString()) + EncodedStringTable.GetString(25691) + mDir.ToString() + EncodedStringTable.GetString(25691) + loadValue.ToString(ggBasic.ni);
            else
                str += EncodedStringTable.GetString(25691) + listString(version) + EncodedStringTable.GetString(25691) + this.caseId.ToString() + EncodedStringTable.GetString(25691) + AxisLabel() + EncodedStringTable.GetString(25682) + (mProjected ? ACCEPT.YES.ToString() : ACCEPT.NO.ToString()) + EncodedStringTable.GetString(25691) + mDir.ToString() + EncodedStringTable.GetString(25691) + loadValue.ToString(ggBasic.ni) + EncodedStringTable.GetString(25691) + FirstValue.ToString(ggBasic.ni) + EncodedStringTable.GetString(25691) + SecondValue.ToString(ggBasic.ni) + EncodedStringTable.GetString(25691) + ThirdValue.ToString(ggBasic.ni);
            return str;
        }
        internal static StructLoad2DFace ParseFields(List<string> fields, StructureModel.ScaleFactors scale)
        {
            if (fields != null)
            {
                // Index 4 decides the layout. If it equals one of two type keywords, the record is
                // unnamed with its list at index 1. Otherwise a name sits at index 1 and every
                // later field moves up by one. Within each layout, the first keyword selects
                // StructLoad2DFaceLinear.
                if (string.Compare(TextParsing.TruncateAtMarker(fields[0]), EncodedStringTable.GetString(25731), true) == 0)
                {
                    if (fields[4] == EncodedStringTable.GetString(25744) || fields[4] == EncodedStringTable.GetString(25774))
                    {
                        bool s = (ACCEPT)Enum.Parse(typeof(ACCEPT), fields[5]) == ACCEPT.YES;
                        if (fields[4] == EncodedStringTable.GetString(25744))
                        {
                            // With only ten fields the fourth coefficient defaults to 0, which
                            // StructLoad2DFaceLinear then leaves out again on output.
                            double xx = fields.Count > 10 ? double.Parse(fields[10], ggBasic.ni) : 0;
                            StructLoad2DFaceLinear ldm = new StructLoad2DFaceLinear(fields[1], int.Parse(fields[2]), (AxisReference)Enum.Parse(typeof(AxisReference), fields[3]), s, (CARTAXIS)Enum.Parse(typeof(CARTAXIS), fields[6]), double.Parse(fields[7], ggBasic.ni), double.Parse(fields[8], ggBasic.ni), double.Parse(fields[9], ggBasic.ni), xx) { extraText = TextParsing.GetTextAfterMarker(fields[0]) };
                            return ldm;
                        }
                        StructLoad2DFace ldp = new StructLoad2DFace(fields[1], int.Parse(fields[2]), (AxisReference)Enum.Parse(typeof(AxisReference), fields[3]), s, (CARTAXIS)Enum.Parse(typeof(CARTAXIS), fields[6]), double.Parse(fields[7], ggBasic.ni)) { extraText = TextParsing.GetTextAfterMarker(fields[0]) };
                        return ldp;
                    }
                    // In the named layout the type keyword is at index 5 and the projection flag
                    // at index 6. Any type other than the linear keyword builds a plain
                    // StructLoad2DFace.
                    ACCEPT pro = (ACCEPT)Enum.Parse(typeof(ACCEPT), fields[6]);
                    bool prog = pro == ACCEPT.YES;
                    if (fields[5] == EncodedStringTable.GetString(25744))
                    {
                        // The optional fourth coefficient is read at index 11 here, one place
                        // later than in the unnamed layout.
                        double xx = fields.Count > 11 ? double.Parse(fields[11], ggBasic.ni) : 0;
                        StructLoad2DFace temp = new StructLoad2DFaceLinear(fields[2], int.Parse(fields[3]), (AxisReference)Enum.Parse(typeof(AxisReference), fields[4]), prog, (CARTAXIS)Enum.Parse(typeof(CARTAXIS), fields[7]), double.Parse(fields[8], ggBasic.ni), double.Parse(fields[9], ggBasic.ni), double.Parse(fields[10], ggBasic.ni), xx) { extraText = TextParsing.GetTextAfterMarker(fields[0]), Name = fields[1] };
                        return temp;
                    }
                    StructLoad2DFace ld = new StructLoad2DFace(fields[2], int.Parse(fields[3]), (AxisReference)Enum.Parse(typeof(AxisReference), fields[4]), prog, (CARTAXIS)Enum.Parse(typeof(CARTAXIS), fields[7]), double.Parse(fields[8], ggBasic.ni)) { extraText = TextParsing.GetTextAfterMarker(fields[0]), Name = fields[1] };
                    return ld;
                }
            }
            return null;
        }
        internal override void UpdateIfcLoad(ifc.IfcStructuralAnalysisModel ifcFactory, ifc.IfcStructuralLoadCase ifcGroup)
        {
            // DIRECTION X, Y or Z becomes a unit vector scaled by loadValue, and any other
            // direction gives a zero vector. For example, a load of -5 in Z gives (0, 0, -5).
            rg.Vector3d v = loadValue * (mDir == DIRECTION.X ? rg.Vector3d.XAxis : mDir == DIRECTION.Y ? rg.Vector3d.YAxis : mDir == DIRECTION.Z ? rg.Vector3d.ZAxis : rg.Vector3d.Zero);
            // The global flag passed to the IFC call is true only for AxisReference.GLOBAL, so
            // LOCAL, AXIS and ELEMENT loads all go through as non-global.
            ifcGroup.AddPlanarActions(objectName, GetSurfaceMembers(), new ifc.IfcStructuralLoadPlanarForce(ifcFactory.Database) { Name = objectName, PlanarForce = v }, this.mAxisRef == AxisReference.GLOBAL, this.mProjected, new List<int>());
        }
    }

    public partial class StructLoadGridArea : StructLoadDist
    {
        public enum LoadAreaOption { PLANE, POLYREF, POLYGON };
        internal LoadAreaOption AreaOption;
        /// <summary>
        /// Both indices refer into collections on analysisModel.Analysis. GridPlaneIndex starts at
        /// 1 and PolyLineIndex at 0.
        /// </summary>
        internal int GridPlaneIndex = 1, PolyLineIndex;
        internal StructLoadGridArea() { }

        /// <summary>
        /// The grid plane is looked up by index on every call, so it reflects the current contents
        /// of the analysis collection.
        /// </summary>
        public StructGridPlane GridPlane()
        {
            return analysisModel.Analysis.GridPlanes[this.GridPlaneIndex];
        }
        public StructPolyLine PolyLine()
        {
            return analysisModel.Analysis.PolyLines[this.PolyLineIndex];
        }

        internal static StructLoadGridArea Parse(string str, StructureModel.ScaleFactors scale)
        {
            List<string> l = StructObj.getFields(str);
            return StructLoadGridArea.ParseFields(l, scale);
        }
        internal static StructLoadGridArea ParseFields(List<string> fields, StructureModel.ScaleFactors scale)
        {
            if (fields != null)
            {
                if (string.Compare(TextParsing.TruncateAtMarker(fields[0]), EncodedStringTable.GetString(25814), true) == 0)
                {
                    // More than eight fields means a named layout, with the name at index 1, the
                    // area type at 3 and the projection flag at 7. Three area-type keywords pass 0
                    // as the second constructor argument, and any other type passes the integer at
                    // index 4.
                    if (fields.Count() > 8)
                    {
                        ACCEPT str = (ACCEPT)Enum.Parse(typeof(ACCEPT), fields[7]);
                        bool s = str == ACCEPT.YES;
                        if (fields[3] == EncodedStringTable.GetString(25842))
                        {
                            return new StructLoadGridArea(int.Parse(fields[2]), 0, int.Parse(fields[5]), (AxisReference)Enum.Parse(typeof(AxisReference), fields[6]), s, (CARTAXIS)Enum.Parse(typeof(CARTAXIS), fields[8]), double.Parse(fields[9], ggBasic.ni)) { extraText = TextParsing.GetTextAfterMarker(fields[0]), Name = fields[1] };
                        }
                        if (fields[3] == EncodedStringTable.GetString(25871))
                        {
                            return new StructLoadGridArea(int.Parse(fields[2]), 0, int.Parse(fields[5]), (AxisReference)Enum.Parse(typeof(AxisReference), fields[6]), s, (CARTAXIS)Enum.Parse(typeof(CARTAXIS), fields[8]), double.Parse(fields[9], ggBasic.ni)) { extraText = TextParsing.GetTextAfterMarker(fields[0]), Name = fields[1] };
                        }
                        else if (fields[3] == EncodedStringTable.GetString(26820))
                        {
                            return new StructLoadGridArea(int.Parse(fields[2]), 0, int.Parse(fields[5]), (AxisReference)Enum.Parse(typeof(AxisReference), fields[6]), s, (CARTAXIS)Enum.Parse(typeof(CARTAXIS), fields[8]), double.Parse(fields[9], ggBasic.ni)) { extraText = TextParsing.GetTextAfterMarker(fields[0]), Name = fields[1] };
                        }
                        else
                            return new StructLoadGridArea(int.Parse(fields[2]), int.Parse(fields[4]), int.Parse(fields[5]), (AxisReference)Enum.Parse(typeof(AxisReference), fields[6]), s, (CARTAXIS)Enum.Parse(typeof(CARTAXIS), fields[8]), double.Parse(fields[9], ggBasic.ni)) { extraText = TextParsing.GetTextAfterMarker(fields[0]), Name = fields[1] };
                    }
                    else
                    {
                        // In the unnamed layout indices shift down by one. The area-type keyword
                        // at index 2 passes 0, and any other type passes the integer at index 4
                        // for both the second and third constructor arguments.
                        ACCEPT str = (ACCEPT)Enum.Parse(typeof(ACCEPT), fields[6]);
                        bool s = str == ACCEPT.YES;
                        if (fields[2] == EncodedStringTable.GetString(25842))
                        {
                            return new StructLoadGridArea(int.Parse(fields[1]), 0, int.Parse(fields[4]), (AxisReference)Enum.Parse(typeof(AxisReference), fields[5]), s, (CARTAXIS)Enum.Parse(typeof(CARTAXIS), fields[7]), double.Parse(fields[8], ggBasic.ni)) { extraText = TextParsing.GetTextAfterMarker(fields[0]) };
                        }
                        else
                            return new StructLoadGridArea(int.Parse(fields[1]), int.Parse(fields[4]), int.Parse(fields[4]), (AxisReference)Enum.Parse(typeof(AxisReference), fields[5]), s, (CARTAXIS)Enum.Parse(typeof(CARTAXIS), fields[7]), double.Parse(fields[8], ggBasic.ni)) { extraText = TextParsing.GetTextAfterMarker(fields[0]) };
                    }
                }
            }
            return null;
        }

        public override string ToString(GSAVersion version)
        {
            string str = EncodedStringTable.GetString(26856);
            if (extraText != "" || analysisModel.IncludeHidden)
            {
                if (analysisModel.IncludeHidden)
                {
                    extraText = TextParsing.ReplaceMatchingToken(extraText, EncodedStringTable.GetString(26879), EncodedStringTable.GetString(26866));
                }
                str += EncodedStringTable.GetString(26864) + this.extraText;
            }
            // When PolyLineIndex is 0, the polyline slot repeats GridPlaneIndex; for example,
            // plane 3 with polyline 0 writes 3 in both slots.
            return str + EncodedStringTable.GetString(26926) + this.objectName + EncodedStringTable.GetString(26926) + GridPlaneIndex.ToString() + EncodedStringTable.GetString(26926) + this.AreaOption.ToString() + EncodedStringTable.GetString(26926) + (PolyLineIndex == 0 ? GridPlaneIndex : PolyLineIndex).ToString() + EncodedStringTable.GetString(26926) + this.caseId.ToString() + EncodedStringTable.GetString(26926) + AxisLabel() + EncodedStringTable.GetString(26926) + (mProjected ? ACCEPT.YES.ToString() : ACCEPT.NO.ToString()) + EncodedStringTable.GetString(26926) + mDir.ToString() + EncodedStringTable.GetString(26926) + loadValue.ToString(ggBasic.ni);
        }
    }
    public class StructLoadGridLine : StructLoadDist
    {
        public enum LoadAreaOption { POLYREF, POLYGON };
        internal LoadAreaOption AreaOption;
        /// <summary>
        /// GridLineIndex starts at 1 and names the grid surface, while SecondaryIndex holds the
        /// polyline index given to the constructor.
        /// </summary>
        internal int GridLineIndex = 1, SecondaryIndex;
        /// <summary>
        /// Offset stores the end value of the line load, and ToString writes it after the start
        /// value.
        /// </summary>
        internal double Offset;
        internal StructLoadGridLine() { }
        /// <summary>
        /// Line load along a polyline on a grid surface, from the start value to the end value
        /// (the end value is written as the last field).
        /// </summary>
        internal StructLoadGridLine(int gridSurface, int polyLine, int caseId, AxisReference axisRef, bool projected, CARTAXIS direction, double start, double end) : base("", caseId, axisRef, projected, StructLoad2DFace.DirectionOf(direction), start)
        {
            GridLineIndex = gridSurface;
            SecondaryIndex = polyLine;
            Offset = end;
        }

        internal static StructLoadGridLine Parse(string str)
        {
            List<string> l = StructObj.getFields(str);
            return StructLoadGridLine.ParseFields(l);
        }
        internal static StructLoadGridLine ParseFields(List<string> fields)
        {
            return null;
        }
        public override string ToString(GSAVersion version)
        {
            string str = EncodedStringTable.GetString(25224);
            if (extraText != "" || analysisModel.IncludeHidden)
            {
                if (analysisModel.IncludeHidden)
                {
                    extraText = TextParsing.ReplaceMatchingToken(extraText, EncodedStringTable.GetString(25232), EncodedStringTable.GetString(25256));
                }
                str += EncodedStringTable.GetString(25260) + this.extraText;
            }
            // Fields are written in this order: name, grid surface, area option, polyline, case,
            // axis label, projection, direction, start value and end value.
            return str + EncodedStringTable.GetString(25276) + this.objectName + EncodedStringTable.GetString(25276) + GridLineIndex.ToString() + EncodedStringTable.GetString(25276) + AreaOption.ToString() + EncodedStringTable.GetString(25276) + SecondaryIndex.ToString() + EncodedStringTable.GetString(25276) + caseId.ToString() + EncodedStringTable.GetString(25276) + AxisLabel() + EncodedStringTable.GetString(25276) + (mProjected ? ACCEPT.YES.ToString() : ACCEPT.NO.ToString()) + EncodedStringTable.GetString(25276) + mDir.ToString() + EncodedStringTable.GetString(25276) + loadValue.ToString(ggBasic.ni) + EncodedStringTable.GetString(25276) + Offset.ToString(ggBasic.ni);
        }
    }
    public class StructLoadGridPoint : StructLoadDist
    {
        /// <summary>
        /// GridPointIndex starts at 1 and is replaced by the grid surface passed to the
        /// constructor.
        /// </summary>
        internal int GridPointIndex = 1;
        internal double CoordinateX, CoordinateY;
        internal StructLoadGridPoint() { }
        /// <summary>
        /// Point load at (x, y) on a grid surface.
        /// </summary>
        internal StructLoadGridPoint(int gridSurface, double x, double y, int caseId, AxisReference axisRef, bool projected, CARTAXIS direction, double load) : base("", caseId, axisRef, projected, StructLoad2DFace.DirectionOf(direction), load)
        {
            GridPointIndex = gridSurface;
            CoordinateX = x;
            CoordinateY = y;
        }

        internal static StructLoadGridPoint Parse(string str)
        {
            List<string> l = StructObj.getFields(str);
            return ParseFields(l);
        }
        internal static StructLoadGridPoint ParseFields(List<string> fields)
        {
            return null;
        }
        public override string ToString(GSAVersion version)
        {
            string str = EncodedStringTable.GetString(25321);
            if (extraText != "" || analysisModel.IncludeHidden)
            {
                if (analysisModel.IncludeHidden)
                    extraText = TextParsing.ReplaceMatchingToken(extraText, EncodedStringTable.GetString(25343), EncodedStringTable.GetString(25330));
                str += EncodedStringTable.GetString(25328) + this.extraText;
            }
            // Unlike the other grid loads, this line has no projection field. The fields are name,
            // surface, x, y, case, axis label, direction and load, with mDir written by its
            // default enum ToString.
            str += EncodedStringTable.GetString(25334) + objectName + EncodedStringTable.GetString(25334) + GridPointIndex + EncodedStringTable.GetString(25334) + CoordinateX.ToString(ggBasic.ni) + EncodedStringTable.GetString(25334) + CoordinateY.ToString(ggBasic.ni) + EncodedStringTable.GetString(25334) + caseId.ToString() + EncodedStringTable.GetString(25334) + AxisLabel() + EncodedStringTable.GetString(25334) + mDir + EncodedStringTable.GetString(25334) + loadValue.ToString(ggBasic.ni);
            return str;
        }
    }
}
