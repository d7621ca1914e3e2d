/*
 * Static text helpers turn records read from files, the clipboard or strings into fields, names,
 * numbers and coordinate tuples. SplitLines breaks text into records on ';', '\r' or '\n' and
 * hands them to JoinContinuedLines. JoinContinuedLines appends a record ending in LineContinuation
 * to the next one with a tab between them. SplitTabDelimitedLine then cuts a record into fields,
 * keeping quoted and parenthesized runs whole. Other helpers read or rewrite {name:value} tokens,
 * matching names case-insensitively, and several parsers turn parenthesized coordinate lists into
 * tuples. The static separator fields are shared mutable state, so changing one changes how every
 * later call splits text.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Rhino.Geometry;
using System.Windows.Forms;
using ZenviNia;

internal static class TextParsing
{
    /// <summary>
    /// LineContinuation marks a record that carries on into the next, and the value '~' switches
    /// joining off in JoinContinuedLines. FieldSeparator is inserted where two records are joined,
    /// and LineBreak is the character ContainsNewLine looks for.
    /// </summary>
    internal static char LineContinuation = '\\', FieldSeparator = '\t', LineBreak = '\n';
    /// <summary>
    /// Each character ends a record on its own, and adjacent separators leave empty records in the
    /// result, so "a;;b" gives "a", "" and "b".
    /// </summary>
    internal static char[] RecordSeparators = ";\r\n".ToCharArray();
    /// <summary>
    /// Splits a name from an optional "LIST&lt;n&gt;" suffix and reports n through index, with 1 as
    /// the default. For example, "BeamLIST3$x" returns "Beam" and sets index to 3. Without "LIST",
    /// the text is cut at the first '$', or returned whole if there is none.
    /// </summary>
    internal static string ParseIndexedName(string text, ref int index)
    {
        int start = text.IndexOf("LIST");
        if (start < 0)
        {
            index = 1;
            start = text.IndexOf("$");
            if (start < 0)
                return text;
            return text.Substring(0, start);
        }
        int end = text.IndexOf("$");
        string number = "";
        // Takes the digits from just after the four-character "LIST" up to '$', or to the end of
        // the text when there is no '$'.
        if (end < 0)
            number = text.Substring(start + 4);
        else
            number = text.Substring(start + 4, end - start - 4);
        // A non-numeric or empty suffix such as "BeamLIST$" falls back to 1.
        if (!int.TryParse(number, out index))
            index = 1;
        return text.Substring(0, start);
    }
    /// <summary>
    /// "REF:" is searched first and wins even when "_SEC:" appears earlier in the text. The result
    /// is everything before the chosen marker.
    /// </summary>
    internal static string TruncateAtMarker(string text)
    {
        int position = text.IndexOf("REF:");
        if (position < 0) position = text.IndexOf("_SEC:");
        if (position < 0)
            return text;
        return text.Substring(0, position);
    }

    /// <summary>
    /// Splits the line into fields and joins the first Count - trailingCount - 1 of them with ':'.
    /// For example, fields a, b, c and d with trailingCount 1 give "a:b". At least one field must
    /// remain, because JoinWithSeparator reads values[0].
    /// </summary>
    internal static string JoinAllButLast(string text, int trailingCount)
    {
        List<string> fields = SplitTabDelimitedLine(text);
        return JoinWithSeparator(fields.GetRange(0, fields.Count - trailingCount - 1));
    }

    /// <summary>
    /// Needs at least one element; a single element comes back unchanged with no ':' added.
    /// </summary>
    internal static string JoinWithSeparator(List<string> values)
    {
        string result = values[0];
        for (int index = 1; index < values.Count; index++)
            result += ":" + values[index];
        return result;
    }

    /// <summary>
    /// Needs exactly three comma-separated parts, each parsed with the ggBasic.ni format. Any
    /// other count, or any part that fails to parse, gives Vector3d.Unset rather than a partial
    /// vector.
    /// </summary>
    internal static Vector3d ParseVector3d(string text)
    {
        string[] parts = text.Split(",".ToCharArray());
        if (parts.GetUpperBound(0) != 2)
            return Vector3d.Unset;
        Vector3d vector = new Vector3d();
        if (double.TryParse(parts[0], System.Globalization.NumberStyles.Any, ggBasic.ni, out double value))
        {
            vector.X = value;
            if (double.TryParse(parts[1], System.Globalization.NumberStyles.Any, ggBasic.ni, out value))
            {
                vector.Y = value;
                if (double.TryParse(parts[2], System.Globalization.NumberStyles.Any, ggBasic.ni, out value))
                {
                    vector.Z = value;
                    return vector;
                }
            }
        }
        return Vector3d.Unset;
    }
    /// <summary>
    /// Returns the first run of letters found anywhere in the text, skipping any leading
    /// non-letters, so "12ab3c" gives "ab". It returns "" when the text has no letters.
    /// </summary>
    internal static string ReadLeadingLetters(string text)
    {
        int index = 0;
        while (index < text.Length)
        {
            char character = text[index++];
            if (char.IsLetter(character))
            {
                string letters = character.ToString();
                // The character that ends the run is consumed here, but the method returns at
                // once, so this has no effect.
                while (index < text.Length && char.IsLetter(character = text[index++]))
                    letters += character.ToString();
                return letters;
            }
        }
        return "";
    }
    /// <summary>
    /// Inserts '_' wherever a run of digits meets a run of letters in either direction, so "AB12C"
    /// becomes "AB_12_C". Any other character resets both flags, so "A-1" stays "A-1".
    /// </summary>
    internal static string SeparateLettersAndDigits(string text)
    {
        string result = "";
        char character = text[0];
        bool afterDigit = false, afterLetter = false;
        string source = text;
        int index = 0;
        while (index < source.Length)
        {
            character = source[index];
            if (char.IsDigit(character))
            {
                afterDigit = true;
                if (afterLetter)
                {
                    afterLetter = false;
                    result += "_" + character.ToString();
                }
                else
                    result += character.ToString();
            }
            else if (char.IsLetter(character))
            {
                afterLetter = true;
                if (afterDigit)
                {
                    afterDigit = false;
                    result += "_" + character.ToString();
                }
                else
                    result += character.ToString();
            }
            else
            {
                afterDigit = false;
                afterLetter = false;
                result += character.ToString();
            }
            index = index + 1;
        }
        return result;
    }

    /// <summary>
    /// Returns the text before the first ')' that has no matching '('. For "a(b)c)d" the first ')'
    /// closes the '(' and the second is unmatched, giving "a(b)c". It returns "" when every ')' is
    /// matched.
    /// </summary>
    public static string GetTextBeforeParen(string text)
    {
        int depth = 0, length = text.Length;
        for (int index = 0; index < length; index++)
        {
            char character = text[index];
            if (character == '(')
                depth++;
            if (character == ')')
            {
                if (depth == 0)
                    return text.Substring(0, index);
                depth--;
            }
        }
        return "";
    }
    /// <summary>
    /// Splits one record into fields. A tab always ends a field. When
    /// AppSettings.Preferences.LicenseSettings.bDOT is set, a comma also ends a field. Only the
    /// final field is trimmed, and it is added only if non-empty, so a trailing tab adds no empty
    /// field.
    /// </summary>
    internal static List<string> SplitTabDelimitedLine(string line)
    {
        string field = "";
        List<string> fields = new List<string>();
        line = line.Replace(EncodedStringTable.GetString(5755), "");
        int length = line.Length, index = 0;
        bool startsWithMarker = line.StartsWith(EncodedStringTable.GetString(5757));
        while (index < length)
        {
            // The opening quote is replaced by table string 5748, and everything up to the closing
            // quote is copied unchanged, so tabs, commas and parentheses inside quotes do not
            // split the field. The closing quote then falls through to the default branch and is
            // kept.
            if (line[index] == '"')
            {
                index++;
                field += EncodedStringTable.GetString(5748);
                while (index < length && line[index] != '"')
                    field += line[index++].ToString();
            }
            if (index >= length)
                break;
            if (line[index] == '\t')
            {
                fields.Add(field);
                field = "";
            }
            else if (line[index] == '(')
            {
                // Copies up to the first ')' between table strings 5770 and 5782; nesting is not
                // tracked. The index++ at the bottom of the loop skips the ')' itself.
                index++;
                field += EncodedStringTable.GetString(5770);
                while (index < length && line[index] != ')')
                    field += line[index++].ToString();
                field += EncodedStringTable.GetString(5782);
            }
            else if (index + 1 < length && line[index] == ',' && AppSettings.Preferences.LicenseSettings.bDOT)
            {
                // When the line starts with marker 5757 and the next character is '%', the comma
                // neither splits the field nor joins it.
                if (!startsWithMarker || index + 1 >= line.Length || line[index + 1] != '%')
                {
                    // A comma followed by a tab counts as one separator, so ",\t" does not yield
                    // an extra empty field.
                    if (line[index + 1] == '\t')
                        index++;
                    fields.Add(field);
                    field = "";
                }
            }
            else if (line[index] == '\\')
            {
                // A backslash drops the rest of the physical line, the '\n' and the tabs that
                // indent the next line, so nothing between them reaches the field.
                while (++index < length && line[index] != '\n') { }
                while (++index < length && line[index] == '\t') { }
                // Steps back one, so that the index++ below does not skip the next line's first character.
                index--;
            }
            else
                field += line[index].ToString();
            index++;
        }
        if (field != "")
            fields.Add(field.Trim());
        return fields;
    }
    /// <summary>
    /// Splits on a single delimiter after removing table string 6005 and leading whitespace. A run
    /// of delimiters counts as one, so "a,,b" gives "a" and "b". A leading delimiter still yields
    /// an empty first field.
    /// </summary>
    internal static List<string> SplitByDelimiter(string text, char delimiter)
    {
        string field = "";
        List<string> fields = new List<string>();
        text = text.Replace(EncodedStringTable.GetString(6005), "");
        int length = text.Length, index = 0;
        while (index < length && char.IsWhiteSpace(text[index]))
            index++;
        while (index < length)
        {
            // A quote discards what the field has gathered so far and restarts it with table
            // string 6027. The quote character is then appended by the else branch below, unless
            // the delimiter is itself '"'.
            if (text[index] == '"')
                field = EncodedStringTable.GetString(6027);
            if (text[index] == delimiter)
            {
                fields.Add(field);
                field = "";
                index++;
                while (index < length && text[index] == delimiter)
                    index++;
                // Steps back onto the last delimiter of the run, so the index++ below lands on the
                // next field's first character.
                index--;
            }
            else
                field += text[index].ToString();
            index++;
        }
        if (field != "")
            fields.Add(field);
        return fields;
    }
    /// <summary>
    /// Both ends are tested against the original text, and one character is removed at each end
    /// that carries table string 6112.
    /// </summary>
    internal static string StripQuotes(string text)
    {
        string result = text;
        if (text.StartsWith(EncodedStringTable.GetString(6112)))
            result = text.Substring(1);
        if (text.EndsWith(EncodedStringTable.GetString(6112)))
            result = result.Substring(0, result.Length - 1);
        return result;
    }
    /// <summary>
    /// Ignores its argument and returns true for any input.
    /// </summary>
    internal static bool IsAlwaysValid(string text)
    {
        return true;
    }
    /// <summary>
    /// While LineBreak holds '\n' this returns false at once. With any other LineBreak, it returns
    /// true only if that character appears before the first non-whitespace character.
    /// </summary>
    internal static bool ContainsNewLine(string text)
    {
        if (LineBreak == '\n')
            return false;
        foreach (char character in text)
        {
            if (character == LineBreak)
                return true;
            if (!char.IsWhiteSpace(character))
                return false;
        }
        return false;
    }
    /// <summary>
    /// Returns null for an empty path or a missing file, otherwise the file's records. The file is
    /// read as ISO-8859-1, so each byte maps to one character.
    /// </summary>
    internal static List<string> ReadFileLines(string path)
    {
        if (string.IsNullOrEmpty(path))
            return null;
        if (!File.Exists(path))
            return null;
        StreamReader reader = new StreamReader(path, System.Text.Encoding.GetEncoding("iso8859-1"));
        string content = reader.ReadToEnd();
        reader.Close();
        return SplitLines(content);
    }
    /// <summary>
    /// A cancelled dialog yields "", which ReadFileLines turns into null, while path is still set
    /// to "".
    /// </summary>
    internal static List<string> PickAndReadFile(string filter, out string path)
    {
        path = ShowOpenFileDialog(filter);
        return ReadFileLines(path);
    }

    internal static string ShowOpenFileDialog(string filter)
    {
        OpenFileDialog dialog = new OpenFileDialog
        {
            CheckFileExists = true,
            Filter = filter
        };
        if (dialog.ShowDialog() == DialogResult.OK)
            return dialog.FileName;
        return "";
    }
    /// <summary>
    /// When the clipboard holds no text, "" is split, which gives a list with one empty record
    /// rather than an empty list.
    /// </summary>
    internal static List<string> ReadClipboardLines()
    {
        IDataObject data = Clipboard.GetDataObject();
        return SplitLines(data?.GetData(DataFormats.Text)?.ToString() ?? "");
    }
    /// <summary>
    /// A "\r\n" pair ends a record once, as a lone ';', '\r' or '\n' does.
    /// </summary>
    internal static List<string> SplitLines(string text)
    {
        return JoinContinuedLines(text.Replace("\r\n", "\n").Split(RecordSeparators));
    }
    /// <summary>
    /// Joins each record that ends in LineContinuation with the next, dropping the continuation
    /// character and inserting FieldSeparator. For example, "a\", "b" and "c" become
    /// "a&lt;tab&gt;b" and "c". Chains are followed by the while loop. A final record ending in the
    /// character just loses it.
    /// </summary>
    internal static List<string> JoinContinuedLines(string[] lines)
    {
        List<string> result = new List<string>();
        switch (LineContinuation)
        {
            case '~':
                result.AddRange(lines);
                break;
            default:
                {
                    string continuation = LineContinuation.ToString();
                    int last = lines.GetUpperBound(0);
                    for (int index = 0; index <= last; index++)
                    {
                        string line = lines[index];
                        while (line.EndsWith(continuation))
                        {
                            line = line.Substring(0, line.Length - 1);
                            // The outer for loop's index++ then moves past the record just
                            // absorbed, so it is not emitted a second time.
                            index++;
                            if (index > last)
                                break;
                            string next = lines[index];
                            line = line + FieldSeparator.ToString() + next;
                        }
                        result.Add(line);
                    }
                    break;
                }
        }
        return result;
    }
    /// <summary>
    /// Returns the text from the space after the first ") " onward, keeping that space, so "f(x)
    /// rest" gives " rest". It returns "" when the pair is absent.
    /// </summary>
    internal static string GetTextAfterMarker(string text)
    {
        int position = text.IndexOf(") ");
        if (position < 0)
            return "";
        position++;
        return text.Substring(position);
    }
    /// <summary>
    /// Walks {name:value} tokens and returns the value of the first whose name equals key, ignoring
    /// case. For example, "{a:1}{B:2}" with key "b" gives "2". Empty or null text gives "", while
    /// no match gives null, so callers must handle both.
    /// </summary>
    internal static string LookupBracedValue(string text, string key)
    {
        if (string.IsNullOrEmpty(text))
            return "";
        int index = 0, length = text.Length;
        while (index < length)
        {
            string name = "", value = "";
            char character;
            while (index < length)
            {
                if ('{' == text[index++])
                    break;
            }
            while (index < length && ':' != (character = text[index++]))
                name += character.ToString();
            while (index < length && '}' != (character = text[index++]))
                value += character.ToString();
            if (string.Compare(name, key, true) == 0)
                return value;
        }
        return null;
    }
    /// <summary>
    /// Copies the text outside braces to the result and drops tokens whose name matches key,
    /// ignoring case. Every other token is written back as ":name:value:" rather than in braces.
    /// </summary>
    internal static string ReplaceBracedTokens(string text, string key)
    {
        int index = 0, length = text.Length;
        string result = "";
        while (index < length)
        {
            string name = "", value = "";
            char character;
            while (index < length && '{' != (character = text[index++]))
                result += character.ToString();
            while (index < length && ':' != (character = text[index++]))
                name += character.ToString();
            while (index < length && '}' != (character = text[index++]))
                value += character.ToString();
            if (string.Compare(name, key, true) != 0)
                result = result + ":" + name + ":" + value + ":";
        }
        return result;
    }
    /// <summary>
    /// Rebuilds the text with the value of each token named key, ignoring case, set to replacement.
    /// Each token is written back with table strings 117, 191 and 197 around its name and value. If
    /// no token matched, a new token for key is appended, so the key is always present afterwards.
    /// </summary>
    internal static string ReplaceMatchingToken(string text, string key, string replacement)
    {
        int index = 0, length = text.Length;
        bool found = false;
        string result = "";
        while (index < length)
        {
            string name = "", value = "";
            char character;
            while (index < length && '{' != (character = text[index++]))
                result += character.ToString();
            while (index < length && ':' != (character = text[index++]))
                name += character.ToString();
            result = result + EncodedStringTable.GetString(117) + name + EncodedStringTable.GetString(191);
            while (index < length && '}' != (character = text[index++]))
                value += character.ToString();
            if (string.Compare(name, key, true) == 0)
            {
                found = true;
                result = result + replacement + EncodedStringTable.GetString(197);
            }
            else
                result = result + value + EncodedStringTable.GetString(197);
        }
        if (!found)
            result = result + EncodedStringTable.GetString(117) + key + EncodedStringTable.GetString(191) + replacement + EncodedStringTable.GetString(197);
        return result;
    }
    /// <summary>
    /// Expects "((x,y,z),(x,y,z))". Parsing starts at index 2 to skip "((". Numbers use the
    /// ggBasic.niDOT format, and bad input throws from double.Parse or indexing.
    /// </summary>
    internal static Tuple<double, double, double>[] ParseVector3Tuples(string text)
    {
        // The buffer starts at 100 entries and grows a hundredfold when full, so the array is
        // reallocated only at 100, 10,000 and so on; the exact-size copy is made at the end.
        int capacity = 100;
        Tuple<double, double, double>[] buffer = new Tuple<double, double, double>[capacity];
        if (text == "()")
            return new Tuple<double, double, double>[0];
        int count = 0, length = text.Length, index = 2;
        string token = "";
        while (true)
        {
            while (text[index] != ',')
                token += text[index++].ToString();
            double x = double.Parse(token, ggBasic.niDOT);
            token = "";
            index++;
            for (; index < length; index++)
            {
                char character = text[index];
                if (character == ',')
                {
                    double y = double.Parse(token, ggBasic.niDOT);
                    token = "";
                    index++;
                    for (; index < length; index++)
                    {
                        char next = text[index];
                        if (next == ')')
                        {
                            double z = double.Parse(token, ggBasic.niDOT);
                            token = "";
                            if (count == capacity)
                            {
                                Tuple<double, double, double>[] previous = buffer;
                                capacity *= 100;
                                buffer = new Tuple<double, double, double>[capacity];
                                previous.CopyTo(buffer, 0);
                            }
                            buffer[count++] = new Tuple<double, double, double>(x, y, z);
                            break;
                        }
                        else
                            token += next.ToString();
                    }
                    break;
                }
                else
                    token += character.ToString();
            }
            // After a tuple's ')', the next character is either ')' for the end of the list or ','
            // before the next '('. For "((1,2,3),(4,5,6))" the first ')' is at 7, and 8 is ',' so
            // the index moves to 10, the '4'.
            if (text[++index] == ')')
                break;
            index++;
            index++;
        }
        Tuple<double, double, double>[] result = new Tuple<double, double, double>[count];
        for (int item = 0; item < count; item++)
            result[item] = buffer[item];
        return result;
    }
    /// <summary>
    /// Same layout as ParseVector3Tuples with two numbers per tuple, such as "((1,2),(3,4))". Both
    /// "()" and "(!)" give an empty array.
    /// </summary>
    internal static Tuple<double, double>[] ParsePoint2Tuples(string text)
    {
        int capacity = 100;
        Tuple<double, double>[] buffer = new Tuple<double, double>[capacity];
        if (text == "()" || text == "(!)")
            return new Tuple<double, double>[0];
        int count = 0, length = text.Length, index = 2;
        string token = "";
        while (true)
        {
            while (text[index] != ',')
                token += text[index++].ToString();
            double x = double.Parse(token, ggBasic.niDOT);
            token = "";
            index++;
            for (; index < length; index++)
            {
                char character = text[index];
                if (character == ')')
                {
                    double y = double.Parse(token, ggBasic.niDOT);
                    token = "";
                    if (count == capacity)
                    {
                        Tuple<double, double>[] previous = buffer;
                        capacity *= 100;
                        buffer = new Tuple<double, double>[capacity];
                        previous.CopyTo(buffer, 0);
                    }
                    buffer[count++] = new Tuple<double, double>(x, y);
                    break;
                }
                token += character.ToString();
            }
            if (text[++index] == ')')
                break;
            index++;
            index++;
        }
        Tuple<double, double>[] result = new Tuple<double, double>[count];
        for (int item = 0; item < count; item++)
            result[item] = buffer[item];
        return result;
    }
    /// <summary>
    /// Reads "(x,y,z)" groups that follow an opening '(', after skipping leading and trailing
    /// whitespace. The text "*None*", or text whose first non-space character is not '(', gives an
    /// empty list. Characters between groups are skipped until the next '('.
    /// </summary>
    internal static List<Tuple<double, double, double>> ParseTripleList(string text)
    {
        List<Tuple<double, double, double>> result = new List<Tuple<double, double, double>>();
        if (text == "*None*")
            return result;
        string token = "";
        int length = text.Length, index = 0;
        while (char.IsWhiteSpace(text[index]))
            if (++index >= length)
                break;
        while (char.IsWhiteSpace(text[length - 1]))
            length--;
        char character = text[index];
        if (character != '(')
            return result;
        index++;
        while (index < length)
        {
            character = text[index];
            if (character == '(')
            {
                double x = 0, y = 0, z = 0;
                index++;
                for (; index < length; index++)
                {
                    character = text[index];
                    if (character == ',')
                    {
                        x = double.Parse(token, ggBasic.niDOT); token = ""; break;
                    }
                    token += character.ToString();
                }
                index++;
                for (; index < length; index++)
                {
                    character = text[index];
                    if (character == ',')
                    {
                        y = double.Parse(token, ggBasic.niDOT); token = ""; break;
                    }
                    token += character.ToString();
                }
                index++;
                while (index < length)
                {
                    character = text[index];
                    if (character == ')')
                    {
                        z = double.Parse(token, ggBasic.niDOT); token = "";
                        result.Add(new Tuple<double, double, double>(x, y, z));
                        break;
                    }
                    token += character.ToString();
                    index++;
                }
            }
            index++;
        }
        return result;
    }
    /// <summary>
    /// Reads the digits that start at index 8 and stops at the first non-digit, so "ABCDEFGH123x"
    /// gives 123. It returns 0 when no digit starts there. A digit run beyond the int range makes
    /// int.Parse throw.
    /// </summary>
    internal static int ParseTrailingInt(string text)
    {
        int length = text.Length;
        string digits = "";
        for (int index = 8; index < length; index++)
        {
            if (!char.IsDigit(text[index]))
                break;
            digits += text[index].ToString();
        }
        if (digits == "")
            return 0;
        return int.Parse(digits);
    }
    /// <summary>
    /// Reads the digits after a leading '#', so "#42abc" gives 42. It returns 0 when the text is
    /// shorter than two characters, does not start with '#', or has no digit right after it.
    /// </summary>
    internal static int ParseHashNumber(string text)
    {
        int length = text.Length;
        if (length < 2) return 0;
        char first = text[0];
        if (first != '#')
            return 0;
        string digits = "";
        int end = text.Length;
        for (int index = 1; index < end; index++)
        {
            char character = text[index];
            if (!char.IsDigit(character))
                break;
            digits += character.ToString();
        }
        if (digits == "")
            return 0;
        int number = int.Parse(digits);
        return number;
    }
}
