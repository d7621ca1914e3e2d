namespace GsaAPI
{
    using std;
    using System;
    using System.Security;

    /// <summary>
    /// Has no state, and constructing it does nothing.
    /// </summary>
    internal class Convert
    {
        public Convert()
        {
        }

        /// <summary>
        /// A System.Drawing.Color as a native COLORREF (0x00BBGGRR).
        /// </summary>
        internal static uint ColourRGBToCOLORREF(ValueType colour)
        {
            System.Drawing.Color c = (System.Drawing.Color)colour;
            return (uint)(c.R | (c.G << 8) | (c.B << 16));
        }

        /// <summary>
        /// A native COLORREF (0x00BBGGRR) as a System.Drawing.Color.
        /// </summary>
        internal static unsafe ValueType COLORREFtoColour(uint* colourRef)
        {
            uint c = *colourRef;
            return System.Drawing.Color.FromArgb((int)(c & 0xFF), (int)((c >> 8) & 0xFF), (int)((c >> 16) & 0xFF));
        }
    }
 }
