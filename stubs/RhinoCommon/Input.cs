// Stand-in for the Rhino host: command-line prompts. Answers are read from standard input, one
// line each, as typed on the host's command line: a line naming an option selects it ("Name" or
// "Name=value"), a number answers a number prompt, a point is typed "x,y,z", objects are picked by
// typing their ids separated by spaces. An empty line or the end of input is Enter: it accepts the
// default where the prompt has one, else it ends the prompt as the host does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Rhino.Commands;
using Rhino.DocObjects;
using Rhino.Geometry;

namespace Rhino.Input
{
    public enum GetResult
    {
        NoResult = 0,
        Cancel = 1,
        Nothing = 2,
        Option = 3,
        Number = 4,
        Point = 6,
        Object = 12,
        String = 13
    }
}

namespace Rhino.Input.Custom
{
    public sealed class OptionToggle
    {
        internal readonly string OffValue, OnValue;

        public OptionToggle(bool initialValue, string offValue, string onValue)
        {
            CurrentValue = initialValue;
            OffValue = offValue;
            OnValue = onValue;
        }

        public bool CurrentValue { get; set; }
    }

    public sealed class OptionInteger
    {
        public OptionInteger(int initialValue)
        {
            CurrentValue = initialValue;
        }

        public int CurrentValue { get; set; }
    }

    public sealed class OptionDouble
    {
        public OptionDouble(double initialValue)
        {
            CurrentValue = initialValue;
        }

        public double CurrentValue { get; set; }
    }

    /// <summary>
    /// The option the last answer selected.
    /// </summary>
    public sealed class CommandLineOption
    {
        internal CommandLineOption(int index, string englishName)
        {
            Index = index;
            EnglishName = englishName;
            CurrentListOptionIndex = -1;
        }

        public int Index { get; private set; }
        internal string EnglishName { get; private set; }
        public int CurrentListOptionIndex { get; internal set; }

        internal OptionToggle Toggle;
        internal OptionInteger Integer;
        internal OptionDouble Double;
        internal string[] ListValues;
        internal string Prompt;

        /// <summary>
        /// How the option shows in the prompt: its name and current value.
        /// </summary>
        internal string Display()
        {
            if (Toggle != null)
                return EnglishName + "=" + (Toggle.CurrentValue ? Toggle.OnValue : Toggle.OffValue);
            if (Integer != null)
                return EnglishName + "=" + Integer.CurrentValue.ToString(CultureInfo.InvariantCulture);
            if (Double != null)
                return EnglishName + "=" + Double.CurrentValue.ToString(CultureInfo.InvariantCulture);
            if (ListValues != null && CurrentListOptionIndex >= 0 && CurrentListOptionIndex < ListValues.Length)
                return EnglishName + "=" + ListValues[CurrentListOptionIndex];
            return EnglishName;
        }
    }

    /// <summary>
    /// What every prompt shares: the prompt text, the options and the answer read.
    /// </summary>
    public abstract class GetBaseClass
    {
        private readonly List<CommandLineOption> m_options = new List<CommandLineOption>();
        private string m_prompt = "";
        private bool m_acceptNothing;
        private bool m_acceptNumber;
        private CommandLineOption m_option;
        private Point3d m_point = Point3d.Unset;
        private double m_number = RhinoMath.UnsetValue;
        private string m_string = "";
        private GetResult m_result = GetResult.NoResult;

        public void SetCommandPrompt(string prompt)
        {
            m_prompt = prompt ?? "";
        }

        public void AcceptNothing(bool enable)
        {
            m_acceptNothing = enable;
        }

        /// <summary>
        /// acceptZero is ignored here, so any number, zero included, is taken whenever numbers are
        /// enabled; in RhinoCommon a false acceptZero makes the prompt refuse zero.
        /// </summary>
        public void AcceptNumber(bool enable, bool acceptZero)
        {
            m_acceptNumber = enable;
        }

        public void ClearCommandOptions()
        {
            m_options.Clear();
        }

