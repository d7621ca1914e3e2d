namespace ZenviNia.Structure
{
    /// <summary>
    /// A tied interface: the items of one list are tied to the elements of another, within a
    /// tolerance.
    /// </summary>
    public class ExtraRecord : StructObj
    {
        /// <summary>What the first list holds.</summary>
        public enum TiedIntefaceType { NODE }
        /// <summary>Record keyword of a tied interface.</summary>
        internal const string Keyword = "TIED_INT";
        internal TiedIntefaceType Type;
        /// <summary>Items (of the kind Type names) that are tied.</summary>
        internal string TiedList;
        /// <summary>Elements the items are tied to.</summary>
        internal string ElementList;
        /// <summary>Largest distance at which an item is tied.</summary>
        internal double Tolerance;
        /// <summary>Analysis stage the interface belongs to; 0 for all stages.</summary>
        internal int Stage;

        public ExtraRecord() : base()
        {
        }
        public ExtraRecord(TiedIntefaceType type, string tiedList, string elementList, double tolerance, int stage) : base()
        {
            Type = type;
            TiedList = tiedList;
            ElementList = elementList;
            Tolerance = tolerance;
            Stage = stage;
        }
        /// <summary>String representation of the tied interface, tab separated.</summary>
        public override string ToString(GSAVersion version)
        {
            return Keyword + "\t" + objectId.ToString() + "\t" + objectName + "\t" + Type.ToString() + "\t" + formatListAttribute(version, TiedList) + "\t" + formatListAttribute(version, ElementList) + "\t" + Tolerance.ToString(ggBasic.ni) + "\t" + Stage.ToString();
        }
    }
}
