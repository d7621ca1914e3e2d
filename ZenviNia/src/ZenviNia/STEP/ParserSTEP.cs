using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace ZenviNia.STEP
{
    /// <summary>
    /// Reads and writes the values of an ISO-10303-21 (STEP physical file) entity line. A field is
    /// one of: an instance reference (#12), a string ('it''s'), an enumeration (.T.), a number, a
    /// list in parentheses (nested lists allowed), a typed value (IFCLABEL('x')), $ (unset) or *
    /// (derived). The Strip* methods take the text between the entity's outer parentheses and read
    /// one field at pos, leaving pos after the comma that ends it.
    /// </summary>
    public static class ParserSTEP
    {
        internal static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

        /// <summary>
        /// Returns the raw text of the next field, trimmed, and moves pos past its closing comma.
        /// Commas inside strings and nested parentheses do not end the field.
        /// </summary>
        public static string StripField(string s, ref int pos, int len)
        {
            if (s == null)
                return "";
            if (len > s.Length)
                len = s.Length;
            while (pos < len && char.IsWhiteSpace(s[pos]))
                pos++;
            int start = pos, depth = 0;
            while (pos < len)
            {
                char c = s[pos];
                if (c == '\'')
                {
                    pos++;
                    while (pos < len)
                    {
                        if (s[pos] == '\'')
                        {
                            if (pos + 1 < len && s[pos + 1] == '\'')
                                pos += 2;
                            else
                                break;
                        }
                        else
                            pos++;
                    }
                }
                else if (c == '(')
                    depth++;
                else if (c == ')')
                {
                    if (depth == 0)
                        break;
                    depth--;
                }
                else if (c == ',' && depth == 0)
                    break;
                pos++;
            }
            string field = s.Substring(start, Math.Min(pos, len) - start).Trim();
            if (pos < len)
                pos++;
            return field;
        }
        /// <summary>The step id of a reference field, or 0 for $, * or anything that is not a reference.</summary>
        public static int StripLink(string s, ref int pos, int len)
        {
            return ParseLink(StripField(s, ref pos, len));
        }
        public static int ParseLink(string field)
        {
            field = field.Trim();
            if (field.Length > 1 && field[0] == '#')
            {
                int id;
                if (int.TryParse(field.Substring(1), NumberStyles.Integer, Invariant, out id))
                    return id;
            }
            return 0;
        }
        /// <summary>A number field; $ and * give NaN. A typed value such as IFCREAL(2.) gives its number.</summary>
        public static double StripDouble(string s, ref int pos, int len)
        {
            return ParseDouble(StripField(s, ref pos, len));
        }
        public static double ParseDouble(string field)
        {
            field = UnwrapTyped(field.Trim());
            double d;
            if (double.TryParse(field, NumberStyles.Float, Invariant, out d))
                return d;
            return double.NaN;
        }
        public static int StripInt(string s, ref int pos, int len)
        {
            string field = UnwrapTyped(StripField(s, ref pos, len));
            int i;
            if (int.TryParse(field, NumberStyles.Integer, Invariant, out i))
                return i;
            double d = ParseDouble(field);
            return double.IsNaN(d) ? 0 : (int)d;
        }
        /// <summary>A string field decoded (quotes removed, '' and \X2\ escapes undone); $ gives "".</summary>
        public static string StripString(string s, ref int pos, int len)
        {
            return ParseString(StripField(s, ref pos, len));
        }
        public static string ParseString(string field)
        {
            field = UnwrapTyped(field.Trim());
            if (field.Length < 2 || field[0] != '\'' || field[field.Length - 1] != '\'')
                return "";
            return Decode(field.Substring(1, field.Length - 2).Replace("''", "'"));
        }
        /// <summary>An enumeration field without its dots (".ELEMENT." gives "ELEMENT"); $ gives "".</summary>
        public static string StripEnum(string s, ref int pos, int len)
        {
            return ParseEnum(StripField(s, ref pos, len));
        }
        public static string ParseEnum(string field)
        {
            field = field.Trim();
            if (field == "$" || field == "*")
                return "";
            return field.Trim('.');
        }
        public static bool StripBool(string s, ref int pos, int len)
        {
            return string.Compare(StripEnum(s, ref pos, len), "T", true) == 0;
        }
        public static T StripEnum<T>(string s, ref int pos, int len, T defaultValue) where T : struct
        {
            T result;
            if (Enum.TryParse<T>(StripEnum(s, ref pos, len), true, out result))
                return result;
            return defaultValue;
        }
        /// <summary>The step ids of a list of references; $ gives an empty list.</summary>
        public static List<int> StripListLink(string s, ref int pos, int len)
        {
            List<int> result = new List<int>();
            foreach (string field in SplitList(StripField(s, ref pos, len)))
                result.Add(ParseLink(field));
            return result;
        }
        public static List<double> StripListDouble(string s, ref int pos, int len)
        {
            List<double> result = new List<double>();
            foreach (string field in SplitList(StripField(s, ref pos, len)))
                result.Add(ParseDouble(field));
            return result;
        }
        public static List<string> StripListString(string s, ref int pos, int len)
        {
            List<string> result = new List<string>();
            foreach (string field in SplitList(StripField(s, ref pos, len)))
                result.Add(ParseString(field));
            return result;
        }
        /// <summary>
        /// The raw fields of a list, "(1.,(2.,3.),'a,b')" giving "1.", "(2.,3.)" and "'a,b'". A
        /// field that is not a list ($ for example) gives no fields.
        /// </summary>
        public static List<string> SplitList(string field)
        {
            List<string> result = new List<string>();
            field = field.Trim();
            if (field.Length < 2 || field[0] != '(' || field[field.Length - 1] != ')')
                return result;
            string inner = field.Substring(1, field.Length - 2);
            int pos = 0, len = inner.Length;
            while (pos < len)
            {
                int before = pos;
                result.Add(StripField(inner, ref pos, len));
                if (pos == before)
                    break;
            }
            return result;
        }
        /// <summary>All the raw fields of an entity's attribute text, in order.</summary>
        public static List<string> SplitLineFields(string attributes)
        {
            return SplitList("(" + attributes + ")");
        }
        /// <summary>
        /// Splits one entity line, "#12= IFCNAME(attributes);", into its step id, its upper-case
        /// keyword and the text between the outer parentheses. Returns false for anything else.
        /// </summary>
        public static bool ParseLine(string line, out int stepId, out string keyword, out string attributes)
        {
            stepId = 0;
            keyword = "";
            attributes = "";
            line = line.Trim();
            if (line.Length < 4 || line[0] != '#')
                return false;
            int eq = line.IndexOf('=');
            int open = eq < 0 ? -1 : line.IndexOf('(', eq);
            if (open < 0 || !int.TryParse(line.Substring(1, eq - 1).Trim(), NumberStyles.Integer, Invariant, out stepId))
                return false;
            keyword = line.Substring(eq + 1, open - eq - 1).Trim().ToUpperInvariant();
            string inner = line.Substring(open + 1);
            // Strings are skipped, so a ')' inside a string does not end the attributes early.
            int depthEnd = FindClosingParenthesis(inner);
            if (depthEnd < 0)
                return false;
            attributes = inner.Substring(0, depthEnd);
            return keyword.Length > 0;
        }
        private static int FindClosingParenthesis(string s)
        {
            int depth = 0;
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\'')
                {
                    i++;
                    while (i < s.Length)
                    {
                        if (s[i] == '\'')
                        {
                            if (i + 1 < s.Length && s[i + 1] == '\'')
                                i++;
                            else
                                break;
                        }
                        i++;
                    }
                }
                else if (c == '(')
                    depth++;
                else if (c == ')')
                {
                    if (depth == 0)
                        return i;
                    depth--;
                }
            }
            return -1;
        }
        private static string UnwrapTyped(string field)
        {
            // IFCLABEL('x') or IFCREAL(2.) : keep the value inside the parentheses.
            if (field.Length > 2 && char.IsLetter(field[0]) && field[field.Length - 1] == ')')
            {
                int open = field.IndexOf('(');
                if (open > 0)
                    return field.Substring(open + 1, field.Length - open - 2).Trim();
            }
            return field;
        }
        /// <summary>The type keyword of a typed value, IFCLABEL('x') giving "IFCLABEL"; "" if untyped.</summary>
        public static string TypeOfValue(string field)
        {
            field = field.Trim();
            if (field.Length > 2 && char.IsLetter(field[0]))
            {
                int open = field.IndexOf('(');
                if (open > 0)
                    return field.Substring(0, open).Trim().ToUpperInvariant();
            }
            return "";
        }
        private static string Decode(string s)
        {
            if (s.IndexOf('\\') < 0)
                return s;
            StringBuilder sb = new StringBuilder();
            int i = 0;
            while (i < s.Length)
            {
                if (string.CompareOrdinal(s, i, "\\X2\\", 0, 4) == 0)
                {
                    int end = s.IndexOf("\\X0\\", i + 4, StringComparison.Ordinal);
                    if (end > 0)
                    {
                        string hex = s.Substring(i + 4, end - i - 4);
                        for (int j = 0; j + 4 <= hex.Length; j += 4)
                            sb.Append((char)int.Parse(hex.Substring(j, 4), NumberStyles.HexNumber, Invariant));
                        i = end + 4;
                        continue;
                    }
                }
                if (string.CompareOrdinal(s, i, "\\\\", 0, 2) == 0)
                {
                    sb.Append('\\');
                    i += 2;
                    continue;
                }
                sb.Append(s[i]);
                i++;
            }
            return sb.ToString();
        }
        private static string Encode(string s)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in s)
            {
                if (c == '\'')
                    sb.Append("''");
                else if (c == '\\')
                    sb.Append("\\\\");
                else if (c < 32 || c > 126)
                    sb.Append("\\X2\\" + ((int)c).ToString("X4") + "\\X0\\");
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

        public static string DoubleToString(double d)
        {
            if (double.IsNaN(d) || double.IsInfinity(d))
                return "0.";
            string str = d.ToString("R", Invariant);
            if (str.IndexOf('.') < 0)
            {
                int e = str.IndexOfAny(new char[] { 'E', 'e' });
                str = e < 0 ? str + "." : str.Substring(0, e) + "." + str.Substring(e);
            }
            return str;
        }
        /// <summary>A number, or $ for NaN (an unset optional value).</summary>
        public static string DoubleOptionalToString(double d)
        {
            return double.IsNaN(d) ? "$" : DoubleToString(d);
        }
        /// <summary>A quoted, escaped string, or $ for null or empty.</summary>
        public static string StrToString(string s)
        {
            return string.IsNullOrEmpty(s) ? "$" : "'" + Encode(s) + "'";
        }
        public static string BoolToString(bool b)
        {
            return b ? ".T." : ".F.";
        }
        public static string ListDoubleToString(IEnumerable<double> values)
        {
            List<string> parts = new List<string>();
            foreach (double d in values)
                parts.Add(DoubleToString(d));
            return "(" + string.Join(",", parts) + ")";
        }
    }
}
