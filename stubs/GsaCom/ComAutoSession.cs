// Stand-in for the GSA program's COM interop: the part shared by the six interop namespaces.
// The program itself is not rebuilt. A session keeps the GWA records that GwaCommand sets
// (a record is a tab-separated line: keyword[.version], then index...), answers GET, EXIST and
// HIGHEST from them, writes them to a text file and reads such a file back. It runs no analysis
// and holds no results.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace GsaCom
{
    /// <summary>
    /// The calls that every version's ComAuto has; each version names its own Locale and ResHeader.
    /// </summary>
    public interface IComAuto<Locale, ResHeader>
    {
        short NewFile();
        short Close();
        short Open(string sFileName);
        short SaveAs(string sFileName);
        object GwaCommand(string sGwaCommand);
        short SetLocale(Locale locale);
        string VersionString();
        short Delete(string sContent);
        short Analyse(object task);
        void UpdateViews();
        short Output_Init(int iFlags, string sAxis, string sCase, int iDataRef, int iNumEqInt1DPos);
        short Output_Init_Arr(int iFlags, string sAxis, string sCase, ResHeader header, int iNumEqInt1DPos);
        short Output_SetStage(int iStage);
        short Output_DataExist(int iRef);
        string Output_DataTitle(int iFlags);
        int Output_NumElemPos(int iRef);
        double Output_1DElemPos(int iRef);
        object Output_Extract(int iRef, int iPos);
        string Output_UnitString();
    }

    /// <summary>
    /// Record store behind each namespace's ComAutoClass.
    /// </summary>
    public abstract class ComAutoSession
    {
        /// <summary>Return code of a call that worked.</summary>
        protected const short Ok = 0;
        /// <summary>Return code of a call that did nothing or failed.</summary>
        protected const short Failed = 1;
        /// <summary>Analyse's code for a model that could not be solved.</summary>
        protected const short AnalysisFailed = 2;

        private static readonly char[] CommandSeparators = new char[] { ',', '\t', ' ' };

        /// <summary>Keywords in the order they were first set, each with its records by index.</summary>
        private readonly List<string> keywordOrder = new List<string>();
        private readonly Dictionary<string, SortedDictionary<int, string>> records = new Dictionary<string, SortedDictionary<int, string>>(StringComparer.OrdinalIgnoreCase);

        protected ComAutoSession()
        {
        }

        /// <summary>Version of the program this namespace stands for, for example "10.1".</summary>
        protected abstract string ProgramVersion { get; }

        public short NewFile()
        {
            Clear();
            return Ok;
        }

        public short Close()
        {
            Clear();
            return Ok;
        }

        /// <summary>
        /// Reads a text file of records, one a line, in place of the current records. A line may
        /// also carry a SET or SET_AT command in front of its record.
        /// </summary>
        public short Open(string sFileName)
        {
            if (string.IsNullOrEmpty(sFileName) || !File.Exists(sFileName))
                return Failed;
            string[] lines;
            try
            {
                lines = File.ReadAllLines(sFileName);
            }
            catch (IOException)
            {
                return Failed;
            }
            catch (UnauthorizedAccessException)
            {
                return Failed;
            }
            Clear();
            foreach (string line in lines)
            {
                if (string.IsNullOrWhiteSpace(line))
                    continue;
                string command = FirstToken(line);
                if (IsCommand(command, "SET") || IsCommand(command, "SET_AT"))
                    GwaCommand(line);
                else
                    SetRecord(line, null);
            }
            return Ok;
        }

        /// <summary>Writes the records to a text file, one a line.</summary>
        public short SaveAs(string sFileName)
        {
            if (string.IsNullOrEmpty(sFileName))
                return Failed;
            StringBuilder text = new StringBuilder();
            foreach (string keyword in keywordOrder)
            {
                foreach (string record in records[keyword].Values)
                    text.Append(record).Append("\r\n");
            }
            try
            {
                File.WriteAllText(sFileName, text.ToString());
            }
            catch (IOException)
            {
                return Failed;
            }
            catch (UnauthorizedAccessException)
            {
                return Failed;
            }
            return Ok;
        }

        /// <summary>
        /// Removes results ("ALL", "RES..."): callers delete them before a revised bake or an
        /// analysis and keep the model. No results are held here, so the records stay.
        /// </summary>
        public short Delete(string sContent)
        {
            return Ok;
        }

        /// <summary>
        /// Runs one GWA command. SET and SET_AT put a record; GET returns a record (null if there is
        /// none); EXIST returns 1 or 0; HIGHEST returns the highest index of a keyword (0 if none);
        /// BLANK and DELETE remove a record or a range of records. The command and its arguments
        /// are separated by commas (tabs also serve); "HIGHEST,LOAD,LOAD_NODE" and
        /// "GET,LOAD,LOAD_NODE,3" name the keyword just before the index. "KEYWORD.HIGHEST" asks
        /// for the highest index, and a line that starts with a keyword is read as a GET of it.
        /// </summary>
        public object GwaCommand(string sGwaCommand)
        {
            if (string.IsNullOrWhiteSpace(sGwaCommand))
                return null;
            string line = sGwaCommand.Trim();
            string command = FirstToken(line);
            string rest = line.Length > command.Length ? line.Substring(command.Length + 1) : "";
            int dot = command.IndexOf('.');
            if (dot > 0 && IsCommand(command.Substring(dot + 1), "HIGHEST"))
                return Highest(command.Substring(0, dot));
            if (IsCommand(command, "SET"))
                return SetRecord(rest, null) ? Ok : Failed;
            if (IsCommand(command, "SET_AT"))
            {
                string indexText = FirstToken(rest);
                int index;
                if (int.TryParse(indexText, NumberStyles.Integer, CultureInfo.InvariantCulture, out index) && rest.Length > indexText.Length)
                    return SetRecord(rest.Substring(indexText.Length + 1), index) ? Ok : Failed;
                // Without an index (the file header) the whole line is kept, so it is saved as it came.
                return SetRecord(line, null) ? Ok : Failed;
            }
            List<string> args = SplitArguments(rest);
            if (IsCommand(command, "GET"))
                return Get(args);
            if (IsCommand(command, "EXIST"))
                return Get(args) != null ? 1 : 0;
            if (IsCommand(command, "HIGHEST"))
                return args.Count == 0 ? 0 : Highest(args[args.Count - 1]);
            if (IsCommand(command, "BLANK") || IsCommand(command, "DELETE"))
                return Remove(args) ? Ok : Failed;
            args.Insert(0, command);
            return Get(args);
        }

        /// <summary>The records are kept as text, so the number format needs no setting.</summary>
        protected short SetLocaleCode(int code)
        {
            return Ok;
        }

        public string VersionString()
        {
            return ProgramVersion;
        }

        /// <summary>Nothing is analysed: every task ends as a failed solve.</summary>
        public short Analyse(object task)
        {
            return AnalysisFailed;
        }

        public void UpdateViews()
        {
        }

        /// <summary>No results exist, so no output can be started.</summary>
        public short Output_Init(int iFlags, string sAxis, string sCase, int iDataRef, int iNumEqInt1DPos)
        {
            return Failed;
        }

        public short Output_SetStage(int iStage)
        {
            return Failed;
        }

        public short Output_DataExist(int iRef)
        {
            return 0;
        }

        public string Output_DataTitle(int iFlags)
        {
            return "";
        }

        public int Output_NumElemPos(int iRef)
        {
            return 0;
        }

        public double Output_1DElemPos(int iRef)
        {
            return 0.0;
        }

        public object Output_Extract(int iRef, int iPos)
        {
            return null;
        }

        public string Output_UnitString()
        {
            return "";
        }

        private void Clear()
        {
            records.Clear();
            keywordOrder.Clear();
        }

        private static bool IsCommand(string token, string command)
        {
            return string.Equals(token, command, StringComparison.OrdinalIgnoreCase);
        }

        private static string FirstToken(string line)
        {
            int end = line.IndexOfAny(CommandSeparators);
            return end < 0 ? line : line.Substring(0, end);
        }

        private static List<string> SplitArguments(string text)
        {
            List<string> args = new List<string>();
            foreach (string part in text.Split(CommandSeparators))
            {
                if (part.Trim().Length > 0)
                    args.Add(part.Trim());
            }
            return args;
        }

        /// <summary>Fields of a record: tab-separated, or comma-separated when it has no tab.</summary>
        private static string[] RecordFields(string record)
        {
            return record.Split(record.IndexOf('\t') >= 0 ? '\t' : ',');
        }

        /// <summary>The keyword without its ".version" suffix.</summary>
        private static string Keyword(string field)
        {
            string keyword = field.Trim();
            int dot = keyword.IndexOf('.');
            return (dot > 0 ? keyword.Substring(0, dot) : keyword).ToUpperInvariant();
        }

        private static bool TryIndex(string text, out int index)
        {
            return int.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out index);
        }

        /// <summary>
        /// Stores a record. Its index is the one given, else its second field when that is a whole
        /// number; a record named by its second field (such as UNIT_DATA LENGTH) replaces the one of
        /// the same keyword and name, and other records take the next free index.
        /// </summary>
        private bool SetRecord(string record, int? atIndex)
        {
            record = record.TrimEnd('\r', '\n');
            string[] fields = RecordFields(record);
            string keyword = Keyword(fields[0]);
            if (keyword.Length == 0)
                return false;
            SortedDictionary<int, string> table;
            if (!records.TryGetValue(keyword, out table))
            {
                table = new SortedDictionary<int, string>();
                records.Add(keyword, table);
                keywordOrder.Add(keyword);
            }
            int index;
            if (atIndex.HasValue)
                index = atIndex.Value;
            else if (fields.Length > 1 && TryIndex(fields[1], out index))
            {
            }
            else
            {
                string name = fields.Length > 1 ? fields[1].Trim() : "";
                index = FindByName(table, name);
                if (index < 0)
                    index = HighestIndex(table) + 1;
            }
            table[index] = record;
            return true;
        }

        private static int FindByName(SortedDictionary<int, string> table, string name)
        {
            foreach (KeyValuePair<int, string> entry in table)
            {
                string[] fields = RecordFields(entry.Value);
                string other = fields.Length > 1 ? fields[1].Trim() : "";
                if (string.Equals(other, name, StringComparison.OrdinalIgnoreCase))
                    return entry.Key;
            }
            return -1;
        }

        private static int HighestIndex(SortedDictionary<int, string> table)
        {
            int highest = 0;
            foreach (int index in table.Keys)
                highest = Math.Max(highest, index);
            return highest;
        }

        private object Highest(string keyword)
        {
            SortedDictionary<int, string> table;
            if (!records.TryGetValue(Keyword(keyword), out table))
                return 0;
            return HighestIndex(table);
        }

        /// <summary>
        /// The keyword is the argument before the last (or the only argument); the last argument is
        /// an index or a name. With no index the lowest record of the keyword is returned.
        /// </summary>
        private string Get(List<string> args)
        {
            if (args.Count == 0)
                return null;
            SortedDictionary<int, string> table;
            if (args.Count == 1)
            {
                if (!records.TryGetValue(Keyword(args[0]), out table))
                    return null;
                foreach (string record in table.Values)
                    return record;
                return null;
            }
            if (!records.TryGetValue(Keyword(args[args.Count - 2]), out table))
                return null;
            string key = args[args.Count - 1];
            int index;
            if (!TryIndex(key, out index))
                index = FindByName(table, key);
            string found;
            return table.TryGetValue(index, out found) ? found : null;
        }

        /// <summary>Removes KEYWORD,index or KEYWORD,first,last (after an optional category such as LOAD).</summary>
        private bool Remove(List<string> args)
        {
            int first, last;
            int n = args.Count;
            if (n >= 3 && TryIndex(args[n - 1], out last) && TryIndex(args[n - 2], out first))
                n -= 2;
            else if (n >= 2 && TryIndex(args[n - 1], out first))
            {
                last = first;
                n -= 1;
            }
            else
                return false;
            SortedDictionary<int, string> table;
            if (!records.TryGetValue(Keyword(args[n - 1]), out table))
                return false;
            bool removed = false;
            for (int i = first; i <= last; i++)
                removed |= table.Remove(i);
            return removed;
        }
    }
}
