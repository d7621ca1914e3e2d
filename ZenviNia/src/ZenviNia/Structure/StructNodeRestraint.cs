namespace ZenviNia.Structure
{
    /// <summary>
    /// Structural representation of a restraint
    /// </summary>
    public class StructNodeRestraint
    {
        /// <summary>
        /// translation in the X direction
        /// </summary>
        public bool X;
        /// <summary>
        /// translation in the Y direction
        /// </summary>
        public bool Y;
        /// <summary>
        /// translation in the Z direction
        /// </summary>
        public bool Z;
        /// <summary>
        /// Rotational restraint about the X axis
        /// </summary>
        public bool XX;
        /// <summary>
        /// Rotational restraint about the Y axis
        /// </summary>
        public bool YY;
        /// <summary>
        /// Rotational restraint about the Z axis
        /// </summary>
        public bool ZZ;

        /// <summary>
        /// With no arguments all six degrees of freedom are false, meaning free.
        /// </summary>
        public StructNodeRestraint() { }
        public StructNodeRestraint(bool X, bool Y, bool Z, bool XX, bool YY, bool ZZ)
        {
            this.X = X;
            this.Y = Y;
            this.Z = Z;
            this.XX = XX;
            this.YY = YY;
            this.ZZ = ZZ;
        }
        /// <summary>
        /// Return a duplicate copy of the object.
        /// </summary>
        public StructNodeRestraint Duplicate()
        {
            return new StructNodeRestraint(X, Y, Z, XX, YY, ZZ);
        }
        /// <summary>
        /// Generate a pin support
        /// </summary>
        /// <returns>pin</returns>
        public static StructNodeRestraint Pin() { return new StructNodeRestraint(true, true, true, false, false, false); }
        /// <summary>
        /// Generate an encastre support
        /// </summary>
        /// <returns>encastre</returns>
        public static StructNodeRestraint Encastre() { return new StructNodeRestraint(true, true, true, true, true, true); }
        /// <summary>
        /// Returns a descriptive string representation of the object. 
        /// </summary>
        /// <returns>A human redable version of the information stored in the object.</returns>
        public override string ToString()
        {
            // Gives six characters in the order X, Y, Z, XX, YY, ZZ, with "X" for restrained and
            // "-" for free; for example Pin() gives "XXX---".
            return (X ? "X" : "-") + (Y ? "X" : "-") + (Z ? "X" : "-") + (XX ? "X" : "-") + (YY ? "X" : "-") + (ZZ ? "X" : "-");
        }
        /// <summary>
        /// The array uses the same six-entry order as ToString and the constructor.
        /// </summary>
        public bool[] ToArray() { return new bool[] { X, Y, Z, XX, YY, ZZ }; }
    }
}
