using System;
using System.IO;
using Rhino;
using Rhino.Commands;
using Rhino.PlugIns;
using ZenviNia;

namespace HostExample
{
    /// <summary>
    /// Does what the hosts do and no more. "rhino [file.gwa]": creates the document, loads the
    /// plug-in (OnLoad), imports the named file through the plug-in, then runs each command name
    /// typed on standard input; the commands' prompts read their answers from the same input.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            string host = args.Length > 0 ? args[0] : "";
            switch (host)
            {
                case "rhino":
                    return RunRhino(args.Length > 1 ? args[1] : null);
                case "gh":
                    // Grasshopper host: still to be written; until then it only says so.
                    Console.WriteLine("not yet");
                    return 0;
                default:
                    Console.WriteLine("usage: HostExample rhino [file.gwa] | HostExample gh");
                    return 1;
            }
        }

        private static int RunRhino(string file)
        {
            RhinoDoc doc = new RhinoDoc();
            RhinoDoc.ActiveDoc = doc;
            ggPluginAssembly plugIn = new ggPluginAssembly();
            string errorMessage = "";
            LoadReturnCode rc = plugIn.Load(ref errorMessage);
            Console.WriteLine("Load: " + rc + (string.IsNullOrEmpty(errorMessage) ? "" : " (" + errorMessage + ")"));
            if (rc != LoadReturnCode.Success)
                return 1;
            if (!string.IsNullOrEmpty(file))
                Console.WriteLine("Import " + file + ": " + plugIn.Import(Path.GetFullPath(file), doc));
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                string name = line.Trim();
                if (name == "")
                    continue;
                Command command = Command.Find(name);
                if (command == null)
                {
                    Console.WriteLine("Unknown command: " + name);
                    continue;
                }
                try
                {
                    Console.WriteLine(name + ": " + command.Run(doc, RunMode.Scripted));
                }
                catch (Exception e)
                {
                    Console.WriteLine(name + ": " + e.GetType().Name + ": " + e.Message);
                }
            }
            plugIn.Shutdown();
            return 0;
        }
    }
}
