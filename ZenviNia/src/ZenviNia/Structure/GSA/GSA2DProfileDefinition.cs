/*
 * Describes a composite decking slab profile and turns it into definition text. The constructor
 * stores the decking angle, depth and thickness plus five breadths, and ToString writes them in
 * that order after a ":DECKING_SLAB(" prefix.
 */
namespace ZenviNia.Structure.GSA
{
    /// <summary>
    /// Empty base type with no data of its own, so a variable of this type can hold a derived
    /// profile such as the decking slab.
    /// </summary>
    public class GSA2DProfileDefinition
    {
    }
    public class GSA2DProfileDeckingSlab : GSA2DProfileDefinition
    {
        public GSA2DProfileDeckingSlab(double deckingAngle, double deckingDepth, double deckingThickness, double b1, double b2, double b3, double b4, double b5)
        {
            mAngleDecking = deckingAngle;
            mDepthDecking = deckingDepth;
            mThicknessDecking = deckingThickness;
            Breadth1 = b1;
            Breadth2 = b2;
            Breadth3 = b3;
            Breadth4 = b4;
            Breadth5 = b5;
        }
        public double mAngleDecking;
        public double mDepthDecking;
        public double mThicknessDecking;
        public double Breadth1;
        public double Breadth2;
        public double Breadth3;
        public double Breadth4;
        public double Breadth5;
  public override string ToString()
    { return (":DECKING_SLAB(" + mAngleDecking.ToString(ggBasic.ni) + EncodedStringTable.GetString(478620) + mDepthDecking.ToString(ggBasic.ni) +", "+mThicknessDecking.ToString(ggBasic.ni) +", "+Breadth1.ToString(ggBasic.ni) + ", "+Breadth2.ToString(ggBasic.niDOT) + ", " + Breadth3.ToString(ggBasic.ni) +", "+Breadth4.ToString(ggBasic.ni) +", "+ Breadth5.ToString(ggBasic.ni));
    }
    }
}