        private int AddOption(CommandLineOption option)
        {
            m_options.Add(option);
            return option.Index;
        }

        public int AddOption(string englishOption)
        {
            return AddOption(new CommandLineOption(m_options.Count + 1, englishOption));
        }

        public int AddOptionToggle(string englishName, ref OptionToggle toggleValue)
        {
            return AddOption(new CommandLineOption(m_options.Count + 1, englishName) { Toggle = toggleValue });
        }

        public int AddOptionInteger(string englishName, ref OptionInteger intValue)
        {
            return AddOptionInteger(englishName, ref intValue, null);
        }

        public int AddOptionInteger(string englishName, ref OptionInteger intValue, string prompt)
        {
            return AddOption(new CommandLineOption(m_options.Count + 1, englishName) { Integer = intValue, Prompt = prompt });
        }

        public int AddOptionDouble(string englishName, ref OptionDouble numberValue)
        {
            return AddOptionDouble(englishName, ref numberValue, null);
        }

        public int AddOptionDouble(string englishName, ref OptionDouble numberValue, string prompt)
        {
            return AddOption(new CommandLineOption(m_options.Count + 1, englishName) { Double = numberValue, Prompt = prompt });
        }

        public int AddOptionList(string englishOptionName, IEnumerable<string> listValues, int listCurrentIndex)
        {
            return AddOption(new CommandLineOption(m_options.Count + 1, englishOptionName)
            {
                ListValues = listValues.ToArray(),
                CurrentListOptionIndex = listCurrentIndex
            });
        }

        public CommandLineOption Option() { return m_option; }
        public Point3d Point() { return m_point; }
        public double Number() { return m_number; }
        public string StringResult() { return m_string; }

        /// <summary>
        /// Cancel when the prompt was cancelled, Nothing for an empty answer that the prompt does
        /// not accept, otherwise Success.
        /// </summary>
        public Commands.Result CommandResult()
        {
            if (m_result == GetResult.Cancel)
                return Commands.Result.Cancel;
            return m_result == GetResult.Nothing && !m_acceptNothing ? Commands.Result.Nothing : Commands.Result.Success;
        }

        /// <summary>
        /// Reads answers until one ends the prompt. onEnter answers an empty line; onValue answers
        /// any other line that names no option (null when the line does not fit the prompt).
        /// </summary>
        internal GetResult Read(Func<GetResult> onEnter, Func<string, GetResult?> onValue)
        {
            m_option = null;
            while (true)
            {
                string line = Ask(m_prompt + OptionsText());
                if (string.IsNullOrEmpty(line))
                    return m_result = onEnter();
                if (SelectOption(line))
                    return m_result = GetResult.Option;
                double number;
                if (m_acceptNumber && TryParseNumber(line, out number))
                {
                    m_number = number;
                    return m_result = GetResult.Number;
                }
                GetResult? rc = onValue == null ? null : onValue(line);
                if (rc.HasValue)
                    return m_result = rc.Value;
                RhinoApp.WriteLine("Unknown command option or invalid input: " + line);
            }
        }

        /// <summary>
        /// Enter on a prompt with nothing to default to: Nothing when accepted, else Cancel.
        /// </summary>
        internal GetResult NothingOrCancel()
        {
            return m_acceptNothing ? GetResult.Nothing : GetResult.Cancel;
        }

        /// <summary>
        /// Records an answer taken without asking (objects already selected).
        /// </summary>
        internal GetResult Answered(GetResult result)
        {
            m_option = null;
            return m_result = result;
        }

        internal void SetNumber(double number) { m_number = number; }
        internal void SetPoint(Point3d point) { m_point = point; }
        internal void SetString(string s) { m_string = s; }

        private string OptionsText()
        {
            if (m_options.Count == 0)
                return "";
            return " ( " + string.Join(" ", m_options.Select(o => o.Display())) + " )";
        }

