namespace ZenviNia.Structure.GSA
{
    using ZenviNia.Structure.Props;
    /// <summary>
    /// I-section with regular web openings; the base receives webThick before flangeThick, the
    /// reverse of this constructor's order.
    /// </summary>
    public class GSACellularIBeam : StructIProperties
    {
        public GSACellularIBeam(string name, double depth, double flangeWidth, double flangeThick, double webThick, double holeSize, double pitch, bool castelated)
          : base(name, depth, flangeWidth, webThick, flangeThick, 0)
        {
            HoleSize = holeSize;
            Pitch = pitch;
            Castelated = castelated;
        }

    public double HoleSize;
        public double Pitch;
        public bool Castelated;
        /// <summary>
        /// Castelated selects the SPAWN_I record, otherwise COMB_I; both write four section
        /// dimensions, then hole size and pitch.
        /// </summary>
        public override string ToString()
        { return (Castelated ? (":SPAWN_I(" + h.ToString(ggBasic.ni) + ", " + b.ToString(ggBasic.ni) + ", " + tw.ToString(ggBasic.ni) + ", " + tf.ToString(ggBasic.ni) + ", " + HoleSize.ToString(ggBasic.ni) + ", " + Pitch.ToString(ggBasic.ni)) : (":COMB_I(" + h.ToString(ggBasic.ni) + ", " + b.ToString(ggBasic.ni) + ", " + tw.ToString(ggBasic.ni) + ", " + tf.ToString(ggBasic.ni) + ", " + HoleSize.ToString(ggBasic.ni) + ", " + Pitch.ToString(ggBasic.ni))); }
    }
}
