namespace ZenviNia.Structure
{
    /// <summary>
    /// Stiffness of support conditions
    /// </summary>
    public class StructNodeSupport
    {
        /// <summary>
        /// translation stiffness in X direction
        /// </summary>
        public double X;
        /// <summary>
        /// translation stiffness in Y direction
        /// </summary>
        public double Y;
        /// <summary>
        /// translation stiffness in Z direction
        /// </summary>
        public double Z;
        /// <summary>
        /// Rotational stiffness about X axis
        /// </summary>
        public double XX;
        /// <summary>
        /// Rotational stiffness about Y axis
        /// </summary>
        public double YY;
        /// <summary>
        /// Rotational stiffness about Z axis
        /// </summary>
        public double ZZ;

        /// <summary>
        /// All six stiffnesses start at zero.
        /// </summary>
        public StructNodeSupport() { }
        /// <summary>
        /// Makes a new object holding the same six stiffnesses, so later edits to one do not affect
        /// the other.
        /// </summary>
        public StructNodeSupport Duplicate() { return new StructNodeSupport(X, Y, Z, XX, YY, ZZ); }
        /// <summary>
        /// Generate a StructuralNodeSupport object
        /// </summary>
        /// <param name="X">translation stiffness in X direction</param>
        /// <param name="Y">translation stiffness in Y direction</param>
        /// <param name="Z">translation stiffness in Z direction</param>
        /// <param name="XX">Rotational stiffness about X axis</param>
        /// <param name="YY">Rotational stiffness about Y axis</param>
        /// <param name="ZZ">Rotational stiffness about Z axis</param>
        public StructNodeSupport(double X, double Y, double Z, double XX, double YY, double ZZ)
        {
            this.X = X;
            this.Y = Y;
            this.Z = Z;
            this.XX = XX;
            this.YY = YY;
            this.ZZ = ZZ;
        }
    }
}