        /// <summary>
        /// Writes the prompt and reads one trimmed line; the end of input reads as an empty line.
        /// </summary>
        private static string Ask(string prompt)
        {
            RhinoApp.Write(prompt + ": ");
            string line = Console.In.ReadLine();
            if (line == null)
            {
                RhinoApp.WriteLine("");
                return "";
            }
            return line.Trim();
        }

        private bool SelectOption(string line)
        {
            int eq = line.IndexOf('=');
            string name = (eq >= 0 ? line.Substring(0, eq) : line).Trim();
            string value = eq >= 0 ? line.Substring(eq + 1).Trim() : null;
            CommandLineOption opt = m_options.FirstOrDefault(o => string.Equals(o.EnglishName, name, StringComparison.OrdinalIgnoreCase));
            if (opt == null)
                return false;
            if (opt.Toggle != null)
            {
                if (string.IsNullOrEmpty(value))
                    opt.Toggle.CurrentValue = !opt.Toggle.CurrentValue;
                else if (string.Equals(value, opt.Toggle.OnValue, StringComparison.OrdinalIgnoreCase))
                    opt.Toggle.CurrentValue = true;
                else if (string.Equals(value, opt.Toggle.OffValue, StringComparison.OrdinalIgnoreCase))
                    opt.Toggle.CurrentValue = false;
            }
            else if (opt.Integer != null || opt.Double != null)
            {
                double number;
                while (true)
                {
                    if (value == null)
                        value = Ask(opt.Prompt ?? opt.EnglishName);
                    if (value.Length == 0)
                        break;
                    if (TryParseNumber(value, out number))
                    {
                        if (opt.Integer != null)
                            opt.Integer.CurrentValue = (int)Math.Round(number);
                        else
                            opt.Double.CurrentValue = number;
                        break;
                    }
                    RhinoApp.WriteLine("Number expected: " + value);
                    value = null;
                }
            }
            else if (opt.ListValues != null)
            {
                while (true)
                {
                    if (value == null)
                        value = Ask(opt.EnglishName + " ( " + string.Join(" ", opt.ListValues) + " )");
                    if (value.Length == 0)
                        break;
                    int index = Array.FindIndex(opt.ListValues, v => string.Equals(v, value, StringComparison.OrdinalIgnoreCase));
                    if (index >= 0)
                    {
                        opt.CurrentListOptionIndex = index;
                        break;
                    }
                    RhinoApp.WriteLine("Unknown list value: " + value);
                    value = null;
                }
            }
            m_option = opt;
            return true;
        }

        internal static bool TryParseNumber(string s, out double number)
        {
            return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        }
    }

    /// <summary>
    /// A prompt that only offers options.
    /// </summary>
    public class GetOption : GetBaseClass
    {
        public GetResult Get()
        {
            return Read(NothingOrCancel, null);
        }
    }

    /// <summary>
    /// A prompt for a line of text.
    /// </summary>
    public class GetString : GetBaseClass
    {
        public GetResult Get()
        {
            SetString("");
            return Read(NothingOrCancel, line =>
            {
                SetString(line);
                return GetResult.String;
            });
        }
    }

    /// <summary>
    /// A prompt for a whole number; Enter takes the default when one is set.
    /// </summary>
    public class GetInteger : GetBaseClass
    {
        private int? m_default;

        public void SetDefaultInteger(int defaultValue)
        {
            m_default = defaultValue;
        }

