using System;
using System.Drawing;
using System.Globalization;
using System.Text;

namespace ZenviNia
{
    /// <summary>
    /// Basic helpers shared by the model: the number formats used to write and read GWA text,
    /// messages to the command line, colours and a few conversions.
    /// </summary>
    public static class ggBasic
    {
        public const double DEGREES_TO_RADIANS = Math.PI / 180.0;
        public const double RADIANS_TO_DEGREES = 180.0 / Math.PI;

        /// <summary>
        /// Decimal point format: "1.5".
        /// </summary>
        public static readonly NumberFormatInfo niDOT = CreateFormat(".", ",");
        /// <summary>
        /// Decimal comma format: "1,5".
        /// </summary>
        public static readonly NumberFormatInfo niCOMMA = CreateFormat(",", ".");
        /// <summary>
        /// The format numbers are currently written and read with. Callers switch it for a job
        /// and put the previous one back afterwards.
        /// </summary>
        public static NumberFormatInfo ni = niDOT;

        private static NumberFormatInfo CreateFormat(string decimalSeparator, string groupSeparator)
        {
            NumberFormatInfo format = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone();
            format.NumberDecimalSeparator = decimalSeparator;
            format.NumberGroupSeparator = groupSeparator;
            format.CurrencyDecimalSeparator = decimalSeparator;
            format.CurrencyGroupSeparator = groupSeparator;
            format.PercentDecimalSeparator = decimalSeparator;
            format.PercentGroupSeparator = groupSeparator;
            return NumberFormatInfo.ReadOnly(format);
        }

        /// <summary>
        /// Switches the current number format to the decimal comma.
        /// </summary>
        public static void setComma()
        {
            ni = niCOMMA;
        }

        public static void printMessage(string message)
        {
            Rhino.RhinoApp.WriteLine(message);
        }

        /// <summary>
        /// Turns the host's OLE busy/not-responding alerts on or off around long COM sessions.
        /// </summary>
        public static void warningsOLE(bool display)
        {
            Rhino.Runtime.HostUtils.DisplayOleAlerts(display);
        }

        /// <summary>
        /// Colour of a contour value t between 0 and 1: blue at 0 through cyan, green and yellow
        /// to red at 1. Values outside the range take the colour of the nearer end.
        /// </summary>
        public static Color contourColour(double t)
        {
            if (double.IsNaN(t))
                t = 0;
            t = Math.Max(0.0, Math.Min(1.0, t));
            double hue = 240.0 * (1.0 - t);
            int sector = (int)(hue / 60.0);
            double f = hue / 60.0 - sector;
            int up = (int)Math.Round(255 * f), down = (int)Math.Round(255 * (1 - f));
            switch (sector)
            {
                case 0:
                    return Color.FromArgb(255, up, 0);
                case 1:
                    return Color.FromArgb(down, 255, 0);
                case 2:
                    return Color.FromArgb(0, 255, up);
                case 3:
                    return Color.FromArgb(0, down, 255);
                default:
                    return Color.FromArgb(0, 0, 255);
            }
        }

        /// <summary>
        /// The colour field of a GWA record, in the forms GwaColorParser reads back: an empty
        /// colour is written as USERDEFINED, any other as its packed ARGB value in hex.
        /// </summary>
        public static string colorString(Color colour)
        {
            if (colour.IsEmpty)
                return "USERDEFINED";
            return "COL_$0x" + colour.ToArgb().ToString("X8", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The number at the start of text, read with the current format; length receives the
        /// number of characters it takes. Text that does not start with a number gives 0.
        /// </summary>
        public static double extractInitialNumber(string text, ref int length)
        {
            length = 0;
            if (string.IsNullOrEmpty(text))
                return 0;
            double best = 0;
            int end = 0;
            while (end < text.Length && (char.IsDigit(text[end]) || text[end] == '+' || text[end] == '-' || text[end] == 'e' || text[end] == 'E' || ni.NumberDecimalSeparator.IndexOf(text[end]) >= 0))
            {
                end++;
                double value;
                if (double.TryParse(text.Substring(0, end), NumberStyles.Float, ni, out value))
                {
                    best = value;
                    length = end;
                }
            }
            return best;
        }

        /// <summary>
        /// The parts of text between separators; runs of separators give no empty parts.
        /// </summary>
        public static string[] splitIgnoreConsequtive(string text, char[] separators)
        {
            return text.Split(separators, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// The text with accents removed and any character outside plain ASCII dropped, so that
        /// names typed with or without accents compare equal.
        /// </summary>
        public static string ASCII(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            StringBuilder sb = new StringBuilder(text.Length);
            foreach (char c in text.Normalize(NormalizationForm.FormD))
            {
                if (c < 128)
                    sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
