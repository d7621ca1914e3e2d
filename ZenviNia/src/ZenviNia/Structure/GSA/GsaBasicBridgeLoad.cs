/*
 * Holds one basic bridge load record and writes it as a tab-separated LOAD_BASIC_BRIDGE.3 line,
 * with numbers formatted through ggBasic.ni. The internal constructor copies its arguments into
 * the fields and keeps the vehicle's objectId rather than the vehicle itself. A static string set
 * is built once from EncodedStringTable lookups. Parse hands the list from getFields to
 * ParseLocation, which returns null on every path.
 */
using System.Collections.Generic;
using System.Text;

namespace ZenviNia.Structure.GSA
{
    /// <summary> Class for GSA Basic Bridge Load </summary>
    public class GsaBasicBridgeLoad : StructObj
    {
        /// <summary>
        /// These defaults are what the parameterless constructor leaves: quantity and factor are 1,
        /// the positions and offset are 0, and the label is empty.
        /// </summary>
        internal int Quantity = 1;
        internal int VehicleId = 0;
        internal double StartPosition = 0;
        internal double EndPosition = 0;
        /// <summary>
        /// Written to the record by its enum member name.
        /// </summary>
        internal GsaBasicBridgeLoadType LoadType;
        internal double Factor = 1;
        internal string Label = "";
        internal double Offset = 0;

        /// <summary>
        /// Built once when the class is first used. Because it is a HashSet, any repeated strings
        /// collapse into one entry.
        /// </summary>
        public static HashSet<string> VehicleList = new HashSet<string> { EncodedStringTable.GetString(28303), EncodedStringTable.GetString(28291), EncodedStringTable.GetString(28294), EncodedStringTable.GetString(20699), EncodedStringTable.GetString(21438), EncodedStringTable.GetString(21449), EncodedStringTable.GetString(21440), EncodedStringTable.GetString(21464), EncodedStringTable.GetString(21456), EncodedStringTable.GetString(21480),
    EncodedStringTable.GetString(21472), EncodedStringTable.GetString(21503), EncodedStringTable.GetString(21490), EncodedStringTable.GetString(21844), EncodedStringTable.GetString(21885), EncodedStringTable.GetString(21901), EncodedStringTable.GetString(21911), EncodedStringTable.GetString(21923), EncodedStringTable.GetString(21947), EncodedStringTable.GetString(22053),
    EncodedStringTable.GetString(22071), EncodedStringTable.GetString(22467), EncodedStringTable.GetString(22733), EncodedStringTable.GetString(22870), EncodedStringTable.GetString(22883), EncodedStringTable.GetString(22899), EncodedStringTable.GetString(22915), EncodedStringTable.GetString(22931), EncodedStringTable.GetString(22958), EncodedStringTable.GetString(22970),
    EncodedStringTable.GetString(22983), EncodedStringTable.GetString(23551), EncodedStringTable.GetString(23568), EncodedStringTable.GetString(23608), EncodedStringTable.GetString(23633), EncodedStringTable.GetString(23666), EncodedStringTable.GetString(23799), EncodedStringTable.GetString(16400), EncodedStringTable.GetString(16433), EncodedStringTable.GetString(16730),
    EncodedStringTable.GetString(16777), EncodedStringTable.GetString(16802), EncodedStringTable.GetString(16841), EncodedStringTable.GetString(17658), EncodedStringTable.GetString(17654), EncodedStringTable.GetString(17666), EncodedStringTable.GetString(17704), EncodedStringTable.GetString(17700), EncodedStringTable.GetString(17718), EncodedStringTable.GetString(17728),
    EncodedStringTable.GetString(17756), EncodedStringTable.GetString(18699), EncodedStringTable.GetString(18709), EncodedStringTable.GetString(18760), EncodedStringTable.GetString(18774), EncodedStringTable.GetString(18785), EncodedStringTable.GetString(19063), EncodedStringTable.GetString(20287), EncodedStringTable.GetString(20398), EncodedStringTable.GetString(20400),
    EncodedStringTable.GetString(45154), EncodedStringTable.GetString(45263), EncodedStringTable.GetString(45252), EncodedStringTable.GetString(45291), EncodedStringTable.GetString(45861), EncodedStringTable.GetString(45873), EncodedStringTable.GetString(45906), EncodedStringTable.GetString(45922), EncodedStringTable.GetString(45937), EncodedStringTable.GetString(45955),
    EncodedStringTable.GetString(45980), EncodedStringTable.GetString(45996), EncodedStringTable.GetString(46012), EncodedStringTable.GetString(46040), EncodedStringTable.GetString(46056), EncodedStringTable.GetString(46076), EncodedStringTable.GetString(46594), EncodedStringTable.GetString(46611), EncodedStringTable.GetString(47183), EncodedStringTable.GetString(47214),
    EncodedStringTable.GetString(47224), EncodedStringTable.GetString(47242), EncodedStringTable.GetString(47784), EncodedStringTable.GetString(47820), EncodedStringTable.GetString(47902), EncodedStringTable.GetString(47919), EncodedStringTable.GetString(47935), EncodedStringTable.GetString(41487), EncodedStringTable.GetString(41514), EncodedStringTable.GetString(43508),
    EncodedStringTable.GetString(43547), EncodedStringTable.GetString(43540), EncodedStringTable.GetString(43579), EncodedStringTable.GetString(44299), EncodedStringTable.GetString(44293), EncodedStringTable.GetString(44320), EncodedStringTable.GetString(44375), EncodedStringTable.GetString(44384), EncodedStringTable.GetString(44531) };

