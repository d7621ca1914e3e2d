// Stand-in for the Rhino host: commands, their results and run modes.
using System;
using System.Collections.Generic;

namespace Rhino.Commands
{
    public enum Result
    {
        Success = 0,
        Cancel = 1,
        Nothing = 2,
        Failure = 3
    }

    public enum RunMode
    {
        Interactive = 0,
        Scripted = 1
    }

    [Flags]
    public enum Style
    {
        None = 0,
        Hidden = 1,
        ScriptRunner = 2,
        Transparent = 4
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CommandStyleAttribute : Attribute
    {
        public CommandStyleAttribute(Style styles)
        {
            Styles = styles;
        }

        public Style Styles { get; private set; }
    }

    /// <summary>
    /// A command a plug-in adds; the host creates one of each when it loads the plug-in and runs
    /// it by its English name.
    /// </summary>
    public abstract class Command
    {
        private static readonly List<Command> s_commands = new List<Command>();
        private static int s_running;

        protected Command()
        {
            s_commands.Add(this);
        }

        public virtual Guid Id { get { return GetType().GUID; } }

        public abstract string EnglishName { get; }

        protected abstract Result RunCommand(RhinoDoc doc, RunMode mode);

        /// <summary>
        /// True while a command runs.
        /// </summary>
        public static bool InCommand()
        {
            return s_running > 0;
        }

        /// <summary>
        /// The loaded command with this English name (case ignored), or null.
        /// </summary>
        public static Command Find(string englishName)
        {
            foreach (Command cmd in s_commands)
            {
                if (string.Equals(cmd.EnglishName, englishName, StringComparison.OrdinalIgnoreCase))
                    return cmd;
            }
            return null;
        }

        /// <summary>
        /// Runs the command as the host does when its name is typed.
        /// </summary>
        public Result Run(RhinoDoc doc, RunMode mode)
        {
            s_running++;
            try
            {
                return RunCommand(doc, mode);
            }
            finally
            {
                s_running--;
            }
        }
    }
}
