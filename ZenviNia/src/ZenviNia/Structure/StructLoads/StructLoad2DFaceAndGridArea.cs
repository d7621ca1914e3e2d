namespace ZenviNia.Structure.StructLoads
{
    public partial class StructLoad2DFace : StructLoadDist
    {
        /// <summary>
        /// Face load in the direction of a cartesian axis, with the axis given by its reference
        /// (AXIS leaves the index at 0).
        /// </summary>
        internal StructLoad2DFace(string list, int caseId, AxisReference axisRef, bool projected, CARTAXIS direction, double load) : base(list, caseId, axisRef, projected, DirectionOf(direction), load)
        {
        }
        /// <summary>
        /// Face load whose axis is given by number: positive for that axis, negative for LOCAL, 0
        /// for GLOBAL.
        /// </summary>
        internal StructLoad2DFace(string list, int caseId, int axis, bool projected, CARTAXIS direction, double load) : base(list, caseId, axis, projected, DirectionOf(direction), load)
        {
        }
        /// <summary>
        /// Face load with four values: the load value and the three extra values, which select the
        /// longer record form.
        /// </summary>
        internal StructLoad2DFace(string list, int caseId, int axis, bool projected, CARTAXIS direction, double load, double second, double third, double fourth) : this(list, caseId, axis, projected, direction, load)
        {
            FirstValue = second;
            SecondValue = third;
            ThirdValue = fourth;
        }
        /// <summary>
        /// Load direction along a cartesian axis: X and Y map to themselves and anything else to Z.
        /// </summary>
        internal static DIRECTION DirectionOf(CARTAXIS axis)
        {
            return axis == CARTAXIS.X ? DIRECTION.X : (axis == CARTAXIS.Y ? DIRECTION.Y : DIRECTION.Z);
        }
    }

    public partial class StructLoadGridArea : StructLoadDist
    {
        /// <summary>
        /// Area load on a grid plane (or surface): over the whole plane when polyLine is 0, else over
        /// the referenced polyline.
        /// </summary>
        internal StructLoadGridArea(int gridPlane, int polyLine, int caseId, AxisReference axisRef, bool projected, CARTAXIS direction, double load) : base("", caseId, axisRef, projected, StructLoad2DFace.DirectionOf(direction), load)
        {
            GridPlaneIndex = gridPlane;
            PolyLineIndex = polyLine;
            AreaOption = polyLine == 0 ? LoadAreaOption.PLANE : LoadAreaOption.POLYREF;
        }
    }
}
