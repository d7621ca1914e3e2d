using System.Collections.Generic;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Class MovingLoadBridge represents the properties of GSA's 'MOV_LOAD_BRIDGE'
    /// </summary>
    /// <seealso cref="ZenviNia.Structure.StructObj" />
    public class MovingLoadBridge : StructObj
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MovingLoadBridge"/> class.
        /// </summary>
        public MovingLoadBridge() { }
        internal MovingLoadBridge(int id, string name) : base(id, name) { }
        internal MovingLoadBridge(int id, string name, int days, PathVehicle lv, string addl, double f, double f0, double fmax, double speed) : this(id, name, days, lv.objectId, addl, f, f0, fmax, speed) { }
        /// <summary>
        /// speed is stored in Factor, while factor, factor0 and factormax set StartPosition,
        /// EndPosition and Scale.
        /// </summary>
        internal MovingLoadBridge(int id, string name, int days, int vehicle, string addl, double factor, double factor0, double factormax, double speed) : base(id, name)
        {
            Lane = days;
            VehicleId = vehicle;
            Reference = addl;
            StartPosition = factor;
            EndPosition = factor0;
            Scale = factormax;
            Factor = speed;
        }
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <param name="version">GSA version.</param>
        /// <returns>A <see cref="string" /> that represents the current object.</returns>
        public override string ToString(GSAVersion version)
        {
            string s = "SET";
            // With IncludeHidden set, any MOV_LOAD_BRIDGE token in extraText becomes SET_AT and the
            // spacePrefixed() prefix is always added.
            if (extraText != "" || analysisModel.IncludeHidden) { if (analysisModel.IncludeHidden) extraText = TextParsing.ReplaceMatchingToken(extraText, "MOV_LOAD_BRIDGE", "SET_AT"); s += spacePrefixed(extraText); }
            // The sixth column is NONE when Reference is null or empty and TABLE otherwise;
            // Reference itself is written after Scale.
            return s + "\tMOV_LOAD_BRIDGE\t" + objectId.ToString() + "\t" + objectName + "\t" + Lane.ToString() + "\t" + VehicleId.ToString() + "\t" + (string.IsNullOrEmpty(Reference) ? "NONE" : "TABLE") + "\t" + StartPosition.ToString(ggBasic.ni)
                + "\t" + EndPosition.ToString(ggBasic.ni) + "\t" + Scale.ToString(ggBasic.ni) + "\t" + Reference + "\t" + Factor.ToString(ggBasic.ni);
        }
        internal string Reference = "";
        internal int Lane = 1;
        internal double Factor = 1;
        internal double StartPosition;
        internal double EndPosition;
        internal double Scale = 1;
        internal static new MovingLoadBridge Parse(string str)
        {
            return FromFields(getFields(str));
        }
        internal static MovingLoadBridge FromFields(List<string> a)
        {
            if(a == null || string.Compare(TextParsing.TruncateAtMarker(a[0]), "MOV_LOAD_BRIDGE", true) != 0)
                return null;
            // Field 5, the NONE or TABLE flag, is not read; fields 6 to 8 give start, end and
            // scale, field 9 gives Reference and field 10 gives Factor, matching the write order.
            return new MovingLoadBridge(int.Parse(a[1]), a[2], int.Parse(a[3]), int.Parse(a[4]), a[9], double.Parse(a[6], ggBasic.ni), double.Parse(a[7], ggBasic.ni), double.Parse(a[8], ggBasic.ni), double.Parse(a[10], ggBasic.ni)) { extraText = TextParsing.GetTextAfterMarker(a[0]) };
        }
        internal int VehicleId;
    }
}