        public GetResult Get()
        {
            return Read(() =>
            {
                if (!m_default.HasValue)
                    return NothingOrCancel();
                SetNumber(m_default.Value);
                return GetResult.Number;
            }, line =>
            {
                int value;
                if (!int.TryParse(line, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                    return null;
                SetNumber(value);
                return GetResult.Number;
            });
        }

        public new int Number()
        {
            return (int)base.Number();
        }
    }

    /// <summary>
    /// A prompt for a point typed "x,y,z" (or "x,y" on the XY plane).
    /// </summary>
    public class GetPoint : GetBaseClass
    {
        public GetResult Get()
        {
            return Read(NothingOrCancel, line =>
            {
                string[] parts = line.Split(',');
                if (parts.Length < 2 || parts.Length > 3)
                    return null;
                double[] xyz = new double[3];
                for (int i = 0; i < parts.Length; i++)
                {
                    if (!TryParseNumber(parts[i].Trim(), out xyz[i]))
                        return null;
                }
                SetPoint(new Point3d(xyz[0], xyz[1], xyz[2]));
                return GetResult.Point;
            });
        }
    }

    /// <summary>
    /// A prompt to pick document objects by typing their ids. With preselection on, objects
    /// already selected in the document are taken without asking.
    /// </summary>
    public class GetObject : GetBaseClass
    {
        private readonly List<ObjRef> m_picked = new List<ObjRef>();
        private bool m_preSelect = true;

        public GetObject()
        {
            GeometryFilter = ObjectType.AnyObject;
        }

        public ObjectType GeometryFilter { get; set; }
        /// <summary>
        /// SubObjectSelect is stored but never read here, so picks always give whole objects; in
        /// RhinoCommon, turning it on lets the user pick a part of an object, such as one face of a
        /// brep.
        /// </summary>
        public bool SubObjectSelect { get; set; }
        public int ObjectCount { get { return m_picked.Count; } }

        public ObjRef Object(int index)
        {
            return m_picked[index];
        }

        public void DisablePreSelect()
        {
            m_preSelect = false;
        }

        /// <summary>
        /// ignoreUnacceptablePreselectedObjects is ignored here, and preselected objects that fail
        /// the geometry filter are always skipped (see Accepts); RhinoCommon skips them this way
        /// only when that flag is true.
        /// </summary>
        public void EnablePreSelect(bool enable, bool ignoreUnacceptablePreselectedObjects)
        {
            m_preSelect = enable;
        }

        public GetResult Get()
        {
            return GetMultiple(1, 1);
        }

        /// <summary>
        /// Picks at least minimumNumber objects and at most maximumNumber (0: no limit). Enter
        /// ends the pick with nothing when the minimum is 0 or nothing is accepted.
        /// </summary>
        public GetResult GetMultiple(int minimumNumber, int maximumNumber)
        {
            m_picked.Clear();
            int least = Math.Max(minimumNumber, 1);
            RhinoDoc doc = RhinoDoc.ActiveDoc;
            if (m_preSelect)
            {
                List<RhinoObject> selected = doc.Objects.GetObjectList(new ObjectEnumeratorSettings()).Where(o => o.IsSelected && Accepts(o)).ToList();
                if (selected.Count >= least)
                {
                    m_picked.AddRange(Limit(selected, maximumNumber).Select(o => new ObjRef(o)));
                    return Answered(GetResult.Object);
                }
            }
            return Read(() => minimumNumber <= 0 ? GetResult.Nothing : NothingOrCancel(), line =>
            {
                List<RhinoObject> found = new List<RhinoObject>();
                foreach (string token in line.Split(new[] { ' ', ',', ';', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    Guid id;
                    RhinoObject obj = Guid.TryParse(token, out id) ? doc.Objects.Find(id) : null;
                    if (obj == null || obj.IsHidden || !Accepts(obj))
                        RhinoApp.WriteLine("Not a selectable object: " + token);
                    else if (!found.Contains(obj))
                        found.Add(obj);
                }
                if (found.Count < least)
                    return null;
                m_picked.AddRange(Limit(found, maximumNumber).Select(o => new ObjRef(o)));
                return GetResult.Object;
            });
        }

        private static IEnumerable<RhinoObject> Limit(List<RhinoObject> objects, int maximumNumber)
        {
            return maximumNumber > 0 ? objects.Take(maximumNumber) : objects;
        }

        private bool Accepts(RhinoObject obj)
        {
            ObjectType filter = GeometryFilter;
            return filter == ObjectType.AnyObject || filter == ObjectType.None || (obj.ObjectType & filter) != 0;
        }
    }
}