        public GsaBasicBridgeLoad()
        {
        }
        /// <summary>
        /// Arguments map by position, not by name: gridsurface sets Quantity, min and max set the
        /// start and end positions, n sets the label, f the factor and miny the offset. vehicle
        /// must be non-null, because its objectId is read.
        /// </summary>
        internal GsaBasicBridgeLoad(int number, string name, int gridsurface, PathVehicle vehicle, GsaBasicBridgeLoadType gt,
            double min, double max, string n, double f, double miny)
            : base(number, name)
        {
            Quantity = gridsurface;
            VehicleId = vehicle.objectId;
            LoadType = gt;
            StartPosition = min;
            EndPosition = max;
            Label = n;
            Factor = f;
            Offset = miny;
        }
        /// <summary>Returns the text record of this GsaBasicBridgeLoad.</summary>
        /// <returns>The text record of this GsaBasicBridgeLoad.</returns>
        public override string ToString(GSAVersion version)
        {
            // After the record keyword the fields are objectId, objectName, quantity, vehicle id,
            // load type, start, end, label, factor and offset. The name and label are written
            // exactly as stored.
            return "LOAD_BASIC_BRIDGE.3\t" + objectId.ToString() + "\t" + objectName + "\t" + Quantity.ToString() + "\t" + VehicleId.ToString()
                + "\t" + LoadType.ToString() + "\t" + StartPosition.ToString(ggBasic.ni) + "\t" + EndPosition.ToString(ggBasic.ni) + "\t" + Label
                + "\t" + Factor.ToString(ggBasic.ni) + "\t" + Offset.ToString(ggBasic.ni);
        }
        internal static GsaLocation Parse(string str)
        {
            // The field list from getFields goes straight to ParseLocation.
            return ParseLocation(getFields(str));
        }
        internal static GsaLocation ParseLocation(List<string> lst)
        {
            // A non-null list must hold at least one element, since its first field is read.
            if (lst != null)
            {
                // The value returned by TruncateAtMarker is not stored or used.
                TextParsing.TruncateAtMarker(lst[0]);
            }
            // Both a null and a non-null list reach this point, so the caller always receives
            // null.
            return null;
        }
    }
}
