using System;
using System.Text;

namespace ZenviNia
{
    /// <summary>
    /// Encodes the stored date text for the settings file (Base64 of its UTF-8 bytes) and decodes
    /// it back.
    /// </summary>
    public static class DateCodec
    {
        public static string Encode(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }

        public static string Decode(string encoded)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(encoded));
        }
    }
}
