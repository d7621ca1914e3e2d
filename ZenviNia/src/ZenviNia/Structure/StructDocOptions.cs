using System.IO;
using System.Reflection;
using System.Xml.Serialization;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Options kept with the Rhino document: tolerances, defaults for new objects and what is
    /// drawn. They are saved in the document as XML and read back from it. Lengths are in metres
    /// and angles in degrees.
    /// </summary>
    public class StructDocOptions
    {
        public double pointTol = 0.001;
        public double dNodeTol = 0.001;
        public double dLenTol = 0.001;
        public double dAngAlignAccept = 5;
        public double dAngAlignIgnoreThreshold = 30;
        public int defaultProperty = 1;
        public int defaultGroup = 1;
        public bool optDrawNodes = true;
        public bool optDrawDummyNodes = false;
        public bool optDrawUnused = false;
        public bool optDrawCL = true;
        public bool optDraw2DCL = true;
        public bool optDrawCLon3dLayer = false;
        public bool optDraw3D = false;
        public bool optDraw3DbyLayer = false;
        public bool optDrawLines = true;
        public bool optDrawArea = true;
        public bool optExtrudeArea = false;
        public bool optExtrude2d = false;
        public bool optContourLayers = false;
        public bool optDeleteExisting = false;
        public bool optMultipleModel = false;
        public bool bConnCurves = false;
        public bool bVisNodeLabels = false;
        public bool bVisElemLabels = false;
        public bool bVisNameLabels = false;
        public bool bVisElemOrients = false;
        public bool bVisCountourConn = false;

        public StructDocOptions()
        {
        }

        /// <summary>
        /// The options saved in xml by getXMLString; empty text gives the defaults.
        /// </summary>
        public StructDocOptions(string xml)
        {
            if (string.IsNullOrEmpty(xml))
                return;
            StructDocOptions saved;
            using (StringReader reader = new StringReader(xml))
                saved = (StructDocOptions)new XmlSerializer(typeof(StructDocOptions)).Deserialize(reader);
            foreach (FieldInfo field in typeof(StructDocOptions).GetFields(BindingFlags.Public | BindingFlags.Instance))
                field.SetValue(this, field.GetValue(saved));
        }

        public string getXMLString()
        {
            using (StringWriter writer = new StringWriter())
            {
                new XmlSerializer(typeof(StructDocOptions)).Serialize(writer, this);
                return writer.ToString();
            }
        }
    }
}
